/*
 * Sends RENAME from the mailbox's encoded name to the given ID string, quoting both names. The
 * command is marked aborted when no reply arrives.
 */
using DRADETEC.Net;
using DRADETEC.Writer;

namespace Imap
{
	/// <summary>
	/// メールボックスとID文字列を指定するIMAPコマンドを表す。
	/// </summary>
	internal class SelectMailboxCommand : ImapCommand
	{
		private Mailbox m_Mailbox;
		private string m_IdString;

		public SelectMailboxCommand(Mailbox Mailbox, string IdString) :
			base(false, true)
		{
			m_Mailbox = Mailbox;
			m_IdString = IdString;
		}

		/// <summary>RENAME "old" "new" (the new encoded name)</summary>
		protected override void Execute()
		{
			string response = SendCommand("RENAME " + Quote(m_Mailbox.EncodeName) + " " + Quote(m_IdString));
			// A null reply sets aborted; an earlier abort is kept.
			aborted = aborted || response == null;
		}
	}
}
