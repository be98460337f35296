/*
 * Stores the stream to read from and its look-ahead buffer state; a new instance starts with no
 * buffered data and readPart set to true.
 */
using System.IO;

namespace DRADETEC.Reader
{
	/// <summary>ストリームから先読みしながらデータを読み込みます。</summary>
	internal partial class BufferedStreamReader
	{
		/// <summary>入力ストリームです。</summary>
		private Stream stream;

		/// <summary>先読みしたデータのバッファです。</summary>
		private byte[] buffer;

		/// <summary>先読みしている情報があるかどうかの返事です。</summary>
		private bool hasBuffer;

		/// <summary>指定したストリームを指定して、新しいインスタンスを初期化します。</summary>
		public BufferedStreamReader(Stream stream)
		{
			this.stream = stream;
			readPart = true;
		}
	}
}
