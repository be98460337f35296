using System;
using DRADETEC.Pop.Command;

namespace DRADETEC.Net
{
	public partial class PopClient
	{
		/// <summary>
		/// QUIT を送って切断します。削除の印を付けたメールはここで削除されます。
		/// </summary>
		public void Close()
		{
			lock (m_CriticalSectionObject)
			{
				if (m_PopProtocol != null)
				{
					LogonCommand Quit = new LogonCommand(m_PopLogon, false);
					// The connection is dropped when QUIT has finished (m_PopProtocol_ThreadFinish).
					Quit.ThreadFinish += new EventHandler(m_PopProtocol_ThreadFinish);
					m_PopProtocol.DrainQueue();
					m_PopProtocol.SendCommand(Quit);
				}
				m_Connected = false;
			}
		}

		/// <summary>
		/// 失敗した接続が残っていれば切断します。
		/// </summary>
		private void DropConnection()
		{
			if (m_PopProtocol != null)
			{
				m_PopProtocol.Disconnect();
				m_PopProtocol = null;
			}
		}

		/// <summary>
		/// ログオンだけを行います (POP before SMTP)。
		/// </summary>
		/// <returns>ログオンできた場合は True 。</returns>
		internal bool Logon()
		{
			if (!Connect())
				return false;
			Close();
			return true;
		}
	}
}
