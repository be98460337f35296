using System;

namespace DRADETEC.Smtp {
    /// <summary>
    /// コマンドの応答がエラーを示した場合に発生します。
    /// </summary>
    public class CommandResponseException : Exception {
        public readonly int ResponseNumber;
        public readonly string SendMessage;
        public readonly string ReceiveMessage;

        /// <summary>
        /// The exception message is response.ErrorMessage; the other fields copy the sent text, received text
        /// and numeric code.
        /// </summary>
        internal CommandResponseException(CommandResponseData response) : base(response.ErrorMessage) {
            this.SendMessage = response.SendMessage;
            this.ReceiveMessage = response.ReceiveMessage;
            this.ResponseNumber = response.ResponseNumber;
        }
    }
}
