/*
 * Parses a MIME message from a file or a stream. GetHeader first collects the header lines into a
 * HeaderCollection; GetBody then builds ContentType from this reader and picks how to read the
 * body. Text and message bodies are decoded by transfer encoding into bytes unless marked as
 * attachments, other media types become a File, and multipart bodies are split at the boundary
 * into child MailReaders held in a PartCollection. The accessors walk that tree: FirstTextPart and
 * MainText take the first text part depth-first, and FileCount and FileCollection add up files
 * across all parts.
 */
using System;
using System.IO;
using System.Text;
using DRADETEC.Reader.Header;

namespace DRADETEC.Reader {

	//////////////////////////////////////////////////////////////////////
	//
	//  MailReader
	//  
	/////

	public class MailReader
	{
		private File			aFile;
		private bool			bodyRead;
		private ContentType	baseContentType;
		private byte[]			data;
		/// <summary>
		/// Set from the Content-Type charset when bytes are read; MainText decodes with the charset
		/// of the part it picks.
		/// </summary>
		private string		encodingCharset;


		public string EncodeCharset
		{
			get { return encodingCharset; }
			set { encodingCharset = value; }
		}

	
		public ContentType ContentType
		{
			get { return baseContentType; }
		}


		public string MainText
		{
			get {
				MailReader firstTextPart = FirstTextPart;
				if (firstTextPart!=null && firstTextPart.MainData!=null) {
					return CharsetDecoder.DecodeBytes(firstTextPart.encodingCharset, 
					                      firstTextPart.MainData);
				}
				// No text part, or one without bytes, gives an empty string rather than null.
				return string.Empty;
			}
		}
	

		public byte[] MainData
		{
			get { return data;	}
		}

	
		public FileCollection FileCollection
		{
			get { 
				// Null, not an empty collection, when the reader was built with NoBodyRead set.
				if (bodyRead) return null;
				FileCollection ret = new FileCollection();
				if (baseContentType.Types==ContentType.MIMETypes.Multipart)
					ret.AddAll(_Parts.AllFiles);
				if (aFile!=null)
					ret.AddFile(aFile);
				return ret;
			}
		}


		public int FileCount
		{
			get { 
				int ret = 0;
				// Counts recursively: a multipart adds its parts' totals, and any reader adds one
				// for its own file.
				if (baseContentType.Types==ContentType.MIMETypes.Multipart)
					ret+=_Parts.TotalFileCount;
				if (aFile!=null) ret++;
				return ret;
			}
		}


		public PartCollection	PartCollection
		{
			get { return _Parts;		}
		}


		public HeaderCollection HeaderCollection
		{
			get { return this._Header; }
		}


		public MailReader FirstTextPart
		{
			get {
				// A multipart defers to its parts; a single part is its own text part when GetByte
				// stored bytes for it.
				if (baseContentType.Types==ContentType.MIMETypes.Multipart) {
					return _Parts.FirstTextPart;
				} else if (data!=null) {
					return this;
				}
				return null;
			}
		}


		public MailReader(string FileName) : 
			this(FileName, false) 
		{
		}

		private HeaderCollection	_Header = new HeaderCollection();
		private PartCollection	_Parts = new PartCollection();

		public MailReader(string FileName, bool NoBodyRead) 
		{
			// A missing file leaves the headers empty and only builds ContentType; a stream opened
			// here is closed by this constructor.
			if (System.IO.File.Exists(FileName)) {
				System.IO.FileStream stream = new System.IO.FileStream(FileName, 
										FileMode.Open, 
										FileAccess.Read);
				bodyRead = NoBodyRead;
				GetHeader(stream);
				GetBody(stream);
				stream.Close();
				return;
			}
			baseContentType = new ContentType(this);
		}

		public MailReader(Stream Stream) :
			this(Stream, false) 
		{
		}
		
		/// <summary>
		/// The caller keeps the stream; it is not closed here.
		/// </summary>
		public MailReader(Stream Stream, bool NoBodyRead) 
		{
			bodyRead = NoBodyRead;
			GetHeader(Stream);
			GetBody(Stream);
		}

		/// <summary>
		/// Called after GetHeader, because ContentType is built from this reader.
		/// </summary>
		private void GetBody(Stream stream) {
			baseContentType = new ContentType(this);
			switch(baseContentType.Types) {
				case ContentType.MIMETypes.Text:
				case ContentType.MIMETypes.Message:
					// With NoBodyRead set, single parts go to GetUStrings instead of GetByte or
					// GetFile.
					if (bodyRead) {
						GetUStrings(stream);
					} else {
						string 	content = _Header["Content-Disposition"];
						// Only a Content-Disposition starting with 'attachment', compared
						// case-sensitively, turns a text part into a file.
						if (content!=null && content.StartsWith("attachment")) {
							GetFile(stream);
						} else {
							GetByte(stream);
						}
					}
					break;
				case ContentType.MIMETypes.Application:
				case ContentType.MIMETypes.Audio:
				case ContentType.MIMETypes.Image:
				case ContentType.MIMETypes.Model:
				case ContentType.MIMETypes.Video:
				case ContentType.MIMETypes.Unsupporting:
					if (bodyRead)
						GetUStrings(stream);
					else
						GetFile(stream);
					break;
				case ContentType.MIMETypes.Multipart:
					GetParts(stream);
					break;
			}
		}

