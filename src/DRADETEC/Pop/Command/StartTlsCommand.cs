/*
 * Sends STLS and marks the command aborted unless the reply starts with "+OK".
 */
using System;

namespace DRADETEC.Pop.Command {
	internal class StartTlsCommand : PopCommandBase {
		public StartTlsCommand() : base(false, false) {
		}

		protected override void Execute() {
			string data = SendAndReceive("STLS ", "\r\n");
			this.aborted = !this.aborted ? !data.StartsWith("+OK") : true;
		}
	}
}
