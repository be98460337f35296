/*
 * Builds a MIME attachment part from a file on disk or from a byte array in memory. Each
 * constructor picks a Base64 encoder and a data source, then builds the Content-Type,
 * Content-Transfer-Encoding and Content-Disposition headers. IOFile reads the file when its data
 * is needed, while BinaryData holds the array. Setting MIMEType, RFC2231Enable or FileName builds
 * these headers again. GetBodyStream encodes the data and returns it as a rewound memory stream,
 * written in MailWriter's charset.
 */
namespace DRADETEC.Writer {
    using System;
    using System.IO;
    using System.Text;
    using DRADETEC.Transfer;
    using DRADETEC.Writer.Header;

    public partial class FilePart : IPart
    {
        private IContentTransferEncoding encoding;
        private string mimeType;
        private FileDataBase fileData;
        private bool rfc2231Enable;
        private HeaderCollection headers;

        public FilePart(string Filename) : this(Filename, "application/octet-stream")
        {
        }

        public FilePart(string Filename, string MIMEType)
        {
            this.encoding = new Base64Encoding();
            this.rfc2231Enable = false;
            this.mimeType = MIMEType;
            // Only the file's location is kept here. Its contents are read again on each
            // GetBodyStream call, so changes made to the file before sending appear in the body.
            this.fileData = new IOFile(Filename);
            this.headers = new HeaderCollection();
            this.UpdateHeaders();
        }

        public FilePart(byte[] Data, string TempFilename) : this(Data, TempFilename, "application/octet-stream")
        {
        }

        public FilePart(byte[] Data, string TempFilename, string MIMEType)
        {
            this.encoding = new Base64Encoding();
            this.rfc2231Enable = false;
            this.mimeType = MIMEType;
            // The array reference is stored as given, so later changes to the caller's array show
            // up in the body.
            this.fileData = new BinaryData(Data, TempFilename);
            this.headers = new HeaderCollection();
            this.UpdateHeaders();
        }

        public Stream GetBodyStream()
        {
            MemoryStream stream = new MemoryStream();
            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the MemoryStream being returned.
            StreamWriter writer = new StreamWriter(stream, Encoding.GetEncoding(MailWriter.CharsetName));
            // All of the data is encoded in one call. WriteLine then adds a line break after the
            // encoded text.
            string str = this.encoding.EncodeText(this.fileData.Data());
            writer.WriteLine(str);
            writer.Flush();
            // The stream is rewound so the caller reads the body from its first byte.
            stream.Position = 0L;
            return stream;
        }

        private void UpdateHeaders()
        {
            if (this.RFC2231Enable)
            {
                // In this branch Content-Type carries no name, and the filename parameter comes
                // from RfcFileNameParameter.
                this.headers.Add("Content-Type", this.mimeType + ";" + MimeConstants.ContinuationSeparator);
                this.headers.Add("Content-Transfer-Encoding", this.encoding.EncodingName);
                this.headers.Add("Content-Disposition", "attachment;" + MimeConstants.ContinuationSeparator + this.RfcFileNameParameter());
            }
            else
            {
                // The name is encoded once, and its pieces are joined with the continuation
                // separator. The same text is used for both the name and filename parameters.
                string str = string.Join(MimeConstants.ContinuationSeparator, HeaderString.HeaderEncode(this.fileData.FileName, 0x37));
                this.headers.Add("Content-Type", this.mimeType + ";" + MimeConstants.ContinuationSeparator + "name=\"" + str + "\"");
                this.headers.Add("Content-Transfer-Encoding", this.encoding.EncodingName);
                this.headers.Add("Content-Disposition", "attachment;" + MimeConstants.ContinuationSeparator + "filename=\"" + str + "\"");
            }
        }

        public HeaderCollection Headers
        {
            get
            {
                return this.headers;
            }
        }

        public string MIMEType
        {
            get
            {
                return this.mimeType;
            }
            set
            {
                this.mimeType = value;
                this.UpdateHeaders();
            }
        }

        /// <summary>
        /// Changing this switches between the two header layouts in UpdateHeaders.
        /// </summary>
        public bool RFC2231Enable
        {
            get
            {
                return this.rfc2231Enable;
            }
            set
            {
                this.rfc2231Enable = value;
                this.UpdateHeaders();
            }
        }

        public string FileName
        {
            get
            {
                return this.fileData.FileName;
            }
            set
            {
                // Only the name shown in the headers changes. IOFile still reads from its original
                // path, and BinaryData keeps the same bytes.
                this.fileData.FileName = value;
                this.UpdateHeaders();
            }
        }

        private abstract class FileDataBase
        {
            /// <summary>
            /// This is the name used in headers. It is kept separate from where the bytes come
            /// from.
            /// </summary>
            public string FileName;

            protected FileDataBase()
            {
            }

            public abstract byte[] Data();
        }

        private class BinaryData : FileDataBase
        {
            private byte[] data;

            public BinaryData(byte[] Data, string TempFilename)
            {
                this.FileName = TempFilename;
                this.data = Data;
            }

            public override byte[] Data()
            {
                return this.data;
            }
        }

        private class IOFile : FileDataBase
        {
            private FileInfo file;

            public IOFile(string FileName)
            {
                this.file = new FileInfo(FileName);
                // Only the last part of the path is used, without any directory.
                this.FileName = this.file.Name;
            }

            public override byte[] Data()
            {
                byte[] buffer;
                using (FileStream stream = new FileStream(this.file.FullName, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        // The whole file is read in one call. The using blocks close the stream
                        // even if reading throws.
                        buffer = reader.ReadBytes((int) stream.Length);
                    }
                }
                return buffer;
            }
        }
    }
}
