/*
 * Drives one SMTP session over an SmtpConnection. Connect opens the socket, with TLS from the
 * start in SSL mode, and runs EHLO; in the TLS modes it may also send STARTTLS and then a second
 * EHLO that carries the logon. SendMail then issues MAIL FROM, one RCPT TO per recipient and DATA,
 * sending RSET and throwing when any step fails. Connect and SendMail serialize on syncRoot, and
 * Connect calls Close first, so each Connect starts a fresh session. Lines seen by the connection
 * go to the shared MessageLog and are re-raised as this client's MessageSend and MessageReceive
 * events, while certificates with policy errors are passed to CertificateValidation.
 */
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DRADETEC.Smtp;
using DRADETEC.Smtp.Command;

namespace DRADETEC.Net {
    /// <summary>
    /// RFC2821 ESMTP上で実装されている SmtpClient クラスです
    /// </summary>
    public class SmtpClient : IClient {
        /// <summary>
        /// Zero until a Connect succeeds, then copied from the EHLO options; every Close resets it
        /// to zero. SendMail sends a size with MAIL FROM only when this is above zero.
        /// </summary>
        private int maxMailSize;
        /// <summary>
        /// SMTPプロトコルが受け入れられるメール素の最大バイト数を返します。
        /// 本プロパティは HELO / EHLO コマンドを発行した後で設定されます。
        /// </summary>
        public int MaxMailSize {
            get { return this.maxMailSize; }
        }

        public event MessageReceiveHandler MessageReceive;

        protected virtual void OnMessageReceive(MessageArgs e) {
            if (this.MessageReceive != null) {
                this.MessageReceive(this, e);
            }
        }

        public event MessageSendHandler MessageSend;

        protected virtual void OnMessageSend(MessageArgs e) {
            if (this.MessageSend != null) {
                this.MessageSend(this, e);
            }
        }

        /// <summary>
        /// Raised only for certificates with policy errors; handlers decide through
        /// CertificateValidationArgs.Cancel.
        /// </summary>
        public event CertificateValidationHandler CertificateValidation;

        protected virtual void OnCertificateValidation(CertificateValidationArgs e) {
            if (this.CertificateValidation != null) {
                this.CertificateValidation(this, e);
            }
        }

        /// <summary>
        /// Never null, because the constructor substitutes NullAuth when no logon is given;
        /// Initialize is called on it before every EHLO in Connect.
        /// </summary>
        private ISmtpLogon logon;
        private string hostName;
        private int port;
        private int timeOut;
        /// <summary>
        /// Set true only at the end of a successful Connect and false by Close when a connection
        /// existed, so every failure path in Connect leaves it false.
        /// </summary>
        private bool connected;

        /// <summary>
        /// 転送処理などを記録します。
        /// </summary>
        public MessageLog MessageLog {
            get { return this.messageLog; }
        }

        /// <summary>
        /// 接続先SMTPサーバーの名前を返します
        /// </summary>
        public string HostName {
            get { return this.hostName; }
        }

        /// <summary>
        /// タイムアウト時間を秒単位で指定を行います
        /// </summary>
        public int TimeOutInterval {
            get { return this.timeOut; }
            set {
                this.timeOut = value;

                // Pushes the new value to a live connection, which turns it into socket timeouts;
                // without a connection the value is used by the next Connect.
                if (this.connection != null) {
                    this.connection.TimeOut = this.timeOut;
                }
            }
        }

        private MessageLog messageLog;

        /// <summary>
        /// Null while disconnected; replaced on every Connect and cleared by Close and by the
        /// exception handlers in Connect.
        /// </summary>
        private DRADETEC.Smtp.SmtpConnection connection;

        // クローズなどの別スレッドからの干渉時に、ロック対象になります
        private readonly object syncRoot;
        private AuthenticationProtocols authenticationProtocol;

        /// <summary>
        /// Copied from options.Extended after a successful Connect; together with maxMailSize it
        /// decides whether MAIL FROM carries the message size.
        /// </summary>
        private bool extendedMode;

        public AuthenticationProtocols AuthenticationProtocol {
            get { return this.authenticationProtocol; }
            set { this.authenticationProtocol = value; }
        }

