using System;
using System.IO;

namespace DRADETEC.Net {
	/// <summary>
	/// POP3 のログオン手順を提供します。
	/// </summary>
	public interface IPopLogon {
		/// <summary>
		/// サーバーの応答に対して送るコマンドを得ます
		/// </summary>
		/// <returns>送るコマンドがある場合true</returns>
		bool Connection(string ResLine, out string SendLine);

		/// <summary>
		/// 切断時に送るコマンド (QUIT) を得ます
		/// </summary>
		/// <returns>さらに送るコマンドがある場合true</returns>
		bool Exit(string ResLine, out string SendLine);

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
	/// メールを受信するクライアント (POP3 / IMAP) です。
	/// </summary>
	public interface IReceiveClient {
		/// <summary>キープアライブの間隔 (秒)</summary>
		int KeepAliveInterval { get; set; }

		/// <summary>キープアライブを行うか</summary>
		bool KeepAlive { get; set; }

		/// <summary>すべてのメールデータを取得します</summary>
		IMailData[] GetMailList();
	}

	/// <summary>
	/// サーバー上の1通のメールです。
	/// </summary>
	public interface IMailData {
		event DataReceiveHandler HeaderDataReceive;
		event DataReceiveHandler BodyDataReceive;
		event EventHandler HeaderLoaded;
		event EventHandler BodyLoaded;

		string UID { get; }
		int Length { get; }
		int HeaderLoadedLength { get; }
		int BodyLoadedLength { get; }
		Stream DataStream { get; }
		Stream HeaderStream { get; }

		bool ReadHeader();
		bool ReadBody();
		void ReadHeaderAnsync();
		void ReadBodyAnsync();
		bool Delete();
		bool DeleteAnsync();
	}
}

namespace Core {
	/// <summary>
	/// コマンドがサーバーで使えるかどうかです。
	/// </summary>
	internal enum CommandSupport {
		Supported = 0,
		NotSupported,
		Unknown,
		NotApplicable
	}

	/// <summary>
	/// 接続時の応答を読むコマンドです。
	/// </summary>
	internal interface IGreetingCommand {
		/// <summary>サーバーの接続時の応答</summary>
		string Greeting { get; }
	}
}
