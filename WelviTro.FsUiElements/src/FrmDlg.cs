/*
 * Base dialog form with a fixed border and two buttons. Ok returns DialogResult.OK and Cancel
 * returns DialogResult.Cancel, and Enter and Escape reach them through AcceptButton and
 * CancelButton. Both fields are protected so derived dialogs can use them.
 */
namespace WelviTro.FsUiElements
{
    public class FrmDlg : FrmForm
    {
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Button ctr_ok;
        protected System.Windows.Forms.Button ctr_cancel;

        public FrmDlg()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        ///<summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.ctr_ok = new System.Windows.Forms.Button();
            this.ctr_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_ok.Location = new System.Drawing.Point(275, 55);
            this.ctr_ok.Name = "ctr_ok";
            this.ctr_ok.Size = new System.Drawing.Size(48, 23);
            this.ctr_ok.TabIndex = 0;
            this.ctr_ok.Text = "&Ok";
            this.ctr_ok.UseVisualStyleBackColor = true;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_cancel.Location = new System.Drawing.Point(324, 55);
            this.ctr_cancel.Name = "ctr_cancel";
            this.ctr_cancel.Size = new System.Drawing.Size(48, 23);
            this.ctr_cancel.TabIndex = 1;
            this.ctr_cancel.Text = "&Cancel";
            this.ctr_cancel.UseVisualStyleBackColor = true;
            // 
            // FrmDlg
            // 
            this.AcceptButton = this.ctr_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_cancel;
            this.ClientSize = new System.Drawing.Size(375, 82);
            this.Controls.Add(this.ctr_cancel);
            this.Controls.Add(this.ctr_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }
    }
}
