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
		private ImapSupport.SessionState m_ImapLogon;

		public bool Complete;

		public FetchMessageCommand(ImapSupport.SessionState ImapLogon, Mailbox Mailbox) :
			base(false, true)
		{
			m_ImapLogon = ImapLogon;

			m_Mailbox = Mailbox;

			// Starts as true; nothing shown here changes it.
			Complete = true;
		}

		private void m_ImapProtocol_MessageSend(object sender, DRADETEC.Net.MessageArgs e)
		{
			RaiseMessage(e);
		}

		private void m_ImapProtocol_MessageReceive(object sender, DRADETEC.Net.MessageArgs e)
		{
			RaiseReceiveMessage(e);
		}
	}
}
