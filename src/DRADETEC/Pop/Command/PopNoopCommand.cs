/*
 * Sends NOOP; a missing (null) reply marks the command aborted, and any earlier abort is kept.
 */
using DRADETEC.Net;

namespace DRADETEC.Pop.Command {
    /// <summary>
    /// POP3の空コマンドを使用しています
    /// </summary>
    class PopNoopCommand : PopCommandBase {
        public PopNoopCommand() : base(true, false) {
        }

        protected override void Execute() {
            string response = this.SendAndReceive("NOOP ", "\r\n");

            this.aborted = this.aborted || (response == null);
        }
    }
}
