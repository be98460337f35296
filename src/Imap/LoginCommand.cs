/*
 * Reads the server greeting without sending anything. SendCommand(null, null) returns only the
 * first line, which is stored and exposed by both LoginResponse and Greeting. The command is
 * aborted when no line arrives or a ProtocolException is thrown.
 */
using System.Net.Sockets;


using System.Net.NetworkInformation;

using System.Windows.Forms;

using System.Security.Cryptography.X509Certificates;

using System.Net.Security;


namespace Imap
{
    /// <summary>
    /// ログインコマンド
    /// </summary>
    internal class LoginCommand : ImapCommand, Core.IGreetingCommand
    {

        /// <summary>
        /// サーバーの結果
        /// </summary>
        private string response;

        /// <summary>
        /// サーバーからの回答
        /// </summary>
        public string LoginResponse
        {
            get
            {
                return response;
            }
        }



        /// <summary>
        /// サーバーの接続時の応答 (<see cref="LoginResponse"/>)
        /// </summary>
        public string Greeting
        {
            get
            {
                return response;
            }
        }

        public LoginCommand() : base(false, false)
        {
        }

        protected override void Execute()
        {
            try
            {
                response = SendCommand(null, null);
            }
            catch (DRADETEC.Net.ProtocolException)
            {
                aborted = true;
                return;
            }
            // Overwrites aborted with whether the greeting is missing; ReadResponse has already
            // set it on a lost connection.
            aborted = Equals(response, null);
        }
    }
}
