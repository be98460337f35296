// Stand-in for the licence registration dialog: no verification of a licence key can be had,
// so basLicense.License_Check refuses every key and the program stays unregistered.
namespace ポップアップクライアント
{
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;

    /// <summary>
    /// Dialog that takes a licence key and registers it when basLicense accepts it.
    /// </summary>
    [DesignerGenerated]
    public class frmRegist : Form
    {
        private System.ComponentModel.IContainer components;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        internal virtual TextBox txtKey { get; set; }

        public virtual Button btnOK
        {
            get
            {
                return this._btnOK;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Removal uses a new delegate. Delegates for the same method on the same form
                // compare equal, so -= detaches the handler attached earlier. Replacing the button
                // moves the Click handler instead of doubling it.
                var btnOKClickEventHandler = new System.EventHandler(this.btnOK_Click);
                if (this._btnOK != null)
                {
                    this._btnOK.Click -= btnOKClickEventHandler;
                }

                this._btnOK = value;
                if (this._btnOK != null)
                {
                    this._btnOK.Click += btnOKClickEventHandler;
                }
            }
        }

        [AccessedThroughProperty("btnOK")]
        private Button _btnOK;

        public virtual Button btnCancel { get; set; }

        public frmRegist()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this._Label1 = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this._Label1.AutoSize = true;
            this._Label1.Location = new System.Drawing.Point(12, 12);
            this._Label1.Name = "Label1";
            this._Label1.Text = "ライセンスキーを入力してください。";
            this.txtKey.Location = new System.Drawing.Point(14, 34);
            this.txtKey.MaxLength = 39;
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(300, 19);
            this.txtKey.TabIndex = 0;
            this.btnOK.Location = new System.Drawing.Point(158, 66);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(239, 66);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(328, 100);
            this.Controls.Add(this._Label1);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegist";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = " ライセンス登録";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Hyphens are dropped before the check. A refused key leaves the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Outer spaces and every hyphen are removed, so " AB-CD " is checked as "ABCD".
            // MaxLength 39 limits the typed text, hyphens included.
            string key = Strings.Replace(this.txtKey.Text.Trim(), "-", "");
            if (!basLicense.License_Check(key))
            {
                CommonHelpers.MsgBoxEx("ライセンスキーが正しくありません！", MsgBoxStyle.Critical, "ライセンス登録", false);
                return;
            }

            // Only an accepted key reaches this point. The caller sees OK here, and Cancel from
            // btnCancel or the close box.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
