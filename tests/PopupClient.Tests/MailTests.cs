using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DRADETEC.Net;
using DRADETEC.Writer;
using Ionic.Zip;
using ポップアップクライアント;
using Xunit;

namespace PopupClient.Tests
{
    /// <summary>Mail through the local Postfix into Dovecot's mailboxes (tests/run starts them).</summary>
    public class MailTests
    {
        internal static string MailDir = Environment.GetEnvironmentVariable("POPUP_MAIL_DIR") ?? "/tmp/popupclient-mail";

        internal static string NewDir(string user)
        {
            return Path.Combine(MailDir, "home", user, "Maildir", "new");
        }

        /// <summary>Empties the user's new mail, so the next mail there is the one sent.</summary>
        internal static void ClearBox(string user)
        {
            if (Directory.Exists(NewDir(user)))
            {
                foreach (string f in Directory.GetFiles(NewDir(user))) File.Delete(f);
            }
        }

        internal static string WaitMail(string user)
        {
            for (int i = 0; i < 100; i++)
            {
                string[] files = Directory.Exists(NewDir(user)) ? Directory.GetFiles(NewDir(user)) : new string[0];
                if (files.Length > 0) return File.ReadAllText(files[0], Encoding.ASCII).Replace("\r\n", "\n");
                Thread.Sleep(100);
            }
            throw new Exception("no mail arrived for " + user);
        }

        internal static string DecodeWords(string header)
        {
            return Regex.Replace(Regex.Replace(header, @"\?=\s+=\?", "?==?"), @"=\?([^?]+)\?B\?([^?]*)\?=", m => Encoding.GetEncoding(m.Groups[1].Value).GetString(Convert.FromBase64String(m.Groups[2].Value)));
        }

        internal static string Header(string mail, string name)
        {
            Match m = Regex.Match(mail, "^" + name + @":(.*(\r?\n[ \t].*)*)", RegexOptions.Multiline);
            return DecodeWords(m.Groups[1].Value.Trim());
        }

        internal static void SetMail(int auth, string password = "secret")
        {
            TestSupport.NewSettingDir();
            Directory.CreateDirectory(CommonHelpers.WorkDir());
            basSet.wAPP_SET.cSystemName = "テスト";
            basSet.MAIL_SET = new basSet.MAIL_SET_DEF { wSmtp = "127.0.0.1", wPort = 25, wAuth = auth, wUser = "alice@example.test", wPassword = password, wName = "監視 担当", wMailAdr = "alice@example.test", wZipPassword = "" };
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void TestMailReachesTheMailboxWithEachLogon(int auth)
        {
            SetMail(auth);
            ClearBox("bob@example.test");

            string result = basMail.MailSend("bob@example.test", "【テスト】 監視情報メールテスト", "監視メールのテストです。", false);

            Assert.Equal("", result);
            string mail = WaitMail("bob@example.test");
            Assert.Equal("【テスト】 監視情報メールテスト", Header(mail, "Subject"));
            Assert.Contains("監視 担当", Header(mail, "From"));
            Assert.Contains("<alice@example.test>", Header(mail, "From"));
            string body = mail.Substring(mail.IndexOf("\n\n", StringComparison.Ordinal) + 2);
            Assert.Equal("監視メールのテストです。", Encoding.GetEncoding("iso-2022-jp").GetString(Encoding.ASCII.GetBytes(body)).Trim());
        }

        /// <summary>The base64 body of the part whose headers name the file.</summary>
        internal static byte[] Attachment(string mail, string fileName)
        {
            Match m = Regex.Match(mail, "filename=\"" + Regex.Escape(fileName) + "\"\n\n([A-Za-z0-9+/=\n]+)");
            Assert.True(m.Success, "no attachment " + fileName);
            return Convert.FromBase64String(m.Groups[1].Value.Replace("\n", ""));
        }

        [Theory]
        [InlineData(1, 2)]
        [InlineData(0, 11)]
        public void AttachmentsAreZippedWhenAskedOrMoreThanTen(int compress, int count)
        {
            SetMail(3);
            basSet.MAIL_SET.wZipPassword = "zip-pass";
            string dir = Path.Combine(TestSupport.NewSettingDir(), "logs");
            Directory.CreateDirectory(dir);
            Directory.CreateDirectory(CommonHelpers.WorkDir());
            for (int i = 0; i < count; i++) File.WriteAllText(Path.Combine(dir, "ログ" + i + ".log"), "line " + i);
            File.WriteAllText(Path.Combine(dir, "other.txt"), "not attached");
            ClearBox("bob@example.test");

            string result = basMail.MailSend(new List<string> { "bob@example.test" }, "添付", "本文", Path.Combine(dir, "*.log"), compress, false);

            Assert.Equal("", result);
            using (ZipFile zip = ZipFile.Read(new MemoryStream(Attachment(WaitMail("bob@example.test"), "attach.zip")), new ReadOptions { Encoding = Encoding.GetEncoding(932) }))
            {
                Assert.Equal(count, zip.Count);
                ZipEntry entry = zip["ログ1.log"];
                Assert.False(entry.UsesEncryption);
                MemoryStream content = new MemoryStream();
                entry.Extract(content);
                Assert.Equal("line 1", Encoding.ASCII.GetString(content.ToArray()));
            }
        }

        [Fact]
        public void AttachmentsAndScreenCaptureGoAsTheirOwnParts()
        {
            SetMail(0);
            basSet.wAPP_SET.cScrCap_Ext = 1;
            basSet.wAPP_SET.cScrCap_Quality = 50;
            string file = Path.Combine(basSet.SETTING_PATH, "a.log");
            File.WriteAllText(file, "log text");
            ClearBox("bob@example.test");

            string result = basMail.MailSend(new List<string> { "bob@example.test" }, "添付", "本文", file + "/" + file + ".missing", 0, true);

            Assert.Equal("", result);
            string mail = WaitMail("bob@example.test");
            Assert.Equal("log text", Encoding.ASCII.GetString(Attachment(mail, "a.log")));
            byte[] jpeg = Attachment(mail, "capture.jpg");
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());
        }

