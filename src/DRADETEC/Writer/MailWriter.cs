using System;
using System.IO;
using System.Text;
using DRADETEC.Writer.Header;

namespace DRADETEC.Writer
{
	/// <summary>
	/// メールメッセージを作成します。
	/// </summary>
	public class MailWriter: IMailWriter
	{
		internal static string CharsetName = "iso-2022-jp";

        private static Random saiguda = new Random();

		/// <summary>送信元アドレス</summary>
		private string _FromAddress;
		
		/// <summary>送信先アドレスのコレクション</summary>
		private MailAddressCollection _ToAddressList;
		
		/// <summary>ヘッダコレクション</summary>
		private DRADETEC.Writer.Header.HeaderCollection headers;

		/// <summary>パート</summary>
		private IPart part;
        
		/// <summary>メールアドレスの妥当性をチェックするか</summary>
		private bool IsMailAddressValidate;

		/// <summary>
		/// メールアドレスが妥当かどうかチェックする際true。
		/// </summary>
		public bool MailAddressValidate
		{
			get
			{
				return IsMailAddressValidate; 
			}
			set
			{
				IsMailAddressValidate = value;
				_ToAddressList.ValidateAddresses = value;
			}
		}

		/// <summary>送信元のメールアドレス</summary>
		public string FromAddress
		{
			get{return _FromAddress;}
			set
			{
				if(IsMailAddressValidate && !DRADETEC.Writer.MailAddressCollection.IsAddressPattern(value))
				{
					throw new StringIsNotMailAddressException("設定した文字列["+value+"]はメールアドレスとして認識できません。");
				}
				_FromAddress = value;
			}
		}
		
		/// <summary>送信先のメールアドレスのコレクション</summary>
		public MailAddressCollection ToAddressList
		{
			get{return _ToAddressList;}
		}
		
		/// <summary>ヘッダのコレクション</summary>
		public DRADETEC.Writer.Header.HeaderCollection Headers
		{
			get{return headers;}
		}

		/// <summary>メインのパート</summary>
		public IPart MainPart
		{
			get{return part;}
			set
			{
				if(value == null)
				{
					part = new TextPart();
				}
				else
				{
					part = value;
				}
			}
		}
		
		/// <summary>
		/// 新しいインスタンスを初期化します。
		/// </summary>
		public MailWriter()
		{
			_ToAddressList = new MailAddressCollection();
			headers = new DRADETEC.Writer.Header.HeaderCollection();

			//Fromヘッダは空
			headers.Add("From",String.Empty);

			//Toヘッダは空
			headers.Add("To",String.Empty);

			//メールメッセージID
			headers.Add("Message-ID",GetMessageID());
			
			//送信日時
			headers.Add("Date",GetDate());
		
			//mime
			headers.Add("MIME-Version","1.0");

			part = new TextPart();
            IsMailAddressValidate = true;
		}

		/// <summary>
		/// メールデータを返します。
		/// </summary>
		/// <returns>ストリーム</returns>
		public Stream GetData()
		{
			MemoryStream ms = new MemoryStream();
			
			// Headers are written through this encoder; the body is copied afterwards as raw
			// bytes.
			StreamWriter wst = new StreamWriter(ms,Encoding.GetEncoding(CharsetName));

			HeaderCollection list = new HeaderCollection();

			// The From and To headers, while still empty, take FromAddress and ToAddressList.
			if (headers["From"] == String.Empty && _FromAddress != null)
			{
				headers.Add("From", _FromAddress);
			}
			if (headers["To"] == String.Empty && _ToAddressList.Count != 0)
			{
				string[] to = new string[_ToAddressList.Count];
				((System.Collections.ICollection)_ToAddressList).CopyTo(to, 0);
				headers.Add("To", String.Join(", ", to));
			}

			//mailWriterのヘッダを加える
			foreach(HeaderString hs in headers)
			{
				list.Add(hs);
			}
			
			//partのヘッダを加える
			foreach(HeaderString hs in part.Headers)
			{
				list.Add(hs);
			}

			//ヘッダを書き込む
			foreach(HeaderString hs in list)
			{
				wst.WriteLine(hs.HeaderLine);
			}
			
			//ヘッダとデータ分を改行する
			wst.WriteLine(String.Empty);
			// Flush before the raw body copy, or buffered header text would land after the body.
			wst.Flush();
		
			WriteStream(part.GetBodyStream(),ms);
			// Rewound so callers read from the start.
			ms.Position = 0;
			return ms;
		}

		/// <summary>
		/// メールメッセージのバイト配列を返します。
		/// </summary>
		/// <returns>メールメッセージ</returns>
		public byte[] ToArray()
		{
			MemoryStream ms = (MemoryStream)GetData();
			return ms.ToArray();
		}

		/// <summary>
		/// ストリームをコピーします。
		/// </summary>
		/// <param name="after">後半</param>
		/// <param name="ms">格納先ストリーム</param>
		private void WriteStream(Stream after,Stream ms)
		{
			BinaryReader br = new BinaryReader(after);
			BinaryWriter bw = new BinaryWriter(ms);
			
			// Reads the body from its current position for its full Length; the cast limits bodies
			// to int range.
			bw.Write(br.ReadBytes((int)after.Length));
			bw.Flush();
		}

		/// <summary>
		/// 送信日を返します。
		/// </summary>
		/// <returns>送信日</returns>
		private string GetDate()
		{
			DateTime time = DateTime.Now;
			String ret = time.ToString("r");
			// Format "r" always labels the time GMT even for local time, so this relabels it with
			// the local offset, e.g. +0900.
			ret = ret.Replace("GMT",time.ToString("zzz").Replace(":",""));
			return ret;
		}

		/// <summary>
		/// メールメッセージIDを返します。
		/// </summary>
		/// <returns>メールメッセージID</returns>
		private string GetMessageID()
		{
			//ランダム文字列作成
			byte[] buffer = new byte[10];
			// Random is not thread-safe, so writers made on several threads take turns.
			lock (saiguda)
			{
				saiguda.NextBytes(buffer);
			}
			
			DateTime time = DateTime.Now;

			// Timestamp plus 20 hex chars from 10 random bytes, e.g. 20240101120000_0a1b...
			string ret = time.ToString("yyyyMMddHHmmss") + "_" + BitConverter.ToString(buffer).ToLower().Replace("-","");
			// Hyphens are removed from the machine name for the domain part.
			ret = ret + '@' + System.Environment.MachineName.Replace("-",String.Empty);
			
			return '<' + ret + '>';
		}
	}
}
