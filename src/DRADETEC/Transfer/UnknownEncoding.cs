/*
 * Pass-through transfer encoding: Decode returns the same array unchanged, and HeaderString uses
 * it for unrecognised encoding letters. All three encode methods throw.
 */
using System;





namespace DRADETEC.Transfer {
	/// <summary>
	/// 生データ
	/// </summary>
	internal class UnknownEncoding : IContentTransferEncoding {

		byte[] IContentTransferEncoding.Decode(byte[] data) {
			return data;
		}

		string IContentTransferEncoding.Encode(byte[] data) {
			throw new Exception("未知のエンコード方式です");
		}

		string IContentTransferEncoding.EncodeText(byte[] data) {
			throw new Exception("未知のエンコード方式です");
		}

		byte[] IContentTransferEncoding.EncodeBytes(byte[] data) {
			throw new Exception("未知のエンコード方式です");
		}

		string IContentTransferEncoding.EncodingName {
			get {
				return "null";
			}
		}
	}
}
