using System.IO;

namespace DRADETEC.Reader
{
	internal partial class BufferedStreamReader
	{
		/// <summary>続くパートがあるかどうか (終わりの境界 "--boundary--" か末尾で false)。</summary>
		private bool readPart;

		/// <summary>続くパートがあるかどうかです。</summary>
		public bool ReadPart
		{
			get { return readPart; }
		}

		/// <summary>
		/// 最初の空行までのヘッダ部を返します。入力は空行の直後に進みます。
		/// </summary>
		public Stream ReadHeader()
		{
			MemoryStream header = new MemoryStream();
			byte[] line;
			// A blank line (LF or CRLF) ends the header and is consumed but not kept; at end of
			// input the header holds whatever was read.
			while ((line = ReadLine()) != null && !IsBlank(line))
			{
				header.Write(line, 0, line.Length);
			}
			header.Position = 0;
			return header;
		}

		/// <summary>
		/// 次の境界行までのデータ (境界の前の改行を除く) を返します。入力は境界行の次に進みます。
		/// </summary>
		public Stream BreakWith(byte[] boundary)
		{
			MemoryStream part = new MemoryStream();
			byte[] line;
			readPart = false;
			while ((line = ReadLine()) != null)
			{
				if (StartsWith(line, boundary))
				{
					// A line of the boundary followed by "--" closes the multipart; readPart stays
					// false at end of input too.
					readPart = !StartsWith(line, boundary, (byte)'-', (byte)'-');
					break;
				}
				part.Write(line, 0, line.Length);
			}
			// The line break before a boundary belongs to the boundary.
			long length = part.Length;
			// GetBuffer avoids a copy; the stripped line break is cut off with SetLength.
			byte[] data = part.GetBuffer();
			if (length > 0 && data[length - 1] == '\n')
			{
				length--;
				if (length > 0 && data[length - 1] == '\r')
				{
					length--;
				}
			}
			part.SetLength(length);
			part.Position = 0;
			return part;
		}

		/// <summary>1行 (改行を含む) を読みます。末尾なら null です。</summary>
		private byte[] ReadLine()
		{
			MemoryStream line = new MemoryStream();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				line.WriteByte((byte)b);
				if (b == '\n')
				{
					break;
				}
			}
			// A last line without LF is returned as it is; null means only that no byte was left.
			return line.Length == 0 ? null : line.ToArray();
		}

		private static bool IsBlank(byte[] line)
		{
			return line.Length == 1 && line[0] == '\n' || line.Length == 2 && line[0] == '\r' && line[1] == '\n';
		}

		private static bool StartsWith(byte[] line, byte[] prefix, params byte[] more)
		{
			// Checking the full length first keeps both index loops within the line.
			if (line.Length < prefix.Length + more.Length)
			{
				return false;
			}
			for (int i = 0; i < prefix.Length; i++)
			{
				if (line[i] != prefix[i])
				{
					return false;
				}
			}
			for (int i = 0; i < more.Length; i++)
			{
				if (line[prefix.Length + i] != more[i])
				{
					return false;
				}
			}
			return true;
		}
	}
}
