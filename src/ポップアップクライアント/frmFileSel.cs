using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using ExpTreeLib;
namespace ポップアップクライアント
{
	/// <summary>
	/// Input and output go through basProc.FILE_SELECT. It reads Title, InitialDirectory, FileName,
	/// Multiselect, WildCard and CheckFileExists, and it writes FileNames and FileName on OK.
	/// </summary>
	[DesignerGenerated]
	public class frmFileSel : Form
	{
		
        /// <summary>
        /// Starts signalled so the first wait passes. It is reset only while the icon thread walks
        /// lv1.Items, and code that clears or replaces the list waits on it first.
        /// </summary>
        private static readonly ManualResetEvent IconsLoaded = new ManualResetEvent(true);

		public frmFileSel()
		{
			InitializeComponent();
			FormClosed += frmFileSel_FormClosed;
			Load += new EventHandler(this.frmFileSel_Load);
			Resize += new EventHandler(frmFileSel_Resize);
		}

		//Form は、コンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		[DebuggerStepThrough]
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFileSel));
            this.StatusStrip1 = new System.Windows.Forms.StatusStrip();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.lblFolder = new System.Windows.Forms.Label();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsViewBtn = new System.Windows.Forms.ToolStripSplitButton();
            this.tsView1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsView2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsView3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsView4 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.Splitter1 = new System.Windows.Forms.Splitter();
            this.ExpTree1 = new ExpTreeLib.ExpTree();
            this.lv1 = new System.Windows.Forms.ListView();
            this.ColumnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderModifyDate = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.ColumnHeaderSize = new System.Windows.Forms.ColumnHeader();
            this.Label1 = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.lblWildcardMsg = new System.Windows.Forms.Label();
            this.Panel1.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusStrip1
            // 
            this.StatusStrip1.AutoSize = false;
            this.StatusStrip1.Location = new System.Drawing.Point(0, 286);
            this.StatusStrip1.Name = "StatusStrip1";
            this.StatusStrip1.Size = new System.Drawing.Size(739, 70);
            this.StatusStrip1.TabIndex = 0;
            this.StatusStrip1.Text = "StatusStrip1";
            // 
            // Panel1
            // 
            this.Panel1.Controls.Add(this.lblFolder);
            this.Panel1.Controls.Add(this.ToolStrip1);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(739, 26);
            this.Panel1.TabIndex = 1;
            // 
            // lblFolder
            // 
            this.lblFolder.BackColor = System.Drawing.Color.White;
            this.lblFolder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFolder.Location = new System.Drawing.Point(3, 3);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(588, 18);
            this.lblFolder.TabIndex = 14;
            this.lblFolder.Text = "lblFolder";
            this.lblFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsViewBtn});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(739, 25);
            this.ToolStrip1.TabIndex = 0;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // tsViewBtn
            // 
            this.tsViewBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsViewBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsViewBtn.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsView1,
            this.tsView2,
            this.tsView3,
            this.tsView4});
            this.tsViewBtn.Image = ((System.Drawing.Image)(resources.GetObject("tsViewBtn.Image")));
            this.tsViewBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsViewBtn.Margin = new System.Windows.Forms.Padding(0, 1, 20, 2);
            this.tsViewBtn.Name = "tsViewBtn";
            this.tsViewBtn.Size = new System.Drawing.Size(32, 22);
            this.tsViewBtn.Text = "ToolStripSplitButton1";
            // 
            // tsView1
            // 
            this.tsView1.Name = "tsView1";
            this.tsView1.Size = new System.Drawing.Size(136, 22);
            this.tsView1.Text = "中アイコン";
            // 
            // tsView2
            // 
            this.tsView2.Name = "tsView2";
            this.tsView2.Size = new System.Drawing.Size(136, 22);
            this.tsView2.Text = "小アイコン";
            // 
            // tsView3
            // 
            this.tsView3.Name = "tsView3";
            this.tsView3.Size = new System.Drawing.Size(136, 22);
            this.tsView3.Text = "一覧";
            // 
            // tsView4
            // 
            this.tsView4.Name = "tsView4";
            this.tsView4.Size = new System.Drawing.Size(136, 22);
            this.tsView4.Text = "詳細";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(649, 324);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 20);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ｷｬﾝｾﾙ";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(575, 324);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(68, 20);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "ＯＫ";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // Splitter1
            // 
            this.Splitter1.Location = new System.Drawing.Point(181, 26);
            this.Splitter1.Name = "Splitter1";
            this.Splitter1.Size = new System.Drawing.Size(6, 260);
            this.Splitter1.TabIndex = 4;
            this.Splitter1.TabStop = false;
            // 
            // ExpTree1
            // 
            this.ExpTree1.Cursor = System.Windows.Forms.Cursors.Default;
            this.ExpTree1.Dock = System.Windows.Forms.DockStyle.Left;
            this.ExpTree1.Location = new System.Drawing.Point(0, 26);
            this.ExpTree1.Name = "ExpTree1";
            this.ExpTree1.ShowRootLines = false;
            this.ExpTree1.Size = new System.Drawing.Size(181, 260);
            this.ExpTree1.StartUpDirectory = ExpTreeLib.ExpTree.StartDir.Desktop;
            this.ExpTree1.TabIndex = 3;
            // 
            // lv1
            // 
            this.lv1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnHeaderName,
            this.ColumnHeaderModifyDate,
            this.ColumnHeaderType,
            this.ColumnHeaderSize});
            this.lv1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv1.Location = new System.Drawing.Point(187, 26);
            this.lv1.Name = "lv1";
            this.lv1.Size = new System.Drawing.Size(552, 260);
            this.lv1.TabIndex = 4;
            this.lv1.UseCompatibleStateImageBehavior = false;
            this.lv1.View = System.Windows.Forms.View.Details;
            // 
            // ColumnHeaderName
            // 
            this.ColumnHeaderName.Text = "名前";
            this.ColumnHeaderName.Width = 180;
            // 
            // ColumnHeaderModifyDate
            // 
            this.ColumnHeaderModifyDate.Text = "更新日時";
            this.ColumnHeaderModifyDate.Width = 110;
            // 
            // ColumnHeaderType
            // 
            this.ColumnHeaderType.Text = "種類";
            this.ColumnHeaderType.Width = 120;
            // 
            // ColumnHeaderSize
            // 
            this.ColumnHeaderSize.Text = "サイズ";
            this.ColumnHeaderSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColumnHeaderSize.Width = 80;
            // 
            // Label1
            // 
            this.Label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(10, 301);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(51, 12);
            this.Label1.TabIndex = 16;
            this.Label1.Text = "ファイル名";
            // 
            // txtFile
            // 
            this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtFile.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtFile.Location = new System.Drawing.Point(67, 298);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(639, 19);
            this.txtFile.TabIndex = 0;
            // 
            // lblWildcardMsg
            // 
            this.lblWildcardMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblWildcardMsg.AutoSize = true;
            this.lblWildcardMsg.Location = new System.Drawing.Point(65, 324);
            this.lblWildcardMsg.Name = "lblWildcardMsg";
            this.lblWildcardMsg.Size = new System.Drawing.Size(259, 12);
            this.lblWildcardMsg.TabIndex = 17;
            this.lblWildcardMsg.Text = "※添付ファイル名には、ワイルドカードが指定できます。";
            // 
            // frmFileSel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(739, 356);
            this.Controls.Add(this.lblWildcardMsg);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lv1);
            this.Controls.Add(this.Splitter1);
            this.Controls.Add(this.ExpTree1);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.StatusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "frmFileSel";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = " ファイル選択";
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		internal virtual StatusStrip StatusStrip1
		{
			get
			{
				return this._StatusStrip1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._StatusStrip1 = value;
			}
		}
		internal virtual Panel Panel1
		{
			get
			{
				return this._Panel1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Panel1 = value;
			}
		}
		internal virtual Splitter Splitter1
		{
			get
			{
				return this._Splitter1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Splitter1 = value;
			}
		}
		internal virtual ExpTree ExpTree1
		{
			get
			{
				return this._ExpTree1;
			}
			// Unhooks the old tree before hooking the new one, so AfterNodeSelect is never
			// attached twice.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._ExpTree1 != null)
				{
					this._ExpTree1.ExpTreeNodeSelected -= new ExpTree.ExpTreeNodeSelectedEventHandler(this.AfterNodeSelect);
				}
				this._ExpTree1 = value;
				if (this._ExpTree1 != null)
				{
					this._ExpTree1.ExpTreeNodeSelected += new ExpTree.ExpTreeNodeSelectedEventHandler(this.AfterNodeSelect);
				}
			}
		}
		internal virtual ListView lv1
		{
			get
			{
				return this._lv1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._lv1 != null)
				{
					this._lv1.VisibleChanged -= new EventHandler(this.lv1_VisibleChanged);
					this._lv1.SelectedIndexChanged -= new EventHandler(this.lv1_SelectedIndexChanged);
					this._lv1.MouseDoubleClick -= new MouseEventHandler(this.lv1_MouseDoubleClick);
				}
				this._lv1 = value;
				if (this._lv1 != null)
				{
					this._lv1.VisibleChanged += new EventHandler(this.lv1_VisibleChanged);
					this._lv1.SelectedIndexChanged += new EventHandler(this.lv1_SelectedIndexChanged);
					this._lv1.MouseDoubleClick += new MouseEventHandler(this.lv1_MouseDoubleClick);
				}
			}
		}
		internal virtual ColumnHeader ColumnHeaderName
		{
			get
			{
				return this._ColumnHeaderName;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ColumnHeaderName = value;
			}
		}
		internal virtual ColumnHeader ColumnHeaderSize
		{
			get
			{
				return this._ColumnHeaderSize;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ColumnHeaderSize = value;
			}
		}
		internal virtual ColumnHeader ColumnHeaderType
		{
			get
			{
				return this._ColumnHeaderType;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ColumnHeaderType = value;
			}
		}
		internal virtual ColumnHeader ColumnHeaderModifyDate
		{
			get
			{
				return this._ColumnHeaderModifyDate;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ColumnHeaderModifyDate = value;
			}
		}
		internal virtual Button btnCancel
		{
			get
			{
				return this._btnCancel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._btnCancel != null)
				{
					this._btnCancel.Click -= new EventHandler(this.btnCancel_Click);
				}
				this._btnCancel = value;
				if (this._btnCancel != null)
				{
					this._btnCancel.Click += new EventHandler(this.btnCancel_Click);
				}
			}
		}
		internal virtual Button btnOK
		{
			get
			{
				return this._btnOK;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._btnOK != null)
				{
					this._btnOK.Click -= new EventHandler(this.btnOK_Click);
				}
				this._btnOK = value;
				if (this._btnOK != null)
				{
					this._btnOK.Click += new EventHandler(this.btnOK_Click);
				}
			}
		}
		internal virtual Label lblFolder
		{
			get
			{
				return this._lblFolder;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._lblFolder = value;
			}
		}
		internal virtual ToolStrip ToolStrip1
		{
			get
			{
				return this._ToolStrip1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._ToolStrip1 = value;
			}
		}
		internal virtual ToolStripSplitButton tsViewBtn
		{
			get
			{
				return this._tsViewBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._tsViewBtn != null)
				{
					this._tsViewBtn.DropDownOpened -= new EventHandler(this.tsViewBtn_DropDownOpened);
					this._tsViewBtn.ButtonClick -= new EventHandler(this.tsViewBtn_ButtonClick);
				}
				this._tsViewBtn = value;
				if (this._tsViewBtn != null)
				{
					this._tsViewBtn.DropDownOpened += new EventHandler(this.tsViewBtn_DropDownOpened);
					this._tsViewBtn.ButtonClick += new EventHandler(this.tsViewBtn_ButtonClick);
				}
			}
		}
		internal virtual ToolStripMenuItem tsView1
		{
			get
			{
				return this._tsView1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._tsView1 != null)
				{
					this._tsView1.Click -= new EventHandler(this.tsView1_Click);
				}
				this._tsView1 = value;
				if (this._tsView1 != null)
				{
					this._tsView1.Click += new EventHandler(this.tsView1_Click);
				}
			}
		}
		internal virtual ToolStripMenuItem tsView2
		{
			get
			{
				return this._tsView2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._tsView2 != null)
				{
					this._tsView2.Click -= new EventHandler(this.tsView2_Click);
				}
				this._tsView2 = value;
				if (this._tsView2 != null)
				{
					this._tsView2.Click += new EventHandler(this.tsView2_Click);
				}
			}
		}
		internal virtual ToolStripMenuItem tsView3
		{
			get
			{
				return this._tsView3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._tsView3 != null)
				{
					this._tsView3.Click -= new EventHandler(this.tsView3_Click);
				}
				this._tsView3 = value;
				if (this._tsView3 != null)
				{
					this._tsView3.Click += new EventHandler(this.tsView3_Click);
				}
			}
		}
		internal virtual ToolStripMenuItem tsView4
		{
			get
			{
				return this._tsView4;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._tsView4 != null)
				{
					this._tsView4.Click -= new EventHandler(this.tsView4_Click);
				}
				this._tsView4 = value;
				if (this._tsView4 != null)
				{
					this._tsView4.Click += new EventHandler(this.tsView4_Click);
				}
			}
		}
		internal virtual Label Label1
		{
			get
			{
				return this._Label1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._Label1 = value;
			}
		}
		internal virtual TextBox txtFile
		{
			get
			{
				return this._txtFile;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (this._txtFile != null)
				{
					this._txtFile.TextChanged -= new EventHandler(this.txtFile_TextChanged);
				}
				this._txtFile = value;
				if (this._txtFile != null)
				{
					this._txtFile.TextChanged += new EventHandler(this.txtFile_TextChanged);
				}
			}
		}
		internal virtual Label lblWildcardMsg
		{
			get
			{
				return this._lblWildcardMsg;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._lblWildcardMsg = value;
			}
		}

		public string APP_PATH = "";

		private void frmFileSel_Load(object eventSender, EventArgs eventArgs)
		{
            this.APP_PATH = Application.StartupPath + Path.DirectorySeparatorChar;
			this.Text = basProc.FILE_SELECT.Title;

			this.WindowSet();
			this.ExpTree1.ExpandANode(basProc.FILE_SELECT.InitialDirectory);

			// Set after ExpandANode because AfterNodeSelect clears txtFile. In the other order, a
			// selection during expansion would wipe the preset name.
			this.txtFile.Text = basProc.FILE_SELECT.FileName;
			this.lv1.MultiSelect = basProc.FILE_SELECT.Multiselect != 0;
			this.lblWildcardMsg.Visible = basProc.FILE_SELECT.WildCard;
		}
		
		/// <summary>
		/// Image lists are re-attached each time the list becomes visible, once for each value of
		/// the second argument.
		/// </summary>
		private void lv1_VisibleChanged(object sender, EventArgs e)
		{
			if (this.lv1.Visible)
			{
				SystemImageListManager.SetListViewImageList(this.lv1, true, false);
				SystemImageListManager.SetListViewImageList(this.lv1, false, false);
			}
		}

		
		private void frmFileSel_FormClosed(object sender, FormClosedEventArgs e)
		{
			string FileName = CommonHelpers.PopupMemo_FileName();
			string Section = "WINDOW";
			string KeyName = "FILESEL";
			// Stored as left,top,width,height,treeWidth, for example 100,50,739,356,181. WindowSet
			// reads back exactly these five fields.
			string KeyData = this.Left.ToString() + "," + this.Top.ToString() + "," + this.Width.ToString() + "," 
                            + this.Height.ToString() + "," + this.ExpTree1.Width.ToString();
			CommonHelpers.IniFileWrite(FileName, Section, KeyName, KeyData);
		}

		
		private void btnOK_Click(object sender, EventArgs e)
		{
            string strTitle = "ファイル選択エラー";
			string s = this.txtFile.Text.Trim();
			// Blank input does nothing here. txtFile_TextChanged keeps the button disabled in that
			// case anyway.
			if (Operators.CompareString(s, "", false) == 0)
			{
			}
			else if (!basProc.FILE_SELECT.WildCard && (Strings.InStr(1, s, "*", CompareMethod.Binary) != 0 || Strings.InStr(1, s, "?", CompareMethod.Binary) != 0))
				{
					CommonHelpers.MsgBoxEx("ワイルドカードは使用できません！",
									MsgBoxStyle.Critical, strTitle, false);
				}
				else
				{
					// Input without a leading quote is taken whole as one name, spaces included.
					if (Operators.CompareString(Strings.Left(s, 1), "\"", false) != 0)
					{
						basProc.FILE_SELECT.FileNames = new string[1];
						// lblFolder holds the path chosen in the tree, and each name is joined to
						// it.
						basProc.FILE_SELECT.FileNames[0] = this.lblFolder.Text + Path.DirectorySeparatorChar + s;
					}
					else
					{
						// InStr and Mid are 1-based, and offset 2 skips the opening quote.
						// Example: for "a.txt" "b.txt", the first closing quote is at 7, so
						// Mid(s,2,5) gives a.txt. The next opening quote is at 9, so offset
						// becomes 10 and b.txt follows.
						int offset = 2;
						int count = 0;
						for (; ; )
						{
						    int quotePos = Strings.InStr(offset, s, "\"", CompareMethod.Binary);
							if (quotePos != 0)
							{
								// Grows the array by one per name and keeps the earlier entries.
								// On the first pass count is 0, so the result has length 1.
								basProc.FILE_SELECT.FileNames = (string[])Utils.CopyArray(basProc.FILE_SELECT.FileNames, 
				    											new string[checked(count + 1)]);

								basProc.FILE_SELECT.FileNames[count] = this.lblFolder.Text + Path.DirectorySeparatorChar
								                                         + Strings.Mid(s, offset, checked(quotePos - offset));
								count = checked(count + 1);
								// Looks for the next opening quote after the closing one, and
								// anything between is skipped. Text after the last quoted name is
								// ignored, so "a" b yields only a.
								offset = Strings.InStr(checked(quotePos + 1), s, "\"", CompareMethod.Binary);
								if (offset == 0)
								{
									break;
								}
								offset = checked(offset + 1);
							}
							else
							{
								// Reached when an opening quote has no closing quote. No result is
								// kept and the dialog stays open.
								CommonHelpers.MsgBoxEx("ファイル名の指定が正しくありません！",
								                MsgBoxStyle.Critical, strTitle, false);
								return;
							}
						}
					}
					
					// Multiselect is an int, and ~x is zero only for -1. Several names are
					// accepted only when Multiselect is -1, even though lv1 allows multiple
					// selection for any non-zero value.
					if (~basProc.FILE_SELECT.Multiselect != 0 && basProc.FILE_SELECT.FileNames.Length > 1)
					{
						CommonHelpers.MsgBoxEx("複数ファイルは指定できません！",
                                        MsgBoxStyle.Critical, strTitle, false);
					}
					else
					{
						if (basProc.FILE_SELECT.CheckFileExists)
						{
							int first = 0;
							// Checks names in order and stops at the first missing file. The
							// dialog then stays open.
							int last = Information.UBound(basProc.FILE_SELECT.FileNames, 1);
							int i = first;
							for (; i <= last; i = checked(i + 1))
							{
								if (!File.Exists(basProc.FILE_SELECT.FileNames[i]))
								{
									CommonHelpers.MsgBoxEx("ファイルが存在していません！ [ " + basProc.FILE_SELECT.FileNames[i] + " ]",
													MsgBoxStyle.Critical, strTitle, false);

									return;
								}
							}
						}

						// Single-file callers read FileName, so it takes the first entry.
						basProc.FILE_SELECT.FileName = basProc.FILE_SELECT.FileNames[0];
						this.DialogResult = System.Windows.Forms.DialogResult.OK;
						this.Close();
					}
				}
		}

		
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}


		private void frmFileSel_Resize(object sender, EventArgs e)
		{
			// Keeps both controls 100 pixels narrower than the form. At the designer width of 739
			// this gives 639.
			this.lblFolder.Width = checked(this.Width - 100);
			this.txtFile.Width = checked(this.Width - 100);
		}

		
		private void AfterNodeSelect(string pathName, CShItem CSI)
		{
			ArrayList folders = new ArrayList();
			ArrayList files = new ArrayList();
			this.LastSelectedCSI = CSI;
			this.lblFolder.Text = pathName;
			this.txtFile.Text = "";
			// Under My Computer only drives and folders are listed, with no files.
			if (CSI.DisplayName.Equals(CShItem.strMyComputer))
			{
				folders = CSI.GetDirectories(true);
			}
			else
			{
				folders = CSI.GetDirectories(true);
				files = CSI.GetFiles();
			}
			int total = checked(folders.Count + files.Count);
			// Waits for any earlier icon load to finish before the list is cleared and refilled
			// below.
			frmFileSel.IconsLoaded.WaitOne();
			if (total > 0)
			{
				// Folders come first and files after, each group sorted on its own.
				folders.Sort();
				files.Sort();
				ArrayList allItems = new ArrayList(total);
				allItems.AddRange(folders);
				allItems.AddRange(files);
				this.lv1.BeginUpdate();
				this.lv1.Items.Clear();

				foreach (CShItem childItem in allItems)
				{
					ListViewItem listViewItem = new ListViewItem(childItem.DisplayName);
					ListViewItem item = listViewItem;
					if (childItem.IsDisk)
					{
						item.SubItems.Add("");
					}
					else
					{
						// testTime keeps the default DateTime value. An item whose LastWriteTime
						// equals it gets a blank date column.
						if (DateTime.Compare(childItem.LastWriteTime, this.testTime) == 0)
						{
							item.SubItems.Add("");
						}
						else
						{
							ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
							DateTime lastWriteTime = childItem.LastWriteTime;
							subItems.Add(lastWriteTime.ToString("yyyy/MM/dd HH:mm"));
						}
					}
					item.SubItems.Add(childItem.TypeName);
					// Size is shown only for file-system items that are neither disks nor folders.
					// Every other item gets an empty cell so the columns stay aligned.
					if (!(childItem.IsDisk | !childItem.IsFileSystem) && !childItem.IsFolder)
					{
						if (childItem.Length > 1024L)
						{
							// Rounds up to whole KB, so 1025 bytes shows as 2 KB. A file of
							// exactly 1024 bytes takes the Bytes branch.
							item.SubItems.Add(Strings.Format(Conversion.Fix((double)((childItem.Length + 1023L) / 1024L)), "#,### KB"));
						}
						else
						{
							item.SubItems.Add(Strings.Format((double)childItem.Length, "##0 Bytes"));
						}
					}
					else
					{
						item.SubItems.Add("");
					}
					
					item.Tag = childItem;
					// Clears only the alias. listViewItem still refers to the same item, which is
					// added next.
					item = null;
					this.lv1.Items.Add(listViewItem);
				}
				
				this.lv1.EndUpdate();
				this.LoadLV1Images();
                return;
            }
			// An empty folder just clears the list. No icon thread is started, so IconsLoaded stays
			// signalled.
			this.lv1.Items.Clear();
		}
		private void LoadLV1Images()
		{
			// The items and the UI thread's context are taken here, on the UI thread; the icon
			// thread then touches no list view state and hands each ImageIndex back through the
			// context.
			ListViewItem[] items = new ListViewItem[this.lv1.Items.Count];
			this.lv1.Items.CopyTo(items, 0);
			SynchronizationContext ui = SynchronizationContext.Current;
			ThreadStart start = () => this.DoLoadLv(items, ui);
			Thread thread = new Thread(start);
			// The apartment state can only be set before Start. The icon lookup runs in a
			// single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			// Reset must come before Start. Otherwise a WaitOne issued just after this call could
			// pass before the thread has even begun.
			frmFileSel.IconsLoaded.Reset();
			thread.Start();
		}
		private void DoLoadLv(ListViewItem[] items, SynchronizationContext ui)
		{
			foreach (ListViewItem listViewItem in items)
			{
				CShItem cShItem = (CShItem)listViewItem.Tag;
				int iconIndex = SystemImageListManager.GetIconIndex(ref cShItem, false, false);
				listViewItem.Tag = cShItem;
				ui.Post(delegate { listViewItem.ImageIndex = iconIndex; }, null);
			}
			// Signalled only after every item's icon index has been posted to the UI thread, which
			// releases the waits in AfterNodeSelect and lv1_MouseDoubleClick.
			frmFileSel.IconsLoaded.Set();
		}
		
		/// <summary>
		/// Uses the first selected item, not the item under the cursor. Right double-click makes
		/// the folder the tree root, and left double-click expands it. Both wait for icon loading
		/// first.
		/// </summary>
		private void lv1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			ListViewItem itemAt = this.lv1.GetItemAt(e.X, e.Y);
			if (!Information.IsNothing(itemAt))
			{
				if (!Information.IsNothing(this.lv1.SelectedItems) && this.lv1.SelectedItems.Count >= 1)
				{
					CShItem selectedCSI = (CShItem)this.lv1.SelectedItems[0].Tag;
					if (selectedCSI.IsFolder)
					{
						if (e.Button == MouseButtons.Right)
						{
							frmFileSel.IconsLoaded.WaitOne();
							this.ExpTree1.RootItem = selectedCSI;
						}
						else
						{
							if (e.Button == MouseButtons.Left)
							{
								frmFileSel.IconsLoaded.WaitOne();
								this.ExpTree1.ExpandANode(selectedCSI);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the text btnOK parses. One file gives its bare name, and several give quoted
		/// names joined by spaces. A folder or non-file item anywhere in a multiple selection
		/// blanks the text. With nothing selected, the text is left unchanged.
		/// </summary>
		private void lv1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.lv1.SelectedItems.Count != 0)
			{
				string text = "";
				CShItem cShItem;
				if (this.lv1.SelectedItems.Count == 1)
				{
					cShItem = (CShItem)this.lv1.SelectedItems[0].Tag;
					if (cShItem.IsFileSystem && !cShItem.IsFolder)
					{
						text = this.lv1.SelectedItems[0].Text;
					}
				}
				else
				{
					int hasNonFile = 0;
					int first = 0;
					int last = checked(this.lv1.SelectedItems.Count - 1);
					int i = first;
					while (i <= last)
					{
						cShItem = (CShItem)this.lv1.SelectedItems[i].Tag;
						if (cShItem.IsFileSystem && !cShItem.IsFolder)
						{
							if (Operators.CompareString(text, "", false) != 0)
							{
								text += " ";
							}
							text = text + "\"" + this.lv1.SelectedItems[i].Text + "\"";
                        }
                        else
						{
							hasNonFile = 1;
						}
						i = checked(i + 1);
					}
					if (hasNonFile != 0)
					{
						text = "";
					}
				}
				this.txtFile.Text = text;
			}
		}

		
		private void txtFile_TextChanged(object sender, EventArgs e)
		{
			// OK is enabled only when the name is non-blank after trimming.
			this.btnOK.Enabled = Conversions.ToBoolean(Interaction.IIf(Operators.CompareString(this.txtFile.Text.Trim(), "", false) == 0, false, true));
		}

		private void WindowSet()
		{
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			int screenHeight = Screen.PrimaryScreen.Bounds.Height;
			int top = -1;
			int left = -1;
			int formWidth = -1;
			int formHeight = -1;
			int treeWidth = -1;
			string iniValue = CommonHelpers.IniFileRead(CommonHelpers.PopupMemo_FileName(), "WINDOW", "FILESEL");
			string[] values = Strings.Split(iniValue, ",", -1, CompareMethod.Binary);
			// Any other field count leaves every value at -1, and the designer size and fallback
			// position are used. Val turns non-numeric text into 0.
			if (values.Length == 5)
			{
				left = checked((int)Math.Round(Conversion.Val(values[0])));
				top = checked((int)Math.Round(Conversion.Val(values[1])));
				formWidth = checked((int)Math.Round(Conversion.Val(values[2])));
				formHeight = checked((int)Math.Round(Conversion.Val(values[3])));
				treeWidth = checked((int)Math.Round(Conversion.Val(values[4])));
			}
			// Zero or negative sizes keep the designer size. MinimumSize still limits any stored
			// size to at least 500x300.
			if (formWidth > 0)
			{
				this.Width = formWidth;
			}
			if (formHeight > 0)
			{
				this.Height = formHeight;
			}
			// A negative or off-screen position falls back to near the bottom-right of the primary
			// screen. With a 1920x1080 screen and a 739x356 form, that gives left 1171 and top
			// 684.
			if (left < 0 || checked(left + this.Width) > screenWidth)
			{
				left = checked(screenWidth - this.Width - 10);
			}
			if (top < 0 || checked(top + this.Height) > screenHeight)
			{
				top = checked(screenHeight - this.Height - 40);
			}
			if (treeWidth > 0)
			{
				this.ExpTree1.Width = treeWidth;
			}
			this.Left = left;
			this.Top = top;
		}
		
		private void tsView1_Click(object sender, EventArgs e)
		{
			this.lv1.View = View.LargeIcon;
		}
		private void tsView2_Click(object sender, EventArgs e)
		{
			this.lv1.View = View.SmallIcon;
		}
		private void tsView3_Click(object sender, EventArgs e)
		{
			this.lv1.View = View.List;
		}
		private void tsView4_Click(object sender, EventArgs e)
		{
			this.lv1.View = View.Details;
		}
		/// <summary>
		/// Cycles Details, LargeIcon, SmallIcon, List, then back to Details. Other views are left
		/// unchanged.
		/// </summary>
		private void tsViewBtn_ButtonClick(object sender, EventArgs e)
		{
			switch (this.lv1.View)
			{
				case View.LargeIcon:
					this.lv1.View = View.SmallIcon;
					break;
				case View.Details:
					this.lv1.View = View.LargeIcon;
					break;
				case View.SmallIcon:
					this.lv1.View = View.List;
					break;
				case View.List:
					this.lv1.View = View.Details;
					break;
			}
		}

		/// <summary>
		/// Check marks are rebuilt on every open, so they follow views changed by the button click
		/// too.
		/// </summary>
		private void tsViewBtn_DropDownOpened(object sender, EventArgs e)
		{
            tsView1.Checked = false;
            tsView2.Checked = false;
            tsView3.Checked = false;
            tsView4.Checked = false;

			switch (this.lv1.View)
			{
				case View.LargeIcon:
					tsView1.Checked = true;
					break;
				case View.Details:
					tsView4.Checked = true;
					break;
				case View.SmallIcon:
					tsView2.Checked = true;
					break;
				case View.List:
					this.tsView3.Checked = true;
					break;
			}
		}

		private IContainer components;
		[AccessedThroughProperty("StatusStrip1")]
		private StatusStrip _StatusStrip1;
		[AccessedThroughProperty("Panel1")]
		private Panel _Panel1;
		[AccessedThroughProperty("Splitter1")]
		private Splitter _Splitter1;
		[AccessedThroughProperty("ExpTree1")]
		private ExpTree _ExpTree1;
		[AccessedThroughProperty("lv1")]
		private ListView _lv1;
		[AccessedThroughProperty("ColumnHeaderName")]
		private ColumnHeader _ColumnHeaderName;
		[AccessedThroughProperty("ColumnHeaderSize")]
		private ColumnHeader _ColumnHeaderSize;
		[AccessedThroughProperty("ColumnHeaderType")]
		private ColumnHeader _ColumnHeaderType;
		[AccessedThroughProperty("ColumnHeaderModifyDate")]
		private ColumnHeader _ColumnHeaderModifyDate;
		[AccessedThroughProperty("btnCancel")]
		private Button _btnCancel;
		[AccessedThroughProperty("btnOK")]
		private Button _btnOK;
		[AccessedThroughProperty("lblFolder")]
		private Label _lblFolder;
		[AccessedThroughProperty("ToolStrip1")]
		private ToolStrip _ToolStrip1;
		[AccessedThroughProperty("tsViewBtn")]
		private ToolStripSplitButton _tsViewBtn;
		[AccessedThroughProperty("tsView1")]
		private ToolStripMenuItem _tsView1;
		[AccessedThroughProperty("tsView2")]
		private ToolStripMenuItem _tsView2;
		[AccessedThroughProperty("tsView3")]
		private ToolStripMenuItem _tsView3;
		[AccessedThroughProperty("tsView4")]
		private ToolStripMenuItem _tsView4;
		[AccessedThroughProperty("Label1")]
		private Label _Label1;
		[AccessedThroughProperty("txtFile")]
		private TextBox _txtFile;
		[AccessedThroughProperty("lblWildcardMsg")]
		private Label _lblWildcardMsg;
		
		private CShItem LastSelectedCSI;
		private DateTime testTime;
	}
}
