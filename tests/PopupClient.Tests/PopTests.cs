using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DRADETEC.Net;
using DRADETEC.Reader;
using DRADETEC.Writer;
using Xunit;

namespace PopupClient.Tests
{
    /// <summary>POP3 against the local Dovecot, and reading the fetched mails with MailReader.</summary>
    public class PopTests
    {
        /// <summary>Empties alice's mailbox (POP3 DELE) and delivers the mails to it through Postfix.</summary>
        internal static void Deliver(params MailWriter[] mails)
        {
            PopClient pop = Client(new BasicPopLogon("alice@example.test", "secret"));
            Assert.True(pop.Connect());
            foreach (MailData old in pop.MailDatas) old.Delete();
            pop.Close();
            string run = Guid.NewGuid().ToString("N");
            SmtpClient smtp = new SmtpClient("127.0.0.1", 25);
            Assert.True(smtp.Connect());
            foreach (MailWriter mail in mails)
            {
                mail.Headers.Add("X-Test-Run", run);
                smtp.SendMail(mail);
            }
            smtp.Close();
            string home = Path.Combine(MailTests.MailDir, "home", "alice@example.test", "Maildir");
            for (int i = 0; i < 100; i++)
            {
                string[] files = new[] { "new", "cur" }.Select(d => Path.Combine(home, d)).Where(Directory.Exists).SelectMany(Directory.GetFiles).ToArray();
                if (files.Count(f => System.IO.File.ReadAllText(f).Contains(run)) == mails.Length) return;
                Thread.Sleep(100);
            }
            throw new Exception("the mails did not arrive");
        }

        internal static MailWriter Mail(string subject, string text, params IPart[] files)
        {
            MailWriter mail = new MailWriter();
            mail.FromAddress = "bob@example.test";
            mail.ToAddressList.Add("alice@example.test");
            mail.Headers.Add("From", "監視 太郎 <bob@example.test>");
            mail.Headers.Add("To", "alice@example.test");
            mail.Headers.Add("Subject", subject);
            mail.MainPart = files.Length == 0 ? (IPart)new TextPart(text) : new MultiPart(new IPart[] { new TextPart(text) }.Concat(files).ToArray());
            return mail;
        }

        private static PopClient Client(IPopLogon logon, int port = 110, AuthenticationProtocols protocol = AuthenticationProtocols.None)
        {
            PopClient pop = new PopClient(logon, "127.0.0.1", port);
            pop.AuthenticationProtocol = protocol;
            pop.CertificateValidation += (s, e) => e.Cancel = false;
            return pop;
        }

        [Fact]
        public void ReadsHeaderAndMailAndParsesThem()
        {
            Deliver(Mail("監視 レポート", "本文です。\r\n.\r\n２行目", new FilePart(Encoding.ASCII.GetBytes("attached data"), "報告.txt")));
            PopClient pop = Client(new BasicPopLogon("alice@example.test", "secret"));
            Assert.True(pop.Connect());
            MailData mail = pop.MailDatas.Single();
            Assert.False(string.IsNullOrEmpty(mail.UID));
            Assert.True(mail.Length > 100);

            Assert.True(mail.ReadHeader());
            MailReader header = new MailReader(mail.HeaderStream, true);
            Assert.Equal("監視 レポート", header.HeaderCollection["Subject"]);
            Assert.Equal("監視 太郎 <bob@example.test>", header.HeaderCollection["from"]);

            Assert.True(mail.ReadBody());
            MailReader reader = new MailReader(mail.DataStream);
            Assert.Equal("本文です。\r\n.\r\n２行目", reader.MainText);
            Assert.Equal(1, reader.FileCount);
            Assert.Equal("報告.txt", reader.FileCollection[0].FileName);
            Assert.Equal("attached data", Encoding.ASCII.GetString(reader.FileCollection[0].GetData(0, reader.FileCollection[0].FileSize)));
            Assert.Equal(DateTime.Now.Date, new DRADETEC.Reader.Header.DateTime(reader).Value.Date);
            pop.Close();
        }

        [Theory]
        [InlineData(AuthenticationProtocols.None, 110, false)]
        [InlineData(AuthenticationProtocols.TLS, 110, false)]
        [InlineData(AuthenticationProtocols.TryTLS, 110, true)]
        [InlineData(AuthenticationProtocols.SSL, 995, true)]
        public void ConnectsPlainStlsAndSslWithUserPassOrApop(AuthenticationProtocols protocol, int port, bool apop)
        {
            Deliver(Mail("1", "a"), Mail("2", "b"));
            IPopLogon logon = apop ? (IPopLogon)new APopLogon("alice@example.test", "secret") : new BasicPopLogon("alice@example.test", "secret");
            PopClient pop = Client(logon, port, protocol);
            Assert.True(pop.Connect());
            Assert.Equal(protocol != AuthenticationProtocols.None, pop.IsEncrypted);
            Assert.Equal(2, pop.GetMailList().Length);
            Assert.Equal(2, pop.MailDatas.Select(m => m.UID).Distinct().Count());
            pop.Close();
            Assert.False(pop.Connected);
        }

