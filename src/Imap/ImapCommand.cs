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
		public static System.Text.Encoding Iso2022JpEncoding = System.Text.Encoding.GetEncoding(50220);

		private class ChunkBuffer {
			private byte[] buffer = new byte[512000];
			private List<byte[]> chunks;
			private System.IO.Stream stream;

			public ChunkBuffer(System.IO.Stream stream) : base() {
				this.stream = stream;
				chunks = new List<byte[]>();
			}
		}

		public ImapSupport.TagGenerator Tags;

		private string pendingLine = null;

		protected List<MemoryStream> streams;

		protected System.Predicate<string> lineFilter;

		protected bool multiline;
		private int position;

		public ImapCommand(bool isConnected, bool option) : base(isConnected, option) {
			streams = new List<MemoryStream>();
		}
	}
}
