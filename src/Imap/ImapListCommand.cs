/*
 * Lists mailboxes. Execute sends LIST with an empty reference and either an empty pattern (when
 * subscribed is true) or '*', and it stores each non-empty response line in Folders.
 */
using System;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;

namespace Imap {
    /// <summary>
    /// LISTコマンドを送信します。
    /// </summary>
    internal class ImapListCommand : ImapCommand {
        private bool subscribed;
        private string[] folders;

        public string[] Folders {
            get { return this.folders; }
            private set { this.folders = value; }
        }

        /// <param name="subscribed">購読済みのメールボックスを取得する場合は true</param>
        public ImapListCommand(bool subscribed) : base(false, true) {
            this.Folders = null;
            this.subscribed = subscribed;
        }

        protected override void Execute() {
            String response;

            if (this.subscribed) {
                response = this.SendCommand("LIST \"\" \"\"");
            } else {
                response = this.SendCommand("LIST \"\" *");
            }
            
            // After Execute, Folders is never null: a null response aborts and leaves an empty
            // array, and otherwise the response is split on CRLF with blank lines dropped.
            this.aborted = this.aborted || (response == null);
            
            if (response != null) {
                this.Folders = response.Split(new String[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            } else {
                this.Folders = new string[0];
            }
        }
    }
}
