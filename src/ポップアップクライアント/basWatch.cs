using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	/// <summary>
	/// The monitoring that the timer of frmMain runs: the checks of the enabled rules, their error
	/// state, the alert mail and capture of a new error, and the timed mail.
	/// </summary>
	[StandardModule]
	internal sealed class basWatch
	{
		/// <summary>State of each rule of basSet.WATCH_SET, by the same index.</summary>
		public static basWatch.WATCH_STATE_TYPE[] WATCH_STATE = new basWatch.WATCH_STATE_TYPE[50];

		/// <summary>The minute (yyyyMMddHHmm) of the last timed mail, so it goes once a minute.</summary>
		public static string TIMED_MAIL_MINUTE = "";

		public struct WATCH_STATE_TYPE
		{
			/// <summary>0 not checked yet, 1 normal, 2 error; an error stays until reset.</summary>
			public int State;

			/// <summary>Last write time last seen (更新されたら).</summary>
			public DateTime LastWrite;

			/// <summary>Day whose time window was judged (時刻範囲).</summary>
			public DateTime CheckedDay;

			/// <summary>When the next ping is due.</summary>
			public DateTime NextPing;
		}

		/// <summary>
		/// Rebuilds the rule state after a start or a change of the rules or of the basic settings:
		/// every rule unchecked, the write times as they are now, a pinger for each ping rule.
		/// </summary>
		public static void Watch_Init()
		{
			for (int i = 0; i < basSet.WATCH_SET_MAX; i++)
			{
				basWatch.WATCH_STATE[i] = default(basWatch.WATCH_STATE_TYPE);
				basWatch.WATCH_STATE[i].LastWrite = basWatch.LastWrite_Get(basSet.WATCH_SET[i].WatchFile);
				basSet.WATCH_PING[i] = null;
				if (basSet.WATCH_SET[i].WatchType == basSet.WATCH_TYPE.WATCH_PING)
				{
					clsPing_Async ping = new clsPing_Async();
					ping.IpAdr = basSet.WATCH_SET[i].WatchFile;
					ping.RetryCount = basSet.wAPP_SET.cPingRetry;
					ping.TimeOut = basSet.wAPP_SET.cPingTimeout;
					basSet.WATCH_PING[i] = ping;
				}
			}
		}

		/// <summary>
		/// Checks every enabled rule once and returns the indices of the rules whose error starts
		/// now. A ping rule changes state only when its answer has come.
		/// </summary>
		public static List<int> Watch_Check(DateTime now)
		{
			List<int> started = new List<int>();
			for (int i = 0; i < basSet.WATCH_SET_MAX; i++)
			{
				if (!basWatch.Rule_Enabled(i))
				{
					continue;
				}
				int result = basWatch.Rule_Check(i, now);
				if (result == 2 && basWatch.WATCH_STATE[i].State != 2)
				{
					started.Add(i);
				}
				if (result != 0 && basWatch.WATCH_STATE[i].State != 2)
				{
					basWatch.WATCH_STATE[i].State = result;
				}
			}
			return started;
		}

		/// <summary>True when rule i is set and enabled.</summary>
		public static bool Rule_Enabled(int i)
		{
			return basSet.WATCH_SET[i].WatchType != basSet.WATCH_TYPE.WATCH_NONE && basSet.WATCH_SET[i].WatchValid != 0;
		}

		/// <summary>One check of rule i: 1 normal, 2 error, 0 no answer yet.</summary>
		private static int Rule_Check(int i, DateTime now)
		{
			basSet.WatchSetType rule = basSet.WATCH_SET[i];
			bool error;
			switch (rule.WatchType)
			{
			case basSet.WATCH_TYPE.WATCH_NOT_UPDATE1:
				error = basWatch.LastWrite_Get(rule.WatchFile).AddMinutes(rule.WatchUpdMinute) < now;
				break;
			case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
			{
				// Judged once a day, when the window has ended: an update inside it is normal.
				DateTime time1 = now.Date.Add(TimeSpan.Parse(rule.WatchUpdTime1));
				DateTime time2 = now.Date.Add(TimeSpan.Parse(rule.WatchUpdTime2));
				if (now < time2 || basWatch.WATCH_STATE[i].CheckedDay == now.Date)
				{
					return basWatch.WATCH_STATE[i].State == 0 ? 1 : basWatch.WATCH_STATE[i].State;
				}
				basWatch.WATCH_STATE[i].CheckedDay = now.Date;
				DateTime lastWrite = basWatch.LastWrite_Get(rule.WatchFile);
				error = lastWrite < time1 || lastWrite > time2;
				break;
			}
			case basSet.WATCH_TYPE.WATCH_UPDATE:
			{
				DateTime lastWrite = basWatch.LastWrite_Get(rule.WatchFile);
				error = lastWrite != basWatch.WATCH_STATE[i].LastWrite;
				basWatch.WATCH_STATE[i].LastWrite = lastWrite;
				break;
			}
			case basSet.WATCH_TYPE.WATCH_EXISTS:
				error = File.Exists(rule.WatchFile) || Directory.Exists(rule.WatchFile);
				break;
			case basSet.WATCH_TYPE.WATCH_NOT_EXISTS:
				error = !File.Exists(rule.WatchFile) && !Directory.Exists(rule.WatchFile);
				break;
			case basSet.WATCH_TYPE.WATCH_NOT_EXEC:
				error = !basWatch.Process_IsRunning(rule.WatchFile);
				break;
			case basSet.WATCH_TYPE.WATCH_EXEC:
				error = basWatch.Process_IsRunning(rule.WatchFile);
				break;
			case basSet.WATCH_TYPE.WATCH_PING:
				return basWatch.Ping_Check(i, now);
			default:
				return 0;
			}
			return error ? 2 : 1;
		}

		/// <summary>
		/// Starts a ping when one is due (every 30 or 60 s by cPingInterval) and reads its answer.
		/// </summary>
		private static int Ping_Check(int i, DateTime now)
		{
			clsPing_Async ping = basSet.WATCH_PING[i];
			if (ping == null)
			{
				return 0;
			}
			int result = 0;
			switch (ping.ResultGet)
			{
			case clsPing_Async.PING_RESULT.PING_OK:
				result = 1;
				break;
			case clsPing_Async.PING_RESULT.PING_ERROR:
				result = 2;
				break;
			}
			if (now >= basWatch.WATCH_STATE[i].NextPing && ping.ping_send())
			{
				basWatch.WATCH_STATE[i].NextPing = now.AddSeconds(basSet.wAPP_SET.cPingInterval == 0 ? 30 : 60);
			}
			return result;
		}

		/// <summary>Last write time of the file; DateTime.MinValue when it does not exist.</summary>
		private static DateTime LastWrite_Get(string file)
		{
			return !string.IsNullOrEmpty(file) && File.Exists(file) ? File.GetLastWriteTime(file) : DateTime.MinValue;
		}

		/// <summary>True when a process runs the program file (full path; the name alone when the path cannot be read).</summary>
		private static bool Process_IsRunning(string file)
		{
			foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(file)))
			{
				try
				{
					if (string.Equals(process.MainModule.FileName, file, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}
				catch (Exception)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>"【name】 " as in the test mail; 監視名称未設定 without a name.</summary>
		private static string Subject_Head()
		{
			return "【" + (Operators.CompareString(basSet.wAPP_SET.cSystemName, "", false) == 0 ? "監視名称未設定" : basSet.wAPP_SET.cSystemName) + "】 ";
		}

		/// <summary>
		/// What a new error of rule i does besides the window: the alert mail to every recipient
		/// (pMailSw) with the rule's attachments and capture, the auto reset of 時刻範囲 and
		/// 更新されたら after their mail, and the saved capture (pCaptiure). Returns the mail's
		/// error text ("" when sent or not sent).
		/// </summary>
		public static string Error_Notice(int i, DateTime now)
		{
			basSet.WatchSetType rule = basSet.WATCH_SET[i];
			string result = "";
			if (basSet.wNOTICE.pMailSw == 1)
			{
				string body = rule.WatchMsg + "\r\n\r\n監視方法：" + basSet.WATCH_TYPE_STR[(int)rule.WatchType] + "\r\n監視対象：" + rule.WatchFile + "\r\n発生日時：" + now.ToString("yyyy/MM/dd HH:mm:ss");
				result = basMail.MailSend(basSet.MAIL_LIST, basWatch.Subject_Head() + "監視情報メール（エラー）", body, rule.WatchAttchFile, rule.WatchAttchComp, rule.WatchCapture == 1);
				if (Operators.CompareString(result, "", false) == 0 && basSet.wNOTICE.pMail_AutoResetSw == 1
					&& (rule.WatchType == basSet.WATCH_TYPE.WATCH_NOT_UPDATE2 || rule.WatchType == basSet.WATCH_TYPE.WATCH_UPDATE))
				{
					basWatch.WATCH_STATE[i].State = 1;
				}
			}
			if (basSet.wNOTICE.pCaptiure == 1)
			{
				basWatch.Capture_Save(now);
			}
			return result;
		}

		/// <summary>Saves a capture in CaptureDir and keeps the newest pCaptiureCt of them.</summary>
		public static void Capture_Save(DateTime now)
		{
			basMail.ScreenCapture_Save(CommonHelpers.CaptureDir() + now.ToString("yyyyMMddHHmmssfff"));
			List<FileInfo> files = new List<FileInfo>(new DirectoryInfo(CommonHelpers.CaptureDir()).GetFiles());
			files.Sort((a, b) => b.LastWriteTime.CompareTo(a.LastWriteTime) != 0 ? b.LastWriteTime.CompareTo(a.LastWriteTime) : string.CompareOrdinal(b.Name, a.Name));
			for (int i = basSet.wNOTICE.pCaptiureCt; i < files.Count; i++)
			{
				files[i].Delete();
			}
		}

		/// <summary>Clears every error (エラー解除).</summary>
		public static void Error_Reset()
		{
			for (int i = 0; i < basSet.WATCH_SET_MAX; i++)
			{
				if (basWatch.WATCH_STATE[i].State == 2)
				{
					basWatch.WATCH_STATE[i].State = 1;
				}
			}
		}

		/// <summary>True when HHmm matches one of the "/"-joined HHMM patterns, "?" matching any digit.</summary>
		public static bool TimedMail_Match(string patterns, string hhmm)
		{
			foreach (string pattern in Strings.Split(patterns, "/", -1, CompareMethod.Binary))
			{
				if (pattern.Length == 4 && LikeOperator.LikeString(hhmm, pattern.Replace("?", "#"), CompareMethod.Binary))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sends the timed mail once in each minute that matches tMailTime: the state of every
		/// enabled rule, with tMailAttchFile and the capture. Returns the mail's error text, or
		/// null when no mail was due.
		/// </summary>
		public static string TimedMail_Check(DateTime now)
		{
			string minute = now.ToString("yyyyMMddHHmm");
			if (basSet.wNOTICE.tMailSw != 1 || Operators.CompareString(basWatch.TIMED_MAIL_MINUTE, minute, false) == 0
				|| !basWatch.TimedMail_Match(basSet.wNOTICE.tMailTime, now.ToString("HHmm")))
			{
				return null;
			}
			basWatch.TIMED_MAIL_MINUTE = minute;
			StringBuilder body = new StringBuilder("監視状況（" + now.ToString("yyyy/MM/dd HH:mm") + "）\r\n");
			for (int i = 0; i < basSet.WATCH_SET_MAX; i++)
			{
				basSet.WatchSetType rule = basSet.WATCH_SET[i];
				if (basWatch.Rule_Enabled(i))
				{
					body.Append("\r\n" + basWatch.State_Text(i) + "　" + basSet.WATCH_TYPE_STR[(int)rule.WatchType] + "　" + rule.WatchFile);
				}
			}
			return basMail.MailSend(basSet.MAIL_LIST, basWatch.Subject_Head() + "監視情報メール（定時）", body.ToString(), basSet.wNOTICE.tMailAttchFile, basSet.wNOTICE.tMailAttchComp, basSet.wNOTICE.tMailCapture == 1);
		}

		public static string State_Text(int i)
		{
			switch (basWatch.WATCH_STATE[i].State)
			{
			case 1:
				return "正常";
			case 2:
				return "エラー";
			default:
				return "－";
			}
		}
	}
}
