using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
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
			basWatch.Watch_Init();
			WatchList_Show();
			// The first check comes START_FIRST_SECOND after the start, the next ones every
			// cInterval seconds.
			tmrWatch.Interval = basSet.START_FIRST_SECOND * 1000;
			tmrWatch.Start();
		}

		/// <summary>
		/// One round of monitoring, skipped while a settings dialog is open: the checks, then for
		/// the errors that start now the popup, the sound, the alert mail and capture; then the
		/// timed mail.
		/// </summary>
		private void tmrWatch_Tick(object sender, EventArgs e)
		{
			tmrWatch.Interval = basSet.wAPP_SET.cInterval * 1000;
			if (basSet.SET_SHOW_SW != 0)
			{
				return;
			}
			DateTime now = DateTime.Now;
			List<int> started = basWatch.Watch_Check(now);
			WatchList_Show();
			if (started.Count > 0)
			{
				if (basSet.wNOTICE.pPopupSw == 1)
				{
					Popup_Show();
				}
				if (basSet.wNOTICE.pWavSw != 0)
				{
					Sound_Start();
				}
				foreach (int i in started)
				{
					basWatch.Error_Notice(i, now);
				}
				WatchList_Show();
			}
			basWatch.TimedMail_Check(now);
		}

		/// <summary>Brings the monitor window to the front, restored.</summary>
		private void Popup_Show()
		{
			if (WindowState == FormWindowState.Minimized)
			{
				WindowState = FormWindowState.Normal;
			}
			Show();
			TopMost = true;
			TopMost = false;
			Activate();
		}

		private int soundLeft;

		/// <summary>
		/// The alarm: pWavCnt sounds (pWavSw 1) or pWavSec seconds (pWavSw 2), one a second;
		/// WAV_OUT_SW is 1 while it sounds.
		/// </summary>
		private void Sound_Start()
		{
			soundLeft = basSet.wNOTICE.pWavSw == 1 ? basSet.wNOTICE.pWavCnt : basSet.wNOTICE.pWavSec;
			basSet.WAV_OUT_SW = 1;
			tmrSound_Tick(this, EventArgs.Empty);
			tmrSound.Start();
		}

		private void tmrSound_Tick(object sender, EventArgs e)
		{
			if (soundLeft <= 0)
			{
				tmrSound.Stop();
				basSet.WAV_OUT_SW = 0;
				return;
			}
			soundLeft--;
			My.MyProject.Computer.Audio.PlaySystemSound(SystemSounds.Exclamation);
		}

		/// <summary>エラー解除: clears every error and stops the alarm.</summary>
		private void mnuReset_Click(object sender, EventArgs e)
		{
			basWatch.Error_Reset();
			soundLeft = 0;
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
			if (Dialog_Show(new frmInitSet()) == DialogResult.OK)
			{
				foreach (clsPing_Async ping in basSet.WATCH_PING)
				{
					if (ping != null)
					{
						ping.RetryCount = basSet.wAPP_SET.cPingRetry;
						ping.TimeOut = basSet.wAPP_SET.cPingTimeout;
					}
				}
			}
		}

		/// <summary>
		/// frmWatchSet edits WATCH_SET in place and always returns Cancel, so the saved rules are
		/// read again after it closes.
		/// </summary>
		private void mnuWatchSet_Click(object sender, EventArgs e)
		{
			Dialog_Show(new frmWatchSet());
			basSet.WatchSet_Read();
			basWatch.Watch_Init();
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

		/// <summary>One line per enabled rule, in rule order, with its state; errors in red.</summary>
		private void WatchList_Show()
		{
			lvWatch.BeginUpdate();
			lvWatch.Items.Clear();
			for (int i = 0; i < basSet.WATCH_SET_MAX; i++)
			{
				basSet.WatchSetType rule = basSet.WATCH_SET[i];
				if (basWatch.Rule_Enabled(i))
				{
					ListViewItem item = new ListViewItem(basWatch.State_Text(i));
					item.ForeColor = basWatch.WATCH_STATE[i].State == 2 ? Color.Red : SystemColors.WindowText;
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
