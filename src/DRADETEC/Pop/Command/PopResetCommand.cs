/*
 * Sends RSET; the command is aborted unless the reply starts with +OK, and any earlier abort is
 * kept.
 */
using System;

namespace DRADETEC.Pop.Command {
    class PopResetCommand : PopCommandBase {
        public PopResetCommand() : base(false, false) {
        }

        protected override void Execute() {
            string response = this.SendAndReceive("RSET ", "\r\n");

            this.aborted = this.aborted || !response.StartsWith("+OK");
        }
    }
}
