/*
 * POP3 client built on a CommandConnection of PopCommandBase commands. Connect takes a lock and
 * runs Negotiate, which opens the connection (SSL when chosen), sends CAPA and, depending on the
 * mode, STLS. It then sends logon and LIST, and UIDL when the list has entries, and turns the
 * replies into MailData objects read through MailDatas. Messages sent and received by the
 * connection are forwarded to this object's events, and the connection's idle timeout sends NOOP
 * when KeepAlive is on. Each command runs in turn, and an aborted one ends the sequence with
 * false.
 */
using System;
using DRADETEC.Net;
using DRADETEC.Pop.Command;
using Core;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections;

namespace DRADETEC.Net
{
	/// <summary>
	/// POP3 クライアントを表します。
	/// </summary>
	public partial class PopClient : IReceiveClient, IClient
	{
		#region イベント

		/// <summary>
		/// コマンドを受信した際に発生します。
		/// </summary>
		public event MessageReceiveHandler MessageReceive;

		/// <summary>
		/// <see cref="MessageReceive"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="MessageArgs"/>。</param>
		protected virtual void OnMessageReceive(MessageArgs e)
		{
			if (MessageReceive != null)
				MessageReceive(this, e);
		}

		/// <summary>
		/// コマンドを送信する際に発生します。
		/// </summary>
		public event MessageSendHandler MessageSend;

		/// <summary>
		/// <see cref="MessageSend"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="MessageArgs"/>。</param>
		protected virtual void OnMessageSend(MessageArgs e)
		{
			if (MessageSend != null)
				MessageSend(this, e);
		}

		/// <summary>
		/// <see cref="RemoteCertificateValidationCallback"/>関数を利用して<see cref="CertificateValidationHandler"/>を移す。
		/// </summary>
		public event CertificateValidationHandler CertificateValidation;

		/// <summary>
		/// <see cref="CertificateValidation"/>イベントを発生させる。
		/// </summary>
		/// <param name="e"><see cref="CertificateValidationArgs"/>。</param>
		protected virtual void OnCertificateValidation(CertificateValidationArgs e)
		{
			if (CertificateValidation != null)
				CertificateValidation(this, e);
		}
		#endregion

		/// <summary>
		/// このPOP接続がメールデータを保持している場合はテキストメッセージの配列を取得します。
		/// </summary>
		public MailData[] MailDatas
		{
			get
			{
				// Null until Connect has built a list. Each call copies the list into a new array.
				if (m_MailData == null)
					return null;
				return (MailData[])m_MailData.ToArray(typeof(MailData));
			}
		}

		private IPopLogon m_PopLogon;

		private string m_HostName;
		private int m_Port;

		private CommandConnection<PopCommandBase> m_PopProtocol;

		private int m_TimeOutInterval;
		private int m_KeepAliveInterval;
		private bool m_KeepAlive;

		private bool m_Connected;

		private MessageLog m_MessageLog;

		/// <summary>
		/// 送受信のタイムアウト時間を秒単位で取得または設定する。
		/// </summary>
		public int TimeOutInterval
		{
			get { return m_TimeOutInterval; }
			set
			{
				m_TimeOutInterval = value;
				// Kept for connections created later as well; an open connection gets the new
				// value at once.
				if (m_PopProtocol != null)
					m_PopProtocol.TimeoutSeconds = m_TimeOutInterval;
			}
		}

		/// <summary>
		/// キープアライブの間隔を秒単位で取得または設定する。
		/// </summary>
		public int KeepAliveInterval
		{
			get { return m_KeepAliveInterval; }
			set
			{
				m_KeepAliveInterval = value;
				if (m_PopProtocol != null)
					m_PopProtocol.KeepAliveSeconds = m_KeepAliveInterval;
			}
		}

		/// <summary>
		/// キープアライブを行うかどうかを取得または設定する。
		/// </summary>
		public bool KeepAlive
		{
			get { return m_KeepAlive; }
			set { m_KeepAlive = value; }
		}

		/// <summary>
		/// 接続されているかどうかを取得する。
		/// </summary>
		public bool Connected
		{
			get { return m_Connected; }
		}

