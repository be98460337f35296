/*
 * Base for protocol commands. A subclass implements Execute, and the base keeps the connected,
 * selected, rejected and aborted flags, the last exception, and a MessageQueue that logs each
 * message passed to RaiseMessage before the send handler is notified.
 */
using System;

using System.Collections.Generic;








namespace Core {
	/// <summary>
	/// コマンド処理の基底クラス
	/// </summary>
	internal abstract partial class ConnectionBase {

		//受信処理メッセージハンドル
		private DRADETEC.Net.MessageReceiveHandler messageReceived;

		//送信処理メッセージハンドル
		private DRADETEC.Net.MessageSendHandler messageSent;

		private ConnectionEventHandler connectionEvent;

		//データ転送中のイベント
		private System.EventHandler dataTransfer;

		protected bool selected;

		private bool rejected;

		/// <summary>
		/// Subclasses set this directly when an exchange fails, and IsAborted exposes it.
		/// </summary>
		protected bool aborted;

		private System.IO.Stream stream;

		public readonly MessageQueue Queue;

		public System.Exception LastException;

		private int timeout;

		private bool connected;

		private bool parallel;

		/// <summary>
		/// 送信
		/// </summary>
		protected abstract void Execute();

		/// <summary>
		/// イベントを呼び出し送信したMessageArgsデータを保存します。
		/// </summary>
		/// <param name="e"></param>
		protected void RaiseMessage(DRADETEC.Net.MessageArgs e) {
			// The message is queued before the handler runs, so the history holds it even when no
			// handler is attached or the handler throws.
			Queue.Enqueue(new MessageQueue.QueuedMessage(MessageQueue.QueuedMessage.MessageKind.Sent, e));
			if (messageSent != null) messageSent(this, e);
		}

		public bool IsConnected {
			get {
				return connected;
			}
			private set {
				connected = value;
			}
		}

		public bool IsSelected {
			get {
				return selected;
			}
		}

		public bool IsRejected {
			get {
				return rejected;
			}
		}

		public bool IsAborted {
			get {
				return aborted;
			}
		}

		/// <summary>
		/// IsConnected has a private setter, so after construction only this class can change the
		/// value given here.
		/// </summary>
		public ConnectionBase(bool isConnected, bool parallel) : base() {
			IsConnected = isConnected;
			Parallel = parallel;

			Queue = new MessageQueue();
		}

		/// <summary>
		/// Cancel starts as false, and handlers of a ConnectionEventHandler receive the object and
		/// may set it.
		/// </summary>
		public class CancelArgs {
			public bool Cancel;
			public CancelArgs() : base() {
				Cancel = false;
			}
		}

		public delegate void ConnectionEventHandler(object sender, ConnectionBase.CancelArgs e);
	}
}
