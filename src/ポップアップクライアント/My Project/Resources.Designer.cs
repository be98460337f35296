using System.Drawing;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント.My.Resources
{
	/// <summary>
	/// The program's images. The originals are missing: each is a blank 32x32 placeholder, a new
	/// bitmap on every read, as a resource manager would give.
	/// </summary>
	[StandardModule]
	[HideModuleName]
	internal sealed class Resources
	{
		internal static Bitmap MsgBox_Exclamation
		{
			get { return new Bitmap(32, 32); }
		}

		internal static Bitmap MsgBox_Hand
		{
			get { return new Bitmap(32, 32); }
		}

		internal static Bitmap p000b
		{
			get { return new Bitmap(32, 32); }
		}
	}
}