		/// <summary>
		/// 送受信メッセージのログを取得する。
		/// </summary>
		public MessageLog MessageLog
		{
			get { return m_MessageLog; }
		}

		/// <summary>
		/// 通信を行うオブジェクトを取得します。
		/// </summary>
		internal CommandConnection<PopCommandBase> ActiveConnection
		{
			get { return m_PopProtocol; }
		}

		private readonly object m_CriticalSectionObject;

		private ArrayList m_MailData;

		private AuthenticationProtocols m_AuthenticationProtocol = AuthenticationProtocols.None;

		/// <summary>
		/// 使用する認証プロトコルの形式を取得・設定します。
		/// </summary>
		public AuthenticationProtocols AuthenticationProtocol
		{
			get { return m_AuthenticationProtocol; }
			set { m_AuthenticationProtocol = value; }
		}

		/// <summary>
		/// トランスポート層にセキュリティが施されているかどうかを取得する。
		/// </summary>
		public bool IsEncrypted
		{
			get
			{
				if (m_PopProtocol != null)
					if (m_PopProtocol.IsSecure)
						return true;
				return false;
			}
		}

		/// <summary>
		/// ホスト名を取得する。
		/// </summary>
		public string HostName
		{
			get { return m_HostName; }
		}

		/// <summary>
		/// <see cref="PopClient"/> の新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="PopLogon">ログオン情報。</param>
		/// <param name="Address">アドレス。</param>
		/// <param name="Port">ポート番号。</param>
		public PopClient(IPopLogon PopLogon, IPAddress Address, int Port) :
			this(PopLogon, Address.ToString(), Port)
		{
		}

		/// <summary>
		/// <see cref="PopClient"/> の新しいインスタンスを初期化する。
		/// </summary>
		/// <param name="PopLogon">ログオン情報。</param>
		/// <param name="HostName">ホスト名。</param>
		/// <param name="Port">ポート番号。</param>
		public PopClient(IPopLogon PopLogon, string HostName, int Port)
		{
			m_PopLogon = PopLogon;

			m_HostName = HostName;
			m_Port = Port;

			// Defaults: 20 s timeout, 30 s keep-alive interval, keep-alive off.
			m_TimeOutInterval = 20;

			m_KeepAliveInterval = 30;
			m_KeepAlive = false;

			m_Connected = false;

			m_AuthenticationProtocol = AuthenticationProtocols.None;

			m_MessageLog = new MessageLog();

			m_CriticalSectionObject = new object();
		}

		/// <summary>
		/// <see cref="PopClient"/> ネゴシエーションを行う。
		/// </summary>
		/// <param name="Greeting">ホスト側から返ってくる Greeting の文字列を格納する string 型の変数。</param>
		/// <returns>ネゴシエーションが成功した場合は True 、失敗した場合は False を返す。</returns>
		private bool Negotiate(out string Greeting)
		{
			Greeting = string.Empty;

			// Refuses while a connection object exists; it must be cleared before negotiating
			// again.
			if (m_Connected || m_PopProtocol != null)
				return false;

			m_Connected = false;

			//ＰＯＰプロトコル通信オブジェクトを作成する。
			m_PopProtocol = new CommandConnection<PopCommandBase>(m_HostName, m_Port, m_MessageLog, new GreetingCommand());
			m_PopProtocol.ThreadName = "ＰＯＰプロトコル通信スレッド";
			m_PopProtocol.TimeoutSeconds = m_TimeOutInterval;
			m_PopProtocol.KeepAliveSeconds = m_KeepAliveInterval;

			//イベントを登録する。
			m_PopProtocol.MessageSend += new MessageSendHandler(m_PopProtocol_MessageSend);
			m_PopProtocol.MessageReceive += new MessageReceiveHandler(m_PopProtocol_MessageReceive);
			m_PopProtocol.StateChanged += new EventHandler(m_PopProtocol_KeepAlive);

			try
			{
				// SSL is encrypted from the start. Other modes connect in plain text and may
				// upgrade with STLS below.
				if (m_AuthenticationProtocol == AuthenticationProtocols.SSL)
					Greeting = m_PopProtocol.ConnectSsl(new RemoteCertificateValidationCallback(m_PopProtocol_CertificateValidation));
				else
					Greeting = m_PopProtocol.ConnectPlain();
			}
			catch (System.Security.Authentication.AuthenticationException)
			{
				// A rejected certificate or failed handshake returns false. Other failures
				// disconnect and propagate to the caller.
				return false;
			}
			catch (Exception ex)
			{
				m_PopProtocol.Disconnect();

				throw ex;
			}

			try
			{
				//CAPAコマンドオブジェクトを作成する。
				CapabilityCommand Capability = new CapabilityCommand();

				//サーバから取得する。
				m_PopProtocol.SendCommand(Capability);

				//STLSコマンドオブジェクトを作成する。
				StartTlsCommand Stls = new StartTlsCommand();

				// TLS always sends STLS. TryTLS sends it only when the CAPA reply marks STLS as
				// supported. None and SSL skip it.
				if (m_AuthenticationProtocol == AuthenticationProtocols.TLS
					|| (m_AuthenticationProtocol == AuthenticationProtocols.TryTLS
					&& Capability.CheckSupport(Stls) == CommandSupport.Supported))
				{
					//サーバに送る。
					m_PopProtocol.SendCommand(Stls);

					// A refused STLS ends negotiation before any handshake is tried.
					if (Stls.IsAborted)
						return false;

					try
					{
						m_PopProtocol.StartTls(new RemoteCertificateValidationCallback(m_PopProtocol_CertificateValidation));
					}
					catch (System.Security.Authentication.AuthenticationException)
					{
						return false;
					}
				}

				//接続を設定する。
				m_Connected = true;

				return true;
			}
			catch
			{
				// Any failure after the connection opened returns false; Connect then drops the
				// connection.
				return false;
			}
		}

