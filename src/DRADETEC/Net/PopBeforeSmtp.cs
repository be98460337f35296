/*
 * Acts as an SMTP logon step that authenticates by logging in to POP3 first. The constructors turn
 * a user ID and password into an IPopLogon (APOP or USER/PASS), wrap it in a PopClient and store
 * that. Greeting answers with EHLO and the local host name. Connection runs the POP login through
 * the PopClient and keeps its result for Logon, but never sends an SMTP command. Initialize clears
 * only the flag and keeps the PopClient.
 */
using System.Net.Sockets;
using DRADETEC;
using System.Net;

namespace DRADETEC.Net
{
	/// <summary>
	/// Popビフォアを取り扱います。
	/// </summary>
	public class PopBeforeSMTP:ISmtpLogon
	{
		/// <summary>ログオンしたかどうか</summary>
		private bool CheckFlag;

		/// <summary>POP3クライアント</summary>
		private PopClient pop;

		
		/// <summary>
		/// This is static because it is called inside a constructor initializer, where instance
		/// members are not available.
		/// </summary>
		static IPopLogon GetInstance(string UserID,string Password,bool ApopLogon)
		{
			if(ApopLogon)
			{
				return new APopLogon(UserID,Password);
			}
			return new BasicPopLogon(UserID,Password);
		}
		
		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="UserID">POP3のユーザID</param>
		/// <param name="Password">POP3のパスワード</param>
		/// <param name="Address">POP3のアドレス</param>
		/// <param name="Port">POP3のポート</param>
		/// <param name="ApopLogon">ApopLogonを使用するか</param>
		public PopBeforeSMTP(string UserID,string Password,IPAddress Address,int Port,bool ApopLogon):this(GetInstance(UserID,Password,ApopLogon),Address,Port)
		{}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="UserID">POP3のユーザID</param>
		/// <param name="Password">POP3のパスワード</param>
		/// <param name="Address">POP3のアドレス</param>
		/// <param name="Port">POP3のポート</param>
		public PopBeforeSMTP(string UserID,string Password,IPAddress Address,int Port):this(GetInstance(UserID,Password,false),Address,Port)
		{}
		
		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="PopLogon">ポップログオンインスタンス</param>
		/// <param name="Address">POP3のアドレス</param>
		/// <param name="Port">POP3のポート</param>
		public PopBeforeSMTP(IPopLogon PopLogon,IPAddress Address,int Port):this(new PopClient(PopLogon,Address,Port))
		{}
		
		/// <summary>
		/// Every other constructor ends here.
		/// </summary>
		public PopBeforeSMTP(PopClient PopClient)
		{
			pop = PopClient;
			CheckFlag = false;
		}

		string ISmtpLogon.Greeting(string ResLine)
		{
			// The server line is not used.
			return "EHLO " + Dns.GetHostName();
		}

		bool ISmtpLogon.Connection(string ResLine, out string SendLine, out string ResResource)
		{
			SendLine = null;
			ResResource = null;
			// Returning false with a null SendLine means no SMTP command follows this step.
			CheckFlag = pop.Logon();
			return false;
		}

		bool ISmtpLogon.Logon
		{
			get
			{
				return CheckFlag; 
			}
		}

		void ISmtpLogon.Initialize()
		{
			CheckFlag = false;
		}
	}
}
