/*
 * Picks an SMTP authentication mechanism from the server's EHLO reply and delegates the exchange
 * to it. The first Connection call looks for a 250 AUTH line and creates CRAM-MD5, PLAIN, LOGIN or
 * NullAuth handling. After that, every Connection and Logon call is forwarded to that choice.
 * Initialize drops the choice, so the next Connection parses the reply again.
 */
using System;
using System.Text.RegularExpressions;

namespace DRADETEC.Net {
	/// <summary>
	/// SMTP認証を行うクラスです
	/// </summary>
	public class AuthAuto : ISmtpLogon
	{
		#region [メンバ変数]

		private string mUserID;
		private string mPassword;

		/// <summary>
		/// Null until the first Connection call; afterwards the chosen mechanism, which owns the
		/// step-by-step exchange.
		/// </summary>
		private ISmtpLogon mAuth;

		#endregion
		
		// ----- 初期化処理 -----

		#region AuthAuto(コンストラクタ)
		/// <summary>
		/// AuthAutoクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="UserID">SMTP認証のユーザーID<see cref="String"/></param>
		/// <param name="Password">SMTP認証ユーザーIDのパスワード<see cref="String"/></param>
		public AuthAuto(string UserID, string Password)
		{
			this.mUserID   = UserID;
			this.mPassword = Password;

			this.mAuth     = null;
		}
		#endregion
		
		
		#region Greeting(応答開始)
		string ISmtpLogon.Greeting(string serverGreeting)
		{
			// The server greeting is not inspected; the local host name identifies the client in
			// EHLO.
			return "EHLO " + System.Net.Dns.GetHostName();
		}
		#endregion

		#region Connection(接続後の応答を得る。返信内容がない場合、接続終了)
		/// <summary>
		/// 接続後の応答を得ます
		/// </summary>
		/// <param name="stat_mess">サーバからの応答</param>
		/// <param name="sendMessage">応答に対して返信するコマンド (返信がない場合はnull)</param>
		/// <param name="errmess">エラーメッセージ</param>
		/// <returns>他に返信がある場合true</returns>
		/// <remarks>
		/// サーバからのSTATUSCODEが200番台が返ってくるとは限りません。
		/// その場合上位(SMTPクラス)が、判断して切断を行ってください。
		/// </remarks>
		bool ISmtpLogon.Connection(string stat_mess, out string sendMessage, out string errmess)
		{
			if (this.mAuth == null) {
				// Matches both "250-AUTH ..." and "250 AUTH=..." lines regardless of case; e.g.
				// "250-AUTH LOGIN PLAIN CRAM-MD5\r\n" captures "LOGIN PLAIN CRAM-MD5".
				Regex re = new Regex(@"250[ \-]AUTH[ =](?<auth>.*)\r\n", RegexOptions.IgnoreCase);

				Match m = re.Match(stat_mess);
				
				// No AUTH line means the server offers no SMTP authentication, so nothing is sent
				// and NullAuth goes on unauthenticated.
				if (!m.Success) {
					this.mAuth = new NullAuth();
					sendMessage = null;
					errmess = null;
					return false;
				}

				string s = m.Groups["auth"].Value;
				// Splits on single spaces; unknown mechanism names and empty tokens match no case
				// and are ignored.
				string[] ss = s.Split(' ');

				bool Plain = false;
				bool Login = false;
				bool CramMd5 = false;

				foreach (string sss in ss) {
					switch (sss.ToLower()) {
						case "login":
							Login = true;
							break;
						case "plain":
							Plain = true;
							break;
						case "cram-md5":
							CramMd5 = true;
							break;
					}
				}

				// Stays NullAuth when the AUTH line names none of the three supported mechanisms.
				this.mAuth = new NullAuth();

				// Later assignments overwrite earlier ones, so CRAM-MD5 is preferred over PLAIN,
				// and PLAIN over LOGIN, when several are offered.
				if (Login) {
					this.mAuth = new AuthLogin(this.mUserID, this.mPassword);
				}

				if (Plain) {
					this.mAuth = new AuthPlain(this.mUserID, this.mPassword);
				}

				if (CramMd5) {
					this.mAuth = new AuthCramMd5(this.mUserID, this.mPassword);
				}
			}

			// The same EHLO reply is handed to the new mechanism, whose first step ignores it and
			// returns its AUTH command together with true.
			return this.mAuth.Connection(stat_mess, out sendMessage, out errmess);
		}
		#endregion

		#region 認証所得
		/// <summary>
		/// <see cref="ISmtpLogon.Logon"/>
		/// SMTP認証確認を所得します
		/// </summary>
		bool ISmtpLogon.Logon {
			get {
				// Before any Connection call no mechanism exists, so authentication reports false.
				if (this.mAuth == null) {
					return false;
				}
				return this.mAuth.Logon;
			}
		}
		#endregion
		
		#region Initialize(初期化)
		void ISmtpLogon.Initialize()
		{
			// The old mechanism is discarded rather than reset; a new one is built from the next
			// server reply.
			this.mAuth = null;
		}
		#endregion
	}
	
	/// <summary>
	/// Used when no supported mechanism is offered: it sends nothing and reports Logon as true so
	/// sending can continue without authentication.
	/// </summary>
	internal class NullAuth : ISmtpLogon {
		string ISmtpLogon.Greeting(string serverGreeting)
		{
			return "EHLO " + System.Net.Dns.GetHostName();
		}
		
		bool ISmtpLogon.Connection(string stat_mess, out string sendMessage, out string errmess)
		{
			sendMessage = null;
			errmess     = null;

			return false;
		}

		bool ISmtpLogon.Logon {
			get {
				return true;
			}
		}
		
		void ISmtpLogon.Initialize()
		{
		}
	}
}
