/*
 * Edits the watch entries held in basSet.WATCH_SET in a fixed dialog. A grid lists every slot, and
 * selecting a row loads that slot into the editor controls above the grid. Saving takes two steps:
 * btnSet validates the editor and writes it into the in-memory array, which puts the form into a
 * pending-confirmation state, and btnOK then persists the array through basSet.WatchSet_Write and
 * closes the dialog. NowSet_ButtonEnabled switches between editing and browsing, and Grid1.Tag
 * holding "X" blocks that switch while a row is being loaded. The caption of btnClose also records
 * state, and FormClosing reads it to choose which discard prompt to show.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
namespace ポップアップクライアント
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	internal class frmWatchSet : System.Windows.Forms.Form
	{
		/// <summary>
		/// Load and FormClosing are hooked here. Each control's own events are hooked by the
		/// property setters below, which InitializeComponent triggers when it assigns each control.
		/// </summary>
		[DebuggerNonUserCode()]
		public frmWatchSet()
		{
			FormClosing += frmWatchSet_FormClosing;
			Load += frmWatchSet_Load;
			InitializeComponent();
		}

		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}
		/// <summary>
		/// Builds the layout. udMinute is limited to 1–999 and starts at 1. Both time pickers use
		/// an HH:mm up-down format. The grid is read-only with single full-row selection. btnOK
		/// starts hidden. btnClose is the form's CancelButton, so Esc also routes through
		/// FormClosing.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle argDataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle argDataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle argDataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle argDataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.cboWatchType = new System.Windows.Forms.ComboBox();
			this.btnSet = new System.Windows.Forms.Button();
			this.Grid1 = new System.Windows.Forms.DataGridView();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.Label1 = new System.Windows.Forms.Label();
			this.lblFile = new System.Windows.Forms.Label();
			this.txtWatchFile = new System.Windows.Forms.TextBox();
			this.panelTime1 = new System.Windows.Forms.Panel();
			this.Label4 = new System.Windows.Forms.Label();
			this.udMinute = new System.Windows.Forms.NumericUpDown();
			this.Label3 = new System.Windows.Forms.Label();
			this.panelTime2 = new System.Windows.Forms.Panel();
			this.dtTime2 = new System.Windows.Forms.DateTimePicker();
			this.Label5 = new System.Windows.Forms.Label();
			this.dtTime1 = new System.Windows.Forms.DateTimePicker();
			this.Label6 = new System.Windows.Forms.Label();
			this.Label7 = new System.Windows.Forms.Label();
			this.txtMsg = new System.Windows.Forms.TextBox();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.chkCapture = new System.Windows.Forms.CheckBox();
			this.lblAttchMsg = new System.Windows.Forms.Label();
			this.chkCompress = new System.Windows.Forms.CheckBox();
			this.btnDel = new System.Windows.Forms.Button();
			this.btnAddFile = new System.Windows.Forms.Button();
			this.lstAttachedFile = new System.Windows.Forms.ListBox();
			this.Label8 = new System.Windows.Forms.Label();
			this.btnFile = new System.Windows.Forms.Button();
			this.chkValid = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.Col_No = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Col_Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Col_Btn = new System.Windows.Forms.DataGridViewButtonColumn();
			((System.ComponentModel.ISupportInitialize)this.Grid1).BeginInit();
			this.panelTime1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.udMinute).BeginInit();
			this.panelTime2.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			//cboWatchType
			//
			this.cboWatchType.BackColor = System.Drawing.SystemColors.Window;
			this.cboWatchType.Cursor = System.Windows.Forms.Cursors.Default;
			this.cboWatchType.DropDownHeight = 250;
			this.cboWatchType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWatchType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboWatchType.IntegralHeight = false;
			this.cboWatchType.Location = new System.Drawing.Point(67, 19);
			this.cboWatchType.Name = "cboWatchType";
			this.cboWatchType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cboWatchType.Size = new System.Drawing.Size(234, 20);
			this.cboWatchType.TabIndex = 0;
			//
			//btnSet
			//
			this.btnSet.Location = new System.Drawing.Point(330, 277);
			this.btnSet.Name = "btnSet";
			this.btnSet.Size = new System.Drawing.Size(100, 24);
			this.btnSet.TabIndex = 7;
			this.btnSet.Text = "適用";
			this.btnSet.UseVisualStyleBackColor = true;
			//
			//Grid1
			//
			this.Grid1.AllowUserToAddRows = false;
			this.Grid1.AllowUserToDeleteRows = false;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.BackgroundColor = System.Drawing.Color.FromArgb(240, 240, 240);
			argDataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			argDataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			argDataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			argDataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			argDataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			argDataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			argDataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid1.ColumnHeadersDefaultCellStyle = argDataGridViewCellStyle3;
			this.Grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.Col_No,
				this.Col_Data,
				this.Col_Btn
			});
			argDataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			argDataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			argDataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			argDataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			argDataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(192, 192, 255);
			argDataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			argDataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid1.DefaultCellStyle = argDataGridViewCellStyle1;
			this.Grid1.GridColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.Grid1.Location = new System.Drawing.Point(8, 316);
			this.Grid1.MultiSelect = false;
			this.Grid1.Name = "Grid1";
			this.Grid1.ReadOnly = true;
			this.Grid1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.Grid1.RowHeadersVisible = false;
			this.Grid1.RowTemplate.Height = 21;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.Grid1.ShowCellToolTips = false;
			this.Grid1.Size = new System.Drawing.Size(528, 335);
			this.Grid1.TabIndex = 8;
			//
			//btnOK
			//
			this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnOK.Location = new System.Drawing.Point(330, 660);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 24);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "設定を保存";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Visible = false;
			//
			//btnClose
			//
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(436, 660);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(100, 24);
			this.btnClose.TabIndex = 11;
			this.btnClose.Text = "閉じる";
			this.btnClose.UseVisualStyleBackColor = true;
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(8, 22);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(53, 12);
			this.Label1.TabIndex = 18;
			this.Label1.Text = "監視方法";
			//
			//lblFile
			//
			this.lblFile.AutoSize = true;
			this.lblFile.Location = new System.Drawing.Point(8, 54);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(51, 12);
			this.lblFile.TabIndex = 19;
			this.lblFile.Text = "ファイル名";
			//
			//txtWatchFile
			//
			this.txtWatchFile.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.txtWatchFile.Location = new System.Drawing.Point(67, 51);
			this.txtWatchFile.Name = "txtWatchFile";
			this.txtWatchFile.Size = new System.Drawing.Size(371, 19);
			this.txtWatchFile.TabIndex = 2;
			//
			//panelTime1
			//
			this.panelTime1.Controls.Add(this.Label4);
			this.panelTime1.Controls.Add(this.udMinute);
			this.panelTime1.Controls.Add(this.Label3);
			this.panelTime1.Location = new System.Drawing.Point(10, 72);
			this.panelTime1.Name = "panelTime1";
			this.panelTime1.Size = new System.Drawing.Size(161, 26);
			this.panelTime1.TabIndex = 4;
			//
			//Label4
			//
			this.Label4.AutoSize = true;
			this.Label4.Location = new System.Drawing.Point(111, 8);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(29, 12);
			this.Label4.TabIndex = 23;
			this.Label4.Text = "（分）";
			//
			//udMinute
			//
			this.udMinute.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.udMinute.Location = new System.Drawing.Point(57, 4);
			this.udMinute.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
			this.udMinute.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.udMinute.Name = "udMinute";
			this.udMinute.Size = new System.Drawing.Size(48, 19);
			this.udMinute.TabIndex = 4;
			this.udMinute.Value = new decimal(new int[] { 1, 0, 0, 0 });
			//
			//Label3
			//
			this.Label3.AutoSize = true;
			this.Label3.Location = new System.Drawing.Point(-2, 6);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(53, 12);
			this.Label3.TabIndex = 20;
			this.Label3.Text = "更新間隔";
			//
			//panelTime2
			//
			this.panelTime2.Controls.Add(this.dtTime2);
			this.panelTime2.Controls.Add(this.Label5);
			this.panelTime2.Controls.Add(this.dtTime1);
			this.panelTime2.Controls.Add(this.Label6);
			this.panelTime2.Location = new System.Drawing.Point(188, 72);
			this.panelTime2.Name = "panelTime2";
			this.panelTime2.Size = new System.Drawing.Size(213, 26);
			this.panelTime2.TabIndex = 5;
			//
			//dtTime2
			//
			this.dtTime2.CustomFormat = "HH:mm";
			this.dtTime2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.dtTime2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtTime2.Location = new System.Drawing.Point(138, 4);
			this.dtTime2.Name = "dtTime2";
			this.dtTime2.ShowUpDown = true;
			this.dtTime2.Size = new System.Drawing.Size(55, 19);
			this.dtTime2.TabIndex = 6;
			this.dtTime2.Value = new System.DateTime(2017, 6, 28, 10, 59, 0, 0);
			//
			//Label5
			//
			this.Label5.AutoSize = true;
			this.Label5.Location = new System.Drawing.Point(116, 8);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(17, 12);
			this.Label5.TabIndex = 24;
			this.Label5.Text = "～";
			//
			//dtTime1
			//
			this.dtTime1.CustomFormat = "HH:mm";
			this.dtTime1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.dtTime1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtTime1.Location = new System.Drawing.Point(57, 4);
			this.dtTime1.Name = "dtTime1";
			this.dtTime1.ShowUpDown = true;
			this.dtTime1.Size = new System.Drawing.Size(55, 19);
			this.dtTime1.TabIndex = 5;
			this.dtTime1.Value = new System.DateTime(2017, 6, 28, 10, 59, 0, 0);
			//
			//Label6
			//
			this.Label6.AutoSize = true;
			this.Label6.Location = new System.Drawing.Point(-2, 6);
			this.Label6.Name = "Label6";
			this.Label6.Size = new System.Drawing.Size(53, 12);
			this.Label6.TabIndex = 20;
			this.Label6.Text = "時刻範囲";
			//
			//Label7
			//
			this.Label7.AutoSize = true;
			this.Label7.Location = new System.Drawing.Point(8, 111);
			this.Label7.Name = "Label7";
			this.Label7.Size = new System.Drawing.Size(50, 12);
			this.Label7.TabIndex = 23;
			this.Label7.Text = "メッセージ";
			//
			//txtMsg
			//
			this.txtMsg.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.txtMsg.Location = new System.Drawing.Point(67, 108);
			this.txtMsg.Name = "txtMsg";
			this.txtMsg.Size = new System.Drawing.Size(447, 19);
			this.txtMsg.TabIndex = 6;
			//
			//GroupBox1
			//
			this.GroupBox1.Controls.Add(this.chkCapture);
			this.GroupBox1.Controls.Add(this.lblAttchMsg);
			this.GroupBox1.Controls.Add(this.chkCompress);
			this.GroupBox1.Controls.Add(this.btnDel);
			this.GroupBox1.Controls.Add(this.btnAddFile);
			this.GroupBox1.Controls.Add(this.lstAttachedFile);
			this.GroupBox1.Controls.Add(this.Label8);
			this.GroupBox1.Controls.Add(this.btnFile);
			this.GroupBox1.Controls.Add(this.chkValid);
			this.GroupBox1.Controls.Add(this.Label1);
			this.GroupBox1.Controls.Add(this.txtMsg);
			this.GroupBox1.Controls.Add(this.cboWatchType);
			this.GroupBox1.Controls.Add(this.Label7);
			this.GroupBox1.Controls.Add(this.lblFile);
			this.GroupBox1.Controls.Add(this.panelTime2);
			this.GroupBox1.Controls.Add(this.txtWatchFile);
			this.GroupBox1.Controls.Add(this.panelTime1);
			this.GroupBox1.Location = new System.Drawing.Point(8, 4);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(528, 266);
			this.GroupBox1.TabIndex = 25;
			this.GroupBox1.TabStop = false;
			//
			//chkCapture
			//
			this.chkCapture.AutoSize = true;
			this.chkCapture.Location = new System.Drawing.Point(67, 240);
			this.chkCapture.Name = "chkCapture";
			this.chkCapture.Size = new System.Drawing.Size(179, 16);
			this.chkCapture.TabIndex = 31;
			this.chkCapture.Text = "ｽｸﾘｰﾝキャプチャ画像を添付する";
			this.chkCapture.UseVisualStyleBackColor = true;
			//
			//lblAttchMsg
			//
			this.lblAttchMsg.AutoSize = true;
			this.lblAttchMsg.Location = new System.Drawing.Point(136, 222);
			this.lblAttchMsg.Name = "lblAttchMsg";
			this.lblAttchMsg.Size = new System.Drawing.Size(351, 12);
			this.lblAttchMsg.TabIndex = 30;
			this.lblAttchMsg.Text = "※圧縮を指定しない場合でも添付ファイル数が１０を超えると圧縮されます";
			//
			//chkCompress
			//
			this.chkCompress.AutoSize = true;
			this.chkCompress.Location = new System.Drawing.Point(67, 220);
			this.chkCompress.Name = "chkCompress";
			this.chkCompress.Size = new System.Drawing.Size(67, 16);
			this.chkCompress.TabIndex = 29;
			this.chkCompress.Text = "圧縮する";
			this.chkCompress.UseVisualStyleBackColor = true;
			//
			//btnDel
			//
			this.btnDel.Location = new System.Drawing.Point(444, 174);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new System.Drawing.Size(70, 20);
			this.btnDel.TabIndex = 28;
			this.btnDel.Text = "添付削除";
			this.btnDel.UseVisualStyleBackColor = true;
			//
			//btnAddFile
			//
			this.btnAddFile.Location = new System.Drawing.Point(444, 150);
			this.btnAddFile.Name = "btnAddFile";
			this.btnAddFile.Size = new System.Drawing.Size(70, 20);
			this.btnAddFile.TabIndex = 26;
			this.btnAddFile.Text = "添付追加";
			this.btnAddFile.UseVisualStyleBackColor = true;
			//
			//lstAttachedFile
			//
			this.lstAttachedFile.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lstAttachedFile.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.lstAttachedFile.FormattingEnabled = true;
			this.lstAttachedFile.ItemHeight = 12;
			this.lstAttachedFile.Location = new System.Drawing.Point(67, 150);
			this.lstAttachedFile.Name = "lstAttachedFile";
			this.lstAttachedFile.ScrollAlwaysVisible = true;
			this.lstAttachedFile.Size = new System.Drawing.Size(371, 64);
			this.lstAttachedFile.TabIndex = 25;
			//
			//Label8
			//
			this.Label8.AutoSize = true;
			this.Label8.Location = new System.Drawing.Point(8, 134);
			this.Label8.Name = "Label8";
			this.Label8.Size = new System.Drawing.Size(142, 12);
			this.Label8.TabIndex = 24;
			this.Label8.Text = "エラー通知メール添付ファイル";
			//
			//btnFile
			//
			this.btnFile.Location = new System.Drawing.Point(444, 51);
			this.btnFile.Name = "btnFile";
			this.btnFile.Size = new System.Drawing.Size(19, 19);
			this.btnFile.TabIndex = 3;
			this.btnFile.TabStop = false;
			this.btnFile.Text = "...";
			this.btnFile.UseVisualStyleBackColor = true;
			//
			//chkValid
			//
			this.chkValid.AutoSize = true;
			this.chkValid.Location = new System.Drawing.Point(340, 21);
			this.chkValid.Name = "chkValid";
			this.chkValid.Size = new System.Drawing.Size(72, 16);
			this.chkValid.TabIndex = 1;
			this.chkValid.Text = "設定有効";
			this.chkValid.UseVisualStyleBackColor = true;
			//
			//btnCancel
			//
			this.btnCancel.Location = new System.Drawing.Point(436, 277);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 24);
			this.btnCancel.TabIndex = 31;
			this.btnCancel.Text = "ｷｬﾝｾﾙ";
			this.btnCancel.UseVisualStyleBackColor = true;
			//
			//Col_No
			//
			argDataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			argDataGridViewCellStyle4.Font = new System.Drawing.Font("ＭＳ ゴシック", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			this.Col_No.DefaultCellStyle = argDataGridViewCellStyle4;
			this.Col_No.HeaderText = "No.";
			this.Col_No.Name = "Col_No";
			this.Col_No.ReadOnly = true;
			this.Col_No.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.Col_No.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			//
			//Col_Data
			//
			argDataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, Conversions.ToByte(128));
			argDataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Col_Data.DefaultCellStyle = argDataGridViewCellStyle2;
			this.Col_Data.HeaderText = "監視条件";
			this.Col_Data.Name = "Col_Data";
			this.Col_Data.ReadOnly = true;
			this.Col_Data.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.Col_Data.Width = 300;
			//
			//Col_Btn
			//
			this.Col_Btn.HeaderText = "";
			this.Col_Btn.Name = "Col_Btn";
			this.Col_Btn.ReadOnly = true;
			this.Col_Btn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			//
			//frmWatchSet
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(544, 691);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.btnSet);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(4, 23);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmWatchSet";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = " 監視設定";
			((System.ComponentModel.ISupportInitialize)this.Grid1).EndInit();
			this.panelTime1.ResumeLayout(false);
			this.panelTime1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.udMinute).EndInit();
			this.panelTime2.ResumeLayout(false);
			this.panelTime2.PerformLayout();
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		/// <summary>
		/// Container for designer components; Dispose releases it only when disposing managed
		/// resources and it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox _cboWatchType;

		/// <summary>
		/// Each event-bearing control property unhooks its handlers from the old instance before
		/// storing the new one and then hooks the new one. This way a handler is never attached
		/// twice and always follows whichever control is current. Plain labels and panels skip the
		/// hooking.
		/// </summary>
		public virtual System.Windows.Forms.ComboBox cboWatchType
		{
			get { return _cboWatchType; }

			set
			{
				if (_cboWatchType != null)
				{
					_cboWatchType.SelectedIndexChanged -= cboWatchType_SelectedIndexChanged;
				}
				_cboWatchType = value;
				if (_cboWatchType != null)
				{
					_cboWatchType.SelectedIndexChanged += cboWatchType_SelectedIndexChanged;
				}
			}
		}
		private System.Windows.Forms.Button _btnSet;

		internal virtual System.Windows.Forms.Button btnSet
		{
			get { return _btnSet; }

			set
			{
				if (_btnSet != null)
				{
					_btnSet.Click -= btnSet_Click;
				}
				_btnSet = value;
				if (_btnSet != null)
				{
					_btnSet.Click += btnSet_Click;
				}
			}
		}
		private System.Windows.Forms.DataGridView _Grid1;

		internal virtual System.Windows.Forms.DataGridView Grid1
		{
			get { return _Grid1; }

			set
			{
				if (_Grid1 != null)
				{
					_Grid1.SelectionChanged -= Grid1_SelectionChanged;
					_Grid1.CellContentClick -= Grid1_CellContentClick;
				}
				_Grid1 = value;
				if (_Grid1 != null)
				{
					_Grid1.SelectionChanged += Grid1_SelectionChanged;
					_Grid1.CellContentClick += Grid1_CellContentClick;
				}
			}
		}
		private System.Windows.Forms.Button _btnOK;

		internal virtual System.Windows.Forms.Button btnOK
		{
			get { return _btnOK; }

			set
			{
				if (_btnOK != null)
				{
					_btnOK.Click -= btnOK_Click;
				}
				_btnOK = value;
				if (_btnOK != null)
				{
					_btnOK.Click += btnOK_Click;
				}
			}
		}
		private System.Windows.Forms.Button _btnClose;

		internal virtual System.Windows.Forms.Button btnClose
		{
			get { return _btnClose; }

			set
			{
				if (_btnClose != null)
				{
					_btnClose.Click -= btnClose_Click;
				}
				_btnClose = value;
				if (_btnClose != null)
				{
					_btnClose.Click += btnClose_Click;
				}
			}
		}
		private System.Windows.Forms.Label _Label1;

		internal virtual System.Windows.Forms.Label Label1
		{
			get { return _Label1; }

			set
			{
				_Label1 = value;
			}
		}
		private System.Windows.Forms.Label _lblFile;

		internal virtual System.Windows.Forms.Label lblFile
		{
			get { return _lblFile; }

			set
			{
				_lblFile = value;
			}
		}
		private System.Windows.Forms.TextBox _txtWatchFile;

		internal virtual System.Windows.Forms.TextBox txtWatchFile
		{
			get { return _txtWatchFile; }

			set
			{
				if (_txtWatchFile != null)
				{
					_txtWatchFile.TextChanged -= txtWatchFile_TextChanged;
				}
				_txtWatchFile = value;
				if (_txtWatchFile != null)
				{
					_txtWatchFile.TextChanged += txtWatchFile_TextChanged;
				}
			}
		}
		private System.Windows.Forms.Panel _panelTime1;

		internal virtual System.Windows.Forms.Panel panelTime1
		{
			get { return _panelTime1; }

			set
			{
				_panelTime1 = value;
			}
		}
		private System.Windows.Forms.Label _Label3;

		internal virtual System.Windows.Forms.Label Label3
		{
			get { return _Label3; }

			set
			{
				_Label3 = value;
			}
		}
		private System.Windows.Forms.Label _Label4;

		internal virtual System.Windows.Forms.Label Label4
		{
			get { return _Label4; }

			set
			{
				_Label4 = value;
			}
		}
		private System.Windows.Forms.NumericUpDown _udMinute;

		internal virtual System.Windows.Forms.NumericUpDown udMinute
		{
			get { return _udMinute; }

			set
			{
				if (_udMinute != null)
				{
					_udMinute.ValueChanged -= udMinute_ValueChanged;
					_udMinute.KeyDown -= udMinute_KeyDown;
				}
				_udMinute = value;
				if (_udMinute != null)
				{
					_udMinute.ValueChanged += udMinute_ValueChanged;
					_udMinute.KeyDown += udMinute_KeyDown;
				}
			}
		}
		private System.Windows.Forms.Panel _panelTime2;

		internal virtual System.Windows.Forms.Panel panelTime2
		{
			get { return _panelTime2; }

			set
			{
				_panelTime2 = value;
			}
		}
		private System.Windows.Forms.Label _Label6;

		internal virtual System.Windows.Forms.Label Label6
		{
			get { return _Label6; }

			set
			{
				_Label6 = value;
			}
		}
		private System.Windows.Forms.DateTimePicker _dtTime1;

		internal virtual System.Windows.Forms.DateTimePicker dtTime1
		{
			get { return _dtTime1; }

			set
			{
				if (_dtTime1 != null)
				{
					_dtTime1.ValueChanged -= dtTime1_ValueChanged;
					_dtTime1.KeyDown -= dtTime1_KeyDown;
				}
				_dtTime1 = value;
				if (_dtTime1 != null)
				{
					_dtTime1.ValueChanged += dtTime1_ValueChanged;
					_dtTime1.KeyDown += dtTime1_KeyDown;
				}
			}
		}
		private System.Windows.Forms.DateTimePicker _dtTime2;

		internal virtual System.Windows.Forms.DateTimePicker dtTime2
		{
			get { return _dtTime2; }

			set
			{
				if (_dtTime2 != null)
				{
					_dtTime2.ValueChanged -= dtTime2_ValueChanged;
					_dtTime2.KeyDown -= dtTime2_KeyDown;
				}
				_dtTime2 = value;
				if (_dtTime2 != null)
				{
					_dtTime2.ValueChanged += dtTime2_ValueChanged;
					_dtTime2.KeyDown += dtTime2_KeyDown;
				}
			}
		}
		private System.Windows.Forms.Label _Label5;

		internal virtual System.Windows.Forms.Label Label5
		{
			get { return _Label5; }

			set
			{
				_Label5 = value;
			}
		}
		private System.Windows.Forms.Label _Label7;

		internal virtual System.Windows.Forms.Label Label7
		{
			get { return _Label7; }

			set
			{
				_Label7 = value;
			}
		}
		private System.Windows.Forms.TextBox _txtMsg;

		internal virtual System.Windows.Forms.TextBox txtMsg
		{
			get { return _txtMsg; }

			set
			{
				if (_txtMsg != null)
				{
					_txtMsg.TextChanged -= txtMsg_TextChanged;
				}
				_txtMsg = value;
				if (_txtMsg != null)
				{
					_txtMsg.TextChanged += txtMsg_TextChanged;
				}
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox1;

		internal virtual System.Windows.Forms.GroupBox GroupBox1
		{
			get { return _GroupBox1; }

			set
			{
				_GroupBox1 = value;
			}
		}
		private System.Windows.Forms.CheckBox _chkValid;

		internal virtual System.Windows.Forms.CheckBox chkValid
		{
			get { return _chkValid; }

			set
			{
				if (_chkValid != null)
				{
					_chkValid.CheckedChanged -= chkValid_CheckedChanged;
				}
				_chkValid = value;
				if (_chkValid != null)
				{
					_chkValid.CheckedChanged += chkValid_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.Button _btnFile;

		internal virtual System.Windows.Forms.Button btnFile
		{
			get { return _btnFile; }

			set
			{
				if (_btnFile != null)
				{
					_btnFile.Click -= btnFile_Click;
				}
				_btnFile = value;
				if (_btnFile != null)
				{
					_btnFile.Click += btnFile_Click;
				}
			}
		}
		private System.Windows.Forms.Label _Label8;

		internal virtual System.Windows.Forms.Label Label8
		{
			get { return _Label8; }

			set
			{
				_Label8 = value;
			}
		}
		private System.Windows.Forms.ListBox _lstAttachedFile;

		internal virtual System.Windows.Forms.ListBox lstAttachedFile
		{
			get { return _lstAttachedFile; }

			set
			{
				if (_lstAttachedFile != null)
				{
					_lstAttachedFile.DrawItem -= ListBox1_DrawItem;
					_lstAttachedFile.SelectedIndexChanged -= lstAttachedFile_SelectedIndexChanged;
				}
				_lstAttachedFile = value;
				if (_lstAttachedFile != null)
				{
					_lstAttachedFile.DrawItem += ListBox1_DrawItem;
					_lstAttachedFile.SelectedIndexChanged += lstAttachedFile_SelectedIndexChanged;
				}
			}
		}
		private System.Windows.Forms.Button _btnAddFile;

		internal virtual System.Windows.Forms.Button btnAddFile
		{
			get { return _btnAddFile; }

			set
			{
				if (_btnAddFile != null)
				{
					_btnAddFile.Click -= btnAddFile_Click;
				}
				_btnAddFile = value;
				if (_btnAddFile != null)
				{
					_btnAddFile.Click += btnAddFile_Click;
				}
			}
		}
		private System.Windows.Forms.Button _btnDel;

		internal virtual System.Windows.Forms.Button btnDel
		{
			get { return _btnDel; }

			set
			{
				if (_btnDel != null)
				{
					_btnDel.Click -= btnDel_Click;
				}
				_btnDel = value;
				if (_btnDel != null)
				{
					_btnDel.Click += btnDel_Click;
				}
			}
		}
		private System.Windows.Forms.CheckBox _chkCompress;

		internal virtual System.Windows.Forms.CheckBox chkCompress
		{
			get { return _chkCompress; }

			set
			{
				if (_chkCompress != null)
				{
					_chkCompress.CheckedChanged -= chkCompress_CheckedChanged;
				}
				_chkCompress = value;
				if (_chkCompress != null)
				{
					_chkCompress.CheckedChanged += chkCompress_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.Label _lblAttchMsg;

		internal virtual System.Windows.Forms.Label lblAttchMsg
		{
			get { return _lblAttchMsg; }

			set
			{
				_lblAttchMsg = value;
			}
		}
		private System.Windows.Forms.Button _btnCancel;

		internal virtual System.Windows.Forms.Button btnCancel
		{
			get { return _btnCancel; }

			set
			{
				if (_btnCancel != null)
				{
					_btnCancel.Click -= btnCancel_Click;
				}
				_btnCancel = value;
				if (_btnCancel != null)
				{
					_btnCancel.Click += btnCancel_Click;
				}
			}
		}
		private System.Windows.Forms.CheckBox _chkCapture;

		internal virtual System.Windows.Forms.CheckBox chkCapture
		{
			get { return _chkCapture; }

			set
			{
				if (_chkCapture != null)
				{
					_chkCapture.CheckedChanged -= chkCapture_CheckedChanged;
				}
				_chkCapture = value;
				if (_chkCapture != null)
				{
					_chkCapture.CheckedChanged += chkCapture_CheckedChanged;
				}
			}
		}
		private System.Windows.Forms.DataGridViewTextBoxColumn _Col_No;

		internal virtual System.Windows.Forms.DataGridViewTextBoxColumn Col_No
		{
			get { return _Col_No; }

			set
			{
				_Col_No = value;
			}
		}
		private System.Windows.Forms.DataGridViewTextBoxColumn _Col_Data;

		internal virtual System.Windows.Forms.DataGridViewTextBoxColumn Col_Data
		{
			get { return _Col_Data; }

			set
			{
				_Col_Data = value;
			}
		}
		private System.Windows.Forms.DataGridViewButtonColumn _Col_Btn;

		internal virtual System.Windows.Forms.DataGridViewButtonColumn Col_Btn
		{
			get { return _Col_Btn; }

			set
			{
				_Col_Btn = value;
			}
		}
		private void frmWatchSet_Load(System.Object eventSender, System.EventArgs eventArgs)
		{

			CommonHelpers.WindowPosSet(this, -9999, -9999);

			//Combo
			cboWatchType.Items.Clear();
			int i;
			// UBound returns the last index, so the loop adds every entry of WATCH_TYPE_STR in
			// order. Combo positions therefore line up with the WATCH_TYPE values that the
			// handlers cast SelectedIndex to.
			var loopTo = Information.UBound(basSet.WATCH_TYPE_STR);
			for (i = 0; i <= loopTo; i++)
			{
				cboWatchType.Items.Add(basSet.WATCH_TYPE_STR[i]);
			}
			// Setting the index raises cboWatchType_SelectedIndexChanged, which sets up the time
			// panels and the file label for the first type.
			cboWatchType.SelectedIndex = 0;

			//時刻
			panelTime2.SetBounds(panelTime1.Location.X, panelTime1.Location.Y, 0, 0, BoundsSpecified.Location);

			//一覧
			Grid1.Rows.Clear();
			// The grid was just cleared, so WatchList_Display sees zero rows and appends one row
			// per WATCH_SET slot instead of updating cells in place.
			WatchList_Display();

			// Starts in the browsing state: btnOK is hidden and btnClose reads 閉じる, which
			// FormClosing treats as having nothing pending.
			Confirm_ButtonEnabled(false);

		}

		private void cboWatchType_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{

			//時刻
			panelTime1.Visible = false;
			// panelTime2 was moved onto panelTime1's position at load, so the two panels overlap.
			// Both are hidden first, and then at most one is shown for the selected type.
			panelTime2.Visible = false;

			switch ((basSet.WATCH_TYPE)cboWatchType.SelectedIndex)
			{
				case basSet.WATCH_TYPE.WATCH_NOT_UPDATE1:
					panelTime1.Visible = true;
					break;
				case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
					panelTime2.Visible = true;
					// Choosing the time-range type resets both pickers to 00:00 instead of keeping
					// whatever they last showed.
					dtTime1.Text = "00:00";
					dtTime2.Text = "00:00";
					break;
			}

			//ファイル
			if (cboWatchType.SelectedIndex != 8)
			{
				// Index 8 is the one type whose target is an address rather than a file, so for it
				// the browse button is hidden and the label is relabelled.
				lblFile.Text = "ファイル";
				btnFile.Visible = true;
			}
			else
			{
				lblFile.Text = "アドレス";
				btnFile.Visible = false;
			}

			// Any type change counts as an edit: it enables Set/Cancel and locks the grid and the
			// close buttons, unless a row load is in progress.
			NowSet_ButtonEnabled(true);

			// Grid1_SelectionChanged stores the slot's WatchType in Tag only after setting
			// SelectedIndex, so this test sees the previous Tag. When the slot was empty and the
			// user picks a type, chkValid is checked automatically and Tag is replaced with the
			// int index. After that it matches only if that index equals WATCH_NONE.
			if (Operators.ConditionalCompareObjectEqual(cboWatchType.Tag, basSet.WATCH_TYPE.WATCH_NONE, false))
			{
				cboWatchType.Tag = cboWatchType.SelectedIndex;
				chkValid.Checked = true;
			}

		}

		private void btnFile_Click(System.Object sender, System.EventArgs e)
		{

			string wPATH = "";
			string wFILE = "";

			// With an empty box, browsing starts in the directory saved in the INI file, or in the
			// application directory if none is saved. Otherwise it starts from the directory and
			// file name split out of the current text.
			if ((txtWatchFile.Text.Trim().Equals("")))
			{
				wPATH = CommonHelpers.IniFileRead(CommonHelpers.PopupMemo_FileName(), "MEMO", "LAST_DIR");
				if (string.IsNullOrEmpty(wPATH))
				{
					wPATH = ポップアップクライアント.My.MyProject.Application.Info.DirectoryPath;
				}
				wFILE = "";
			}
			else
			{
				CommonHelpers.SplitPath(txtWatchFile.Text, ref wPATH, ref wFILE);
			}

			// frmFileSel works with the shared basProc.FILE_SELECT object. Options are set on it
			// before the dialog, and the chosen path is read back from it afterwards.
			basProc.FILE_SELECT.InitialDirectory = wPATH;
			basProc.FILE_SELECT.FileName = wFILE;
			basProc.FILE_SELECT.Title = " 監視ファイルを選択してください";
			basProc.FILE_SELECT.Multiselect = 0;
			basProc.FILE_SELECT.CheckFileExists = false;
			basProc.FILE_SELECT.WildCard = false;

			frmFileSel fs = new frmFileSel();
			using (fs)
			{
				if (fs.ShowDialog() == DialogResult.OK)
				{
					txtWatchFile.Text = basProc.FILE_SELECT.FileName;
					CommonHelpers.SplitPath(txtWatchFile.Text, ref wPATH, ref wFILE);
					// Remembers the chosen directory under MEMO/LAST_DIR. btnAddFile_Click uses
					// the same key, so both browse buttons start from the last folder used.
					CommonHelpers.IniFileWrite(CommonHelpers.PopupMemo_FileName(), "MEMO", "LAST_DIR", wPATH);
				}
			}
		}

		/// <summary>
		/// Each editor-change handler from here to chkCapture only marks the editor dirty. During a
		/// row load Grid1.Tag is "X", so these calls are no-ops.
		/// </summary>
		private void chkValid_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void txtWatchFile_TextChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		/// <summary>
		/// KeyDown is hooked as well as ValueChanged, so typing into the box marks the editor dirty
		/// before the value is committed.
		/// </summary>
		private void udMinute_KeyDown(System.Object sender, KeyEventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void udMinute_ValueChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void dtTime1_KeyDown(System.Object sender, KeyEventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void dtTime1_ValueChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void dtTime2_KeyDown(System.Object sender, KeyEventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void dtTime2_ValueChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void txtMsg_TextChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void chkCompress_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void chkCapture_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			NowSet_ButtonEnabled(true);
		}

		private void btnSet_Click(System.Object sender, System.EventArgs e)
		{

			int wWatchUpdMinute = 0;
			string wWatchUpdTime1 = "";
			string wWatchUpdTime2 = "";

			//*******************************
			//  Validation
			//*******************************

			if (cboWatchType.SelectedIndex == 0)
			{
				// Checks run in order and only the first failure is reported. Index 0 is refused
				// as "no method chosen".
				CommonHelpers.MsgBoxEx("監視方法を選択してください。", MsgBoxStyle.Critical, "監視方法選択エラー", false);
			}
			else if (txtWatchFile.Text.Trim().Equals(""))
			{
				if (cboWatchType.SelectedIndex != 8)
				{
					CommonHelpers.MsgBoxEx("監視するファイル名を入力してください。", MsgBoxStyle.Critical, "ファイル名入力エラー", false);
				}
				else
				{
					CommonHelpers.MsgBoxEx("アドレスを入力してください。", MsgBoxStyle.Critical, "アドレス入力エラー", false);
				}
			}
			else
			{

				// Only the fields for the selected type are taken. The other time fields keep
				// their defaults of 0 and "", so switching a slot's type clears its old interval
				// or range when it is stored.
				switch ((basSet.WATCH_TYPE)cboWatchType.SelectedIndex)
				{
					case basSet.WATCH_TYPE.WATCH_NOT_UPDATE1:
						// udMinute is limited to 1–999, so the decimal-to-int conversion cannot
						// overflow.
						wWatchUpdMinute = Convert.ToInt32(udMinute.Value);
						break;
					case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
						wWatchUpdTime1 = dtTime1.Text;
						wWatchUpdTime2 = dtTime2.Text;
						break;
				}

				if (txtMsg.Text.Trim().Equals(""))
				{
					CommonHelpers.MsgBoxEx("メッセージを入力してください。", MsgBoxStyle.Critical, "メッセージ入力エラー", false);
				}
				else if (Strings.InStr(1, txtMsg.Text.Trim(), ",") != 0)
				{
					CommonHelpers.MsgBoxEx("メッセージに「，」（カンマ）は入力できません。", MsgBoxStyle.Critical, "メッセージ入力エラー", false);
				}
				else if (Strings.InStr(1, txtMsg.Text.Trim(), "\"") != 0)
				{
					CommonHelpers.MsgBoxEx("メッセージに「\"」（ダブル クォーテーション）は入力できません。", MsgBoxStyle.Critical, "メッセージ入力エラー", false);
				}
				else if (Strings.InStr(1, txtMsg.Text.Trim(), "|") != 0)
				{
					CommonHelpers.MsgBoxEx("メッセージに「｜」は入力できません。", MsgBoxStyle.Critical, "メッセージ入力エラー", false);
				}
				else
				{

					//*******************************
					//  設定
					//*******************************
					int wSQL_NO = Grid1.CurrentRow.Index;

					// The editor is written into the slot of the current grid row. This changes
					// only the in-memory array; nothing reaches storage until btnOK_Click calls
					// WatchSet_Write.
					basSet.WATCH_SET[wSQL_NO].WatchType = (basSet.WATCH_TYPE)cboWatchType.SelectedIndex;
					basSet.WATCH_SET[wSQL_NO].WatchValid = Conversions.ToInteger(Interaction.IIf(chkValid.Checked, 1, 0));
					basSet.WATCH_SET[wSQL_NO].WatchFile = txtWatchFile.Text.Trim();
					basSet.WATCH_SET[wSQL_NO].WatchUpdMinute = wWatchUpdMinute;
					basSet.WATCH_SET[wSQL_NO].WatchUpdTime1 = wWatchUpdTime1;
					basSet.WATCH_SET[wSQL_NO].WatchUpdTime2 = wWatchUpdTime2;
					basSet.WATCH_SET[wSQL_NO].WatchMsg = txtMsg.Text.Trim();
					basSet.WATCH_SET[wSQL_NO].WatchAttchFile = "";
					int i;
					var loopTo = lstAttachedFile.Items.Count - 1;
					// Joins the attachment list with "/" between items. For example, items "a.txt"
					// and "b.log" give "a.txt/b.log": the first item gets no prefix because the
					// accumulated string is still empty at that point.
					for (i = 0; i <= loopTo; i++)
					{
						basSet.WATCH_SET[wSQL_NO].WatchAttchFile = Conversions.ToString(Operators.ConcatenateObject(basSet.WATCH_SET[wSQL_NO].WatchAttchFile, Operators.ConcatenateObject(Interaction.IIf(Operators.CompareString(basSet.WATCH_SET[wSQL_NO].WatchAttchFile, "", false) == 0, "", "/"), lstAttachedFile.Items[i].ToString().Trim())));
					}
					basSet.WATCH_SET[wSQL_NO].WatchAttchComp = Conversions.ToInteger(Interaction.IIf(chkCompress.Checked, 1, 0));
					basSet.WATCH_SET[wSQL_NO].WatchCapture = Conversions.ToInteger(Interaction.IIf(chkCapture.Checked, 1, 0));

					// Refreshes the grid text and returns to browsing. Confirm_ButtonEnabled(true)
					// then shows btnOK and renames btnClose, so closing now asks whether to
					// discard the applied changes.
					WatchList_Display();
					NowSet_ButtonEnabled(false);

					//*******************************
					//  確定待ちに移行
					//*******************************
					Confirm_ButtonEnabled(true);

				}

			}

		}

		private void btnCancel_Click(System.Object sender, System.EventArgs e)
		{
			// Discards the edits by reloading the current row from WATCH_SET. That reload ends
			// with NowSet_ButtonEnabled(false), which restores the browsing state.
			Grid1_SelectionChanged(null, null);
		}

		private void WatchList_Display()
		{
			int Add;
			string Text1 = "";
			string Text3 = "";
			// The first call on an empty grid appends rows. Every later call overwrites the text
			// and button cells of the existing rows and relies on the row count still matching the
			// array.
			if (Grid1.Rows.Count == 0)
				Add = 1;
			else
				Add = 0;

			// FillWeight only takes effect once AutoSizeColumnsMode is set to Fill at the end,
			// where the widths are split roughly 8:84:8.
			Grid1.Columns[0].FillWeight = 8;  // No
			Grid1.Columns[1].FillWeight = 84; // 監視条件
			Grid1.Columns[2].FillWeight = 8;  // button

			int i;
			var loopTo = Information.UBound(basSet.WATCH_SET);
			for (i = 0; i <= loopTo; i++)
			{
				int wIDX = i;
				if (basSet.WATCH_SET[wIDX].WatchType == basSet.WATCH_TYPE.WATCH_NONE)
				{
					Text1 = "";
					Text3 = "";
				}
				else
				{
					// The first line holds the bracketed type name, followed by "   ※無効" when the
					// slot is disabled. The second line holds the file or address. For example, a
					// disabled update-interval entry of 5 minutes renders as "【 type 】   ※無効",
					// then the file, then "更新間隔：5分", then the message.
					Text1 = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject("【 " + basSet.WATCH_TYPE_STR[(int)basSet.WATCH_SET[wIDX].WatchType], " 】"), Interaction.IIf(basSet.WATCH_SET[wIDX].WatchValid != 0, "", "   ※無効")), "\r\n"), basSet.WATCH_SET[wIDX].WatchFile), "\r\n"));

					switch (basSet.WATCH_SET[wIDX].WatchType)
					{
						case basSet.WATCH_TYPE.WATCH_NOT_UPDATE1:
							Text1 = Text1 + "更新間隔：" + Conversions.ToString(basSet.WATCH_SET[wIDX].WatchUpdMinute) + "分" + "\r\n";
							break;
						case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
							Text1 = Text1 + "時刻範囲：" + basSet.WATCH_SET[wIDX].WatchUpdTime1 + "～" + basSet.WATCH_SET[wIDX].WatchUpdTime2 + "\r\n";
							break;
					}

					Text1 = Text1 + basSet.WATCH_SET[wIDX].WatchMsg;

					// Empty slots get a blank button cell. Grid1_CellContentClick also ignores
					// them, so only configured rows can be deleted.
					Text3 = "削除";

				}

				if (Add != 0)
				{
					// The number column is filled only when rows are appended, as i + 1. In-place
					// updates leave it unchanged.
					Grid1.Rows.Add(i + 1, Text1, Text3);
				}
				else
				{
					Grid1.Rows[i].Cells[1].Value = Text1;
					Grid1.Rows[i].Cells[2].Value = Text3;
				}

			}

			Grid1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			// AllCells lets each row grow to fit the multi-line condition text built above.
			Grid1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

		}

		private void Grid1_SelectionChanged(System.Object sender, System.EventArgs e)
		{

			// Marks a load in progress. Every assignment below raises a change handler that calls
			// NowSet_ButtonEnabled(true), and this tag makes those calls do nothing.
			Grid1.Tag = "X";

			int wIDX = Grid1.CurrentRow.Index;

			// The stored type is used directly as the combo index, which relies on the combo
			// holding WATCH_TYPE_STR in enum order.
			cboWatchType.SelectedIndex = (int)basSet.WATCH_SET[wIDX].WatchType;
			cboWatchType.Tag = basSet.WATCH_SET[wIDX].WatchType;
			chkValid.Checked = Conversions.ToBoolean(Interaction.IIf(basSet.WATCH_SET[wIDX].WatchValid != 0, true, false));

			txtWatchFile.Text = basSet.WATCH_SET[wIDX].WatchFile;
			if (basSet.WATCH_SET[wIDX].WatchType != basSet.WATCH_TYPE.WATCH_PING)
			{
				lblFile.Text = "ファイル";
				btnFile.Visible = true;
			}
			else
			{
				lblFile.Text = "アドレス";
				btnFile.Visible = false;
			}

			switch (basSet.WATCH_SET[wIDX].WatchType)
			{
				case basSet.WATCH_TYPE.WATCH_NOT_UPDATE1:
					udMinute.Value = basSet.WATCH_SET[wIDX].WatchUpdMinute;
					break;
				case basSet.WATCH_TYPE.WATCH_NOT_UPDATE2:
					dtTime1.Text = basSet.WATCH_SET[wIDX].WatchUpdTime1;
					dtTime2.Text = basSet.WATCH_SET[wIDX].WatchUpdTime2;
					break;
			}

			txtMsg.Text = basSet.WATCH_SET[wIDX].WatchMsg;

			lstAttachedFile.Items.Clear();
			if (Operators.CompareString(basSet.WATCH_SET[wIDX].WatchAttchFile, "", false) != 0)
			{
				// Splits the stored attachment string back into list items. Compression is enabled
				// only for a slot that has attachments; an empty slot resets it to unchecked and
				// disabled.
				string[] wSplit1 = CommonHelpers.SplitAttachList(basSet.WATCH_SET[wIDX].WatchAttchFile);
				int i;
				var loopTo = wSplit1.Length - 1;
				for (i = 0; i <= loopTo; i++)
				{
					lstAttachedFile.Items.Add(wSplit1[i]);
				}
				chkCompress.Checked = Conversions.ToBoolean(Interaction.IIf(basSet.WATCH_SET[wIDX].WatchAttchComp != 0, true, false));
				chkCompress.Enabled = true;
				lblAttchMsg.Enabled = true;
			}
			else
			{
				chkCompress.Checked = false;
				chkCompress.Enabled = false;
				lblAttchMsg.Enabled = false;
			}

			chkCapture.Checked = Conversions.ToBoolean(Interaction.IIf(basSet.WATCH_SET[wIDX].WatchCapture != 0, true, false));

			// No list item is selected after reloading, so delete starts disabled until the user
			// picks an attachment.
			btnDel.Enabled = false;

			// Clears the load marker before the final call, so this call takes effect and the
			// editor ends in the clean browsing state.
			Grid1.Tag = "";

			NowSet_ButtonEnabled(false);

		}

		private void Grid1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{

			DataGridView dgv = (DataGridView)sender;

			int wIDX = e.RowIndex;
			// Column 2 is the 削除 button column. Clicks on rows that are already empty are ignored.
			if (e.ColumnIndex == 2 && basSet.WATCH_SET[wIDX].WatchType != basSet.WATCH_TYPE.WATCH_NONE)
			{

				if (CommonHelpers.MsgBoxEx("設定Ｎｏ．[ " + Conversions.ToString(wIDX + 1) + " ] を削除します。" + " よろしいですか？", MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.OkCancel, "削除の確認", false) == MsgBoxResult.Cancel)
				{
					return;
				}

				// Werte löschen
				basSet.WATCH_SET[wIDX].WatchType = basSet.WATCH_TYPE.WATCH_NONE;
				basSet.WATCH_SET[wIDX].WatchValid = 0;
				basSet.WATCH_SET[wIDX].WatchFile = "";
				basSet.WATCH_SET[wIDX].WatchUpdMinute = 0;
				basSet.WATCH_SET[wIDX].WatchUpdTime1 = "";
				basSet.WATCH_SET[wIDX].WatchUpdTime2 = "";
				basSet.WATCH_SET[wIDX].WatchMsg = "";
				basSet.WATCH_SET[wIDX].WatchAttchFile = "";
				basSet.WATCH_SET[wIDX].WatchAttchComp = 0;
				basSet.WATCH_SET[wIDX].WatchCapture = 0;

				WatchList_Display();

				//*******************************
				//  確定待ちに移行
				//*******************************
				Confirm_ButtonEnabled(true);
			}

		}

		private void NowSet_ButtonEnabled(bool wMode)
		{
			// The grid tag is "X" only during Grid1_SelectionChanged, which keeps the state
			// unchanged while a row is loaded.
			if (Operators.ConditionalCompareObjectEqual(Grid1.Tag, "", false))
			{
				// In editing mode only Set/Cancel work. The grid, Save and Close are locked, so
				// the user cannot switch rows or leave with unapplied edits.
				btnSet.Enabled = wMode;
				btnCancel.Enabled = wMode;
				Grid1.Enabled = !wMode;
				btnOK.Enabled = !wMode;
				btnClose.Enabled = !wMode;
			}
		}

		private void Confirm_ButtonEnabled(bool wMode)
		{
			// btnClose's caption acts as a flag that FormClosing compares against 閉じる, so it must
			// change together with btnOK's visibility.
			if (wMode == false)
			{
				btnOK.Visible = false;
				btnClose.Text = "閉じる";
			}
			else
			{
				btnOK.Visible = true;
				btnClose.Text = "設定をｷｬﾝｾﾙ";
			}
		}

		private void btnOK_Click(System.Object sender, System.EventArgs e)
		{
			// Unregistered mode with WatchSet_ValidOne returning non-zero only shows a notice. The
			// settings are still written.
			if (basLicense.wLICENSE.licOk == 0 && basSet.WatchSet_ValidOne() != 0)
			{
				CommonHelpers.MsgBoxEx("「未登録」モードでは、有効な設定は１つに制限されます。", MsgBoxStyle.Exclamation, "お知らせ", false);
			}
			basSet.WatchSet_Write();
			// Restoring the 閉じる caption sends FormClosing to its first branch. btnOK is enabled
			// only when btnSet is disabled, so no discard prompt appears.
			btnClose.Text = "閉じる";
			Close();
		}

		private void btnClose_Click(System.Object sender, System.EventArgs e)
		{
			// The prompts live in FormClosing, so the window's close box, Esc and this button all
			// get the same confirmation.
			Close();
		}

		private void frmWatchSet_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			CloseReason UnloadMode = eventArgs.CloseReason;
			// Only user-initiated closes are checked; closes for other reasons pass straight
			// through.
			if (UnloadMode == CloseReason.UserClosing)
			{
				if (Operators.CompareString(btnClose.Text, "閉じる", false) == 0)
				{
					// Under the 閉じる caption nothing has been applied and left unsaved, so the user
					// is asked only when btnSet is enabled, which means the editor has unapplied
					// edits.
					if (btnSet.Enabled)
					{
						if (CommonHelpers.MsgBoxEx("変更を適用するには【適用】ボタンをクリックする必要があります。" + "\r\n\r\n" + "変更内容を破棄して設定画面を閉じる場合は【ＯＫ】、" + "\r\n" + "設定に戻る場合は【キャンセル】ボタンをクリックしてください。", MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.OkCancel, "設定終了の確認", false) == MsgBoxResult.Cancel)
						{
							eventArgs.Cancel = true;
						}
					}
				}
				else
				{
					// Under the other caption, applied or deleted changes are waiting for Save,
					// and the user is asked to confirm discarding them all.
					if (CommonHelpers.MsgBoxEx("今回の変更はすべて破棄されます。" + " よろしいですか？", MsgBoxStyle.Critical | MsgBoxStyle.Question | MsgBoxStyle.OkCancel, "キャンセルの確認", false) == MsgBoxResult.Cancel)
					{
						eventArgs.Cancel = true;
					}
				}
			}
		}

		private void lstAttachedFile_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Delete and the compression controls are enabled only while an attachment is
			// selected.
			btnDel.Enabled = Conversions.ToBoolean(Interaction.IIf(lstAttachedFile.SelectedIndex >= 0, true, false));
			chkCompress.Enabled = btnDel.Enabled;
			lblAttchMsg.Enabled = btnDel.Enabled;
		}

		private void btnAddFile_Click(System.Object sender, System.EventArgs e)
		{

			var OpenFileDialog1 = new OpenFileDialog();

			string wPATH = CommonHelpers.IniFileRead(CommonHelpers.PopupMemo_FileName(), "MEMO", "LAST_DIR");
			if (string.IsNullOrEmpty(wPATH))
			{
				wPATH = ポップアップクライアント.My.MyProject.Application.Info.DirectoryPath;
			}
			string wFILE;
			wFILE = "";

			basProc.FILE_SELECT.InitialDirectory = wPATH;
			basProc.FILE_SELECT.FileName = wFILE;
			basProc.FILE_SELECT.Title = " 添付ファイルを選択してください";
			basProc.FILE_SELECT.Multiselect = -1;
			basProc.FILE_SELECT.CheckFileExists = false;
			basProc.FILE_SELECT.WildCard = true;

			frmFileSel fs = new frmFileSel();
			using (fs)
			{
				if (fs.ShowDialog() == DialogResult.OK)
				{
					// Idx ends as the position of the last chosen file. For example, with list [a,
					// b] and selection [b, c], b is found at 1, c is added at 2, and index 2 is
					// selected. That selection then enables delete through
					// lstAttachedFile_SelectedIndexChanged.
					int Idx = -1;
					int i;
					var loopTo = basProc.FILE_SELECT.FileNames.Length - 1;
					for (i = 0; i <= loopTo; i++)
					{
						// FindStringExact matches an item equal to this text (in any case). A match is
						// selected rather than added again.
						int J = lstAttachedFile.FindStringExact(basProc.FILE_SELECT.FileNames[i]);
						if (J == -1)
						{
							lstAttachedFile.Items.Add(basProc.FILE_SELECT.FileNames[i]);
							Idx = lstAttachedFile.Items.Count - 1;
						}
						else
						{
							Idx = J;
						}
					}
					lstAttachedFile.SelectedIndex = Idx;
					// The directory of the first chosen file is saved as the next starting folder.
					CommonHelpers.SplitPath(basProc.FILE_SELECT.FileNames[0], ref wPATH, ref wFILE);
					CommonHelpers.IniFileWrite(CommonHelpers.PopupMemo_FileName(), "MEMO", "LAST_DIR", wPATH);
					NowSet_ButtonEnabled(true);
				}
			}

		}

		private void btnDel_Click(System.Object sender, System.EventArgs e)
		{
			var wLstAttachedFile = lstAttachedFile;
			int Idx = wLstAttachedFile.SelectedIndex;
			if (Idx >= 0)
			{
				wLstAttachedFile.Items.RemoveAt(Idx);
				// Keeps a selection at the same position, or at the new last item if the removed
				// item was last. For example, removing index 2 of 3 leaves 2 items and selects
				// index 1.
				if (wLstAttachedFile.Items.Count > 0)
				{
					if (Idx < wLstAttachedFile.Items.Count)
					{
						wLstAttachedFile.SelectedIndex = Idx;
					}
					else
					{
						wLstAttachedFile.SelectedIndex = wLstAttachedFile.Items.Count - 1;
					}
				}
				NowSet_ButtonEnabled(true);
			}
		}

		private void ListBox1_DrawItem(System.Object sender, System.Windows.Forms.DrawItemEventArgs e)
		{

			// いったん背景をクリアしておく
			e.DrawBackground();

			//選択アイテムの背景色
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				// The selected background uses the same colour as the grid's selected cells.
				var Bru = new System.Drawing.SolidBrush(Color.FromArgb(192, 192, 255));
				e.Graphics.FillRectangle(Bru, e.Bounds);
				Bru.Dispose();
			}

			// The list can ask to draw index -1, for example when it is empty, so text is drawn
			// only for a real item.
			if (e.Index >= 0)
			{
				//アイテムの文字を表示する
				var b = new System.Drawing.SolidBrush(lstAttachedFile.ForeColor);
				try
				{
					e.Graphics.DrawString(lstAttachedFile.GetItemText(lstAttachedFile.Items[e.Index]), e.Font, b, e.Bounds);
				}
				finally
				{
					b.Dispose();
				}
			}

			//必要ならフォーカス枠を描く
			e.DrawFocusRectangle();

		}

	}
}
