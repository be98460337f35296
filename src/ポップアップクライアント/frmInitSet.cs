/*
 * Loads the saved settings and mail list into the dialog on Load, then checks them and writes them
 * back on OK. frmServer_Load copies basSet.wAPP_SET and basSet.MAIL_LIST into the controls.
 * comOk_Click rejects any invalid address or more than 20 addresses before it saves anything. The
 * settings are saved first, and then MAIL_LIST is rebuilt and saved.
 */
using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;
namespace ポップアップクライアント
{
	public partial class frmInitSet : Form
	{
		/// <summary>
		/// Set only when the network is available, which is also the only case where btnHostName is
		/// made visible.
		/// </summary>
		private string HOST_NAME;

		private void frmServer_Load(object sender, EventArgs e)
		{
			CommonHelpers.WindowPosSet(this, -9999, -9999);
			if (new Microsoft.VisualBasic.Devices.Network().IsAvailable)
			{
				HOST_NAME = System.Net.Dns.GetHostName();
				btnHostName.Visible = true;
			}
			txtSystemName.Text = basSet.wAPP_SET.cSystemName;
			nudInterval.Value = new decimal(basSet.wAPP_SET.cInterval);
			cboScrCapExt.SelectedIndex = basSet.wAPP_SET.cScrCap_Ext;
			numQuality.Value = new decimal(basSet.wAPP_SET.cScrCap_Quality);
			cboPingInterval.SelectedIndex = basSet.wAPP_SET.cPingInterval;
			// Timeout and retry are stored one-based, while the combo index is zero-based: a
			// stored timeout of 3 selects index 2, item "3".
			cboPingTimeout.SelectedIndex = basSet.wAPP_SET.cPingTimeout - 1;
			cboPingRetry.SelectedIndex = basSet.wAPP_SET.cPingRetry - 1;

			string mailText = "";
			for (int i = 0; i <= basSet.MAIL_LIST.Count - 1; i++)
			{
				// The separator is added only after the first address, so the text has no leading
				// blank line.
				mailText += (mailText == "" ? "" : "\r\n") + basSet.MAIL_LIST[i];
			}
			txtMailList.Text = mailText;
		}

		private void comCancel_Click(object eventSender, EventArgs eventArgs)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void comOk_Click(object eventSender, EventArgs eventArgs)
		{
			const int MAX_MAIL_COUNT = 20;
			string[] lines = txtMailList.Lines;
			int mailCount = 0;
			for (int i = 0; i <= lines.Length - 1; i++)
			{
				// Blank or whitespace-only lines are skipped, so they are neither checked nor
				// counted toward the limit.
				if (lines[i].Trim() != "")
				{
					if (!CommonHelpers.IsValidMailAddress(lines[i].Trim()))
					{
						CommonHelpers.MsgBoxEx("送信先メールアドレスの指定が正しくありません！\r\n[ " + lines[i].Trim() + " ]", MsgBoxStyle.Critical, "メールアドレスのエラー", false);
						return;
					}
					mailCount++;
				}
			}

			if (mailCount > MAX_MAIL_COUNT)
			{
				CommonHelpers.MsgBoxEx("送信先メールアドレスは、" + MAX_MAIL_COUNT.ToString() + "件以内で入力してください！", MsgBoxStyle.Critical, "送信先のエラー", false);
				return;
			}

			basSet.wAPP_SET.cSystemName = txtSystemName.Text.Trim();
			basSet.wAPP_SET.cInterval = Convert.ToInt32(nudInterval.Value);
			basSet.wAPP_SET.cScrCap_Ext = cboScrCapExt.SelectedIndex;
			basSet.wAPP_SET.cScrCap_Quality = Convert.ToInt32(numQuality.Value);
			basSet.wAPP_SET.cPingInterval = cboPingInterval.SelectedIndex;
			basSet.wAPP_SET.cPingTimeout = cboPingTimeout.SelectedIndex + 1;
			basSet.wAPP_SET.cPingRetry = cboPingRetry.SelectedIndex + 1;
			basSet.AppSet_Write();
			basSet.AppSet_Read();

			basSet.MAIL_LIST.Clear();
			for (int i = 0; i <= lines.Length - 1; i++)
			{
				if (lines[i].Trim() != "")
				{
					basSet.MAIL_LIST.Add(lines[i].Trim());
				}
			}
			basSet.MailList_Write();

			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnHostName_Click(object sender, EventArgs e)
		{
			txtSystemName.Text = HOST_NAME;
		}

		private void btnMailSet_Click(object sender, EventArgs e)
		{
			// The typed system name goes into wAPP_SET only while the mail dialog is open;
			// savedSettings is assigned back once it closes.
			basSet.APP_SET_TYPE savedSettings = basSet.wAPP_SET;
			basSet.wAPP_SET.cSystemName = txtSystemName.Text.Trim();
			using (frmMailSvSet mailForm = new frmMailSvSet())
			{
				mailForm.ShowDialog(this);
			}
			basSet.wAPP_SET = savedSettings;
		}

		private void cboScrCapExt_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 (PNG) hides the quality controls, and index 1 (JPG) shows them.
			switch (cboScrCapExt.SelectedIndex)
			{
				case 0:
					lblQuality.Visible = false;
					numQuality.Visible = false;
					break;
				case 1:
					lblQuality.Visible = true;
					numQuality.Visible = true;
					break;
			}
		}
	}
	
}
