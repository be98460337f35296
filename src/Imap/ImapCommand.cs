/*
 * Base for IMAP commands. SendCommand writes a tagged command line or a literal to the active
 * stream and logs it through RaiseMessage. ReadResponse then reads lines until the tagged reply, a
 * line accepted by lineFilter, or an untagged "+ " line ends the exchange. Literals announced as
 * {n} at a line end are read in full into streams, and short single-line ones are also folded back
 * into the line as quoted text. The tagged status sets the rejected flag through SetResult, while
 * a lost connection returns null and sets aborted.
 */
using System;

using System.Collections.Generic;


using System.Text;



using System.IO;


namespace Imap {
	/// <summary>
	/// IMAPコマンドの基底クラス
	/// </summary>
	internal abstract class ImapCommand : Core.ConnectionBase {

		public const int MinBufferSize = 204800;
		public const int MaxBufferSize = 512000;

		private DRADETEC.Net.DataReceiveHandler dataReceived;
		private EventHandler completed;
		private DRADETEC.Net.DataForwardHandler dataForwarded;
		/// <summary>
		/// Code page 50220 (ISO-2022-JP); Mailbox.ExString uses its byte count to tell single-byte
		/// characters from others.
		/// </summary>
		public static System.Text.Encoding Iso2022JpEncoding = System.Text.Encoding.GetEncoding(50220);

		private class ChunkBuffer {
			private byte[] buffer = new byte[MaxBufferSize];
			private List<byte[]> chunks;
			private System.IO.Stream stream;

			public ChunkBuffer(System.IO.Stream stream) : base() {
				this.stream = stream;
				chunks = new List<byte[]>();
			}
		}

		/// <summary>
		/// Must be assigned before a command is sent. NextTag yields "0001 ", "0002 " and so on in
		/// hexadecimal (the tenth is "000a "); the trailing space separates the tag from the
		/// command.
		/// </summary>
		public ImapSupport.TagGenerator Tags;

		private string pendingLine = null;

		protected List<MemoryStream> streams;

		/// <summary>
		/// When set, a received line for which it returns true ends ReadResponse before the tag
		/// check.
		/// </summary>
		protected System.Predicate<string> lineFilter;

		/// <summary>
		/// When true, a command is sent as a bare line that reuses currentTag, so the reply is
		/// matched against the tag of the command it continues.
		/// </summary>
		protected bool multiline;
		private int position;

		public ImapCommand(bool isConnected, bool parallel) : base(isConnected, parallel) {
			streams = new List<MemoryStream>();
		}

		/// <summary>送信したコマンドのタグです ("0001 ")。継続 (multiline) ではこれの応答を待ちます。</summary>
		private string currentTag;

		/// <summary>リテラルを受信するごとに、それまでの受信バイト数で発生します。</summary>
		public event DRADETEC.Net.DataReceiveHandler DataReceive {
			add { dataReceived += value; }
			remove { dataReceived -= value; }
		}

		/// <summary>リテラル (APPEND) を送信するごとに発生します。</summary>
		public event DRADETEC.Net.DataForwardHandler DataForward {
			add { dataForwarded += value; }
			remove { dataForwarded -= value; }
		}

		/// <summary>メールボックス名などを引用符で囲みます ("\" と "\"" はエスケープします)。</summary>
		protected static string Quote(string text) {
			// Example: a"b\c becomes "a\"b\\c". Backslashes are escaped first so the added quote
			// escapes are not doubled.
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
		}

		protected string SendCommand(string command) {
			return SendCommand(command, null);
		}

		/// <summary>
		/// コマンドを送り、応答を読みます。command が null なら送らずに最初の1行 (接続時の応答) を
		/// 返します。multiline なら前のコマンドの続き (タグなし) として送ります。応答はタグ付きの行
		/// (OK 以外は IsRejected) か lineFilter に合う行までで、行は CRLF でつないで返します。
		/// 切断や通信エラーでは null (IsAborted) です。logText はログに残す文字列です。
		/// </summary>
		protected string SendCommand(string command, string logText) {
			return Exchange(() => {
				if (command != null) {
					command = command.TrimEnd(' ');
					// A new tag is taken for each non-continuation command, or for a continuation
					// when no tag exists yet.
					if (!multiline || currentTag == null) {
						currentTag = Tags.NextTag();
					}
					string line = multiline ? command : currentTag + command;
					// The line goes out as UTF-8 plus CRLF, and Flush pushes it out before the
					// reply is read.
					byte[] data = System.Text.Encoding.UTF8.GetBytes(line + "\r\n");
					ActiveStream.Write(data, 0, data.Length);
					ActiveStream.Flush();
					// When logText is given, it is logged in place of the line actually sent.
					RaiseMessage(new DRADETEC.Net.MessageArgs(logText ?? line, DRADETEC.Net.MessageTypes.Send));
				}
				// With no command, only the first line is read; this is the greeting path
				// LoginCommand uses.
				return ReadResponse(command == null);
			});
		}

