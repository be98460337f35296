namespace DRADETEC.Writer {
    using System.Text;

    public partial class FilePart
    {
        /// <summary>
        /// RFC2231 形式のファイル名パラメータを返します。
        /// 例: filename*=iso-2022-jp''%1B%24B...
        /// </summary>
        private string RfcFileNameParameter()
        {
            StringBuilder sb = new StringBuilder("filename*=" + MailWriter.CharsetName + "''");
            foreach (byte b in Encoding.GetEncoding(MailWriter.CharsetName).GetBytes(this.fileData.FileName))
            {
                // attribute-char (RFC2231) はそのまま、それ以外は %XX にします
                if ((b >= '0' && b <= '9') || (b >= 'A' && b <= 'Z') || (b >= 'a' && b <= 'z') || "!#$&+-.^_`|~".IndexOf((char)b) >= 0)
                {
                    sb.Append((char)b);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
