/*
 * Rebuilds the value of one header parameter that may arrive split into numbered pieces. AddPart
 * keeps the pieces sorted by number whatever order they arrive in. If the first piece is marked
 * encoded, Decode uses extended decoding of charset'language'data text with percent escapes.
 * Otherwise Decode decodes each piece as an ordinary header string and concatenates the results.
 */
namespace DRADETEC.Reader.Header {
    using System.Collections;
    using System.Text;
    using DRADETEC.Transfer;
    using System;
    using System.Text.RegularExpressions;
    using System.IO;

    internal class HeaderField
    {
        public readonly string FieldName;
        private ArrayList parts;

        public HeaderField(string name)
        {
            // The name is stored in lower case, so any comparison with FieldName has to use lower
            // case.
            this.FieldName = name.ToLower();
            this.parts = new ArrayList();
        }

        public void AddPart(ContentParameter part)
        {
            for (int i = 0; i < this.parts.Count; i++)
            {
                // Each piece is inserted before the first stored piece with a larger number, and
                // equal numbers keep their arrival order. Example: pieces 2, 0, 1 give [2], then
                // [0,2], then [0,1,2].
                if (part.number < ((ContentParameter) this.parts[i]).number)
                {
                    this.parts.Insert(i, part);
                    return;
                }
            }
            this.parts.Add(part);
        }

        public string Decode()
        {
            string character = string.Empty;
            // This charset is used when no piece names one of its own.
            string charset = "iso-2022-jp";
            string language = "jp";
            if (this.parts.Count == 0)
            {
                return string.Empty;
            }
            // Only the first piece's flag is checked; it chooses the decoding for all pieces.
            if (((ContentParameter) this.parts[0]).encoded)
            {
                string[] textsIso2022jp = new string[this.parts.Count];
                for (int i = 0; i < textsIso2022jp.Length; i++)
                {
                    textsIso2022jp[i] = ((ContentParameter) this.parts[i]).value;
                }
                character = DecodeExtended(textsIso2022jp, ref charset, ref language);
            }
            else
            {
                foreach (ContentParameter part in this.parts)
                {
                    character = character + HeaderString.HeaderDecode(part.value);
                }
            }
            return character;
        }

        private static string DecodeExtended(string[] texts, ref string charset, ref string language)
        {
            // There are three accepted shapes: DATA alone, CODE'DATA, or CODE'LANG'DATA. Text with
            // more apostrophes does not match.
            string pattern = "^(((?<DATA>[^']*))|((?<CODE>[^']*)'(?<DATA>[^']*))|((?<CODE>[^']*)'(?<LANG>[^']*)'(?<DATA>[^']*)))$";
            Regex regex = new Regex(pattern);
            string name = charset;
            MemoryStream stream = new MemoryStream();
            foreach (string text in texts)
            {
                Match match = regex.Match(text);
                if (!match.Success)
                {
                    // A piece that does not match returns its raw text as the whole result, and
                    // the pieces already read are discarded.
                    return text;
                }
                byte[] bytes = Encoding.ASCII.GetBytes(match.Groups["DATA"].Value);
                IContentTransferEncoding decoder = new QuotedPrintableEncoding('%');
                // Each piece's DATA is decoded with '%' as the escape character.
                byte[] buffer = decoder.Decode(bytes);
                // Bytes from all pieces are joined before charset decoding, so a multibyte
                // character split across two pieces is still decoded correctly.
                stream.Write(buffer, 0, buffer.Length);
                if (match.Groups["CODE"].Value.Length != 0)
                {
                    // When several pieces name a charset, the last one wins.
                    name = match.Groups["CODE"].Value;
                    charset = name;
                }
            }
            // An unknown charset name falls back to ASCII (CharsetDecoder.DecodeBytes).
            string character = DRADETEC.Reader.CharsetDecoder.DecodeBytes(name, stream.ToArray());
            return character;
        }
    }
}
