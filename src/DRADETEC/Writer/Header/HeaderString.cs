/*
 * Keeps one mail header as its name, its value with CR and LF removed, and a folded, encoded form
 * that HeaderLine writes out. SetValue hands the value to HeaderEncode, which splits it on spaces
 * into ExString pieces and merges neighbours of the same kind. It then cuts pieces that need
 * encoding into B-encoded words sized to the room left on the line. Finally it packs the results
 * into lines of at most MaxLength characters where possible, and these are joined with the fold
 * separator and a space.
 */
using System;
using System.Collections;
using System.Text;

namespace DRADETEC.Writer.Header
{
	/// <summary>
	/// ヘッダをstring配列で保持します。
	/// </summary>
	public class HeaderString
	{
		/// <summary>エンコードワードの符号化に使うエンコーダ</summary>
		internal static DRADETEC.Transfer.IContentTransferEncoding wordEncoder = new DRADETEC.Transfer.Base64Encoding();

		/// <summary>名前</summary>
		private string name;

		/// <summary>すべて小文字にした名前</summary>
		private string key = null;

		/// <summary>データ</summary>
		private string originalData;

		/// <summary>符号化されたデータ</summary>
		private string encodeData;

		/// <summary>
		/// Computed on first use and cached, which stays valid because name is set only in the
		/// constructors.
		/// </summary>
		internal string LowerCaseName
		{
			get
			{
				if(key == null)
				{
					key = name.ToLower();
				}
				return key;
			}
		}

		/// <summary>名前</summary>
		public string Name
		{
			get{return name;}
		}

		/// <summary>データ</summary>
		public string Data
		{
			get
			{
				return originalData;
			}
		}

		/// <summary>符号化されているデータ</summary>
		public string EncodeData
		{
			get{return encodeData;}
		}

