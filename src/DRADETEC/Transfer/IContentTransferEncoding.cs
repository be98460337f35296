namespace DRADETEC.Transfer {
	/// <summary>
	/// 転送エンコーディングのインターフェイス
	/// </summary>
	internal interface IContentTransferEncoding {
		/// <summary>
		/// デコード用
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		byte[] Decode(byte[] data);

		/// <summary>
		/// エンコード用
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		string Encode(byte[] data);

		/// <summary>
		/// エンコード用 (送信用の書式)
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		string EncodeText(byte[] data);

		/// <summary>
		/// エンコード用 (送信用の書式のバイト列)
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		byte[] EncodeBytes(byte[] data);


		/// <summary>
		/// 転送エンコーディングの方式を返す
		/// </summary>
		string EncodingName { get; }
	}
}
