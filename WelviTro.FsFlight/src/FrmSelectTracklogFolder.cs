/*
 * A dialog for entering a tracklog folder path, either typed into the text box or picked with a
 * folder browser. The constructor seeds the text box, and TracklogFolder reads or replaces it. Ok,
 * Cancel and Browse all close the dialog when it is shown modally.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WelviTro.FsFlight
{
    public class FrmSelectTracklogFolder : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button ctr_Ok;
        private System.Windows.Forms.Button ctr_Cancel;
        private System.Windows.Forms.Label ctr_Tracklog_folder_lbl;
        private System.Windows.Forms.TextBox ctr_Tracklog_folder;
        private System.Windows.Forms.Button ctr_Browse;

        public FrmSelectTracklogFolder(string tracklog_folder)
        {
            InitializeComponent();
            ctr_Tracklog_folder.Text = tracklog_folder;
        }

        public string TracklogFolder
        {
            set { ctr_Tracklog_folder.Text = value; }
            get { return ctr_Tracklog_folder.Text; }
        }

        /// <summary>
        /// The Browse button's own DialogResult of OK is applied before this handler runs, so this
        /// handler's assignment decides how the dialog closes. It closes with OK after a folder is
        /// picked, and with Cancel when the browser is dismissed, even if the typed text was
        /// usable.
        /// </summary>
        private void ctr_Browse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fb_dlg = new FolderBrowserDialog();
            // The browser opens at the path currently typed, so a user can adjust an existing
            // choice.
            fb_dlg.SelectedPath = ctr_Tracklog_folder.Text;
            if (fb_dlg.ShowDialog(this) == DialogResult.OK)
            {
                ctr_Tracklog_folder.Text = fb_dlg.SelectedPath;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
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
            this.ctr_Ok = new System.Windows.Forms.Button();
            this.ctr_Cancel = new System.Windows.Forms.Button();
            this.ctr_Tracklog_folder_lbl = new System.Windows.Forms.Label();
            this.ctr_Tracklog_folder = new System.Windows.Forms.TextBox();
            this.ctr_Browse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.ctr_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_Ok.Location = new System.Drawing.Point(575, 31);
            this.ctr_Ok.Name = "ctr_Ok";
            this.ctr_Ok.Size = new System.Drawing.Size(48, 23);
            this.ctr_Ok.TabIndex = 3;
            this.ctr_Ok.Text = "&Ok";
            this.ctr_Ok.UseVisualStyleBackColor = true;
            this.ctr_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_Cancel.Location = new System.Drawing.Point(624, 31);
            this.ctr_Cancel.Name = "ctr_Cancel";
            this.ctr_Cancel.Size = new System.Drawing.Size(48, 23);
            this.ctr_Cancel.TabIndex = 4;
            this.ctr_Cancel.Text = "&Cancel";
            this.ctr_Cancel.UseVisualStyleBackColor = true;
            this.ctr_Tracklog_folder_lbl.AutoSize = true;
            this.ctr_Tracklog_folder_lbl.Location = new System.Drawing.Point(5, 10);
            this.ctr_Tracklog_folder_lbl.Name = "ctr_Tracklog_folder_lbl";
            this.ctr_Tracklog_folder_lbl.Size = new System.Drawing.Size(81, 13);
            this.ctr_Tracklog_folder_lbl.TabIndex = 0;
            this.ctr_Tracklog_folder_lbl.Text = "Tracklog folder:";
            this.ctr_Tracklog_folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Tracklog_folder.Location = new System.Drawing.Point(85, 6);
            this.ctr_Tracklog_folder.Name = "ctr_Tracklog_folder";
            this.ctr_Tracklog_folder.Size = new System.Drawing.Size(522, 20);
            this.ctr_Tracklog_folder.TabIndex = 1;
            this.ctr_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Browse.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_Browse.Location = new System.Drawing.Point(613, 4);
            this.ctr_Browse.Name = "ctr_Browse";
            this.ctr_Browse.Size = new System.Drawing.Size(58, 23);
            this.ctr_Browse.TabIndex = 2;
            this.ctr_Browse.Text = "&Browse";
            this.ctr_Browse.UseVisualStyleBackColor = true;
            this.ctr_Browse.Click += new System.EventHandler(this.ctr_Browse_Click);
            this.AcceptButton = this.ctr_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_Cancel;
            this.ClientSize = new System.Drawing.Size(675, 58);
            this.Controls.Add(this.ctr_Browse);
            this.Controls.Add(this.ctr_Tracklog_folder);
            this.Controls.Add(this.ctr_Tracklog_folder_lbl);
            this.Controls.Add(this.ctr_Cancel);
            this.Controls.Add(this.ctr_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectTracklogFolder";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Tracklog Folder";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
