using System;

namespace DRADETEC.Pop.Command {
	internal class RetrCommand : MultilineCommand {
		public RetrCommand(int mail_number, int key, bool recv) : base(mail_number, key, recv) {
		}

		protected override void Execute() {
			this.jc("RETR " + this.messageNumber.ToString(), null);
			this.aborted = !this.aborted ? !this.ReadMultilineResponse() : true;
			this.OnLoaded(EventArgs.Empty);
		}
	}

	internal abstract class MultilineCommand : PopCommandBase {
		#region メンバ
		protected readonly int messageNumber;
		private readonly int mailSize;
		private byte[] data;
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
		public MultilineCommand(int mail_number, int key, bool recv)
			: base(recv, true)
		{
			this.messageNumber = mail_number;
			this.mailSize = key;
			this.data = null;
			this.byteCount = 0;
		}
		#endregion

		/// <summary>
		/// Reads the status line, then the message body up to the terminating "\r\n.\r\n". Returns
		/// false on a read error, a status line over 10 KB, or a status other than +OK.
		/// </summary>
		protected bool ReadMultilineResponse() {
			byte[] data = new byte[1024 * 100];
			byte[] buffer1 = new Byte[0];
			byte[] buffer2 = new byte[1024 * 10];
			bool breakloop = false;
			this.byteCount = 0;

			do {
				int length = 0;

				try {
					length = this.afn.Read(data, 0, data.Length);
				}
				catch {
					return false;
				}
				// The server closed the connection.
				if(length <= 0) {
					return false;
				}


				for(int i = 0; i < length; i++) {
					if(this.byteCount >= buffer2.Length) {
						return false;
					}
					buffer2[this.byteCount] = data[i];
					this.byteCount++;

					if(data[i] == '\n') {
						// Only the status line's bytes are decoded; only the first three
						// characters are checked.
						string status = System.Text.Encoding.GetEncoding(50220).GetString(buffer2, 0, this.byteCount).TrimEnd('\r', '\n');

						this.iq(new DRADETEC.Net.MessageArgs(status, DRADETEC.Net.MessageTypes.Receive));

						if(!status.Substring(0, 3).Equals("+OK")) {
							return false;
						}

						// Bytes that came after the status line in the same read are the start of
						// the body.
						int lp = i + 1;
						buffer1 = new byte[length - lp];

						for(int j = lp; j < length; j++) {
							buffer1[j - lp] = data[j];
						}

						breakloop = true;
						break;
					}
				}
			} while(!breakloop);

			byte[] b1 = new byte[4];
			byte[] Buffer = b1;
			// Starts with twice the expected size plus 10, capped at ten read buffers (1 MB); a
			// zero or negative size falls back to 100 KB. The buffer doubles when it fills.
			long requestedSize = (long)this.mailSize * 2 + 10;
			int initialSize = (requestedSize > 0 && requestedSize <= data.Length * 10L) ? (int)requestedSize : data.Length;
			byte[] Buffera = new byte[initialSize];
			byteCount = 0;

			while(true) {
				for(int i = 0; i < buffer1.Length; i++) {
					Buffer[0] = Buffer[1];
					Buffer[1] = Buffer[2];
					Buffer[2] = Buffer[3];
					Buffer[3] = buffer1[i];

					// Dot-unstuffing: a "." that follows "\r\n." is dropped, so "\r\n..x" is
					// stored as "\r\n.x".
					if((Buffer[3] != '.' || Buffer[2] != '.' || Buffer[1] != '\n' || Buffer[0] != '\r')) {
						Buffera[byteCount] = buffer1[i];
						byteCount++;

						if(Buffera.Length <= byteCount) {
							System.Array.Resize<byte>(ref Buffera, Buffera.Length * 2);
						}
					}
				}

				// The body ends at CRLF "." CRLF; the last three bytes ".\r\n" are dropped, so the
				// data keeps its final CRLF.
				if(5 <= byteCount && Buffera[byteCount - 1] == '\n' && Buffera[byteCount - 2] == '\r' && Buffera[byteCount - 3] == '.' && Buffera[byteCount - 4] == '\n' && Buffera[byteCount - 5] == 13) {
					byteCount = byteCount - 3;
					break;
				}

				else if(byteCount == 3) {
					byteCount = 0;
					break;
				}

				this.OnDataReceive(new DRADETEC.Net.DataReceiveArgs(byteCount));
				try {
					int length = this.afn.Read(data, 0, data.Length);
					if(length <= 0) {
						return false;
					}
					buffer1 = new byte[length];
					Array.Copy(data, buffer1, length);
				}
				catch {
					return false;
				}
			}

			this.OnDataReceive(new DRADETEC.Net.DataReceiveArgs(byteCount));
			this.data = new byte[byteCount];
			for(int i = 0; i < byteCount; i++) {
				this.data[i] = Buffera[i];
			}

			return true;
		}
	}
}
