/*
 * Sends UNSUBSCRIBE with the mailbox's encoded name. The command is marked aborted when there is
 * no reply or when an earlier step has already failed.
 */
namespace Imap {
    using DRADETEC.Net;

    internal class MailboxCommand : ImapCommand
    {
        private Mailbox mailbox;

        public MailboxCommand(Mailbox mailbox) : base(false, true)
        {
            this.mailbox = mailbox;
        }

        /// <summary>UNSUBSCRIBE "name"</summary>
        protected override void Execute()
        {
            string response = this.SendCommand("UNSUBSCRIBE " + Quote(this.mailbox.EncodeName));
            this.aborted = this.aborted || response == null;
        }
    }
}
