/*
 * Implements the 8bit transfer encoding. Decode and EncodeBytes pass bytes through unchanged, but
 * the two string-producing methods always throw, so this encoder cannot produce a text body.
 */
namespace DRADETEC.Transfer
{
    using System;

    internal class Bit8Encoder : IContentTransferEncoding
    {
        string IContentTransferEncoding.EncodingName =>
            "8bit";

        byte[] IContentTransferEncoding.Decode(byte[] PartBodyData) => 
            PartBodyData;

        string IContentTransferEncoding.Encode(byte[] PartBodyData)
        {
            throw new Exception("8Bitでのエンコードは処理できません。");
        }

        string IContentTransferEncoding.EncodeText(byte[] OriginalData)
        {
            throw new Exception("8Bitでのエンコードは処理できません。");
        }

        byte[] IContentTransferEncoding.EncodeBytes(byte[] OriginalData) => 
            OriginalData;
    }
}
