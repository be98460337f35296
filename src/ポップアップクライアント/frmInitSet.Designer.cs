using System;

namespace ポップアップクライアント
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class frmInitSet : System.Windows.Forms.Form
    {
        public frmInitSet()
        {
            Load += new System.EventHandler(frmServer_Load);
            HOST_NAME = "";
            InitializeComponent();
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    System.ComponentModel.IContainer tempComponents = this.components;
                    if (tempComponents != null)
                        tempComponents.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            GroupBox1 = new System.Windows.Forms.GroupBox();
            lblConnect1 = new System.Windows.Forms.Label();
            nudInterval = new System.Windows.Forms.NumericUpDown();
            lblConnect1_unit = new System.Windows.Forms.Label();
            numQuality = new System.Windows.Forms.NumericUpDown();
            lblQuality = new System.Windows.Forms.Label();
            cboScrCapExt = new System.Windows.Forms.ComboBox();
            Label3 = new System.Windows.Forms.Label();
            btnMailSet = new System.Windows.Forms.Button();
            txtMailList = new System.Windows.Forms.TextBox();
            comCancel = new System.Windows.Forms.Button();
            comOk = new System.Windows.Forms.Button();
            StartTimer = new System.Windows.Forms.Timer(components);
            GroupBox2 = new System.Windows.Forms.GroupBox();
            GroupBox3 = new System.Windows.Forms.GroupBox();
            cboPingTimeout = new System.Windows.Forms.ComboBox();
            cboPingRetry = new System.Windows.Forms.ComboBox();
            Label4 = new System.Windows.Forms.Label();
            cboPingInterval = new System.Windows.Forms.ComboBox();
            Label6 = new System.Windows.Forms.Label();
            Label2 = new System.Windows.Forms.Label();
            GroupBox4 = new System.Windows.Forms.GroupBox();
            Label1 = new System.Windows.Forms.Label();
            Label5 = new System.Windows.Forms.Label();
            txtSystemName = new System.Windows.Forms.TextBox();
            btnHostName = new System.Windows.Forms.Button();
            GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudInterval).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numQuality).BeginInit();
            GroupBox2.SuspendLayout();
            GroupBox3.SuspendLayout();
            GroupBox4.SuspendLayout();
            SuspendLayout();
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(btnHostName);
            GroupBox1.Controls.Add(txtSystemName);
            GroupBox1.Controls.Add(Label5);
            GroupBox1.Controls.Add(lblConnect1);
            GroupBox1.Controls.Add(nudInterval);
            GroupBox1.Controls.Add(lblConnect1_unit);
            GroupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            GroupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            GroupBox1.Location = new System.Drawing.Point(12, 12);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new System.Drawing.Size(450, 80);
            GroupBox1.TabIndex = 1;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "全般";
            // 
            // lblConnect1
            // 
            lblConnect1.AutoSize = true;
            lblConnect1.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            lblConnect1.ForeColor = System.Drawing.SystemColors.ControlText;
            lblConnect1.Location = new System.Drawing.Point(12, 48);
            lblConnect1.Name = "lblConnect1";
            lblConnect1.Size = new System.Drawing.Size(53, 12);
            lblConnect1.TabIndex = 0;
            lblConnect1.Text = "監視間隔";
            // 
            // nudInterval
            // 
            nudInterval.Font = new System.Drawing.Font("ＭＳ ゴシック", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            nudInterval.Location = new System.Drawing.Point(74, 44);
            nudInterval.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            nudInterval.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            nudInterval.Name = "nudInterval";
            nudInterval.Size = new System.Drawing.Size(44, 19);
            nudInterval.TabIndex = 1;
            nudInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lblConnect1_unit
            // 
            lblConnect1_unit.AutoSize = true;
            lblConnect1_unit.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            lblConnect1_unit.ForeColor = System.Drawing.SystemColors.ControlText;
            lblConnect1_unit.Location = new System.Drawing.Point(124, 48);
            lblConnect1_unit.Name = "lblConnect1_unit";
            lblConnect1_unit.Size = new System.Drawing.Size(75, 12);
            lblConnect1_unit.TabIndex = 19;
            lblConnect1_unit.Text = "秒 ( 5 ～ 60 )";
            // 
            // numQuality
            // 
            numQuality.Font = new System.Drawing.Font("ＭＳ ゴシック", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            numQuality.Location = new System.Drawing.Point(254, 20);
            numQuality.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            numQuality.Name = "numQuality";
            numQuality.Size = new System.Drawing.Size(47, 19);
            numQuality.TabIndex = 1;
            numQuality.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // lblQuality
            // 
            lblQuality.AutoSize = true;
            lblQuality.Font = new System.Drawing.Font("ＭＳ ゴシック", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            lblQuality.ForeColor = System.Drawing.SystemColors.ControlText;
            lblQuality.Location = new System.Drawing.Point(221, 24);
            lblQuality.Name = "lblQuality";
            lblQuality.Size = new System.Drawing.Size(191, 12);
            lblQuality.TabIndex = 26;
            lblQuality.Text = "品質          10(低) ～ 100(高)";
            // 
            // cboScrCapExt
            // 
            cboScrCapExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboScrCapExt.FormattingEnabled = true;
            cboScrCapExt.Items.AddRange(new object[] { "PNG", "JPG" });
            cboScrCapExt.Location = new System.Drawing.Point(141, 20);
            cboScrCapExt.Name = "cboScrCapExt";
            cboScrCapExt.Size = new System.Drawing.Size(62, 20);
            cboScrCapExt.TabIndex = 0;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            Label3.Location = new System.Drawing.Point(72, 24);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(63, 12);
            Label3.TabIndex = 24;
            Label3.Text = "ファイル形式";
            // 
            // btnMailSet
            // 
            btnMailSet.BackColor = System.Drawing.SystemColors.Control;
            btnMailSet.Cursor = System.Windows.Forms.Cursors.Default;
            btnMailSet.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            btnMailSet.ForeColor = System.Drawing.SystemColors.ControlText;
            btnMailSet.Location = new System.Drawing.Point(74, 165);
            btnMailSet.Name = "btnMailSet";
            btnMailSet.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnMailSet.Size = new System.Drawing.Size(82, 22);
            btnMailSet.TabIndex = 22;
            btnMailSet.TabStop = false;
            btnMailSet.Text = "メール設定";
            btnMailSet.UseVisualStyleBackColor = false;
            // 
            // txtMailList
            // 
            txtMailList.AcceptsReturn = true;
            txtMailList.Font = new System.Drawing.Font("ＭＳ ゴシック", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            txtMailList.Location = new System.Drawing.Point(74, 18);
            txtMailList.Multiline = true;
            txtMailList.Name = "txtMailList";
            txtMailList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            txtMailList.Size = new System.Drawing.Size(356, 141);
            txtMailList.TabIndex = 0;
            // 
            // comCancel
            // 
            comCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comCancel.BackColor = System.Drawing.SystemColors.Control;
            comCancel.Cursor = System.Windows.Forms.Cursors.Default;
            comCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            comCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            comCancel.Location = new System.Drawing.Point(398, 437);
            comCancel.Name = "comCancel";
            comCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comCancel.Size = new System.Drawing.Size(64, 21);
            comCancel.TabIndex = 12;
            comCancel.Text = "ｷｬﾝｾﾙ";
            comCancel.UseVisualStyleBackColor = false;
            // 
            // comOk
            // 
            comOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comOk.BackColor = System.Drawing.SystemColors.Control;
            comOk.Cursor = System.Windows.Forms.Cursors.Default;
            comOk.ForeColor = System.Drawing.SystemColors.ControlText;
            comOk.Location = new System.Drawing.Point(328, 437);
            comOk.Name = "comOk";
            comOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comOk.Size = new System.Drawing.Size(64, 21);
            comOk.TabIndex = 11;
            comOk.Text = "OK";
            comOk.UseVisualStyleBackColor = false;
            // 
            // GroupBox2
            // 
            GroupBox2.Controls.Add(numQuality);
            GroupBox2.Controls.Add(Label3);
            GroupBox2.Controls.Add(cboScrCapExt);
            GroupBox2.Controls.Add(lblQuality);
            GroupBox2.Location = new System.Drawing.Point(12, 313);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new System.Drawing.Size(450, 51);
            GroupBox2.TabIndex = 3;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "スクリーンキャプチャ 画像ﾌｧｲﾙ";
            // 
            // GroupBox3
            // 
            GroupBox3.Controls.Add(cboPingTimeout);
            GroupBox3.Controls.Add(cboPingRetry);
            GroupBox3.Controls.Add(Label4);
            GroupBox3.Controls.Add(cboPingInterval);
            GroupBox3.Controls.Add(Label6);
            GroupBox3.Controls.Add(Label2);
            GroupBox3.Location = new System.Drawing.Point(12, 376);
            GroupBox3.Name = "GroupBox3";
            GroupBox3.Size = new System.Drawing.Size(450, 51);
            GroupBox3.TabIndex = 4;
            GroupBox3.TabStop = false;
            GroupBox3.Text = "Ｐｉｎｇ";
            // 
            // cboPingTimeout
            // 
            cboPingTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboPingTimeout.FormattingEnabled = true;
            cboPingTimeout.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
            cboPingTimeout.Location = new System.Drawing.Point(225, 21);
            cboPingTimeout.Name = "cboPingTimeout";
            cboPingTimeout.Size = new System.Drawing.Size(44, 20);
            cboPingTimeout.TabIndex = 1;
            // 
            // cboPingRetry
            // 
            cboPingRetry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboPingRetry.FormattingEnabled = true;
            cboPingRetry.Items.AddRange(new object[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10" });
            cboPingRetry.Location = new System.Drawing.Point(366, 21);
            cboPingRetry.Name = "cboPingRetry";
            cboPingRetry.Size = new System.Drawing.Size(44, 20);
            cboPingRetry.TabIndex = 2;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            Label4.ForeColor = System.Drawing.SystemColors.ControlText;
            Label4.Location = new System.Drawing.Point(172, 24);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(119, 12);
            Label4.TabIndex = 28;
            Label4.Text = "ﾀｲﾑｱｳﾄ               秒";
            // 
            // cboPingInterval
            // 
            cboPingInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cboPingInterval.FormattingEnabled = true;
            cboPingInterval.Items.AddRange(new object[] { "30", "60" });
            cboPingInterval.Location = new System.Drawing.Point(81, 21);
            cboPingInterval.Name = "cboPingInterval";
            cboPingInterval.Size = new System.Drawing.Size(51, 20);
            cboPingInterval.TabIndex = 0;
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            Label6.ForeColor = System.Drawing.SystemColors.ControlText;
            Label6.Location = new System.Drawing.Point(307, 24);
            Label6.Name = "Label6";
            Label6.Size = new System.Drawing.Size(55, 12);
            Label6.TabIndex = 26;
            Label6.Text = "ﾘﾄﾗｲ回数";
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            Label2.Location = new System.Drawing.Point(24, 24);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(131, 12);
            Label2.TabIndex = 24;
            Label2.Text = "Ping間隔           秒";
            // 
            // GroupBox4
            // 
            GroupBox4.Controls.Add(Label1);
            GroupBox4.Controls.Add(btnMailSet);
            GroupBox4.Controls.Add(txtMailList);
            GroupBox4.Location = new System.Drawing.Point(12, 104);
            GroupBox4.Name = "GroupBox4";
            GroupBox4.Size = new System.Drawing.Size(450, 197);
            GroupBox4.TabIndex = 2;
            GroupBox4.TabStop = false;
            GroupBox4.Text = "メール";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            Label1.Location = new System.Drawing.Point(24, 22);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(41, 12);
            Label1.TabIndex = 23;
            Label1.Text = "送信先";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Font = new System.Drawing.Font("MS UI Gothic", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
            Label5.ForeColor = System.Drawing.SystemColors.ControlText;
            Label5.Location = new System.Drawing.Point(12, 22);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(53, 12);
            Label5.TabIndex = 20;
            Label5.Text = "監視名称";
            // 
            // txtSystemName
            // 
            txtSystemName.Location = new System.Drawing.Point(74, 18);
            txtSystemName.Name = "txtSystemName";
            txtSystemName.Size = new System.Drawing.Size(227, 19);
            txtSystemName.TabIndex = 0;
            // 
            // btnHostName
            // 
            btnHostName.Location = new System.Drawing.Point(314, 16);
            btnHostName.Name = "btnHostName";
            btnHostName.Size = new System.Drawing.Size(116, 22);
            btnHostName.TabIndex = 21;
            btnHostName.Text = "コンピュータ名をセット";
            btnHostName.UseVisualStyleBackColor = true;
            btnHostName.Visible = false;
            // 
            // frmInitSet
            // 
            AcceptButton = comOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = comCancel;
            ClientSize = new System.Drawing.Size(474, 466);
            Controls.Add(GroupBox4);
            Controls.Add(GroupBox3);
            Controls.Add(GroupBox2);
            Controls.Add(comCancel);
            Controls.Add(comOk);
            Controls.Add(GroupBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmInitSet";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = " 基本設定";
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudInterval).EndInit();
            ((System.ComponentModel.ISupportInitialize)numQuality).EndInit();
            GroupBox2.ResumeLayout(false);
            GroupBox2.PerformLayout();
            GroupBox3.ResumeLayout(false);
            GroupBox3.PerformLayout();
            GroupBox4.ResumeLayout(false);
            GroupBox4.PerformLayout();
            ResumeLayout(false);
        }
        internal virtual System.Windows.Forms.GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox1;
        internal virtual System.Windows.Forms.NumericUpDown nudInterval
        {
            get
            {
                return _nudInterval;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _nudInterval = value;
            }
        }

        private System.Windows.Forms.NumericUpDown _nudInterval;
        internal virtual System.Windows.Forms.Label lblConnect1_unit
        {
            get
            {
                return _lblConnect1_unit;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblConnect1_unit = value;
            }
        }

        private System.Windows.Forms.Label _lblConnect1_unit;
        public virtual System.Windows.Forms.Button comCancel
        {
            get
            {
                return _comCancel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_comCancel != null)
                {
                    _comCancel.Click -= comCancel_Click;
                }

                _comCancel = value;
                if (_comCancel != null)
                {
                    _comCancel.Click += comCancel_Click;
                }
            }
        }

        private System.Windows.Forms.Button _comCancel;
        public virtual System.Windows.Forms.Button comOk
        {
            get
            {
                return _comOk;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_comOk != null)
                {
                    _comOk.Click -= comOk_Click;
                }

                _comOk = value;
                if (_comOk != null)
                {
                    _comOk.Click += comOk_Click;
                }
            }
        }

        private System.Windows.Forms.Button _comOk;
        internal virtual System.Windows.Forms.Label lblConnect1
        {
            get
            {
                return _lblConnect1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblConnect1 = value;
            }
        }

        private System.Windows.Forms.Label _lblConnect1;
        internal virtual System.Windows.Forms.Timer StartTimer
        {
            get
            {
                return _StartTimer;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _StartTimer = value;
            }
        }

        private System.Windows.Forms.Timer _StartTimer;
        internal virtual System.Windows.Forms.TextBox txtMailList
        {
            get
            {
                return _txtMailList;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtMailList = value;
            }
        }

        private System.Windows.Forms.TextBox _txtMailList;
        public virtual System.Windows.Forms.Button btnMailSet
        {
            get
            {
                return _btnMailSet;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_btnMailSet != null)
                {
                    _btnMailSet.Click -= btnMailSet_Click;
                }

                _btnMailSet = value;
                if (_btnMailSet != null)
                {
                    _btnMailSet.Click += btnMailSet_Click;
                }
            }
        }

        private System.Windows.Forms.Button _btnMailSet;
        internal virtual System.Windows.Forms.Label lblQuality
        {
            get
            {
                return _lblQuality;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblQuality = value;
            }
        }

        private System.Windows.Forms.Label _lblQuality;
        internal virtual System.Windows.Forms.ComboBox cboScrCapExt
        {
            get
            {
                return _cboScrCapExt;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_cboScrCapExt != null)
                {
                    _cboScrCapExt.SelectedIndexChanged -= cboScrCapExt_SelectedIndexChanged;
                }

                _cboScrCapExt = value;
                if (_cboScrCapExt != null)
                {
                    _cboScrCapExt.SelectedIndexChanged += cboScrCapExt_SelectedIndexChanged;
                }
            }
        }

        private System.Windows.Forms.ComboBox _cboScrCapExt;
        internal virtual System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private System.Windows.Forms.Label _Label3;
        internal virtual System.Windows.Forms.NumericUpDown numQuality
        {
            get
            {
                return _numQuality;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _numQuality = value;
            }
        }

        private System.Windows.Forms.NumericUpDown _numQuality;
        internal virtual System.Windows.Forms.GroupBox GroupBox2
        {
            get
            {
                return _GroupBox2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox2;
        internal virtual System.Windows.Forms.GroupBox GroupBox3
        {
            get
            {
                return _GroupBox3;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox3;
        internal virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private System.Windows.Forms.Label _Label2;
        internal virtual System.Windows.Forms.ComboBox cboPingInterval
        {
            get
            {
                return _cboPingInterval;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cboPingInterval = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboPingInterval;
        internal virtual System.Windows.Forms.Label Label6
        {
            get
            {
                return _Label6;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        private System.Windows.Forms.Label _Label6;
        internal virtual System.Windows.Forms.GroupBox GroupBox4
        {
            get
            {
                return _GroupBox4;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox4 = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox4;
        internal virtual System.Windows.Forms.Label Label1
        {
            get
            {
                return _Label1;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private System.Windows.Forms.Label _Label1;
        internal virtual System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private System.Windows.Forms.Label _Label4;
        internal virtual System.Windows.Forms.ComboBox cboPingTimeout
        {
            get
            {
                return _cboPingTimeout;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cboPingTimeout = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboPingTimeout;
        internal virtual System.Windows.Forms.ComboBox cboPingRetry
        {
            get
            {
                return _cboPingRetry;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cboPingRetry = value;
            }
        }

        private System.Windows.Forms.ComboBox _cboPingRetry;
        internal virtual System.Windows.Forms.Label Label5
        {
            get
            {
                return _Label5;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        private System.Windows.Forms.Label _Label5;
        internal virtual System.Windows.Forms.TextBox txtSystemName
        {
            get
            {
                return _txtSystemName;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtSystemName = value;
            }
        }

        private System.Windows.Forms.TextBox _txtSystemName;
        internal virtual System.Windows.Forms.Button btnHostName
        {
            get
            {
                return _btnHostName;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_btnHostName != null)
                {
                    _btnHostName.Click -= btnHostName_Click;
                }

                _btnHostName = value;
                if (_btnHostName != null)
                {
                    _btnHostName.Click += btnHostName_Click;
                }
            }
        }

        private System.Windows.Forms.Button _btnHostName;
    }
}