        /// <summary>
        /// 暗号化された通信が行われているか否かを取得します。
        /// </summary>
        public bool IsEncrypted {
            get {
                if (this.connection != null && this.connection.IsEncrypted)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// 接続状態を正しく反映しているかどうか
        /// </summary>
        public bool Connected {
            get { return this.connected; }
        }


        /// <summary>
        /// SmtpClientをアドレス、ポート番号を指定して初期化します。
        /// </summary>
        /// <param name="Address">接続先サーバーIPアドレス</param>
        /// <param name="Port">接続先ポート番号</param>
        public SmtpClient(IPAddress Address, int Port) : this(Address, Port, (ISmtpLogon)null) {
        }

        /// <summary>
        /// SmtpClientをホスト名、ポート番号を指定して初期化します。
        /// </summary>
        /// <param name="HostName">接続先ホスト名</param>
        /// <param name="Port">接続先ポート番号</param>
        public SmtpClient(string HostName, int Port) : this(HostName, Port, (ISmtpLogon)null) {
        }

        /// <summary>
        /// SmtpClientをアドレス、ポート番号、SmtpLogonインスタンスを指定して初期化します。
        /// </summary>
        /// <param name="Address">接続先サーバーIPアドレス</param>
        /// <param name="Port">接続先ポート番号</param>
        /// <param name="SmtpLogon">SmtpLogonインスタンス、&lt;c&gt;null&lt;/c&gt;指定時はデフォルトログオンが使用されます</param>
        public SmtpClient(IPAddress Address, int Port, ISmtpLogon SmtpLogon) : this(Address.ToString(), Port, SmtpLogon) {
        }

        /// <summary>
        /// SmtpClientをホスト名、ポート番号、SmtpLogonインスタンスを指定して初期化します。
        /// </summary>
        /// <param name="HostName">接続先ホスト名</param>
        /// <param name="Port">接続先ポート番号</param>
        /// <param name="SmtpLogon">SmtpLogonインスタンス、&lt;c&gt;null&lt;/c&gt;指定時はデフォルトログオンが使用されます</param>
        public SmtpClient(string HostName, int Port, ISmtpLogon SmtpLogon) {
            if (SmtpLogon != null) {
                this.logon = SmtpLogon;
            } else {
                this.logon = new NullAuth();
            }

            this.hostName = HostName;
            this.port = Port;
            // The timeout is in seconds; SmtpConnection multiplies it by 1000 for the socket, so
            // 20 gives 20000 ms.
            this.timeOut = 20;
            this.connected = false;
            this.authenticationProtocol = AuthenticationProtocols.None;
            this.messageLog = new MessageLog();
            this.syncRoot = new object();
            this.maxMailSize = 0;
            this.extendedMode = false;
        }

        /// <summary>
        /// 接続し、EHLO と (TLS / TryTLS では STARTTLS の後に) SMTP認証を行います。
        /// 接続済みなら一度切断します。
        /// </summary>
        /// <returns>認証まで成功した場合true。応答は MessageLog / MessageReceive で分かります。</returns>
        public bool Connect() {
            lock (this.syncRoot) {
                // Ends any previous session with QUIT, so the old connection is dropped before its
                // replacement is built and subscribed.
                this.Close();
                this.connection = new DRADETEC.Smtp.SmtpConnection(this.hostName, this.port, this.timeOut, this.messageLog);
                // Forwards each line the connection sends or receives as this client's event, with
                // the client as sender.
                this.connection.SentMessage += new MessageSendHandler(this.HandleMessageSent);
                this.connection.ReceivedMessage += new MessageReceiveHandler(this.HandleMessageReceived);
                try {
                    SmtpSessionOptions options = new SmtpSessionOptions();
                    // SSL negotiates TLS before the greeting is read; every other mode reads the
                    // greeting in plain text.
                    if (this.authenticationProtocol == AuthenticationProtocols.SSL) {
                        options.Greeting = this.connection.ConnectSecure(new RemoteCertificateValidationCallback(this.ValidateServerCertificate));
                    } else {
                        options.Greeting = this.connection.Connect();
                    }
                    // TLS always sends STARTTLS and TryTLS sends it only when offered; in both
                    // modes the first EHLO runs with SkipLogon, so the logon happens only on the
                    // second EHLO, after any upgrade.
                    bool tls = this.authenticationProtocol == AuthenticationProtocols.TLS || this.authenticationProtocol == AuthenticationProtocols.TryTLS;
                    options.SkipLogon = tls;
                    this.logon.Initialize();
                    EhloCommand ehlo = new EhloCommand(this.logon, options);
                    this.connection.ExecuteCommand(ehlo);
                    // STARTTLS is sent when the first EHLO succeeded and either the mode is TLS or
                    // options.StartTls is set after that EHLO; for example, TryTLS with StartTls
                    // false goes straight to the second EHLO on the plain stream.
                    if (tls && !ehlo.Failed && (options.StartTls || this.authenticationProtocol == AuthenticationProtocols.TLS)) {
                        StartTlsCommand starttls = new StartTlsCommand();
                        this.connection.ExecuteCommand(starttls);
                        // A refused STARTTLS ends the session with QUIT and reports failure, in
                        // both TLS and TryTLS mode.
                        if (starttls.Failed) {
                            this.Close();
                            return false;
                        }
                        // From here every command runs over the SslStream; a failed handshake
                        // throws AuthenticationException, which is caught below.
                        this.connection.StartTls(new RemoteCertificateValidationCallback(this.ValidateServerCertificate));
                    }
                    // Runs in TLS and TryTLS whenever the first EHLO succeeded, whether or not the
                    // stream was upgraded; in the other modes the first EHLO already carried the
                    // logon.
                    if (tls && !ehlo.Failed) {
                        // EHLO again, then the logon
                        options.SkipLogon = false;
                        this.logon.Initialize();
                        ehlo = new EhloCommand(this.logon, options);
                        this.connection.ExecuteCommand(ehlo);
                    }
                    // Checks whichever EHLO ran last, so a failed second EHLO also closes with
                    // QUIT and returns false.
                    if (ehlo.Failed) {
                        this.Close();
                        return false;
                    }
                    // Session limits are copied only on success; a failed Connect leaves
                    // maxMailSize at the zero that Close set.
                    this.maxMailSize = options.MaxMailSize;
                    this.extendedMode = options.Extended;
                    this.connected = true;
                    return true;
                } catch (System.Security.Authentication.AuthenticationException) {
                    // The TLS handshake failed: no QUIT can be sent on this stream.
                    this.connection.Disconnect();
                    // With the field cleared, SendMail throws InvalidOperationException and Close
                    // does nothing until the next Connect.
                    this.connection = null;
                    return false;
                } catch {
                    // Any other failure, such as a refused TCP connect or a failed greeting, drops
                    // the socket without QUIT and rethrows to the caller.
                    this.connection.Disconnect();
                    this.connection = null;
                    throw;
                }
            }
        }

        /// <summary>
        /// メールを送信します。
        /// </summary>
        /// <exception cref="Rcpt_to_ResponseException">送信先が拒否された場合</exception>
        /// <exception cref="CommandResponseException">MAIL FROM / DATA がエラーを示した場合</exception>
        public void SendMail(DRADETEC.Writer.IMailWriter mail) {
            // Holds syncRoot for the whole transaction, so a concurrent Connect cannot replace the
            // connection between MAIL FROM and DATA.
            lock (this.syncRoot) {
                if (this.connection == null) {
                    throw new System.InvalidOperationException("接続されていません。");
                }
                // The whole message is taken as one stream; its Length gives the size, and the
                // same stream is handed to DATA.
                System.IO.Stream data = mail.GetData();
                // Example: extendedMode true, maxMailSize 10485760 and a 2048-byte stream give a
                // size of 2048; extendedMode false or a zero limit give 0. Length is cast to int.
                MailFromCommand from = new MailFromCommand(mail.FromAddress, this.extendedMode && this.maxMailSize > 0 ? (int)data.Length : 0);
                this.connection.ExecuteCommand(from);
                if (from.Failed) {
                    // RSET abandons the transaction on the still-open session before the caller
                    // sees the exception.
                    this.Reset();
                    throw new CommandResponseException(from.ErrorResponse);
                }
                // Recipients are sent in list order; the first refusal stops the loop, and the
                // RSET also drops the recipients already accepted.
                foreach (string address in mail.ToAddressList) {
                    RcptToCommand rcpt = new RcptToCommand(address);
                    this.connection.ExecuteCommand(rcpt);
                    if (rcpt.Failed) {
                        this.Reset();
                        throw new Rcpt_to_ResponseException(rcpt.ErrorResponse, address);
                    }
                }
                DataCommand dataCommand = new DataCommand(data);
                this.connection.ExecuteCommand(dataCommand);
                if (dataCommand.Failed) {
                    this.Reset();
                    throw new CommandResponseException(dataCommand.ErrorResponse);
                }
            }
        }

        /// <summary>
        /// 失敗した送信を RSET で取り消します。
        /// </summary>
        private void Reset() {
            this.connection.ExecuteCommand(new RsetCommand());
        }

        /// <summary>
        /// 接続を切断します。
        /// </summary>
        public void Close() {
            // Sends QUIT before dropping the socket, then clears the connection so that a
            // later Close does nothing.
            if (this.connection != null) {
                // QUIT goes through ExecuteCommand, so it is logged and raised as events like any
                // other command.
                DRADETEC.Smtp.Command.QuitCommand command = new DRADETEC.Smtp.Command.QuitCommand();

                this.connection.ExecuteCommand(command);
                this.connection.Disconnect();
                this.connection = null;
                this.connected = false;
            }
            // maxMailSize is cleared even when no connection existed; Close itself does not take
            // syncRoot.
            this.maxMailSize = 0;
        }

        private void HandleMessageSent(object sender, MessageArgs args) {
            this.OnMessageSend(args);
        }

        private void HandleMessageReceived(object sender, MessageArgs args) {
            this.OnMessageReceive(args);
        }

        /// <summary>
        /// Used for both implicit SSL and STARTTLS. Example: with errors None it returns true
        /// without raising the event; with RemoteCertificateNameMismatch it raises
        /// CertificateValidation and returns the negation of Cancel.
        /// </summary>
        private bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) {
            if (errors == SslPolicyErrors.None)
                return true;

            CertificateValidationArgs args = new CertificateValidationArgs(certificate, chain, errors);
            this.OnCertificateValidation(args);

            // With errors, the certificate is refused unless a handler set Cancel to false; with
            // no handler it is refused.
            return !args.Cancel;
        }
    }
}
