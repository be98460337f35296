using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using DRADETEC.Net;

namespace DRADETEC.Smtp.Command
{
    /// <summary>
    /// SMTP コマンドの基底クラスです。コマンド行を送り、応答を読み取ります。
    /// SmtpConnection.ExecuteCommand から Run で実行されます。
    /// </summary>
    internal abstract class SmtpCommandBase
    {
        /// <summary>1行送信するごとに発生します</summary>
        internal event MessageSendHandler SendMessage;

        /// <summary>1行受信するごとに発生します</summary>
        internal event MessageReceiveHandler ReceiveMessage;

        /// <summary>コマンドが失敗した場合true</summary>
        internal bool Failed;

        protected Stream stream;
        protected readonly ResponseMessages responseMessages = new ResponseMessages();
        protected CommandResponseData errorResponse;

        /// <summary>失敗時の応答 (成功時はnull)</summary>
        internal CommandResponseData ErrorResponse
        {
            get { return this.errorResponse; }
        }

        /// <summary>最後の応答</summary>
        internal ResponseMessages Response
        {
            get { return this.responseMessages; }
        }

        /// <summary>
        /// ストリームを設定してコマンドを実行します。通信エラーはコマンドの失敗 (Failed) になります。
        /// </summary>
        internal void Run(Stream stream, int timeOutSeconds)
        {
            this.stream = stream;
            // Both are reset so a command that is run again carries no earlier failure.
            this.Failed = false;
            this.errorResponse = null;
            try
            {
                this.Execute();
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
                this.Failed = true;
                this.errorResponse = new CommandResponseData(this.responseMessages, string.Empty, ex.Message);
            }
        }

        protected abstract void Execute();

