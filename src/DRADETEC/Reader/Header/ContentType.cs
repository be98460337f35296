/*
 * Parses the Content-Type, Content-Transfer-Encoding and Content-Disposition headers of a
 * MailReader into the MIME type, the subtype and the parameters. Each header is matched with a
 * regex, and its parameter list is cut into name=value pairs by parameterPattern. The pairs are
 * collected in a ContentParameters, so split parameters such as name*0 and name*1 come back as one
 * decoded value. A missing or unmatched header leaves the field defaults in place.
 */
using System;
using System.Text.RegularExpressions;

namespace DRADETEC.Reader.Header {
    /// <summary>
    /// Content-Typeに関する情報を格納しています。
    /// </summary>
    public class ContentType {
        public enum MIMETypes {
            Text,
            Application,
            Image,
            Audio,
            Video,
            Model,
            Message,
            Multipart,
            Unsupporting,
        }

        /// <summary>
        /// Example: "text/plain; charset=utf-8" gives Type "text", SubType "plain" and Data "
        /// charset=utf-8"; without a semicolon Data is empty.
        /// </summary>
        private const string ContentTypeExpression = @"(?<Type>[^/]+)/(?<SubType>[^;]+)(;(?<Data>.*))?";
        /// <summary>
        /// Needs a semicolon: "attachment; filename=a.txt" gives ATTACHMENT "attachment" and
        /// PRAMETER "filename=a.txt", while a bare "inline" does not match.
        /// </summary>
        private const string DispositionExpression = @" *(?<ATTACHMENT>[^;]*) *; *(?<PRAMETER>.*) *";
        /// <summary>
        /// Each match is one parameter ending in a semicolon. It has a name up to '*' or '=', an
        /// optional *N section number and an optional '*' for an extended value. After '=' comes
        /// either an unquoted value up to '"' or ';', or a quoted string that may contain
        /// backslash-escaped quotes. Example: "filename*1*=abc;" gives Name "filename", NUMBER "1",
        /// LUNG "*" and SubData "abc".
        /// </summary>
        private const string ParameterExpression = " *(?<Name>[^*=]+)(\\*(?<NUMBER>[\\d]+))?(?<LUNG>\\*)?=(((?<SubData>[^\";]*))|([\t ]*\"(?<SubData>([^\"]|([^\\\\](\\\\\\\\)*\\\\\"))*)\"));";

        /// <summary>
        /// Stays at the enum default, Text, when there is no Content-Type header or the header does
        /// not match.
        /// </summary>
        private ContentType.MIMETypes mimeType; //Typeの種類
        private string subType = "";

        private static Regex contentTypePattern = new Regex(ContentTypeExpression, RegexOptions.Compiled);
        private static Regex dispositionPattern = new Regex(DispositionExpression, RegexOptions.Compiled);

        /// <summary>
        /// パラメータ[Name]抽出用正規表現
        /// </summary>
        /// <remarks>
        /// グループは以下の内容。
        ///   [Name], [NUMBER], [LUNG], [SubData]
        /// </remarks>
        private static Regex parameterPattern = new Regex(ParameterExpression, RegexOptions.Compiled);

        /// <summary>
        /// Defaults apply when a parameter is absent: charset comes from MimeConstants and encoding
        /// is "7bit", while boundary, name and fileName stay null.
        /// </summary>
        private string charset = MimeConstants.DefaultEncodingName; //文字コード
        private string boundary; //bounadaly部分
        private string name; //名前

        private int partialNumber;
        private int partialTotal; //数
        private string partialId;
        private string encoding = "7bit"; //符号化
        private string disposition;	//アタッチメントの情報
        private string fileName; //添付ファイルの名前

        /// <summary>
        /// メールの大分類
        /// </summary>
        public MIMETypes Types {
            get { return this.mimeType; }
        }

        /// <summary>
        /// 種類の詳細
        /// </summary>
        public string SubType {
            get { return this.subType; }
        }

        /// <summary>
        /// Charsetの値
        /// </summary>
        public string Charset {
            get { return this.charset; }
        }

        /// <summary>
        /// Boundaryの値
        /// </summary>
        public string Boundary {
            get { return this.boundary; }
        }

        /// <summary>
        /// Nameの値(Partの場合はEncordではないので注意)
        /// </summary>
        public string Name {
            get { return this.name; }
        }

        /// <summary>
        /// データエンコーディング
        /// </summary>
        public string Encoding {
            get { return this.encoding; }
        }

        internal string Disposition {
            get { return this.disposition; }
        }

        /// <summary>
        /// 添付ファイル名
        /// </summary>
        public string FileName {
            // Falls back from the disposition filename to the Content-Type name and then to the
            // fixed text 添付ファイル, so it never returns null.
            get { return (this.fileName == null) ? (this.name == null ? "添付ファイル" : this.name) : this.fileName; }
        }

        /// <summary>
        /// 部分ファイルの番号
        /// </summary>
        public int PartialNumber {
            get { return this.partialNumber; }
        }

        /// <summary>
        /// 部分ファイルの数
        /// </summary>
        public int PartialTotal {
            get { return this.partialTotal; }
        }

