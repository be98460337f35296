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
        /// The exception message is response.gd; the other fields copy the sent text, received text
        /// and numeric code.
        /// </summary>
        internal CommandResponseException(CommandResponseData response) : base(response.gd) {
            this.SendMessage = response.gb;
            this.ReceiveMessage = response.gc;
            this.ResponseNumber = response.ga;
        }
    }
}
