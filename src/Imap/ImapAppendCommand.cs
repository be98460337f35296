using System;
using System.IO;

namespace Imap {
    internal class ImapAppendCommand : ImapCommand {
        private DRADETEC.Net.Mailbox mailbox;
        private string[] lines;
        private Stream stream;

        public ImapAppendCommand(DRADETEC.Net.Mailbox mailbox, string[] lines, Stream stream) : base(false, true) {
            this.mailbox = mailbox;
            // Keeps only the lines accepted by gz.
            this.lines = Array.FindAll(lines, gz);
            this.stream = stream;

        }

        /// <summary>
        /// A line beginning "+ " is an IMAP continuation request.
        /// </summary>
        private static bool IsContinuationLine(string line) {
            return line.StartsWith("+ ");
        }
    }
}
