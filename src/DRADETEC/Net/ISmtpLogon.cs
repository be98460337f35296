namespace DRADETEC.Net {
	/// <summary>
	/// SMTP のログオン (SMTP認証) 手順を提供します。
	/// </summary>
	public interface ISmtpLogon {
		/// <summary>
		/// 最初に送るコマンド (EHLO) を返します
		/// </summary>
		/// <param name="serverGreeting">サーバーの接続時の応答</param>
		string Greeting(string serverGreeting);

		/// <summary>
		/// サーバーの応答に対して返信するコマンドを得ます
		/// </summary>
		/// <param name="serverMessage">サーバーからの応答</param>
		/// <param name="sendMessage">返信するコマンド (返信がない場合はnull)</param>
		/// <param name="errorMessage">エラーメッセージ</param>
		/// <returns>返信がある場合true</returns>
		bool Connection(string serverMessage, out string sendMessage, out string errorMessage);

		/// <summary>
		/// ログオンに成功したか
		/// </summary>
		bool Logon { get; }

		/// <summary>
		/// 接続ごとに状態を初期化します
		/// </summary>
		void Initialize();
	}
}
