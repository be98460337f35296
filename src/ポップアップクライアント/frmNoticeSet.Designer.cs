using Microsoft.VisualBasic.CompilerServices;

namespace ポップアップクライアント
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    internal partial class frmNoticeSet : System.Windows.Forms.Form
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        public frmNoticeSet()
        {
            Load += new System.EventHandler(frmPopSet_Load);
            InitializeComponent();
        }

        // フォームがコンポーネントの一覧をクリーンアップするために dispose をオーバーライドします。
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components is not null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _comCancel;

        public virtual System.Windows.Forms.Button comCancel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _comCancel;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_comCancel is not null)
                {
                    _comCancel.Click -= new System.EventHandler(comCancel_Click);
                }

                _comCancel = value;
                if (_comCancel is not null)
                {
                    _comCancel.Click += new System.EventHandler(comCancel_Click);
                }
            }
        }

        private System.Windows.Forms.Button _comOk;

        public virtual System.Windows.Forms.Button comOk
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _comOk;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_comOk is not null)
                {
                    _comOk.Click -= new System.EventHandler(comOk_Click);
                }

                _comOk = value;
                if (_comOk is not null)
                {
                    _comOk.Click += new System.EventHandler(comOk_Click);
                }
            }
        }

        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        // Windows フォーム デザイナを使用して変更できます。  
        // コード エディタを使用して変更しないでください。
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            comCancel = new System.Windows.Forms.Button();
            comOk = new System.Windows.Forms.Button();
            chkWarning_Wav = new System.Windows.Forms.CheckBox();
            grpWarning_Wav = new System.Windows.Forms.GroupBox();
            nudWarning_Sec = new System.Windows.Forms.NumericUpDown();
            rdoWarning_WavCnt = new System.Windows.Forms.RadioButton();
            nudWarning_Cnt = new System.Windows.Forms.NumericUpDown();
            rdoWarning_WavSec = new System.Windows.Forms.RadioButton();
            chkWarning_Popup = new System.Windows.Forms.CheckBox();
            GroupBox1 = new System.Windows.Forms.GroupBox();
            chkSaveCapture = new System.Windows.Forms.CheckBox();
            grpSaveCapture = new System.Windows.Forms.GroupBox();
            Label6 = new System.Windows.Forms.Label();
            Label5 = new System.Windows.Forms.Label();
            numCaptureSaveCt = new System.Windows.Forms.NumericUpDown();
            chkTime_Mail = new System.Windows.Forms.CheckBox();
            grpTime_Mail = new System.Windows.Forms.GroupBox();
            chkCapture = new System.Windows.Forms.CheckBox();
            lblAttchMsg = new System.Windows.Forms.Label();
            chkCompress = new System.Windows.Forms.CheckBox();
            btnDel = new System.Windows.Forms.Button();
            lstAttachedFile = new System.Windows.Forms.ListBox();
            btnAddFile = new System.Windows.Forms.Button();
            Label8 = new System.Windows.Forms.Label();
            txtMailTime = new System.Windows.Forms.TextBox();
            Label3 = new System.Windows.Forms.Label();
            Label4 = new System.Windows.Forms.Label();
            Label1 = new System.Windows.Forms.Label();
            chkWarning_Mail = new System.Windows.Forms.CheckBox();
            grpWarning_Mail = new System.Windows.Forms.GroupBox();
            Label2 = new System.Windows.Forms.Label();
            chkAutoReset = new System.Windows.Forms.CheckBox();
            grpWarning_Wav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudWarning_Sec).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudWarning_Cnt).BeginInit();
            GroupBox1.SuspendLayout();
            grpSaveCapture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numCaptureSaveCt).BeginInit();
            grpTime_Mail.SuspendLayout();
            grpWarning_Mail.SuspendLayout();
            SuspendLayout();
            // 
            // comCancel
            // 
            comCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comCancel.BackColor = System.Drawing.SystemColors.Control;
            comCancel.Cursor = System.Windows.Forms.Cursors.Default;
            comCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            comCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            comCancel.Location = new System.Drawing.Point(400, 576);
            comCancel.Name = "comCancel";
            comCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comCancel.Size = new System.Drawing.Size(64, 21);
            comCancel.TabIndex = 1;
            comCancel.Text = "ｷｬﾝｾﾙ";
            comCancel.UseVisualStyleBackColor = false;
            // 
            // comOk
            // 
            comOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            comOk.BackColor = System.Drawing.SystemColors.Control;
            comOk.Cursor = System.Windows.Forms.Cursors.Default;
            comOk.ForeColor = System.Drawing.SystemColors.ControlText;
            comOk.Location = new System.Drawing.Point(330, 576);
            comOk.Name = "comOk";
            comOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
            comOk.Size = new System.Drawing.Size(64, 21);
            comOk.TabIndex = 0;
            comOk.Text = "OK";
            comOk.UseVisualStyleBackColor = false;
            // 
            // chkWarning_Wav
            // 
            chkWarning_Wav.BackColor = System.Drawing.Color.Transparent;
            chkWarning_Wav.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            chkWarning_Wav.Cursor = System.Windows.Forms.Cursors.Default;
            chkWarning_Wav.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            chkWarning_Wav.ForeColor = System.Drawing.SystemColors.ControlText;
            chkWarning_Wav.Location = new System.Drawing.Point(19, 63);
            chkWarning_Wav.Name = "chkWarning_Wav";
            chkWarning_Wav.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chkWarning_Wav.Size = new System.Drawing.Size(76, 20);
            chkWarning_Wav.TabIndex = 1;
            chkWarning_Wav.Text = "音声通知";
            chkWarning_Wav.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            chkWarning_Wav.UseVisualStyleBackColor = false;
            // 
            // grpWarning_Wav
            // 
            grpWarning_Wav.Controls.Add(nudWarning_Sec);
            grpWarning_Wav.Controls.Add(rdoWarning_WavCnt);
            grpWarning_Wav.Controls.Add(nudWarning_Cnt);
            grpWarning_Wav.Controls.Add(rdoWarning_WavSec);
            grpWarning_Wav.Enabled = false;
            grpWarning_Wav.Location = new System.Drawing.Point(19, 66);
            grpWarning_Wav.Name = "grpWarning_Wav";
            grpWarning_Wav.Size = new System.Drawing.Size(413, 46);
            grpWarning_Wav.TabIndex = 2;
            grpWarning_Wav.TabStop = false;
            // 
            // nudWarning_Sec
            // 
            nudWarning_Sec.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            nudWarning_Sec.Location = new System.Drawing.Point(263, 18);
            nudWarning_Sec.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            nudWarning_Sec.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudWarning_Sec.Name = "nudWarning_Sec";
            nudWarning_Sec.Size = new System.Drawing.Size(44, 19);
            nudWarning_Sec.TabIndex = 5;
            nudWarning_Sec.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // rdoWarning_WavCnt
            // 
            rdoWarning_WavCnt.AutoSize = true;
            rdoWarning_WavCnt.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            rdoWarning_WavCnt.Location = new System.Drawing.Point(40, 20);
            rdoWarning_WavCnt.Name = "rdoWarning_WavCnt";
            rdoWarning_WavCnt.Size = new System.Drawing.Size(71, 16);
            rdoWarning_WavCnt.TabIndex = 2;
            rdoWarning_WavCnt.Text = "通知回数";
            rdoWarning_WavCnt.UseVisualStyleBackColor = true;
            // 
            // nudWarning_Cnt
            // 
            nudWarning_Cnt.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            nudWarning_Cnt.Location = new System.Drawing.Point(113, 18);
            nudWarning_Cnt.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            nudWarning_Cnt.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudWarning_Cnt.Name = "nudWarning_Cnt";
            nudWarning_Cnt.Size = new System.Drawing.Size(44, 19);
            nudWarning_Cnt.TabIndex = 3;
            nudWarning_Cnt.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // rdoWarning_WavSec
            // 
            rdoWarning_WavSec.AutoSize = true;
            rdoWarning_WavSec.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            rdoWarning_WavSec.Location = new System.Drawing.Point(190, 20);
            rdoWarning_WavSec.Name = "rdoWarning_WavSec";
            rdoWarning_WavSec.Size = new System.Drawing.Size(71, 16);
            rdoWarning_WavSec.TabIndex = 4;
            rdoWarning_WavSec.Text = "通知秒数";
            rdoWarning_WavSec.UseVisualStyleBackColor = true;
            // 
            // chkWarning_Popup
            // 
            chkWarning_Popup.BackColor = System.Drawing.Color.Transparent;
            chkWarning_Popup.Cursor = System.Windows.Forms.Cursors.Default;
            chkWarning_Popup.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            chkWarning_Popup.ForeColor = System.Drawing.SystemColors.ControlText;
            chkWarning_Popup.Location = new System.Drawing.Point(19, 36);
            chkWarning_Popup.Name = "chkWarning_Popup";
            chkWarning_Popup.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chkWarning_Popup.Size = new System.Drawing.Size(193, 17);
            chkWarning_Popup.TabIndex = 0;
            chkWarning_Popup.Text = "監視ウィンドウのポップアップ表示";
            chkWarning_Popup.UseVisualStyleBackColor = false;
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(chkSaveCapture);
            GroupBox1.Controls.Add(grpSaveCapture);
            GroupBox1.Controls.Add(chkTime_Mail);
            GroupBox1.Controls.Add(grpTime_Mail);
            GroupBox1.Controls.Add(Label4);
            GroupBox1.Controls.Add(Label1);
            GroupBox1.Controls.Add(chkWarning_Mail);
            GroupBox1.Controls.Add(grpWarning_Mail);
            GroupBox1.Controls.Add(chkWarning_Wav);
            GroupBox1.Controls.Add(chkWarning_Popup);
            GroupBox1.Controls.Add(grpWarning_Wav);
            GroupBox1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            GroupBox1.Location = new System.Drawing.Point(12, 6);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new System.Drawing.Size(452, 561);
            GroupBox1.TabIndex = 12;
            GroupBox1.TabStop = false;
            // 
            // chkSaveCapture
            // 
            chkSaveCapture.BackColor = System.Drawing.Color.Transparent;
            chkSaveCapture.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            chkSaveCapture.Cursor = System.Windows.Forms.Cursors.Default;
            chkSaveCapture.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            chkSaveCapture.ForeColor = System.Drawing.SystemColors.ControlText;
            chkSaveCapture.Location = new System.Drawing.Point(19, 213);
            chkSaveCapture.Name = "chkSaveCapture";
            chkSaveCapture.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chkSaveCapture.Size = new System.Drawing.Size(157, 20);
            chkSaveCapture.TabIndex = 48;
            chkSaveCapture.Text = "ｽｸﾘｰﾝｷｬﾌﾟﾁｬ画像の保存";
            chkSaveCapture.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            chkSaveCapture.UseVisualStyleBackColor = false;
            // 
            // grpSaveCapture
            // 
            grpSaveCapture.Controls.Add(Label6);
            grpSaveCapture.Controls.Add(Label5);
            grpSaveCapture.Controls.Add(numCaptureSaveCt);
            grpSaveCapture.Enabled = false;
            grpSaveCapture.Location = new System.Drawing.Point(19, 216);
            grpSaveCapture.Name = "grpSaveCapture";
            grpSaveCapture.Size = new System.Drawing.Size(413, 46);
            grpSaveCapture.TabIndex = 49;
            grpSaveCapture.TabStop = false;
            // 
            // Label6
            // 
            Label6.AutoSize = true;
            Label6.Location = new System.Drawing.Point(200, 20);
            Label6.Name = "Label6";
            Label6.Size = new System.Drawing.Size(77, 12);
            Label6.TabIndex = 5;
            Label6.Text = "( 10 ～ 1000 )";
            // 
            // Label5
            // 
            Label5.AutoSize = true;
            Label5.Location = new System.Drawing.Point(38, 20);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(99, 12);
            Label5.TabIndex = 4;
            Label5.Text = "画像ファイル保存数";
            // 
            // numCaptureSaveCt
            // 
            numCaptureSaveCt.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            numCaptureSaveCt.Location = new System.Drawing.Point(142, 16);
            numCaptureSaveCt.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numCaptureSaveCt.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            numCaptureSaveCt.Name = "numCaptureSaveCt";
            numCaptureSaveCt.Size = new System.Drawing.Size(51, 19);
            numCaptureSaveCt.TabIndex = 3;
            numCaptureSaveCt.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // chkTime_Mail
            // 
            chkTime_Mail.BackColor = System.Drawing.Color.Transparent;
            chkTime_Mail.Cursor = System.Windows.Forms.Cursors.Default;
            chkTime_Mail.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            chkTime_Mail.ForeColor = System.Drawing.SystemColors.ControlText;
            chkTime_Mail.Location = new System.Drawing.Point(19, 294);
            chkTime_Mail.Name = "chkTime_Mail";
            chkTime_Mail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chkTime_Mail.Size = new System.Drawing.Size(79, 20);
            chkTime_Mail.TabIndex = 46;
            chkTime_Mail.Text = "メール通知";
            chkTime_Mail.UseVisualStyleBackColor = false;
            // 
            // grpTime_Mail
            // 
            grpTime_Mail.Controls.Add(chkCapture);
            grpTime_Mail.Controls.Add(lblAttchMsg);
            grpTime_Mail.Controls.Add(chkCompress);
            grpTime_Mail.Controls.Add(btnDel);
            grpTime_Mail.Controls.Add(lstAttachedFile);
            grpTime_Mail.Controls.Add(btnAddFile);
            grpTime_Mail.Controls.Add(Label8);
            grpTime_Mail.Controls.Add(txtMailTime);
            grpTime_Mail.Controls.Add(Label3);
            grpTime_Mail.Enabled = false;
            grpTime_Mail.Location = new System.Drawing.Point(19, 297);
            grpTime_Mail.Name = "grpTime_Mail";
            grpTime_Mail.Size = new System.Drawing.Size(413, 254);
            grpTime_Mail.TabIndex = 47;
            grpTime_Mail.TabStop = false;
            // 
            // chkCapture
            // 
            chkCapture.AutoSize = true;
            chkCapture.Location = new System.Drawing.Point(40, 228);
            chkCapture.Name = "chkCapture";
            chkCapture.Size = new System.Drawing.Size(179, 16);
            chkCapture.TabIndex = 33;
            chkCapture.Text = "ｽｸﾘｰﾝキャプチャ画像を添付する";
            chkCapture.UseVisualStyleBackColor = true;
            // 
            // lblAttchMsg
            // 
            lblAttchMsg.AutoSize = true;
            lblAttchMsg.Location = new System.Drawing.Point(57, 212);
            lblAttchMsg.Name = "lblAttchMsg";
            lblAttchMsg.Size = new System.Drawing.Size(351, 12);
            lblAttchMsg.TabIndex = 32;
            lblAttchMsg.Text = "※圧縮を指定しない場合でも添付ファイル数が１０を超えると圧縮されます";
            // 
            // chkCompress
            // 
            chkCompress.AutoSize = true;
            chkCompress.Location = new System.Drawing.Point(40, 192);
            chkCompress.Name = "chkCompress";
            chkCompress.Size = new System.Drawing.Size(67, 16);
            chkCompress.TabIndex = 31;
            chkCompress.Text = "圧縮する";
            chkCompress.UseVisualStyleBackColor = true;
            // 
            // btnDel
            // 
            btnDel.Location = new System.Drawing.Point(324, 186);
            btnDel.Name = "btnDel";
            btnDel.Size = new System.Drawing.Size(70, 20);
            btnDel.TabIndex = 30;
            btnDel.Text = "添付削除";
            btnDel.UseVisualStyleBackColor = true;
            // 
            // lstAttachedFile
            // 
            lstAttachedFile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            lstAttachedFile.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            lstAttachedFile.FormattingEnabled = true;
            lstAttachedFile.ItemHeight = 12;
            lstAttachedFile.Location = new System.Drawing.Point(40, 118);
            lstAttachedFile.Name = "lstAttachedFile";
            lstAttachedFile.ScrollAlwaysVisible = true;
            lstAttachedFile.Size = new System.Drawing.Size(354, 64);
            lstAttachedFile.TabIndex = 26;
            // 
            // btnAddFile
            // 
            btnAddFile.Location = new System.Drawing.Point(250, 186);
            btnAddFile.Name = "btnAddFile";
            btnAddFile.Size = new System.Drawing.Size(70, 20);
            btnAddFile.TabIndex = 29;
            btnAddFile.Text = "添付追加";
            btnAddFile.UseVisualStyleBackColor = true;
            // 
            // Label8
            // 
            Label8.AutoSize = true;
            Label8.Location = new System.Drawing.Point(38, 103);
            Label8.Name = "Label8";
            Label8.Size = new System.Drawing.Size(63, 12);
            Label8.TabIndex = 25;
            Label8.Text = "添付ファイル";
            // 
            // txtMailTime
            // 
            txtMailTime.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            txtMailTime.Location = new System.Drawing.Point(40, 51);
            txtMailTime.Multiline = true;
            txtMailTime.Name = "txtMailTime";
            txtMailTime.Size = new System.Drawing.Size(354, 42);
            txtMailTime.TabIndex = 1;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new System.Drawing.Point(38, 22);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(364, 24);
            Label3.TabIndex = 0;
            Label3.Text = "送信時刻を時分の４桁（HHMM）で指定します\r\n複数指定する場合は、カンマで区切ります。ワイルドカード「?」が指定できます";
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.BackColor = System.Drawing.Color.Transparent;
            Label4.Cursor = System.Windows.Forms.Cursors.Default;
            Label4.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label4.ForeColor = System.Drawing.Color.Black;
            Label4.Location = new System.Drawing.Point(17, 276);
            Label4.Name = "Label4";
            Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label4.Size = new System.Drawing.Size(31, 12);
            Label4.TabIndex = 45;
            Label4.Text = "定時";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.BackColor = System.Drawing.Color.Transparent;
            Label1.Cursor = System.Windows.Forms.Cursors.Default;
            Label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label1.ForeColor = System.Drawing.Color.Black;
            Label1.Location = new System.Drawing.Point(17, 15);
            Label1.Name = "Label1";
            Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label1.Size = new System.Drawing.Size(80, 12);
            Label1.TabIndex = 44;
            Label1.Text = "エラー発生時";
            // 
            // chkWarning_Mail
            // 
            chkWarning_Mail.BackColor = System.Drawing.Color.Transparent;
            chkWarning_Mail.Cursor = System.Windows.Forms.Cursors.Default;
            chkWarning_Mail.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            chkWarning_Mail.ForeColor = System.Drawing.SystemColors.ControlText;
            chkWarning_Mail.Location = new System.Drawing.Point(19, 121);
            chkWarning_Mail.Name = "chkWarning_Mail";
            chkWarning_Mail.RightToLeft = System.Windows.Forms.RightToLeft.No;
            chkWarning_Mail.Size = new System.Drawing.Size(79, 20);
            chkWarning_Mail.TabIndex = 3;
            chkWarning_Mail.Text = "メール通知";
            chkWarning_Mail.UseVisualStyleBackColor = false;
            // 
            // grpWarning_Mail
            // 
            grpWarning_Mail.Controls.Add(Label2);
            grpWarning_Mail.Controls.Add(chkAutoReset);
            grpWarning_Mail.Enabled = false;
            grpWarning_Mail.Location = new System.Drawing.Point(19, 124);
            grpWarning_Mail.Name = "grpWarning_Mail";
            grpWarning_Mail.Size = new System.Drawing.Size(413, 79);
            grpWarning_Mail.TabIndex = 4;
            grpWarning_Mail.TabStop = false;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label2.Location = new System.Drawing.Point(60, 43);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(186, 24);
            Label2.TabIndex = 47;
            Label2.Text = "・更新されなかったらエラー（時刻範囲）\r\n・更新されたらエラー";
            // 
            // chkAutoReset
            // 
            chkAutoReset.AutoSize = true;
            chkAutoReset.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            chkAutoReset.Location = new System.Drawing.Point(40, 23);
            chkAutoReset.Name = "chkAutoReset";
            chkAutoReset.Size = new System.Drawing.Size(280, 16);
            chkAutoReset.TabIndex = 7;
            chkAutoReset.Text = "以下のエラーはメール送信後、自動でエラーを解除する\r\n";
            chkAutoReset.UseVisualStyleBackColor = true;
            // 
            // frmNoticeSet
            // 
            AcceptButton = comOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            CancelButton = comCancel;
            ClientSize = new System.Drawing.Size(474, 605);
            Controls.Add(GroupBox1);
            Controls.Add(comCancel);
            Controls.Add(comOk);
            Cursor = System.Windows.Forms.Cursors.Default;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Location = new System.Drawing.Point(3, 18);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmNoticeSet";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = " 通知設定";
            grpWarning_Wav.ResumeLayout(false);
            grpWarning_Wav.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudWarning_Sec).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudWarning_Cnt).EndInit();
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            grpSaveCapture.ResumeLayout(false);
            grpSaveCapture.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numCaptureSaveCt).EndInit();
            grpTime_Mail.ResumeLayout(false);
            grpTime_Mail.PerformLayout();
            grpWarning_Mail.ResumeLayout(false);
            grpWarning_Mail.PerformLayout();
            ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox _chkWarning_Wav;

        public virtual System.Windows.Forms.CheckBox chkWarning_Wav
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkWarning_Wav;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_chkWarning_Wav is not null)
                {
                    _chkWarning_Wav.CheckedChanged -= new System.EventHandler(chkWarning_Wav_CheckedChanged);
                }

                _chkWarning_Wav = value;
                if (_chkWarning_Wav is not null)
                {
                    _chkWarning_Wav.CheckedChanged += new System.EventHandler(chkWarning_Wav_CheckedChanged);
                }
            }
        }

        private System.Windows.Forms.GroupBox _grpWarning_Wav;

        internal virtual System.Windows.Forms.GroupBox grpWarning_Wav
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _grpWarning_Wav;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _grpWarning_Wav = value;
            }
        }

        private System.Windows.Forms.NumericUpDown _nudWarning_Sec;

        internal virtual System.Windows.Forms.NumericUpDown nudWarning_Sec
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _nudWarning_Sec;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _nudWarning_Sec = value;
            }
        }

        private System.Windows.Forms.RadioButton _rdoWarning_WavCnt;

        internal virtual System.Windows.Forms.RadioButton rdoWarning_WavCnt
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rdoWarning_WavCnt;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rdoWarning_WavCnt = value;
            }
        }

        private System.Windows.Forms.NumericUpDown _nudWarning_Cnt;

        internal virtual System.Windows.Forms.NumericUpDown nudWarning_Cnt
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _nudWarning_Cnt;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _nudWarning_Cnt = value;
            }
        }

        private System.Windows.Forms.RadioButton _rdoWarning_WavSec;

        internal virtual System.Windows.Forms.RadioButton rdoWarning_WavSec
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rdoWarning_WavSec;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rdoWarning_WavSec = value;
            }
        }

        private System.Windows.Forms.CheckBox _chkWarning_Popup;

        public virtual System.Windows.Forms.CheckBox chkWarning_Popup
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkWarning_Popup;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkWarning_Popup = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox1;

        internal virtual System.Windows.Forms.GroupBox GroupBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GroupBox1;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private System.Windows.Forms.CheckBox _chkWarning_Mail;

        public virtual System.Windows.Forms.CheckBox chkWarning_Mail
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkWarning_Mail;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_chkWarning_Mail is not null)
                {
                    _chkWarning_Mail.CheckedChanged -= new System.EventHandler(chkWarning_Mail_CheckedChanged);
                }

                _chkWarning_Mail = value;
                if (_chkWarning_Mail is not null)
                {
                    _chkWarning_Mail.CheckedChanged += new System.EventHandler(chkWarning_Mail_CheckedChanged);
                }
            }
        }

        private System.Windows.Forms.CheckBox _chkAutoReset;

        internal virtual System.Windows.Forms.CheckBox chkAutoReset
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkAutoReset;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkAutoReset = value;
            }
        }

        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private System.Windows.Forms.GroupBox _grpWarning_Mail;

        internal virtual System.Windows.Forms.GroupBox grpWarning_Mail
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _grpWarning_Mail;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _grpWarning_Mail = value;
            }
        }

        private System.Windows.Forms.Label _Label1;

        public virtual System.Windows.Forms.Label Label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private System.Windows.Forms.Label _Label4;

        public virtual System.Windows.Forms.Label Label4
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label4;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private System.Windows.Forms.CheckBox _chkTime_Mail;

        public virtual System.Windows.Forms.CheckBox chkTime_Mail
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkTime_Mail;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_chkTime_Mail is not null)
                {
                    _chkTime_Mail.CheckedChanged -= new System.EventHandler(chkTime_Mail_CheckedChanged);
                }

                _chkTime_Mail = value;
                if (_chkTime_Mail is not null)
                {
                    _chkTime_Mail.CheckedChanged += new System.EventHandler(chkTime_Mail_CheckedChanged);
                }
            }
        }

        private System.Windows.Forms.GroupBox _grpTime_Mail;

        internal virtual System.Windows.Forms.GroupBox grpTime_Mail
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _grpTime_Mail;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _grpTime_Mail = value;
            }
        }

        private System.Windows.Forms.Label _Label3;

        internal virtual System.Windows.Forms.Label Label3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label3;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private System.Windows.Forms.TextBox _txtMailTime;

        internal virtual System.Windows.Forms.TextBox txtMailTime
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _txtMailTime;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtMailTime = value;
            }
        }

        private System.Windows.Forms.Label _Label8;

        internal virtual System.Windows.Forms.Label Label8
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label8;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label8 = value;
            }
        }

        private System.Windows.Forms.ListBox _lstAttachedFile;

        internal virtual System.Windows.Forms.ListBox lstAttachedFile
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lstAttachedFile;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_lstAttachedFile is not null)
                {
                    _lstAttachedFile.DrawItem -= new System.Windows.Forms.DrawItemEventHandler(ListBox1_DrawItem);
                    _lstAttachedFile.SelectedIndexChanged -= new System.EventHandler(lstAttachedFile_SelectedIndexChanged);
                }

                _lstAttachedFile = value;
                if (_lstAttachedFile is not null)
                {
                    _lstAttachedFile.DrawItem += new System.Windows.Forms.DrawItemEventHandler(ListBox1_DrawItem);
                    _lstAttachedFile.SelectedIndexChanged += new System.EventHandler(lstAttachedFile_SelectedIndexChanged);
                }
            }
        }

        private System.Windows.Forms.Button _btnDel;

        internal virtual System.Windows.Forms.Button btnDel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnDel;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_btnDel is not null)
                {
                    _btnDel.Click -= new System.EventHandler(btnDel_Click);
                }

                _btnDel = value;
                if (_btnDel is not null)
                {
                    _btnDel.Click += new System.EventHandler(btnDel_Click);
                }
            }
        }

        private System.Windows.Forms.Button _btnAddFile;

        internal virtual System.Windows.Forms.Button btnAddFile
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _btnAddFile;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_btnAddFile is not null)
                {
                    _btnAddFile.Click -= new System.EventHandler(btnAddFile_Click);
                }

                _btnAddFile = value;
                if (_btnAddFile is not null)
                {
                    _btnAddFile.Click += new System.EventHandler(btnAddFile_Click);
                }
            }
        }

        private System.Windows.Forms.Label _lblAttchMsg;

        internal virtual System.Windows.Forms.Label lblAttchMsg
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lblAttchMsg;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblAttchMsg = value;
            }
        }

        private System.Windows.Forms.CheckBox _chkCompress;

        internal virtual System.Windows.Forms.CheckBox chkCompress
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkCompress;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkCompress = value;
            }
        }

        private System.Windows.Forms.CheckBox _chkCapture;

        internal virtual System.Windows.Forms.CheckBox chkCapture
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkCapture;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _chkCapture = value;
            }
        }

        private System.Windows.Forms.CheckBox _chkSaveCapture;

        public virtual System.Windows.Forms.CheckBox chkSaveCapture
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _chkSaveCapture;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (_chkSaveCapture is not null)
                {
                    _chkSaveCapture.CheckedChanged -= new System.EventHandler(chkSaveCapture_CheckedChanged);
                }

                _chkSaveCapture = value;
                if (_chkSaveCapture is not null)
                {
                    _chkSaveCapture.CheckedChanged += new System.EventHandler(chkSaveCapture_CheckedChanged);
                }
            }
        }

        private System.Windows.Forms.GroupBox _grpSaveCapture;

        internal virtual System.Windows.Forms.GroupBox grpSaveCapture
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _grpSaveCapture;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _grpSaveCapture = value;
            }
        }

        private System.Windows.Forms.NumericUpDown _numCaptureSaveCt;

        internal virtual System.Windows.Forms.NumericUpDown numCaptureSaveCt
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _numCaptureSaveCt;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _numCaptureSaveCt = value;
            }
        }

        private System.Windows.Forms.Label _Label6;

        internal virtual System.Windows.Forms.Label Label6
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label6;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        private System.Windows.Forms.Label _Label5;

        internal virtual System.Windows.Forms.Label Label5
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label5;
            }

            [System.Diagnostics.DebuggerNonUserCode(), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }
    }
}
