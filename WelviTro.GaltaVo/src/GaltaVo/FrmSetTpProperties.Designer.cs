namespace WelviTro.GaltaVo
{
    partial class FrmSetTpProperties
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ctr_TpRadius_lbl = new System.Windows.Forms.Label();
            this.ctr_TpType = new System.Windows.Forms.ComboBox();
            this.ctr_TpOpen_lbl = new System.Windows.Forms.Label();
            this.ctr_TpClose_lbl = new System.Windows.Forms.Label();
            this.ctr_TpRadius = new System.Windows.Forms.NumericUpDown();
            this.ctr_TpOpen = new System.Windows.Forms.DateTimePicker();
            this.ctr_TpClose = new System.Windows.Forms.DateTimePicker();
            this.ctr_ok = new System.Windows.Forms.Button();
            this.ctr_cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ctr_altitude = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_TpRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_altitude)).BeginInit();
            this.SuspendLayout();
            // 
            // ctr_TpRadius_lbl
            // 
            this.ctr_TpRadius_lbl.Location = new System.Drawing.Point(0, 13);
            this.ctr_TpRadius_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_TpRadius_lbl.Name = "ctr_TpRadius_lbl";
            this.ctr_TpRadius_lbl.Size = new System.Drawing.Size(87, 33);
            this.ctr_TpRadius_lbl.TabIndex = 8;
            this.ctr_TpRadius_lbl.Text = "&Radius:";
            // 
            // ctr_TpType
            // 
            this.ctr_TpType.FormattingEnabled = true;
            this.ctr_TpType.Location = new System.Drawing.Point(108, 225);
            this.ctr_TpType.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_TpType.Name = "ctr_TpType";
            this.ctr_TpType.Size = new System.Drawing.Size(164, 33);
            this.ctr_TpType.TabIndex = 14;
            this.ctr_TpType.Visible = false;
            // 
            // ctr_TpOpen_lbl
            // 
            this.ctr_TpOpen_lbl.AutoSize = true;
            this.ctr_TpOpen_lbl.Location = new System.Drawing.Point(0, 127);
            this.ctr_TpOpen_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_TpOpen_lbl.Name = "ctr_TpOpen_lbl";
            this.ctr_TpOpen_lbl.Size = new System.Drawing.Size(70, 25);
            this.ctr_TpOpen_lbl.TabIndex = 10;
            this.ctr_TpOpen_lbl.Text = "O&pen:";
            // 
            // ctr_TpClose_lbl
            // 
            this.ctr_TpClose_lbl.AutoSize = true;
            this.ctr_TpClose_lbl.Location = new System.Drawing.Point(0, 176);
            this.ctr_TpClose_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.ctr_TpClose_lbl.Name = "ctr_TpClose_lbl";
            this.ctr_TpClose_lbl.Size = new System.Drawing.Size(73, 25);
            this.ctr_TpClose_lbl.TabIndex = 12;
            this.ctr_TpClose_lbl.Text = "C&lose:";
            // 
            // ctr_TpRadius
            // 
            this.ctr_TpRadius.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctr_TpRadius.Location = new System.Drawing.Point(108, 11);
            this.ctr_TpRadius.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_TpRadius.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.ctr_TpRadius.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ctr_TpRadius.Name = "ctr_TpRadius";
            this.ctr_TpRadius.Size = new System.Drawing.Size(164, 31);
            this.ctr_TpRadius.TabIndex = 9;
            this.ctr_TpRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_TpRadius.ThousandsSeparator = true;
            this.ctr_TpRadius.Value = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.ctr_TpRadius.Enter += new System.EventHandler(this.ctr_TpRadius_Enter);
            // 
            // ctr_TpOpen
            // 
            this.ctr_TpOpen.CustomFormat = "HH:mm";
            this.ctr_TpOpen.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ctr_TpOpen.Location = new System.Drawing.Point(108, 122);
            this.ctr_TpOpen.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_TpOpen.Name = "ctr_TpOpen";
            this.ctr_TpOpen.ShowUpDown = true;
            this.ctr_TpOpen.Size = new System.Drawing.Size(164, 31);
            this.ctr_TpOpen.TabIndex = 11;
            this.ctr_TpOpen.Validated += new System.EventHandler(this.ctr_TpOpen_Validated);
            // 
            // ctr_TpClose
            // 
            this.ctr_TpClose.CustomFormat = "HH:mm";
            this.ctr_TpClose.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.ctr_TpClose.Location = new System.Drawing.Point(108, 171);
            this.ctr_TpClose.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_TpClose.Name = "ctr_TpClose";
            this.ctr_TpClose.ShowUpDown = true;
            this.ctr_TpClose.Size = new System.Drawing.Size(164, 31);
            this.ctr_TpClose.TabIndex = 13;
            this.ctr_TpClose.Validated += new System.EventHandler(this.ctr_TpClose_Validated);
            // 
            // ctr_ok
            // 
            this.ctr_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_ok.Location = new System.Drawing.Point(225, 287);
            this.ctr_ok.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_ok.Name = "ctr_ok";
            this.ctr_ok.Size = new System.Drawing.Size(102, 44);
            this.ctr_ok.TabIndex = 15;
            this.ctr_ok.Text = "&Ok";
            this.ctr_ok.UseVisualStyleBackColor = true;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_cancel.Location = new System.Drawing.Point(339, 287);
            this.ctr_cancel.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_cancel.Name = "ctr_cancel";
            this.ctr_cancel.Size = new System.Drawing.Size(102, 44);
            this.ctr_cancel.TabIndex = 16;
            this.ctr_cancel.Text = "&Cancel";
            this.ctr_cancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 70);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(96, 33);
            this.label1.TabIndex = 17;
            this.label1.Text = "Altitude:";
            // 
            // ctr_altitude
            // 
            this.ctr_altitude.Location = new System.Drawing.Point(108, 68);
            this.ctr_altitude.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_altitude.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ctr_altitude.Name = "ctr_altitude";
            this.ctr_altitude.Size = new System.Drawing.Size(164, 31);
            this.ctr_altitude.TabIndex = 18;
            this.ctr_altitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_altitude.ThousandsSeparator = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(284, 13);
            this.label2.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 33);
            this.label2.TabIndex = 19;
            this.label2.Text = "m";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(284, 70);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 33);
            this.label3.TabIndex = 20;
            this.label3.Text = "m";
            // 
            // FrmSetTpProperties
            // 
            this.AcceptButton = this.ctr_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_cancel;
            this.ClientSize = new System.Drawing.Size(456, 346);
            this.ControlBox = false;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctr_altitude);
            this.Controls.Add(this.ctr_cancel);
            this.Controls.Add(this.ctr_ok);
            this.Controls.Add(this.ctr_TpRadius_lbl);
            this.Controls.Add(this.ctr_TpType);
            this.Controls.Add(this.ctr_TpOpen_lbl);
            this.Controls.Add(this.ctr_TpClose_lbl);
            this.Controls.Add(this.ctr_TpRadius);
            this.Controls.Add(this.ctr_TpOpen);
            this.Controls.Add(this.ctr_TpClose);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "FrmSetTpProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Turnpoint";
            ((System.ComponentModel.ISupportInitialize)(this.ctr_TpRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_altitude)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ctr_TpRadius_lbl;
        internal System.Windows.Forms.ComboBox ctr_TpType;
        private System.Windows.Forms.Label ctr_TpOpen_lbl;
        private System.Windows.Forms.Label ctr_TpClose_lbl;
        internal System.Windows.Forms.NumericUpDown ctr_TpRadius;
        internal System.Windows.Forms.DateTimePicker ctr_TpOpen;
        internal System.Windows.Forms.DateTimePicker ctr_TpClose;
        private System.Windows.Forms.Button ctr_ok;
        private System.Windows.Forms.Button ctr_cancel;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.NumericUpDown ctr_altitude;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
    }
}