		/// <summary>
		/// パートがあれば取得に行く
		/// </summary>
		private void GetParts(Stream stream) {
			//バウンダリ文字
			byte[] bound = 
				System.Text.Encoding.ASCII.GetBytes("--"+baseContentType.Boundary);
			
			// The marker is '--' plus the boundary, e.g. boundary 'xyz' gives the bytes '--xyz'.
			BufferedStreamReader reader = new BufferedStreamReader(stream);
			// Bytes before the first boundary become this reader's own data; each later segment is
			// parsed recursively with the same NoBodyRead setting.
			GetByte(reader.BreakWith(bound));
			while (stream.Position < stream.Length && reader.ReadPart) {
				Stream part = reader.BreakWith(bound);
				MailReader tmpReader = new MailReader(part, bodyRead);
				_Parts.AddPart(tmpReader);
			}
		}

		private void GetUStrings(Stream stream) {
		}

		/// <summary>
		/// 生データのまま取得
		/// </summary>
		private void GetByte(Stream stream) {
			DRADETEC.Transfer.IContentTransferEncoding decoder;
			// Matched after lower-casing, so 'Base64' and 'BASE64' both decode; '7bit' and
			// unrecognised names share UnknownEncoding.
			switch (baseContentType.Encoding.ToLower()) {
				case "8bit":
					decoder = new DRADETEC.Transfer.Bit8Encoder();
					break;
				case "7bit":
					decoder = new DRADETEC.Transfer.UnknownEncoding();
					break;
				case "quoted-printable":
					decoder = new DRADETEC.Transfer.QuotedPrintableEncoding();
					break;
				case "base64":
					decoder = new DRADETEC.Transfer.Base64Encoding();
					break;
				default:
					decoder = new DRADETEC.Transfer.UnknownEncoding();
					break;
			}
			
			BinaryReader reader = new BinaryReader(stream);
			// Asks for Length bytes, which reads whatever remains of the stream.
			this.data = decoder.Decode(reader.ReadBytes((int)reader.BaseStream.Length));
			encodingCharset = baseContentType.Charset;
		}

		/// <summary>
		/// ファイルとして取得
		/// </summary>
		private void GetFile(Stream stream) {
			aFile = new File(stream, baseContentType);
		}

		/// <summary>
		/// まずヘッダを取得
		/// </summary>
		private void GetHeader(Stream stream) {
			BufferedStreamReader reader = new BufferedStreamReader(stream);
			StreamReader sr = new StreamReader(reader.ReadHeader());
			HeaderString oldhstr = null;
			while(sr.Peek()!=-1) {
				string line = sr.ReadLine();
				// Blank lines are skipped; a line starting with a tab or space continues the
				// previous header and is dropped if no header came before it. Its leading tab
				// becomes a space: a tab joins the records of a repeated header (Received).
				if (line.Length==0) continue;
				if (line[0]=='\t' || line[0]==' ') {
					//次の行なら
					if (oldhstr!=null) oldhstr.Add(line[0]=='\t' ? " " + line.Substring(1) : line);
				}else{
					if (oldhstr!=null) _Header.AddHeader(oldhstr);
					oldhstr = new HeaderString(line);
				}
			}
			// The last header is added only here, after the loop ends.
			if (oldhstr!=null) {
				_Header.AddHeader(oldhstr);
			}
		}
	}
}


namespace DRADETEC.Reader {

	//////////////////////////////////////////////////////////////////////
	//
	//  PartCollection
	//  
	/////

	public class PartCollection : System.Collections.CollectionBase
	{
		internal PartCollection()
		{
		}
		
		/// <summary>
		/// Parts are added only by the parser, in stream order.
		/// </summary>
		internal void AddPart(MailReader aReader) {
			List.Add(aReader);
		}
		
		public MailReader this[int index] {
			get { return (MailReader)List[index]; }
		}

		/// <summary>
		/// ファイルの数を返す
		/// </summary>
		internal int TotalFileCount {
			get {
				int ret = 0;
				foreach (MailReader r in List) {
					ret += r.FileCount;
				}
				return ret;
			}
		}
		
		/// <summary>
		/// すべてのパートに含まれるファイルのファイルコレクションを返す
		/// </summary>
		internal FileCollection AllFiles {
			get {
				FileCollection ret = new FileCollection();
				foreach (MailReader r in List) {
					ret.AddAll(r.FileCollection);
				}
				return ret;
			}
		}
		
		/// <summary>
		/// 本文となるテキストパートを返す
		/// </summary>
		internal MailReader FirstTextPart {
			get {
				// Parts are searched in order, descending into nested multiparts, and the first
				// hit is returned.
				foreach (MailReader r in List) {
					MailReader ret = r.FirstTextPart;
					if (ret!=null) return ret;
				}
				return null;
			}
		}
	}
}
