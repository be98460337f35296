using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using ポップアップクライアント;
using Xunit;

namespace PopupClient.Tests
{
    public class DialogTests
    {
        [Fact]
        public void MsgBoxExReturnsTheButtonPressed()
        {
            MsgBoxResult answer = MsgBoxResult.Ok;
            // Forms are shown on a separate thread set up for them, and that thread ends when the
            // dialog closes.
            TestSupport.Sta(() =>
            {
                // The handler is set up before MsgBoxEx because the box is modal. Cancel on a
                // Yes/No box must answer No.
                TestSupport.OnShown<frmMsgBox>(f => f.Cancel_Button.PerformClick());
                answer = CommonHelpers.MsgBoxEx("設定を破棄しますか？", MsgBoxStyle.YesNo | MsgBoxStyle.Exclamation, "確認", false);
            });
            Assert.Equal(MsgBoxResult.No, answer);
        }

        [Fact]
        public void FileChooserReturnsTheChosenFullPath()
        {
            string dir = TestSupport.NewSettingDir() + "logs";
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "app.log"), "x");
            File.WriteAllText(Path.Combine(dir, "err.log"), "x");
            basProc.FILE_SELECT.InitialDirectory = dir;
            basProc.FILE_SELECT.FileName = "";
            // -1 is the Visual Basic True. Multiple selection has to be on for the two items
            // selected below.
            basProc.FILE_SELECT.Multiselect = -1;
            basProc.FILE_SELECT.WildCard = true;
            DialogResult result = DialogResult.None;
            TestSupport.Sta(() =>
            {
                TestSupport.OnShown<frmFileSel>(f =>
                {
                    // The list shows app.log before err.log, so FileNames keeps that order and
                    // FileName is the first of them.
                    f.lv1.Items[0].Selected = true;
                    f.lv1.Items[1].Selected = true;
                    f.btnOK.PerformClick();
                });
                using (frmFileSel fs = new frmFileSel())
                {
                    result = fs.ShowDialog();
                }
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { Path.Combine(dir, "app.log"), Path.Combine(dir, "err.log") }, basProc.FILE_SELECT.FileNames);
            Assert.Equal(Path.Combine(dir, "app.log"), basProc.FILE_SELECT.FileName);
        }

        [Fact]
        public void RegistrationRefusesAKey()
        {
            TestSupport.NewSettingDir();
            basLicense.License_Read();
            TestSupport.Sta(() =>
            {
                TestSupport.OnShown<frmRegist>(f =>
                {
                    // The refused key raises a modal message box from the OK click, so its handler
                    // is queued before the click.
                    TestSupport.OnShown<frmMsgBox>(m => m.OK_Button.PerformClick());
                    f.txtKey.Text = "1234-5678-9ABC-DEF0-1234-5678-9ABC-DEF0";
                    f.btnOK.PerformClick();
                    // A refused key leaves the dialog open, so the test closes it itself.
                    Assert.True(f.Visible);
                    f.Close();
                });
                using (frmRegist f = new frmRegist())
                {
                    f.ShowDialog();
                }
            });
            Assert.Equal("ライセンスキーが正しくありません！", CommonHelpers.MSGBOX_WORK.Prompt);
            // License_Read loads the state from the new empty setting folder, and refusing a key
            // must leave licOk at 0.
            Assert.Equal(0, basLicense.wLICENSE.licOk);
        }
    }
}
