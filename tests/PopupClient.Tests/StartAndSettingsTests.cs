using System.IO;
using Microsoft.VisualBasic;
using ポップアップクライアント;
using ポップアップクライアント.My;
using Xunit;

namespace PopupClient.Tests
{
    public class StartAndSettingsTests
    {
        [Fact]
        public void StartUpReadsTheSavedSettings()
        {
            Assert.True(MyApplication.StartUp());
            Assert.True(Directory.Exists(CommonHelpers.WorkDir()) && Directory.Exists(CommonHelpers.CaptureDir()));
            basSet.wAPP_SET.cSystemName = "監視サーバ";
            basSet.wAPP_SET.cInterval = 30;
            basSet.MAIL_SET.wSmtp = "127.0.0.1";
            basSet.MAIL_SET.wPassword = "秘密pass";
            basSet.MailSet_Write();
            // 基本設定's OK saves the settings and the recipients, typed with "\n" line ends as Mono gives them.
            TestSupport.Sta(() =>
            {
                TestSupport.OnShown<frmInitSet>(f =>
                {
                    f.txtMailList.Text = "bob@example.test\nalice@example.test\n";
                    f.comOk.PerformClick();
                });
                using (frmInitSet f = new frmInitSet())
                {
                    f.ShowDialog();
                }
            });
            basSet.wAPP_SET = default(basSet.APP_SET_TYPE);
            basSet.MAIL_SET = default(basSet.MAIL_SET_DEF);
            basSet.MAIL_LIST.Clear();

            Assert.True(MyApplication.StartUp());

            Assert.Equal("監視サーバ", basSet.wAPP_SET.cSystemName);
            Assert.Equal(30, basSet.wAPP_SET.cInterval);
            Assert.Equal("127.0.0.1", basSet.MAIL_SET.wSmtp);
            Assert.Equal("秘密pass", basSet.MAIL_SET.wPassword);
            Assert.Equal(new[] { "bob@example.test", "alice@example.test" }, basSet.MAIL_LIST.ToArray());
            Assert.Equal(0, basLicense.wLICENSE.licOk);
        }

        [Fact]
        public void WatchRulesAndNoticeSettingsSurviveWriteAndRead()
        {
            TestSupport.NewSettingDir();
            basSet.WatchSet_Read();
            basSet.WATCH_SET[0] = new basSet.WatchSetType { WatchType = basSet.WATCH_TYPE.WATCH_NOT_UPDATE2, WatchValid = 1, WatchFile = "/var/log/アプリ|1,2.log", WatchUpdTime1 = "09:00", WatchUpdTime2 = "17:30", WatchMsg = "ログが止まりました", WatchAttchFile = "/tmp/a,1.log//tmp/b.log", WatchAttchComp = 1, WatchCapture = 1 };
            basSet.WatchSet_Write();
            basSet.wNOTICE.pWavSw = 2;
            basSet.wNOTICE.pWavSec = 12;
            basSet.wNOTICE.tMailSw = 1;
            basSet.wNOTICE.tMailTime = "??00";
            basSet.wNOTICE.tMailAttchFile = "/tmp/c,d.log";
            basSet.wNOTICE.tMailCapture = 1;
            basSet.PopupSet_Write();
            basSet.wNOTICE = default(basSet.NOTICE_TYPE);

            basSet.WatchSet_Read();
            basSet.PopupSet_Read();

            basSet.WatchSetType rule = basSet.WATCH_SET[0];
            Assert.Equal(basSet.WATCH_TYPE.WATCH_NOT_UPDATE2, rule.WatchType);
            Assert.Equal("/var/log/アプリ|1,2.log", rule.WatchFile);
            Assert.Equal("17:30", rule.WatchUpdTime2);
            Assert.Equal("ログが止まりました", rule.WatchMsg);
            Assert.Equal(new[] { "/tmp/a,1.log", "/tmp/b.log" }, CommonHelpers.SplitAttachList(rule.WatchAttchFile));
            Assert.Equal(1, rule.WatchCapture);
            Assert.Equal(2, basSet.wNOTICE.pWavSw);
            Assert.Equal(12, basSet.wNOTICE.pWavSec);
            Assert.Equal("/tmp/c,d.log", basSet.wNOTICE.tMailAttchFile);
            Assert.Equal(1, basSet.wNOTICE.tMailCapture);
        }

