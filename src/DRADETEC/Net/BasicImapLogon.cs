/*
 * Runs an IMAP logon as a small state machine that reacts to one server reply per call to
 * Connection. The first OK reply (the greeting) produces a LOGIN command with the user and
 * password quoted. The second OK reply (the answer to LOGIN) marks the session as logged on.
 * Initialize puts the object back at the start so it can be reused, and Exit always yields LOGOUT.
 */
namespace DRADETEC.Net {

    public class BasicImapLogon : IImapLogon
    {
        private string userId;
        private string password;
        /// <summary>
        /// The values used are 0 (waiting for the greeting), 1 (LOGIN sent) and 2 (logged on). Any
        /// other value makes Connection return false with nothing to send.
        /// </summary>
        private int state;
        private bool loggedOn;

        public BasicImapLogon(string UserID, string Password)
        {
            this.userId = UserID;
            this.password = Password;
            this.state = 0;
            this.loggedOn = false;
        }

        public bool Connection(string Receive, out string Send, out string LogMessage)
        {
            LogMessage = null;
            // The reply counts as success when one of its lines has the status OK ("* OK ..." for
            // the greeting, "0001 OK ..." for LOGIN). A null Receive throws
            // NullReferenceException.
            if (!ImapReply.IsOk(Receive.ToUpper()))
            {
                // A reply that is not OK ends the exchange and leaves both state and loggedOn as
                // they were.
                Send = null;
                return false;
            }
            switch (this.state)
            {
                case 0:
                    Send = "LOGIN " + Quote(this.userId) + " " + Quote(this.password);
                    // The copy meant for logging replaces the password with asterisks, so it never
                    // carries the secret.
                    LogMessage = "LOGIN " + Quote(this.userId) + " ********";
                    this.state = 1;
                    return true;

                case 1:
                    Send = null;
                    this.state = 2;
                    this.loggedOn = true;
                    // Returning false here means there is nothing left to send; Logon now reports
                    // true.
                    return false;
            }
            Send = null;
            return false;
        }

        private static string Quote(string value)
        {
            if (value == null)
            {
                return "\"\"";
            }
            // Backslashes are escaped before quotes, because the reverse order would double the
            // backslashes added for quotes. For example, a"b\c becomes "a\"b\\c".
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        bool IImapLogon.Exit(string s, out string Send)
        {
            Send = "LOGOUT";
            return false;
        }

        void IImapLogon.Initialize()
        {
            this.loggedOn = false;
            this.state = 0;
        }

        bool IImapLogon.Logon
        {
            get
            {
                return this.loggedOn;
            }
        }
    }
}
