/*
 * Builds a multipart/mixed MIME body from a list of IPart objects. A random boundary is made at
 * construction and written into the Content-Type header. GetBodyStream writes a preamble line,
 * then for each part the boundary line, its headers, a blank line and its raw body, and finally
 * the closing boundary, all into one MemoryStream rewound to the start.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>マルチパートのデータを格納する。</summary>
	public class MultiPart : CollectionBase, IPart
	{
		/// <summary>境界の為のランダムな値です。</summary>
		private static Random random = new Random();
		/// <summary>境界</summary>
		private string boundary;
		/// <summary>MultiPartのヘッダ部です</summary>
		private HeaderCollection headers;

		/// <summary>メッセージのヘッダ部のコレクションを取得する。</summary>
		public HeaderCollection Headers
		{
			get { return headers; }
		}

		public MultiPart()
		{
			boundary = CreateBoundary();
			headers = new HeaderCollection();
			// The quoted boundary in this header must match the delimiter lines GetBodyStream
			// writes, so both use the one value made here.
			headers.Add("Content-Type", "multipart/mixed;" + MimeConstants.ContinuationSeparator + "boundary=\"" + boundary + "\"");
		}

		public MultiPart(params IPart[] parts) : this()
		{
			foreach (IPart part in parts) {
				List.Add(part);
			}
		}

		/// <summary>新しく IPartインターフェイスオブジェクトを(終わりに)追加する。</summary>
		public void AddPart(IPart part)
		{
			List.Add(part);
		}

		/// <summary>コレクションから IPartインターフェイスオブジェクトを削除する。</summary>
		public void Remove(IPart part)
		{
			List.Remove(part);
		}

		/// <summary>要素を取得する。</summary>
		public IPart this[int index]
		{
			get {
				try {
					return (IPart)List[index];
				}
				catch (Exception ex) {
					throw ex;
				}
			}
		}

		/// <summary>メール本文のストリームを取得する。</summary>
		public Stream GetBodyStream()
		{
			MemoryStream stream = new MemoryStream();
			StreamWriter writer = new StreamWriter(stream, Encoding.GetEncoding(MailWriter.CharsetName));
			writer.WriteLine("This is a multi-part message in MIME format.");
			writer.Flush();
			foreach (IPart part in List) {
				writer.WriteLine("--" + boundary);
				foreach (HeaderString header in part.Headers) {
					writer.WriteLine(header.HeaderLine);
				}
				writer.WriteLine(string.Empty);
				// The writer is flushed before each direct copy so its buffered text reaches the
				// stream ahead of the part's bytes.
				writer.Flush();
				CopyStream(part.GetBodyStream(), stream);
				writer.WriteLine(string.Empty);
				writer.Flush();
			}
			writer.WriteLine("--" + boundary + "--");
			writer.Flush();
			stream.Position = 0L;
			return stream;
		}

		/// <summary>ストリームの中身をコピーする</summary>
		private void CopyStream(Stream source, Stream destination)
		{
			BinaryReader reader = new BinaryReader(source);
			BinaryWriter writer = new BinaryWriter(destination);
			// source.Length needs a seekable stream; the bytes are read from the current position,
			// so a part stream not at position 0 yields fewer bytes.
			writer.Write(reader.ReadBytes((int)source.Length));
			writer.Flush();
		}

		/// <summary>境界を作る</summary>
		private string CreateBoundary()
		{
			byte[] bytes = new byte[10];
			random.NextBytes(bytes);
			// The 10 random bytes become 20 lowercase hex digits once the dashes BitConverter puts
			// between bytes are removed; for example, "0A-FF" becomes "0aff".
			return "----=_NextPart_" + BitConverter.ToString(bytes).ToLower().Replace("-", "");
		}
	}
}
