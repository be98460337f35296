/*
 * Sends UIDL and keeps the whole multi-line reply. The command counts as aborted on an earlier
 * failure, on a missing reply, or on a reply that does not begin with +OK.
 */
namespace DRADETEC.Pop.Command {
    using DRADETEC.Net;

    internal class UidlCommand : PopCommandBase {
        private string uniqueId;

        public UidlCommand()
            : base(false, true) {
            this.uniqueId = null;
        }

        protected override void Execute() {
            this.uniqueId = this.SendAndReceive("UIDL", "\r\n.\r\n");
            this.aborted = this.aborted || this.uniqueId == null || !this.uniqueId.StartsWith("+OK");
        }

        /// <summary>
        /// UIDL の応答です (1行目が "+OK"、1通ごとに "番号 UID" の行)。
        /// </summary>
        public string Message {
            get {
                return this.uniqueId;
            }
        }
    }
}
