using System.Collections;
using DRADETEC.Reader.Header;

namespace DRADETEC.Reader
{
	/// <summary>
	/// 読み込んだメールのヘッダです。同じ名前のヘッダ (Received など) は1つにつながります。
	/// </summary>
	public class HeaderCollection : IEnumerable
	{
		private readonly ArrayList headers = new ArrayList();

		/// <summary>
		/// ヘッダを加えます。同じ名前のヘッダがあれば、その後ろにつなげます。
		/// </summary>
		internal void AddHeader(HeaderString header)
		{
			// A repeated name is joined to the first header of that name, so Count counts distinct
			// names.
			HeaderString existing = HeaderItem(header.Name);
			if (existing != null)
			{
				existing.Add(header);
			}
			else
			{
				headers.Add(header);
			}
		}

		/// <summary>
		/// 名前 (大文字小文字を区別しない) のヘッダ。なければ null です。
		/// </summary>
		public HeaderString HeaderItem(string name)
		{
			string lowerName = name.ToLower();
			foreach (HeaderString header in headers)
			{
				if (header.LowerName == lowerName)
				{
					return header;
				}
			}
			return null;
		}

		/// <summary>
		/// 名前のヘッダのデコードした値。なければ null です。
		/// </summary>
		public string this[string name]
		{
			get
			{
				HeaderString header = HeaderItem(name);
				return header == null ? null : header.Data;
			}
		}

		public int Count
		{
			get { return headers.Count; }
		}

		/// <summary>
		/// Indexes follow the order in which each name was first added.
		/// </summary>
		public HeaderString this[int index]
		{
			get { return (HeaderString)headers[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return headers.GetEnumerator();
		}
	}
}
