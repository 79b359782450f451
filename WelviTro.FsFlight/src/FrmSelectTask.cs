/*
 * A dialog for choosing one task from a list. The constructor adds each given task to a sorted
 * combo box, and the caller can preselect one or read the selection back as an object or as an
 * index.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WelviTro.FsFsdb;

namespace WelviTro.FsFlight
{
    public class FrmSelectTask : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button ctr_Ok;
        private System.Windows.Forms.Button ctr_Cancel;
        private System.Windows.Forms.Label ctr_Tasks_lbl;
        private System.Windows.Forms.ComboBox ctr_Tasks;

        internal FrmSelectTask(List<FsTask> tasks)
        {
            InitializeComponent();
            // A null list throws here. An empty list gives an empty combo with nothing to select.
            foreach (FsTask t in tasks)
            {
                ctr_Tasks.Items.Add(t);
            }
        }

        internal FsTask SelectedTask
        {
            set { ctr_Tasks.SelectedItem = value; }
            get { return (FsTask)ctr_Tasks.SelectedItem; }
        }

        /// <summary>
        /// The index is a position in the sorted combo, not in the list passed to the constructor,
        /// and is -1 when nothing is selected.
        /// </summary>
        internal int SelectedTaskIdx
        {
            get { return ctr_Tasks.SelectedIndex; }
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
            this.ctr_Tasks_lbl = new System.Windows.Forms.Label();
            this.ctr_Tasks = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            this.ctr_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_Ok.Location = new System.Drawing.Point(575, 31);
            this.ctr_Ok.Name = "ctr_Ok";
            this.ctr_Ok.Size = new System.Drawing.Size(48, 23);
            this.ctr_Ok.TabIndex = 2;
            this.ctr_Ok.Text = "&Ok";
            this.ctr_Ok.UseVisualStyleBackColor = true;
            this.ctr_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_Cancel.Location = new System.Drawing.Point(624, 31);
            this.ctr_Cancel.Name = "ctr_Cancel";
            this.ctr_Cancel.Size = new System.Drawing.Size(48, 23);
            this.ctr_Cancel.TabIndex = 3;
            this.ctr_Cancel.Text = "&Cancel";
            this.ctr_Cancel.UseVisualStyleBackColor = true;
            this.ctr_Tasks_lbl.AutoSize = true;
            this.ctr_Tasks_lbl.Location = new System.Drawing.Point(5, 10);
            this.ctr_Tasks_lbl.Name = "ctr_Tasks_lbl";
            this.ctr_Tasks_lbl.Size = new System.Drawing.Size(34, 13);
            this.ctr_Tasks_lbl.TabIndex = 0;
            this.ctr_Tasks_lbl.Text = "Task:";
            this.ctr_Tasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Tasks.FormattingEnabled = true;
            this.ctr_Tasks.Location = new System.Drawing.Point(45, 7);
            this.ctr_Tasks.Name = "ctr_Tasks";
            this.ctr_Tasks.Size = new System.Drawing.Size(627, 21);
            this.ctr_Tasks.Sorted = true;
            this.ctr_Tasks.TabIndex = 1;
            this.AcceptButton = this.ctr_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_Cancel;
            this.ClientSize = new System.Drawing.Size(675, 58);
            this.Controls.Add(this.ctr_Tasks);
            this.Controls.Add(this.ctr_Tasks_lbl);
            this.Controls.Add(this.ctr_Cancel);
            this.Controls.Add(this.ctr_Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelectTask";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Task";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
