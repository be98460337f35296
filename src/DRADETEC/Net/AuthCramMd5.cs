/*
 * Runs the SMTP CRAM-MD5 exchange as a step counter advanced by successive Connection calls. It
 * first sends AUTH CRAM-MD5 and then answers the 334 challenge with the Core.CramMd5Response
 * reply. A 235 reply sets the logon flag. Connection returns true only when it has produced a
 * command to send.
 */
using System;

namespace DRADETEC.Net {
	/// <summary>
	/// SMTP認証を行うクラスです
	/// </summary>
	public class AuthCramMd5 : ISmtpLogon
	{
		#region メンバ変数

		private string mUserID;
		private string mPassword;
		/// <summary>
		/// 0 = send AUTH, 1 = expect the 334 challenge, 2 = expect the 235 result, 3 = finished.
		/// </summary>
		private int mStep;

		private bool mLogon;

		#endregion
		
		// ----- 初期化処理 -----

		#region AuthCramMd5(コンストラクタ)
		/// <summary>
		/// AuthCramMd5クラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="UserID">SMTP認証のユーザーID<see cref="String"/></param>
		/// <param name="Password">SMTP認証ユーザーIDのパスワード<see cref="String"/></param>
		public AuthCramMd5(string UserID, string Password)
		{
			this.mUserID   = UserID;
			this.mPassword = Password;
			this.mStep     = 0;

			this.mLogon    = false;
		}
		#endregion
		
		#region Greeting(応答開始)
		string ISmtpLogon.Greeting(string serverGreeting)
		{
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
			switch (this.mStep) {
				case 0 :
					sendMessage = "AUTH CRAM-MD5";
					errmess = null;

					this.mStep = 1;
					return true;
				case 1 :
					if (stat_mess.StartsWith("334")) {
						// For a reply such as "334 PDEy...", the second space-separated token is
						// the base64 challenge.
						string challenge = stat_mess.Split(' ')[1].Trim();
						Core.CramMd5Response Hmac = new Core.CramMd5Response(challenge, this.mUserID, this.mPassword);
						sendMessage = Hmac.ComputeResponse();
						errmess = null;
						this.mStep = 2;

						return true;
					}
					else {
						sendMessage = null;
						errmess = null;
						this.mStep = 3;
						return false;
					}
				case 2 :
					// Only 235 counts as success; every other code finishes with mLogon still
					// false.
					if(stat_mess.StartsWith("235")) {
						sendMessage = null;
						errmess = null;
						this.mStep = 3;
						this.mLogon = true;
					}
					else {
						sendMessage = null;
						errmess = null;
						this.mStep = 3;
					}
					break;
				// Once finished, further calls produce no command and return false.
				default :
					sendMessage = null;
					errmess = null;
					break;
			}
			return false;
		}
		#endregion

		#region 認証所得
		/// <summary>
		/// <see cref="ISmtpLogon.Logon"/>
		/// SMTP認証確認を所得します
		/// </summary>
		bool ISmtpLogon.Logon {
			get {
				return this.mLogon;
			}
		}
		#endregion
		
		#region Initialize(初期化)
		void ISmtpLogon.Initialize()
		{
			// Returning to step 0 lets the same credentials authenticate again on a new session.
			this.mStep = 0;
			this.mLogon = false;
		}
		#endregion
	}
}
