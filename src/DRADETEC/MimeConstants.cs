using System;



using System.Text;




namespace DRADETEC {
	/// <summary>
	/// 文字列処理
	/// </summary>
	internal class MimeConstants {

		private const string LocalPartChars = @"\w!#\$%&'\*\+\-/=\?\^_`\{\|\}\~";
		private const string QuotedChars = @"\w!#\$%&'\*\+\-/=\?\^_`\{\|\}\~\(\)\<\>\[\]:;@\.";
		private const string QuotedString = "\"([" + QuotedChars + @"]|\\ |\\""|\\\\)*""";

		/// <summary>
		/// 標準エンコード方式
		/// </summary>
		internal static string DefaultEncodingName;

		/// <summary>
		/// 標準文字コード
		/// </summary>
		internal static Encoding DefaultEncoding;

		/// <summary>
		/// 論理行内の区切り文字
		/// </summary>
		internal static string ContinuationSeparator = "\t";

		/// <summary>
		/// 論理行終端文字 (CRLF)
		/// </summary>
		internal static string HeaderFoldSeparator;

		/// <summary>
		/// メールアドレスの正規表現
		/// </summary>
		private static string mailAddressPattern;

		/// <summary>
		/// メールアドレスの正規表現 (先頭の ^ を含みます)
		/// </summary>
		internal static string MailAddressPattern {
			get { return mailAddressPattern; }
		}

		/// <summary>
		/// Splits "Name: value" at the first separator: the name trimmed, the value without its
		/// leading spaces. Without a separator the whole text is the name.
		/// </summary>
		internal static void SplitField(ref string source, char separator, out string name, out string value) {
			int index = source.IndexOf(separator);
			if (index < 0) {
				name = source.Trim();
				value = string.Empty;
				return;
			}
			name = source.Substring(0, index).Trim();
			value = source.Substring(index + 1).TrimStart();
		}

		static MimeConstants() {
			DefaultEncodingName = "iso-2022-jp";
			DefaultEncoding = Encoding.GetEncoding(DefaultEncodingName);

			HeaderFoldSeparator = "\r\n";

			//正規表現を作成
			mailAddressPattern = @"^([_MAS_]+(\.[_MAS_]+)*|_MASQ_)@[\w-]+(\.[\w-]+)+";
			mailAddressPattern = mailAddressPattern.Replace("_MAS_", LocalPartChars);
			mailAddressPattern = mailAddressPattern.Replace("_MASQ_", QuotedString);
		}
	}
}
