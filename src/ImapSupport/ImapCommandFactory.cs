/*
 * Builds FetchMessageCommand objects that share one SessionState; with SuppressResponse set, each
 * new command starts with Complete false.
 */
using Imap;

namespace ImapSupport {
	//pipelining管理クラス
	internal class ImapCommandFactory {
		private SessionState state;
		public bool SuppressResponse;
		public ImapCommandFactory() {
			state = new SessionState();
		}
		public ImapCommand CreateCommand(DRADETEC.Net.Mailbox mailbox) {
			FetchMessageCommand command = new FetchMessageCommand(state, mailbox);
			if (SuppressResponse) command.Complete = false;
			return command;
		}
		}
}
