/*
 * Runs USER/PASS login as a state machine driven by server replies, where each +OK moves one step:
 * greeting to USER, USER reply to PASS, PASS reply to logged in. Connection returns true while
 * SendLine holds a command. Logon reports the flag, and Initialize starts over from step 0.
 */
using System;

namespace DRADETEC.Net
{
	/// <summary>
	/// 普通のUSER/PASS認証でログオンします。
	/// </summary>
	public class BasicPopLogon : IPopLogon
	{
		private string UserID;
		private string Password;
		/// <summary>
		/// どのステータスにいるか
		/// </summary>
		private int ProgressStatus;
		private bool CheckFlag;
		

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="UserID">Popのユーザ名</param>
		/// <param name="Password">POPのパスワード</param>
		public BasicPopLogon(string UserID,string Password)
		{
			this.UserID = UserID;
			this.Password = Password;
			ProgressStatus = 0;
			CheckFlag = false;
		}

		bool IPopLogon.Connection(string ResLine, out string SendLine)
		{
			// A -ERR reply leaves the step unchanged, so a rejected password keeps Logon false.
			if(!ResLine.ToUpper().StartsWith("+OK"))
			{
				SendLine = null;
				return false;
			}
			switch(ProgressStatus)
			{
					//接続後
				case 0:
					SendLine = "USER " + UserID;
					ProgressStatus = 1;
					return true;
		
					//USER文に対する応答
				case 1:
					SendLine = "PASS " + Password;
					ProgressStatus = 2;
					return true;
	
					//PASS文に対する応答
				case 2:
					SendLine = null;
					// Step 3 is final, and later lines fall to default until Initialize is called.
					ProgressStatus = 3;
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
