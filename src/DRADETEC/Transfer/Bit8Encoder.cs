namespace DRADETEC.Transfer
{
    using System;

    /// <summary>
    /// Bytes pass through unchanged, but there is no string form: both string methods always throw.
    /// </summary>
    internal class Bit8Encoder : IContentTransferEncoding
    {
        string IContentTransferEncoding.EncodingName =>
            "8bit";

        byte[] IContentTransferEncoding.GetOriginalData(byte[] PartBodyData) => 
            PartBodyData;

        string IContentTransferEncoding.GetOriginalString(byte[] PartBodyData)
        {
            // 8bit data has no ASCII string form, so this always throws instead of returning
            // altered text.
            throw new Exception("8Bitでのエンコードは処理できません。");
        }

        string IContentTransferEncoding.GetTransferString(byte[] OriginalData)
        {
            throw new Exception("8Bitでのエンコードは処理できません。");
        }

        byte[] IContentTransferEncoding.GetTransferData(byte[] OriginalData) => 
            OriginalData;
    }
}
