/*
 * Holds IMAP session values; the constructor starts ExistsCount and MailboxName as null.
 */
namespace ImapSupport {
	internal partial class SessionState {
		private int? number;
		private string text;

		public SessionState() {
			this.ExistsCount = null;
			this.MailboxName = null;
		}
	}
}
