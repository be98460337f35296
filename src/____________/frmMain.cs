using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ポップアップクライアント
{
	/// <summary>
	/// The monitor window: lists the enabled rules and opens the settings dialogs.
	/// </summary>
	public partial class frmMain : Form
	{
		private void frmMain_Load(object sender, EventArgs e)
		{
			Form wForm = this;
			basSet.EV_WindowPosSet(0, ref wForm);
			// Unregistered, the caption carries the marker; frmVer resets it on registration.
			Text = basLicense.wLICENSE.licOk == 0 ? "監視プログラム [未登録]" : "監視プログラム";
			WatchList_Show();
		}

		private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			Form wForm = this;
			basSet.EV_WindowPosSave(0, ref wForm);
		}

		/// <summary>
		/// Shows a settings dialog modally; SET_SHOW_SW is 1 while it is open, which pauses the
		/// monitoring.
		/// </summary>
		private DialogResult Dialog_Show(Form dialog)
		{
			basSet.SET_SHOW_SW = 1;
			try
			{
				return dialog.ShowDialog(this);
			}
			finally
			{
				basSet.SET_SHOW_SW = 0;
				dialog.Dispose();
			}
		}

		/// <summary>
		/// frmInitSet saves the basic settings, the recipients and (through メール設定) the mail
		/// settings itself, and returns OK when saved.
		/// </summary>
		private void mnuInitSet_Click(object sender, EventArgs e)
		{
			Dialog_Show(new frmInitSet());
		}

		/// <summary>
		/// frmWatchSet edits WATCH_SET in place and always returns Cancel, so the saved rules are
		/// read again after it closes.
		/// </summary>
		private void mnuWatchSet_Click(object sender, EventArgs e)
		{
			Dialog_Show(new frmWatchSet());
			basSet.WatchSet_Read();
			WatchList_Show();
		}

		private void mnuNoticeSet_Click(object sender, EventArgs e)
		{
			Dialog_Show(new frmNoticeSet());
		}

		private void mnuVer_Click(object sender, EventArgs e)
		{
			Dialog_Show(new frmVer());
		}

		private void mnuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>One line per enabled rule, in rule order.</summary>
		private void WatchList_Show()
		{
			lvWatch.BeginUpdate();
			lvWatch.Items.Clear();
			for (int i = 0; i < basSet.WATCH_SET_MAX; i++)
			{
				basSet.WatchSetType rule = basSet.WATCH_SET[i];
				if (rule.WatchType != basSet.WATCH_TYPE.WATCH_NONE && rule.WatchValid != 0)
				{
					ListViewItem item = new ListViewItem("－");
					item.SubItems.Add(basSet.WATCH_TYPE_STR[(int)rule.WatchType]);
					item.SubItems.Add(rule.WatchFile);
					item.SubItems.Add(rule.WatchMsg);
					item.Tag = i;
					lvWatch.Items.Add(item);
				}
			}
			lvWatch.EndUpdate();
		}
	}
}
