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
    }
}