		/// <summary>メール送信で使うオブジェクト用データ</summary>
		internal string HeaderLine
		{
			get{return name + ": " + encodeData;}
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <remarks>
		/// 選択された値の名前のデータが自分に適しているかチェックしません。
		/// </remarks>
		/// <param name="Name">名前</param>
		/// <param name="Data">データ</param>
		public HeaderString(string Name, string Data)
		{
			name = Name;
			SetValue(Data,MimeConstants.DefaultEncoding);
		}

		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		/// <remarks>
		/// 選択された値の名前のデータが自分に適しているかチェックしません。
		/// </remarks>
		/// <param name="Name">名前</param>
		/// <param name="Data">データ</param>
		/// <param name="EncodeCharset">エンコードする文字セット</param>
		public HeaderString(string Name, string Data, string EncodeCharset)
		{
			Encoding e = Encoding.GetEncoding(EncodeCharset);
			name = Name;
			SetValue(Data,e);
		}

		internal void SetValue(string data,System.Text.Encoding encoding)
		{
			originalData = data.Replace("\r",String.Empty).Replace("\n",String.Empty);
			ArrayList eStr = new ArrayList();
			// Sets the width left after the name, so 'Subject' (7 letters) gives 72 - 7 - 3 = 62.
			eStr.AddRange(HeaderEncode(data,72 - name.Length - 3,encoding));
			string[] array = (string[])eStr.ToArray(typeof(string));
			// Each continuation line starts with a space, so the lines read as one folded header.
			encodeData = String.Join(MimeConstants.HeaderFoldSeparator + " ",array);
		}

		internal static string EncodeWord(string source,System.Text.Encoding encoding)
		{
			if(0 < source.Length)
			{
				// Builds an RFC 2047 B-encoded word from the charset's name; an empty source gives
				// an empty string, not "=??B??=". Mono names iso-2022-jp "csISO2022JP" in WebName.
				string charset = encoding.CodePage == MimeConstants.DefaultEncoding.CodePage ? MimeConstants.DefaultEncodingName : encoding.WebName;
				return "=?" + charset + "?B?" + wordEncoder.Encode(encoding.GetBytes(source)) + "?=";
			}
			return String.Empty;
		}

		/// <summary>
		/// 原データを符号化して返します。
		/// </summary>
		/// <param name="Source">符合化する文字列</param>
		/// <param name="EncodeCharset">符号化する文字セット</param>
		/// <returns>文字列配列</returns>
		public static string[] HeaderEncode(string Source,int MaxLength,string EncodeCharset)
		{
			System.Text.Encoding encoding = Encoding.GetEncoding(EncodeCharset);
			return HeaderEncode(Source, MaxLength,encoding);
		}

		/// <summary>
		/// 原データを符号化して返します。文字セットは既定の文字セットです。
		/// </summary>
		/// <param name="Source">符合化する文字列</param>
		/// <returns>文字列配列</returns>
		public static string[] HeaderEncode(string Source,int MaxLength)
		{
			return HeaderEncode(Source, MaxLength, MimeConstants.DefaultEncoding);
		}

		internal static string[] HeaderEncode(string Source,int MaxLength,System.Text.Encoding Encoding)
		{
			// Null or empty input gives no lines, so encodeData becomes an empty string.
			if(Source == null || Source.Length == 0)
			{
				return new string[0];
			}

			ArrayList list = new ArrayList();
		
			// Two spaces in a row give an empty piece, which NextJoin merges into the following
			// one.
			string[] lines = Source.Split(new char[]{' '});
			foreach(string line in lines)
			{
				list.Add(new ExString(line,Encoding));
			}
		
			ArrayList ESList = new ArrayList();
		
			// A piece merged into its neighbour is emptied and dropped, but the last piece is
			// always kept. For example, plain 'Hello' and 'world' become 'Hello world', while a
			// following piece that needs encoding stays separate.
			for(int i = 0;i < list.Count - 1;i ++)
			{
				ExString es = (ExString)list[i];
				es.NextJoin((ExString)list[i + 1]);
				if(0 != es.Source.Length)
				{
					ESList.Add(es);
				}
			}
			ESList.Add(list[list.Count - 1]);
			
			ArrayList ESTmp= new ArrayList();
			// Encoded words are cut 2 below MaxLength; LineMargin is the room left for the first
			// cut of the next piece.
			int TopMargin = MaxLength - 2;
			int LineMargin = TopMargin;
			
			foreach(ExString es in ESList)
			{
				ExString[] str = es.CutString(TopMargin,LineMargin);
				ESTmp.AddRange(str);
				
				LineMargin = TopMargin - str[str.Length - 1].Data.Length;
			}
			
			ArrayList ListTmp = new ArrayList();
			string tmp = String.Empty;
			
			ExString before = null;
			foreach(ExString es in ESTmp)
			{
				// Pieces are joined with spaces, and a new line starts when the next piece would
				// pass MaxLength. A single piece longer than that still gets a line of its own.
				if(MaxLength < tmp.Length + es.Data.Length && tmp.Length != 0)
				{
					ListTmp.Add(tmp);
					
					if(before == null || before.JISWord == es.JISWord)
					{
                        tmp = es.Data;
					}
					else
					{
						tmp = es.Data;
					}
				}
				else
				{
					if(tmp.Length != 0)
					{
						tmp = tmp + " ";
					}
					tmp = tmp + es.Data;
				}
				before = es;
			}
			if(tmp.Length != 0)
			{
				ListTmp.Add(tmp);
			}
					
			return (string[])ListTmp.ToArray(typeof(string));
		}

		/// <summary>
		/// Holds one space-separated piece. JISWord marks it for encoding, and Data builds the
		/// encoded form once and caches it.
		/// </summary>
		private class ExString
		{
			private string Str;
			public bool JISWord;
			private string cutStr;
			
			private Encoding Encoding;

			public string Source
			{
				get{return Str;}
			}

			public string Data
			{
				get
				{
					if(cutStr == null)
					{
						if(JISWord)
						{
							cutStr = EncodeWord(Str,Encoding);
						}
						else
						{
							cutStr = Str;
						}
					}
					return cutStr;
				}
			}
		
			public ExString(string s,Encoding Encoding)
			{
				Str = s;
				this.Encoding = Encoding;
                // Needs encoding when its byte count in the default encoding differs from its
                // character count.
                JISWord = ! (MimeConstants.DefaultEncoding.GetByteCount(Str) == Str.Length);
			}
		
			public void NextJoin(ExString next)
			{
				// An empty next piece takes this text plus a space and this kind, so 'a  b' keeps
				// both spaces: 'a' becomes 'a ', which then joins 'b' as 'a  b'.
				if(0 == next.Source.Length)
				{
					next.Str = Str + ' ';
						next.JISWord = JISWord;
					Str = String.Empty;
					return;
				}
		
				// Only pieces of the same kind merge, so plain text never ends up inside an
				// encoded word.
				if(JISWord == true && next.JISWord == true)
				{
						next.Str = Str + ' ' + next.Str;
					Str = String.Empty;
				}
				else if(JISWord == false && next.JISWord == false)
				{
						next.Str = Str + ' ' + next.Str;
					Str = String.Empty;
				}
			}
		
			/// <summary>
			/// Plain pieces are returned whole. An encoded piece is cut character by character so
			/// that its first encoded word fits StartLength and later ones fit MaxByte.
			/// </summary>
			public ExString[] CutString(int MaxByte,int StartLength)
			{
				if(!JISWord)
				{
					return new ExString[]{this};
				}
				
				int LineMbase = StartLength;
				string src = Str;
				
				ArrayList list = new ArrayList();
				
				string tmp = String.Empty;
				foreach(char s in src)
				{
					if(LineMbase < EncodeWord(tmp + s,Encoding).Length)
					{
						ExString Joffset = new ExString(tmp,Encoding);
							// Set here because the constructor would mark a chunk of one-byte
							// characters, such as a lone space, as plain.
							Joffset.JISWord = JISWord;
						
						if(tmp.Length != 0)
						{
							list.Add(Joffset);
						}
						tmp = String.Empty;
						LineMbase = MaxByte;
					}
					tmp = tmp + s;
				}
				if(tmp.Length != 0)
				{
					ExString Joffset = new ExString(tmp,Encoding);
						Joffset.JISWord = JISWord;
					list.Add(Joffset);
				}
				return (ExString[])list.ToArray(typeof(ExString));
			}
		}
	}
}
