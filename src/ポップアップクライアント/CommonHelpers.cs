using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ポップアップクライアント
{
	/// <summary>
	/// Shared helpers of the forms and basSet: settings folders and files, INI access, the message
	/// box, path and text checks, and window placement.
	/// </summary>
	internal static class CommonHelpers
	{
		/// <summary>
		/// In/out block of frmMsgBox: MsgBoxEx fills Prompt, Button and Title, the form sets Result.
		/// </summary>
		public static MSGBOX_WORK_TYPE MSGBOX_WORK;

		public struct MSGBOX_WORK_TYPE
		{
			public string Prompt;

			public MsgBoxStyle Button;

			public string Title;

			public MsgBoxResult Result;
		}

		/// <summary>The settings folder, with its trailing separator.</summary>
		public static string SetRootDir()
		{
			return basSet.SETTING_PATH;
		}

		public static string LogDir()
		{
			return basSet.SETTING_PATH + "log" + Path.DirectorySeparatorChar;
		}

		public static string HtmlDir()
		{
			return basSet.SETTING_PATH + "html" + Path.DirectorySeparatorChar;
		}

		/// <summary>Where mail attachments are staged and zipped.</summary>
		public static string WorkDir()
		{
			return basSet.SETTING_PATH + "work" + Path.DirectorySeparatorChar;
		}

		public static string CaptureDir()
		{
			return basSet.SETTING_PATH + "capture" + Path.DirectorySeparatorChar;
		}

		/// <summary>INI file of the [SET] and [MAIL] sections; the rules stay in WatchSet.dat.</summary>
		public static string WatchSet_FileName()
		{
			return SetRootDir() + "WatchSet.ini";
		}

		public static string MailList_FileName()
		{
			return SetRootDir() + "MailList.dat";
		}

		/// <summary>INI file of remembered folders and window positions.</summary>
		public static string PopupMemo_FileName()
		{
			return SetRootDir() + "PopupMemo.ini";
		}

		public static bool FileExists(string path)
		{
			return File.Exists(path);
		}

		public static bool DirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

		/// <summary>Creates the folder and its parents; false when that fails.</summary>
		public static bool FMkDir(string path)
		{
			try
			{
				Directory.CreateDirectory(path);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Reads a value of an INI file: the text after "=", trimmed. "" for a missing file,
		/// section or key. Section and key names are compared without case.
		/// </summary>
		public static string IniFileRead(string file, string section, string key)
		{
			if (!File.Exists(file))
			{
				return "";
			}
			string current = null;
			foreach (string line in File.ReadAllLines(file, Encoding.Default))
			{
				string text = line.Trim();
				if (text.StartsWith("[") && text.EndsWith("]"))
				{
					current = text.Substring(1, text.Length - 2).Trim();
				}
				else if (current != null && string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
				{
					int eq = text.IndexOf('=');
					if (eq > 0 && string.Equals(text.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					{
						return text.Substring(eq + 1).Trim();
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Writes a value to an INI file, replacing the key or adding it at the end of its section;
		/// the file and the section are created when missing.
		/// </summary>
		public static void IniFileWrite(string file, string section, string key, string value)
		{
			List<string> lines = File.Exists(file) ? new List<string>(File.ReadAllLines(file, Encoding.Default)) : new List<string>();
			string entry = key + "=" + value;
			int insert = -1;
			string current = null;
			for (int i = 0; i < lines.Count; i++)
			{
				string text = lines[i].Trim();
				if (text.StartsWith("[") && text.EndsWith("]"))
				{
					current = text.Substring(1, text.Length - 2).Trim();
				}
				else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase))
				{
					int eq = text.IndexOf('=');
					if (eq > 0 && string.Equals(text.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					{
						lines[i] = entry;
						File.WriteAllLines(file, lines, Encoding.Default);
						return;
					}
				}
				if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && text != "")
				{
					insert = i + 1;
				}
			}
			if (insert < 0)
			{
				lines.Add("[" + section + "]");
				insert = lines.Count;
			}
			lines.Insert(insert, entry);
			File.WriteAllLines(file, lines, Encoding.Default);
		}

		/// <summary>Shows frmMsgBox modally over the active form and returns the button pressed.</summary>
		public static MsgBoxResult MsgBoxEx(string prompt, MsgBoxStyle buttons, string title, bool opt = false)
		{
			MSGBOX_WORK.Prompt = prompt;
			MSGBOX_WORK.Button = buttons;
			MSGBOX_WORK.Title = title;
			MSGBOX_WORK.Result = (MsgBoxResult)(-1);
			using (frmMsgBox frm = new frmMsgBox())
			{
				frm.ShowDialog(Form.ActiveForm);
			}
			return MSGBOX_WORK.Result;
		}

		/// <summary>True for an address that the mail library accepts.</summary>
		public static bool IsValidMailAddress(string address)
		{
			return DRADETEC.Writer.MailAddressCollection.IsAddressPattern(address);
		}

		/// <summary>True when the text holds a full-width character.</summary>
		public static bool IsZenkaku(ref string s)
		{
			return Encoding.GetEncoding(932).GetByteCount(s) != s.Length;
		}

		/// <summary>Splits a full path into its folder and its file name; a root stays a root.</summary>
		public static void SplitPath(string full, ref string dir, ref string file)
		{
			dir = Path.GetDirectoryName(full) ?? Path.GetPathRoot(full);
			file = Path.GetFileName(full);
		}

		/// <summary>
		/// Splits a "/"-joined list of full paths: on Windows no path holds a "/"; on Unix each
		/// starts with one, so the separator is a "/" that another "/" follows.
		/// </summary>
		public static string[] SplitAttachList(string list)
		{
			return Path.DirectorySeparatorChar == '/' ? Regex.Split(list, "/(?=/)") : list.Split('/');
		}

		/// <summary>
		/// Places a dialog: -9999 centres it on the screen, other coordinates put it there. The
		/// window is kept inside the working area.
		/// </summary>
		public static void WindowPosSet(Form f, int left, int top)
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			if (left == -9999 || top == -9999)
			{
				left = area.Left + (area.Width - f.Width) / 2;
				top = area.Top + (area.Height - f.Height) / 2;
			}
			f.Left = Math.Max(area.Left, Math.Min(left, area.Right - f.Width));
			f.Top = Math.Max(area.Top, Math.Min(top, area.Bottom - f.Height));
		}
	}
}
