/*
 * Runs commands over one TCP connection, one at a time, on a background sender thread that takes
 * them from a PendingQueue. Callers add commands with SendCommand. ThreadProcessSend takes each
 * command, hooks its send and receive events, runs ThreadAction on the shared stream, stores any
 * failure in LastException and pulses m_ResponseProtocol. A command whose IsConnected is false
 * blocks its caller in Response, which raises that command's queued events and rethrows its
 * failure. Other commands return at once, and ThreadProcessResponse delivers their messages from
 * m_SendReceiveQueue. Disconnect sets m_TcpClient to null, and both thread loops test that field
 * to stop.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Net.Security;
using System.Threading;
using System.Collections;
using DRADETEC.Net;

namespace Core
{
	/// <summary>
	/// テキストメッセージと引数を持たないメッセージの送受信を行います。
	/// </summary>
	internal partial class CommandConnection<TCommand> where TCommand : ConnectionBase
	{
		/// <summary>
		/// テキストメッセージの最大文字数。
		/// </summary>
		private const int MESSAGE_MAX = 10240;

		/// <summary>
		/// キープアライブの間隔が経過したときに発生します。
		/// </summary>
		public event EventHandler StateChanged;

		/// <summary>
		/// <see cref="StateChanged"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="EventArgs"/>。</param>
		private void OnStateChanged(EventArgs e)
		{
			if (StateChanged != null)
				StateChanged(this, e);
		}

		private MessageReceiveHandler m_HandlerReceive;

		/// <summary>
		/// メッセージを受信したときに発生します。
		/// </summary>
		internal event MessageReceiveHandler MessageReceive
		{
			// Lock-free add: the new handler is combined with the list just read, and the result
			// is swapped in only if no other thread changed the field in between. Otherwise the
			// loop retries with the newer list.
			add
			{
				MessageReceiveHandler oldHandler, curHandler;
				do
				{
					oldHandler = m_HandlerReceive;
					MessageReceiveHandler newHandler =
						(MessageReceiveHandler)Delegate.Combine(oldHandler, value);
					curHandler = (MessageReceiveHandler)Interlocked.CompareExchange(
						ref m_HandlerReceive, newHandler, oldHandler);
				} while ((object)curHandler != (object)oldHandler);
			}
			// Same compare-and-swap retry as add, removing the handler instead of combining it.
			remove
			{
				MessageReceiveHandler oldHandler, curHandler;
				do
				{
					oldHandler = m_HandlerReceive;
					MessageReceiveHandler newHandler =
						(MessageReceiveHandler)Delegate.Remove(oldHandler, value);
					curHandler = (MessageReceiveHandler)Interlocked.CompareExchange(
						ref m_HandlerReceive, newHandler, oldHandler);
				} while ((object)curHandler != (object)oldHandler);
			}
		}

		/// <summary>
		/// <see cref="MessageReceive"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="MessageArgs"/>。</param>
		private void OnMessageReceive(MessageArgs e)
		{
			if (m_HandlerReceive != null)
				m_HandlerReceive(this, e);
		}

		private MessageSendHandler m_HandlerSend;

		/// <summary>
		/// メッセージを送信したときに発生します。
		/// </summary>
		internal event MessageSendHandler MessageSend
		{
			// Same lock-free retry pattern as MessageReceive, applied to the send handler list.
			add
			{
				MessageSendHandler oldHandler, curHandler;
				do
				{
					oldHandler = m_HandlerSend;
					MessageSendHandler newHandler =
						(MessageSendHandler)Delegate.Combine(oldHandler, value);
					curHandler = (MessageSendHandler)Interlocked.CompareExchange(
						ref m_HandlerSend, newHandler, oldHandler);
				} while ((object)curHandler != (object)oldHandler);
			}
			remove
			{
				MessageSendHandler oldHandler, curHandler;
				do
				{
					oldHandler = m_HandlerSend;
					MessageSendHandler newHandler =
						(MessageSendHandler)Delegate.Remove(oldHandler, value);
					curHandler = (MessageSendHandler)Interlocked.CompareExchange(
						ref m_HandlerSend, newHandler, oldHandler);
				} while ((object)curHandler != (object)oldHandler);
			}
		}

		/// <summary>
		/// <see cref="MessageSend"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="MessageArgs"/>。</param>
		private void OnMessageSend(MessageArgs e)
		{
			if (m_HandlerSend != null)
				m_HandlerSend(this, e);
		}

		/// <summary>
		/// コマンドの処理を開始するときに発生します。
		/// </summary>
		public event CommandEventHandler CommandProcessed;

		/// <summary>
		/// <see cref="CommandProcessed"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="CommandEnvelope"/>。</param>
		private void OnCommandProcessed(CommandEnvelope e)
		{
			if (CommandProcessed != null)
				CommandProcessed(this, e);
		}

		private string m_ThreadName;

		/// <summary>
		/// 通信を行うスレッド名を取得または設定する。
		/// </summary>
		public string ThreadName
		{
			get { return m_ThreadName; }
			set { m_ThreadName = value; }
		}

		private int m_TimeOutInterval;

		/// <summary>
		/// 送受信のタイムアウト時間を取得または設定する。
		/// </summary>
		public int TimeoutSeconds
		{
			get { return m_TimeOutInterval; }
			set
			{
				m_TimeOutInterval = value;
				if (m_TcpClient != null)
				{
					// Seconds are converted to the milliseconds TcpClient expects, e.g. 20 becomes
					// 20000. Before a client exists the value is only stored.
					m_TcpClient.ReceiveTimeout = m_TimeOutInterval * 1000;
					m_TcpClient.SendTimeout = m_TimeOutInterval * 1000;
				}
			}
		}

		private int m_KeepAliveInterval;

		/// <summary>
		/// キープアライブのイベントを起こす間隔を秒単位で取得、または設定する。
		/// </summary>
		public int KeepAliveSeconds
		{
			get { return m_KeepAliveInterval; }
			set { m_KeepAliveInterval = value; }
		}


		private string m_HostName;

		private int m_Port;

		private Stream m_Stream;

		public bool IsSecure
		{
			get
			{
				// True only after the stream has been replaced by an SslStream, for example by
				// StartTls.
				if (m_Stream != null && m_Stream is SslStream)
					return true;
				return false;
			}
		}

		private TcpClient m_TcpClient;

		private PendingQueue m_CommandQueue;
		private MessageQueue m_SendReceiveQueue;

		private Thread m_ThreadSend;
		private Thread m_ThreadReceive;

		private MessageLog m_MessageLog;

		private readonly object m_CommandQueueObject;
		private readonly object m_SendReceiveQueueObject;

		private readonly TCommand m_Protocol;
		private readonly object m_ResponseProtocol;

		/// <summary>
		/// <see cref="CommandConnection{TCommand}"/> の新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="HostName">ホスト名。</param>
		/// <param name="Port">ポート番号。</param>
		public CommandConnection(string HostName, int Port, MessageLog MessageLog, TCommand Protocol)
		{
			m_HostName = HostName;
			m_Port = Port;

			m_CommandQueue = new PendingQueue();
			m_SendReceiveQueue = new MessageQueue();

			m_MessageLog = MessageLog;

			m_Protocol = Protocol;

			// Three separate monitors are used: one guards and signals the command queue, one the
			// message queue, and one wakes callers waiting in Response.
			m_CommandQueueObject = new object();
			m_SendReceiveQueueObject = new object();
			m_ResponseProtocol = new object();
		}

		public string ConnectPlain()
		{
			return Connect(false, null);
		}

		/// <summary>
		/// ホストに SSL で接続する。
		/// </summary>
		/// <param name="Callback">証明書の検証を行うデリゲート。</param>
		/// <returns>ホストからの応答。</returns>
		public string ConnectSsl(RemoteCertificateValidationCallback Callback)
		{
			return Connect(true, Callback);
		}

		public void StartTls(RemoteCertificateValidationCallback Callback)
		{
			// Wraps the current network stream. With leaveInnerStreamOpen set to false, closing
			// the SslStream also closes the socket stream beneath it.
			SslStream ssl =
				new SslStream(m_TcpClient.GetStream(),
					false, Callback, null);

			// Throws if the handshake fails or Callback rejects the certificate. m_Stream is
			// assigned only after success, so on failure the previous stream stays in place.
			ssl.AuthenticateAsClient(m_HostName);

			m_Stream = ssl;
		}

		public void Disconnect()
		{
			// Closed even when the remote side has already dropped, so the socket and the SSL
			// stream over it are always released.
			if (m_Stream != null)
				m_Stream.Close();
			if (m_TcpClient != null)
				m_TcpClient.Close();

			// Both worker loops end when they see null here.
			m_TcpClient = null;

			// Wakes the sender thread if it is blocked waiting for commands, so it notices the
			// null client and exits.
			Monitor.Enter(m_CommandQueueObject);
			Monitor.PulseAll(m_CommandQueueObject);
			Monitor.Exit(m_CommandQueueObject);
		}

		public void SendCommand(TCommand Command)
		{
			SendCommandWithCallback(Command, null);
		}

		public void SendCommandWithCallback(TCommand Command, CommandCallback ProtocolEndHandler)
		{
			Monitor.Enter(m_CommandQueueObject);
			// PendingQueue places a command with IsConnected false ahead of every queued command
			// with IsConnected true.
			m_CommandQueue.Enqueue(Command);
			Monitor.PulseAll(m_CommandQueueObject);
			Monitor.Exit(m_CommandQueueObject);

			// Only commands with IsConnected false make the caller wait. The others return at once
			// and report their messages through ThreadProcessResponse.
			if (Command.IsConnected == false)
				Response(Command, ProtocolEndHandler);
		}

		public void DrainQueue()
		{
			// Drops finished IsConnected commands first, then polls every 100 ms until the sender
			// thread has taken everything left.
			m_CommandQueue.RemoveCompleted();

			while (m_CommandQueue.Count != 0)
			{
				Thread.Sleep(100);
			}
		}

		/// <summary>
		/// 応答処理を行う。
		/// </summary>
		/// <param name="Command">実装元のインスタンス</param>
		/// <param name="ProtocolEndHandler">文字列プロトコル通信終了　デリゲート。</param>
		private void Response(TCommand Command, CommandCallback ProtocolEndHandler)
		{
			// Waits until the command has been picked and all of its queued events have been
			// raised. The 100 ms wait lets the loop poll even if a pulse is missed. The body runs
			// at least once, so a command that finished before this call still has its callback
			// run and its exception rethrown.
			do
			{
				//KeepAliveの待機処理。
				Monitor.Enter(m_ResponseProtocol);
				Monitor.Wait(m_ResponseProtocol, 100);
				Monitor.Exit(m_ResponseProtocol);

				//レスポンス
				while (Command.Queue.Count != 0)
				{
					MessageQueue.QueuedMessage MessageObj = Command.Queue.Dequeue();

					switch (MessageObj.Kind)
					{
						case MessageQueue.QueuedMessage.MessageKind.Sent:
							OnMessageSend(MessageObj.Args);
							break;
						case MessageQueue.QueuedMessage.MessageKind.Received:
							OnMessageReceive(MessageObj.Args);
							break;
					}
				}

				// Runs on every pass of the loop, so a callback may be called more than once for
				// one command.
				if (ProtocolEndHandler != null)
					ProtocolEndHandler(Command);

				if (m_MessageLog.HasPending)
					m_MessageLog.RaiseMessageNew();

				// A failure recorded on the sender thread surfaces here, on the caller's thread.
				if (Command.LastException != null)
					throw Command.LastException;
			}
			while (!Command.IsSelected || Command.Queue.Count != 0 || m_MessageLog.HasPending);
		}

		/// <summary>
		/// コマンドキューを監視し、キューを送信する。
		/// </summary>
		private void ThreadProcessSend()
		{
			while (m_TcpClient != null)
			{
				bool abortFlag = false;

				Monitor.Enter(m_CommandQueueObject);
				while (m_CommandQueue.Count == 0)
				{
					// The wait times out after KeepAliveSeconds with no command queued. Each
					// timeout raises StateChanged, for example after 30 s idle, and then waiting
					// resumes.
					if (!Monitor.Wait(m_CommandQueueObject,
						new TimeSpan(0, 0, 0, m_KeepAliveInterval)))
					{
						OnStateChanged(EventArgs.Empty);
					}

					// Set to null by Disconnect, whose pulse ends the wait.
					if (m_TcpClient == null)
					{
						abortFlag = true;
						break;
					}
				}
				if (abortFlag)
				{
					Monitor.Exit(m_CommandQueueObject);
					break;
				}
				Monitor.Exit(m_CommandQueueObject);

				// Taken outside the monitor; PendingQueue takes its own lock.
				TCommand Command = (TCommand)m_CommandQueue.Dequeue();

				// Hooked only while this command runs, so its messages are logged and routed. They
				// are unhooked below even when ThreadAction fails, because every exception is
				// caught.
				Command.SendMessage += new MessageSendHandler(m_InfomationProtocol_MessageSend);
				Command.ReceiveMessage += new MessageReceiveHandler(m_InfomationProtocol_MessageReceive);

				try
				{
					OnCommandProcessed(new CommandEnvelope(Command));

					Command.ThreadAction(m_Stream, m_TimeOutInterval);
				}
				catch (IOException)
				{
					// I/O and protocol failures are both stored as a new IOException, so Response
					// callers see one exception type for connection problems.
					Command.LastException = new IOException();
				}
				catch (ProtocolException)
				{
					Command.LastException = new IOException();
				}
				catch (Exception ex)
				{
					Command.LastException = ex;
				}

				Command.SendMessage -= new MessageSendHandler(m_InfomationProtocol_MessageSend);
				Command.ReceiveMessage -= new MessageReceiveHandler(m_InfomationProtocol_MessageReceive);

				// Wakes Response callers so they check IsSelected and the command's queue now,
				// instead of at the next 100 ms poll.
				Monitor.Enter(m_ResponseProtocol);
				Monitor.PulseAll(m_ResponseProtocol);
				Monitor.Exit(m_ResponseProtocol);
			}

			// Releases ThreadProcessResponse, which waits without a timeout, so it can see the
			// null client and exit.
			Monitor.Enter(m_SendReceiveQueueObject);
			Monitor.PulseAll(m_SendReceiveQueueObject);
			Monitor.Exit(m_SendReceiveQueueObject);
		}

		private void ThreadProcessResponse()
		{
			while (m_TcpClient != null)
			{
				Monitor.Enter(m_SendReceiveQueueObject);
				while (m_SendReceiveQueue.Count == 0)
				{
					if (m_TcpClient == null)
						break;

					// Waits without a timeout; it is woken by the message handlers below or by the
					// sender thread when it exits.
					Monitor.Wait(m_SendReceiveQueueObject);
				}
				Monitor.Exit(m_SendReceiveQueueObject);

				while (m_SendReceiveQueue.Count != 0)
				{
					MessageQueue.QueuedMessage MessageObj = m_SendReceiveQueue.Dequeue();

					switch (MessageObj.Kind)
					{
						case MessageQueue.QueuedMessage.MessageKind.Sent:
							OnMessageSend(MessageObj.Args);
							break;
						case MessageQueue.QueuedMessage.MessageKind.Received:
							OnMessageReceive(MessageObj.Args);
							break;
						default:
							break;
					}
				}

				// Log notifications are raised after each batch of events, not after each message.
				if (m_MessageLog.HasPending)
					m_MessageLog.RaiseMessageNew();
			}
		}

		private void m_InfomationProtocol_MessageSend(object InfomationProtocol, MessageArgs e)
		{
			TCommand Protocol = (TCommand)InfomationProtocol;

			Monitor.Enter(m_SendReceiveQueueObject);
			// Every message goes to the log, but only messages of IsConnected commands are queued
			// for ThreadProcessResponse.
			m_MessageLog.AddMessage(e);

			if (Protocol.IsConnected)
				m_SendReceiveQueue.Enqueue(new MessageQueue.QueuedMessage(MessageQueue.QueuedMessage.MessageKind.Sent, e));
			Monitor.PulseAll(m_SendReceiveQueueObject);
			Monitor.Exit(m_SendReceiveQueueObject);

			// Wakes any caller blocked in Response so it does not wait for its 100 ms poll.
			Monitor.Enter(m_ResponseProtocol);
			Monitor.PulseAll(m_ResponseProtocol);
			Monitor.Exit(m_ResponseProtocol);
		}

		private void m_InfomationProtocol_MessageReceive(object InfomationProtocol, MessageArgs e)
		{
			TCommand Protocol = (TCommand)InfomationProtocol;

			Monitor.Enter(m_SendReceiveQueueObject);
			m_MessageLog.AddMessage(e);

			if (Protocol.IsConnected)
				m_SendReceiveQueue.Enqueue(new MessageQueue.QueuedMessage(MessageQueue.QueuedMessage.MessageKind.Received, e));
			Monitor.PulseAll(m_SendReceiveQueueObject);
			Monitor.Exit(m_SendReceiveQueueObject);

			Monitor.Enter(m_ResponseProtocol);
			Monitor.PulseAll(m_ResponseProtocol);
			Monitor.Exit(m_ResponseProtocol);
		}

		/// <summary>
		/// 処理するコマンドを保持します。
		/// </summary>
		public class CommandEnvelope
		{
			public TCommand payload;

			public CommandEnvelope(TCommand payload)
			{
				this.payload = payload;
			}
		}

		/// <summary>
		/// コマンドの応答処理ごとに呼び出されるデリゲート。
		/// </summary>
		public delegate void CommandCallback(TCommand Command);

		/// <summary>
		/// <see cref="CommandProcessed"/>イベントを処理するデリゲート。
		/// </summary>
		public delegate void CommandEventHandler(object sender, CommandEnvelope e);
	}
}
