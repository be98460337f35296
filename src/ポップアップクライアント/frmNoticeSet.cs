/*
 * Loads the notification settings from basSet.wNOTICE into the dialog's controls, lets the user
 * edit them and manage a list of mail attachments, and writes them back only when OK passes
 * validation. Cancel closes without touching wNOTICE. Each option check box enables or disables
 * its group box through a CheckedChanged handler, so the Load code that sets CheckState also fixes
 * which groups start enabled. Send times and attachments are held in wNOTICE as "/"-separated
 * strings and shown to the user as a comma list and as list rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	
	internal partial class frmNoticeSet : System.Windows.Forms.Form
	{
		
        private void frmPopSet_Load(object eventSender, System.EventArgs eventArgs)
        {

            CommonHelpers.WindowPosSet(this, -9999, -9999);

            chkWarning_Popup.CheckState = (CheckState)basSet.wNOTICE.pPopupSw;
            // pWavSw holds both the on/off state and the mode: 0 is off, 1 is repeat by count and
            // 2 is repeat by seconds, so any nonzero value checks the box. Example: 2 checks the
            // box and selects the seconds radio button. Any other value checks the box but selects
            // neither radio button.
            chkWarning_Wav.CheckState = (CheckState)(basSet.wNOTICE.pWavSw == 0 ? 0 : 1);
            switch (basSet.wNOTICE.pWavSw)
            {
                case 0:
                case 1:
                    rdoWarning_WavCnt.Checked = true;
                    break;
                case 2:
                    rdoWarning_WavSec.Checked = true;
                    break;
            }
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its designer range,
            // so stored values must lie in 1..99 for the count and 1..999 for the seconds.
            nudWarning_Cnt.Value = basSet.wNOTICE.pWavCnt;
            nudWarning_Sec.Value = basSet.wNOTICE.pWavSec;
            chkWarning_Mail.CheckState = (CheckState)basSet.wNOTICE.pMailSw;
            chkAutoReset.CheckState = (CheckState)basSet.wNOTICE.pMail_AutoResetSw;

            chkSaveCapture.CheckState = (CheckState)basSet.wNOTICE.pCaptiure;
            // The stored count must lie in the designer range 10..1000, or this assignment throws.
            numCaptureSaveCt.Value = basSet.wNOTICE.pCaptiureCt;


            chkTime_Mail.CheckState = (CheckState)basSet.wNOTICE.tMailSw;
            // Stored times use "/" and the text box shows ",", so "0900/1700" is displayed as
            // "0900,1700". comOk_Click converts the text back.
            txtMailTime.Text = basSet.wNOTICE.tMailTime.Replace("/", ",");
            lstAttachedFile.Items.Clear();
            // With no stored attachments the compress option is forced off and disabled; the
            // capture option is restored either way, as OK always saves it.
            chkCapture.Checked = Conversions.ToBoolean(basSet.wNOTICE.tMailCapture != 0 ? true : false);
            if ((basSet.wNOTICE.tMailAttchFile ?? "") != ("" ?? ""))
            {
                string[] tmp = CommonHelpers.SplitAttachList(basSet.wNOTICE.tMailAttchFile);
                for (int i = 0, loopTo = tmp.Length - 1; i <= loopTo; i++)
                    lstAttachedFile.Items.Add(tmp[i]);
                chkCompress.Checked = Conversions.ToBoolean(basSet.wNOTICE.tMailAttchComp != 0 ? true : false);
                chkCompress.Enabled = true;
                lblAttchMsg.Enabled = true;
            }
            else
            {
                chkCompress.Checked = false;
                chkCompress.Enabled = false;
                lblAttchMsg.Enabled = false;
            }

            // Delete stays disabled until a row is selected. lstAttachedFile_SelectedIndexChanged
            // turns it back on.
            btnDel.Enabled = false;

        }

        private void comCancel_Click(object eventSender, System.EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Checks run in order and the first failure shows a message and returns, which leaves the
        /// dialog open and wNOTICE unchanged. The mail check uses non-short-circuit | and &amp;, so
        /// Mail_isValid is called even when neither mail option is on.
        /// </summary>
        private void comOk_Click(object eventSender, System.EventArgs eventArgs)
        {

            // メール
            if ((chkWarning_Mail.CheckState == CheckState.Checked | chkTime_Mail.CheckState == CheckState.Checked) & !basMail.Mail_isValid())
            {
                CommonHelpers.MsgBoxEx("メール通知を行う場合は、「基本設定 - メール設定」を行ってください。", MsgBoxStyle.Critical, "メール設定エラー", false);

                return;
            }

            // This is true for Checked and for Indeterminate, so the send-time checks run in
            // either state.
            if ((uint)chkTime_Mail.CheckState != 0U)
            {

                // 送信時刻
                if ((txtMailTime.Text.Trim() ?? "") == ("" ?? ""))
                {
                    CommonHelpers.MsgBoxEx("定時通知を行う場合、送信時刻を指定する必要があります", MsgBoxStyle.Critical, "定時通知エラー", false);

                    return;
                }

                // Without a license only "??00" is accepted. Any other text is replaced by "??00"
                // and the save is aborted, so the user must press OK again to save.
                if (basLicense.wLICENSE.licOk == 0)
                {
                    // 未登録の場合
                    if ((txtMailTime.Text.Trim() ?? "") != ("??00" ?? ""))
                    {
                        CommonHelpers.MsgBoxEx("「未登録」モードでは、「定時-送信時刻」は変更できません。", MsgBoxStyle.Exclamation, "お知らせ", false);
                        txtMailTime.Text = "??00";
                        return;
                    }
                }

                // 指定した送信時刻(HHMM)が正しい形式かチェック
                string[] tmp = txtMailTime.Text.Trim().Split(',');
                // The pieces are not trimmed one by one. In "0900, 1730" the piece " 1730" has
                // length 5 and fails, and a trailing comma yields an empty piece that also fails.
                for (int i = 0, loopTo = tmp.Length - 1; i <= loopTo; i++)
                {
                    if (!SendTime_Check(tmp[i]))
                    {
                        CommonHelpers.MsgBoxEx("送信時刻の指定が正しくありません [ " + tmp[i] + " ]", MsgBoxStyle.Critical, "送信時刻エラー", false);

                        return;
                    }
                }

            }

            // 設定値更新
            basSet.wNOTICE.pPopupSw = (int)chkWarning_Popup.CheckState;
            // This encodes the mode the same way Load decodes it: unchecked gives 0, the count
            // radio gives 1, and anything else gives 2.
            if (chkWarning_Wav.CheckState == CheckState.Unchecked)
            {
                basSet.wNOTICE.pWavSw = 0;
            }
            else
            {
                basSet.wNOTICE.pWavSw = Conversions.ToInteger(rdoWarning_WavCnt.Checked ? 1 : 2);
            }
            basSet.wNOTICE.pWavCnt = Convert.ToInt32(nudWarning_Cnt.Value);
            basSet.wNOTICE.pWavSec = Convert.ToInt32(nudWarning_Sec.Value);
            basSet.wNOTICE.pMailSw = (int)chkWarning_Mail.CheckState;
            basSet.wNOTICE.pMail_AutoResetSw = (int)chkAutoReset.CheckState;

            basSet.wNOTICE.pCaptiure = (int)chkSaveCapture.CheckState;
            basSet.wNOTICE.pCaptiureCt = Convert.ToInt32(numCaptureSaveCt.Value);

            basSet.wNOTICE.tMailSw = (int)chkTime_Mail.CheckState;
            basSet.wNOTICE.tMailTime = txtMailTime.Text.Trim().Replace(",", "/");
            basSet.wNOTICE.tMailAttchFile = "";
            // The "/" separator is added only once the string is non-empty. Example: rows "a.txt"
            // and "b.txt" give "a.txt/b.txt".
            for (int i = 0, loopTo1 = lstAttachedFile.Items.Count - 1; i <= loopTo1; i++)
                basSet.wNOTICE.tMailAttchFile = basSet.wNOTICE.tMailAttchFile + Conversions.ToString(Interaction.IIf((basSet.wNOTICE.tMailAttchFile ?? "") == ("" ?? ""), "", "/")) + lstAttachedFile.Items[i].ToString().Trim();
            basSet.wNOTICE.tMailAttchComp = Conversions.ToInteger(chkCompress.Checked ? 1 : 0);
            basSet.wNOTICE.tMailCapture = Conversions.ToInteger(chkCapture.Checked ? 1 : 0);
            // PopupSet_Write runs only after every wNOTICE field has been updated, so the whole
            // set is written in one call.
            basSet.PopupSet_Write();

            Close();
        }


        /// <summary>
        /// 送信時刻の書式チェック
        /// </summary>
        /// <param name="wTime">HHMM</param>
        /// <returns> True:OK </returns>
        /// <remarks></remarks>
        private bool SendTime_Check(string wTime)
        {
            // 全角チェック
            if (CommonHelpers.IsZenkaku(ref wTime))
            {
                // Full-width characters are rejected before the digit checks run.
                return false;
            }

            // Exactly four characters are required, and each one is a digit or "?".
            if (wTime.Length != 4)
            {
                // 全て入力されていない
                return false;
            }

            int j;
            int limit = wTime.Length - 1;
            // Each non-"?" character must be numeric. The first hour digit may not exceed 2 and
            // the first minute digit may not exceed 5, while the second digits are not limited
            // here.
            for (j = 0; j <= limit; j++)
            {
                string wk = Strings.Mid(wTime, j + 1, 1);
                if ((wk ?? "") != ("?" ?? ""))
                {
                    if (!Versioned.IsNumeric(wk))
                    {
                        return false;
                    }
                    int val = (int)Math.Round(Conversion.Val(wk));
                    switch (j)
                    {
                        case 0 // HHの１桁目が２以上はエラー
                      :
                            {
                                if (val > 2)
                                {
                                    return false;
                                }

                                break;
                            }

                        case 1:
                            {
                                break;
                            }

                        case 2 // MMの１桁目が５以上はエラー
                      :
                            {
                                if (val > 5)
                                {
                                    return false;
                                }

                                break;
                            }
                    }
                }
            }

            // HHは    00～23
            // MMは    00～59
            string wHH = Strings.Left(wTime, 2);
            // The full range check applies only to a half with no wildcard. "2400" passes the
            // digit rules, but HH 24 is over 23 and fails. "2?30" skips this check and passes.
            if (Strings.InStr(1, wHH, "?") == 0 && Conversion.Val(wHH) > 23d)
            {
                return false;
            }
            string wMM = Strings.Right(wTime, 2);
            if (Strings.InStr(1, wMM, "?") == 0 && Conversion.Val(wMM) > 59d)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each of these handlers makes its group box's Enabled state follow its check box,
        /// including when Load sets the state.
        /// </summary>
        private void chkWarning_Wav_CheckedChanged(object sender, System.EventArgs e)
        {
            grpWarning_Wav.Enabled = chkWarning_Wav.Checked;
        }

        private void chkWarning_Mail_CheckedChanged(object sender, System.EventArgs e)
        {
            grpWarning_Mail.Enabled = chkWarning_Mail.Checked;
        }

        private void chkSaveCapture_CheckedChanged(object sender, System.EventArgs e)
        {
            grpSaveCapture.Enabled = chkSaveCapture.Checked;
        }

        private void chkTime_Mail_CheckedChanged(object sender, System.EventArgs e)
        {
            // Clearing the selection raises SelectedIndexChanged, which disables delete and
            // compress while the group is off.
            if (chkTime_Mail.Checked == false)
                lstAttachedFile.SelectedIndex = -1;
            grpTime_Mail.Enabled = chkTime_Mail.Checked;
        }

        private void lstAttachedFile_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Compress and its note are enabled only while a row is selected. Load can enable them
            // with no selection when attachments exist, but after any selection change they follow
            // the selection.
            btnDel.Enabled = Conversions.ToBoolean(lstAttachedFile.SelectedIndex >= 0 ? true : false);
            chkCompress.Enabled = btnDel.Enabled;
            lblAttchMsg.Enabled = btnDel.Enabled;
        }

        private void btnAddFile_Click(object sender, System.EventArgs e)
        {
            // The last folder used is read from the memo ini file, and an empty value falls back
            // to the application folder.
            string TmpDir = CommonHelpers.IniFileRead(CommonHelpers.PopupMemo_FileName(), "MEMO", "LAST_DIR");
            if ((TmpDir ?? "") == ("" ?? ""))
            {
                TmpDir = ポップアップクライアント.My.MyProject.Application.Info.DirectoryPath;
            }

            string TmpFile = "";

            // frmFileSel is set up through the shared basProc.FILE_SELECT, and its chosen paths
            // are read back from FILE_SELECT.FileNames after OK.
            basProc.FILE_SELECT.InitialDirectory = TmpDir;
            basProc.FILE_SELECT.FileName = TmpFile;
            basProc.FILE_SELECT.Title = " 添付ファイルを選択してください";
            basProc.FILE_SELECT.Multiselect = -1;
            basProc.FILE_SELECT.CheckFileExists = false;
            basProc.FILE_SELECT.WildCard = true;

            using (var fs = new frmFileSel())
            {
                if (fs.ShowDialog() == DialogResult.OK)
                {
                    checked
                    {
                        for (int i = 0, loopTo = basProc.FILE_SELECT.FileNames.Length - 1; i <= loopTo; i++)
                            lstAttachedFile.Items.Add(basProc.FILE_SELECT.FileNames[i]);
                        // Selecting the last added row raises SelectedIndexChanged, which enables
                        // delete and compress.
                        lstAttachedFile.SelectedIndex = lstAttachedFile.Items.Count - 1;
                        // The folder of the first chosen file is stored as LAST_DIR, so the next
                        // add starts there.
                        CommonHelpers.SplitPath(basProc.FILE_SELECT.FileNames[0], ref TmpDir, ref TmpFile);
                        CommonHelpers.IniFileWrite(CommonHelpers.PopupMemo_FileName(), "MEMO", "LAST_DIR", TmpDir);
                    }
                }
            }
        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            var lstWork = lstAttachedFile;
            // A selection is kept at the same position, or on the new last row when the removed
            // row was last. Example: with three rows, deleting index 2 leaves two rows with index
            // 1 selected. Deleting the only row leaves nothing selected.
            int i = lstWork.SelectedIndex;
            if (i >= 0)
            {
                checked
                {
                    lstWork.Items.RemoveAt(i);
                    if (lstWork.Items.Count > 0)
                    {
                        if (i < lstWork.Items.Count)
                        {
                            lstWork.SelectedIndex = i;
                        }
                        else
                        {
                            lstWork.SelectedIndex = lstWork.Items.Count - 1;
                        }
                    }
                }
            }

            lstWork = null;
        }

        /// <summary>
        /// The designer sets DrawMode to OwnerDrawFixed, so this handler paints every row. It draws
        /// the default background, then a light fill over selected rows, then the item text in the
        /// list's fore color, then the focus rectangle.
        /// </summary>
        private void ListBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                var sb = new SolidBrush(Color.FromArgb(192, 192, 255));
                e.Graphics.FillRectangle(sb, e.Bounds);
                sb.Dispose();
            }

            // e.Index is -1 when there is no item to draw, so the text step is skipped and only
            // the background and focus rectangle are drawn.
            if (e.Index >= 0)
            {
                var sb = new SolidBrush(lstAttachedFile.ForeColor);
                try
                {
                    e.Graphics.DrawString(lstAttachedFile.GetItemText(lstAttachedFile.Items[e.Index]), e.Font, sb, e.Bounds);
                }
                finally
                {
                    if (sb is not null)
                    {
                        sb.Dispose();
                    }
                }
            }

            e.DrawFocusRectangle();
        }
    }
}
