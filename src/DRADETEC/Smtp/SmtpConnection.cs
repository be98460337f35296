/*
 * Owns the TCP socket and stream of one SMTP session. Open connects, sets timeouts, optionally
 * wraps the stream in an SslStream and reads the greeting; StartTls later wraps the same socket in
 * place. ExecuteCommand runs SmtpCommandBase objects against whatever stream is current, and while
 * a command runs its sent and received lines are appended to the shared MessageLog and re-raised
 * as SentMessage and ReceivedMessage. Disconnect releases the stream and the socket.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Sockets;
using System.IO;
using DRADETEC.Net;
using DRADETEC.Smtp.Command;

namespace DRADETEC.Smtp {
    /// <summary>
    /// 基本通信コマンドの送受信を行います。
    /// </summary>
    internal class SmtpConnection {
        /// <summary>
        /// Signature for handlers that take one SmtpCommandBase command.
        /// </summary>
        public delegate void CommandHandler(SmtpCommandBase Command);
        private const int BufferSize = 1024 * 10;

        internal event MessageReceiveHandler ReceivedMessage;

        private void RaiseReceivedMessage(MessageArgs args) {
            if (this.ReceivedMessage != null) {
                this.ReceivedMessage(this, args);
            }
        }

        internal event MessageSendHandler SentMessage;

        private void RaiseSentMessage(MessageArgs args) {
            if (this.SentMessage != null) {
                this.SentMessage(this, args);
            }
        }

        private string hostName;
        private int port;
        private int timeOut;

        // クライアント処理
        private Stream stream;
        /// <summary>
        /// Null until Open and after Disconnect; stream behaves the same way, and it becomes an
        /// SslStream after ConnectSecure or StartTls.
        /// </summary>
        private System.Net.Sockets.TcpClient client;
        private MessageLog messageLog;

        /// <summary>
        /// The value is in seconds. The setter reaches the socket only when one exists, and Open
        /// applies the stored value itself; for example, 20 becomes 20000 ms for both directions.
        /// </summary>
        public int TimeOut {
            get { return this.timeOut; }
            set {
                this.timeOut = value;

                if (this.client != null) {
                    this.client.ReceiveTimeout = this.timeOut * 1000;
                    this.client.SendTimeout = this.timeOut * 1000;
                }
            }
        }

        /// <summary>
        /// True once the current stream is an SslStream, from either ConnectSecure or StartTls;
        /// false while disconnected.
        /// </summary>
        public bool IsEncrypted {
            get {
                if (this.stream != null &&
                    this.stream is System.Net.Security.SslStream) {
                    return true;
                } else {
                    return false;
                }
            }
        }

        /// <summary>
        /// 各種クラスを初期化。
        /// </summary>
        public SmtpConnection(string hostName, int port, int timeOut, MessageLog messageLog) {
            this.hostName = hostName;
            this.port = port;
            this.timeOut = timeOut;
            this.messageLog = messageLog;
        }

        /// <summary>
        /// ホスト名とポート番号を指定し、接続を行います。
        /// </summary>
        public string Connect() {
            return this.Open( false, null);
        }

        /// <summary>
        /// 接続を暗号化します。
        /// </summary>
        public string ConnectSecure(RemoteCertificateValidationCallback callback) {
            return this.Open(true, callback);
        }

        private string Open(bool secure, RemoteCertificateValidationCallback callback) {
            this.client = new System.Net.Sockets.TcpClient();
            // Resolves and connects synchronously; a failure throws out of Open and, through
            // SmtpClient.Connect, reaches the caller.
            client.Connect(this.hostName, this.port);
            // Timeouts are set before the TLS handshake and the greeting command, so a server that
            // never answers fails after timeOut seconds.
            this.client.ReceiveTimeout = this.timeOut * 1000;
            this.client.SendTimeout = this.timeOut * 1000;
            if (secure) {
                // The SslStream owns the network stream (leaveInnerStreamOpen is false) and uses
                // the caller's callback; AuthenticateAsClient checks the certificate against
                // hostName and throws AuthenticationException when the handshake or the callback
                // fails.
                System.Net.Security.SslStream sslStream = new System.Net.Security.SslStream(this.client.GetStream(), false, callback, null); // 認証
                sslStream.AuthenticateAsClient(this.hostName);
                this.stream = sslStream;
            } else {
                this.stream = this.client.GetStream();
            }
            // The greeting is read like any command, so it is logged and raised as an event.
            DRADETEC.Smtp.Command.GreetingCommand command = new DRADETEC.Smtp.Command.GreetingCommand();
            this.ExecuteCommand(command);

            // Returns the greeting text when Failed is false; otherwise it throws.
            if (!command.Failed) {
                return command.Greeting;
            } else {
                // A failed greeting throws a plain Exception, and the socket stays open for the
                // caller to Disconnect.
                throw new System.Exception("接続に失敗しました");
            }
        }

        /// <summary>
        /// 切断を行います
        /// </summary>
        public void Disconnect() {
            // The stream (an SslStream after TLS) and the client are closed even when the server
            // has already dropped the connection.
            if (this.stream != null) {
                this.stream.Close();
                this.stream = null;
            }
            if (this.client != null) {
                this.client.Close();
                this.client = null;
            }
        }

        /// <summary>
        /// Wraps the socket's raw NetworkStream rather than the current stream, so it belongs right
        /// after a STARTTLS that the server accepted on a plain session; the old stream reference
        /// is simply replaced.
        /// </summary>
        public void StartTls(RemoteCertificateValidationCallback callback) {
            System.Net.Security.SslStream sslStream = new System.Net.Security.SslStream(this.client.GetStream(), false, callback, null); // 認証
            sslStream.AuthenticateAsClient(this.hostName);
            this.stream = sslStream;
        }

        /// <summary>
        /// コマンドを送受信し、自動的に回答を処理させます。
        /// 回答データは、引数として指定したコマンドインスタンスに格納されます。
        /// </summary>
        /// <param name="Command">通信コマンドインスタンス</param>
        public void ExecuteCommand(SmtpCommandBase Command) {
            // The command's lines reach the log and the events only during this call. Run gets the
            // current stream, so commands after StartTls are sent encrypted, and it gets the
            // timeout in seconds.
            Command.SendMessage += new MessageSendHandler(this.OnCommandSent);
            Command.ReceiveMessage += new MessageReceiveHandler(this.OnCommandReceived);

            Command.Run(this.stream, this.timeOut);

            Command.SendMessage -= new MessageSendHandler(this.OnCommandSent);
            Command.ReceiveMessage -= new MessageReceiveHandler(this.OnCommandReceived);
        }

        /// <summary>
        /// Order matters: the log entry comes first, then the forwarded event, and MessageLog's
        /// new-message notification runs only after the event handlers return.
        /// </summary>
        private void OnCommandSent(object sender, MessageArgs args) {
            this.messageLog.AddMessage(args);
            this.RaiseSentMessage(args);
            this.messageLog.RaiseMessageNew();
        }

        private void OnCommandReceived(object sender, MessageArgs args) {
            this.messageLog.AddMessage(args);
            this.RaiseReceivedMessage(args);
            this.messageLog.RaiseMessageNew();
        }
    }
}
