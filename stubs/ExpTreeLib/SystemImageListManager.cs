// Stand-in for the system image list helper of the folder-tree control library: one blank
// placeholder image each for a drive, a folder and a file.
using System.Drawing;
using System.Windows.Forms;

namespace ExpTreeLib
{
	public static class SystemImageListManager
	{
		private static ImageList large;

		private static ImageList small;

		public static void SetListViewImageList(ListView lv, bool forLargeIcons, bool forStateImages)
		{
			if (forLargeIcons)
			{
				lv.LargeImageList = large ?? (large = Blank(32));
			}
			else
			{
				lv.SmallImageList = small ?? (small = Blank(16));
			}
		}

		/// <summary>0 drive, 1 folder, 2 file.</summary>
		public static int GetIconIndex(ref CShItem item, bool getOpenIcon, bool getSelectedIcon = false)
		{
			return item.IsDisk ? 0 : item.IsFolder ? 1 : 2;
		}

		private static ImageList Blank(int size)
		{
			ImageList list = new ImageList();
			list.ImageSize = new Size(size, size);
			for (int i = 0; i < 3; i++)
			{
				list.Images.Add(new Bitmap(size, size));
			}
			return list;
		}
	}
}
