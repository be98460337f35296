using System;

namespace DRADETEC.Net {
	/// <summary>
	/// 送受信したメッセージの種類です。
	/// </summary>
	public enum MessageTypes {
		/// <summary>クライアントから送信</summary>
		Send,
		/// <summary>サーバーから受信</summary>
		Receive
	}

	/// <summary>
	/// 送受信した1行のメッセージを格納します。
	/// </summary>
	public class MessageArgs : EventArgs {
		public readonly string Message;
		public readonly MessageTypes MessageType;

		/// <summary>
		/// Both fields are readonly, so one instance can be queued and handed to several handlers
		/// without change.
		/// </summary>
		public MessageArgs(string message, MessageTypes messageType) {
			this.Message = message;
			this.MessageType = messageType;
		}
	}

	/// <summary>サーバーからメッセージを受信した時のハンドラです。</summary>
	public delegate void MessageReceiveHandler(object sender, MessageArgs e);

	/// <summary>サーバーへメッセージを送信した時のハンドラです。</summary>
	public delegate void MessageSendHandler(object sender, MessageArgs e);

	/// <summary>サーバー証明書を検証する時のハンドラです。</summary>
	public delegate void CertificateValidationHandler(object sender, CertificateValidationArgs e);

	/// <summary>データを受信した時のハンドラです。</summary>
	public delegate void DataReceiveHandler(object sender, DataReceiveArgs e);

	/// <summary>データを送信した時のハンドラです。</summary>
	public delegate void DataForwardHandler(object sender, DataForwardArgs e);
}
