namespace DRADETEC.Smtp {
    /// <summary>
    /// EHLO の入力と、その応答から分かったサーバーの機能です。
    /// </summary>
    internal class SmtpSessionOptions {
        /// <summary>サーバーの接続時の応答</summary>
        public string Greeting;
        /// <summary>STARTTLS 前で、ログオンを後にする場合true</summary>
        public bool SkipLogon;
        /// <summary>SIZE 拡張の最大バイト数 (なければ0)</summary>
        public int MaxMailSize;
        /// <summary>STARTTLS 拡張があればtrue</summary>
        public bool StartTls;
        /// <summary>EHLO が受け入れられた場合true (HELO ならfalse)</summary>
        public bool Extended;
    }

    /// <summary>
    /// エラーになったコマンドとその応答です。
    /// </summary>
    internal class CommandResponseData {
        /// <summary>応答コード</summary>
        internal readonly int ResponseNumber;
        /// <summary>送信したコマンド</summary>
        internal readonly string SendMessage;
        /// <summary>受信した応答</summary>
        internal readonly string ReceiveMessage;
        /// <summary>エラーメッセージ</summary>
        internal readonly string ErrorMessage;

        internal CommandResponseData(DRADETEC.Smtp.Command.ResponseMessages response, string sendMessage, string message) {
            this.ResponseNumber = response.Code;
            this.SendMessage = sendMessage;
            this.ReceiveMessage = response.Message;
            this.ErrorMessage = message;
        }
    }
}
