using System;


using System.Linq;

using System.Text;


namespace DRADETEC.Transfer {
	/// <summary>
	/// 文字情報 (byte[]) とbase64の文字情報 (string/byte[]) をやりとりする
	/// </summary>
	internal class Base64Encoding : IContentTransferEncoding {

		/// <summary>
		/// base64 (文字列) から 情報 (byte[]) へ変換
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		byte[] IContentTransferEncoding.Decode(byte[] data) {
			string text = Encoding.ASCII.GetString(data);

			text = text.Replace("\r", "").Replace("\n", "");

			if (text.Length == 0) {
				return new byte[0];
			}

			while ((text.Length % 4) != 0) {
				text = text.Substring(0, text.Length - 1);
			}

			byte[] result = null;
			try {
				result = Convert.FromBase64String(text);
			} catch {
				//変換失敗=> 文字列のまま
				result = Encoding.ASCII.GetBytes(text);
			}
			return result;
		}

		/// <summary>
		/// 情報 (byte[]) からbase64の文字列へ変換
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		string IContentTransferEncoding.Encode(byte[] data) {
			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// エンコードして76制限で返却
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		string IContentTransferEncoding.EncodeText(byte[] data) {
			System.Text.StringBuilder sb = new StringBuilder();

			string s = Convert.ToBase64String(data);

			for (int i = 0; i < s.Length; i = i + 76) {
				if (s.Length - i < 76) {
					sb.Append(s.Substring(i));
					sb.Append("\r\n");
				} else {
					sb.Append(s.Substring(i, 76));
					sb.Append("\r\n");
				}
			}

			return sb.ToString();
		}

		byte[] IContentTransferEncoding.EncodeBytes(byte[] data) {
			return Encoding.ASCII.GetBytes(((IContentTransferEncoding)this).EncodeText(data));
		}


		/// <summary>
		/// 転送のエンコーディング方式
		/// </summary>
		string IContentTransferEncoding.EncodingName {
			get {
				return "base64";
			}
		}
	}
}
