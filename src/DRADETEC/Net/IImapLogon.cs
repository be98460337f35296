using System;

namespace DRADETEC.Net {
	/// <summary>
	/// IMAP のログオン (LOGIN / AUTHENTICATE) 手順を提供します。
	/// </summary>
	public interface IImapLogon {
		/// <summary>
		/// サーバーの応答に対して送るコマンドを得ます
		/// </summary>
		/// <param name="Receive">サーバーからの応答</param>
		/// <param name="Send">送るコマンド</param>
		/// <param name="LogMessage">ログに残す文字列 (null なら Send のまま)</param>
		/// <returns>送るコマンドがある場合true</returns>
		bool Connection(string Receive, out string Send, out string LogMessage);

		/// <summary>
		/// 切断時に送るコマンド (LOGOUT) を得ます
		/// </summary>
		/// <returns>さらに送るコマンドがある場合true</returns>
		bool Exit(string last, out string Send);

		/// <summary>
		/// 接続ごとに状態を初期化します
		/// </summary>
		void Initialize();

		/// <summary>
		/// ログオンに成功したか
		/// </summary>
		bool Logon { get; }
	}

	/// <summary>
	/// IMAP の応答の判定です。
	/// </summary>
	internal static class ImapReply {
		private static readonly System.Text.RegularExpressions.Regex okLine = new System.Text.RegularExpressions.Regex(@"^\S+ OK\b", System.Text.RegularExpressions.RegexOptions.Multiline);

		/// <summary>
		/// 応答のどれかの行の状態が OK ("* OK ..." や "0001 OK ...") ならtrueです。
		/// </summary>
		internal static bool IsOk(string reply) {
			return okLine.IsMatch(reply);
		}
	}

	/// <summary>
	/// メールのシステムフラグです。
	/// </summary>
	[Flags]
	public enum MailFlags {
		none = 0,
		Seen = 1,
		Answered = 2,
		Flagged = 4,
		Deleted = 8,
		Draft = 16,
		Recent = 32
	}

	/// <summary>
	/// メールボックスの属性 (LIST の応答) です。
	/// </summary>
	[Flags]
	public enum MailBoxFlags {
		none = 0,
		Noinferiors = 1,
		Noselect = 2,
		Marked = 4,
		Unmarked = 8,
		HasChildren = 16,
		HasNoChildren = 32
	}
}
