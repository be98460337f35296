/*
 * Sends a POP3 command whose reply spans several lines and collects the dot-terminated body into a
 * byte array. MultilineCommand first reads until the status line ends and rejects any reply not
 * starting with "+OK". It then appends data until the accumulated body ends in CRLF.CRLF, dropping
 * the second dot of each CRLF.. sequence. RetrCommand uses this to fetch a whole message, raising
 * DataReceive during the transfer and Loaded at the end.
 */
using System;

namespace DRADETEC.Pop.Command {
	internal class RetrCommand : MultilineCommand {
		public RetrCommand(int mail_number, int mailSize, bool isConnected) : base(mail_number, mailSize, isConnected) {
		}

		protected override void Execute() {
			this.SendAndReceive("RETR " + this.messageNumber.ToString(), null);
			// An abort already set by SendAndReceive is kept; otherwise the command counts as
			// aborted when the multiline read fails.
			this.aborted = !this.aborted ? !this.ReadMultilineResponse() : true;
			this.OnLoaded(EventArgs.Empty);
		}
	}

	internal abstract class MultilineCommand : PopCommandBase {
		#region メンバ
		/// <summary>
		/// Message number inserted into the command text by the derived classes.
		/// </summary>
		protected readonly int messageNumber;
		/// <summary>
		/// Expected message size from the listing; used only to size the initial body buffer.
		/// </summary>
		private readonly int mailSize;
		private byte[] data;
		/// <summary>
		/// Counts status-line bytes during the first phase and body bytes after it; ByteCount
		/// readers see the body count during transfer.
		/// </summary>
		private int byteCount;

		private void OnDataReceive(DRADETEC.Net.DataReceiveArgs e) {
			if(this.DataReceive != null) {
				this.DataReceive(this, e);
			}
		}

		/// <summary>
		/// Raised after the command has set aborted, so a failed read is reported too.
		/// </summary>
		protected void OnLoaded(EventArgs e) {
			if(this.Loaded != null) {
				this.Loaded(this, e);
			}
		}
		#endregion

		public int ByteCount {
			get {
				return this.byteCount;
			}
		}
		public byte[] Data {
			get {
				return this.data;
			}
		}

		public event DRADETEC.Net.DataReceiveHandler DataReceive;
		public event EventHandler Loaded;

		#region コンストラクタ
		public MultilineCommand(int mail_number, int mailSize, bool isConnected)
			: base(isConnected, true)
		{
			this.messageNumber = mail_number;
			this.mailSize = mailSize;
			this.data = null;
			this.byteCount = 0;
		}
		#endregion

		/// <summary>
		/// Returns false on a read error, a closed stream, an oversized status line or a non-"+OK"
		/// status; Data is set only when the method returns true.
		/// </summary>
		protected bool ReadMultilineResponse() {
			// 100 KB read chunk and a 10 KB limit for the status line.
			byte[] data = new byte[1024 * 100];
			byte[] received = new Byte[0];
			byte[] statusLine = new byte[1024 * 10];
			bool breakloop = false;
			this.byteCount = 0;

			do {
				int length = 0;

				try {
					length = this.ActiveStream.Read(data, 0, data.Length);
				}
				catch {
					return false;
				}
				// The server closed the connection.
				if(length <= 0) {
					return false;
				}


				for(int i = 0; i < length; i++) {
					if(this.byteCount >= statusLine.Length) {
						return false;
					}
					statusLine[this.byteCount] = data[i];
					this.byteCount++;

					if(data[i] == '\n') {
						// Only the status line's bytes are decoded; only the first three
						// characters are checked.
						string status = System.Text.Encoding.GetEncoding(50220).GetString(statusLine, 0, this.byteCount).TrimEnd('\r', '\n');

						this.RaiseReceivedMessage(new DRADETEC.Net.MessageArgs(status, DRADETEC.Net.MessageTypes.Receive));

						if(!status.Substring(0, 3).Equals("+OK")) {
							return false;
						}

						// Bytes that follow the status line in the same read are kept as the start
						// of the body.
						int bodyStart = i + 1;
						received = new byte[length - bodyStart];

						for(int j = bodyStart; j < length; j++) {
							received[j - bodyStart] = data[j];
						}

						breakloop = true;
						break;
					}
				}
			} while(!breakloop);

			byte[] window = new byte[4];
			// The buffer is twice the expected size plus 10, capped at ten read chunks (1,024,000
			// bytes); e.g. mailSize 5000 gives 10010 bytes, while a size above the cap falls back
			// to one chunk of 102400.
			long requestedSize = (long)this.mailSize * 2 + 10;
			int initialSize = (requestedSize > 0 && requestedSize <= data.Length * 10L) ? (int)requestedSize : data.Length;
			byte[] body = new byte[initialSize];
			byteCount = 0;

			while(true) {
				for(int i = 0; i < received.Length; i++) {
					window[0] = window[1];
					window[1] = window[2];
					window[2] = window[3];
					window[3] = received[i];

					// Unstuffing: when the last four bytes are CR, LF, '.', '.', the current
					// second dot is not stored, so "\r\n..x" becomes "\r\n.x".
					if((window[3] != '.' || window[2] != '.' || window[1] != '\n' || window[0] != '\r')) {
						body[byteCount] = received[i];
						byteCount++;

						// Doubling keeps at least one free slot before the next byte is written.
						if(body.Length <= byteCount) {
							System.Array.Resize<byte>(ref body, body.Length * 2);
						}
					}
				}

				// The terminator is recognised only when it ends the bytes stored so far after a
				// read; subtracting 3 drops ".\r\n" and keeps the final CRLF of the last line.
				if(5 <= byteCount && body[byteCount - 1] == '\n' && body[byteCount - 2] == '\r' && body[byteCount - 3] == '.' && body[byteCount - 4] == '\n' && body[byteCount - 5] == '\r') {
					byteCount = byteCount - 3;
					break;
				}

				else if(byteCount == 3) {
					byteCount = 0;
					break;
				}

				// Progress is reported before each further read, using the body bytes stored so
				// far.
				this.OnDataReceive(new DRADETEC.Net.DataReceiveArgs(byteCount));
				try {
					int length = this.ActiveStream.Read(data, 0, data.Length);
					if(length <= 0) {
						return false;
					}
					received = new byte[length];
					Array.Copy(data, received, length);
				}
				catch {
					return false;
				}
			}

			this.OnDataReceive(new DRADETEC.Net.DataReceiveArgs(byteCount));
			// Copies only the used part of the oversized buffer into Data.
			this.data = new byte[byteCount];
			for(int i = 0; i < byteCount; i++) {
				this.data[i] = body[i];
			}

			return true;
		}
	}
}
