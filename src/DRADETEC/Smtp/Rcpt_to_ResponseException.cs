/*
 * Carries, in addition to the base response data, the recipient address whose RCPT TO reply
 * SendMail treated as a failure.
 */
namespace DRADETEC.Smtp {
    /// <summary>
    /// RCPT TOコマンドの応答がエラーを示した場合に発生します。
    /// </summary>
    public class Rcpt_to_ResponseException : CommandResponseException {
        public readonly string MailAddress;

        internal Rcpt_to_ResponseException(CommandResponseData response, string mailAddress) : base(response) {
            this.MailAddress = mailAddress;
        }
    }
}
