/*
 * A small dialog for sending a test mail. On load it fills the address combo box from
 * basSet.MAIL_LIST and preselects basSet.TEST_MAIL_ADR. The send button checks the address, calls
 * basMail.MailSend and shows the outcome in lblResult. The cancel button's handler writes the
 * current address back to basSet.TEST_MAIL_ADR before closing, so that value is the state carried
 * from one opening to the next. Handlers are attached by the control property setters when
 * InitializeComponent assigns the buttons, so the constructor must run InitializeComponent before
 * the form is shown.
 */
namespace ポップアップクライアント
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    [DesignerGenerated]
    public class frmTest : Form
    {
        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        private System.ComponentModel.IContainer components;

        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です
        // Windows フォーム デザイナを使用して変更できます。  
        // コード エディタは使用しないでください。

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

        public virtual Label Label5
        {
            get
            {
                var currentLabel = this._Label5;
                return currentLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._Label5 = value;
            }
        }

        [AccessedThroughProperty("Label5")]
        private Label _Label5;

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
                // Each assignment detaches comCancel_Click from the previous button and attaches
                // it to the new one. A fresh delegate still removes the old subscription because
                // delegates compare equal by target and method, so reassigning the same button
                // never leaves two handlers.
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

        public virtual Button comSend
        {
            get
            {
                var currentComSend = this._comSend;
                return currentComSend;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // This is the same swap as comCancel, and InitializeComponent's assignment is what
                // wires up comSend_Click.
                var comSendClickEventHandler = new System.EventHandler(this.comSend_Click);
                if (this._comSend != null)
                {
                    this._comSend.Click -= comSendClickEventHandler;
                }

                this._comSend = value;
                if (this._comSend != null)
                {
                    this._comSend.Click += comSendClickEventHandler;
                }
            }
        }

        [AccessedThroughProperty("comSend")]
        private Button _comSend;

        internal virtual Label lblResult
        {
            get
            {
                var currentLblResult = this._lblResult;
                return currentLblResult;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._lblResult = value;
            }
        }

        [AccessedThroughProperty("lblResult")]
        private Label _lblResult;

        internal virtual ComboBox cboMailAdr
        {
            get
            {
                var currentCboMailAdr = this._cboMailAdr;
                return currentCboMailAdr;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._cboMailAdr = value;
            }
        }

        [AccessedThroughProperty("cboMailAdr")]
        private ComboBox _cboMailAdr;

        // フォームは、コンポーネントの一覧に後処理を実行します。
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the component container
            // throws.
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
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.cboMailAdr = new System.Windows.Forms.ComboBox();
            this.lblResult = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.comCancel = new System.Windows.Forms.Button();
            this.comSend = new System.Windows.Forms.Button();
            this.GroupBox1.SuspendLayout();
            this.SuspendLayout();
            this.GroupBox1.Controls.Add(this.cboMailAdr);
            this.GroupBox1.Controls.Add(this.lblResult);
            this.GroupBox1.Controls.Add(this.Label5);
            this.GroupBox1.Location = new System.Drawing.Point(12, 6);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(422, 103);
            this.GroupBox1.TabIndex = 0;
            this.GroupBox1.TabStop = false;
            this.cboMailAdr.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cboMailAdr.FormattingEnabled = true;
            this.cboMailAdr.Location = new System.Drawing.Point(136, 18);
            this.cboMailAdr.Name = "cboMailAdr";
            this.cboMailAdr.Size = new System.Drawing.Size(264, 20);
            this.cboMailAdr.TabIndex = 53;
            this.lblResult.Location = new System.Drawing.Point(137, 48);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(263, 49);
            this.lblResult.TabIndex = 52;
            this.lblResult.Text = "lblResult";
            this.Label5.AutoSize = true;
            this.Label5.BackColor = System.Drawing.Color.Transparent;
            this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label5.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label5.ForeColor = System.Drawing.Color.Black;
            this.Label5.Location = new System.Drawing.Point(17, 21);
            this.Label5.Name = "Label5";
            this.Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label5.Size = new System.Drawing.Size(114, 12);
            this.Label5.TabIndex = 51;
            this.Label5.Text = "送信先メールアドレス";
            this.comCancel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.comCancel.BackColor = System.Drawing.SystemColors.Control;
            this.comCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.comCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.comCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comCancel.Location = new System.Drawing.Point(370, 122);
            this.comCancel.Name = "comCancel";
            this.comCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comCancel.Size = new System.Drawing.Size(64, 21);
            this.comCancel.TabIndex = 14;
            this.comCancel.Text = "ｷｬﾝｾﾙ";
            this.comCancel.UseVisualStyleBackColor = false;
            this.comSend.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.comSend.BackColor = System.Drawing.SystemColors.Control;
            this.comSend.Cursor = System.Windows.Forms.Cursors.Default;
            this.comSend.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comSend.Location = new System.Drawing.Point(300, 122);
            this.comSend.Name = "comSend";
            this.comSend.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.comSend.Size = new System.Drawing.Size(64, 21);
            this.comSend.TabIndex = 13;
            this.comSend.Text = "送信";
            this.comSend.UseVisualStyleBackColor = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 12.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(447, 155);
            this.Controls.Add(this.comCancel);
            this.Controls.Add(this.comSend);
            this.Controls.Add(this.GroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTest";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " メール送信テスト";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        public frmTest()
        {
            // Load is subscribed before InitializeComponent, which works because Load only fires
            // when the form is first shown.
            this.Load += this.frmServer_Load;
            this.InitializeComponent();
        }



        private void frmServer_Load(object sender, System.EventArgs e)
        {
            int i;
            // With an empty MAIL_LIST the bound is -1 and the loop body never runs; checked
            // arithmetic throws on overflow instead of wrapping.
            var loopTo = checked(basSet.MAIL_LIST.Count - 1);
            for (i = 0; i <= loopTo; i = checked(i + 1))
            {
                this.cboMailAdr.Items.Add(basSet.MAIL_LIST[i]);
            }

            // Setting Text after the items are added lets the saved address appear even when it is
            // not one of the list entries.
            this.cboMailAdr.Text = basSet.TEST_MAIL_ADR;
            this.lblResult.Text = "";
        }


        private void comCancel_Click(object eventSender, System.EventArgs eventArgs)
        {
            // The trimmed address is saved only through this button's click; closing the window by
            // other means leaves TEST_MAIL_ADR unchanged.
            basSet.TEST_MAIL_ADR = this.cboMailAdr.Text.Trim();
            this.Close();
        }

        private void comSend_Click(object eventSender, System.EventArgs eventArgs)
        {
            string strMsg;
            string strMail;
            // An empty or whitespace-only address stops here with a warning, before any format
            // check runs.
            if (Operators.CompareString(this.cboMailAdr.Text.Trim(), "", false) == 0)
            {
                CommonHelpers.MsgBoxEx("送信先のメールアドレスを入力してください", MsgBoxStyle.Exclamation, "入力エラー", false);
                return;
            }

            // メールアドレスチェック
            if (!CommonHelpers.IsValidMailAddress(this.cboMailAdr.Text.Trim()))
            {
                CommonHelpers.MsgBoxEx("送信先メールアドレスの指定が正しくありません！", MsgBoxStyle.Critical, "入力エラー", false);
                return;
            }

            // Once the address passes both checks, the send button is hidden and cancel is
            // relabelled, so each opening of the dialog sends at most one test mail.
            this.comSend.Visible = false;
            this.comCancel.Text = "閉じる";
            // The subject prefix is the system name inside 【】, or a placeholder when cSystemName
            // is empty; for example "ServerA" gives "【ServerA】 監視情報メールテスト".
            strMail = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject("【", RuntimeHelpers
                .GetObjectValue(Interaction.IIf(Operators.CompareString(basSet.wAPP_SET.cSystemName, "",
                    false) == 0, "監視名称未設定", basSet.wAPP_SET.cSystemName))), "】"));
            strMsg = basMail.MailSend(this.cboMailAdr.Text.Trim(), strMail + " 監視情報メールテスト", "監視メールのテストです。",
                false);
            // An empty string from MailSend is treated as success; any other text is shown in red
            // beneath the error heading.
            if (Operators.CompareString(strMsg, "", false) == 0)
            {
                this.lblResult.ForeColor = System.Drawing.Color.Black;
                this.lblResult.Text = "※送信完了";
            }
            else
            {
                this.lblResult.ForeColor = System.Drawing.Color.Red;
                this.lblResult.Text = "※エラー" + "\r\n" + strMsg;
            }
        }

        private void txtMailAdr_TextChanged(object sender, System.EventArgs e)
        {
            // This keeps comSend enabled only while the trimmed address is non-empty.
            if (Operators.CompareString(this.cboMailAdr.Text.Trim(), "", false) == 0)
            {
                this.comSend.Enabled = false;
            }
            else
            {
                this.comSend.Enabled = true;
            }
        }
    }
}
