/*
 * Requests headers only with TOP n 0, reads them with the shared multiline reader, and raises
 * Loaded even when the read failed.
 */
namespace DRADETEC.Pop.Command {
	internal class TopCommand : MultilineCommand {
		public TopCommand(int mail_number, int mailSize, bool isConnected) : base(mail_number, mailSize, isConnected) {
		}

		protected override void Execute() {
			this.SendAndReceive("TOP " + this.messageNumber.ToString() + " 0", null);
			this.aborted = !this.aborted ? !this.ReadMultilineResponse() : true;
			this.OnLoaded(System.EventArgs.Empty);
		}
	}
}