		/// <summary>
		/// <see cref="PopClient"/> 接続する。
		/// このメソッドの実行時点ではすべてのメールデータを表すわけではないので<see cref="GetMailList"/>メソッドを呼びだしてすべてのメールデータを取得してください。
		/// </summary>
		/// <returns>接続できた場合は True 、失敗した場合は False を返す。</returns>
		public bool Connect()
		{
			#region クリティカルセクション内

			lock (m_CriticalSectionObject)
			{
				string Greeting;
				if (m_Connected)
					return true;
				// A connection left by an earlier failure is dropped, so Connect can be tried
				// again.
				DropConnection();
				//ネゴシエーションを行う。
				if (!Negotiate(out Greeting))
				{
					DropConnection();
					return false;
				}

				//ログオン情報を初期化する。
				m_PopLogon.Initialize();

				PopLogonCommand apop = new PopLogonCommand(m_PopLogon, Greeting);
				UidlCommand Data = new UidlCommand();
				ListCommand _List = new ListCommand();

				// Logon is sent before LIST, and UIDL only after LIST has been read.
				PopCommandBase[] CommandList = new PopCommandBase[2] { apop, _List };

				foreach (PopCommandBase c in CommandList)
				{
					m_PopProtocol.SendCommand(c);

					// A refused command closes the connection and stops the sequence.
					if (c.IsAborted)
					{
						Close();

						m_Connected = false;

						return false;
					}
				}

				// Splitting on '\r' gives one part per line plus a trailing part. For example
				// "+OK\r\n1 120\r\n.\r\n" gives 4 parts, so UIDL is sent, while an empty listing
				// gives 3 parts and UIDL is skipped.
				if (3 < _List.Listing.Split('\r').Length)
				{
					m_PopProtocol.SendCommand(Data);
					if (Data.IsAborted)
					{
						Close();

						m_Connected = false;

						return false;
					}

					EntryMailList(Data.Message, _List.Listing);
				}
				else
					EntryMailList("\r\r", _List.Listing);

				return true;
			}
			#endregion
		}

