using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	[StandardModule]
	internal sealed class basSet
	{
		private const string NOTICE_SEC = "NOTICE";

		private const string MAIL_SEC = "MAIL";

		private const string EncDec_Pass = "AaBbCcDdEeFfGg";

		public static string[] WATCH_TYPE_STR;

		public const string WATCH_SET_FILE = "WatchSet.dat";

		public const int WATCH_SET_MAX = 50;

		public static basSet.WatchSetType[] WATCH_SET;

		public static clsPing_Async[] WATCH_PING;

		public const string NOTICE_SET_FILE = "NoticeSet.dat";

		public static basSet.NOTICE_TYPE wNOTICE;

		public static int SET_SHOW_SW;

		public static int WAV_OUT_SW;

		public const int START_FIRST_SECOND = 1;

		public static basSet.APP_SET_TYPE wAPP_SET;

		public static basSet.MAIL_SET_DEF MAIL_SET;

		public const int MAIL_LIST_NUM = 20;

		public static List<string> MAIL_LIST;

		public static string SETTING_PATH;

		public static string EXEC_PATH;

		public static string TEST_MAIL_ADR;

		static basSet()
		{
			basSet.WATCH_TYPE_STR = new string[]
			{
				"－",
				"更新されなかったらエラー（一定時間間隔）",
				"更新されなかったらエラー（時刻指定）",
				"更新されたらエラー",
				"存在したらエラー",
				"存在しなかったらエラー",
				"起動していなかったらエラー",
				"起動していたらエラー",
				"Ｐｉｎｇチェック"
			};
			// Fixed to WATCH_SET_MAX slots. The read, write and ValidOne loops hard-code indices
			// 0-49, so changing the size means changing those bounds too.
			basSet.WATCH_SET = new basSet.WatchSetType[50];
			basSet.WATCH_PING = new clsPing_Async[50];
			basSet.MAIL_LIST = new List<string>();
		}

		/// <summary>
		/// Creates the root, log, HTML, work and capture folders in this order, stopping at the
		/// first folder that cannot be created after showing its path. Returns false in that case,
		/// so later folders are not attempted.
		/// </summary>
		public static bool AppStartUp()
		{
			// The trailing separator is part of both paths, so callers join file names directly
			// without a separator.
			basSet.EXEC_PATH = Application.StartupPath + System.IO.Path.DirectorySeparatorChar;
			basSet.SETTING_PATH = basSet.EXEC_PATH + "wdata" + System.IO.Path.DirectorySeparatorChar;
			bool result;
			bool flag;
			if (!CommonHelpers.DirectoryExists(CommonHelpers.SetRootDir()))
			{
				flag = CommonHelpers.FMkDir(CommonHelpers.SetRootDir());
				if (!flag)
				{
					Interaction.MsgBox("設定を保存するフォルダの作成に失敗しました！\r\n" + CommonHelpers.SetRootDir(), MsgBoxStyle.Critical, null);
					result = false;
					return result;
				}
			}
			if (!CommonHelpers.DirectoryExists(CommonHelpers.LogDir()))
			{
				flag = CommonHelpers.FMkDir(CommonHelpers.LogDir());
				if (!flag)
				{
					Interaction.MsgBox("ログを保存するフォルダの作成に失敗しました！\r\n" + CommonHelpers.LogDir(), MsgBoxStyle.Critical, null);
					result = false;
					return result;
				}
			}
			if (!CommonHelpers.DirectoryExists(CommonHelpers.HtmlDir()))
			{
				flag = CommonHelpers.FMkDir(CommonHelpers.HtmlDir());
				if (!flag)
				{
					Interaction.MsgBox("ＨＴＭＬを保存するフォルダの作成に失敗しました！\r\n" + CommonHelpers.HtmlDir(), MsgBoxStyle.Critical, null);
					result = false;
					return result;
				}
			}
			if (!CommonHelpers.DirectoryExists(CommonHelpers.WorkDir()))
			{
				flag = CommonHelpers.FMkDir(CommonHelpers.WorkDir());
				if (!flag)
				{
					Interaction.MsgBox("ワークフォルダの作成に失敗しました！\r\n" + CommonHelpers.WorkDir(), MsgBoxStyle.Critical, null);
					result = false;
					return result;
				}
			}
			if (!CommonHelpers.DirectoryExists(CommonHelpers.CaptureDir()))
			{
				flag = CommonHelpers.FMkDir(CommonHelpers.CaptureDir());
				if (!flag)
				{
					Interaction.MsgBox("キャプチャフォルダの作成に失敗しました！\r\n" + CommonHelpers.CaptureDir(), MsgBoxStyle.Critical, null);
					result = false;
					return result;
				}
			}
			result = true;
			return result;
		}

		/// <summary>
		/// Rewrites WatchSet.dat from scratch with one line per non-empty slot, in slot order. Keys
		/// are written as KEY|value pairs joined by commas, and only the keys the rule type needs
		/// are included.
		/// </summary>
		public static void WatchSet_Write()
		{
			string text = CommonHelpers.SetRootDir();
			int num = FileSystem.FreeFile();
			string text2 = "";
			FileSystem.FileOpen(num, text + "WatchSet.dat", OpenMode.Output, OpenAccess.Write, OpenShare.Default, -1);
			int num2 = 0;
			int num3;
			do
			{
				num3 = num2;
				bool flag = basSet.WATCH_SET[num3].WatchType != basSet.WATCH_TYPE.WATCH_NONE;
				if (flag)
				{
					text2 = string.Concat(new string[]
					{
						"TYPE|",
						Conversions.ToString((int)basSet.WATCH_SET[num3].WatchType),
						",FILE|",
						basSet.WATCH_SET[num3].WatchFile,
						",VALID|",
						Conversions.ToString(basSet.WATCH_SET[num3].WatchValid)
					});
					// MIN is stored only for the interval type and TIME1/TIME2 only for the
					// time-of-day type. Other types never save these fields, so switching a rule's
					// type drops them on the next save.
					switch (basSet.WATCH_SET[num3].WatchType)
					{
					case basSet.WATCH_TYPE.WATCH_NOT_UPDATE1:
						text2 = text2 + ",MIN|" + Conversions.ToString(basSet.WATCH_SET[num3].WatchUpdMinute);
						break;
					case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
						text2 = string.Concat(new string[]
						{
							text2,
							",TIME1|",
							basSet.time_MMchh_to_MMhh(basSet.WATCH_SET[num3].WatchUpdTime1),
							",TIME2|",
							basSet.time_MMchh_to_MMhh(basSet.WATCH_SET[num3].WatchUpdTime2)
						});
						break;
					}
					text2 = text2 + ",MSG|" + basSet.WATCH_SET[num3].WatchMsg;
					// The attachment pair is written only when a file is set, so ATTCH_COMP is
					// lost when the file is empty.
					bool flag2 = Operators.CompareString(basSet.WATCH_SET[num3].WatchAttchFile, "", false) != 0;
					if (flag2)
					{
						text2 = string.Concat(new string[]
						{
							text2,
							",ATTCH_FILE|",
							basSet.WATCH_SET[num3].WatchAttchFile,
							",ATTCH_COMP|",
							Conversions.ToString(basSet.WATCH_SET[num3].WatchAttchComp)
						});
					}
					bool flag3 = basSet.WATCH_SET[num3].WatchCapture != 0;
					if (flag3)
					{
						text2 += ",ATTCH_CAPTURE|1";
					}
					FileSystem.PrintLine(num, new object[]
					{
						text2
					});
				}
				num2 = checked(num3 + 1);
			}
			while (num2 <= 49);
			FileSystem.FileClose(new int[]
			{
				num
			});
		}

		public static void WatchSet_Read()
		{
			string text = CommonHelpers.SetRootDir();
			int num = FileSystem.FreeFile();
			int num2 = 0;
			// Blank rule used both to clear all 50 slots and as the starting state for each parsed
			// line.
			basSet.WatchSetType struWatchSet = default(basSet.WatchSetType);
			struWatchSet.WatchType = basSet.WATCH_TYPE.WATCH_NONE;
			struWatchSet.WatchValid = 0;
			struWatchSet.WatchFile = "";
			struWatchSet.WatchUpdMinute = 0;
			struWatchSet.WatchUpdTime1 = "";
			struWatchSet.WatchUpdTime2 = "";
			struWatchSet.WatchMsg = "";
			struWatchSet.WatchAttchFile = "";
			struWatchSet.WatchAttchComp = 0;
			struWatchSet.WatchCapture = 0;
			basSet.WatchSetType emptyWatchSet = struWatchSet;
			int num3 = 0;
			do
			{
				basSet.WATCH_SET[num3] = struWatchSet;
				num3 = checked(num3 + 1);
			}
			while (num3 <= 49);
			ProjectData.ClearProjectError();
			try
			{
				bool flag = !CommonHelpers.FileExists(text + "WatchSet.dat");
				if (!flag)
				{
					FileSystem.FileOpen(num, text + "WatchSet.dat", OpenMode.Input, OpenAccess.Read, OpenShare.Default, -1);
					while (!FileSystem.EOF(num))
					{
						string line = FileSystem.LineInput(num);
						string[] array = basSet.SetFields_Join(Strings.Split(line, ",", -1, CompareMethod.Binary));
						// Each line starts from a blank rule, so keys missing from the line keep
						// their defaults instead of carrying over from the previous line.
						struWatchSet = emptyWatchSet;
						bool flag2 = true;
						int num4 = array.Length - 1;
						num3 = 0;
						while (num3 <= num4)
						{
							// A field splits at its first "|" only, so a value may itself hold "|";
							// a "," in a value was joined back by SetFields_Join.
							string[] array2 = Strings.Split(array[num3], "|", 2, CompareMethod.Binary);
							bool flag3 = array2.Length == 2;
							if (flag3)
							{
								string a = array2[0].Trim();
								bool flag4 = Operators.CompareString(a, "TYPE", false) == 0;
								if (flag4)
								{
									// Conversion.Val reads the leading number and yields 0 for
									// text, so an unparsable TYPE becomes WATCH_NONE and the rule
									// is dropped below. Values too large for int throw
									// OverflowException under checked and end the whole read.
									struWatchSet.WatchType = (basSet.WATCH_TYPE)checked((int)Math.Round(Conversion.Val(array2[1])));
								}
								else
								{
									bool flag5 = Operators.CompareString(a, "VALID", false) == 0;
									if (flag5)
									{
										struWatchSet.WatchValid = checked((int)Math.Round(Conversion.Val(array2[1])));
									}
									else
									{
										bool flag6 = Operators.CompareString(a, "FILE", false) == 0;
										if (flag6)
										{
											struWatchSet.WatchFile = array2[1].Trim();
										}
										else
										{
											bool flag7 = Operators.CompareString(a, "MIN", false) == 0;
											if (flag7)
											{
												struWatchSet.WatchUpdMinute = checked((int)Math.Round(Conversion.Val(array2[1])));
											}
											else
											{
												bool flag8 = Operators.CompareString(a, "TIME1", false) == 0;
												if (flag8)
												{
													struWatchSet.WatchUpdTime1 = basSet.time_MMhh_to_MMchh(array2[1].Trim());
												}
												else
												{
													bool flag9 = Operators.CompareString(a, "TIME2", false) == 0;
													if (flag9)
													{
														struWatchSet.WatchUpdTime2 = basSet.time_MMhh_to_MMchh(array2[1].Trim());
													}
													else
													{
														bool flag10 = Operators.CompareString(a, "MSG", false) == 0;
														if (flag10)
														{
															struWatchSet.WatchMsg = array2[1].Trim();
														}
														else
														{
															bool flag11 = Operators.CompareString(a, "ATTCH_FILE", false) == 0;
															if (flag11)
															{
																struWatchSet.WatchAttchFile = array2[1].Trim();
															}
															else
															{
																bool flag12 = Operators.CompareString(a, "ATTCH_COMP", false) == 0;
																if (flag12)
																{
																	struWatchSet.WatchAttchComp = checked((int)Math.Round(Conversion.Val(array2[1])));
																}
																else
																{
																	bool flag13 = Operators.CompareString(a, "ATTCH_CAPTURE", false) == 0;
																	if (flag13)
																	{
																		// Presence of the key alone enables capture; its
																		// value is not read, matching the writer, which
																		// emits the key only when capture is on.
																		struWatchSet.WatchCapture = 1;
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
							num3 = checked(num3 + 1);
						}
						// Only the time-of-day type is checked: both times must have come back as
						// "hh:mm" (five characters), which time_MMhh_to_MMchh only produces from a
						// four-character stored value. Otherwise the rule is dropped by turning it
						// into WATCH_NONE.
						switch (struWatchSet.WatchType)
						{
						case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
							flag2 = (flag2 & (struWatchSet.WatchUpdTime1.Length == 5) & (struWatchSet.WatchUpdTime2.Length == 5));
							break;
						}
						bool flag14 = !flag2;
						if (flag14)
						{
							struWatchSet.WatchType = basSet.WATCH_TYPE.WATCH_NONE;
						}
						// Kept rules are packed from index 0 in file order, so blank lines,
						// malformed lines and WATCH_NONE entries leave no gaps. Reading stops
						// after 50 rules; further lines are ignored.
						bool flag15 = struWatchSet.WatchType != basSet.WATCH_TYPE.WATCH_NONE;
						if (flag15)
						{
							basSet.WATCH_SET[num2] = struWatchSet;
							num2 = checked(num2 + 1);
							bool flag16 = num2 == 50;
							if (flag16)
							{
								break;
							}
						}
					}
					FileSystem.FileClose(new int[]
					{
						num
					});
					// Without a license (licOk == 0) at most one rule stays enabled; see
					// WatchSet_ValidOne.
					bool flag17 = basLicense.wLICENSE.licOk == 0;
					if (flag17)
					{
						basSet.WatchSet_ValidOne();
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				FileSystem.FileClose(new int[0]);
				Interaction.MsgBox("監視設定の読み込みに失敗しました！\r\n" + text + "WatchSet.dat", MsgBoxStyle.Critical, null);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Joins back the pieces of a settings line split at ",": a piece without "|" is the rest
		/// of the value before it, so a file name that holds "," reads back whole.
		/// </summary>
		private static string[] SetFields_Join(string[] pieces)
		{
			List<string> fields = new List<string>();
			foreach (string piece in pieces)
			{
				if (fields.Count != 0 && Strings.InStr(piece, "|") == 0)
				{
					fields[fields.Count - 1] = fields[fields.Count - 1] + "," + piece;
				}
				else
				{
					fields.Add(piece);
				}
			}
			return fields.ToArray();
		}

		/// <summary>
		/// Leaves only the first enabled rule enabled and clears WatchValid on every later enabled
		/// one. Returns 1 if any rule was switched off, else 0. Unused slots (WATCH_NONE) are
		/// skipped.
		/// </summary>
		public static int WatchSet_ValidOne()
		{
			int num = 0;
			int num2 = 0;
			int num3 = 0;
			int num4;
			do
			{
				num4 = num3;
				bool flag = basSet.WATCH_SET[num4].WatchType != basSet.WATCH_TYPE.WATCH_NONE;
				if (flag)
				{
					bool flag2 = basSet.WATCH_SET[num4].WatchValid == 1;
					if (flag2)
					{
						bool flag3 = num == 0;
						if (flag3)
						{
							num = 1;
						}
						else
						{
							basSet.WATCH_SET[num4].WatchValid = 0;
							num2 = 1;
						}
					}
				}
				num3 = checked(num3 + 1);
			}
			while (num3 <= 49);
			return num2;
		}

		/// <summary>
		/// Converts a stored four-character time to display form, e.g. "0930" becomes "09:30". Any
		/// other length gives "", which makes a WATCH_NOT_UPDATE2 rule invalid on read.
		/// </summary>
		private static string time_MMhh_to_MMchh(string wTime)
		{
			string result;
			bool flag = wTime.Length == 4;
			if (flag)
			{
				result = Strings.Left(wTime, 2) + ":" + Strings.Right(wTime, 2);
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Inverse of time_MMhh_to_MMchh: takes the first two and last two characters, so "09:30"
		/// becomes "0930". Input shorter than four characters is not padded, so the result can be
		/// too short to survive the next read.
		/// </summary>
		private static string time_MMchh_to_MMhh(string wTime)
		{
			return Strings.Left(wTime, 2) + Strings.Right(wTime, 2);
		}

		public static void AppSet_Read()
		{
			string iniFile = CommonHelpers.WatchSet_FileName();
			basSet.wAPP_SET.cSystemName = CommonHelpers.IniFileRead(iniFile, "SET", "SYSTEM_NAME").Trim();
			// Missing values fall back to defaults, and out-of-range values are reset: interval
			// 5-60 (default 10), capture extension 0-1 (0), capture quality 10-100 (40), ping
			// interval 0-1 (1), timeout 1-10 (2), retry 1-10 (3).
			string text = CommonHelpers.IniFileRead(iniFile, "SET", "INTERVAL");
			bool flag = Operators.CompareString(text, "", false) == 0;
			if (flag)
			{
				text = "10";
			}
			basSet.wAPP_SET.cInterval = checked((int)Math.Round(Conversion.Val(text)));
			// Both sides of | are always evaluated; this is a non-short-circuit range test, which
			// has the same result here because the operands have no side effects.
			bool flag2 = basSet.wAPP_SET.cInterval < 5 | basSet.wAPP_SET.cInterval > 60;
			if (flag2)
			{
				basSet.wAPP_SET.cInterval = 10;
			}
			basSet.wAPP_SET.cScrCap_Ext = checked((int)Math.Round(Conversion.Val(CommonHelpers.IniFileRead(iniFile, "SET", "SCRCAP_EXT"))));
			bool flag3 = basSet.wAPP_SET.cScrCap_Ext < 0 | basSet.wAPP_SET.cScrCap_Ext > 1;
			if (flag3)
			{
				basSet.wAPP_SET.cScrCap_Ext = 0;
			}
			basSet.wAPP_SET.cScrCap_Quality = checked((int)Math.Round(Conversion.Val(CommonHelpers.IniFileRead(iniFile, "SET", "SCRCAP_QT"))));
			bool flag4 = basSet.wAPP_SET.cScrCap_Quality < 10 | basSet.wAPP_SET.cScrCap_Quality > 100;
			if (flag4)
			{
				basSet.wAPP_SET.cScrCap_Quality = 40;
			}
			text = CommonHelpers.IniFileRead(iniFile, "SET", "PING_INTERVAL");
			bool flag5 = Operators.CompareString(text, "", false) == 0;
			if (flag5)
			{
				text = "1";
			}
			basSet.wAPP_SET.cPingInterval = checked((int)Math.Round(Conversion.Val(text)));
			// An empty PING_INTERVAL is first replaced with "1", so it is not read as 0, even
			// though 0 is in range.
			bool flag6 = basSet.wAPP_SET.cPingInterval < 0 | basSet.wAPP_SET.cPingInterval > 1;
			if (flag6)
			{
				basSet.wAPP_SET.cPingInterval = 1;
			}
			basSet.wAPP_SET.cPingTimeout = checked((int)Math.Round(Conversion.Val(CommonHelpers.IniFileRead(iniFile, "SET", "PING_TIMEOUT"))));
			bool flag7 = basSet.wAPP_SET.cPingTimeout < 1 | basSet.wAPP_SET.cPingTimeout > 10;
			if (flag7)
			{
				basSet.wAPP_SET.cPingTimeout = 2;
			}
			basSet.wAPP_SET.cPingRetry = checked((int)Math.Round(Conversion.Val(CommonHelpers.IniFileRead(iniFile, "SET", "PING_RETRY"))));
			bool flag8 = basSet.wAPP_SET.cPingRetry < 1 | basSet.wAPP_SET.cPingRetry > 10;
			if (flag8)
			{
				basSet.wAPP_SET.cPingRetry = 3;
			}
		}

		public static void AppSet_Write()
		{
			string iniFile = CommonHelpers.WatchSet_FileName();
			CommonHelpers.IniFileWrite(iniFile, "SET", "SYSTEM_NAME", basSet.wAPP_SET.cSystemName);
			CommonHelpers.IniFileWrite(iniFile, "SET", "INTERVAL", Conversions.ToString(basSet.wAPP_SET.cInterval));
			CommonHelpers.IniFileWrite(iniFile, "SET", "SCRCAP_EXT", Conversions.ToString(basSet.wAPP_SET.cScrCap_Ext));
			CommonHelpers.IniFileWrite(iniFile, "SET", "SCRCAP_QT", Conversions.ToString(basSet.wAPP_SET.cScrCap_Quality));
			CommonHelpers.IniFileWrite(iniFile, "SET", "PING_INTERVAL", Conversions.ToString(basSet.wAPP_SET.cPingInterval));
			CommonHelpers.IniFileWrite(iniFile, "SET", "PING_TIMEOUT", Conversions.ToString(basSet.wAPP_SET.cPingTimeout));
			CommonHelpers.IniFileWrite(iniFile, "SET", "PING_RETRY", Conversions.ToString(basSet.wAPP_SET.cPingRetry));
		}

		/// <summary>
		/// Defaults are set before the file is read, so keys missing from the file, or a missing
		/// file, leave these values. Keys may appear on any line and in any order; a later
		/// occurrence of a key overwrites an earlier one.
		/// </summary>
		public static void PopupSet_Read()
		{
			string text = CommonHelpers.SetRootDir();
			int num = FileSystem.FreeFile();
			basSet.wNOTICE.pPopupSw = 1;
			basSet.wNOTICE.pWavSw = 1;
			basSet.wNOTICE.pWavCnt = 1;
			basSet.wNOTICE.pWavSec = 5;
			basSet.wNOTICE.pMailSw = 0;
			basSet.wNOTICE.pMail_AutoResetSw = 0;
			basSet.wNOTICE.pCaptiure = 0;
			basSet.wNOTICE.pCaptiureCt = 10;
			basSet.wNOTICE.tMailSw = 0;
			basSet.wNOTICE.tMailTime = "";
			basSet.wNOTICE.tMailAttchFile = "";
			basSet.wNOTICE.tMailAttchComp = 0;
			basSet.wNOTICE.tMailCapture = 0;
			ProjectData.ClearProjectError();
			try
			{
				bool flag = !CommonHelpers.FileExists(text + "NoticeSet.dat");
				if (!flag)
				{
					FileSystem.FileOpen(num, text + "NoticeSet.dat", OpenMode.Input, OpenAccess.Read, OpenShare.Default, -1);
					while (!FileSystem.EOF(num))
					{
						string line = FileSystem.LineInput(num);
						string[] array = basSet.SetFields_Join(Strings.Split(line, ",", -1, CompareMethod.Binary));
						int num2 = 0;
						int num3 = array.Length - 1;
						int num4 = num2;
						while (num4 <= num3)
						{
							string[] array2 = Strings.Split(array[num4], "|", 2, CompareMethod.Binary);
							bool flag2 = array2.Length == 2;
							if (flag2)
							{
								string a = array2[0].Trim();
								bool flag3 = Operators.CompareString(a, "POPUP", false) == 0;
								if (flag3)
								{
									basSet.wNOTICE.pPopupSw = checked((int)Math.Round(Conversion.Val(array2[1])));
								}
								else
								{
									bool flag4 = Operators.CompareString(a, "SOUND", false) == 0;
									if (flag4)
									{
										basSet.wNOTICE.pWavSw = checked((int)Math.Round(Conversion.Val(array2[1])));
									}
									else
									{
										bool flag5 = Operators.CompareString(a, "SOUND_CNT", false) == 0;
										if (flag5)
										{
											basSet.wNOTICE.pWavCnt = checked((int)Math.Round(Conversion.Val(array2[1])));
										}
										else
										{
											bool flag6 = Operators.CompareString(a, "SOUND_SEC", false) == 0;
											if (flag6)
											{
												basSet.wNOTICE.pWavSec = checked((int)Math.Round(Conversion.Val(array2[1])));
											}
											else
											{
												bool flag7 = Operators.CompareString(a, "MAIL_ERR", false) == 0;
												if (flag7)
												{
													basSet.wNOTICE.pMailSw = checked((int)Math.Round(Conversion.Val(array2[1])));
												}
												else
												{
													bool flag8 = Operators.CompareString(a, "MAIL_AUTO_RESET", false) == 0;
													if (flag8)
													{
														basSet.wNOTICE.pMail_AutoResetSw = checked((int)Math.Round(Conversion.Val(array2[1])));
													}
													else
													{
														bool flag9 = Operators.CompareString(a, "SAVE_CAPTURE", false) == 0;
														if (flag9)
														{
															basSet.wNOTICE.pCaptiure = checked((int)Math.Round(Conversion.Val(array2[1])));
														}
														else
														{
															bool flag10 = Operators.CompareString(a, "SAVE_CAPTURE_CT", false) == 0;
															if (flag10)
															{
																basSet.wNOTICE.pCaptiureCt = checked((int)Math.Round(Conversion.Val(array2[1])));
															}
															else
															{
																bool flag11 = Operators.CompareString(a, "MAIL_TSW", false) == 0;
																if (flag11)
																{
																	basSet.wNOTICE.tMailSw = checked((int)Math.Round(Conversion.Val(array2[1])));
																}
																else
																{
																	bool flag12 = Operators.CompareString(a, "MAIL_TIME", false) == 0;
																	if (flag12)
																	{
																		basSet.wNOTICE.tMailTime = array2[1].Trim();
																	}
																	else
																	{
																		bool flag13 = Operators.CompareString(a, "MAIL_ATTCH_FILE", false) == 0;
																		if (flag13)
																		{
																			basSet.wNOTICE.tMailAttchFile = array2[1].Trim();
																		}
																		else
																		{
																			bool flag14 = Operators.CompareString(a, "MAIL_ATTCH_COMP", false) == 0;
																			if (flag14)
																			{
																				basSet.wNOTICE.tMailAttchComp = checked((int)Math.Round(Conversion.Val(array2[1])));
																			}
																			else
																			{
																				bool flag15 = Operators.CompareString(a, "MAIL_CAPTURE", false) == 0;
																				if (flag15)
																				{
																					basSet.wNOTICE.tMailCapture = checked((int)Math.Round(Conversion.Val(array2[1])));
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
							num4 = checked(num4 + 1);
						}
					}
					FileSystem.FileClose(new int[]
					{
						num
					});
					// Without a license the scheduled mail time is forced to "??00" regardless of
					// what was stored.
					bool flag16 = basLicense.wLICENSE.licOk == 0;
					if (flag16)
					{
						basSet.wNOTICE.tMailTime = "??00";
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				FileSystem.FileClose(new int[0]);
				Interaction.MsgBox("通知設定の読み込みに失敗しました！\r\n" + text + "NoticeSet.dat", MsgBoxStyle.Critical, null);
				ProjectData.ClearProjectError();
			}
		}

		/// <summary>
		/// Writes the fields the reader expects, grouped across several lines; the attachment line
		/// is skipped when no file is set, so the reader keeps its defaults for both of those keys.
		/// </summary>
		public static void PopupSet_Write()
		{
			string text = CommonHelpers.SetRootDir();
			int num = FileSystem.FreeFile();
			string text2 = "";
			FileSystem.FileOpen(num, text + "NoticeSet.dat", OpenMode.Output, OpenAccess.Write, OpenShare.Default, -1);
			text2 = string.Concat(new string[]
			{
				"POPUP|",
				Conversions.ToString(basSet.wNOTICE.pPopupSw),
				",SOUND|",
				Conversions.ToString(basSet.wNOTICE.pWavSw),
				",SOUND_CNT|",
				Conversions.ToString(basSet.wNOTICE.pWavCnt),
				",SOUND_SEC|",
				Conversions.ToString(basSet.wNOTICE.pWavSec),
				",MAIL_ERR|",
				Conversions.ToString(basSet.wNOTICE.pMailSw),
				",MAIL_AUTO_RESET|",
				Conversions.ToString(basSet.wNOTICE.pMail_AutoResetSw)
			});
			FileSystem.PrintLine(num, new object[]
			{
				text2
			});
			text2 = "SAVE_CAPTURE|" + Conversions.ToString(basSet.wNOTICE.pCaptiure) + ",SAVE_CAPTURE_CT|" + Conversions.ToString(basSet.wNOTICE.pCaptiureCt);
			FileSystem.PrintLine(num, new object[]
			{
				text2
			});
			text2 = "MAIL_TSW|" + Conversions.ToString(basSet.wNOTICE.tMailSw) + ",MAIL_TIME|" + basSet.wNOTICE.tMailTime.Trim();
			FileSystem.PrintLine(num, new object[]
			{
				text2
			});
			bool flag = Operators.CompareString(basSet.wNOTICE.tMailAttchFile, "", false) != 0;
			if (flag)
			{
				text2 = "MAIL_ATTCH_FILE|" + basSet.wNOTICE.tMailAttchFile + ",MAIL_ATTCH_COMP|" + Conversions.ToString(basSet.wNOTICE.tMailAttchComp);
				FileSystem.PrintLine(num, new object[]
				{
					text2
				});
			}
			text2 = "MAIL_CAPTURE|" + Conversions.ToString(basSet.wNOTICE.tMailCapture);
			FileSystem.PrintLine(num, new object[]
			{
				text2
			});
			FileSystem.FileClose(new int[]
			{
				num
			});
		}

		/// <summary>
		/// An empty PORT means 25, but a non-numeric one gives 0 through Conversion.Val. AUTH is
		/// limited to 0-4 and falls back to 0 outside that range.
		/// </summary>
		public static void MailSet_Read()
		{
			string text = "";
			string text2 = CommonHelpers.WatchSet_FileName();
			basSet.MAIL_SET.wSmtp = CommonHelpers.IniFileRead(text2, "MAIL", "SMTP");
			string text3 = CommonHelpers.IniFileRead(text2, "MAIL", "PORT");
			bool flag = Operators.CompareString(text3, "", false) == 0;
			if (flag)
			{
				basSet.MAIL_SET.wPort = 25;
			}
			else
			{
				basSet.MAIL_SET.wPort = checked((int)Math.Round(Conversion.Val(text3)));
			}
			basSet.MAIL_SET.wAuth = checked((int)Math.Round(Conversion.Val(CommonHelpers.IniFileRead(text2, "MAIL", "AUTH"))));
			bool flag2 = basSet.MAIL_SET.wAuth < 0 | basSet.MAIL_SET.wAuth > 4;
			if (flag2)
			{
				basSet.MAIL_SET.wAuth = 0;
			}
			basSet.MAIL_SET.wUser = CommonHelpers.IniFileRead(text2, "MAIL", "USERID");
			text = CommonHelpers.IniFileRead(text2, "MAIL", "PASSWD");
			bool flag3 = Operators.CompareString(text, "", false) != 0;
			if (flag3)
			{
				// If a stored password cannot be decrypted, it is treated as empty rather than
				// stopping the load.
				try
				{
					basSet.MAIL_SET.wPassword = passEncDec.DecryptString(text, "AaBbCcDdEeFfGg");
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					basSet.MAIL_SET.wPassword = "";
					ProjectData.ClearProjectError();
				}
			}
			else
			{
				basSet.MAIL_SET.wPassword = "";
			}
			basSet.MAIL_SET.wName = CommonHelpers.IniFileRead(text2, "MAIL", "NAME");
			basSet.MAIL_SET.wMailAdr = CommonHelpers.IniFileRead(text2, "MAIL", "MAILADR");
			text = CommonHelpers.IniFileRead(text2, "MAIL", "ZIP_PASSWORD");
			bool flag4 = Operators.CompareString(text, "", false) != 0;
			if (flag4)
			{
				try
				{
					basSet.MAIL_SET.wZipPassword = passEncDec.DecryptString(text, "AaBbCcDdEeFfGg");
				}
				catch (Exception ex3)
				{
					ProjectData.SetProjectError(ex3);
					basSet.MAIL_SET.wZipPassword = "";
					ProjectData.ClearProjectError();
				}
			}
			else
			{
				basSet.MAIL_SET.wZipPassword = "";
			}
		}

		public static void MailSet_Write()
		{
			string text = CommonHelpers.WatchSet_FileName();
			CommonHelpers.IniFileWrite(text, "MAIL", "SMTP", basSet.MAIL_SET.wSmtp);
			CommonHelpers.IniFileWrite(text, "MAIL", "PORT", Conversions.ToString(basSet.MAIL_SET.wPort));
			CommonHelpers.IniFileWrite(text, "MAIL", "AUTH", Conversions.ToString(basSet.MAIL_SET.wAuth));
			CommonHelpers.IniFileWrite(text, "MAIL", "USERID", basSet.MAIL_SET.wUser);
			string value;
			// Empty passwords are stored as empty strings, not encrypted, and MailSet_Read maps an
			// empty value back to "" without decrypting.
			bool flag = Operators.CompareString(basSet.MAIL_SET.wPassword, "", false) != 0;
			if (flag)
			{
				value = passEncDec.EncryptString(basSet.MAIL_SET.wPassword, "AaBbCcDdEeFfGg");
			}
			else
			{
				value = "";
			}
			CommonHelpers.IniFileWrite(text, "MAIL", "PASSWD", value);
			CommonHelpers.IniFileWrite(text, "MAIL", "NAME", basSet.MAIL_SET.wName);
			CommonHelpers.IniFileWrite(text, "MAIL", "MAILADR", basSet.MAIL_SET.wMailAdr);
			bool flag2 = Operators.CompareString(basSet.MAIL_SET.wZipPassword, "", false) != 0;
			if (flag2)
			{
				value = passEncDec.EncryptString(basSet.MAIL_SET.wZipPassword, "AaBbCcDdEeFfGg");
			}
			else
			{
				value = "";
			}
			CommonHelpers.IniFileWrite(text, "MAIL", "ZIP_PASSWORD", value);
		}

		/// <summary>
		/// Blank lines are skipped, so the list holds only non-empty entries. MAIL_LIST_NUM is not
		/// enforced when loading.
		/// </summary>
		public static void MailList_Read()
		{
			int num = FileSystem.FreeFile();
			string text = "";
			basSet.MAIL_LIST.Clear();
			bool flag = CommonHelpers.FileExists(CommonHelpers.MailList_FileName());
			if (flag)
			{
				FileSystem.FileOpen(num, CommonHelpers.MailList_FileName(), OpenMode.Input, OpenAccess.Read, OpenShare.Default, -1);
				try
				{
					while (!FileSystem.EOF(num))
					{
						text = FileSystem.LineInput(num);
						bool flag2 = Operators.CompareString(text, "", false) != 0;
						if (flag2)
						{
							basSet.MAIL_LIST.Add(text);
						}
					}
				}
				finally
				{
					FileSystem.FileClose(new int[]
					{
						num
					});
				}
			}
		}

		/// <summary>
		/// Overwrites the file with one entry per line in list order. An empty list leaves an empty
		/// file.
		/// </summary>
		public static void MailList_Write()
		{
			int num = FileSystem.FreeFile();
			FileSystem.FileOpen(num, CommonHelpers.MailList_FileName(), OpenMode.Output, OpenAccess.Write, OpenShare.Default, -1);
			int num2 = 0;
			int num3 = checked(basSet.MAIL_LIST.Count - 1);
			int num4 = num2;
			while (num4 <= num3)
			{
				FileSystem.PrintLine(num, new object[]
				{
					basSet.MAIL_LIST[num4]
				});
				num4 = checked(num4 + 1);
			}
			FileSystem.FileClose(new int[]
			{
				num
			});
		}

		/// <summary>
		/// Saves only while the window is in the Normal state, so the stored bounds stay those of
		/// the restored window. Each event index i is stored under key "EV" followed by i + 1, e.g.
		/// index 0 uses "EV1".
		/// </summary>
		public static void EV_WindowPosSave(int eventFileSel, ref Form wForm)
		{
			string section = "EV" + Conversions.ToString(checked(eventFileSel + 1));
			string iniFile = CommonHelpers.PopupMemo_FileName();
			bool flag = wForm.WindowState == FormWindowState.Normal;
			if (flag)
			{
				CommonHelpers.IniFileWrite(iniFile, "WINDOW", section, string.Concat(new string[]
				{
					Conversions.ToString(wForm.Left),
					",",
					Conversions.ToString(wForm.Top),
					",",
					Conversions.ToString(wForm.Width),
					",",
					Conversions.ToString(wForm.Height)
				}));
			}
		}

		/// <summary>
		/// The stored value must have exactly four comma-separated numbers (left, top, width,
		/// height). Otherwise all four start at -1, so the size clamps to MinimumSize and the form
		/// is centered.
		/// </summary>
		public static void EV_WindowPosSet(int eventFileSel, ref Form wForm)
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			int width = bounds.Width;
			bounds = Screen.PrimaryScreen.Bounds;
			int height = bounds.Height;
			int num = -1;
			int num2 = -1;
			int num3 = -1;
			int num4 = -1;
			string section = "EV" + Conversions.ToString(checked(eventFileSel + 1));
			string iniFile = CommonHelpers.PopupMemo_FileName();
			string text = CommonHelpers.IniFileRead(iniFile, "WINDOW", section);
			string[] array = Strings.Split(text, ",", -1, CompareMethod.Binary);
			bool flag = array.Length == 4;
			if (flag)
			{
				num2 = checked((int)Math.Round(Conversion.Val(array[0])));
				num = checked((int)Math.Round(Conversion.Val(array[1])));
				num3 = checked((int)Math.Round(Conversion.Val(array[2])));
				num4 = checked((int)Math.Round(Conversion.Val(array[3])));
			}
			// Size is set before position because the bounds checks below use the form's final
			// Width and Height.
			int num5 = num3;
			Size minimumSize = wForm.MinimumSize;
			bool flag2 = num5 < minimumSize.Width;
			if (flag2)
			{
				minimumSize = wForm.MinimumSize;
				num3 = minimumSize.Width;
			}
			wForm.Width = num3;
			int num6 = num4;
			minimumSize = wForm.MinimumSize;
			bool flag3 = num6 < minimumSize.Height;
			if (flag3)
			{
				minimumSize = wForm.MinimumSize;
				num4 = minimumSize.Height;
			}
			wForm.Height = num4;
			// Positions are checked only against the primary screen. A form that would start left
			// of or above the origin, or run past the right or bottom edge, is centered on that
			// axis instead. For example, on a screen 1920 wide with a form 800 wide, the left edge
			// becomes 560.
			bool flag4 = num2 < 0 | checked(num2 + wForm.Width) > width;
			if (flag4)
			{
				num2 = checked((int)Math.Round((double)(checked(width - wForm.Width)) / 2.0));
			}
			bool flag5 = num < 0 | checked(num + wForm.Height) > height;
			if (flag5)
			{
				num = checked((int)Math.Round((double)(checked(height - wForm.Height)) / 2.0));
			}
			wForm.Left = num2;
			wForm.Top = num;
		}

		public struct APP_SET_TYPE
		{
			public string cSystemName;

			public int cInterval;

			public int cScrCap_Ext;

			public int cScrCap_Quality;

			public int cPingInterval;

			public int cPingTimeout;

			public int cPingRetry;
		}

		public struct MAIL_SET_DEF
		{
			public string wSmtp;

			public int wPort;

			public int wAuth;

			public string wUser;

			public string wPassword;

			public string wName;

			public string wMailAdr;

			public string wZipPassword;
		}

		public struct NOTICE_TYPE
		{
			public int pPopupSw;

			public int pWavSw;

			public int pWavCnt;

			public int pWavSec;

			public int pMailSw;

			public int pMail_AutoResetSw;

			public int pCaptiure;

			public int pCaptiureCt;

			public int tMailSw;

			public string tMailTime;

			public string tMailAttchFile;

			public int tMailAttchComp;

			public int tMailCapture;
		}

		public enum WATCH_TYPE
		{
			WATCH_NONE,
			WATCH_NOT_UPDATE1,
			WATCH_NOT_UPDATE2,
			WATCH_UPDATE,
			WATCH_EXISTS,
			WATCH_NOT_EXISTS,
			WATCH_NOT_EXEC,
			WATCH_EXEC,
			WATCH_PING
		}

		public struct WatchSetType
		{
			public basSet.WATCH_TYPE WatchType;

			public int WatchValid;

			public string WatchFile;

			public int WatchUpdMinute;

			public string WatchUpdTime1;

			public string WatchUpdTime2;

			public string WatchMsg;

			public string WatchAttchFile;

			public int WatchAttchComp;

			public int WatchCapture;
		}
	}
}