        /// <summary>
        /// 部分ファイルのID
        /// </summary>
        public string PartialID {
            get { return this.partialId; }
        }

        /// <summary>
        /// The three parsers read separate headers and set separate fields, so their order does not
        /// change the result.
        /// </summary>
        internal ContentType(MailReader reader) {
            this.ParseContentType(reader);
            this.ParseTransferEncoding(reader);
            this.ParseDisposition(reader);
        }

        private void ParseContentType(MailReader reader) {
            HeaderString header = reader.HeaderCollection.HeaderItem("Content-Type");
            if (header == null) {
                return;
            }


            Match match = contentTypePattern.Match(header.SourceData);

            if (!match.Success) {
                return;
            }

            // Type names are compared in lower case; anything outside the eight listed types
            // becomes Unsupporting, but SubType is still stored.
            switch (match.Groups["Type"].Value.ToLower()) {
                case "text":
                    this.mimeType = MIMETypes.Text;
                    break;
                case "application":
                    this.mimeType = MIMETypes.Application;
                    break;
                case "image":
                    this.mimeType = MIMETypes.Image;
                    break;
                case "audio":
                    this.mimeType = MIMETypes.Audio;
                    break;
                case "video":
                    this.mimeType = MIMETypes.Video;
                    break;
                case "model":
                    this.mimeType = MIMETypes.Model;
                    break;
                case "message":
                    this.mimeType = MIMETypes.Message;
                    break;
                case "multipart":
                    this.mimeType = MIMETypes.Multipart;
                    break;
                default:
                    this.mimeType = MIMETypes.Unsupporting;
                    break;
            }

            this.subType = match.Groups["SubType"].Value;
            String data = match.Groups["Data"].Value;
            // Tabs become spaces and a semicolon is appended because parameterPattern only matches
            // a pair that ends in ';'; for example, " charset=utf-8" becomes " charset=utf-8;".
            match = parameterPattern.Match(data.Replace('\t', ' ') + ";");

            ContentParameters parameters = new ContentParameters(); //Name に対しSubData
            while (match.Success) {
                int number;
                // A parameter without *N is stored as section 0.
                if (match.Groups["NUMBER"].Value.Length == 0) {
                    number = 0;
                } else {
                    number = Int32.Parse(match.Groups["NUMBER"].Value);
                }

                // A '*' just before '=' marks an extended value, which is passed on as the encoded
                // flag for decoding.
                bool encoded = match.Groups["LUNG"].Value.Equals("*");
                ContentParameter parameter = new ContentParameter(number, encoded, match.Groups["SubData"].Value);

                // The name is not trimmed here, unlike in ParseDisposition.
                parameters.AddPart(match.Groups["Name"].Value, parameter);
                match = match.NextMatch();
            }

            // GetValue returns the current field value when the parameter is missing, so charset
            // keeps its default.
            this.charset = parameters.GetValue("charset", this.charset);
            this.boundary = parameters.GetValue("boundary", this.boundary);
            this.name = parameters.GetValue("name", this.name);

            // Only for partial messages: number and total default to "0", and a non-numeric value
            // makes Int32.Parse throw out of the constructor.
            if (this.subType.ToLower().Equals("partial")) {
                this.partialNumber = Int32.Parse(parameters.GetValue("number", "0"));
                this.partialTotal = Int32.Parse(parameters.GetValue("total", "0"));
                this.partialId = parameters.GetValue("id", this.partialId);
            }
        }

        private void ParseTransferEncoding(MailReader reader) {
            string value = reader.HeaderCollection["Content-Transfer-Encoding"];
            if (value == null) {
                return;
            }
            
            // Stored exactly as the header value, with no case change; "7bit" stays when the
            // header is absent.
            this.encoding = value;
        }

        private void ParseDisposition(MailReader reader) {
            HeaderString header = reader.HeaderCollection.HeaderItem("Content-Disposition");
            if (header == null) {
                return;
            }

            Match match = dispositionPattern.Match(header.SourceData);

            if (!match.Success) {
                return;
            }

            // The disposition type is kept as matched, including any spaces before the semicolon.
            this.disposition = match.Groups["ATTACHMENT"].Value;

            // Unlike the Content-Type path, tabs are not replaced here; the appended ';' closes
            // the last pair.
            match = parameterPattern.Match(match.Groups["PRAMETER"].Value + ";");

            ContentParameters parameters = new ContentParameters(); //Name に対しSubData
            while (match.Success) {
                int number;
                if (match.Groups["NUMBER"].Value.Length == 0) {
                    number = 0;
                } else {
                    number = Int32.Parse(match.Groups["NUMBER"].Value);
                }

                bool encoded = match.Groups["LUNG"].Value.Equals("*");
                ContentParameter parameter = new ContentParameter(number, encoded, match.Groups["SubData"].Value);

                parameters.AddPart(match.Groups["Name"].Value.Trim(), parameter);
                match = match.NextMatch();
            }

            // Only filename is read from Content-Disposition; the other parameters are parsed and
            // then dropped.
            this.fileName = parameters.GetValue("filename", this.fileName);
        }
    }
}