        [Fact]
        public void AWatchFileThatCannotBeReadIsReported()
        {
            File.WriteAllText(TestSupport.NewSettingDir() + "WatchSet.dat", "TYPE|4,FILE|a,VALID|99999999999\r\n");
            string shown = null;
            TestSupport.Sta(() =>
            {
                TestSupport.OnShown<System.Windows.Forms.Form>(box => { shown = box.Text; box.Close(); });
                basSet.WatchSet_Read();
            });
            Assert.NotNull(shown);
        }

        [Fact]
        public void UnregisteredLimitsAreAppliedOnRead()
        {
            TestSupport.NewSettingDir();
            basLicense.License_Read();
            basSet.WatchSet_Read();
            basSet.WATCH_SET[0] = new basSet.WatchSetType { WatchType = basSet.WATCH_TYPE.WATCH_EXISTS, WatchValid = 0, WatchFile = "a", WatchMsg = "", WatchAttchFile = "" };
            basSet.WATCH_SET[1] = new basSet.WatchSetType { WatchType = basSet.WATCH_TYPE.WATCH_EXISTS, WatchValid = 1, WatchFile = "b", WatchMsg = "", WatchAttchFile = "" };
            basSet.WATCH_SET[2] = new basSet.WatchSetType { WatchType = basSet.WATCH_TYPE.WATCH_NOT_EXISTS, WatchValid = 1, WatchFile = "c", WatchMsg = "", WatchAttchFile = "" };
            basSet.WatchSet_Write();
            basSet.wNOTICE.tMailTime = "0930/1?00";
            basSet.wNOTICE.tMailAttchFile = "";
            basSet.PopupSet_Write();

            basSet.WatchSet_Read();
            basSet.PopupSet_Read();

            Assert.Equal(new[] { 0, 1, 0 }, new[] { basSet.WATCH_SET[0].WatchValid, basSet.WATCH_SET[1].WatchValid, basSet.WATCH_SET[2].WatchValid });
            Assert.Equal("??00", basSet.wNOTICE.tMailTime);
        }

        [Fact]
        public void IniFileKeepsJapaneseTextAndAnswersEmptyForWhatIsMissing()
        {
            string file = TestSupport.NewSettingDir() + "test.ini";
            Assert.Equal("", CommonHelpers.IniFileRead(file, "SET", "SYSTEM_NAME"));
            CommonHelpers.IniFileWrite(file, "SET", "SYSTEM_NAME", "本社サーバ");
            CommonHelpers.IniFileWrite(file, "MAIL", "SMTP", "mail.example.test");
            CommonHelpers.IniFileWrite(file, "SET", "INTERVAL", "10");
            CommonHelpers.IniFileWrite(file, "set", "system_name", "支社サーバ");

            Assert.Equal("支社サーバ", CommonHelpers.IniFileRead(file, "SET", "SYSTEM_NAME"));
            Assert.Equal("10", CommonHelpers.IniFileRead(file, "SET", "INTERVAL"));
            Assert.Equal("mail.example.test", CommonHelpers.IniFileRead(file, "MAIL", "SMTP"));
            Assert.Equal("", CommonHelpers.IniFileRead(file, "MAIL", "INTERVAL"));
            Assert.Equal(5, File.ReadAllLines(file).Length);
        }

        [Fact]
        public void PasswordsRoundTripAndBadCipherTextThrows()
        {
            string stored = passEncDec.EncryptString("パスワード123", "AaBbCcDdEeFfGg");
            Assert.DoesNotContain("\n", stored);
            Assert.NotEqual(stored, passEncDec.EncryptString("パスワード123", "AaBbCcDdEeFfGg"));
            Assert.Equal("パスワード123", passEncDec.DecryptString(stored, "AaBbCcDdEeFfGg"));
            Assert.ThrowsAny<System.Exception>(() => passEncDec.DecryptString("plain-text", "AaBbCcDdEeFfGg"));
        }
    }
}
