using System;
using System.IO;
using System.Text;
using DRADETEC.Net;

namespace Core {
	internal abstract partial class ConnectionBase {
		/// <summary>
		/// 1行送信するごとに発生します。
		/// </summary>
		public event MessageSendHandler SendMessage {
			add { messageSent += value; }
			remove { messageSent -= value; }
		}

		/// <summary>
		/// 受信するごとに発生します。
		/// </summary>
		public event MessageReceiveHandler ReceiveMessage {
			add { messageReceived += value; }
			remove { messageReceived -= value; }
		}

		/// <summary>
		/// 実行する前に発生します。Cancel を true にすると実行されません。
		/// </summary>
		public event ConnectionEventHandler Starting {
			add { connectionEvent += value; }
			remove { connectionEvent -= value; }
		}

		/// <summary>
		/// 実行が終わったとき (取り止めたときも) に発生します。
		/// </summary>
		public event EventHandler ThreadFinish;

		/// <summary>
		/// 2番目のコンストラクタ引数です (読まれません)。
		/// </summary>
		protected bool Parallel {
			set { parallel = value; }
		}

		/// <summary>
		/// 通信中のストリームです。
		/// </summary>
		protected Stream ActiveStream {
			get { return stream; }
		}

		/// <summary>
		/// 実行時のタイムアウト (秒) です。
		/// </summary>
		protected int TimeoutSeconds {
			get { return timeout; }
		}

		/// <summary>
		/// 終わったか、実行を取り止めるコマンドであればtrueです (Starting の処理を呼びます)。
		/// </summary>
		public bool IsCompleted {
			get {
				return StartingCancels() || selected;
			}
		}

		/// <summary>
		/// Starting の処理を呼び、実行を取り止めるならtrueを返します。
		/// </summary>
		private bool StartingCancels() {
			CancelArgs e = new CancelArgs();
			if (connectionEvent != null) connectionEvent(this, e);
			return e.Cancel;
		}

		/// <summary>
		/// 送信スレッドからコマンドを実行します。例外は LastException と中断 (IsAborted) になり、
		/// 最後に IsSelected が true になります。
		/// </summary>
		internal void ThreadAction(Stream stream, int timeoutSeconds) {
			this.stream = stream;
			this.timeout = timeoutSeconds;
			try {
				if (!StartingCancels()) {
					Execute();
				}
			} catch (Exception ex) {
				LastException = ex is ProtocolException ? new IOException(ex.Message, ex) : ex;
				aborted = true;
			} finally {
				if (ThreadFinish != null) ThreadFinish(this, EventArgs.Empty);
				selected = true;
			}
		}

		/// <summary>
		/// 中断・拒否を設定します (まとめて実行するコマンドが子の結果を引き継ぐときなど)。
		/// </summary>
		internal void SetResult(bool aborted, bool rejected) {
			this.aborted = aborted;
			this.rejected = rejected;
		}

		/// <summary>
		/// 受信したメッセージを記録し、イベントを呼び出します。
		/// </summary>
		protected void RaiseReceivedMessage(MessageArgs e) {
			Queue.Enqueue(new MessageQueue.QueuedMessage(MessageQueue.QueuedMessage.MessageKind.Received, e));
			if (messageReceived != null) messageReceived(this, e);
		}

		/// <summary>
		/// 通信を行い、その結果を返します。切断や通信エラーは null と IsAborted になります。
		/// </summary>
		protected string Exchange(Func<string> io) {
			try {
				return io();
			} catch (IOException) {
				aborted = true;
				return null;
			} catch (ObjectDisposedException) {
				aborted = true;
				return null;
			}
		}

		/// <summary>
		/// コマンドを送り (null なら送らない)、応答が terminator で終わるまで読みます。
		/// terminator が null なら読まずに null を返します。"-ERR" の行で終わった応答は
		/// IsRejected に、切断や通信エラーは null と IsAborted になります。
		/// </summary>
		protected string SendAndReceive(string command, string terminator) {
			return Exchange(() => {
				if (command != null) {
					byte[] data = Encoding.UTF8.GetBytes(command + "\r\n");
					stream.Write(data, 0, data.Length);
					stream.Flush();
					RaiseMessage(new MessageArgs(command.StartsWith("PASS ") ? "PASS ********" : command, MessageTypes.Send));
				}
				if (terminator == null) {
					return null;
				}
				byte[] end = Encoding.ASCII.GetBytes(terminator);
				MemoryStream received = new MemoryStream();
				bool firstLine = true;
				while (true) {
					int b = stream.ReadByte();
					if (b < 0) {
						aborted = true;
						return null;
					}
					received.WriteByte((byte)b);
					if (b != '\n') {
						continue;
					}
					byte[] buffer = received.GetBuffer();
					int length = (int)received.Length;
					// A "-ERR" reply is one line, whatever the terminator of the command.
					if (firstLine && length >= 4 && Encoding.ASCII.GetString(buffer, 0, 4) == "-ERR") {
						break;
					}
					firstLine = false;
					if (length >= end.Length && Encoding.ASCII.GetString(buffer, length - end.Length, end.Length) == terminator) {
						break;
					}
				}
				string text = Encoding.UTF8.GetString(received.ToArray());
				rejected = text.StartsWith("-ERR");
				RaiseReceivedMessage(new MessageArgs(text.TrimEnd('\r', '\n'), MessageTypes.Receive));
				return text;
			});
		}
	}
}
