/*
 * Runs APOP login as a small state machine. Connection takes one server response at a time and
 * returns true with the next command in SendLine, or false when nothing is to be sent. The first
 * +OK greeting yields the APOP command, built from the greeting's <...> timestamp and an MD5
 * digest. The next +OK sets the flag that Logon reports. Initialize resets both for reuse.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace DRADETEC.Net
{
	/// <summary>
	/// APOP認証でログオンします。
	/// </summary>
	public class APopLogon : IPopLogon
	{
		private string UserID;
		private string Password;
		/// <summary>
		/// 0 waits for the greeting and 1 waits for the reply to APOP.
		/// </summary>
		private int ProgressStatus;
		private bool CheckFlag;
		
		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="UserID">POPのユーザ名</param>
		/// <param name="Password">POPのパスワード</param>
		public APopLogon(string UserID,string Password)
		{
			this.UserID = UserID;
			this.Password = Password;
			ProgressStatus = 0;
			CheckFlag = false;
		}

		bool IPopLogon.Connection(string ResLine, out string SendLine)
		{
			//+OKから始まる場合ログオン
			if(!ResLine.ToUpper().StartsWith("+OK"))
			{
				// A non-+OK line leaves ProgressStatus as it is, so Logon stays false.
				SendLine = null;
				return false;
			}
			switch(ProgressStatus)
			{
					//接続してきた文字列検索
				case 0:
					
					// For the greeting '+OK ready <123.456>', word is '<123.456>', brackets
					// included, which is what gets hashed.
					int StartPoint = ResLine.LastIndexOf('<');
					int EndPoint   = ResLine.LastIndexOf('>');
					if(StartPoint == -1 || EndPoint == -1)
					{
						SendLine = null;
						ProgressStatus = 0;
						CheckFlag = false;
						return false;
					}
					
					string word = ResLine.Substring(StartPoint,EndPoint - StartPoint + 1);
					
					MD5 md5 = new MD5CryptoServiceProvider();
					byte[] AuthPassBuf = md5.ComputeHash(Encoding.ASCII.GetBytes(word + Password));
					// The 16-byte digest becomes 32 lowercase hex digits with the dashes removed.
					string ApopPass = BitConverter.ToString(AuthPassBuf).ToLower().Replace("-",String.Empty);

					SendLine = "APOP " + UserID + " " + ApopPass;
				
					ProgressStatus = 1;
					CheckFlag = false;
					return true;

				case 1:
					SendLine = null;
					ProgressStatus = 0;
					CheckFlag = true;
					return false;

				default:
					SendLine = null;
					return false;
			}
		}

		bool IPopLogon.Exit(string ResLine, out string SendLine)
		{
			SendLine = "QUIT";
			return false;
		}

		void IPopLogon.Initialize()
		{
			CheckFlag = false;
			ProgressStatus = 0;
		}

		bool IPopLogon.Logon
		{
			get
			{
				return CheckFlag;
			}
		}
	}
}
