using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DRADETEC.Writer;
using Xunit;

namespace PopupClient.Tests
{
    public class MimeWriterTests
    {
        private static string Text(Stream s)
        {
            return new StreamReader(s, Encoding.ASCII).ReadToEnd();
        }

        [Fact]
        public void AttachmentNamesAreEncodedWordsOrRfc2231AndTheBodyBase64Lines()
        {
            byte[] data = new byte[200];
            for (int i = 0; i < data.Length; i++) data[i] = (byte)i;
            FilePart part = new FilePart(data, "報告書.txt");
            MailWriter mail = new MailWriter();
            mail.MainPart = new MultiPart(new TextPart("本文"), part);
            string text = Text(mail.GetData()).Replace("\r\n", "\n");

            Match name = Regex.Match(text, "filename=\"(.*?)\"");
            Assert.Equal("報告書.txt", MailTests.DecodeWords(name.Groups[1].Value));
            Assert.Contains("Content-Transfer-Encoding: base64", text);
            string[] lines = Text(part.GetBodyStream()).Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            Assert.All(lines, l => Assert.True(l.Trim().Length <= 76));
            Assert.Equal(data, System.Convert.FromBase64String(string.Concat(lines).Trim()));

            part.RFC2231Enable = true;
            Match rfc2231 = Regex.Match(Text(new MultiPart(part).GetBodyStream()), "filename\\*=iso-2022-jp''(\\S+)");
            byte[] raw = Regex.Matches(rfc2231.Groups[1].Value, "%([0-9A-F]{2})|([^%])").Cast<Match>()
                .Select(m => m.Groups[1].Success ? System.Convert.ToByte(m.Groups[1].Value, 16) : (byte)m.Groups[2].Value[0]).ToArray();
            Assert.Equal("報告書.txt", Encoding.GetEncoding("iso-2022-jp").GetString(raw));
        }

        [Fact]
        public void FromAndToHeadersTakeTheAddressesUnlessSet()
        {
            MailWriter mail = new MailWriter();
            mail.FromAddress = "alice@example.test";
            mail.ToAddressList.Add("bob@example.test");
            mail.ToAddressList.Add("carol@example.test");
            string text = Text(mail.GetData()).Replace("\r\n", "\n");
            Assert.Contains("From: alice@example.test\n", text);
            Assert.Contains("To: bob@example.test, carol@example.test\n", text);

            mail.Headers.Add("From", "Alice <alice@example.test>");
            Assert.Contains("From: Alice <alice@example.test>", Text(mail.GetData()));
        }

        [Fact]
        public void QuotedPrintableBodyKeepsLineBreaksAndEscapesTheRest()
        {
            TextPart part = new TextPart("監視\r\nA=1", Charsets.UTF8, ContentTransferEncodings.QuotedPrintable);
            string body = Text(part.GetBodyStream());
            Assert.Equal("=E7=9B=A3=E8=A6=96\r\nA=3D1", body);
            Assert.Contains("Content-Transfer-Encoding: quoted-printable", Text(new MultiPart(part).GetBodyStream()));
        }

        [Fact]
        public void DataIsDotStuffedWithCrLfLineEnds()
        {
            byte[] sent = DRADETEC.Smtp.Command.DataCommand.Stuff(new MemoryStream(Encoding.ASCII.GetBytes(".\nabc\r\n..x\nend")));
            Assert.Equal("..\r\nabc\r\n...x\r\nend\r\n", Encoding.ASCII.GetString(sent));
        }
    }
}
