/*
 * Quoted-printable transfer encoding with a configurable escape character ('=' by default). Decode
 * turns the escape plus two hex digits into one byte and drops soft line breaks (the escape
 * followed by CRLF). Encode leaves ASCII letters, digits and '.' as they are and writes each other
 * byte as the escape plus two uppercase hex digits. EncodeText turns encoded CRLF pairs back into
 * real line breaks, and EncodeBytes returns that text as ASCII.
 */
using System;


using System.Linq;

using System.Text;


namespace DRADETEC.Transfer {
	/// <summary>
	/// 文字情報 (byte[]) と quoted-printableの文字情報 (string/byte[]) をやりとりする
	/// </summary>
	internal class QuotedPrintableEncoding : IContentTransferEncoding {

		//16進変換用テーブル (大文字・小文字対応)
		private static byte[] hexTable = new byte[256];

		/// <summary>
		/// Only hex-digit codes are set; every other index stays 0, so a non-hex character after
		/// the escape counts as 0.
		/// </summary>
		static QuotedPrintableEncoding() {
			hexTable[48] = 0;
			hexTable[49] = 1;
			hexTable[50] = 2;
			hexTable[51] = 3;
			hexTable[52] = 4;
			hexTable[53] = 5;
			hexTable[54] = 6;
			hexTable[55] = 7;
			hexTable[56] = 8;
			hexTable[57] = 9;
			//大文字
			hexTable[65] = 10;
			hexTable[66] = 11;
			hexTable[67] = 12;
			hexTable[68] = 13;
			hexTable[69] = 14;
			hexTable[70] = 15;
			//小文字
			hexTable[97] = 10;
			hexTable[98] = 11;
			hexTable[99] = 12;
			hexTable[100] = 13;
			hexTable[101] = 14;
			hexTable[102] = 15;
		}


		char escapeChar;


		/// <summary>
		/// Both directions convert the escape with Convert.ToByte, so it must be a character below
		/// 256.
		/// </summary>
		public QuotedPrintableEncoding(char escape) : base() {
			escapeChar = escape;
		}

		public QuotedPrintableEncoding() : this('=') {
		}

		/// <summary>
		/// quoted-printableの文字情報 (byte[]) から 情報 (byte[]) へ変換
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		byte[] IContentTransferEncoding.Decode(byte[] data) {
			//出力
			byte[] info = new byte[data.Length];
			// num is the write position. The output is never longer than the input, so info can be
			// sized to data.Length.
			int num = 0;
			byte escapeByte = Convert.ToByte(escapeChar);
			for (int i = 0; i <= data.Length - 1; i++) {
				if (data[i] == escapeByte) {
					//エスケープ文字だった場合
					if (data.Length <= i + 2) {
						//末尾で2文字が揃わないので無視する
						num--;
					} else {
						// Example: "A=3D" gives 'A' then 0x3D, and "A=\r\nB" gives "AB".
						if (data[i + 1] == 0x0Dul && data[i + 2] == 0x0Aul) {
							//ソフト改行
							num--;
						} else {
							//エンコード文字位置だった場合
							info[num] = (byte)(hexTable[data[i + 1]] * 16 + hexTable[data[i + 2]]);
						}
					}
					// Skips the two characters after the escape, or runs past the end when fewer
					// remain. The num-- cases cancel the num++ below, so nothing is written for
					// them.
					i += 2;
				} else {
					info[num] = data[i];
				}
				num++;
			}

			//変換終了時点でのバイト数にバッファを切り取る
			byte[] buf = new byte[num];
			for (int i = 0; i <= num - 1; i++) {
				buf[i] = info[i];
			}

			return buf;
		}

		string IContentTransferEncoding.Encode(byte[] data) {
			//エンコードした文字列を貯める
			System.Text.StringBuilder sb = new StringBuilder();

			byte escapeByte = Convert.ToByte(escapeChar);

			foreach (byte i in data) {
				//英数字と'.'はそのまま出力する '0'-'9','A'-'Z','a'-'z'

				if ((48 <= i && i <= 57) || //'0'-'9'
		(65 <= i && i <= 90) || //'A'-'Z'
		(97 <= i && i <= 122) || //'a'-'z'
		i == 46) {
					//'.'
					if (i != escapeByte) {
						//文字を出力
						sb.Append(Convert.ToChar(i));
						// The escape character itself never goes out as is, even when it is a
						// letter or digit.
						continue;
					}
				}

				//上の変換ルールに合致していなければエンコードを施す
				sb.Append(escapeChar + i.ToString("x2").ToUpper());
			}

			return sb.ToString();
		}

		string IContentTransferEncoding.EncodeText(byte[] data) {
			string s = ((IContentTransferEncoding)this).Encode(data);
			// Example: bytes "a\r\nb" encode to "a=0D=0Ab" and come out here as "a\r\nb".
			s = s.Replace("=0D=0A", "\r\n");

			return s;
		}

		byte[] IContentTransferEncoding.EncodeBytes(byte[] data) {
			string s = ((IContentTransferEncoding)this).EncodeText(data);
			return Encoding.ASCII.GetBytes(s);
		}


		string IContentTransferEncoding.EncodingName {
			get {
				return "quoted-printable";
			}
		}
	}
}
