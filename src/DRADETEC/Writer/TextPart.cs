/*
 * Builds a text/plain MIME part from a string, a charset and a transfer encoding. The Charset and
 * ContentTransferEncoding setters keep the part's Content-Type and Content-Transfer-Encoding
 * headers in step with the current choices. GetBodyStream encodes the text first with the
 * charset's encoding and then with the chosen transfer encoding. In Auto mode the transfer
 * encoding follows the charset: Base64 for Shift_JIS and UTF-8, and 7bit for JIS.
 */
namespace DRADETEC.Writer
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using DRADETEC.Transfer;
    using DRADETEC.Writer.Header;

    public class TextPart : IPart
    {
        private Charsets charset;
        private ContentTransferEncodings encoding;
        private string mainText;
        private IContentTransferEncoding transferEncoding;
        private HeaderCollection headers;

        /// <summary>
        /// The defaults are JIS with Auto, which yields a 7bit part.
        /// </summary>
        public TextPart() : this(string.Empty, Charsets.JIS, ContentTransferEncodings.Auto)
        {
        }

        public TextPart(string Text) : this(Text, Charsets.JIS, ContentTransferEncodings.Auto)
        {
        }

        public TextPart(string Text, Charsets Charset) : this(Text, Charset, ContentTransferEncodings.Auto)
        {
        }

        public TextPart(string Text, Charsets Charset, ContentTransferEncodings ContentTransferEncoding)
        {
            this.mainText = Text;
            // The header collection must exist before either setter runs, because both setters
            // write into it. Charset is set first because Auto in the ContentTransferEncoding
            // setter reads the charset field.
            this.headers = new HeaderCollection();
            this.Charset = Charset;
            // Setting this always replaces transferEncoding, so the Auto choice made by the Charset setter is
            // overwritten here.
            this.ContentTransferEncoding = ContentTransferEncoding;
        }

        public Stream GetBodyStream()
        {
            // The caller receives a new MemoryStream rewound to 0 on every call.
            Stream s = new MemoryStream();
            Encoding encoding1;
            switch (this.charset)
            {
                case Charsets.ShiftJIS:
                    encoding1 = Encoding.GetEncoding("sjis");
                    break;

                case Charsets.JIS:
                    encoding1 = Encoding.GetEncoding("iso-2022-jp");
                    break;

                case Charsets.UTF8:
                    encoding1 = Encoding.GetEncoding("utf-8");
                    break;

                default:
                    // Any other charset value falls back to iso-2022-jp, which matches the default
                    // Content-Type the Charset setter writes.
                    encoding1 = Encoding.GetEncoding("iso-2022-jp");
                    break;
            }
            BinaryWriter writer = new BinaryWriter(s);
            // For example, with UTF8 and Auto, "あ" becomes three UTF-8 bytes, and those bytes are
            // handed to Base64Encoding.EncodeBytes.
            writer.Write(this.transferEncoding.EncodeBytes(encoding1.GetBytes(this.mainText)));
            writer.Flush();
            s.Position = 0L;
            return s;
        }

        /// <summary>
        /// Maps a charset to the transfer encoding used in Auto mode. Shift_JIS and UTF-8 output
        /// can contain bytes above 0x7F, so they get Base64. iso-2022-jp output is 7-bit, so JIS
        /// and any other value get 7bit.
        /// </summary>
        private IContentTransferEncoding GetPartTransfer(Charsets BCharset)
        {
            switch (BCharset)
            {
                case Charsets.ShiftJIS:
                case Charsets.UTF8:
                    return new Base64Encoding();

                case Charsets.JIS:
                    return new Bit7Encoder();
            }
            return new Bit7Encoder();
        }

        public ContentTransferEncodings ContentTransferEncoding
        {
            get => 
                this.encoding;
            set
            {
                this.encoding = value;
                // A value outside these five cases is still stored, but it leaves the previous
                // encoder and its header name in place.
                switch (this.encoding)
                {
                    case ContentTransferEncodings.Auto:
                        this.transferEncoding = this.GetPartTransfer(this.charset);
                        break;

                    case ContentTransferEncodings.Bit7:
                        this.transferEncoding = new Bit7Encoder();
                        break;

                    case ContentTransferEncodings.Bit8:
                        this.transferEncoding = new Bit8Encoder();
                        break;

                    case ContentTransferEncodings.BASE64:
                        this.transferEncoding = new Base64Encoding();
                        break;

                    case ContentTransferEncodings.QuotedPrintable:
                        this.transferEncoding = new QuotedPrintableEncoding();
                        break;
                }
                // This runs on every set; HeaderCollection.Add replaces the header of the same
                // name, so the part keeps one Content-Transfer-Encoding header.
                this.headers.Add("Content-Transfer-Encoding", this.transferEncoding.EncodingName);
            }
        }

        public HeaderCollection Headers =>
            this.headers;

        /// <summary>
        /// The text is read only when GetBodyStream runs, so changing it needs no header update.
        /// </summary>
        public string MainText
        {
            get => 
                this.mainText;
            set
            {
                this.mainText = value;
            }
        }

        public Charsets Charset
        {
            get => 
                this.charset;
            set
            {
                this.charset = value;
                // Every set writes a new Content-Type with the matching charset parameter.
                switch (this.charset)
                {
                    case Charsets.ShiftJIS:
                        this.headers.Add("Content-Type", "text/plain;" + MimeConstants.ContinuationSeparator + "charset=Shift_JIS");
                        break;

                    case Charsets.JIS:
                        this.headers.Add("Content-Type", "text/plain;" + MimeConstants.ContinuationSeparator + "charset=iso-2022-jp");
                        break;

                    case Charsets.UTF8:
                        this.headers.Add("Content-Type", "text/plain;" + MimeConstants.ContinuationSeparator + "charset=utf-8");
                        break;

                    default:
                        this.headers.Add("Content-Type", "text/plain;" + MimeConstants.ContinuationSeparator + "charset=iso-2022-jp");
                        break;
                }
                // Only Auto re-derives the transfer encoding; an explicit choice such as BASE64
                // stays in place after the charset changes.
                if (this.encoding == ContentTransferEncodings.Auto)
                {
                    this.transferEncoding = this.GetPartTransfer(this.charset);
                    this.headers.Add("Content-Transfer-Encoding", this.transferEncoding.EncodingName);
                }
            }
        }
    }
}
