/*
 * Implements the 7bit transfer encoding. Bytes pass through unchanged in both directions, while
 * the string forms read the bytes as ASCII, so any byte above 0x7F becomes '?'.
 */
namespace DRADETEC.Transfer
{
    using System.Text;

    internal class Bit7Encoder : IContentTransferEncoding
    {
        string IContentTransferEncoding.EncodingName =>
            "7bit";

        byte[] IContentTransferEncoding.Decode(byte[] PartBodyData) => 
            PartBodyData;

        string IContentTransferEncoding.Encode(byte[] PartBodyData) => 
            Encoding.ASCII.GetString(PartBodyData);

        string IContentTransferEncoding.EncodeText(byte[] OriginalData) => 
            Encoding.ASCII.GetString(OriginalData);

        byte[] IContentTransferEncoding.EncodeBytes(byte[] OriginalData) => 
            OriginalData;
    }
}
