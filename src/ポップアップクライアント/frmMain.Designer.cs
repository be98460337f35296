using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ポップアップクライアント
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmMain : System.Windows.Forms.Form
    {
        public frmMain()
        {
            Load += new System.EventHandler(frmMain_Load);
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            InitializeComponent();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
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

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            MenuStrip1 = new NoActivateMenuStrip();
            mnuFile = new ToolStripMenuItem();
            mnuExit = new ToolStripMenuItem();
            mnuSet = new ToolStripMenuItem();
            mnuInitSet = new ToolStripMenuItem();
            mnuWatchSet = new ToolStripMenuItem();
            mnuNoticeSet = new ToolStripMenuItem();
            mnuWatch = new ToolStripMenuItem();
            mnuReset = new ToolStripMenuItem();
            mnuHelp = new ToolStripMenuItem();
            mnuVer = new ToolStripMenuItem();
            ToolStrip1 = new ToolStripEx();
            tsInitSet = new ToolStripButton();
            tsWatchSet = new ToolStripButton();
            tsNoticeSet = new ToolStripButton();
            tsReset = new ToolStripButton();
            tmrWatch = new Timer(components);
            tmrSound = new Timer(components);
            lvWatch = new ListView();
            colState = new ColumnHeader();
            colType = new ColumnHeader();
            colFile = new ColumnHeader();
            colMsg = new ColumnHeader();
            MenuStrip1.SuspendLayout();
            ToolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // MenuStrip1
            // 
            MenuStrip1.Items.AddRange(new ToolStripItem[] { mnuFile, mnuSet, mnuWatch, mnuHelp });
            MenuStrip1.Location = new System.Drawing.Point(0, 0);
            MenuStrip1.Name = "MenuStrip1";
            MenuStrip1.Size = new System.Drawing.Size(584, 24);
            MenuStrip1.TabIndex = 0;
            mnuFile.DropDownItems.AddRange(new ToolStripItem[] { mnuExit });
            mnuFile.Name = "mnuFile";
            mnuFile.Text = "ファイル(&F)";
            mnuExit.Name = "mnuExit";
            mnuExit.Text = "終了(&X)";
            mnuSet.DropDownItems.AddRange(new ToolStripItem[] { mnuInitSet, mnuWatchSet, mnuNoticeSet });
            mnuSet.Name = "mnuSet";
            mnuSet.Text = "設定(&S)";
            mnuInitSet.Name = "mnuInitSet";
            mnuInitSet.Text = "基本設定(&B)...";
            mnuWatchSet.Name = "mnuWatchSet";
            mnuWatchSet.Text = "監視設定(&W)...";
            mnuNoticeSet.Name = "mnuNoticeSet";
            mnuNoticeSet.Text = "通知設定(&N)...";
            mnuWatch.DropDownItems.AddRange(new ToolStripItem[] { mnuReset });
            mnuWatch.Name = "mnuWatch";
            mnuWatch.Text = "監視(&M)";
            mnuReset.Name = "mnuReset";
            mnuReset.Text = "エラー解除(&R)";
            mnuHelp.DropDownItems.AddRange(new ToolStripItem[] { mnuVer });
            mnuHelp.Name = "mnuHelp";
            mnuHelp.Text = "ヘルプ(&H)";
            mnuVer.Name = "mnuVer";
            mnuVer.Text = "バージョン情報(&A)...";
            // 
            // ToolStrip1
            // 
            ToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            ToolStrip1.Items.AddRange(new ToolStripItem[] { tsInitSet, tsWatchSet, tsNoticeSet, tsReset });
            ToolStrip1.Location = new System.Drawing.Point(0, 24);
            ToolStrip1.Name = "ToolStrip1";
            ToolStrip1.Size = new System.Drawing.Size(584, 25);
            ToolStrip1.TabIndex = 1;
            tsInitSet.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsInitSet.Name = "tsInitSet";
            tsInitSet.Text = "基本設定";
            tsWatchSet.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsWatchSet.Name = "tsWatchSet";
            tsWatchSet.Text = "監視設定";
            tsNoticeSet.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsNoticeSet.Name = "tsNoticeSet";
            tsNoticeSet.Text = "通知設定";
            tsReset.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tsReset.Name = "tsReset";
            tsReset.Text = "エラー解除";
            // 
            // tmrWatch, tmrSound (one tick a second while the alarm sounds)
            // 
            tmrSound.Interval = 1000;
            // 
            // lvWatch
            // 
            lvWatch.Columns.AddRange(new ColumnHeader[] { colState, colType, colFile, colMsg });
            lvWatch.Dock = DockStyle.Fill;
            lvWatch.FullRowSelect = true;
            lvWatch.GridLines = true;
            lvWatch.HideSelection = false;
            lvWatch.MultiSelect = false;
            lvWatch.Name = "lvWatch";
            lvWatch.TabIndex = 2;
            lvWatch.UseCompatibleStateImageBehavior = false;
            lvWatch.View = View.Details;
            colState.Text = "状態";
            colState.Width = 60;
            colType.Text = "監視種類";
            colType.Width = 180;
            colFile.Text = "監視対象";
            colFile.Width = 180;
            colMsg.Text = "メッセージ";
            colMsg.Width = 160;
            // 
            // frmMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(584, 211);
            Controls.Add(lvWatch);
            Controls.Add(ToolStrip1);
            Controls.Add(MenuStrip1);
            MainMenuStrip = MenuStrip1;
            MinimumSize = new System.Drawing.Size(584, 250);
            Name = "frmMain";
            StartPosition = FormStartPosition.Manual;
            Text = "監視プログラム";
            MenuStrip1.ResumeLayout(false);
            MenuStrip1.PerformLayout();
            ToolStrip1.ResumeLayout(false);
            ToolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual NoActivateMenuStrip MenuStrip1
        {
            get
            {
                return _MenuStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MenuStrip1 = value;
            }
        }

        [AccessedThroughProperty("MenuStrip1")]
        private NoActivateMenuStrip _MenuStrip1;

        internal virtual ToolStripMenuItem mnuWatch
        {
            get
            {
                return _mnuWatch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuWatch = value;
            }
        }

        [AccessedThroughProperty("mnuWatch")]
        private ToolStripMenuItem _mnuWatch;

        internal virtual ToolStripMenuItem mnuFile
        {
            get
            {
                return _mnuFile;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuFile = value;
            }
        }

        [AccessedThroughProperty("mnuFile")]
        private ToolStripMenuItem _mnuFile;

        internal virtual Timer tmrSound
        {
            get
            {
                return _tmrSound;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tmrSound != null)
                {
                    _tmrSound.Tick -= new System.EventHandler(tmrSound_Tick);
                }

                _tmrSound = value;
                if (_tmrSound != null)
                {
                    _tmrSound.Tick += new System.EventHandler(tmrSound_Tick);
                }
            }
        }

        [AccessedThroughProperty("tmrSound")]
        private Timer _tmrSound;

        internal virtual Timer tmrWatch
        {
            get
            {
                return _tmrWatch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tmrWatch != null)
                {
                    _tmrWatch.Tick -= new System.EventHandler(tmrWatch_Tick);
                }

                _tmrWatch = value;
                if (_tmrWatch != null)
                {
                    _tmrWatch.Tick += new System.EventHandler(tmrWatch_Tick);
                }
            }
        }

        [AccessedThroughProperty("tmrWatch")]
        private Timer _tmrWatch;

        internal virtual ToolStripMenuItem mnuExit
        {
            get
            {
                return _mnuExit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuExit != null)
                {
                    _mnuExit.Click -= new System.EventHandler(mnuExit_Click);
                }

                _mnuExit = value;
                if (_mnuExit != null)
                {
                    _mnuExit.Click += new System.EventHandler(mnuExit_Click);
                }
            }
        }

        [AccessedThroughProperty("mnuExit")]
        private ToolStripMenuItem _mnuExit;

        internal virtual ToolStripMenuItem mnuSet
        {
            get
            {
                return _mnuSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuSet = value;
            }
        }

        [AccessedThroughProperty("mnuSet")]
        private ToolStripMenuItem _mnuSet;

        internal virtual ToolStripMenuItem mnuInitSet
        {
            get
            {
                return _mnuInitSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuInitSet != null)
                {
                    _mnuInitSet.Click -= new System.EventHandler(mnuInitSet_Click);
                }

                _mnuInitSet = value;
                if (_mnuInitSet != null)
                {
                    _mnuInitSet.Click += new System.EventHandler(mnuInitSet_Click);
                }
            }
        }

        [AccessedThroughProperty("mnuInitSet")]
        private ToolStripMenuItem _mnuInitSet;

        internal virtual ToolStripMenuItem mnuWatchSet
        {
            get
            {
                return _mnuWatchSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuWatchSet != null)
                {
                    _mnuWatchSet.Click -= new System.EventHandler(mnuWatchSet_Click);
                }

                _mnuWatchSet = value;
                if (_mnuWatchSet != null)
                {
                    _mnuWatchSet.Click += new System.EventHandler(mnuWatchSet_Click);
                }
            }
        }

        [AccessedThroughProperty("mnuWatchSet")]
        private ToolStripMenuItem _mnuWatchSet;

        internal virtual ToolStripMenuItem mnuReset
        {
            get
            {
                return _mnuReset;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuReset != null)
                {
                    _mnuReset.Click -= new System.EventHandler(mnuReset_Click);
                }

                _mnuReset = value;
                if (_mnuReset != null)
                {
                    _mnuReset.Click += new System.EventHandler(mnuReset_Click);
                }
            }
        }

        [AccessedThroughProperty("mnuReset")]
        private ToolStripMenuItem _mnuReset;

        internal virtual ToolStripMenuItem mnuNoticeSet
        {
            get
            {
                return _mnuNoticeSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuNoticeSet != null)
                {
                    _mnuNoticeSet.Click -= new System.EventHandler(mnuNoticeSet_Click);
                }

                _mnuNoticeSet = value;
                if (_mnuNoticeSet != null)
                {
                    _mnuNoticeSet.Click += new System.EventHandler(mnuNoticeSet_Click);
                }
            }
        }

        [AccessedThroughProperty("mnuNoticeSet")]
        private ToolStripMenuItem _mnuNoticeSet;

        internal virtual ToolStripMenuItem mnuHelp
        {
            get
            {
                return _mnuHelp;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mnuHelp = value;
            }
        }

        [AccessedThroughProperty("mnuHelp")]
        private ToolStripMenuItem _mnuHelp;

        internal virtual ToolStripMenuItem mnuVer
        {
            get
            {
                return _mnuVer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_mnuVer != null)
                {
                    _mnuVer.Click -= new System.EventHandler(mnuVer_Click);
                }

                _mnuVer = value;
                if (_mnuVer != null)
                {
                    _mnuVer.Click += new System.EventHandler(mnuVer_Click);
                }
            }
        }

        [AccessedThroughProperty("mnuVer")]
        private ToolStripMenuItem _mnuVer;

        internal virtual ToolStripEx ToolStrip1
        {
            get
            {
                return _ToolStrip1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStrip1 = value;
            }
        }

        [AccessedThroughProperty("ToolStrip1")]
        private ToolStripEx _ToolStrip1;

        internal virtual ToolStripButton tsInitSet
        {
            get
            {
                return _tsInitSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tsInitSet != null)
                {
                    _tsInitSet.Click -= new System.EventHandler(mnuInitSet_Click);
                }

                _tsInitSet = value;
                if (_tsInitSet != null)
                {
                    _tsInitSet.Click += new System.EventHandler(mnuInitSet_Click);
                }
            }
        }

        [AccessedThroughProperty("tsInitSet")]
        private ToolStripButton _tsInitSet;

        internal virtual ToolStripButton tsWatchSet
        {
            get
            {
                return _tsWatchSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tsWatchSet != null)
                {
                    _tsWatchSet.Click -= new System.EventHandler(mnuWatchSet_Click);
                }

                _tsWatchSet = value;
                if (_tsWatchSet != null)
                {
                    _tsWatchSet.Click += new System.EventHandler(mnuWatchSet_Click);
                }
            }
        }

        [AccessedThroughProperty("tsWatchSet")]
        private ToolStripButton _tsWatchSet;

        internal virtual ToolStripButton tsReset
        {
            get
            {
                return _tsReset;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tsReset != null)
                {
                    _tsReset.Click -= new System.EventHandler(mnuReset_Click);
                }

                _tsReset = value;
                if (_tsReset != null)
                {
                    _tsReset.Click += new System.EventHandler(mnuReset_Click);
                }
            }
        }

        [AccessedThroughProperty("tsReset")]
        private ToolStripButton _tsReset;

        internal virtual ToolStripButton tsNoticeSet
        {
            get
            {
                return _tsNoticeSet;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_tsNoticeSet != null)
                {
                    _tsNoticeSet.Click -= new System.EventHandler(mnuNoticeSet_Click);
                }

                _tsNoticeSet = value;
                if (_tsNoticeSet != null)
                {
                    _tsNoticeSet.Click += new System.EventHandler(mnuNoticeSet_Click);
                }
            }
        }

        [AccessedThroughProperty("tsNoticeSet")]
        private ToolStripButton _tsNoticeSet;

        internal virtual ListView lvWatch
        {
            get
            {
                return _lvWatch;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lvWatch = value;
            }
        }

        [AccessedThroughProperty("lvWatch")]
        private ListView _lvWatch;

        internal virtual ColumnHeader colState
        {
            get
            {
                return _colState;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _colState = value;
            }
        }

        [AccessedThroughProperty("colState")]
        private ColumnHeader _colState;

        internal virtual ColumnHeader colType
        {
            get
            {
                return _colType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _colType = value;
            }
        }

        [AccessedThroughProperty("colType")]
        private ColumnHeader _colType;

        internal virtual ColumnHeader colFile
        {
            get
            {
                return _colFile;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _colFile = value;
            }
        }

        [AccessedThroughProperty("colFile")]
        private ColumnHeader _colFile;

        internal virtual ColumnHeader colMsg
        {
            get
            {
                return _colMsg;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _colMsg = value;
            }
        }

        [AccessedThroughProperty("colMsg")]
        private ColumnHeader _colMsg;
    }
}
