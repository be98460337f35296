/*
 * Wraps a queued IMAP command connection: Connect opens it in one of three ways (plain, over SSL
 * from the start, or plain and then upgraded after CAPABILITY), logs on with the IImapLogon, and
 * reads the hierarchy separator from a root listing. Every later command goes through SendCommand,
 * which hands it to the connection under lockobj and drops it while not connected, so Connect must
 * succeed first. The mailbox list is loaded lazily into mailboxes and dropped by CreateMailbox and
 * Refresh, and every name lookup joins or splits on Separator. Close queues the closing commands,
 * and close_Done tears the connection down once the last one finishes.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Core;
using Imap;
using ImapSupport;


namespace DRADETEC.Net {
	//////////////////////////////////////////////////////////////////////
	//
	//  ImapClient
	//  
	/////

	/// <summary>
	/// Imapプロトコルクライアント
	/// </summary>
	public class ImapClient : IReceiveClient, IClient
	{
		/// <summary>
		/// Re-raised from the connection's event so that subscribers receive this client as sender,
		/// not the connection.
		/// </summary>
		public event MessageReceiveHandler MessageReceive;
		protected virtual void OnMessageReceive(MessageArgs e) 
		{
			if (MessageReceive!=null) MessageReceive(this, e);
		}

		public event MessageSendHandler MessageSend;
		protected virtual void OnMessageSend(MessageArgs e) 
		{
			if (MessageSend!=null) MessageSend(this, e);
		}

		public event CertificateValidationHandler CertificateValidation;
		protected virtual void OnCertificateValidation(CertificateValidationArgs e) 
		{
			if (CertificateValidation!=null) 
				CertificateValidation(this, e);
		}

		private IImapLogon logon;
		private string hostname;
		private int port;
		/// <summary>
		/// Null while no session exists; built in InnerConnect and cleared by Connect after a
		/// failure or by close_Done after logout.
		/// </summary>
		private CommandConnection<ImapCommand> connection;
		/// <summary>
		/// Replaced on every connect, so tag numbering starts afresh with each connection.
		/// </summary>
		private TagGenerator tags;
		private bool connected;
		private int timeoutInterval;
		private int keepAliveInterval;
		private bool keepAlive;
		private MessageLog log;
		/// <summary>
		/// Guards connecting, closing, mailbox loading and sending; C# locks are re-entrant, so
		/// Connect can call SendCommand and Close while holding it.
		/// </summary>
		private readonly object lockobj;
		private AuthenticationProtocols authenticationProtocol;
		private MailboxCollection mailboxCollection;
		private Mailbox defaultMailbox;
		/// <summary>
		/// Cached mailbox list, null until LoadMailboxes fills it and again after CreateMailbox or
		/// Refresh.
		/// </summary>
		private Mailbox[] mailboxes;
		private ImapCommandFactory commandFactory;
	
		/// <summary>
		/// タイムアウトインターバル
		/// </summary>
		public int TimeOutInterval
		{
			get { return timeoutInterval; }
			// Also pushed to a live connection; InnerConnect copies the stored value into each new
			// connection.
			set {
				timeoutInterval = value;
				if (connection!=null) connection.TimeoutSeconds = timeoutInterval;
			}
		}

		/// <summary>
		/// キープアライブインターバル
		/// </summary>
		public int KeepAliveInterval
		{
			get { return keepAliveInterval; }
			set {
				// Like TimeOutInterval: applied to the live connection now and copied again on the
				// next connect.
				keepAliveInterval = value;
				if (connection!=null) connection.KeepAliveSeconds = keepAliveInterval;
			}
		}

		/// <summary>
		/// キープアライブタイマーを有効にするかどうか
		/// </summary>
		public bool KeepAlive
		{
			get { return keepAlive; }
			set {
				// Not passed to the connection; connection_StateChanged reads it on each state
				// change.
				keepAlive = value; 
			}
		}

		/// <summary>
		/// サーバーに接続しているかどうか
		/// </summary>
		public bool Connected
		{
			get { return connected; }
		}

		public MessageLog MessageLog
		{
			get { return log; }
		}

		internal ImapCommandFactory			CommandFactory
		{
			get { return commandFactory; }
			private set { commandFactory = value; }
		}

	
		/// <summary>
		/// 使用する認証プロトコル
		/// </summary>
		public AuthenticationProtocols AuthenticationProtocol
		{
			get { return authenticationProtocol; }
			set { authenticationProtocol = value; }
		}
		
		/// <summary>
		/// 暗号化通信かどうか
		/// </summary>
		public bool IsEncrypted
		{
			get { 
				// False while disconnected, since there is no connection to ask.
				if (connection!=null && connection.IsSecure)
					return true;
				return false;
			}
		}
		
		/// <summary>
		/// ホストの名称
		/// </summary>
		public string HostName
		{
			get { return hostname; }
		} 

		/// <summary>
		/// デフォルトメールボックス
		/// </summary>
		public Mailbox DefaultMailbox
		{
			get {
				// Cached after the first hit. Only top-level mailboxes are searched, ignoring
				// case, so a list without INBOX returns null and is searched again on the next
				// call.
				if (defaultMailbox==null) defaultMailbox = Array.Find(GetMailBox(), delegate(Mailbox m){
					return string.Equals(m.EncodeName, "INBOX", StringComparison.OrdinalIgnoreCase);
				});
				return defaultMailbox;
			}
			set { 
				// A value is taken when nothing is cached yet, or when it has the same Client as
				// the cached mailbox; once a mailbox is cached, null is ignored.
				if (defaultMailbox==null ||
				    (value!=null && defaultMailbox.Client==value.Client)
				   ) defaultMailbox = value; 
			}
		}
	
		/// <summary>
		/// ImapClientクラスの初期化
		/// </summary>
		public ImapClient(IImapLogon ImapLogon, IPAddress Address, int Port) :
			this(ImapLogon, Address.ToString(), Port) 
		{
		}
		
		/// <summary>
		/// Defaults: 20 second timeout, 30 second keep-alive interval, keep-alive off, no
		/// authentication protocol.
		/// </summary>
		public ImapClient(IImapLogon ImapLogon, string HostName, int Port) 
		{
			logon			= ImapLogon;
			hostname = HostName;
			port	 = Port;
			timeoutInterval	= 20;
			keepAliveInterval = 30;
			keepAlive		= false;
			connected		= false;
			authenticationProtocol	= AuthenticationProtocols.None;
			log				= new MessageLog();
			CommandFactory		= new ImapCommandFactory();
			mailboxCollection			= new MailboxCollection();
			lockobj			= new object();
		}
		
		//接続
		private bool InnerConnect(out string data)
		{
			// data receives the text returned by ConnectSsl or ConnectPlain; Connect passes it on
			// to the logon exchange.
			data = string.Empty;
			//すでに接続していたらだめ
			if (connected || connection!=null) return false;
			connected = false;

			connection = new CommandConnection<ImapCommand>(hostname, port, log, new LoginCommand());
			connection.ThreadName = "ＩＭＡＰプロトコル通信スレッド";
			connection.TimeoutSeconds = timeoutInterval;
			connection.KeepAliveSeconds = keepAliveInterval;
			connection.MessageSend += new MessageSendHandler(this.connection_MessageSend);
			connection.MessageReceive += new MessageReceiveHandler(this.connection_MessageReceive);
			connection.StateChanged += new EventHandler(this.connection_StateChanged);
			connection.CommandProcessed += new CommandConnection<ImapCommand>.CommandEventHandler(this.connection_CommandProcessed);
			tags = new TagGenerator();
			try {
				if (authenticationProtocol==AuthenticationProtocols.SSL) {
					data = connection.ConnectSsl(new RemoteCertificateValidationCallback(this.ValidateServerCertificate));
				} else {
					data = connection.ConnectPlain();
				}
			}catch (System.Security.Authentication.AuthenticationException) {
				// A failed handshake returns false and leaves connection set, which Connect then
				// disconnects; any other exception propagates, and Connect's catch disconnects
				// before rethrowing.
				return false;
			}catch (System.Exception e) {
				throw e;
			}
			
			//STARTTLS
			CapabilityCommand capability = new CapabilityCommand();
			// Sent straight to the connection, because this.SendCommand would drop it while
			// connected is still false.
			connection.SendCommand(capability);
			if (capability.IsAborted) {
				connected = false;
				return false;
			}
			// Under TryTLS the same object is first given to CheckStartTls; it is then sent before
			// StartTls switches the stream.
			ListCommand starttls = new ListCommand();
			// TLS always upgrades; TryTLS upgrades only when CheckStartTls finds STARTTLS in the
			// capabilities received.
			if ((authenticationProtocol==AuthenticationProtocols.TLS) ||
			    (authenticationProtocol==AuthenticationProtocols.TryTLS && capability.CheckStartTls(starttls)==CommandSupport.Supported)) {
				connection.SendCommand(starttls);
				if (starttls.IsAborted) 
					return false;
				try {
					connection.StartTls(new RemoteCertificateValidationCallback(this.ValidateServerCertificate));
				} catch (System.Security.Authentication.AuthenticationException) {
					return false;
				}
			}
				
			// Set before the logon so that the SendCommand calls in Connect are not dropped.
			connected = true;
			return true;
		}
	
		/// <summary>
		/// 接続
		/// </summary>
		public bool Connect()
		{
			lock(lockobj) {
				string data;
				// The collection is replaced even when Connect returns false at once because a
				// session is already up.
				mailboxCollection = new MailboxCollection();
				if (connected) return false;
				// A connection left by an earlier failure is dropped, so Connect can be tried again.
				if (connection != null) {
					connection.Disconnect();
					connection = null;
				}
				bool opened;
				try {
					opened = this.InnerConnect(out data);
				} catch {
					if (connection != null) {
						connection.Disconnect();
						connection = null;
					}
					throw;
				}
				if (opened==false) {
					if (connection != null) {
						connection.Disconnect();
						connection = null;
					}
					connected = false;
					return false;
				}
				// Called once per successful connection, before the logon exchange.
				logon.Initialize();

				// If the exchange aborts, Close runs while connected is still true, so logout
				// commands are queued before Connect reports false.
				LogonExchangeCommand login = new LogonExchangeCommand(logon, data);
				ImapCommand[] messages = {login};
				foreach (ImapCommand message in messages) {
					this.SendCommand(message);
					if (message.IsAborted) {
						Close();
						connected = false;
						return false;
					}
				}
				
				// The listing with argument true is used only for its first folder, whose
				// delimiter becomes Separator.
				ImapListCommand findRoot = new ImapListCommand(true);
				this.SendCommand(findRoot);
				Mailbox root = Mailbox.Parse(findRoot.Folders[0], mailboxCollection);
				Separator = root.Delimiter;

				// The parse above is given the earlier mailboxCollection, so it is replaced here and the
				// later mailbox list starts from an empty collection.
				mailboxCollection = new MailboxCollection();

				return true;
			}
		}
	
		/// <summary>
		/// 切断
		/// </summary>
		public void Close()
		{
			lock (lockobj) {
				if (connected) {

					CloseCommand logout = new CloseCommand();
					ImapLogoutCommand close = new ImapLogoutCommand(logon, false);
					// close_Done disconnects and clears connection once logout is done, which lets a
					// later Connect build a new connection.
					close.ThreadFinish += new EventHandler(this.close_Done);

					// Pending commands are drained before the two closing commands are queued;
					// CloseAnsync skips the drain and passes true to ImapLogoutCommand.
					connection.DrainQueue();
					this.SendCommand(logout);
					this.SendCommand(close);
					// Cleared right after queuing, so new SendCommand calls are dropped while the
					// queued closing commands still run.
					connected = false;
				}
			}
		}

		public void CloseAnsync()
		{
			lock (lockobj) {
				if (connected) {
			
					CloseCommand logout = new CloseCommand();
					ImapLogoutCommand close = new ImapLogoutCommand(logon, true);
					close.ThreadFinish += new EventHandler(this.close_Done);
					
					this.SendCommand(logout);
					this.SendCommand(close);
					connected = false;
				}
			}
		}

		public char Separator { get; private set; }

		//EncodeName変更
		internal void RenameChildren(Mailbox mailbox, string newEncodeName)
		{
			if (mailboxes == null) return;
			// The separator is appended so a sibling with the same start is untouched: with '/',
			// renaming 'A' to 'Z' turns 'A/B' into 'Z/B' but leaves 'AB'. Substring keeps the
			// separator, and the renamed mailbox itself is not changed here.
			string encodeName = mailbox.EncodeName + Separator;
			foreach (var m in mailboxes) {
				if (m.EncodeName.StartsWith(encodeName)) {
					m.EncodeName = newEncodeName + m.EncodeName.Substring(mailbox.EncodeName.Length);
				}
			}
		}

		internal void LoadMailboxes()
		{
			lock (lockobj) {
				// Fills the cache at most once until it is cleared; while disconnected nothing is
				// loaded and mailboxes stays null.
				if (connected && mailboxes == null) {
					ImapListCommand listMailboxes = new ImapListCommand(false);
					this.SendCommand(listMailboxes);
					// Entries that Parse turns into null are removed, and each kept mailbox is
					// bound to this client. The sort puts shorter FullNames first, e.g. 'INBOX'
					// (5) before 'INBOX/Sent' (10); Array.Sort does not keep the order of equal
					// lengths.
					mailboxes = Array.ConvertAll(listMailboxes.Folders, (a) => Mailbox.Parse(a, this.mailboxCollection));
					mailboxes = Array.FindAll(mailboxes, (Mailbox m) => m != null);
					Array.ForEach(mailboxes, (m) => m.Client = this);
					Array.Sort(mailboxes, delegate(Mailbox a, Mailbox b) {
						return a.FullName.Length.CompareTo(b.FullName.Length);
					});
				}
			}
		}

		internal bool MailboxExists(Mailbox mailbox)
		{
			lock (lockobj) {
				if (connected) {
					// Asks the server afresh rather than using the cache; folders are parsed
					// without a collection and matched on EncodeName.
					ListFoldersCommand status = new ListFoldersCommand();
					this.SendCommand(status);
					bool ret =  Array.Exists(Array.ConvertAll(status.Folders, (a) => Mailbox.Parse(a, null)), (m) => {
						if (m == null) return false;
						return m.EncodeName == mailbox.EncodeName;
					});
					return ret;
				}
			}
			// While disconnected the answer is true.
			return true;
		}

		internal Mailbox[] GetChildMailboxes(Mailbox mailbox)
		{
			// A load that leaves the cache empty, e.g. while disconnected, yields an empty array,
			// not null.
			if (mailboxes == null) {
				LoadMailboxes();
				if (mailboxes == null) {
					return new Mailbox[0];
				}
			}
			// Null asks for top-level mailboxes. Only direct children are kept: with '/' and
			// mailbox 'A', prefix 'A/' accepts 'A/B' but rejects 'A/B/C', whose remainder 'B/C'
			// still holds the separator.
			string prefixName = (mailbox == null)
				? string.Empty
				: mailbox.EncodeName + Separator;
			List<Mailbox> list = new List<Mailbox>();
			foreach (Mailbox m in mailboxes) {
				if (m.EncodeName.StartsWith(prefixName) && m.EncodeName != prefixName) {
					string diff = m.EncodeName.Substring(prefixName.Length);
					if (!diff.Contains(Separator.ToString())) list.Add(m);
				}
			}
			return list.ToArray();
		}
		
		/// <summary>
		/// メールボックスの一覧を取得
		/// </summary>
		public Mailbox[] GetMailBox()
		{
			return GetChildMailboxes(null);
		}
		
		public Mailbox FindMailbox(params string[] names)
		{
			// GetMailBox is called only to fill the cache; the search covers every loaded mailbox.
			// With '/', ('INBOX', 'Sent') looks for FullName 'INBOX/Sent'.
			if (mailboxes == null) GetMailBox();
			if (mailboxes == null) return null;

			string name = string.Join(Separator.ToString(), names);
			Mailbox mailbox = Array.Find(mailboxes, (m) => { return m.FullName == name; });
			return mailbox;
		}

		public bool CreateMailbox(params string[] names)
		{
			lock (lockobj) {
				if (connected == false) return false;
				string name = string.Join(Separator.ToString(), names);
				// The joined name is encoded with Mailbox.EncodeFolderName before it goes into the
				// raw command.
				ImapRawCommand createMailbox = new ImapRawCommand(Mailbox.EncodeFolderName(name));
				this.SendCommand(createMailbox);
				if (createMailbox.IsRejected || createMailbox.IsAborted) return false;
				// Drops the cache so that the next lookup lists the server again.
				mailboxes = null;
				return true;
			}
		}

		public void Refresh()
		{
			// Not locked; the next lookup reloads the list from the server.
			mailboxes = null;
		}
	
		internal void SendCommand(ImapCommand message, CommandConnection<ImapCommand>.CommandCallback handler)
		{
			lock (lockobj) {
				if (connected) {
					// handler may be null; the one-argument overload passes null.
					connection.SendCommandWithCallback(message, handler);
				}
			}
		}

		internal void SendCommand(ImapCommand message)
		{
			this.SendCommand(message, null);
		}

		//メールリストの取得
		public IMailData[] GetMailList()
		{
			// Null when no INBOX is found.
			if (DefaultMailbox == null) return null;
			return defaultMailbox.MailDatas;
		}
		
		//Handlers

		private void connection_MessageSend(object sender, MessageArgs e) {
			OnMessageSend(e);
		}

		private void connection_MessageReceive(object sender, MessageArgs e) {
			OnMessageReceive(e);
		}
	
		private void connection_StateChanged(object sender, System.EventArgs e) {
			// The state-change handler sends NOOP only when KeepAlive is on and the client is
			// connected.
			// Runs on the send thread: NOOP is queued straight to the connection, as taking lockobj
			// here would wait for a command that this thread has still to send.
			CommandConnection<ImapCommand> current = connection;
			if (keepAlive==true && connected && current != null) {
				ImapNoopCommand noop = new ImapNoopCommand();
				current.SendCommand(noop);
			}
		}

		private void connection_CommandProcessed(object sender, CommandConnection<ImapCommand>.CommandEnvelope e) {
			// Each processed command receives the current connection's TagGenerator.
			e.payload.Tags = tags;
		}

		private void close_Done(object sender, System.EventArgs e) {
			((ImapCommand)sender).ThreadFinish -= new System.EventHandler(this.close_Done);
			// StateChanged is unhooked before the field is cleared, so the old connection stops
			// triggering NOOP sends.
			connection.Disconnect();
			connection.StateChanged -= new EventHandler(this.connection_StateChanged);
			connection = null;
		}
		private bool ValidateServerCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors) {
			// A certificate without policy errors is accepted; otherwise handlers decide, and it
			// is rejected unless one sets Cancel to false.
			if (errors == SslPolicyErrors.None) return true;
			CertificateValidationArgs arg = new CertificateValidationArgs(cert, chain, errors);
			OnCertificateValidation(arg);
			return !arg.Cancel;
		}
	}
}
