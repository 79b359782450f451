/*
 * Base form that loads its window icon from the form's resources under "$this.Icon" and sets
 * font-based scaling; FrmDlg derives from it.
 */
using System.Windows.Forms;

namespace WelviTro.FsUiElements
{
    public class FrmForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        public FrmForm()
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmForm));
            this.SuspendLayout();
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmForm";
            this.ResumeLayout(false);

        }
    }
}
