/*
 * Creates a mailbox. Execute sends CREATE with the quoted string given to the constructor, and a
 * null response marks the command aborted.
 */
using DRADETEC.Net;

namespace Imap {
    internal class ImapRawCommand : ImapCommand {
        private string command;

        public ImapRawCommand(string command) : base(false, true) {
            this.command = command;
        }

        /// <summary>CREATE "name" (the encoded name given at construction)</summary>
        protected override void Execute() {
            string response = this.SendCommand("CREATE " + Quote(this.command));
            this.aborted = this.aborted || response == null;
        }
    }
}
