/*
 * An about dialog that shows the product name, a major.minor version string, the .exe files in
 * basSet.EXEC_PATH with their size and last write time, and the license state held in
 * basLicense.wLICENSE. On load, licOk decides between showing the formatted key and offering the
 * register button. btnRegist_Click opens frmRegist modally and then rereads the same licOk, so the
 * registration dialog reports its result only through that shared license state. Control event
 * handlers are wired by the property setters as InitializeComponent assigns each button.
 */
namespace ポップアップクライアント
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    [DesignerGenerated()]
    public class frmVer : Form
    {
        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        private System.ComponentModel.IContainer components;

        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です
        // Windows フォーム デザイナを使用して変更できます。  
        // コード エディタは使用しないでください。

        internal virtual ListBox ListBox1
        {
            get
            {
                var currentListBox = this._ListBox1;
                return currentListBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._ListBox1 = value;
            }
        }

        [AccessedThroughProperty("ListBox1")]
        private ListBox _ListBox1;

        public virtual Button comCancel
        {
            get
            {
                var currentComCancel = this._comCancel;
                return currentComCancel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Assigning a button moves the comCancel_Click subscription from the old instance
                // to the new one, so the handler is attached exactly once to whatever button the
                // property holds.
                var comCancelClickEventHandler = new System.EventHandler(this.comCancel_Click);
                if (this._comCancel != null)
                {
                    this._comCancel.Click -= comCancelClickEventHandler;
                }

                this._comCancel = value;
                if (this._comCancel != null)
                {
                    this._comCancel.Click += comCancelClickEventHandler;
                }
            }
        }

        [AccessedThroughProperty("comCancel")]
        private Button _comCancel;

        internal virtual Label lblProductName
        {
            get
            {
                var currentLblProductName = this._lblProductName;
                return currentLblProductName;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblProductName = value;
            }
        }

        [AccessedThroughProperty("lblProductName")]
        private Label _lblProductName;

        internal virtual Label lblVersion
        {
            get
            {
                var currentLblVersion = this._lblVersion;
                return currentLblVersion;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblVersion = value;
            }
        }

        [AccessedThroughProperty("lblVersion")]
        private Label _lblVersion;

        internal virtual Label Label1
        {
            get
            {
                var currentLabel = this._Label1;
                return currentLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label1 = value;
            }
        }

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        internal virtual GroupBox GroupBox1
        {
            get
            {
                var currentGroupBox = this._GroupBox1;
                return currentGroupBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._GroupBox1 = value;
            }
        }

        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;

        internal virtual TextBox txtLicenseKey
        {
            get
            {
                var currentTxtLicenseKey = this._txtLicenseKey;
                return currentTxtLicenseKey;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._txtLicenseKey = value;
            }
        }

        [AccessedThroughProperty("txtLicenseKey")]
        private TextBox _txtLicenseKey;

        internal virtual Button btnRegist
        {
            get
            {
                var currentBtnRegist = this._btnRegist;
                return currentBtnRegist;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // This is the same swap as comCancel, and InitializeComponent's assignment is what
                // connects btnRegist_Click.
                var btnRegistClickEventHandler = new System.EventHandler(this.btnRegist_Click);
                if (this._btnRegist != null)
                {
                    this._btnRegist.Click -= btnRegistClickEventHandler;
                }

                this._btnRegist = value;
                if (this._btnRegist != null)
                {
                    this._btnRegist.Click += btnRegistClickEventHandler;
                }
            }
        }

        [AccessedThroughProperty("btnRegist")]
        private Button _btnRegist;

        internal virtual Label lblLicense
        {
            get
            {
                var currentLblLicense = this._lblLicense;
                return currentLblLicense;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblLicense = value;
            }
        }

        [AccessedThroughProperty("lblLicense")]
        private Label _lblLicense;

        internal virtual PictureBox PictureBox1
        {
            get
            {
                var currentPictureBox = this._PictureBox1;
                return currentPictureBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._PictureBox1 = value;
            }
        }

        [AccessedThroughProperty("PictureBox1")]
        private PictureBox _PictureBox1;

        // フォームは、コンポーネントの一覧に後処理を実行します。
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block runs base.Dispose even if the component container throws during
            // disposal.
            try
            {
                if (disposing && this.components != null)
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        // 変更するには、Windows フォーム デザイナを使用してください。  
        // コード エディタは使用しないでください。
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.ListBox1 = new System.Windows.Forms.ListBox();
            this.comCancel = new System.Windows.Forms.Button();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.btnRegist = new System.Windows.Forms.Button();
            this.lblLicense = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.SuspendLayout();
            this.ListBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.ListBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ListBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ListBox1.FormattingEnabled = true;
            this.ListBox1.ItemHeight = 12;
            this.ListBox1.Location = new System.Drawing.Point(15, 53);
            this.ListBox1.Name = "ListBox1";
            this.ListBox1.Size = new System.Drawing.Size(381, 60);
            this.ListBox1.TabIndex = 0;
            this.ListBox1.TabStop = false;
            this.comCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.comCancel.BackColor = System.Drawing.SystemColors.Control;
            this.comCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.comCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.comCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comCancel.Location = new System.Drawing.Point(398, 243);
            this.comCancel.Name = "comCancel";
            this.comCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comCancel.Size = new System.Drawing.Size(64, 24);
            this.comCancel.TabIndex = 0;
            this.comCancel.Text = "閉じる";
            this.comCancel.UseVisualStyleBackColor = false;
            this.lblProductName.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblProductName.Location = new System.Drawing.Point(68, 20);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(148, 18);
            this.lblProductName.TabIndex = 4;
            this.lblProductName.Text = "lblProductName";
            this.lblVersion.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblVersion.Location = new System.Drawing.Point(240, 24);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(156, 18);
            this.lblVersion.TabIndex = 5;
            this.lblVersion.Text = "lblVersion";
            this.Label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Label1.Location = new System.Drawing.Point(56, 224);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(247, 43);
            this.Label1.TabIndex = 6;
            this.Label1.Text = "※注意" + "\r\n" + "　　バージョン情報表示中は監視が停止します。" + "\r\n" +
                               "　　確認が終わったらウィンドウを閉じてください。";
            this.GroupBox1.Controls.Add(this.txtLicenseKey);
            this.GroupBox1.Controls.Add(this.btnRegist);
            this.GroupBox1.Controls.Add(this.lblLicense);
            this.GroupBox1.Location = new System.Drawing.Point(15, 132);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(381, 76);
            this.GroupBox1.TabIndex = 9;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "ライセンス";
            this.txtLicenseKey.BackColor = System.Drawing.Color.White;
            this.txtLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLicenseKey.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtLicenseKey.ForeColor = System.Drawing.Color.Black;
            this.txtLicenseKey.Location = new System.Drawing.Point(17, 46);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.ReadOnly = true;
            this.txtLicenseKey.Size = new System.Drawing.Size(269, 19);
            this.txtLicenseKey.TabIndex = 8;
            this.txtLicenseKey.TabStop = false;
            this.txtLicenseKey.Text = "0000-0000-0000-0000-0000-0000-0000-0000";
            this.txtLicenseKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.btnRegist.Location = new System.Drawing.Point(298, 20);
            this.btnRegist.Name = "btnRegist";
            this.btnRegist.Size = new System.Drawing.Size(68, 23);
            this.btnRegist.TabIndex = 1;
            this.btnRegist.Text = "登録";
            this.btnRegist.UseVisualStyleBackColor = true;
            this.lblLicense.Location = new System.Drawing.Point(15, 25);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(244, 38);
            this.lblLicense.TabIndex = 0;
            this.lblLicense.Text = "lblLicense";
            this.PictureBox1.Image = global::ポップアップクライアント.My.Resources.Resources.p000b;
            this.PictureBox1.Location = new System.Drawing.Point(15, 6);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(32, 32);
            this.PictureBox1.TabIndex = 10;
            this.PictureBox1.TabStop = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.comCancel;
            this.ClientSize = new System.Drawing.Size(474, 274);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.ListBox1);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblProductName);
            this.Controls.Add(this.comCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVer";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "バージョン情報";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
        }

        public frmVer()
        {
            // Load is subscribed before InitializeComponent; it fires only when the form is first
            // shown, after every control exists.
            this.Load += this.frmUpdate_Load;
            this.InitializeComponent();
        }



        private void frmUpdate_Load(object sender, System.EventArgs e)
        {
            // StartPosition is Manual, so the window appears wherever this helper places it rather
            // than being centred by WinForms.
            CommonHelpers.WindowPosSet(this, -9999, -9999);
            this.lblProductName.Text = My.MyProject.Application.Info.ProductName;
            this.lblVersion.Text = string.Format("バージョン {0}",
                Conversions.ToString(My.MyProject.Application.Info.Version.Major) + "." +
                Conversions.ToString(My.MyProject.Application.Info.Version.Minor));
            // An exception from the file listing, such as a missing EXEC_PATH directory, is not
            // caught in FileInfo_Display, so the license section below is skipped.
            this.FileInfo_Display();
            int ret;
            ret = basLicense.wLICENSE.licOk;
            // A licOk of zero means unregistered, so the key box is hidden and registration is
            // offered; any non-zero value shows the formatted key instead.
            if (ret == 0)
            {
                this.lblLicense.Text = "未登録";
                this.txtLicenseKey.Visible = false;
                this.btnRegist.Visible = true;
            }
            else
            {
                this.lblLicense.Text = "登録済み";
                this.LicenseKey_Display();
                this.txtLicenseKey.Visible = true;
                this.btnRegist.Visible = false;
            }
        }

        /// <summary>
        /// Rebuilds licKey with a hyphen after every fourth character except the last, so
        /// "ABCDEFGHIJ" becomes "ABCD-EFGH-IJ" and an eight-character key becomes "ABCD-EFGH" with
        /// no trailing hyphen. An empty key produces an empty text box.
        /// </summary>
        private void LicenseKey_Display()
        {
            int j = 0;
            string strRet = "";
            int i;
            var loopTo = checked(basLicense.wLICENSE.licKey.Length - 1);
            for (i = 0; i <= loopTo; i = checked(i + 1))
            {
                // Strings.Mid is 1-based, so i + 1 picks the i-th zero-based character.
                strRet = strRet + Strings.Mid(basLicense.wLICENSE.licKey, checked(i + 1), 1);
                j = checked(j + 1);
                // j counts characters since the last separator; the second test keeps a hyphen
                // from being added after the final character when the length is a multiple of
                // four.
                if (j == 4 && i != checked(basLicense.wLICENSE.licKey.Length - 1))
                {
                    strRet = strRet + "-";
                    j = 0;
                }
            }

            this.txtLicenseKey.Text = strRet;
        }

        private void comCancel_Click(object eventSender, System.EventArgs eventArgs)
        {
            this.Close();
        }

        /// <summary>
        /// Appends a heading and one line per .exe file found directly in EXEC_PATH, in the order
        /// Directory.GetFiles returns them, which is not guaranteed to be sorted.
        /// </summary>
        private void FileInfo_Display()
        {
            string wPath = "";
            string wFile = "";
            ListBox wListBox;
            try
            {
                wListBox = this.ListBox1;
                wListBox.Items.Add("◇プログラムファイル情報");
                var fileList = System.IO.Directory.GetFiles(basSet.EXEC_PATH, "*.exe");
                int wCmp = 0;
                int i;
                var loopTo = checked(fileList.Length - 1);
                for (i = wCmp;
                     i <= loopTo;
                     i = checked(i + 1))
                {
                    // Of SplitPath's two outputs, only wFile goes into the listing.
                    CommonHelpers.SplitPath(fileList[i], ref wPath, ref wFile);
                    FileInfo f;
                    f = new FileInfo(fileList[i]);
                    long wFileLen;
                    wFileLen = f.Length;
                    DateTime dt;
                    dt = System.IO.File.GetLastWriteTime(fileList[i]);
                    ListBox argcontrol = this.ListBox1;
                    // The columns are the name left-aligned in 24 characters, the size
                    // right-aligned in 7 with thousands separators, then the last write time. A
                    // 123456-byte file shows "123,456", and names longer than 24 characters push
                    // the later columns right instead of being cut.
                    argcontrol.Items.Add(string.Format("  {0,-24} {1,7:#,##0}  {2:yyyy/MM/dd HH:mm:ss}", wFile, wFileLen,
                        dt));
                }
            }
            finally
            {
                wListBox = null;
            }
        }

        private void btnRegist_Click(object sender, System.EventArgs e)
        {
            // The using block disposes the registration form as soon as the modal ShowDialog
            // returns, and passing this makes the about dialog its owner.
            using (frmRegist frmSub = new frmRegist())
            {
                frmSub.ShowDialog(this);
            }

            // The result is read from the shared license state, not from the dialog's
            // DialogResult; if licOk is still zero, nothing on this form changes.
            if (basLicense.wLICENSE.licOk != 0)
            {
                this.lblLicense.Text = "登録済み";
                // Besides this form, the main form's caption is changed through the My.Forms
                // instance.
                My.MyProject.Forms.frmMain.Text = "監視プログラム";
                this.LicenseKey_Display();
                this.txtLicenseKey.Visible = true;
                this.btnRegist.Visible = false;
            }
        }
    }
}
