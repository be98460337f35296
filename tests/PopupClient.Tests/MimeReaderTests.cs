using System;
using System.IO;
using System.Text;
using DRADETEC.Reader;
using Xunit;

namespace PopupClient.Tests
{
    public class MimeReaderTests
    {
        private static MailReader Read(string mail)
        {
            return new MailReader(new MemoryStream(Encoding.ASCII.GetBytes(mail.Replace("\n", "\r\n"))));
        }

        private static string Jis(string text)
        {
            return Encoding.ASCII.GetString(Encoding.GetEncoding("iso-2022-jp").GetBytes(text));
        }

        [Fact]
        public void NestedMultipartGivesTheFirstTextAndEveryFile()
        {
            MailReader mail = Read(@"Subject: =?iso-2022-jp?B?" + Convert.ToBase64String(Encoding.GetEncoding("iso-2022-jp").GetBytes("月次")) + @"?= =?utf-8?Q?=E5=A0=B1=E5=91=8A?=
Content-Type: multipart/mixed; boundary=""outer""

preamble
--outer
Content-Type: multipart/alternative;
	boundary=""inner""

--inner
Content-Type: text/plain; charset=utf-8
Content-Transfer-Encoding: quoted-printable

=E6=9C=AC=E6=96=87 A=3D1
--inner
Content-Type: text/html

<p>html</p>
--inner--
--outer
Content-Type: application/octet-stream; name=""=?iso-2022-jp?B?" + Convert.ToBase64String(Encoding.GetEncoding("iso-2022-jp").GetBytes("表.csv")) + @"?=""
Content-Transfer-Encoding: base64

" + Convert.ToBase64String(Encoding.ASCII.GetBytes("a,b\r\n1,2")) + @"
--outer
Content-Type: application/pdf
Content-Disposition: attachment;
 filename*0*=utf-8''%E5%A0%B1;
 filename*1*=%E5%91%8A.pdf
Content-Transfer-Encoding: base64

JVBERg==
--outer--
");
            Assert.Equal("月次報告", mail.HeaderCollection["subject"]);
            Assert.Equal("本文 A=1", mail.MainText);
            Assert.Equal(2, mail.FileCount);
            Assert.Equal("表.csv", mail.FileCollection[0].FileName);
            string dir = TestSupport.NewSettingDir() + "saved";
            Directory.CreateDirectory(dir);
            mail.FileCollection[0].FileSave(dir);
            Assert.Equal("a,b\r\n1,2", System.IO.File.ReadAllText(Path.Combine(dir, "表.csv")));
            Assert.Equal("報告.pdf", mail.FileCollection[1].FileName);
            Assert.Equal("%PDF", Encoding.ASCII.GetString(mail.FileCollection[1].GetData(0, 4)));
        }

        [Fact]
        public void RawEightBitTextCutWordsAndUnknownCharsetsKeepTheirHeaders()
        {
            MailReader mail = new MailReader(new MemoryStream(Encoding.UTF8.GetBytes(@"From: 監視 太郎 <bob@example.test>
Subject: =?utf-8?B
Content-Type: multipart/mixed; boundary=""b""

--b
Content-Type: text/plain

text
--b
Content-Type: application/octet-stream
Content-Disposition: attachment; filename*=x-unknown''report%2Etxt
Content-Transfer-Encoding: base64

ZGF0YQ==
--b--
".Replace("\n", "\r\n"))));
            Assert.Equal("監視 太郎 <bob@example.test>", mail.HeaderCollection["from"]);
            Assert.Equal("=?utf-8?B", mail.HeaderCollection["subject"]);
            Assert.Equal("report.txt", mail.FileCollection[0].FileName);
        }

        [Fact]
        public void MailWithoutContentTypeIsIso2022JpTextDatedByItsFirstReceived()
        {
            MailReader mail = Read(@"Received: from a.example.test
	by b.example.test; Mon, 7 Dec 2026 10:20:30 +0900
Received: from c.example.test by a.example.test; Sun, 6 Dec 2026 09:00:00 +0900
Subject: plain

" + Jis("日本語の本文") + "\n");
            Assert.Equal(DRADETEC.Reader.Header.ContentType.MIMETypes.Text, mail.ContentType.Types);
            Assert.Equal("日本語の本文", mail.MainText.TrimEnd());
            Assert.Equal(0, mail.FileCount);
            DRADETEC.Reader.Header.DateTime date = new DRADETEC.Reader.Header.DateTime(mail);
            Assert.False(date.Error);
            Assert.Equal(new DateTimeOffset(2026, 12, 7, 10, 20, 30, TimeSpan.FromHours(9)).LocalDateTime, date.Value);
        }
    }
}
