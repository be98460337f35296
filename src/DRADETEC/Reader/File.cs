/*
 * Holds one attachment's raw body bytes and its file name, taken from a parsed MIME part. A
 * decoder is chosen from the part's transfer encoding when the object is built. Decoding happens
 * lazily on first access to the decoded data, and the raw bytes are then released. FileSave,
 * GetData and FileSize all read that single decoded stream.
 */
namespace DRADETEC.Reader
{
    using System;
    using System.IO;
    using DRADETEC.Reader.Header;
    using DRADETEC.Transfer;

    public class File
    {
        private MemoryStream decodeFileData;
        private IContentTransferEncoding decoder;
        private byte[] originalFileData;
        private string OriginalName;

        internal File(Stream body, ContentType Header)
        {
            this.OriginalName = Header.FileName;
            // The encoding name is lowercased so that "BASE64" and "base64" choose the same
            // decoder. Any other name, such as 7bit, falls back to UnknownEncoding.
            string encoding = Header.Encoding.ToLower();
            switch (encoding)
            {
                case "base64":
                    this.decoder = new Base64Encoding();
                    break;

                case "quoted-printable":
                    this.decoder = new QuotedPrintableEncoding();
                    break;

                default:
                    this.decoder = new UnknownEncoding();
                    break;
            }
            BinaryReader reader = new BinaryReader(body);
            // This reads body.Length bytes from the current position, so the whole body is
            // captured only when the stream starts at 0. A stream whose Length is unsupported
            // throws here.
            this.originalFileData = reader.ReadBytes((int) body.Length);
        }

        public void FileSave(string Path)
        {
            this.FileSave(Path, this.OriginalName);
        }

        public void FileSave(string Path, string FileName)
        {
            // Adds a trailing directory separator so the directory and file name are joined
            // correctly; an empty Path throws here.
            if (Path.Substring(Path.Length - 1, 1) != System.IO.Path.DirectorySeparatorChar.ToString())
            {
                Path = Path + System.IO.Path.DirectorySeparatorChar;
            }
            FileStream stream = null;
            try
            {
                // Both paths are resolved in full before the target is checked against the
                // directory. For example, Path "C:\out\" with FileName "..\x.txt" resolves to
                // "C:\x.txt", which fails the check and throws.
                string baseDirectory = System.IO.Path.GetFullPath(Path);
                string target = System.IO.Path.GetFullPath(Path + FileName);
                if (!target.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("ファイル展開エラー");
                }
                stream = new FileStream(target, FileMode.Create);
                new BinaryWriter(stream).Write(this.FileDecodedData.ToArray());
            }
            catch (SystemException)
            {
                // IO and path errors are rethrown as a plain Exception with the same message as
                // the containment failure. That failure is not a SystemException, so it passes
                // through this handler unchanged.
                throw new Exception("ファイル展開エラー");
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }

        public byte[] GetData(int Start, int Length)
        {
            // This moves the position of the shared decoded stream. A Length that runs past the
            // end returns fewer bytes, a Start past the end returns an empty array, and a negative
            // Start throws.
            BinaryReader reader = new BinaryReader(this.FileDecodedData);
            reader.BaseStream.Position = Start;
            return reader.ReadBytes(Length);
        }

        public string FileName =>
            this.OriginalName;

        public int FileSize =>
            (int) this.FileDecodedData.Length;

        private MemoryStream FileDecodedData
        {
            get
            {
                // The first access decodes and caches the result. Nulling the raw bytes means the
                // data can be decoded only once per instance.
                if (this.decodeFileData == null)
                {
                    this.decodeFileData = new MemoryStream(this.decoder.Decode(this.originalFileData));
                    this.originalFileData = null;
                }
                return this.decodeFileData;
            }
        }
    }
}
