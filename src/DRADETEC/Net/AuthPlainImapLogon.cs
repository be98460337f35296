/*
 * Runs an IMAP AUTHENTICATE PLAIN logon as a small state machine. Connection is called once per
 * server line and returns the next line to send, or false when nothing more is to be sent. Phase 0
 * sends the command, phase 1 sends the encoded credentials, and phase 2 records the result.
 * Initialize resets the phase and the logon flag so the same object can log on again.
 */
namespace DRADETEC.Net
{
    using System;
    using System.Text;

    public class AuthPlainImapLogon : IImapLogon
    {
        private bool Logoned;
        private string Password;
        private int Phase;
        private string UserID;

        public AuthPlainImapLogon(string UserID, string Password)
        {
            this.UserID = UserID;
            this.Password = Password;
            this.Phase = 0;
            this.Logoned = false;
        }

        public bool Connection(string Receive, out string Send, out string LogMessage)
        {
            LogMessage = null;
            switch (this.Phase)
            {
                case 0:
                    Send = "AUTHENTICATE PLAIN";
                    this.Phase = 1;
                    return true;

                case 1:
                    // The user ID is sent both as the authorization identity and as the
                    // authentication identity, with the parts separated by NUL characters.
                    // Encoding.ASCII turns any non-ASCII character into '?' before the Base64
                    // step. The server line in Receive is not checked in phases 0 and 1.
                    Send = Convert.ToBase64String(Encoding.ASCII.GetBytes(this.UserID + '\0' + this.UserID + '\0' + this.Password));
                    // Only a mask is handed back for logging, so the encoded credential line is
                    // not logged.
                    LogMessage = "********";
                    this.Phase = 2;
                    return true;

                // Logon succeeds only when the server's final (tagged) reply is OK.
                case 2:
                    Send = null;
                    this.Phase = 3;
                    this.Logoned = ImapReply.IsOk(Receive);
                    return false;
            }
            // Phase 3 and later send nothing, and Logoned keeps whatever phase 2 set.
            Send = null;
            return false;
        }

        bool IImapLogon.Exit(string LatestReceiveLine, out string SendCommand)
        {
            // Logout is a single step: LOGOUT is returned along with false, whatever line was last
            // received.
            SendCommand = "LOGOUT";
            return false;
        }

        void IImapLogon.Initialize()
        {
            this.Logoned = false;
            this.Phase = 0;
        }

        bool IImapLogon.Logon =>
            this.Logoned;
    }
}
