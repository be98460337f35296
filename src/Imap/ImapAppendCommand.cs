/*
 * Appends a message to a mailbox. Execute sends APPEND with the quoted encoded name, an optional
 * flag list and the byte count as a literal size, and it streams the message as the literal only
 * when that first exchange succeeded.
 */
using System;
using System.IO;

namespace Imap {
    internal class ImapAppendCommand : ImapCommand {
        private DRADETEC.Net.Mailbox mailbox;
        private string[] flags;
        private Stream stream;

        public ImapAppendCommand(DRADETEC.Net.Mailbox mailbox, string[] flags, Stream stream) : base(false, true) {
            this.mailbox = mailbox;
            // Keeps only the non-empty flags.
            this.flags = Array.FindAll(flags, IsFlag);
            this.stream = stream;

        }

        /// <summary>
        /// Flags kept for APPEND: the non-empty ones.
        /// </summary>
        private static bool IsFlag(string flag) {
            return !string.IsNullOrEmpty(flag);
        }

        /// <summary>
        /// APPEND "name" (flags) {size}; after the server's "+ " the mail is sent as the literal.
        /// </summary>
        protected override void Execute() {
            // Counts only the bytes from the current position; a Length of 1000 at Position 200
            // gives {800}.
            long size = this.stream.Length - this.stream.Position;
            this.lineFilter = IsContinuationLine;
            // With no flags left, the parenthesized list is omitted, e.g. APPEND "INBOX" {800}.
            string response = this.SendCommand("APPEND " + Quote(this.mailbox.EncodeName)
                + (this.flags.Length > 0 ? " (" + string.Join(" ", this.flags) + ")" : string.Empty) + " {" + size + "}");
            this.aborted = this.aborted || response == null;
            // A rejected command stops here, so no literal is sent.
            if (this.aborted || this.IsRejected) {
                return;
            }
            this.lineFilter = null;
            this.multiline = true;
            response = this.SendCommand(this.stream);
            this.aborted = this.aborted || response == null;
        }

        private static bool IsContinuationLine(string line) {
            return line.StartsWith("+ ");
        }
    }
}
