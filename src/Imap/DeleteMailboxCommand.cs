/*
 * Sends IMAP DELETE for one mailbox, quoting its encoded name.
 */
using System.Security;



namespace Imap
{
    /// <summary>
    /// メールボックス削除コマンド
    /// </summary>
    internal class DeleteMailboxCommand : ImapCommand
    {

        private DRADETEC.Net.Mailbox mailbox;

        public DeleteMailboxCommand(DRADETEC.Net.Mailbox mailbox) : base(false, true)
        {
            this.mailbox = mailbox;
        }

        /// <summary>DELETE "name"</summary>
        protected override void Execute()
        {
            string response = this.SendCommand("DELETE " + Quote(this.mailbox.EncodeName));
            // A null response means the connection was lost; the OR keeps an abort set earlier.
            this.aborted = this.aborted || response == null;
        }
    }
}
