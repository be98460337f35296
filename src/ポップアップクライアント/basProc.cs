using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
	[StandardModule]
	internal sealed class basProc
	{
		/// <summary>In/out block of frmFileSel: the caller sets the options, the form sets the chosen names.</summary>
		public static basProc.FILE_SELECT_TYPE FILE_SELECT;

		public struct FILE_SELECT_TYPE
		{
			public string Title;

			public string InitialDirectory;

			public string FileName;

			public string[] FileNames;

			/// <summary>-1 (True) allows several files, 0 one.</summary>
			public int Multiselect;

			public bool CheckFileExists;

			public bool WildCard;
		}
	}
}
