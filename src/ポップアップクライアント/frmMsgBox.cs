/*
 * Shows a message box dialog whose input and output live in the shared CommonHelpers.MSGBOX_WORK
 * object. The caller fills Button, Title and Prompt before the form loads and reads Result after
 * it closes. Load resets Result to a "no choice yet" marker, picks the icon from the high nibble
 * of Button and the buttons from the low nibble, and sizes the form around the wrapped prompt.
 * Each button's Click handler maps that button's current caption to a MsgBoxResult and closes.
 * FormClosing supplies a result when the form is closed any other way.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ポップアップクライアント
{
    [DesignerGenerated()]
    public class frmMsgBox : Form
    {
        /// <summary>
        /// InitializeComponent assigns OK_Button and Cancel_Button through their property setters,
        /// and those setters are what attach the Click handlers.
        /// </summary>
        public frmMsgBox()
        {
            Load += frmMsgBox_Load;
            FormClosing += new FormClosingEventHandler(frmMsgBox_FormClosing);
            InitializeComponent();
        }

        // Form は Dispose をオーバーライドしてコンポーネント リストをクリーンアップします。
        [DebuggerNonUserCode()]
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

        // Windows フォーム デザイナで必要です。
        private System.ComponentModel.IContainer components;

        // メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
        // Windows フォーム デザイナを使用して変更できます。
        // コード エディタを使用しないでください。
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            OK_Button = new Button();
            Cancel_Button = new Button();
            lblMsg = new Label();
            picExclamation = new PictureBox();
            picHand = new PictureBox();
            ((ISupportInitialize)picExclamation).BeginInit();
            ((ISupportInitialize)picHand).BeginInit();
            SuspendLayout();
            // 
            // OK_Button
            // 
            OK_Button.Anchor = AnchorStyles.None;
            OK_Button.Location = new Point(146, 68);
            OK_Button.Name = "OK_Button";
            OK_Button.Size = new Size(88, 21);
            OK_Button.TabIndex = 0;
            OK_Button.Text = "OK";
            // 
            // Cancel_Button
            // 
            Cancel_Button.Anchor = AnchorStyles.None;
            Cancel_Button.DialogResult = DialogResult.Cancel;
            Cancel_Button.Location = new Point(250, 68);
            Cancel_Button.Name = "Cancel_Button";
            Cancel_Button.Size = new Size(88, 21);
            Cancel_Button.TabIndex = 1;
            Cancel_Button.Text = "キャンセル";
            Cancel_Button.Visible = false;
            // 
            // lblMsg
            // 
            lblMsg.AutoSize = true;
            lblMsg.Location = new Point(70, 12);
            lblMsg.MaximumSize = new Size(350, 0);
            lblMsg.Name = "lblMsg";
            lblMsg.Size = new Size(38, 12);
            lblMsg.TabIndex = 2;
            lblMsg.Text = "lblMsg";
            // 
            // picExclamation
            // 
            picExclamation.Image = My.Resources.Resources.MsgBox_Exclamation;
            picExclamation.Location = new Point(15, 12);
            picExclamation.Name = "picExclamation";
            picExclamation.Size = new Size(32, 32);
            picExclamation.TabIndex = 3;
            picExclamation.TabStop = false;
            picExclamation.Visible = false;
            // 
            // picHand
            // 
            picHand.Image = My.Resources.Resources.MsgBox_Hand;
            picHand.Location = new Point(15, 50);
            picHand.Name = "picHand";
            picHand.Size = new Size(32, 32);
            picHand.TabIndex = 4;
            picHand.TabStop = false;
            picHand.Visible = false;
            // 
            // frmMsgBox
            // 
            AcceptButton = OK_Button;
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = Cancel_Button;
            ClientSize = new Size(442, 114);
            Controls.Add(picHand);
            Controls.Add(picExclamation);
            Controls.Add(lblMsg);
            Controls.Add(Cancel_Button);
            Controls.Add(OK_Button);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmMsgBox";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "frmMsgBox";
            ((ISupportInitialize)picExclamation).EndInit();
            ((ISupportInitialize)picHand).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        [AccessedThroughProperty("OK_Button")]
        private Button _OK_Button;

        /// <summary>
        /// The setter moves OK_Button_Click from the previous button to the new one, so swapping
        /// buttons leaves the handler on the current button only.
        /// </summary>
        internal virtual Button OK_Button
        {
            get
            {
                return _OK_Button;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_OK_Button != null)
                {
                    _OK_Button.Click -= OK_Button_Click;
                }

                _OK_Button = value;
                if (_OK_Button != null)
                {
                    _OK_Button.Click += OK_Button_Click;
                }
            }
        }

        [AccessedThroughProperty("Cancel_Button")]
        private Button _Cancel_Button;

        /// <summary>
        /// Same unhook-then-hook pattern as OK_Button, for Cancel_Button_Click.
        /// </summary>
        internal virtual Button Cancel_Button
        {
            get
            {
                return _Cancel_Button;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (_Cancel_Button != null)
                {
                    _Cancel_Button.Click -= Cancel_Button_Click;
                }

                _Cancel_Button = value;
                if (_Cancel_Button != null)
                {
                    _Cancel_Button.Click += Cancel_Button_Click;
                }
            }
        }

        [AccessedThroughProperty("lblMsg")]
        private Label _lblMsg;

        internal virtual Label lblMsg
        {
            get
            {
                return _lblMsg;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblMsg = value;
            }
        }

        [AccessedThroughProperty("picExclamation")]
        private PictureBox _picExclamation;

        internal virtual PictureBox picExclamation
        {
            get
            {
                return _picExclamation;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picExclamation = value;
            }
        }

        [AccessedThroughProperty("picHand")]
        private PictureBox _picHand;

        internal virtual PictureBox picHand
        {
            get
            {
                return _picHand;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picHand = value;
            }
        }
        private void frmMsgBox_Load(object sender, EventArgs e)
        {
            // 不透明部分を透明にする
            Bitmap bmpExclamation = (Bitmap)picExclamation.Image;
            // Every pixel of exactly this color becomes transparent. The bitmap is changed in
            // place, then reassigned so the picture box shows it.
            bmpExclamation.MakeTransparent(Color.FromArgb(236, 233, 216));
            picExclamation.Image = bmpExclamation;
            Bitmap bmpHand = (Bitmap)picHand.Image;
            bmpHand.MakeTransparent(Color.FromArgb(236, 233, 216));
            picHand.Image = bmpHand;
            // (MsgBoxResult)(-1) is not a member of the enum. It marks that no button has been
            // chosen yet, which FormClosing tests.
            CommonHelpers.MSGBOX_WORK.Result = (MsgBoxResult)(-1);

            // アイコンを表示
            switch ((int)CommonHelpers.MSGBOX_WORK.Button & 0xF0)
            {
                // Button mixes icon and button bits. For Exclamation | YesNo, 48 | 4 = 52: 52 &
                // 0xF0 = 48 picks this case, and 52 & 0x0F = 4 later picks YesNo. Other icon
                // styles show no picture.
                case (int)MsgBoxStyle.Exclamation:
                    {
                        My.MyProject.Computer.Audio.PlaySystemSound(System.Media.SystemSounds.Exclamation);
                        picExclamation.Location = new Point(15, 12);
                        picExclamation.Visible = true;
                        break;
                    }

                case (int)MsgBoxStyle.Critical:
                    {
                        My.MyProject.Computer.Audio.PlaySystemSound(System.Media.SystemSounds.Hand);
                        // picHand is designed at y 50, so it is moved up to the slot the
                        // exclamation icon uses.
                        picHand.Location = new Point(15, 12);
                        picHand.Visible = true;
                        break;
                    }
            }

            // フォーム キャプション
            Text = " " + CommonHelpers.MSGBOX_WORK.Title;

            // メッセージと調整
            lblMsg.Text = CommonHelpers.MSGBOX_WORK.Prompt;
            // The label is AutoSize with a 350 px maximum width, so its Height now reflects the
            // wrapped lines. A prompt shorter than the 32 px icon is centered on it: a 12 px label
            // at top 12 moves to 12 + (32 - 12) / 2 = 22.
            int i = lblMsg.Height;
            if (i < picExclamation.Height)
            {
                lblMsg.Top = (int)Math.Round(lblMsg.Top + (picExclamation.Height - i) / 2d);
            }

            // This 24 px floor only affects the layout below the label, after the centering above
            // has used the real height.
            if (i < 24)
                i = 24;
            // Outer height = both frame borders + caption + label bottom + 45 client pixels.
            // Buttons sit 15 px below the label and are 21 px tall, leaving 9 px beneath them.
            Height = (SystemInformation.FixedFrameBorderSize.Height * 2) + SystemInformation.CaptionHeight + lblMsg.Top + i + 45;
            // w is half the outer Width, used as the center line. One 88 px button gets Left = w -
            // 44. With two buttons, OK ends 4 px left of w and Cancel starts 10 px right of it.
            int w = (int)Math.Round((double)Width / 2d);

            // ボタン
            OK_Button.Top = lblMsg.Top + i + 15;
            Cancel_Button.Top = lblMsg.Top + i + 15;
            // The captions set here are what the click and closing handlers map back to a result,
            // so they must match the strings in those switches.
            switch ((int)CommonHelpers.MSGBOX_WORK.Button & 0x0F)
            {
                case (int)MsgBoxStyle.OkOnly:
                    {
                        OK_Button.Text = "OK";
                        OK_Button.Left = (int)Math.Round(w - OK_Button.Width / 2d);
                        break;
                    }

                case (int)MsgBoxStyle.OkCancel:
                    {
                        OK_Button.Text = "OK";
                        Cancel_Button.Text = "キャンセル";
                        Cancel_Button.Visible = true;
                        OK_Button.Left = w - OK_Button.Width - 4;
                        Cancel_Button.Left = w + 10;
                        break;
                    }

                case (int)MsgBoxStyle.AbortRetryIgnore:
                    {
                        // AbortRetryIgnore ボタンは実装していません
                        break;
                    }

                case (int)MsgBoxStyle.YesNoCancel:
                    {
                        // YesNoCancel ボタンは実装していません
                        break;
                    }

                case (int)MsgBoxStyle.YesNo:
                    {
                        OK_Button.Text = "はい";
                        Cancel_Button.Text = "いいえ";
                        Cancel_Button.Visible = true;
                        OK_Button.Left = w - OK_Button.Width - 4;
                        Cancel_Button.Left = w + 10;
                        break;
                    }

                case (int)MsgBoxStyle.RetryCancel:
                    {
                        // RetryCancel ボタンは実装していません
                        break;
                    }
            }

            TopMost = true;
        }


        private void OK_Button_Click(object sender, EventArgs e)
        {
            // The caption decides the result, so this one button yields Ok or Yes depending on the
            // style Load applied. Result is set before Close so FormClosing finds a choice already
            // made.
            switch (OK_Button.Text ?? "")
            {
                case "OK":
                    {
                        CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.Ok;
                        break;
                    }

                case "はい":
                    {
                        CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.Yes;
                        break;
                    }
            }

            Close();
        }

        private void Cancel_Button_Click(object sender, EventArgs e)
        {
            // For the second button, キャンセル maps to Cancel and いいえ maps to No.
            switch (Cancel_Button.Text ?? "")
            {
                case "キャンセル":
                    {
                        CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.Cancel;
                        break;
                    }

                case "いいえ":
                    {
                        CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.No;
                        break;
                    }
            }

            Close();
        }

        private void frmMsgBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 閉じる場合
            if (CommonHelpers.MSGBOX_WORK.Result == (MsgBoxResult)(-1))
            {
                // Reached only while Result still holds the -1 marker, which means the form is
                // closing without a button click. With only OK shown the outcome is Ok; otherwise
                // it is what the second button would have returned. Closing is never cancelled
                // here.
                if (Cancel_Button.Visible == false)
                {
                    CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.Ok;
                }
                else
                {
                    switch (Cancel_Button.Text ?? "")
                    {
                        case "キャンセル":
                            {
                                CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.Cancel;
                                break;
                            }

                        case "いいえ":
                            {
                                CommonHelpers.MSGBOX_WORK.Result = MsgBoxResult.No;
                                break;
                            }
                    }
                }
            }
        }
    }
}
