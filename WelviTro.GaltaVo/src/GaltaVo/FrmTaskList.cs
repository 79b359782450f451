/*
 * Shows the tasks stored in the XML document, leaving out any task whose IsDirty flag is set, so
 * the user can pick one task or several. The constructor fills and configures the list, and the
 * caller reads SelectedTasks after the dialog closes with OK. In single mode it preselects the
 * task matching selected_task_id, or else the first entry. In multi mode every entry starts
 * selected. Closing with OK is refused while nothing is selected.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsDb;
using WelviTro.FsUi;
using WelviTro.FsUiElements;
using WelviTro.FsEnum;
using System.Xml;
using WelviTro.FsFsdb;

namespace WelviTro.GaltaVo
{
    class FrmTaskList : FrmDlg
    {
        public FrmTaskList(Fsdb fsdb, bool single_task, int? selected_task_id)
        {
            InitializeComponent();

            // Every FsTask element below any FsTasks element is a candidate.
            XmlNodeList nl_tasks = fsdb.Xdoc.SelectNodes("//FsTasks/FsTask");
            if (nl_tasks.Count > 0)
            {
                foreach (XmlElement el in nl_tasks)
                {
                    UcTasks.TaskItem task = new UcTasks.TaskItem(FsTask.Use(el));
                    // Only tasks whose IsDirty is false are listed, so every task can be dirty and
                    // the list can stay empty even though elements were found.
                    if (task.Fs_task.IsDirty == false)
                    {
                        // Sorted is already true from InitializeComponent, so Add returns the
                        // item's position in sorted order.
                        int pos = ctr_tasks.Items.Add(task);
                        if (selected_task_id == task.TaskId)
                        {
                            ctr_tasks.SelectedIndex = pos;
                        }
                    }
                }
                ctr_tasks.Sorted = true;
                if (single_task)
                {
                    ctr_tasks.SelectionMode = SelectionMode.One;
                    this.Text = "Select task";
                }
                else
                {
                    ctr_tasks.SelectionMode = SelectionMode.MultiExtended;
                    this.Text = "Select tasks";
                    // In multi mode all entries are selected, which replaces any selection made
                    // from selected_task_id.
                    ctr_tasks.SelectedIndices.Clear();
                    for (int i = 0; i < ctr_tasks.Items.Count; i++)
                    {
                        ctr_tasks.SelectedIndices.Add(i);
                    }
                }
                // This is the fallback when no listed task matched selected_task_id. The count
                // check covers the case where every task was skipped as dirty.
                if (ctr_tasks.SelectedIndex == -1 && ctr_tasks.Items.Count > 0)
                {
                    ctr_tasks.SelectedIndex = 0;
                }
                ctr_tasks.Focus();
            }
            else
            {
                // With no task elements at all, only Cancel can close the dialog.
                ctr_cancel.Focus();
                ctr_ok.Enabled = false;
                ctr_tasks.Enabled = false;
            }
        }

        public int[] SelectedTasks
        {
            get
            {
                // The result follows list order, which is sorted order. It is an empty array when
                // nothing is selected.
                int[] selected_tasks = new int[ctr_tasks.SelectedItems.Count];
                int i = 0;
                foreach (UcTasks.TaskItem t in ctr_tasks.SelectedItems)
                {
                    selected_tasks[i++] = t.TaskId;
                }
                return selected_tasks;
            }
        }

        private void FrmTaskList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only for an OK close, and messages are collected into one string. A
            // non-empty string cancels the close so the user can correct the selection.
            if (this.DialogResult == DialogResult.OK)
            {
                string s = "";
                if (ctr_tasks.SelectedItems.Count == 0)
                {
                    s += "you must select task(s)\r\n";
                }
                if (s != "")
                {
                    e.Cancel = true;
                    MessageBox.Show(s);
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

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
            this.ctr_tasks_lbl = new System.Windows.Forms.Label();
            this.ctr_tasks = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // ctr_ok
            // 
            this.ctr_ok.Location = new System.Drawing.Point(416, 179);
            this.ctr_ok.TabIndex = 2;
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.Location = new System.Drawing.Point(465, 179);
            this.ctr_cancel.TabIndex = 3;
            // 
            // ctr_tasks_lbl
            // 
            this.ctr_tasks_lbl.AutoSize = true;
            this.ctr_tasks_lbl.Location = new System.Drawing.Point(12, 9);
            this.ctr_tasks_lbl.Name = "ctr_tasks_lbl";
            this.ctr_tasks_lbl.Size = new System.Drawing.Size(39, 13);
            this.ctr_tasks_lbl.TabIndex = 0;
            this.ctr_tasks_lbl.Text = "&Tasks:";
            // 
            // ctr_tasks
            // 
            this.ctr_tasks.FormattingEnabled = true;
            this.ctr_tasks.Location = new System.Drawing.Point(15, 26);
            this.ctr_tasks.Name = "ctr_tasks";
            this.ctr_tasks.ScrollAlwaysVisible = true;
            this.ctr_tasks.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.ctr_tasks.Size = new System.Drawing.Size(498, 147);
            this.ctr_tasks.Sorted = true;
            this.ctr_tasks.TabIndex = 1;
            // 
            // FrmTaskList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(516, 206);
            this.Controls.Add(this.ctr_tasks_lbl);
            this.Controls.Add(this.ctr_tasks);
            this.Name = "FrmTaskList";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmTaskList_FormClosing);
            this.Controls.SetChildIndex(this.ctr_tasks, 0);
            this.Controls.SetChildIndex(this.ctr_tasks_lbl, 0);
            this.Controls.SetChildIndex(this.ctr_ok, 0);
            this.Controls.SetChildIndex(this.ctr_cancel, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ctr_tasks_lbl;
        private System.Windows.Forms.ListBox ctr_tasks;
    }
}
