// Stand-in for the shell item of the folder-tree control library: a file, folder or drive
// over System.IO, or the virtual "My Computer" root whose folders are the drives. Only the
// members frmFileSel calls.
using System;
using System.Collections;
using System.IO;

namespace ExpTreeLib
{
	public class CShItem : IComparable
	{
		public static string strMyComputer = "マイ コンピュータ";

		private readonly FileSystemInfo info;

		/// <summary>The virtual root that lists the drives.</summary>
		public CShItem()
		{
		}

		public CShItem(string path)
		{
			info = Directory.Exists(path) ? new DirectoryInfo(path) : (FileSystemInfo)new FileInfo(path);
		}

		/// <summary>Full path of a file-system item, else the display name.</summary>
		public string Path => info == null ? strMyComputer : info.FullName;

		public string DisplayName => info == null ? strMyComputer : IsDisk ? info.FullName : info.Name;

		public bool IsFileSystem => info != null;

		public bool IsFolder => info == null || info is DirectoryInfo;

		public bool IsDisk => info is DirectoryInfo && ((DirectoryInfo)info).Parent == null;

		public string TypeName => IsDisk ? "ドライブ" : IsFolder ? "ファイル フォルダ" : info.Extension.TrimStart('.').ToUpper() + " ファイル";

		/// <summary>default(DateTime) when unknown.</summary>
		public DateTime LastWriteTime => IsFileSystem && !IsDisk && info.Exists ? info.LastWriteTime : default(DateTime);

		public long Length => info is FileInfo && info.Exists ? ((FileInfo)info).Length : 0L;

		public ArrayList GetDirectories(bool doRefresh = true)
		{
			ArrayList list = new ArrayList();
			if (info == null)
			{
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					string root = drive.RootDirectory.FullName;
					if (System.IO.Path.GetPathRoot(root) == root && Directory.Exists(root))
					{
						list.Add(new CShItem(root));
					}
				}
			}
			else if (info is DirectoryInfo)
			{
				try
				{
					foreach (DirectoryInfo dir in ((DirectoryInfo)info).GetDirectories())
					{
						list.Add(new CShItem(dir.FullName));
					}
				}
				catch (Exception)
				{
					// An unreadable folder shows as empty.
				}
			}
			return list;
		}

		public ArrayList GetFiles()
		{
			ArrayList list = new ArrayList();
			if (info is DirectoryInfo)
			{
				try
				{
					foreach (FileInfo file in ((DirectoryInfo)info).GetFiles())
					{
						list.Add(new CShItem(file.FullName));
					}
				}
				catch (Exception)
				{
					// An unreadable folder shows as empty.
				}
			}
			return list;
		}

		/// <summary>Drives, then the virtual root, then folders, then files; each by name.</summary>
		public int CompareTo(object obj)
		{
			CShItem other = (CShItem)obj;
			int order = Rank().CompareTo(other.Rank());
			return order != 0 ? order : string.Compare(DisplayName, other.DisplayName, StringComparison.CurrentCultureIgnoreCase);
		}

		private int Rank()
		{
			return IsDisk ? 0 : !IsFileSystem ? 1 : IsFolder ? 2 : 3;
		}
	}
}
