/*
 * Drives an IMAP CRAM-MD5 logon as a small state machine keyed by step. Each Connection call takes
 * the server's last reply and either returns true with the next command to send, or returns false
 * once the exchange is over. After that, Logon tells whether the final reply was OK, and
 * Initialize rewinds the machine for a new attempt.
 */
using System;
using Core;

namespace DRADETEC.Net
{
	/// <summary>CRAM-MD5 ログイン方式を使用します。</summary>
	public class AuthCramMd5ImapLogon : IImapLogon
	{
		/// <summary>ユーザIDです。</summary>
		private string userId;
		/// <summary>パスワードです。</summary>
		private string password;
		/// <summary>ログオン処理の段階です。</summary>
		private int step;
		/// <summary>ログオンが完了したかどうかです。</summary>
		private bool logon;

		/// <summary>ユーザIDとパスワードを指定して、新しいインスタンスを初期化します。</summary>
		public AuthCramMd5ImapLogon(string UserID, string Password)
		{
			userId = UserID;
			password = Password;
			step = 0;
			logon = false;
		}

		/// <summary>サーバからの応答を受けて、次に送信するコマンドを決めます。</summary>
		public bool Connection(string Receive, out string Send, out string LogMessage)
		{
			LogMessage = null;
			switch (step) {
			case 0:
				Send = "AUTHENTICATE CRAM-MD5";
				step = 1;
				return true;
			case 1:
				// サーバから受け取ったチャレンジ文字列
				string challenge = Receive.Split(new char[]{' '})[1].Trim();
				// Receive is the server continuation line, and the challenge is its second
				// space-separated token; a reply with no space makes the [1] index throw.
				CramMd5Response response = new CramMd5Response(challenge, userId, password);
				Send = response.ComputeResponse();
				step = 2;
				return true;
			case 2:
				// Step 2 gets the server's final reply; logon succeeds only when it is OK.
				Send = null;
				step = 3;
				logon = ImapReply.IsOk(Receive);
				return false;
			// Once step has reached 3, every further call sends nothing and returns false until
			// Initialize sets step back to 0.
			default:
				Send = null;
				return false;
			}
		}

		/// <summary>
		/// The reply is ignored; Exit always answers LOGOUT and returns false, so there is no
		/// further exchange step.
		/// </summary>
		bool IImapLogon.Exit(string receive, out string send)
		{
			send = "LOGOUT";
			return false;
		}

		void IImapLogon.Initialize()
		{
			logon = false;
			step = 0;
		}

		bool IImapLogon.Logon
		{
			get { return logon; }
		}
	}
}