        [Fact]
        public void WrongPasswordOrRefusedCertificateFailsAndConnectCanBeTriedAgain()
        {
            PopClient pop = Client(new BasicPopLogon("alice@example.test", "wrong"));
            Assert.False(pop.Connect());
            Assert.Contains(Log(pop), m => m.StartsWith("-ERR"));

            pop = new PopClient(new BasicPopLogon("alice@example.test", "secret"), "127.0.0.1", 110);
            pop.AuthenticationProtocol = AuthenticationProtocols.TLS;
            Assert.False(pop.Connect());
            pop.CertificateValidation += (s, e) => e.Cancel = false;
            Assert.True(pop.Connect());
            pop.Close();
        }

        private static System.Collections.Generic.List<string> Log(IClient client)
        {
            var lines = new System.Collections.Generic.List<string>();
            MessageArgs e;
            while ((e = client.MessageLog.Dequeue()) != null) lines.Add(e.Message);
            return lines;
        }

        [Fact]
        public void ReadsAsynchronouslyWithProgress()
        {
            string text = string.Join("\r\n", Enumerable.Repeat(new string('x', 98), 2000));
            Deliver(Mail("async", text));
            PopClient pop = Client(new BasicPopLogon("alice@example.test", "secret"));
            Assert.True(pop.Connect());
            ReadAsync(pop.MailDatas.Single(), text);
            pop.Close();
        }

        /// <summary>Reads the mail's header and body asynchronously, as the POP3 and IMAP mails both do, with two handlers on each event.</summary>
        internal static void ReadAsync(IMailData mail, string text)
        {
            CountdownEvent loaded = new CountdownEvent(4);
            int progress = 0, secondProgress = 0;
            bool error = true;
            mail.HeaderLoaded += (s, e) => loaded.Signal();
            mail.HeaderLoaded += (s, e) => loaded.Signal();
            mail.BodyDataReceive += (s, e) => Interlocked.Increment(ref progress);
            mail.BodyDataReceive += (s, e) => Interlocked.Increment(ref secondProgress);
            mail.BodyLoaded += (s, e) => { error = ((DataLoadedArgs)e).Error; loaded.Signal(); };
            mail.BodyLoaded += (s, e) => loaded.Signal();

            mail.ReadHeaderAnsync();
            mail.ReadBodyAnsync();

            Assert.True(loaded.Wait(20000));
            Assert.False(error);
            Assert.True(progress > 1 && secondProgress > 1);
            Assert.Equal("async", new MailReader(mail.HeaderStream, true).HeaderCollection["Subject"]);
            Assert.Equal(text, new MailReader(mail.DataStream).MainText.TrimEnd());
        }

        [Fact]
        public void DeletionIsCommittedByCloseAndUndoneByReset()
        {
            Deliver(Mail("1", "a"), Mail("2", "b"));
            PopClient pop = Client(new BasicPopLogon("alice@example.test", "secret"));
            Assert.True(pop.Connect());
            Assert.True(pop.MailDatas[0].Delete());
            Assert.True(pop.ResetDelete());
            Assert.True(pop.MailDatas[1].Delete());
            pop.Close();

            Assert.True(pop.Connect());
            Assert.Equal("1", new MailReader(Header(pop.MailDatas.Single()), true).HeaderCollection["Subject"]);
            pop.Close();
        }

        private static Stream Header(MailData mail)
        {
            Assert.True(mail.ReadHeader());
            return mail.HeaderStream;
        }

        [Fact]
        public void PopBeforeSmtpLogsOnAndSends()
        {
            Deliver(Mail("1", "a"));
            SmtpClient smtp = new SmtpClient("127.0.0.1", 25, new PopBeforeSMTP("alice@example.test", "secret", System.Net.IPAddress.Loopback, 110));
            Assert.True(smtp.Connect());
            MailWriter mail = Mail("pop before smtp", "b");
            mail.ToAddressList.Clear();
            mail.ToAddressList.Add("bob@example.test");
            MailTests.ClearBox("bob@example.test");
            smtp.SendMail(mail);
            smtp.Close();
            Assert.Contains("pop before smtp", MailTests.WaitMail("bob@example.test"));

            smtp = new SmtpClient("127.0.0.1", 25, new PopBeforeSMTP("alice@example.test", "wrong", System.Net.IPAddress.Loopback, 110));
            Assert.False(smtp.Connect());
        }
    }
}
