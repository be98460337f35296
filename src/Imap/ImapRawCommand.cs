using DRADETEC.Net;

namespace Imap {
    /// <summary>
    /// Holds a command string given at construction.
    /// </summary>
    internal class ImapRawCommand : ImapCommand {
        private string command;

        public ImapRawCommand(string command) : base(false, true) {
            this.command = command;

        }
    }
}
