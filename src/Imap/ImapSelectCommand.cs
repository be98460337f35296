/*
 * Subscribes to a mailbox. Execute sends SUBSCRIBE with the quoted encoded name of the Mailbox
 * given at construction, and a null response marks the command aborted.
 */
namespace Imap {
    internal class ImapSelectCommand : ImapCommand {
        private DRADETEC.Net.Mailbox mailbox;

        public ImapSelectCommand(DRADETEC.Net.Mailbox mailbox) : base(false, true) {
            this.mailbox = mailbox;
        }

        /// <summary>SUBSCRIBE "name"</summary>
        protected override void Execute() {
            string response = this.SendCommand("SUBSCRIBE " + Quote(this.mailbox.EncodeName));
            this.aborted = this.aborted || response == null;
        }
    }
}
