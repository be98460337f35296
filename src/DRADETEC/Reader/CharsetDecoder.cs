/*
 * Turns bytes labelled with a MIME charset into text. NormalizeCharset maps the aliases "euc" and
 * "iso-2202-jp" to names .NET accepts, then Encoding.GetEncoding decodes. The two entry points
 * differ only on failure: one falls back to ASCII, the other returns text given by the caller.
 */
using System;



using System.Text;





namespace DRADETEC.Reader {
	/// <summary>
	/// 文字コード変換
	/// </summary>
	internal class CharsetDecoder {

		/// <summary>
		/// バイト情報をMimeCharsetに基づいて文字列に変換する
		/// </summary>
		/// <param name="mimeCharset"></param>
		/// <param name="data"></param>
		internal static string DecodeBytes(string mimeCharset, byte[] data) {
			//変換できなかった場合は
			//ASCIIで戻しておきます
			string ret;
			try {
				Encoding enc = Encoding.GetEncoding(NormalizeCharset(mimeCharset));
				ret = enc.GetString(data);
			} catch {
				// Any failure, including an unknown charset name or a null one (ToLower throws),
				// ends here.
				ret = Encoding.ASCII.GetString(data);
			}

			return ret;
		}

		/// <summary>
		/// バイト情報をMimeCharsetに基づいて文字列に変換する
		/// </summary>
		/// <param name="mimeCharset"></param>
		/// <param name="data"></param>
		/// <param name="defaultText"></param>
		internal static string DecodeBytesOrDefault(string mimeCharset, byte[] data, string defaultText) {
			string ret;
			try {
				Encoding enc = Encoding.GetEncoding(NormalizeCharset(mimeCharset));
				ret = enc.GetString(data);
			} catch {
				// HeaderString passes the original encoded word here, so a word that can't be
				// decoded stays visible as it was.
				ret = defaultText;
			}

			return ret;
		}

		private static string NormalizeCharset(string charset) {
			// Lowercasing makes the alias match case-insensitive; any other name is returned
			// unchanged.
			switch (charset.ToLower()) {
				case "euc":
					return "euc-jp";

				case "iso-2202-jp":
					//dotNETは2202を認識しないので補正する
					return "iso-2022-jp";

				default:
					return charset;
			}
		}
	}
}