		/// <summary>
		/// Pairs UIDL and LIST lines by position, not by message number.
		/// </summary>
		private void EntryMailList(string MessageString, string MailListString)
		{
			m_MailData = new ArrayList();

			string[] TextArray = MessageString.Split('\r');
			string[] MailSizeList = MailListString.Split('\r');

			// Skips the first line and the last two parts (terminator and trailing). Example: with
			// 4 parts only i = 1 runs, and the "\r\r" passed for an empty list gives 3 parts, so
			// no entries are made.
			for (int i = 1; i < TextArray.Length - 2 && i < MailSizeList.Length - 2; ++i)
			{
				// Substring(1) drops the '\n' left at the start of each line. For "\n1 abc" in the
				// UIDL reply and "\n1 120" in LIST, this gives No 1, Message "abc" and Size 120.
				int No = int.Parse(TextArray[i].Substring(1).Split(' ')[0]);
				string Message = TextArray[i].Substring(1).Split(' ')[1];
				int Size = int.Parse(MailSizeList[i].Substring(1).Split(' ')[1]);

				m_MailData.Add(new MailData(No, Message, Size, this));
			}
		}

		/// <summary>
		/// すべてのメールデータを取得する。
		/// </summary>
		public IMailData[] GetMailList()
		{
			return MailDatas;
		}

		/// <summary>
		/// 削除フラグをリセットする。
		/// </summary>
		public bool ResetDelete()
		{
			// Without a connection object there is nothing to reset.
			if (m_PopProtocol == null)
				return false;

			PopResetCommand Rset = new PopResetCommand();

			m_PopProtocol.SendCommand(Rset);

			// True when the server accepted RSET.
			return !Rset.IsAborted;
		}

		/// <summary>
		/// コマンドを送信するときに起こる。
		/// </summary>
		/// <param name="sender">通信オブジェクト。</param>
		/// <param name="e"><see cref="MessageArgs"/>。</param>
		private void m_PopProtocol_MessageSend(object sender, MessageArgs e)
		{
			OnMessageSend(e);
		}

		/// <summary>
		/// コマンドを受信したときに起こる。
		/// </summary>
		/// <param name="sender">通信オブジェクト。</param>
		/// <param name="e"><see cref="MessageArgs"/>。</param>
		private void m_PopProtocol_MessageReceive(object sender, MessageArgs e)
		{
			OnMessageReceive(e);
		}

		/// <summary>
		/// 通信オブジェクトのキープアライブ要求で発生する。
		/// KeepAlive要求に対するメソッドです。
		/// </summary>
		/// <param name="ProtocolObject">通信オブジェクト。</param>
		/// <param name="e"></param>
		private void m_PopProtocol_KeepAlive(object ProtocolObject, EventArgs e)
		{
			// Raised on the sender thread after an idle timeout; NOOP is sent only when keep-alive
			// is enabled and the client is connected.
			if (m_KeepAlive == true && m_Connected)
			{
				PopNoopCommand Noop = new PopNoopCommand();

				m_PopProtocol.SendCommand(Noop);
			}
		}

		/// <summary>
		/// コマンドオブジェクトの ThreadFinish イベントで発生する。
		/// POPプロトコル処理スレッドが終了したときに実行される。
		/// </summary>
		/// <param name="ProtocolObject">コマンドオブジェクト。</param>
		/// <param name="e"></param>
		private void m_PopProtocol_ThreadFinish(object ProtocolObject, EventArgs e)
		{
			((PopCommandBase)ProtocolObject).ThreadFinish -= new EventHandler(m_PopProtocol_ThreadFinish);

			// Clearing m_PopProtocol lets Negotiate create a new connection later.
			m_PopProtocol.Disconnect();
			m_PopProtocol.StateChanged -= new EventHandler(m_PopProtocol_KeepAlive);
			m_PopProtocol = null;
		}

		/// <summary>
		/// SSL認証処理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="certificate"></param>
		/// <param name="chain"></param>
		/// <param name="sslPolicyErrors"></param>
		/// <returns></returns>
		private bool m_PopProtocol_CertificateValidation(
			object sender,
			X509Certificate certificate,
			X509Chain chain,
			SslPolicyErrors sslPolicyErrors)
		{
			// A certificate with no policy errors is accepted without asking handlers.
			if (sslPolicyErrors == SslPolicyErrors.None)
			{
				return true;
			}
			else
			{
				CertificateValidationArgs e = new CertificateValidationArgs(
					certificate, chain, sslPolicyErrors);

				OnCertificateValidation(e);

				// Handlers decide by setting Cancel; when no handler is attached, Cancel stays at
				// its default (true), so the certificate is refused.
				return !e.Cancel;
			}
		}
	}
}
