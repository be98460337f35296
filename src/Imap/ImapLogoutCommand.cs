/*
 * Ends the session by letting the IImapLogon script the exit. Exit receives the previous response
 * (null at first) and returns the next command and whether another one follows. Each command is
 * sent, including the last, and a null response or a ProtocolException aborts and stops the loop.
 */
namespace Imap {
    /// <summary>
    /// LOGOUTコマンドを送信し、セッションを終了します。
    /// </summary>
    internal class ImapLogoutCommand : ImapCommand {
        private DRADETEC.Net.IImapLogon logon;
        public ImapLogoutCommand(DRADETEC.Net.IImapLogon logon, bool immediate) : base(immediate, false) {
            this.logon = logon;
        }

        protected override void Execute() {
            string response = null;
            string command;
            bool more;
            do {
                more = this.logon.Exit(response, out command);
                try {
                    response = this.SendCommand(command);
                } catch (DRADETEC.Net.ProtocolException) {
                    this.aborted = true;
                    break;
                }

                if (response != null)
                    continue;
                this.aborted = true;
                break;
            } while (more);
        }
    }
}
