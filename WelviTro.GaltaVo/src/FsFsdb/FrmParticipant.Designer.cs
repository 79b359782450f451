namespace WelviTro.FsFsdb
{
    partial class FrmParticipant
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmParticipant));
            this.ctr_Birthday_lbl = new System.Windows.Forms.Label();
            this.ctr_Name = new System.Windows.Forms.TextBox();
            this.ctr_Name_lbl = new System.Windows.Forms.Label();
            this.ctr_Id = new System.Windows.Forms.TextBox();
            this.ctr_Id_lbl = new System.Windows.Forms.Label();
            this.ctr_Nation_lbl = new System.Windows.Forms.Label();
            this.ctr_Nation = new System.Windows.Forms.ComboBox();
            this.ctr_Glider = new System.Windows.Forms.TextBox();
            this.ctr_brandmodel_lbl = new System.Windows.Forms.Label();
            this.ctr_Sponsor = new System.Windows.Forms.TextBox();
            this.ctr_Sponsor_lbl = new System.Windows.Forms.Label();
            this.ctr_CivlId = new System.Windows.Forms.TextBox();
            this.ctr_CivlId_lbl = new System.Windows.Forms.LinkLabel();
            this.ctr_main_colors_lbl = new System.Windows.Forms.Label();
            this.ctr_main_colors = new System.Windows.Forms.TextBox();
            this.ctr_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.ctr_custom_attributes_lbl = new System.Windows.Forms.Label();
            this.ctr_help = new System.Windows.Forms.HelpProvider();
            this.ctr_custom_attributes = new System.Windows.Forms.DataGridView();
            this.ctr_valid_fai_licence_unknown = new System.Windows.Forms.RadioButton();
            this.ctr_valid_fai_licence_yes = new System.Windows.Forms.RadioButton();
            this.ctr_valid_fai_licence_no = new System.Windows.Forms.RadioButton();
            this.ctr_gender_male = new System.Windows.Forms.RadioButton();
            this.ctr_gender_female = new System.Windows.Forms.RadioButton();
            this.ctr_gender = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lklCIVL = new System.Windows.Forms.LinkLabel();
            this.ctr_Birthday = new System.Windows.Forms.DateTimePicker();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_custom_attributes)).BeginInit();
            this.ctr_gender.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Location = new System.Drawing.Point(455, 415);
            this.ctr_ok.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_ok.TabIndex = 28;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Location = new System.Drawing.Point(508, 415);
            this.ctr_cancel.Margin = new System.Windows.Forms.Padding(6);
            this.ctr_cancel.TabIndex = 29;
            // 
            // ctr_Birthday_lbl
            // 
            this.ctr_Birthday_lbl.AutoSize = true;
            this.ctr_Birthday_lbl.Location = new System.Drawing.Point(7, 144);
            this.ctr_Birthday_lbl.Name = "ctr_Birthday_lbl";
            this.ctr_Birthday_lbl.Size = new System.Drawing.Size(111, 13);
            this.ctr_Birthday_lbl.TabIndex = 10;
            this.ctr_Birthday_lbl.Text = "&Birthday (yyyy-mm-dd):";
            // 
            // ctr_Name
            // 
            this.ctr_Name.Location = new System.Drawing.Point(52, 28);
            this.ctr_Name.MaxLength = 100;
            this.ctr_Name.Name = "ctr_Name";
            this.ctr_Name.Size = new System.Drawing.Size(387, 20);
            this.ctr_Name.TabIndex = 3;
            // 
            // ctr_Name_lbl
            // 
            this.ctr_Name_lbl.AutoSize = true;
            this.ctr_Name_lbl.Location = new System.Drawing.Point(7, 31);
            this.ctr_Name_lbl.Name = "ctr_Name_lbl";
            this.ctr_Name_lbl.Size = new System.Drawing.Size(35, 13);
            this.ctr_Name_lbl.TabIndex = 2;
            this.ctr_Name_lbl.Text = "&Name";
            // 
            // ctr_Id
            // 
            this.ctr_Id.Location = new System.Drawing.Point(380, 2);
            this.ctr_Id.MaxLength = 10;
            this.ctr_Id.Name = "ctr_Id";
            this.ctr_Id.Size = new System.Drawing.Size(59, 20);
            this.ctr_Id.TabIndex = 1;
            // 
            // ctr_Id_lbl
            // 
            this.ctr_Id_lbl.AutoSize = true;
            this.ctr_Id_lbl.Location = new System.Drawing.Point(7, 5);
            this.ctr_Id_lbl.Name = "ctr_Id_lbl";
            this.ctr_Id_lbl.Size = new System.Drawing.Size(290, 13);
            this.ctr_Id_lbl.TabIndex = 0;
            this.ctr_Id_lbl.Text = "I&D (a number unique for a participant within the competition):";
            // 
            // ctr_Nation_lbl
            // 
            this.ctr_Nation_lbl.AutoSize = true;
            this.ctr_Nation_lbl.Location = new System.Drawing.Point(7, 113);
            this.ctr_Nation_lbl.Name = "ctr_Nation_lbl";
            this.ctr_Nation_lbl.Size = new System.Drawing.Size(41, 13);
            this.ctr_Nation_lbl.TabIndex = 5;
            this.ctr_Nation_lbl.Text = "N&ation:";
            // 
            // ctr_Nation
            // 
            this.ctr_Nation.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.ctr_Nation.FormattingEnabled = true;
            this.ctr_Nation.Location = new System.Drawing.Point(52, 108);
            this.ctr_Nation.Name = "ctr_Nation";
            this.ctr_Nation.Size = new System.Drawing.Size(306, 21);
            this.ctr_Nation.TabIndex = 9;
            this.ctr_Nation.DropDownClosed += new System.EventHandler(this.ctr_Nation_DropDownClosed);
            this.ctr_Nation.TextChanged += new System.EventHandler(this.ctr_Nation_TextChanged);
            this.ctr_Nation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctr_Nation_KeyDown);
            this.ctr_Nation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ctr_Nation_KeyPress);
            this.ctr_Nation.Leave += new System.EventHandler(this.ctr_Nation_Leave);
            // 
            // ctr_Glider
            // 
            this.ctr_Glider.Location = new System.Drawing.Point(276, 173);
            this.ctr_Glider.MaxLength = 30;
            this.ctr_Glider.Name = "ctr_Glider";
            this.ctr_Glider.Size = new System.Drawing.Size(228, 20);
            this.ctr_Glider.TabIndex = 13;
            this.ctr_Glider.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ctr_Glider_KeyUp);
            this.ctr_Glider.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctr_Glider_MouseUp);
            // 
            // ctr_brandmodel_lbl
            // 
            this.ctr_brandmodel_lbl.AutoSize = true;
            this.ctr_brandmodel_lbl.Location = new System.Drawing.Point(7, 164);
            this.ctr_brandmodel_lbl.Name = "ctr_brandmodel_lbl";
            this.ctr_brandmodel_lbl.Size = new System.Drawing.Size(259, 26);
            this.ctr_brandmodel_lbl.TabIndex = 12;
            this.ctr_brandmodel_lbl.Text = "Brand and &model \r\n(eg \"Moyes Litespeed S 4\" or \"Gin Boomerang 5\" ...):";
            // 
            // ctr_Sponsor
            // 
            this.ctr_Sponsor.Location = new System.Drawing.Point(276, 223);
            this.ctr_Sponsor.MaxLength = 500;
            this.ctr_Sponsor.Name = "ctr_Sponsor";
            this.ctr_Sponsor.Size = new System.Drawing.Size(228, 20);
            this.ctr_Sponsor.TabIndex = 17;
            this.ctr_Sponsor.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ctr_Sponsor_KeyUp);
            this.ctr_Sponsor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctr_Sponsor_MouseUp);
            // 
            // ctr_Sponsor_lbl
            // 
            this.ctr_Sponsor_lbl.AutoSize = true;
            this.ctr_Sponsor_lbl.Location = new System.Drawing.Point(7, 226);
            this.ctr_Sponsor_lbl.Name = "ctr_Sponsor_lbl";
            this.ctr_Sponsor_lbl.Size = new System.Drawing.Size(49, 13);
            this.ctr_Sponsor_lbl.TabIndex = 16;
            this.ctr_Sponsor_lbl.Text = "S&ponsor:";
            // 
            // ctr_CivlId
            // 
            this.ctr_CivlId.Location = new System.Drawing.Point(52, 54);
            this.ctr_CivlId.MaxLength = 10;
            this.ctr_CivlId.Name = "ctr_CivlId";
            this.ctr_CivlId.Size = new System.Drawing.Size(79, 20);
            this.ctr_CivlId.TabIndex = 5;
            this.ctr_CivlId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_CivlId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ctr_CivlId_KeyPress);
            // 
            // ctr_CivlId_lbl
            // 
            this.ctr_CivlId_lbl.AutoSize = true;
            this.ctr_CivlId_lbl.LinkArea = new System.Windows.Forms.LinkArea(23, 35);
            this.ctr_CivlId_lbl.Location = new System.Drawing.Point(7, 57);
            this.ctr_CivlId_lbl.Name = "ctr_CivlId_lbl";
            this.ctr_CivlId_lbl.Size = new System.Drawing.Size(44, 17);
            this.ctr_CivlId_lbl.TabIndex = 99;
            this.ctr_CivlId_lbl.Text = "C&IVL ID";
            this.ctr_CivlId_lbl.UseCompatibleTextRendering = true;
            this.ctr_CivlId_lbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklCIVL_LinkClicked);
            // 
            // ctr_main_colors_lbl
            // 
            this.ctr_main_colors_lbl.AutoSize = true;
            this.ctr_main_colors_lbl.Location = new System.Drawing.Point(7, 201);
            this.ctr_main_colors_lbl.Name = "ctr_main_colors_lbl";
            this.ctr_main_colors_lbl.Size = new System.Drawing.Size(64, 13);
            this.ctr_main_colors_lbl.TabIndex = 14;
            this.ctr_main_colors_lbl.Text = "Main colors:";
            // 
            // ctr_main_colors
            // 
            this.ctr_main_colors.Location = new System.Drawing.Point(276, 198);
            this.ctr_main_colors.MaxLength = 15;
            this.ctr_main_colors.Name = "ctr_main_colors";
            this.ctr_main_colors.Size = new System.Drawing.Size(228, 20);
            this.ctr_main_colors.TabIndex = 15;
            this.ctr_main_colors.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ctr_main_colors_KeyUp);
            this.ctr_main_colors.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctr_main_colors_MouseUp);
            // 
            // ctr_custom_attributes_lbl
            // 
            this.ctr_custom_attributes_lbl.AutoSize = true;
            this.ctr_custom_attributes_lbl.Location = new System.Drawing.Point(7, 279);
            this.ctr_custom_attributes_lbl.Name = "ctr_custom_attributes_lbl";
            this.ctr_custom_attributes_lbl.Size = new System.Drawing.Size(113, 13);
            this.ctr_custom_attributes_lbl.TabIndex = 25;
            this.ctr_custom_attributes_lbl.Text = "C&ustom pilot attributes:";
            this.ctr_tooltip.SetToolTip(this.ctr_custom_attributes_lbl, "Note! Not fully tested yet, but seems to work (20080108)");
            // 
            // ctr_custom_attributes
            // 
            this.ctr_custom_attributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_custom_attributes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ctr_custom_attributes.Location = new System.Drawing.Point(11, 300);
            this.ctr_custom_attributes.MaximumSize = new System.Drawing.Size(546, 109);
            this.ctr_custom_attributes.MultiSelect = false;
            this.ctr_custom_attributes.Name = "ctr_custom_attributes";
            this.ctr_custom_attributes.Size = new System.Drawing.Size(546, 109);
            this.ctr_custom_attributes.TabIndex = 21;
            // 
            // ctr_valid_fai_licence_unknown
            // 
            this.ctr_valid_fai_licence_unknown.AutoSize = true;
            this.ctr_valid_fai_licence_unknown.Checked = true;
            this.ctr_valid_fai_licence_unknown.Location = new System.Drawing.Point(115, 11);
            this.ctr_valid_fai_licence_unknown.Name = "ctr_valid_fai_licence_unknown";
            this.ctr_valid_fai_licence_unknown.Size = new System.Drawing.Size(65, 17);
            this.ctr_valid_fai_licence_unknown.TabIndex = 5;
            this.ctr_valid_fai_licence_unknown.TabStop = true;
            this.ctr_valid_fai_licence_unknown.Text = "Unkown";
            this.ctr_valid_fai_licence_unknown.UseVisualStyleBackColor = true;
            // 
            // ctr_valid_fai_licence_yes
            // 
            this.ctr_valid_fai_licence_yes.AutoSize = true;
            this.ctr_valid_fai_licence_yes.Location = new System.Drawing.Point(182, 11);
            this.ctr_valid_fai_licence_yes.Name = "ctr_valid_fai_licence_yes";
            this.ctr_valid_fai_licence_yes.Size = new System.Drawing.Size(43, 17);
            this.ctr_valid_fai_licence_yes.TabIndex = 10;
            this.ctr_valid_fai_licence_yes.Text = "Yes";
            this.ctr_valid_fai_licence_yes.UseVisualStyleBackColor = true;
            // 
            // ctr_valid_fai_licence_no
            // 
            this.ctr_valid_fai_licence_no.AutoSize = true;
            this.ctr_valid_fai_licence_no.Location = new System.Drawing.Point(233, 11);
            this.ctr_valid_fai_licence_no.Name = "ctr_valid_fai_licence_no";
            this.ctr_valid_fai_licence_no.Size = new System.Drawing.Size(39, 17);
            this.ctr_valid_fai_licence_no.TabIndex = 15;
            this.ctr_valid_fai_licence_no.Text = "No";
            this.ctr_valid_fai_licence_no.UseVisualStyleBackColor = true;
            // 
            // ctr_gender_male
            // 
            this.ctr_gender_male.AutoSize = true;
            this.ctr_gender_male.Location = new System.Drawing.Point(49, 16);
            this.ctr_gender_male.Name = "ctr_gender_male";
            this.ctr_gender_male.Size = new System.Drawing.Size(48, 17);
            this.ctr_gender_male.TabIndex = 8;
            this.ctr_gender_male.Text = "Male";
            this.ctr_gender_male.UseVisualStyleBackColor = true;
            // 
            // ctr_gender_female
            // 
            this.ctr_gender_female.AutoSize = true;
            this.ctr_gender_female.Location = new System.Drawing.Point(101, 16);
            this.ctr_gender_female.Name = "ctr_gender_female";
            this.ctr_gender_female.Size = new System.Drawing.Size(59, 17);
            this.ctr_gender_female.TabIndex = 9;
            this.ctr_gender_female.Text = "Female";
            this.ctr_gender_female.UseVisualStyleBackColor = true;
            // 
            // ctr_gender
            // 
            this.ctr_gender.Controls.Add(this.ctr_gender_male);
            this.ctr_gender.Controls.Add(this.ctr_gender_female);
            this.ctr_gender.Location = new System.Drawing.Point(400, 90);
            this.ctr_gender.Name = "ctr_gender";
            this.ctr_gender.Size = new System.Drawing.Size(156, 39);
            this.ctr_gender.TabIndex = 10;
            this.ctr_gender.TabStop = false;
            this.ctr_gender.Text = "&Gender:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ctr_valid_fai_licence_no);
            this.groupBox1.Controls.Add(this.ctr_valid_fai_licence_unknown);
            this.groupBox1.Controls.Add(this.ctr_valid_fai_licence_yes);
            this.groupBox1.Location = new System.Drawing.Point(7, 247);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(269, 31);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Valid &FAI licence?";
            // 
            // lklCIVL
            // 
            this.lklCIVL.AutoSize = true;
            this.lklCIVL.LinkArea = new System.Windows.Forms.LinkArea(12, 28);
            this.lklCIVL.Location = new System.Drawing.Point(158, 57);
            this.lklCIVL.Name = "lklCIVL";
            this.lklCIVL.Size = new System.Drawing.Size(194, 17);
            this.lklCIVL.TabIndex = 99;
            this.lklCIVL.TabStop = true;
            this.lklCIVL.Text = "check ID at https://civlcomps.org/pilot/";
            this.lklCIVL.UseCompatibleTextRendering = true;
            this.lklCIVL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lklCIVL_LinkClicked);
            // 
            // ctr_Birthday
            // 
            this.ctr_Birthday.CustomFormat = "yyyy-MM-dd";
            this.ctr_Birthday.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ctr_Birthday.Location = new System.Drawing.Point(276, 138);
            this.ctr_Birthday.MaxDate = new System.DateTime(2124, 1, 1, 0, 0, 0, 0);
            this.ctr_Birthday.MinDate = new System.DateTime(1924, 1, 1, 0, 0, 0, 0);
            this.ctr_Birthday.Name = "ctr_Birthday";
            this.ctr_Birthday.Size = new System.Drawing.Size(102, 20);
            this.ctr_Birthday.TabIndex = 11;
            this.ctr_Birthday.Value = new System.DateTime(1924, 1, 1, 0, 0, 0, 0);
            // 
            // FrmParticipant
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(562, 443);
            this.Controls.Add(this.ctr_Birthday);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ctr_custom_attributes_lbl);
            this.Controls.Add(this.ctr_custom_attributes);
            this.Controls.Add(this.ctr_gender);
            this.Controls.Add(this.ctr_main_colors);
            this.Controls.Add(this.ctr_main_colors_lbl);
            this.Controls.Add(this.ctr_brandmodel_lbl);
            this.Controls.Add(this.ctr_Sponsor);
            this.Controls.Add(this.ctr_Sponsor_lbl);
            this.Controls.Add(this.lklCIVL);
            this.Controls.Add(this.ctr_CivlId_lbl);
            this.Controls.Add(this.ctr_Glider);
            this.Controls.Add(this.ctr_CivlId);
            this.Controls.Add(this.ctr_Name_lbl);
            this.Controls.Add(this.ctr_Nation);
            this.Controls.Add(this.ctr_Nation_lbl);
            this.Controls.Add(this.ctr_Birthday_lbl);
            this.Controls.Add(this.ctr_Id);
            this.Controls.Add(this.ctr_Id_lbl);
            this.Controls.Add(this.ctr_Name);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(12);
            this.Name = "FrmParticipant";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Auto;
            this.Text = "Participant details";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FsParticipantDlg_FormClosing);
            this.Load += new System.EventHandler(this.FrmParticipant_Load);
            this.Shown += new System.EventHandler(this.FsParticipantDlg_Shown);
            this.Controls.SetChildIndex(this.ctr_Name, 0);
            this.Controls.SetChildIndex(this.ctr_Id_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_Id, 0);
            this.Controls.SetChildIndex(this.ctr_Birthday_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_Nation_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_Nation, 0);
            this.Controls.SetChildIndex(this.ctr_Name_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_CivlId, 0);
            this.Controls.SetChildIndex(this.ctr_Glider, 0);
            this.Controls.SetChildIndex(this.ctr_CivlId_lbl, 0);
            this.Controls.SetChildIndex(this.lklCIVL, 0);
            this.Controls.SetChildIndex(this.ctr_Sponsor_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_Sponsor, 0);
            this.Controls.SetChildIndex(this.ctr_brandmodel_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_main_colors_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_main_colors, 0);
            this.Controls.SetChildIndex(this.ctr_gender, 0);
            this.Controls.SetChildIndex(this.ctr_custom_attributes, 0);
            this.Controls.SetChildIndex(this.ctr_custom_attributes_lbl, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.Controls.SetChildIndex(this.ctr_Birthday, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ctr_custom_attributes)).EndInit();
            this.ctr_gender.ResumeLayout(false);
            this.ctr_gender.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ctr_Birthday_lbl;
        private System.Windows.Forms.TextBox ctr_Name;
        private System.Windows.Forms.Label ctr_Name_lbl;
        private System.Windows.Forms.TextBox ctr_Id;
        private System.Windows.Forms.Label ctr_Id_lbl;
        private System.Windows.Forms.Label ctr_Nation_lbl;
        private System.Windows.Forms.ComboBox ctr_Nation;
        private System.Windows.Forms.TextBox ctr_Glider;
        private System.Windows.Forms.Label ctr_brandmodel_lbl;
        private System.Windows.Forms.TextBox ctr_Sponsor;
        private System.Windows.Forms.Label ctr_Sponsor_lbl;
        private System.Windows.Forms.TextBox ctr_CivlId;
        private System.Windows.Forms.LinkLabel ctr_CivlId_lbl;
        private System.Windows.Forms.Label ctr_main_colors_lbl;
        private System.Windows.Forms.TextBox ctr_main_colors;
        private System.Windows.Forms.ToolTip ctr_tooltip;
        private System.Windows.Forms.HelpProvider ctr_help;
        private System.Windows.Forms.DataGridView ctr_custom_attributes;
        private System.Windows.Forms.Label ctr_custom_attributes_lbl;
        private System.Windows.Forms.RadioButton ctr_valid_fai_licence_unknown;
        private System.Windows.Forms.RadioButton ctr_valid_fai_licence_yes;
        private System.Windows.Forms.RadioButton ctr_valid_fai_licence_no;
        private System.Windows.Forms.RadioButton ctr_gender_male;
        private System.Windows.Forms.RadioButton ctr_gender_female;
        private System.Windows.Forms.GroupBox ctr_gender;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.LinkLabel lklCIVL;
        private System.Windows.Forms.DateTimePicker ctr_Birthday;
    }
}