        [Fact]
        public void BadPasswordAndRefusedRecipientGiveTheServersAnswer()
        {
            SetMail(3, "wrong");
            string result = basMail.MailSend("bob@example.test", "件名", "本文", false);
            Assert.Contains("535", result);

            SetMail(2);
            result = basMail.MailSend("nobody@example.test", "件名", "本文", false);
            Assert.Contains("nobody@example.test", result);
            Assert.Contains("550", result);
        }

        [Fact]
        public async System.Threading.Tasks.Task SslToAServerThatNeverAnswersTimesOut()
        {
            System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                SmtpClient smtp = new SmtpClient("127.0.0.1", ((System.Net.IPEndPoint)silent.LocalEndpoint).Port);
                smtp.AuthenticationProtocol = AuthenticationProtocols.SSL;
                smtp.TimeOutInterval = 1;
                System.Threading.Tasks.Task<bool> connect = System.Threading.Tasks.Task.Run(() =>
                {
                    try { return smtp.Connect(); }
                    catch (IOException) { return false; }
                });
                Assert.Same(connect, await System.Threading.Tasks.Task.WhenAny(connect, System.Threading.Tasks.Task.Delay(10000)));
                Assert.False(await connect);
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void StartTlsEncryptsTheSession()
        {
            MailWriter mail = new MailWriter();
            mail.FromAddress = "alice@example.test";
            mail.ToAddressList.Add("bob@example.test");
            mail.Headers.Add("Subject", "TLS");
            mail.MainPart = new TextPart("暗号化\n.\n終わり");
            SmtpClient smtp = new SmtpClient("127.0.0.1", 25, new AuthCramMd5("alice@example.test", "secret"));
            smtp.AuthenticationProtocol = AuthenticationProtocols.TLS;
            Assert.False(smtp.Connect());
            smtp.CertificateValidation += (s, e) => e.Cancel = false;
            ClearBox("bob@example.test");

            Assert.True(smtp.Connect());
            Assert.True(smtp.IsEncrypted);
            smtp.SendMail(mail);
            smtp.Close();

            string received = WaitMail("bob@example.test");
            Assert.Contains("with ESMTPSA", received);
            string body = received.Substring(received.IndexOf("\n\n", StringComparison.Ordinal) + 2);
            Assert.Equal("暗号化\n.\n終わり", Encoding.GetEncoding("iso-2022-jp").GetString(Encoding.ASCII.GetBytes(body)).Trim());
        }
    }
}
