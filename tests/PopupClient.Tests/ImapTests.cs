using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DRADETEC.Net;
using DRADETEC.Net.SearchKey;
using DRADETEC.Reader;
using DRADETEC.Writer;
using Xunit;

namespace PopupClient.Tests
{
    /// <summary>IMAP against the local Dovecot (alice's mailbox, filled through Postfix).</summary>
    public class ImapTests
    {
        private static ImapClient Client(IImapLogon logon, int port = 143, AuthenticationProtocols protocol = AuthenticationProtocols.None)
        {
            ImapClient imap = new ImapClient(logon, "127.0.0.1", port);
            imap.AuthenticationProtocol = protocol;
            // Any server certificate is accepted so that the TLS and SSL runs can connect; the
            // last connect test shows that without this handler the connection is refused.
            imap.CertificateValidation += (s, e) => e.Cancel = false;
            return imap;
        }

        private static ImapClient Alice()
        {
            ImapClient imap = Client(new BasicImapLogon("alice@example.test", "secret"));
            Assert.True(imap.Connect());
            return imap;
        }

        [Fact]
        public void ReadsTheInbox()
        {
            // The counts below hold only if the inbox has just these two mails.
            PopTests.Deliver(PopTests.Mail("監視 一", "本文一"), PopTests.Mail("二", "本文二"));
            ImapClient imap = Alice();
            Mailbox inbox = imap.DefaultMailbox;
            Assert.Equal(2, inbox.ExistsCount);
            MailData_Imap[] mails = inbox.MailDatas;
            Assert.Equal(2, mails.Length);
            // The size counts the headers as well as the short body, so it is well over 100.
            Assert.True(mails[0].Length > 100);
            Assert.True(mails[0].ReadHeader());
            Assert.Equal("監視 一", new MailReader(mails[0].HeaderStream, true).HeaderCollection["Subject"]);
            Assert.True(mails[1].ReadBody());
            Assert.Equal("本文二", new MailReader(mails[1].DataStream).MainText.TrimEnd());
            imap.Close();
        }

        [Theory]
        [InlineData(AuthenticationProtocols.None, 143, "LOGIN")]
        [InlineData(AuthenticationProtocols.TLS, 143, "PLAIN")]
        [InlineData(AuthenticationProtocols.TryTLS, 143, "CRAM-MD5")]
        [InlineData(AuthenticationProtocols.SSL, 993, "LOGIN")]
        public void ConnectsPlainStartTlsAndSslWithEachLogon(AuthenticationProtocols protocol, int port, string mechanism)
        {
            ImapClient imap = Client(Logon(mechanism, "secret"), port, protocol);
            Assert.True(imap.Connect());
            // Every mode but None, TryTLS included, must end on an encrypted connection with this
            // server.
            Assert.Equal(protocol != AuthenticationProtocols.None, imap.IsEncrypted);
            Assert.NotNull(imap.DefaultMailbox);
            imap.Close();
            Assert.False(imap.Connected);
        }

        private static IImapLogon Logon(string mechanism, string password)
        {
            switch (mechanism)
            {
                case "PLAIN": return new AuthPlainImapLogon("alice@example.test", password);
                case "CRAM-MD5": return new AuthCramMd5ImapLogon("alice@example.test", password);
                default: return new BasicImapLogon("alice@example.test", password);
            }
        }

        [Fact]
        public void WrongPasswordOrRefusedCertificateFailsAndConnectCanBeTriedAgain()
        {
            ImapClient imap = Client(Logon("LOGIN", "wrong"));
            Assert.False(imap.Connect());
            Assert.False(imap.Connected);

            // A new client with no validation handler fails on 993; the same instance must then
            // connect once a handler is added.
            imap = new ImapClient(new BasicImapLogon("alice@example.test", "secret"), "127.0.0.1", 993);
            imap.AuthenticationProtocol = AuthenticationProtocols.SSL;
            Assert.False(imap.Connect());
            imap.CertificateValidation += (s, e) => e.Cancel = false;
            Assert.True(imap.Connect());
            imap.Close();
        }

