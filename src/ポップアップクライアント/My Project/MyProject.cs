using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;

namespace ポップアップクライアント.My
{
	/// <summary>The VB "My" objects that the program uses: Application, Computer and Forms.</summary>
	[StandardModule]
	[HideModuleName]
	internal sealed class MyProject
	{
		private static readonly MyApplication m_Application = new MyApplication();

		private static readonly Computer m_Computer = new Computer();

		private static readonly MyForms m_Forms = new MyForms();

		internal static MyApplication Application
		{
			get { return m_Application; }
		}

		internal static Computer Computer
		{
			get { return m_Computer; }
		}

		internal static MyForms Forms
		{
			get { return m_Forms; }
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal sealed class MyForms
		{
			private frmMain m_frmMain;

			/// <summary>The one monitor window; a new one once the last is closed.</summary>
			public frmMain frmMain
			{
				get
				{
					if (m_frmMain == null || m_frmMain.IsDisposed)
					{
						m_frmMain = new frmMain();
					}
					return m_frmMain;
				}
				set
				{
					m_frmMain = value;
				}
			}
		}
	}

	/// <summary>The program's start: settings read, then the monitor window runs.</summary>
	internal sealed class MyApplication : ApplicationBase
	{
		[STAThread]
		internal static void Main()
		{
			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			if (!MyApplication.StartUp())
			{
				return;
			}
			System.Windows.Forms.Application.Run(MyProject.Forms.frmMain);
		}

		/// <summary>Creates the folders, loads the licence state and reads every setting; false when a folder cannot be made.</summary>
		internal static bool StartUp()
		{
			if (!basSet.AppStartUp())
			{
				return false;
			}
			basLicense.License_Read();
			basSet.AppSet_Read();
			basSet.MailSet_Read();
			basSet.MailList_Read();
			basSet.WatchSet_Read();
			basSet.PopupSet_Read();
			return true;
		}
	}
}