        /// <summary>
        /// コマンドを送り (nullなら送らない)、1つの応答 (複数行可) を読み取ります。
        /// 応答がなければ errorText (null なら既定の文) を記録して false を返します。
        /// </summary>
        protected bool SendCommand(string command, string errorText)
        {
            // Cleared first so Code and Message describe only this reply.
            this.responseMessages.Clear();
            if (command != null)
            {
                this.WriteLine(command);
            }
            while (true)
            {
                string line = this.ReadLine();
                if (line == null)
                {
                    // Failed is not set here; Expect sets it, and other callers must set it
                    // themselves.
                    this.errorResponse = new CommandResponseData(this.responseMessages, command ?? string.Empty,
                        errorText ?? "サーバーからのレスポンスがありませんでした。");
                    return false;
                }
                this.responseMessages.Add(line);
                // "250-" は継続行、"250 " (または3桁のみ) が最終行
                if (line.Length < 4 || line[3] != '-')
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// コマンドを送り、応答コードが期待値のどれでもなければ失敗 (Failed) として記録します。
        /// </summary>
        protected bool Expect(string command, params int[] codes)
        {
            if (this.SendCommand(command, null))
            {
                // Code comes from the last line only: "250-SIZE" then "250 OK" gives 250.
                if (Array.IndexOf(codes, this.responseMessages.Code) >= 0)
                {
                    return true;
                }
                this.errorResponse = new CommandResponseData(this.responseMessages, command ?? string.Empty,
                    "サーバーがエラーを返しました。\r\n" + this.responseMessages.Message);
            }
            this.Failed = true;
            return false;
        }

        protected void WriteLine(string line)
        {
            byte[] data = Encoding.UTF8.GetBytes(line + "\r\n");
            this.stream.Write(data, 0, data.Length);
            this.stream.Flush();
            this.SendMessage?.Invoke(this, new MessageArgs(line, MessageTypes.Send));
        }

        /// <summary>
        /// 1行 (CRLFを除く) を読み取ります。切断されていればnullです。
        /// 1バイトずつ読むので、STARTTLS の前に読み過ぎることはありません。
        /// </summary>
        protected string ReadLine()
        {
            MemoryStream line = new MemoryStream();
            while (true)
            {
                int b = this.stream.ReadByte();
                if (b < 0)
                {
                    return null;
                }
                // A line ends at LF; TrimEnd then removes every trailing CR.
                if (b == '\n')
                {
                    break;
                }
                line.WriteByte((byte)b);
            }
            string text = Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
            this.ReceiveMessage?.Invoke(this, new MessageArgs(text, MessageTypes.Receive));
            return text;
        }
    }

    /// <summary>
    /// SMTP コマンドです。
    /// </summary>
    internal abstract class SmtpCommand : SmtpCommandBase
    {
    }

    /// <summary>
    /// 1つの応答 (複数行) です。
    /// </summary>
    internal class ResponseMessages
    {
        private readonly StringBuilder lines = new StringBuilder();
        private int code;

        public void Clear()
        {
            this.lines.Length = 0;
            this.code = 0;
        }

        public void Add(string line)
        {
            this.lines.Append(line).Append("\r\n");
            int value;
            // A line without three leading digits gives code 0, which no expected code matches.
            this.code = line.Length >= 3 && int.TryParse(line.Substring(0, 3), out value) ? value : 0;
        }

        /// <summary>応答コード (最終行の3桁)</summary>
        public int Code
        {
            get { return this.code; }
        }

        /// <summary>全行 (各行CRLF付き)</summary>
        public string Message
        {
            get { return this.lines.ToString(); }
        }
    }

    /// <summary>接続時の応答 (220) を読み取ります。</summary>
    internal class GreetingCommand : SmtpCommand
    {
        /// <summary>サーバーの接続時の応答</summary>
        internal string Greeting;

        protected override void Execute()
        {
            // With a null command nothing is sent, and only the server's greeting is read.
            if (this.Expect(null, 220))
            {
                this.Greeting = this.responseMessages.Message;
            }
        }
    }

    /// <summary>QUIT</summary>
    internal class QuitCommand : SmtpCommand
    {
        protected override void Execute()
        {
            this.Expect("QUIT", 221);
        }
    }

    /// <summary>RSET</summary>
    internal class RsetCommand : SmtpCommand
    {
        protected override void Execute()
        {
            this.Expect("RSET", 250);
        }
    }

    /// <summary>STARTTLS (220 の後、暗号化を始めます)</summary>
    internal class StartTlsCommand : SmtpCommand
    {
        protected override void Execute()
        {
            this.Expect("STARTTLS", 220);
        }
    }

    /// <summary>MAIL FROM:&lt;address&gt; (SIZE拡張があればサイズ付き)</summary>
    internal class MailFromCommand : SmtpCommand
    {
        private readonly string address;
        private readonly int size;

        public MailFromCommand(string address, int size)
        {
            this.address = address;
            this.size = size;
        }

        protected override void Execute()
        {
            // A size of 0 or less sends no SIZE; size 2048 gives "MAIL FROM:<a@b> SIZE=2048".
            this.Expect("MAIL FROM:<" + this.address + ">" + (this.size > 0 ? " SIZE=" + this.size : string.Empty), 250);
        }
    }

    /// <summary>RCPT TO:&lt;address&gt;</summary>
    internal class RcptToCommand : SmtpCommand
    {
        private readonly string address;

        public RcptToCommand(string address)
        {
            this.address = address;
        }

        protected override void Execute()
        {
            // 251 means the server will forward the mail, and it counts as success.
            this.Expect("RCPT TO:<" + this.address + ">", 250, 251);
        }
    }

    /// <summary>
    /// DATA: 354 の後、改行を CRLF にそろえ、"." で始まる行に "." を重ねて (dot-stuffing)
    /// 本文を送り、"." で終えます。
    /// </summary>
    internal class DataCommand : SmtpCommand
    {
        private readonly Stream data;

        public DataCommand(Stream data)
        {
            this.data = data;
        }

        protected override void Execute()
        {
            if (!this.Expect("DATA", 354))
            {
                return;
            }
            // The whole body is held in memory first and is written without raising SendMessage.
            byte[] body = Stuff(this.data);
            this.stream.Write(body, 0, body.Length);
            this.Expect(".", 250);
        }

        internal static byte[] Stuff(Stream data)
        {
            MemoryStream output = new MemoryStream();
            bool lineStart = true;
            int b;
            while ((b = data.ReadByte()) >= 0)
            {
                // Every CR is dropped and every LF is written as CRLF: "a\r\n.b" becomes
                // "a\r\n..b\r\n".
                if (b == '\r')
                {
                    continue;
                }
                // lineStart starts as true, so a "." at the very start of the data is doubled too.
                if (lineStart && b == '.')
                {
                    output.WriteByte((byte)'.');
                }
                if (b == '\n')
                {
                    output.WriteByte((byte)'\r');
                }
                output.WriteByte((byte)b);
                lineStart = b == '\n';
            }
            // A last line without LF gets CRLF, so the closing "." goes on a line of its own.
            if (!lineStart)
            {
                output.WriteByte((byte)'\r');
                output.WriteByte((byte)'\n');
            }
            return output.ToArray();
        }
    }
}
