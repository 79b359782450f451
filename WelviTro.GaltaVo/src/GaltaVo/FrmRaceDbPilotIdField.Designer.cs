namespace WelviTro.GaltaVo
{
    internal partial class FrmRaceDbPilotIdField : WelviTro.FsUiElements.FrmDlg
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRaceDbPilotIdField));
            this.ctr_PilotIdField_lbl = new System.Windows.Forms.Label();
            this.ctr_PilotIdField = new System.Windows.Forms.ComboBox();
            this.ctr_ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // ctr_PilotIdField_lbl
            // 
            this.ctr_PilotIdField_lbl.AutoSize = true;
            this.ctr_PilotIdField_lbl.Location = new System.Drawing.Point(21, 12);
            this.ctr_PilotIdField_lbl.Name = "ctr_PilotIdField_lbl";
            this.ctr_PilotIdField_lbl.Size = new System.Drawing.Size(113, 13);
            this.ctr_PilotIdField_lbl.TabIndex = 2;
            this.ctr_PilotIdField_lbl.Text = "Pilot Id field from Race";
            // 
            // ctr_PilotIdField
            // 
            this.ctr_PilotIdField.FormattingEnabled = true;
            this.ctr_PilotIdField.Items.AddRange(new object[] {
            "pilNumber",
            "pilPk"});
            this.ctr_PilotIdField.Location = new System.Drawing.Point(140, 9);
            this.ctr_PilotIdField.Name = "ctr_PilotIdField";
            this.ctr_PilotIdField.Size = new System.Drawing.Size(165, 21);
            this.ctr_PilotIdField.TabIndex = 3;
            this.ctr_ToolTip.SetToolTip(this.ctr_PilotIdField, resources.GetString("ctr_PilotIdField.ToolTip"));
            // 
            // FrmRaceDbPilotIdField
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(375, 82);
            this.Controls.Add(this.ctr_PilotIdField_lbl);
            this.Controls.Add(this.ctr_PilotIdField);
            this.Name = "FrmRaceDbPilotIdField";
            this.Controls.SetChildIndex(this.ctr_PilotIdField, 0);
            this.Controls.SetChildIndex(this.ctr_PilotIdField_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label ctr_PilotIdField_lbl;
        private System.Windows.Forms.ComboBox ctr_PilotIdField;
        private System.Windows.Forms.ToolTip ctr_ToolTip;
    }
}
