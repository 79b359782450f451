using System;
using System.Windows.Forms;

namespace WelviTro.FsFsdb
	{

	///<summary>
	///<para>
	///Modal dialog to allow the user to select a task (or a set of tasks) from a task list. 
	///Shows only tasks that are not marked dirty in the competition data.
	///</para>
	///</summary>
	class FrmTaskList : WelviTro.FsUiElements.FrmDlg
		{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label ctr_tasks_lbl;
		private System.Windows.Forms.ListBox ctr_tasks;

		public FrmTaskList(Fsdb fsdb, bool single_task, int? selected_task_id)
			{		
			InitializeComponent();

			//load tasks from fsdb into listbox ctr_tasks
			System.Xml.XmlNodeList nodes =  fsdb.Xdoc.SelectNodes("//FsTasks/FsTask");
			// With no task nodes, or only dirty ones, the list can end up empty, so the fallback
			// SelectedIndex = 0 below only runs when the list has items.
			if(nodes.Count > 0)
				{	
				//load items into list
				foreach (System.Xml.XmlElement node in nodes)
					{
					UcTasks.TaskItem task = new UcTasks.TaskItem(WelviTro.FsFsdb.FsTask.Use(node));
					if(task.Fs_task.IsDirty == false)	//only load tasks that are not marked dirty
						{	
						// Items are added while the list is unsorted and Sorted is set only after
						// the loop, so the index Add returns still matches the item at this point
						// and the later sort keeps the selection.
						int task_ix = ctr_tasks.Items.Add(task);
						// A null selected_task_id never equals a task id, so no item is
						// preselected and the fallback below picks the first one.
						if(selected_task_id == task.TaskId)
							ctr_tasks.SelectedIndex = task_ix; //select the task if it is the task selected by the user prior to opening this dialog
						}
					}
				//sort listbox
				ctr_tasks.Sorted = true;

				//set selection mode to single selection or multiple selection
				if(single_task)
					{	
					ctr_tasks.SelectionMode = SelectionMode.One;
					Text = "Select task";
					}
				else
					{	
					// Switching to multi-select happens before the select-all loop below; the
					// designer already sets MultiExtended, so the single-task branch is the one
					// that changes the mode.
					ctr_tasks.SelectionMode = SelectionMode.MultiExtended;
					Text = "Select tasks";
					
					//select all tasks
					ctr_tasks.SelectedIndices.Clear();
					// Every loaded task starts selected in multi-select mode, so the previous
					// selection only matters in single mode.
					for (int ix=0;ix < ctr_tasks.Items.Count;ix++)
						ctr_tasks.SelectedIndices.Add(ix);
					}
				//if nothing was selected then select the first item
				//not a problem in multiple selection as everything is selected
				if(ctr_tasks.SelectedIndex == -1 && ctr_tasks.Items.Count > 0)
					ctr_tasks.SelectedIndex = 0;
				ctr_tasks.Focus();
				}
			else
				{	
				//no tasks: focus cancel and disable ok and the list
				ctr_cancel.Focus();
				ctr_ok.Enabled = false;
				ctr_tasks.Enabled = false;
				}
			}

		///<summary>
		///<para>Returns the selected task ids from the user in an array.
		///Array will have zero tasks if nothing was selected.
		///If this dialogs is opened to select one task only then the array will contain only one task.
		///If this dialogs is opened to select multiple tasks, then their task ids are returned.</para>
		///</summary>
		public int[]  SelectedTasks
			{
			get
				{
				// The array is sized from the selection count, so nothing selected gives an empty
				// array rather than null.
				int[] tasks = new int[ctr_tasks.SelectedItems.Count];
				int tasks_ix=0;
				foreach(UcTasks.TaskItem task in ctr_tasks.SelectedItems)
					tasks[tasks_ix++] = task.TaskId;
				
				return tasks;
				}
			}


		#region ----- events -----

		///<summary>
 		///<para>Executed when the form is about to close to catch cases in which
		///the form was closed with DialogResult = OK but
		///nothing was selected in the listbox.</para>
		///</summary>
		///<param name="sender"></param>
		///<param name="e"></param>
		private void FrmTaskList_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
			{
			//catch cases in which ok button has been pressed but nothing is selected in the list box
			if(DialogResult == DialogResult.OK && ctr_tasks.SelectedItems.Count == 0)
				{	
				// Cancelling the close keeps the dialog open, so the user can pick a task or press
				// Cancel.
				e.Cancel = true;	//do not close form
				MessageBox.Show("You must select task(s)\r\n", Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Error);	
				}
			}

		///<summary>
		///<para>Executed in response to the doubleclick event</para>
		///</summary>
		///<param name="sender"></param>
		///<param name="e"></param>
		private void ctr_tasks_DoubleClick(object sender, System.EventArgs e)
			{
			//close with OK if an item is selected
			if(ctr_tasks.SelectedItem != null)
				{
				DialogResult = DialogResult.OK;
				Close();
				}
			}

		#endregion

		#region ----- Windows Forms Designer generated code -----

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
			{
			if( disposing )
				{
				if (components != null)
					{
					components.Dispose();
					}
				}
			base.Dispose( disposing );
			}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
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
			this.ctr_tasks.DoubleClick += new System.EventHandler(this.ctr_tasks_DoubleClick);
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
		#endregion
		}
	}