        [Theory]
        [InlineData("LOGIN")]
        [InlineData("PLAIN")]
        [InlineData("CRAM-MD5")]
        public void LogonsSucceedOnlyOnATaggedOk(string mechanism)
        {
            IImapLogon logon = Logon(mechanism, "secret");
            string send, log;
            // Connection returns true while the exchange is still going on. LOGIN gets no
            // continuation line.
            Assert.True(logon.Connection("* OK Dovecot ready.\r\n", out send, out log));
            if (mechanism != "LOGIN")
            {
                // The same continuation line is given to both PLAIN and CRAM-MD5.
                Assert.True(logon.Connection("+ PDEyMzQ1QGV4YW1wbGUudGVzdD4=\r\n", out send, out log));
                // What is logged must differ from what is sent, so the credentials do not reach
                // the log verbatim.
                Assert.NotEqual(send, log);
            }
            // A tagged NO ends the logon with false.
            Assert.False(logon.Connection("0002 NO [AUTHENTICATIONFAILED] Invalid token\r\n", out send, out log));
            Assert.False(logon.Logon);

            // Initialize resets the state so that the same logon object can be run again.
            logon.Initialize();
            logon.Connection("* OK Dovecot ready.\r\n", out send, out log);
            if (mechanism != "LOGIN") logon.Connection("+ PDEyMzQ1QGV4YW1wbGUudGVzdD4=\r\n", out send, out log);
            // The untagged CAPABILITY line comes before the tagged OK in one buffer, and only the
            // tagged OK sets Logon.
            logon.Connection("* CAPABILITY IMAP4rev1\r\n0002 OK Logged in\r\n", out send, out log);
            Assert.True(logon.Logon);
        }

        [Fact]
        public void MailboxesAreCreatedListedRenamedSubscribedAndDeleted()
        {
            // The Ticks suffix keeps names unique, so mailboxes left by earlier runs do not
            // collide.
            string top = "監視" + DateTime.Now.Ticks;
            ImapClient imap = Alice();
            Assert.True(imap.CreateMailbox(top));
            Assert.True(imap.CreateMailbox(top, "ログ"));
            Mailbox parent = imap.FindMailbox(top);
            Mailbox child = imap.FindMailbox(top, "ログ");
            Assert.Equal(top + imap.Separator + "ログ", child.FullName);
            Assert.Equal("ログ", child.Name);
            Assert.Contains(child, parent.SubMailbox);
            Assert.Contains(imap.GetMailBox(), m => m.FullName == top);

            Assert.True(child.Rename(top + imap.Separator + "記録"));
            // FindMailbox sees the new name only after Refresh.
            imap.Refresh();
            child = imap.FindMailbox(top, "記録");
            Assert.NotNull(child);
            Assert.Null(imap.FindMailbox(top, "ログ"));

            child.Subscribe = true;
            Assert.True(child.Subscribe);
            child.Subscribe = false;
            Assert.False(child.Subscribe);

            // A parent that still has a child cannot be deleted, so the child goes first.
            Assert.False(parent.Delete());
            Assert.True(child.Delete());
            Assert.True(imap.FindMailbox(top).Delete());
            Assert.Null(imap.FindMailbox(top));
            imap.Close();
        }

        private static string Subject(MailData_Imap mail)
        {
            Assert.True(mail.ReadHeader());
            return new MailReader(mail.HeaderStream, true).HeaderCollection["Subject"];
        }

