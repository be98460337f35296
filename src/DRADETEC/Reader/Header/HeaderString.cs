/*
 * Holds one mail header field and, through next, later fields of the same name as a singly linked
 * chain. The constructor splits "Name: value" at the first colon, Add(string) appends folded
 * continuation lines, and Add(HeaderString) links another same-named field at the tail. Data joins
 * each field's lines with LineJoinString, decodes encoded words (=?charset?encoding?text?=) with
 * HeaderDecode, and appends later fields after RecordJoinString, caching the result. Changing a
 * join string or DecodeCharset clears that cache along the chain and applies the new value to
 * every later field.
 */
using System;

using System.Collections.Generic;

using System.Text;


namespace DRADETEC.Reader.Header {
	/// <summary>
	/// メールヘッダの文字列情報
	/// </summary>
	public class HeaderString {

		//ヘッダ名
		private string name;

		//ヘッダ名 (小文字に変換したもの)
		private string lowerName;
		/// <summary>
		/// Lowercased on first read and cached; name is set only in the constructor.
		/// </summary>
		internal string LowerName {
			get {
				if (lowerName == null) {
					lowerName = name.ToLower();
				}
				return lowerName;
			}
		}

		//ヘッダ内容
		private string[] lines;

		//同名の次のヘッダ
		private HeaderString next;

		/// <summary>
		/// Empty by default, so folded lines are joined with nothing between them.
		/// </summary>
		private string lineJoinString = string.Empty;
		/// <summary>
		/// ヘッダを結合する時の文字列を取得設定します
		/// </summary>
		public string LineJoinString {
			get {
				return lineJoinString;
			}
			// Clears the cached Data here and down the chain, then passes the same value to the
			// next field so the whole chain uses it.
			set {
				lineJoinString = value;
				UpdateData();
				if (next != null) {
					next.LineJoinString = value;
				}
			}
		}

		/// <summary>
		/// A tab by default, so two same-named fields read as "first\tsecond" through Data and
		/// SourceData.
		/// </summary>
		private string recordJoinString = "\t";
		/// <summary>
		/// ヘッダとヘッダを結合する時の文字列を取得設定します
		/// </summary>
		public string RecordJoinString {
			get {
				return recordJoinString;
			}
			set {
				recordJoinString = value;
				UpdateData();
				if (next != null) {
					next.RecordJoinString = value;
				}
			}
		}

		//ヘッダ内容 (デコード済み)
		private string decodedData;

		/// <summary>
		/// null means each encoded word is decoded with the charset it names; a value set here
		/// overrides them all.
		/// </summary>
		private string decodeCharset = null;
		/// <summary>
		/// デコードの際指定する文字コードを設定・取得する
		/// </summary>
		public string DecodeCharset {
			get {
				return decodeCharset;
			}
			set {
				decodeCharset = value;
				UpdateData();
				if (next != null) {
					next.DecodeCharset = value;
				}
			}
		}

		/// <summary>
		/// ヘッダの名前を取得します
		/// </summary>
		public string Name {
			get {
				return name;
			}
		}

		/// <summary>
		/// ヘッダの内容を取得します
		/// 文字列エンコードされていたら、デコードして返します
		/// </summary>
		public string Data {
			get {
				// Cached after the first read; only the three setters clear it, through
				// UpdateData.
				if (decodedData == null) {
					if (next == null) {
						decodedData = HeaderDecode(string.Join(lineJoinString, lines), decodeCharset);
					} else {
						// The recursion decodes each field separately, so an encoded word is never
						// matched across two fields.
						decodedData = HeaderDecode(string.Join(lineJoinString, lines), decodeCharset) + recordJoinString +
							next.Data;
					}
				}

				return decodedData;
			}
		}

		/// <summary>
		/// ヘッダの内容を取得します
		/// デコードしていない生の文字列を返却します
		/// </summary>
		public string SourceData {
			get {
				if (next == null) {
					return string.Join(lineJoinString, lines);
				}
				// Joins the same way as Data, without decoding or caching.
				return string.Join(lineJoinString, lines) + recordJoinString + next.SourceData;
			}
		}

