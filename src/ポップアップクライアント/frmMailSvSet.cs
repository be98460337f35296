/*
 * Shows a fixed dialog for editing the mail-sending settings held in basSet.MAIL_SET: SMTP server,
 * port, authentication mode, user, password, sender name and address, and the attachment zip
 * password. On load the controls are filled from MAIL_SET and the apply button is disabled. Each
 * edit to an input control enables apply and disables the send-test button. Apply validates the
 * input, writes the values back and calls MailSet_Write only when UpdateCheck finds a difference,
 * then restores the initial button state. Closing runs the same comparison and asks before
 * discarding unsaved edits.
 */
using System;
using Microsoft.VisualBasic;

namespace ポップアップクライアント
{
	/// <summary>
	/// A settings form whose controls are exposed as properties; the setters for the input controls
	/// and buttons also attach this form's event handlers to whichever control is assigned.
	/// </summary>
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public class frmMailSvSet : System.Windows.Forms.Form
	{
		/// <summary>
		/// Dispose releases this container only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Close, closing and load handlers are wired before InitializeComponent runs, but Load
		/// only fires later, when the form is first shown.
		/// </summary>
		public frmMailSvSet()
		{
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(frmMain_FormClosed);
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(frmMain_FormClosing);
			Load += new System.EventHandler(frmMain_Load);
			InitializeComponent();
		}

		//Form はコンポーネント一覧に後処理を実行するために dispose をオーバーライドします。
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// The finally block makes base.Dispose run even if disposing the container throws.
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

		//Windows フォーム デザイナで必要です。
		[System.NonSerialized()]
		private System.Windows.Forms.GroupBox _GroupBox1;
		internal virtual System.Windows.Forms.GroupBox GroupBox1
		{
			get
			{
				return _GroupBox1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_GroupBox1 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtSmtp;
		/// <summary>
		/// The old control's handler is detached before the new control is stored, so replacing the
		/// control never leaves txtHost_TextChanged subscribed twice or on a discarded box.
		/// InitializeComponent assigns through this property, so the handler is live before its
		/// Text is first set.
		/// </summary>
		public virtual System.Windows.Forms.TextBox txtSmtp
		{
			get
			{
				return _txtSmtp;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtSmtp != null)
				{
					_txtSmtp.TextChanged -= txtHost_TextChanged;
				}
				_txtSmtp = value;
				if (_txtSmtp != null)
				{
					_txtSmtp.TextChanged += txtHost_TextChanged;
				}
			}
		}

		[System.NonSerialized()]
		private System.Windows.Forms.Button _comTest;
		/// <summary>
		/// Assigning through this property hooks comTest_Click, which opens the test dialog.
		/// </summary>
		public virtual System.Windows.Forms.Button comTest
		{
			get
			{
				return _comTest;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_comTest != null)
				{
					_comTest.Click -= comTest_Click;
				}
				_comTest = value;
				if (_comTest != null)
				{
					_comTest.Click += comTest_Click;
				}
			}
		}

		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtPort;
		public virtual System.Windows.Forms.TextBox txtPort
		{
			get
			{
				return _txtPort;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtPort != null)
				{
					_txtPort.TextChanged -= txtPort_TextChanged;
				}
				_txtPort = value;
				if (_txtPort != null)
				{
					_txtPort.TextChanged += txtPort_TextChanged;
				}
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtPassword;
		public virtual System.Windows.Forms.TextBox txtPassword
		{
			get
			{
				return _txtPassword;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtPassword != null)
				{
					_txtPassword.TextChanged -= txtPassword_TextChanged;
				}
				_txtPassword = value;
				if (_txtPassword != null)
				{
					_txtPassword.TextChanged += txtPassword_TextChanged;
				}
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtUser;
		public virtual System.Windows.Forms.TextBox txtUser
		{
			get
			{
				return _txtUser;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtUser != null)
				{
					_txtUser.TextChanged -= txtUser_TextChanged;
				}
				_txtUser = value;
				if (_txtUser != null)
				{
					_txtUser.TextChanged += txtUser_TextChanged;
				}
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _lblPasTil1;
		public virtual System.Windows.Forms.Label lblPasTil1
		{
			get
			{
				return _lblPasTil1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lblPasTil1 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _lblUserTil1;
		public virtual System.Windows.Forms.Label lblUserTil1
		{
			get
			{
				return _lblUserTil1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lblUserTil1 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _lblHostTil1;
		public virtual System.Windows.Forms.Label lblHostTil1
		{
			get
			{
				return _lblHostTil1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lblHostTil1 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _lblPortTil1;
		public virtual System.Windows.Forms.Label lblPortTil1
		{
			get
			{
				return _lblPortTil1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_lblPortTil1 = value;
			}
		}

		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label1;
		public virtual System.Windows.Forms.Label Label1
		{
			get
			{
				return _Label1;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label1 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label2;
		public virtual System.Windows.Forms.Label Label2
		{
			get
			{
				return _Label2;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label2 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtMailAdr;
		public virtual System.Windows.Forms.TextBox txtMailAdr
		{
			get
			{
				return _txtMailAdr;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtMailAdr != null)
				{
					_txtMailAdr.TextChanged -= txtMailAdr_TextChanged;
				}
				_txtMailAdr = value;
				if (_txtMailAdr != null)
				{
					_txtMailAdr.TextChanged += txtMailAdr_TextChanged;
				}
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label5;
		public virtual System.Windows.Forms.Label Label5
		{
			get
			{
				return _Label5;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label5 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtName;
		public virtual System.Windows.Forms.TextBox txtName
		{
			get
			{
				return _txtName;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtName != null)
				{
					_txtName.TextChanged -= txtName_TextChanged;
				}
				_txtName = value;
				if (_txtName != null)
				{
					_txtName.TextChanged += txtName_TextChanged;
				}
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label4;
		public virtual System.Windows.Forms.Label Label4
		{
			get
			{
				return _Label4;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label4 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label3;
		public virtual System.Windows.Forms.Label Label3
		{
			get
			{
				return _Label3;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label3 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Button _comCancel;
		public virtual System.Windows.Forms.Button comCancel
		{
			get
			{
				return _comCancel;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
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
		[System.NonSerialized()]
		private System.Windows.Forms.Button _comOk;
		public virtual System.Windows.Forms.Button comOk
		{
			get
			{
				return _comOk;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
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

		[System.NonSerialized()]
		private System.Windows.Forms.ComboBox _cboAuth;
		/// <summary>
		/// SelectedIndexChanged fires when Load sets SelectedIndex from the stored value, as well
		/// as on user selection.
		/// </summary>
		internal virtual System.Windows.Forms.ComboBox cboAuth
		{
			get
			{
				return _cboAuth;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_cboAuth != null)
				{
					_cboAuth.SelectedIndexChanged -= cboAuth_SelectedIndexChanged;
				}
				_cboAuth = value;
				if (_cboAuth != null)
				{
					_cboAuth.SelectedIndexChanged += cboAuth_SelectedIndexChanged;
				}
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label6;
		public virtual System.Windows.Forms.Label Label6
		{
			get
			{
				return _Label6;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label6 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label7;
		public virtual System.Windows.Forms.Label Label7
		{
			get
			{
				return _Label7;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label7 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.Label _Label8;
		internal virtual System.Windows.Forms.Label Label8
		{
			get
			{
				return _Label8;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_Label8 = value;
			}
		}
		[System.NonSerialized()]
		private System.Windows.Forms.TextBox _txtZipPassword;
		/// <summary>
		/// Same rewiring pattern as the other inputs; edits here also enable the apply button.
		/// </summary>
		internal virtual System.Windows.Forms.TextBox txtZipPassword
		{
			get
			{
				return _txtZipPassword;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_txtZipPassword != null)
				{
					_txtZipPassword.TextChanged -= txtZipPassword_TextChanged;
				}
				_txtZipPassword = value;
				if (_txtZipPassword != null)
				{
					_txtZipPassword.TextChanged += txtZipPassword_TextChanged;
				}
			}
		}
		//メモ: 以下のプロシージャは、Windows フォーム デザイナで必要です。
		//変更するには、Windows フォーム デザイナを使用します。  
		//コード エディタでは変更しないでください。
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			_GroupBox1 = new System.Windows.Forms.GroupBox();
			this.txtZipPassword = new System.Windows.Forms.TextBox();
			this.Label8 = new System.Windows.Forms.Label();
			this.Label7 = new System.Windows.Forms.Label();
			this.cboAuth = new System.Windows.Forms.ComboBox();
			this.Label6 = new System.Windows.Forms.Label();
			this.txtMailAdr = new System.Windows.Forms.TextBox();
			_Label5 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			_Label4 = new System.Windows.Forms.Label();
			_Label3 = new System.Windows.Forms.Label();
			_Label2 = new System.Windows.Forms.Label();
			_Label1 = new System.Windows.Forms.Label();
			this.txtSmtp = new System.Windows.Forms.TextBox();
			this.comTest = new System.Windows.Forms.Button();
			this.txtPort = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtUser = new System.Windows.Forms.TextBox();
			_lblPasTil1 = new System.Windows.Forms.Label();
			_lblUserTil1 = new System.Windows.Forms.Label();
			_lblHostTil1 = new System.Windows.Forms.Label();
			_lblPortTil1 = new System.Windows.Forms.Label();
			this.comCancel = new System.Windows.Forms.Button();
			this.comOk = new System.Windows.Forms.Button();
			_GroupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			//GroupBox1
			//
			_GroupBox1.Controls.Add(this.txtZipPassword);
			_GroupBox1.Controls.Add(this.Label8);
			_GroupBox1.Controls.Add(this.Label7);
			_GroupBox1.Controls.Add(this.cboAuth);
			_GroupBox1.Controls.Add(this.Label6);
			_GroupBox1.Controls.Add(_txtMailAdr);
			_GroupBox1.Controls.Add(_Label5);
			_GroupBox1.Controls.Add(_txtName);
			_GroupBox1.Controls.Add(_Label4);
			_GroupBox1.Controls.Add(_Label3);
			_GroupBox1.Controls.Add(_Label2);
			_GroupBox1.Controls.Add(_Label1);
			_GroupBox1.Controls.Add(_txtSmtp);
			_GroupBox1.Controls.Add(_comTest);
			_GroupBox1.Controls.Add(_txtPort);
			_GroupBox1.Controls.Add(_txtPassword);
			_GroupBox1.Controls.Add(_txtUser);
			_GroupBox1.Controls.Add(_lblPasTil1);
			_GroupBox1.Controls.Add(_lblUserTil1);
			_GroupBox1.Controls.Add(_lblHostTil1);
			_GroupBox1.Controls.Add(_lblPortTil1);
			_GroupBox1.Location = new System.Drawing.Point(12, 6);
			_GroupBox1.Name = "GroupBox1";
			_GroupBox1.Size = new System.Drawing.Size(451, 356);
			_GroupBox1.TabIndex = 0;
			_GroupBox1.TabStop = false;
			//
			//txtZipPassword
			//
			this.txtZipPassword.Location = new System.Drawing.Point(115, 322);
			this.txtZipPassword.Name = "txtZipPassword";
			this.txtZipPassword.PasswordChar = '*';
			this.txtZipPassword.Size = new System.Drawing.Size(199, 19);
			this.txtZipPassword.TabIndex = 53;
			//
			//Label8
			//
			this.Label8.AutoSize = true;
			this.Label8.Location = new System.Drawing.Point(15, 307);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(156, 12);
			this.Label8.TabIndex = 52;
			this.Label8.Text = "添付ファイル圧縮時のパスワード";
			//
			//Label7
			//
			this.Label7.AutoSize = true;
			this.Label7.BackColor = System.Drawing.Color.Transparent;
			this.Label7.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label7.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			this.Label7.ForeColor = System.Drawing.Color.Black;
			this.Label7.Location = new System.Drawing.Point(15, 280);
			this.Label7.Name = "Label7";
			this.Label7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label7.Size = new System.Drawing.Size(142, 12);
			this.Label7.TabIndex = 51;
			this.Label7.Text = "メール形式に関する情報";
			//
			//cboAuth
			//
			this.cboAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAuth.FormattingEnabled = true;
			this.cboAuth.Location = new System.Drawing.Point(115, 115);
			this.cboAuth.Name = "cboAuth";
			this.cboAuth.Size = new System.Drawing.Size(111, 20);
			this.cboAuth.TabIndex = 2;
			//
			//Label6
			//
			this.Label6.AutoSize = true;
			this.Label6.BackColor = System.Drawing.Color.Transparent;
			this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label6.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			this.Label6.ForeColor = System.Drawing.Color.Black;
			this.Label6.Location = new System.Drawing.Point(15, 118);
			this.Label6.Name = "Label6";
			this.Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label6.Size = new System.Drawing.Size(59, 12);
			this.Label6.TabIndex = 50;
			this.Label6.Text = "SMTP認証";
			//
			//txtMailAdr
			//
			_txtMailAdr.AcceptsReturn = true;
			_txtMailAdr.BackColor = System.Drawing.SystemColors.Window;
			_txtMailAdr.Cursor = System.Windows.Forms.Cursors.IBeam;
			_txtMailAdr.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_txtMailAdr.ForeColor = System.Drawing.SystemColors.WindowText;
			_txtMailAdr.Location = new System.Drawing.Point(115, 245);
			_txtMailAdr.MaxLength = 0;
			_txtMailAdr.Name = "txtMailAdr";
			_txtMailAdr.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_txtMailAdr.Size = new System.Drawing.Size(199, 19);
			_txtMailAdr.TabIndex = 6;
			_txtMailAdr.Text = "txtMailAdr";
			//
			//Label5
			//
			_Label5.AutoSize = true;
			_Label5.BackColor = System.Drawing.Color.Transparent;
			_Label5.Cursor = System.Windows.Forms.Cursors.Default;
			_Label5.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_Label5.ForeColor = System.Drawing.Color.Black;
			_Label5.Location = new System.Drawing.Point(15, 248);
			_Label5.Name = "Label5";
			_Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Label5.Size = new System.Drawing.Size(69, 12);
			_Label5.TabIndex = 49;
			_Label5.Text = "メールアドレス";
			//
			//txtName
			//
			_txtName.AcceptsReturn = true;
			_txtName.BackColor = System.Drawing.SystemColors.Window;
			_txtName.Cursor = System.Windows.Forms.Cursors.IBeam;
			_txtName.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_txtName.ForeColor = System.Drawing.SystemColors.WindowText;
			_txtName.Location = new System.Drawing.Point(115, 220);
			_txtName.MaxLength = 0;
			_txtName.Name = "txtName";
			_txtName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_txtName.Size = new System.Drawing.Size(199, 19);
			_txtName.TabIndex = 5;
			_txtName.Text = "txtName";
			//
			//Label4
			//
			_Label4.AutoSize = true;
			_Label4.BackColor = System.Drawing.Color.Transparent;
			_Label4.Cursor = System.Windows.Forms.Cursors.Default;
			_Label4.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_Label4.ForeColor = System.Drawing.Color.Black;
			_Label4.Location = new System.Drawing.Point(15, 223);
			_Label4.Name = "Label4";
			_Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Label4.Size = new System.Drawing.Size(29, 12);
			_Label4.TabIndex = 47;
			_Label4.Text = "名前";
			//
			//Label3
			//
			_Label3.AutoSize = true;
			_Label3.BackColor = System.Drawing.Color.Transparent;
			_Label3.Cursor = System.Windows.Forms.Cursors.Default;
			_Label3.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_Label3.ForeColor = System.Drawing.Color.Black;
			_Label3.Location = new System.Drawing.Point(15, 200);
			_Label3.Name = "Label3";
			_Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Label3.Size = new System.Drawing.Size(171, 12);
			_Label3.TabIndex = 45;
			_Label3.Text = "メール送信元のユーザー情報";
			//
			//Label2
			//
			_Label2.AutoSize = true;
			_Label2.BackColor = System.Drawing.Color.Transparent;
			_Label2.Cursor = System.Windows.Forms.Cursors.Default;
			_Label2.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_Label2.ForeColor = System.Drawing.Color.Black;
			_Label2.Location = new System.Drawing.Point(15, 95);
			_Label2.Name = "Label2";
			_Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Label2.Size = new System.Drawing.Size(191, 12);
			_Label2.TabIndex = 44;
			_Label2.Text = "メールサーバーへのログオン情報";
			//
			//Label1
			//
			_Label1.AutoSize = true;
			_Label1.BackColor = System.Drawing.Color.Transparent;
			_Label1.Cursor = System.Windows.Forms.Cursors.Default;
			_Label1.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_Label1.ForeColor = System.Drawing.Color.Black;
			_Label1.Location = new System.Drawing.Point(15, 15);
			_Label1.Name = "Label1";
			_Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_Label1.Size = new System.Drawing.Size(119, 12);
			_Label1.TabIndex = 43;
			_Label1.Text = "メールサーバー情報";
			//
			//txtSmtp
			//
			_txtSmtp.AcceptsReturn = true;
			_txtSmtp.BackColor = System.Drawing.SystemColors.Window;
			_txtSmtp.Cursor = System.Windows.Forms.Cursors.IBeam;
			_txtSmtp.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_txtSmtp.ForeColor = System.Drawing.SystemColors.WindowText;
			_txtSmtp.Location = new System.Drawing.Point(115, 35);
			_txtSmtp.MaxLength = 0;
			_txtSmtp.Name = "txtSmtp";
			_txtSmtp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_txtSmtp.Size = new System.Drawing.Size(266, 19);
			_txtSmtp.TabIndex = 0;
			_txtSmtp.Text = "txtSmtp";
			//
			//comTest
			//
			_comTest.BackColor = System.Drawing.SystemColors.Control;
			_comTest.Cursor = System.Windows.Forms.Cursors.Default;
			_comTest.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_comTest.ForeColor = System.Drawing.SystemColors.ControlText;
			_comTest.Location = new System.Drawing.Point(328, 243);
			_comTest.Name = "comTest";
			_comTest.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_comTest.Size = new System.Drawing.Size(112, 21);
			_comTest.TabIndex = 7;
			_comTest.TabStop = false;
			_comTest.Text = "メール送信テスト";
			_comTest.UseVisualStyleBackColor = false;
			//
			//txtPort
			//
			_txtPort.AcceptsReturn = true;
			_txtPort.BackColor = System.Drawing.SystemColors.Window;
			_txtPort.Cursor = System.Windows.Forms.Cursors.IBeam;
			_txtPort.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_txtPort.ForeColor = System.Drawing.SystemColors.WindowText;
			_txtPort.Location = new System.Drawing.Point(115, 60);
			_txtPort.MaxLength = 0;
			_txtPort.Name = "txtPort";
			_txtPort.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_txtPort.Size = new System.Drawing.Size(41, 19);
			_txtPort.TabIndex = 1;
			_txtPort.Text = "txtPort";
			//
			//txtPassword
			//
			_txtPassword.AcceptsReturn = true;
			_txtPassword.BackColor = System.Drawing.SystemColors.Window;
			_txtPassword.Cursor = System.Windows.Forms.Cursors.IBeam;
			_txtPassword.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_txtPassword.ForeColor = System.Drawing.SystemColors.WindowText;
			_txtPassword.ImeMode = System.Windows.Forms.ImeMode.Disable;
			_txtPassword.Location = new System.Drawing.Point(115, 165);
			_txtPassword.MaxLength = 0;
			_txtPassword.Name = "txtPassword";
			_txtPassword.PasswordChar = '*';
			_txtPassword.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_txtPassword.Size = new System.Drawing.Size(199, 19);
			_txtPassword.TabIndex = 4;
			_txtPassword.Text = "txtPassword";
			//
			//txtUser
			//
			_txtUser.AcceptsReturn = true;
			_txtUser.BackColor = System.Drawing.SystemColors.Window;
			_txtUser.Cursor = System.Windows.Forms.Cursors.IBeam;
			_txtUser.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_txtUser.ForeColor = System.Drawing.SystemColors.WindowText;
			_txtUser.Location = new System.Drawing.Point(115, 140);
			_txtUser.MaxLength = 0;
			_txtUser.Name = "txtUser";
			_txtUser.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_txtUser.Size = new System.Drawing.Size(199, 19);
			_txtUser.TabIndex = 3;
			_txtUser.Text = "txtUser";
			//
			//lblPasTil1
			//
			_lblPasTil1.AutoSize = true;
			_lblPasTil1.BackColor = System.Drawing.Color.Transparent;
			_lblPasTil1.Cursor = System.Windows.Forms.Cursors.Default;
			_lblPasTil1.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_lblPasTil1.ForeColor = System.Drawing.Color.Black;
			_lblPasTil1.Location = new System.Drawing.Point(15, 168);
			_lblPasTil1.Name = "lblPasTil1";
			_lblPasTil1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_lblPasTil1.Size = new System.Drawing.Size(52, 12);
			_lblPasTil1.TabIndex = 42;
			_lblPasTil1.Text = "パスワード";
			//
			//lblUserTil1
			//
			_lblUserTil1.AutoSize = true;
			_lblUserTil1.BackColor = System.Drawing.Color.Transparent;
			_lblUserTil1.Cursor = System.Windows.Forms.Cursors.Default;
			_lblUserTil1.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_lblUserTil1.ForeColor = System.Drawing.Color.Black;
			_lblUserTil1.Location = new System.Drawing.Point(15, 143);
			_lblUserTil1.Name = "lblUserTil1";
			_lblUserTil1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_lblUserTil1.Size = new System.Drawing.Size(57, 12);
			_lblUserTil1.TabIndex = 41;
			_lblUserTil1.Text = "ユーザーＩＤ";
			//
			//lblHostTil1
			//
			_lblHostTil1.AutoSize = true;
			_lblHostTil1.BackColor = System.Drawing.Color.Transparent;
			_lblHostTil1.Cursor = System.Windows.Forms.Cursors.Default;
			_lblHostTil1.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_lblHostTil1.ForeColor = System.Drawing.Color.Black;
			_lblHostTil1.Location = new System.Drawing.Point(15, 38);
			_lblHostTil1.Name = "lblHostTil1";
			_lblHostTil1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_lblHostTil1.Size = new System.Drawing.Size(83, 12);
			_lblHostTil1.TabIndex = 40;
			_lblHostTil1.Text = "サーバー(SMTP)";
			//
			//lblPortTil1
			//
			_lblPortTil1.AutoSize = true;
			_lblPortTil1.BackColor = System.Drawing.Color.Transparent;
			_lblPortTil1.Cursor = System.Windows.Forms.Cursors.Default;
			_lblPortTil1.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Convert.ToByte(128));
			_lblPortTil1.ForeColor = System.Drawing.Color.Black;
			_lblPortTil1.Location = new System.Drawing.Point(15, 63);
			_lblPortTil1.Name = "lblPortTil1";
			_lblPortTil1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_lblPortTil1.Size = new System.Drawing.Size(95, 12);
			_lblPortTil1.TabIndex = 39;
			_lblPortTil1.Text = "ポート番号(SMTP)";
			//
			//comCancel
			//
			_comCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_comCancel.BackColor = System.Drawing.SystemColors.Control;
			_comCancel.Cursor = System.Windows.Forms.Cursors.Default;
			_comCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_comCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			_comCancel.Location = new System.Drawing.Point(399, 372);
			_comCancel.Name = "comCancel";
			_comCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_comCancel.Size = new System.Drawing.Size(64, 21);
			_comCancel.TabIndex = 9;
			_comCancel.Text = "閉じる";
			_comCancel.UseVisualStyleBackColor = false;
			//
			//comOk
			//
			_comOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			_comOk.BackColor = System.Drawing.SystemColors.Control;
			_comOk.Cursor = System.Windows.Forms.Cursors.Default;
			_comOk.Enabled = false;
			_comOk.ForeColor = System.Drawing.SystemColors.ControlText;
			_comOk.Location = new System.Drawing.Point(329, 372);
			_comOk.Name = "comOk";
			_comOk.RightToLeft = System.Windows.Forms.RightToLeft.No;
			_comOk.Size = new System.Drawing.Size(64, 21);
			_comOk.TabIndex = 8;
			_comOk.Text = "適用";
			_comOk.UseVisualStyleBackColor = false;
			//
			//frmMailSvSet
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(474, 403);
			this.Controls.Add(_comCancel);
			this.Controls.Add(_comOk);
			this.Controls.Add(_GroupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMailSvSet";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = " メール設定";
			_GroupBox1.ResumeLayout(false);
			_GroupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		//------------------------------------
		//メール設定画面
		//------------------------------------
		private const string AP_TITLE = "メールサーバー設定";

		/// <summary>
		/// Position in this array is the stored value. Load selects MAIL_SET.wAuth as an index,
		/// apply saves SelectedIndex, and Input_Check treats index 0 as "no authentication". For
		/// example, a stored wAuth of 2 shows "LOGIN". Reordering the entries would change the
		/// meaning of values already saved.
		/// </summary>
		private string[] SMTP_AUTO_TEXT = new string[] {
			//認証なし
			"認証なし",
			//CRAM-MD5
			"CRAM-MD5",
			//LOGIN
			"LOGIN",
			//PLAIN
			"PLAIN",
			//自動
			"自動"

		};
		/// <summary>
		/// Fills the controls from MAIL_SET. Each Text and SelectedIndex assignment below fires a
		/// change handler, which calls ApplyOn.
		/// </summary>
		private void frmMain_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Places the dialog relative to its owner, so the form must be shown with an owner
			// set; a null Owner would throw here.
			CommonHelpers.WindowPosSet(this, Owner.Left, Owner.Top);

			//認証
			int i = 0;
			// Items are added on each Load, which runs once per form instance, so the list holds
			// exactly the five entries. A stored port of 0 is shown as "25". SelectedIndex must
			// receive a value from 0 to 4, or the ComboBox throws.
			for (i = 0; i <= SMTP_AUTO_TEXT.Length - 1; i++)
			{
				cboAuth.Items.Add(SMTP_AUTO_TEXT[i]);
			}

			//サーバー
			txtSmtp.Text = basSet.MAIL_SET.wSmtp;
			//ポート
			txtPort.Text = Convert.ToString(Interaction.IIf(basSet.MAIL_SET.wPort == 0, "25", basSet.MAIL_SET.wPort));
			//SMTP認証
			cboAuth.SelectedIndex = basSet.MAIL_SET.wAuth;
			//ユーザー
			txtUser.Text = basSet.MAIL_SET.wUser;
			//パスワード
			txtPassword.Text = basSet.MAIL_SET.wPassword;
			//名前
			txtName.Text = basSet.MAIL_SET.wName;
			//送信元メールアドレス
			txtMailAdr.Text = basSet.MAIL_SET.wMailAdr;
			//指定添付ファイル圧縮時のパスワード
			txtZipPassword.Text = basSet.MAIL_SET.wZipPassword;

			// Undoes the ApplyOn calls fired while the controls were filled, so the dialog opens
			// with apply disabled and test enabled.
			ApplyOff();
		}

		private void frmMain_FormClosed(object eventSender, System.Windows.Forms.FormClosedEventArgs eventArgs)
		{
		}

		/// <summary>
		/// Runs for every close path, including the close button and the title bar. If UpdateCheck
		/// sees differences, answering No cancels the close. Yes lets the form close and leaves
		/// MAIL_SET unchanged.
		/// </summary>
		private void frmMain_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			if (UpdateCheck())
			{
				if (CommonHelpers.MsgBoxEx("メール設定が変更されています！　保存せずに設定を終了しますか？" + "\r\n" + "\r\n" + "変更内容を保存しないで[メール設定]を終了する場合は［はい］、" + "\r\n" + "[メール設定]に戻るには［いいえ］をクリックしてください。", MsgBoxStyle.YesNo | MsgBoxStyle.Critical | MsgBoxStyle.Question, "設定終了の確認") == MsgBoxResult.No)
				{
					eventArgs.Cancel = true;
				}
			}
		}

		//OKボタン（適用ボタン）
		private void comOk_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//入力チェック
			if (!Input_Check())
			{

				// On a failed check, apply stays enabled so the user can correct the field and try
				// again. Input_Check has already shown the message.
				return;
			}

			//変更されている場合のみ...
			if (UpdateCheck())
			{
				//メール設定構造体を更新
				//サーバー
				basSet.MAIL_SET.wSmtp = Strings.Trim(txtSmtp.Text);
				//ポート
				basSet.MAIL_SET.wPort = Convert.ToInt32(Conversion.Val(txtPort.Text));
				//SMTP認証
				basSet.MAIL_SET.wAuth = cboAuth.SelectedIndex;
				//ユーザー
				basSet.MAIL_SET.wUser = Strings.Trim(txtUser.Text);
				//パスワード
				basSet.MAIL_SET.wPassword = Strings.Trim(txtPassword.Text);
				//名前
				basSet.MAIL_SET.wName = Strings.Trim(txtName.Text);
				//送信元メールアドレス
				basSet.MAIL_SET.wMailAdr = Strings.Trim(txtMailAdr.Text);
				//指定添付ファイル圧縮時のパスワード
				basSet.MAIL_SET.wZipPassword = Strings.Trim(txtZipPassword.Text);

				//更新情報を書き込む
				basSet.MailSet_Write();
			}

			// Runs even when nothing changed. Input_Check writes trimmed text back into the boxes,
			// which fires ApplyOn, so this call is needed to leave apply disabled and test
			// enabled. Before this point the port is stored through Val: "587" gives 587 and "abc"
			// gives 0.
			ApplyOff();

			// Only a notice: with licOk at 0 and a non-empty saved zip password, the password is
			// still saved, but the user is told it will not take effect. A null password counts as
			// empty.
			if (basLicense.wLICENSE.licOk == 0 && (basSet.MAIL_SET.wZipPassword ?? "") != "")
			{
				CommonHelpers.MsgBoxEx("「未登録」モードでは、「添付ファイル圧縮時のパスワード」は無効になります。", MsgBoxStyle.Exclamation, "お知らせ");
			}
		}

		//閉じるボタン
		private void comCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//DialogResultプロパティをCancelに指定して、クローズさせる(閉じるボタンの処理)
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// Close raises FormClosing, so unsaved edits still trigger the confirmation prompt
			// there, and the user can cancel this close.
			this.Close();
		}

		//サーバー情報が変更されているかチェック
		private bool UpdateCheck()
		{

			// Starts from "changed" and becomes false only when all eight values match the stored
			// ones. Text fields are trimmed before comparison and a null stored string counts as
			// "". The port is compared numerically through Val, so a stored 25 matches " 25" and
			// "25abc". Authentication is compared by index.
			bool result = true;
			if ((basSet.MAIL_SET.wSmtp ?? "") == (Strings.Trim(txtSmtp.Text) ?? ""))
			{
				if (basSet.MAIL_SET.wPort == Conversion.Val(txtPort.Text))
				{
					if (basSet.MAIL_SET.wAuth == cboAuth.SelectedIndex)
					{
						if ((basSet.MAIL_SET.wUser ?? "") == (Strings.Trim(txtUser.Text) ?? ""))
						{
							if ((basSet.MAIL_SET.wPassword ?? "") == (Strings.Trim(txtPassword.Text) ?? ""))
							{
								if ((basSet.MAIL_SET.wName ?? "") == (Strings.Trim(txtName.Text) ?? ""))
								{
									if ((basSet.MAIL_SET.wMailAdr ?? "") == (Strings.Trim(txtMailAdr.Text) ?? ""))
									{
										if ((basSet.MAIL_SET.wZipPassword ?? "") == (Strings.Trim(txtZipPassword.Text) ?? ""))
										{
											result = false;
										}
									}
								}
							}
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Bound to txtSmtp through the txtSmtp property.
		/// </summary>
		private void txtHost_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		private void txtPort_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		private void cboAuth_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		private void txtUser_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		private void txtPassword_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		private void txtName_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		private void txtMailAdr_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		/// <summary>
		/// Nothing compares values here, so typing the original text back in still leaves apply
		/// enabled; the real comparison happens in UpdateCheck on apply or close.
		/// </summary>
		private void ApplyOn()
		{
			comOk.Enabled = true;
			//メール送信テストボタンはOKボタンが押されてからにする
			comTest.Enabled = false;
		}

		/// <summary>
		/// The idle state, used right after Load and after each apply: nothing pending, so a send
		/// test is allowed.
		/// </summary>
		private void ApplyOff()
		{
			comOk.Enabled = false;
			comTest.Enabled = true;
		}

		private void txtZipPassword_TextChanged(object eventSender, System.EventArgs eventArgs)
		{
			ApplyOn();
		}

		//-----------------------
		//入力チェック
		//-----------------------
		private bool Input_Check()
		{

			// Checks stop at the first failure, which shows a message and returns false. Trimmed
			// values are written back into the boxes; this fires TextChanged. The name, port and
			// zip password are not checked here.
			bool result = false;
			txtSmtp.Text = Strings.Trim(txtSmtp.Text);
			if ((Strings.Trim(txtSmtp.Text) ?? "") == ("" ?? ""))
			{
				CommonHelpers.MsgBoxEx("サーバー名は省略できません。", MsgBoxStyle.Critical, AP_TITLE);
				return result;
			}

			// Index 0 is "認証なし". Any other mode requires both a user and a password; for example,
			// PLAIN (index 3) with a blank user fails here.
			if (cboAuth.SelectedIndex != 0)
			{
				txtUser.Text = Strings.Trim(txtUser.Text);
				if ((Strings.Trim(txtUser.Text) ?? "") == ("" ?? ""))
				{
					CommonHelpers.MsgBoxEx("ＳＭＴＰ認証を指定した場合、ユーザーＩＤは省略できません。", MsgBoxStyle.Critical, AP_TITLE);
					return result;
				}
				txtPassword.Text = Strings.Trim(txtPassword.Text);
				if ((Strings.Trim(txtPassword.Text) ?? "") == ("" ?? ""))
				{
					CommonHelpers.MsgBoxEx("ＳＭＴＰ認証を指定した場合、パスワードは省略できません。", MsgBoxStyle.Critical, AP_TITLE);
					return result;
				}
			}

			// The sender address must be non-empty and must also pass
			// CommonHelpers.IsValidMailAddress. Each case has its own message.
			txtMailAdr.Text = Strings.Trim(txtMailAdr.Text);
			if ((Strings.Trim(txtMailAdr.Text) ?? "") == ("" ?? ""))
			{
				CommonHelpers.MsgBoxEx("送信元メールアドレスは省略できません。", MsgBoxStyle.Critical, AP_TITLE);
				return result;
			}
			else if (!CommonHelpers.IsValidMailAddress(txtMailAdr.Text))
			{
				CommonHelpers.MsgBoxEx("送信元メールアドレスの指定が正しくありません！", MsgBoxStyle.Critical, AP_TITLE);
				return result;
			}

			//異常なし
			result = true;
			return result;
		}

		private void comTest_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Shows frmTest modally. The using block disposes it once ShowDialog returns.
			using (var dialog = new frmTest())
			{
				dialog.ShowDialog();
			}
		}
	}
}
