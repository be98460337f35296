namespace Imap {
    /// <summary>
    /// Holds the mailbox given at construction.
    /// </summary>
    internal class ImapSelectCommand : ImapCommand {
        private DRADETEC.Net.Mailbox mailbox;

        public ImapSelectCommand(DRADETEC.Net.Mailbox mailbox) : base(false, true) {
            this.mailbox = mailbox;
        }
    }
}