		/// <summary>
		/// リテラルを送り (行末の CRLF まで)、応答を読みます。
		/// </summary>
		protected string SendCommand(Stream literal) {
			return Exchange(() => {
				byte[] buffer = new byte[8192];
				// Counts only the bytes from the current position to the end, and expects the
				// total to fit in an int.
				int total = (int)(literal.Length - literal.Position);
				int sent = 0;
				int length;
				while ((length = literal.Read(buffer, 0, buffer.Length)) > 0) {
					ActiveStream.Write(buffer, 0, length);
					sent += length;
					// After each chunk of at most 8 KB, progress reports the cumulative bytes sent
					// against the total.
					if (dataForwarded != null) dataForwarded(this, new DRADETEC.Net.DataForwardArgs(sent, total));
				}
				// The CRLF after the literal ends the command line that announced it.
				ActiveStream.Write(new byte[] { 13, 10 }, 0, 2);
				ActiveStream.Flush();
				// Only the size is logged, not the literal bytes.
				RaiseMessage(new DRADETEC.Net.MessageArgs("{" + total + " bytes}", DRADETEC.Net.MessageTypes.Send));
				return ReadResponse(false);
			});
		}

		private static readonly System.Text.RegularExpressions.Regex literalPattern = new System.Text.RegularExpressions.Regex(@"\{(?<size>\d+)\}$");

		/// <summary>
		/// 応答を読みます。行末の {n} はリテラルで、n バイトを streams に加えます (改行のない短い
		/// ものは引用符付きで行に戻します)。
		/// </summary>
		private string ReadResponse(bool firstLineOnly) {
			System.Text.StringBuilder response = new System.Text.StringBuilder();
			while (true) {
				string line = ReadLine();
				if (line == null) {
					// End of stream sets aborted and returns null instead of a partial response.
					aborted = true;
					return null;
				}
				System.Text.RegularExpressions.Match literal = literalPattern.Match(line);
				while (literal.Success) {
					int size = int.Parse(literal.Groups["size"].Value);
					MemoryStream data = ReadLiteral(size);
					if (data == null) {
						aborted = true;
						return null;
					}
					// Each literal's bytes are kept in streams in arrival order, including short
					// ones that are also folded into the line.
					streams.Add(data);
					string text = System.Text.Encoding.UTF8.GetString(data.ToArray());
					string rest = ReadLine();
					if (rest == null) {
						aborted = true;
						return null;
					}
					// Example: "* 1 FETCH (BODY[] {5}" with literal "hello" and rest ")" becomes
					// "* 1 FETCH (BODY[] "hello")". A literal of 1024 bytes or more, or one
					// holding CR or LF, keeps its "{size}" marker instead.
					string head = line.Substring(0, literal.Index) + (size < 1024 && text.IndexOfAny(new char[] { '\r', '\n' }) < 0 ? Quote(text) : "{" + size + "}");
					line = head + rest;
					// The line is searched again only if the rest itself ends in {n}. The search
					// starts at head.Length, so text folded in earlier is not taken for a marker.
					literal = literalPattern.Match(rest).Success ? literalPattern.Match(line, head.Length) : System.Text.RegularExpressions.Match.Empty;
				}
				RaiseReceivedMessage(new DRADETEC.Net.MessageArgs(line, DRADETEC.Net.MessageTypes.Receive));
				response.Append(line).Append("\r\n");
				// The greeting and lineFilter end the read before the tag check, so those
				// responses never call SetResult.
				if (firstLineOnly || (lineFilter != null && lineFilter(line))) {
					break;
				}
				if (currentTag != null && line.StartsWith(currentTag)) {
					string status = line.Substring(currentTag.Length);
					// Anything other than OK after the tag marks the command rejected; the current
					// aborted value is passed along unchanged.
					SetResult(aborted, !status.StartsWith("OK"));
					break;
				}
				// An untagged "+ " line ends the read only while no tag has been issued.
				if (currentTag == null && line.StartsWith("+ ")) {
					break;
				}
			}
			return response.ToString();
		}

		/// <summary>1行 (CRLF を除く) を読みます。切断されていれば null です。</summary>
		private string ReadLine() {
			MemoryStream line = new MemoryStream();
			int b;
			// Reads byte by byte so nothing past the line end is consumed, which leaves literal
			// bytes for ReadLiteral.
			while ((b = ActiveStream.ReadByte()) >= 0) {
				if (b == '\n') {
					// LF ends the line; trailing CRs are trimmed and the bytes are decoded as
					// UTF-8.
					return System.Text.Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
				}
				line.WriteByte((byte)b);
			}
			// End of stream before an LF returns null, and any partial line is dropped.
			return null;
		}

		/// <summary>リテラル size バイトを読みます。進み具合は DataReceive で分かります。</summary>
		private MemoryStream ReadLiteral(int size) {
			MemoryStream data = new MemoryStream(size);
			// The buffer is the literal size capped at 65536 and at least 1 byte, so a 200000-byte
			// literal is read in chunks of up to 65536.
			byte[] buffer = new byte[Math.Min(Math.Max(size, 1), 65536)];
			while (data.Length < size) {
				// Never asks for more than the bytes still missing, so the following line stays in
				// the stream.
				int length = ActiveStream.Read(buffer, 0, (int)Math.Min(buffer.Length, size - data.Length));
				// A read returning 0 means the connection closed mid-literal; null makes
				// ReadResponse abort.
				if (length <= 0) {
					return null;
				}
				data.Write(buffer, 0, length);
				if (dataReceived != null) dataReceived(this, new DRADETEC.Net.DataReceiveArgs((int)data.Length));
			}
			// Rewound so consumers read from the start.
			data.Position = 0;
			return data;
		}
	}
}
