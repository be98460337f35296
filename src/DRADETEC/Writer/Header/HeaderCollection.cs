using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DRADETEC.Writer.Header
{
	/// <summary>
	/// ヘッダの集合を格納するためのクラスです。
	/// </summary>
	public class HeaderCollection : CollectionBase
	{
		/// <summary>
		/// 新規以後コレクションを既定の初期容量を使用して作成する。
		/// </summary>
		public HeaderCollection()
		{
		}

		/// <summary>
		/// 既定の文字セットを使用してヘッダー文字列をコレクションの末尾に追加する。
		/// </summary>
		/// <param name="Data"></param>
		internal void Add(HeaderString Data)
		{
			// Uses MimeConstants.DefaultEncoding as the charset.
			Add(Data, MimeConstants.DefaultEncoding);
		}

		/// <summary>
		/// Encoding値によって指定された文字セットを使用してヘッダー文字列をコレクションの末尾に追加する。
		/// </summary>
		/// <param name="Data"></param>
		/// <param name="EncodeCharset"></param>
		internal void Add(HeaderString Data, string EncodeCharset)
		{
			// Throws for a charset name the platform does not know.
			Encoding enc = Encoding.GetEncoding(EncodeCharset);

			Add(Data, enc);
		}

		/// <summary>
		/// Encoding値によって指定された文字セットを使用してヘッダー文字列をコレクションの末尾に追加する。
		/// </summary>
		/// <param name="Data"></param>
		/// <param name="Encoding"></param>
		private void Add(HeaderString Data, Encoding Encoding)
		{
			//ここで重複した要素の場合はそこにデータを追加する。
			HeaderString header = HeaderItem(Data.Name);
			// Names compare case-insensitively. A duplicate header overwrites the existing value
			// in place rather than adding a second entry, so the collection keeps one entry per
			// name.
			if (header != null)
			{
				header.SetValue(Data.Data, Encoding);
				return;
			}

			List.Add(Data);
		}

		/// <summary>
		/// 二つの<see cref="String"/>値をデレガート<see cref="HeaderString"/>のインスタンス化していて引数とする。
		/// </summary>
		/// <param name="Name">ヘッダー名。</param>
		/// <param name="Data">ヘッダー内容。</param>
		public void Add(string Name, string Data)
		{
			Add(new HeaderString(Name, Data));
		}

		/// <summary>
		/// 3つの<see cref="String"/>値をデレガート<see cref="HeaderString"/>のインスタンス化していて引数とする。
		/// </summary>
		/// <param name="Name">ヘッダー名。</param>
		/// <param name="Data">ヘッダー内容。</param>
		/// <param name="EncodeCharset">文字セット。</param>
		public void Add(string Name, string Data, string EncodeCharset)
		{
			Add(new HeaderString(Name, Data, EncodeCharset), EncodeCharset);
		}

		/// <summary>
		/// ヘッダーを取得する。
		/// </summary>
		/// <param name="HeaderCode">ヘッダーコード。</param>
		/// <returns>ヘッダー文字列。</returns>
		public HeaderString HeaderItem(string HeaderCode)
		{
			// Lower-cases the name to match LowerCaseName. A null name throws here.
			HeaderCode = HeaderCode.ToLower();

			foreach (HeaderString data in List)
				if (data.LowerCaseName.Equals(HeaderCode))
					return data;

			return null;
		}

		/// <summary>
		/// ヘッダーのデータフィールドを取得する。
		/// </summary>
		public string this[string HeaderCode]
		{
			get
			{
				HeaderCode = HeaderCode.ToLower();

				foreach (HeaderString data in List)
					if (data.LowerCaseName.Equals(HeaderCode))
						return data.Data;

				// A missing header returns null, not an empty string.
				return null;
			}
		}
	}
}