        private static string[] Subjects(MailData_Imap[] mails)
        {
            // Sorting makes the check independent of the order in which the server returns
            // results.
            return mails.Select(Subject).OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void SearchesBySubjectHeaderAndKeywordAndTheirCombinations()
        {
            MailWriter tagged = PopTests.Mail("daily report", "a");
            tagged.Headers.Add("X-Kind", "alert");
            PopTests.Deliver(PopTests.Mail("監視 レポート", "b"), tagged, PopTests.Mail("other", "c"));
            ImapClient imap = Alice();
            Mailbox inbox = imap.DefaultMailbox;
            MailData_Imap other = inbox.MailDatas.Single(m => Subject(m) == "other");
            Assert.True(other.AddFlag("$Checked"));

            Assert.Equal(new[] { "監視 レポート" }, Subjects(inbox.SearchMailData(new SUBJECT("レポート"))));
            Assert.Equal(new[] { "daily report" }, Subjects(inbox.SearchMailData(new HEADER("X-Kind", "alert"))));
            Assert.Equal(new[] { "other" }, Subjects(inbox.SearchMailData(new KEYWORD("$Checked"))));
            // + is OR, * is AND, ! is NOT, and - removes matches of the right side. Two keys
            // passed as separate arguments must all match.
            Assert.Equal(new[] { "daily report", "監視 レポート" }, Subjects(inbox.SearchMailData(new SUBJECT("report") + new SUBJECT("レポート"))));
            Assert.Equal(new[] { "daily report" }, Subjects(inbox.SearchMailData(new SUBJECT("report") * new HEADER("X-Kind", "alert"))));
            Assert.Equal(new[] { "daily report", "other" }, Subjects(inbox.SearchMailData(!new SUBJECT("レポート"))));
            // Only "other" contains a Latin r without also containing "report".
            Assert.Equal(new[] { "other" }, Subjects(inbox.SearchMailData(new SUBJECT("r") - new SUBJECT("report"))));
            Assert.Equal(new[] { "daily report" }, Subjects(inbox.SearchMailData(new SUBJECT("report"), new HEADER("X-Kind", "alert"))));
            imap.Close();
        }

        [Fact]
        public void FlagsCopyAppendDeleteAndExpunge()
        {
            PopTests.Deliver(PopTests.Mail("one", "1"), PopTests.Mail("two", "2"));
            ImapClient imap = Alice();
            Mailbox inbox = imap.DefaultMailbox;
            string archiveName = "Archive" + DateTime.Now.Ticks;
            Assert.True(imap.CreateMailbox(archiveName));
            Mailbox archive = imap.FindMailbox(archiveName);
            MailData_Imap[] mails = inbox.MailDatas;
            Assert.Equal(2, mails.Length);
            Assert.NotEqual(mails[0].UID, mails[1].UID);

            Assert.True(mails[0].AddFlag(MailFlags.Seen | MailFlags.Flagged));
            Assert.True(mails[0].HasFlag(MailFlags.Seen | MailFlags.Flagged));
            Assert.True(mails[0].RemoveFlag(MailFlags.Flagged));
            Assert.False(mails[0].HasFlag(MailFlags.Flagged));
            // Fetching the list again shows that the flag was stored on the server.
            Assert.True(inbox.MailDatas.Single(m => m.UID == mails[0].UID).HasFlag(MailFlags.Seen));

            Assert.True(mails[1].Copy(archive));
            Assert.Equal(1, archive.ExistsCount);
            Assert.Equal("two", Subject(archive.MailDatas[0]));

            Assert.True(archive.Append(PopTests.Mail("appended", "3"), MailFlags.Seen));
            Assert.Equal(2, archive.ExistsCount);
            Assert.True(archive.MailDatas.Single(m => Subject(m) == "appended").HasFlag(MailFlags.Seen));

            // Expunge removes the mails marked as deleted; until then the inbox still lists "two".
            Assert.True(mails[1].Delete());
            Assert.True(inbox.Expunge());
            Assert.Equal(new[] { "one" }, inbox.MailDatas.Select(Subject).ToArray());

            MailData_Imap[] archived = archive.MailDatas;
            foreach (MailData_Imap m in archived) Assert.True(m.DeleteAnsync());
            // The deletes run in the background, so this waits up to 100 × 100 ms = 10 s for every
            // Deleted flag before expunging.
            for (int i = 0; i < 100 && !archived.All(m => m.HasFlag(MailFlags.Deleted)); i++) Thread.Sleep(100);
            Assert.True(archive.Expunge());
            Assert.Equal(0, archive.ExistsCount);
            Assert.True(archive.Delete());
            imap.Close();
        }

        [Fact]
        public void ReadsHeaderAndBodyAsynchronously()
        {
            // 3000 lines of 98 characters with CRLF between them make 3000 × 100 − 2 = 299,998
            // bytes, so the read spans many chunks.
            string text = string.Join("\r\n", Enumerable.Repeat(new string('y', 98), 3000));
            PopTests.Deliver(PopTests.Mail("async", text));
            ImapClient imap = Alice();
            PopTests.ReadAsync(imap.DefaultMailbox.MailDatas.Single(), text);
            imap.Close();
        }

        [Fact]
        public void ListLinesGiveNameDelimiterAndFlags()
        {
            // EncodeName keeps the name as the server sent it, with the escaped quotes removed.
            // Name is the part after the last "." delimiter.
            Mailbox quoted = Mailbox.Parse("* LIST (\\HasChildren \\Marked) \".\" \"&ZeVnLIqe-.a \\\"b\\\"\"", null);
            Assert.Equal("&ZeVnLIqe-.a \"b\"", quoted.EncodeName);
            Assert.Equal("日本語.a \"b\"", quoted.FullName);
            Assert.Equal("a \"b\"", quoted.Name);
            Assert.Equal("日本語", Mailbox.Parse("* LIST () \".\" \"a.&ZeVnLIqe-\"", null).Name);
            Assert.Equal(MailBoxFlags.HasChildren | MailBoxFlags.Marked, quoted.Flags);

            // With a NIL delimiter there is no hierarchy, so Name is the whole name.
            Mailbox flat = Mailbox.Parse("* LSUB () NIL INBOX", null);
            Assert.Equal("INBOX", flat.Name);
            Assert.Equal(MailBoxFlags.none, flat.Flags);

            // Lines that are not LIST or LSUB responses give null.
            Assert.Null(Mailbox.Parse("0004 OK List completed.", null));
            Assert.Null(Mailbox.Parse("* STATUS INBOX (MESSAGES 2)", null));
        }

        [Fact]
        public void MailboxNamesUseModifiedUtf7()
        {
            // A literal "&" is written as "&-".
            Assert.Equal("&ZeVnLIqe-&-Box", Mailbox.EncodeFolderName("日本語&Box"));
            Assert.Equal("日本語&Box", Mailbox.DecodeFolderName("&ZeVnLIqe-&-Box"));
            Assert.Equal("監視/ログ", Mailbox.DecodeFolderName(Mailbox.EncodeFolderName("監視/ログ")));
        }

        [Fact]
        public void SearchKeysSendLiteralsOnlyForNonAsciiOrQuotesAndCombineAsText()
        {
            // This converter turns any key that carries literal data into "UID 7", so the combined
            // text below shows where that happened.
            SearchKeyBase.GetCommandMethod convert = d => d.Data == null ? d.Text : "UID 7";
            Assert.Null(new SUBJECT("report").CreateSendData(convert).Data);
            Assert.Equal("SUBJECT \"report\"", new SUBJECT("report").CreateSendData(convert).Text);
            SearchKeyBase.SendData literal = new SUBJECT("監視").CreateSendData(convert);
            // The two characters take 3 UTF-8 bytes each, giving a literal of 6 bytes.
            Assert.Equal("SUBJECT {6}", literal.Text);
            Assert.Equal(Encoding.UTF8.GetBytes("監視"), literal.Data);
            Assert.NotNull(new HEADER("X-A", "a\"b").CreateSendData(convert).Data);
            // Backslashes are doubled inside quoted strings and do not force a literal.
            Assert.Equal(@"SUBJECT ""C:\\logs\\""", new SUBJECT(@"C:\logs\").CreateSendData(convert).Text);
            Assert.Equal(@"HEADER ""X-Path"" ""C:\\logs""", new HEADER("X-Path", @"C:\logs").CreateSendData(convert).Text);

            SearchKeyBase.SendData combined = (!new SUBJECT("監視") + new KEYWORD("$Done") * new SUBJECT("x")).CreateSendData(convert);
            Assert.Null(combined.Data);
            // NOT and each OR operand are wrapped in parentheses. The literal SUBJECT was replaced
            // by "UID 7", so the combined key carries no data.
            Assert.Equal("OR (NOT (UID 7)) ((KEYWORD $Done SUBJECT \"x\"))", combined.Text);
        }

        [Fact]
        public void FetchLinesGiveUidAndFlags()
        {
            Imap.FetchResponseParser.FetchItem[] items = Imap.FetchResponseParser.ParseFetchResponses("* 1 FETCH (UID 7 RFC822.SIZE 120 FLAGS (\\Seen $Done))\r\n* 2 FETCH (UID 8 RFC822.SIZE 90 FLAGS ())\r\n");
            Assert.Equal(new[] { "\\Seen", "$Done" }, items[0].Flags);
            Assert.Equal("8", items[1].Uid);
            // An empty FLAGS list gives an empty array, not null.
            Assert.Empty(items[1].Flags);
        }

        [Fact]
        public void MailFlagsBecomeSystemFlagStrings()
        {
            // The output order is fixed as Seen, Flagged, Deleted, whatever order the flags were
            // combined in.
            Assert.Equal(new[] { "\\Seen", "\\Flagged", "\\Deleted" }, MailData_Imap.ToFlagStrings(MailFlags.Deleted | MailFlags.Seen | MailFlags.Flagged));
            Assert.Empty(MailData_Imap.ToFlagStrings(MailFlags.none));
        }
    }
}
