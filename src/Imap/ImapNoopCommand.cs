/*
 * Sends NOOP; a null response marks the command aborted, and any earlier abort is kept.
 */
namespace Imap {
    internal class ImapNoopCommand : ImapCommand {
        public ImapNoopCommand() : base(true, false) {
        }

        protected override void Execute() {
            string response = this.SendCommand("NOOP ");

            this.aborted = this.aborted || (response == null);
        }
    }
}
