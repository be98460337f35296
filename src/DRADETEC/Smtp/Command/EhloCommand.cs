/*
 * Runs the SMTP greeting and logon exchange. It sends the greeting produced by the logon object
 * and falls back to HELO when the reply is not 250. It then records the server's SIZE and STARTTLS
 * extensions in the shared options and relays messages between the server and logon.Connection
 * until the logon has nothing more to send. Failures set Failed and leave a message in
 * errorResponse.
 */
using System.Net.Sockets;
using System.Text.RegularExpressions;
using DRADETEC.Net;

namespace DRADETEC.Smtp.Command
{
    internal class EhloCommand : SmtpCommand
    {
        private static readonly Regex sizeExtensionRegex;
        private static readonly Regex starttlsExtensionRegex;
        private SmtpSessionOptions options;
        private ISmtpLogon logon;

        public EhloCommand(ISmtpLogon logon, SmtpSessionOptions options)
        {
            this.logon = logon;
            this.options = options;
        }

        static EhloCommand()
        {
            // Both patterns search the whole reply text and accept either a continuation line
            // ("250-") or a final line ("250 "). For example, "250-SIZE 35882577" yields a
            // MaxMailSize of 35882577.
            sizeExtensionRegex = new Regex("250( |\\-)SIZE *(?<SIZE>[\\d]+)", RegexOptions.Compiled);
            starttlsExtensionRegex = new Regex("250( |\\-)STARTTLS", RegexOptions.Compiled);
        }

        /// <summary>
        /// Sends EHLO (HELO when EHLO is refused), reads the SIZE and STARTTLS extensions into the
        /// options and, unless the logon waits for STARTTLS, runs the logon exchange.
        /// </summary>
        protected override void Execute()
        {
            if (!SendCommand(logon.Greeting(options.Greeting), null))
            {
                Failed = true;
                return;
            }
            // HELO is sent only when the greeting reply was not 250. If Expect fails, the method
            // returns without setting Failed here.
            options.Extended = responseMessages.Code == 250;
            if (!options.Extended && !Expect("HELO " + System.Net.Dns.GetHostName(), 250))
            {
                return;
            }
            string reply = responseMessages.Message;
            Match size = sizeExtensionRegex.Match(reply);
            // When no SIZE line is present, MaxMailSize is set to 0.
            options.MaxMailSize = size.Success ? int.Parse(size.Groups["SIZE"].Value) : 0;
            options.StartTls = starttlsExtensionRegex.IsMatch(reply);
            if (options.SkipLogon)
            {
                return;
            }
            // Any errorResponse already set by Connection, such as the timeout message, is kept.
            // Only otherwise is the generic authentication-failure message used.
            if (!Connection(reply) || !logon.Logon)
            {
                if (errorResponse == null)
                {
                    errorResponse = new CommandResponseData(responseMessages, string.Empty, "SMTP認証に失敗しました。\r\n" + responseMessages.Message);
                }
                Failed = true;
            }
        }

        bool Connection(string serverMessage)
        {
            //
            //  ログオン処理
            //
            while (true)
            {
                // A null reply returns false without setting errorResponse, so Execute supplies
                // the authentication-failure message.
                if (serverMessage == null)
                {
                    return false;
                }

                string sendMessage;
                string errorMessage;
                if (!logon.Connection(serverMessage, out sendMessage, out errorMessage))
                {
                    // 送るデータがなくなったら終了
                    return true;
                }

                // The response buffer is cleared before each send so that the next reply holds
                // only this step's lines.
                responseMessages.Clear();
                if (!SendCommand(sendMessage, errorMessage))
                {
                    // サーバから返答がなかったら
                    break;
                }

                serverMessage = responseMessages.Message;
            }

            // This is reached only when SendCommand fails, and it replaces any earlier
            // errorResponse.
            errorResponse = new CommandResponseData(responseMessages, string.Empty, "サーバーからのレスポンスがありませんでした。\r\n通信はタイムアウトしました。");
            return false;
        }
    }
}
