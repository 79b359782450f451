/*
 * A small fixed dialog for picking a date and time to the minute. Callers set Value, show it
 * modally, and read Value after an OK result. The Ok and Cancel buttons, also bound to Enter and
 * Escape, close it with that result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WelviTro.GaltaVo
{
    public class FrmInputBoxDateTime : Form
    {
        private System.ComponentModel.IContainer components;
        private DateTimePicker ctr_DateTime;
        private Button ctr_Ok;
        private Button ctr_Cancel;

        public FrmInputBoxDateTime()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes straight through to the picker, so setting a date outside the picker's MinDate
        /// and MaxDate throws.
        /// </summary>
        public DateTime Value { get { return ctr_DateTime.Value; } set { ctr_DateTime.Value = value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ctr_DateTime = new System.Windows.Forms.DateTimePicker();
            this.ctr_Ok = new System.Windows.Forms.Button();
            this.ctr_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // ctr_DateTime
            this.ctr_DateTime.CustomFormat = "yyyy-MM-dd HH:mm";
            this.ctr_DateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ctr_DateTime.Location = new System.Drawing.Point(11, 14);
            this.ctr_DateTime.Name = "ctr_DateTime";
            this.ctr_DateTime.ShowUpDown = true;
            this.ctr_DateTime.Size = new System.Drawing.Size(108, 20);
            this.ctr_DateTime.TabIndex = 0;
            // ctr_Ok
            this.ctr_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_Ok.Location = new System.Drawing.Point(138, 14);
            this.ctr_Ok.Name = "ctr_Ok";
            this.ctr_Ok.Size = new System.Drawing.Size(47, 23);
            this.ctr_Ok.TabIndex = 1;
            this.ctr_Ok.Text = "&Ok";
            this.ctr_Ok.UseVisualStyleBackColor = true;
            // ctr_Cancel
            this.ctr_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_Cancel.Location = new System.Drawing.Point(191, 14);
            this.ctr_Cancel.Name = "ctr_Cancel";
            this.ctr_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ctr_Cancel.Size = new System.Drawing.Size(49, 23);
            this.ctr_Cancel.TabIndex = 2;
            this.ctr_Cancel.Text = "&Cancel";
            this.ctr_Cancel.UseVisualStyleBackColor = true;
            // FrmInputBoxDateTime
            this.AcceptButton = this.ctr_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_Cancel;
            this.ClientSize = new System.Drawing.Size(248, 48);
            this.Controls.Add(this.ctr_Cancel);
            this.Controls.Add(this.ctr_Ok);
            this.Controls.Add(this.ctr_DateTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmInputBoxDateTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
