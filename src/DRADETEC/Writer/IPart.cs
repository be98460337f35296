using System.IO;

namespace DRADETEC.Writer
{
	/// <summary>
	/// メールのパート (ヘッダと本文) です。
	/// </summary>
	public interface IPart
	{
		/// <summary>パートのヘッダ</summary>
		Header.HeaderCollection Headers { get; }

		/// <summary>転送エンコード済みの本文</summary>
		Stream GetBodyStream();
	}

	/// <summary>
	/// 送信するメールです。
	/// </summary>
	public interface IMailWriter
	{
		/// <summary>送信元のメールアドレス (MAIL FROM)</summary>
		string FromAddress { get; }

		/// <summary>送信先のメールアドレス (RCPT TO)</summary>
		MailAddressCollection ToAddressList { get; }

		/// <summary>メールデータ (ヘッダと本文)</summary>
		Stream GetData();
	}

	/// <summary>
	/// 本文の文字セットです。
	/// </summary>
	public enum Charsets
	{
		JIS,
		ShiftJIS,
		UTF8
	}

	/// <summary>
	/// 本文の転送エンコーディングです。Auto は文字セットから選びます。
	/// </summary>
	public enum ContentTransferEncodings
	{
		Auto = 0,
		Bit7,
		Bit8,
		BASE64,
		QuotedPrintable
	}

	/// <summary>
	/// 文字列がメールアドレスとして認識できない場合に発生します。
	/// </summary>
	public class StringIsNotMailAddressException : System.Exception
	{
		public StringIsNotMailAddressException(string message) : base(message)
		{
		}
	}
}
