using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	/// <summary>
	/// Mail of the program: the check that the mail settings are complete.
	/// </summary>
	[StandardModule]
	internal sealed class basMail
	{
		/// <summary>
		/// True when the mail settings can send: a server, a sender address, a user and password
		/// when a logon is chosen, and at least one recipient.
		/// </summary>
		public static bool Mail_isValid()
		{
			return Operators.CompareString(basSet.MAIL_SET.wSmtp, "", false) != 0
				&& Operators.CompareString(basSet.MAIL_SET.wMailAdr, "", false) != 0
				&& (basSet.MAIL_SET.wAuth == 0 || (Operators.CompareString(basSet.MAIL_SET.wUser, "", false) != 0 && Operators.CompareString(basSet.MAIL_SET.wPassword, "", false) != 0))
				&& basSet.MAIL_LIST.Count > 0;
		}
	}
}
