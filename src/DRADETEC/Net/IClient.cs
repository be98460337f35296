namespace DRADETEC.Net {
	/// <summary>
	/// 通信の暗号化方式です。
	/// </summary>
	public enum AuthenticationProtocols {
		/// <summary>暗号化しません</summary>
		None = 0,
		/// <summary>接続直後から SSL で暗号化します</summary>
		SSL,
		/// <summary>STARTTLS で暗号化します (できなければ接続失敗)</summary>
		TLS,
		/// <summary>サーバーが対応していれば STARTTLS で暗号化します</summary>
		TryTLS
	}

	/// <summary>
	/// SMTP / POP3 / IMAP クライアントに共通のメンバです。
	/// </summary>
	public interface IClient {
		event MessageReceiveHandler MessageReceive;
		event MessageSendHandler MessageSend;
		event CertificateValidationHandler CertificateValidation;

		MessageLog MessageLog { get; }
		string HostName { get; }
		int TimeOutInterval { get; set; }
		AuthenticationProtocols AuthenticationProtocol { get; set; }
		bool IsEncrypted { get; }
		bool Connected { get; }

		bool Connect();
		void Close();
	}
}
