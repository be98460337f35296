using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DRADETEC.Net;
using DRADETEC.Smtp;
using DRADETEC.Writer;
using Ionic.Zip;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	/// <summary>
	/// Mail of the program: the check that the mail settings are complete, sending through the
	/// library's SmtpClient with the MAIL_SET settings, attachments (zipped when asked) and the
	/// screen capture.
	/// </summary>
	[StandardModule]
	internal sealed class basMail
	{
		/// <summary>More attachments than this are always zipped.</summary>
		private const int ZIP_FILE_COUNT = 10;

		/// <summary>
		/// True when the mail settings can send: a server, a valid sender address, a user and
		/// password when a logon is chosen, and at least one recipient.
		/// </summary>
		public static bool Mail_isValid()
		{
			return Operators.CompareString(basSet.MAIL_SET.wSmtp, "", false) != 0
				&& CommonHelpers.IsValidMailAddress(basSet.MAIL_SET.wMailAdr)
				&& (basSet.MAIL_SET.wAuth == 0 || (Operators.CompareString(basSet.MAIL_SET.wUser, "", false) != 0 && Operators.CompareString(basSet.MAIL_SET.wPassword, "", false) != 0))
				&& basSet.MAIL_LIST.Count > 0;
		}

		/// <summary>
		/// Sends one mail to one address, with a screen capture when wCapture is set. "" on
		/// success, else the error text.
		/// </summary>
		public static string MailSend(string wTo, string wSubject, string wBody, bool wCapture)
		{
			return basMail.MailSend(new List<string> { wTo }, wSubject, wBody, "", 0, wCapture);
		}

		/// <summary>
		/// Sends one mail to every address of wToList. wAttchFile is a "/"-joined list of files
		/// whose names may hold wildcards; missing files are left out. The files are zipped when
		/// wAttchComp is 1 or there are more than ten, with the zip password only while
		/// licensed. "" on success, else the error text.
		/// </summary>
		public static string MailSend(List<string> wToList, string wSubject, string wBody, string wAttchFile, int wAttchComp, bool wCapture)
		{
			string workDir = CommonHelpers.WorkDir() + "mail" + DateTime.Now.Ticks.ToString() + Path.DirectorySeparatorChar;
			string errorReply = "";
			SmtpClient smtp = null;
			try
			{
				Directory.CreateDirectory(workDir);
				MailWriter mail = new MailWriter();
				mail.FromAddress = basSet.MAIL_SET.wMailAdr;
				foreach (string wTo in wToList)
				{
					mail.ToAddressList.Add(wTo);
				}
				mail.Headers.Add("From", Operators.CompareString(basSet.MAIL_SET.wName, "", false) == 0 ? basSet.MAIL_SET.wMailAdr : basSet.MAIL_SET.wName + " <" + basSet.MAIL_SET.wMailAdr + ">");
				mail.Headers.Add("To", string.Join(", ", wToList.ToArray()));
				mail.Headers.Add("Subject", wSubject);

				List<IPart> parts = new List<IPart>();
				parts.Add(new TextPart(wBody));
				List<string> files = basMail.AttachFiles(wAttchFile);
				if (files.Count > 0 && (wAttchComp != 0 || files.Count > ZIP_FILE_COUNT))
				{
					parts.Add(new FilePart(basMail.Zip_Make(files, workDir + "attach.zip"), "application/zip"));
				}
				else
				{
					foreach (string file in files)
					{
						parts.Add(new FilePart(file));
					}
				}
				if (wCapture)
				{
					parts.Add(new FilePart(basMail.ScreenCapture_Save(workDir + "capture")));
				}
				mail.MainPart = parts.Count == 1 ? parts[0] : new MultiPart(parts.ToArray());

				smtp = new SmtpClient(basSet.MAIL_SET.wSmtp, basSet.MAIL_SET.wPort, basMail.Logon_Get());
				// The server's last 4xx / 5xx answer tells why Connect failed.
				smtp.MessageReceive += (sender, e) =>
				{
					if (e.Message.StartsWith("4") || e.Message.StartsWith("5"))
					{
						errorReply = e.Message;
					}
				};
				if (!smtp.Connect())
				{
					return "SMTPサーバーへの接続または認証に失敗しました。\r\n" + errorReply;
				}
				smtp.SendMail(mail);
				return "";
			}
			catch (Rcpt_to_ResponseException ex)
			{
				return "送信先 [" + ex.MailAddress + "] が受け付けられませんでした。\r\n" + ex.ReceiveMessage.Trim();
			}
			catch (Exception ex)
			{
				return ex.Message.Trim();
			}
			finally
			{
				if (smtp != null)
				{
					smtp.Close();
				}
				try
				{
					Directory.Delete(workDir, true);
				}
				catch (Exception)
				{
					// A staged file still open is left for the next start.
				}
			}
		}

		/// <summary>The logon of MAIL_SET.wAuth: 0 none, 1 CRAM-MD5, 2 LOGIN, 3 PLAIN, 4 auto.</summary>
		private static ISmtpLogon Logon_Get()
		{
			switch (basSet.MAIL_SET.wAuth)
			{
			case 1:
				return new AuthCramMd5(basSet.MAIL_SET.wUser, basSet.MAIL_SET.wPassword);
			case 2:
				return new AuthLogin(basSet.MAIL_SET.wUser, basSet.MAIL_SET.wPassword);
			case 3:
				return new AuthPlain(basSet.MAIL_SET.wUser, basSet.MAIL_SET.wPassword);
			case 4:
				return new AuthAuto(basSet.MAIL_SET.wUser, basSet.MAIL_SET.wPassword);
			default:
				return null;
			}
		}

		/// <summary>The existing files of a "/"-joined list; a name with * or ? gives every file it matches.</summary>
		private static List<string> AttachFiles(string wAttchFile)
		{
			List<string> files = new List<string>();
			if (Operators.CompareString(wAttchFile, "", false) == 0)
			{
				return files;
			}
			foreach (string entry in CommonHelpers.SplitAttachList(wAttchFile))
			{
				string name = Path.GetFileName(entry);
				string dir = Path.GetDirectoryName(entry);
				if (name.IndexOfAny(new char[] { '*', '?' }) >= 0)
				{
					if (Directory.Exists(dir))
					{
						string[] found = Directory.GetFiles(dir, name);
						Array.Sort(found);
						files.AddRange(found);
					}
				}
				else if (File.Exists(entry))
				{
					files.Add(entry);
				}
			}
			return files;
		}

		/// <summary>
		/// Zips the files (Japanese names in Shift_JIS); the password of MAIL_SET is set only while
		/// licensed.
		/// </summary>
		private static string Zip_Make(List<string> files, string zipFile)
		{
			using (ZipFile zip = new ZipFile())
			{
				zip.AlternateEncoding = Encoding.GetEncoding(932);
				zip.AlternateEncodingUsage = ZipOption.AsNecessary;
				if (basLicense.wLICENSE.licOk != 0 && Operators.CompareString(basSet.MAIL_SET.wZipPassword, "", false) != 0)
				{
					zip.Password = basSet.MAIL_SET.wZipPassword;
				}
				foreach (string file in files)
				{
					zip.AddFile(file, "");
				}
				zip.Save(zipFile);
			}
			return zipFile;
		}

		/// <summary>
		/// Saves a capture of the primary screen as fileBase + ".png", or ".jpg" at
		/// wAPP_SET.cScrCap_Quality when cScrCap_Ext is 1, and returns the file name.
		/// </summary>
		public static string ScreenCapture_Save(string fileBase)
		{
			Rectangle bounds = Screen.PrimaryScreen.Bounds;
			using (Bitmap bmp = new Bitmap(bounds.Width, bounds.Height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
				}
				if (basSet.wAPP_SET.cScrCap_Ext == 1)
				{
					ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
					EncoderParameters quality = new EncoderParameters(1);
					quality.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)basSet.wAPP_SET.cScrCap_Quality);
					bmp.Save(fileBase + ".jpg", jpeg, quality);
					return fileBase + ".jpg";
				}
				bmp.Save(fileBase + ".png", ImageFormat.Png);
				return fileBase + ".png";
			}
		}
	}
}