		/// <summary>
		/// HeaderStringクラスの新しいインスタンスを初期化します
		/// </summary>
		/// <param name="source"></param>
		internal HeaderString(string source) : base() {
			decodedData = null;
			next = null;
			lowerName = null;
			// Starts with one slot, which SplitField fills with the value after the first colon. A
			// source with no colon gives the whole trimmed text as the name and an empty value.
			lines = new string[1];
			MimeConstants.SplitField(ref source, ':', out name, out lines[lines.Length - 1]);
		}

		/// <summary>
		/// Grows the array by one per call, copying every earlier line each time.
		/// </summary>
		internal void Add(string line) {
			string[] previous = lines;
			lines = new string[previous.Length + 1];
			previous.CopyTo(lines, 0);

			lines[lines.Length - 1] = line;
		}

		/// <summary>
		/// Walks to the tail recursively, so fields stay in the order they were added.
		/// </summary>
		internal void Add(HeaderString header) {
			if (next == null) {
				next = header;
				return;
			}
			next.Add(header);
		}

		private void UpdateData() {
			decodedData = null;
			if (next != null) {
				next.UpdateData();
			}
		}

		/// <summary>
		/// Matches one whole encoded word; the capture group makes Regex.Split keep each matched
		/// word as its own part.
		/// </summary>
		private static System.Text.RegularExpressions.Regex encodedWordRegex = new System.Text.RegularExpressions.Regex(@"(=\?[^\?]*\?[^\?]*\?[^\?]*\?=)", System.Text.RegularExpressions.RegexOptions.Compiled);

		/// <summary>
		/// 文字列がデコード形式になっていたらデコードして返す
		/// </summary>
		/// <param name="Source"></param>
		/// <returns></returns>
		public static string HeaderDecode(string Source) {
			return HeaderDecode(Source, null);
		}

		/// <summary>
		/// 文字列がデコード可能な状態であるならばデコードして返却する
		/// </summary>
		/// <param name="Source"></param>
		/// <param name="DecodeCharset">Nothingでヘッダで指定された文字コードでデコードされる</param>
		/// <returns></returns>
		public static string HeaderDecode(string Source, string DecodeCharset) {
			string result = string.Empty;

			// Example: "Re: =?iso-2022-jp?B?xyz?= x" splits into "Re: ", the encoded word and "
			// x".
			string[] parts = encodedWordRegex.Split(Source);
			foreach (string part in parts) {
				// Whitespace-only parts are dropped, so the space between two adjacent encoded
				// words disappears; other parts keep their own spaces.
				if (part.Trim().Length != 0) {
					//デコードされていない場合
					if (!part.StartsWith("=?")) {
						// Text that already holds non-ASCII characters (a raw 8-bit header) is
						// kept; 7-bit text goes through the default (ISO-2022-JP) decoding.
						if (Encoding.UTF8.GetByteCount(part) != part.Length) {
							result += part;
						} else {
							result += MimeConstants.DefaultEncoding.GetString(Encoding.ASCII.GetBytes(part));
						}
					} else {//デコードされている場合
						// An encoded word split on '?' gives "=", the charset, the encoding, the
						// text and "=".
						string[] fields = part.Split('?');
						// Charset, encoding and text are fields 1 to 3; a word cut short is kept
						// as it is.
						if (fields.Length < 4) {
							result += part;
						} else {
							string textCharset;
							if (DecodeCharset != null) {
								textCharset = DecodeCharset;
							} else {
								textCharset = fields[1];
							}
							string encode = fields[2];
							string srcText = fields[3];

							DRADETEC.Transfer.IContentTransferEncoding decoder;
							// The encoding letter is matched without regard to case; an unknown
							// letter passes the bytes through unchanged by way of UnknownEncoding.
							switch (encode.ToLower()) {
								case "b":
									decoder = new Transfer.Base64Encoding();
									break;
								case "q":
									decoder = new Transfer.QuotedPrintableEncoding();
									break;
								default:
									decoder = new Transfer.UnknownEncoding();
									break;
							}

							// If the charset can't be loaded, the original encoded word is kept as
							// it is.
							string s = DRADETEC.Reader.CharsetDecoder.DecodeBytesOrDefault(textCharset, decoder.Decode(Encoding.ASCII.GetBytes(srcText)), part);

							result += s;
						}
					}
				}
			}

			return result;
		}
	}
}
