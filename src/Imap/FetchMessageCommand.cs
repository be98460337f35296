using System.Text.RegularExpressions;
using DRADETEC.Writer;
using DRADETEC.Net;

namespace Imap
{
	/// <summary>
	/// メールボックスに対するIMAPコマンドを表す。
	/// </summary>
	internal class FetchMessageCommand : ImapCommand
	{
		private Mailbox m_Mailbox;
		private ImapSupport.SessionState m_SessionState;

		public bool Complete;

		public FetchMessageCommand(ImapSupport.SessionState ImapLogon, Mailbox Mailbox) :
			base(false, true)
		{
			m_SessionState = ImapLogon;

			m_Mailbox = Mailbox;

			// Starts as true; nothing shown here changes it.
			Complete = true;
		}

		/// <summary>
		/// SELECT "name": reads EXISTS, RECENT and UIDVALIDITY into the mailbox and records it as
		/// selected. With Complete cleared, a mailbox already selected is not selected again.
		/// </summary>
		protected override void Execute()
		{
			if (!Complete && m_SessionState.MailboxName == m_Mailbox.EncodeName)
			{
				return;
			}
			string response = SendCommand("SELECT " + Quote(m_Mailbox.EncodeName));
			aborted = aborted || response == null;
			if (aborted || IsRejected)
			{
				m_SessionState.MailboxName = null;
				m_SessionState.ExistsCount = null;
				return;
			}
			Match exists = Regex.Match(response, @"^\* (\d+) EXISTS", RegexOptions.Multiline);
			Match recent = Regex.Match(response, @"^\* (\d+) RECENT", RegexOptions.Multiline);
			Match validity = Regex.Match(response, @"\[UIDVALIDITY (\d+)\]");
			// The counts are set, never read here: their getters SELECT again.
			int existsCount = exists.Success ? int.Parse(exists.Groups[1].Value) : 0;
			m_Mailbox.ExistsCount = existsCount;
			m_Mailbox.RecentCount = recent.Success ? int.Parse(recent.Groups[1].Value) : 0;
			if (validity.Success)
			{
				m_Mailbox.UIDValidity = long.Parse(validity.Groups[1].Value);
			}
			m_SessionState.MailboxName = m_Mailbox.EncodeName;
			m_SessionState.ExistsCount = existsCount;
		}

		private void m_ImapProtocol_MessageSend(object sender, DRADETEC.Net.MessageArgs e)
		{
			RaiseMessage(e);
		}

		private void m_ImapProtocol_MessageReceive(object sender, DRADETEC.Net.MessageArgs e)
		{
			RaiseReceivedMessage(e);
		}
	}
}
