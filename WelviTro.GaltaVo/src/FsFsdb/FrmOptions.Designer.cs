namespace WelviTro.FsFsdb
{
    partial class FrmOptions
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

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.ctr_PositionFormat_lbl = new System.Windows.Forms.Label();
         this.ctr_PositionFormat = new System.Windows.Forms.ComboBox();
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint = new System.Windows.Forms.CheckBox();
         this.ctr_TracklogFilter = new System.Windows.Forms.CheckBox();
         this.ctr_CreateTimeGraphFile = new System.Windows.Forms.CheckBox();
         this.ctr_ToolTip = new System.Windows.Forms.ToolTip(this.components);
         this.ctr_ShowTaskMap = new System.Windows.Forms.CheckBox();
         this.ctr_OutputHtml = new System.Windows.Forms.CheckBox();
         this.ctr_OutputPdf = new System.Windows.Forms.CheckBox();
         this.ctr_OutputExplorer = new System.Windows.Forms.CheckBox();
         this.label1 = new System.Windows.Forms.Label();
         this.ctr_use_legacy_landing_detection = new System.Windows.Forms.CheckBox();
         this.ctr_OpenOutput = new System.Windows.Forms.CheckBox();
         this.SuspendLayout();
         // 
         // ctr_ok
         // 
         this.ctr_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ctr_ok.Location = new System.Drawing.Point(343, 174);
         this.ctr_ok.Margin = new System.Windows.Forms.Padding(4);
         this.ctr_ok.TabIndex = 13;
         // 
         // ctr_cancel
         // 
         this.ctr_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
         this.ctr_cancel.Location = new System.Drawing.Point(399, 174);
         this.ctr_cancel.Margin = new System.Windows.Forms.Padding(4);
         this.ctr_cancel.TabIndex = 14;
         // 
         // ctr_PositionFormat_lbl
         // 
         this.ctr_PositionFormat_lbl.AutoSize = true;
         this.ctr_PositionFormat_lbl.Location = new System.Drawing.Point(5, 10);
         this.ctr_PositionFormat_lbl.Name = "ctr_PositionFormat_lbl";
         this.ctr_PositionFormat_lbl.Size = new System.Drawing.Size(173, 13);
         this.ctr_PositionFormat_lbl.TabIndex = 0;
         this.ctr_PositionFormat_lbl.Text = "Show geographical coordinates as:";
         // 
         // ctr_PositionFormat
         // 
         this.ctr_PositionFormat.FormattingEnabled = true;
         this.ctr_PositionFormat.Location = new System.Drawing.Point(184, 7);
         this.ctr_PositionFormat.Name = "ctr_PositionFormat";
         this.ctr_PositionFormat.Size = new System.Drawing.Size(79, 21);
         this.ctr_PositionFormat.Sorted = true;
         this.ctr_PositionFormat.TabIndex = 1;
         // 
         // ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint
         // 
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.AutoSize = true;
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Location = new System.Drawing.Point(8, 34);
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Name = "ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint";
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Size = new System.Drawing.Size(362, 17);
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.TabIndex = 3;
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Text = "&Ignore missing tracklog points inside first turnpoint (normally the take-off)";
         this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.UseVisualStyleBackColor = true;
         // 
         // ctr_TracklogFilter
         // 
         this.ctr_TracklogFilter.AutoSize = true;
         this.ctr_TracklogFilter.Checked = true;
         this.ctr_TracklogFilter.CheckState = System.Windows.Forms.CheckState.Checked;
         this.ctr_TracklogFilter.Location = new System.Drawing.Point(8, 58);
         this.ctr_TracklogFilter.Name = "ctr_TracklogFilter";
         this.ctr_TracklogFilter.Size = new System.Drawing.Size(425, 17);
         this.ctr_TracklogFilter.TabIndex = 12;
         this.ctr_TracklogFilter.Text = "&Filter tracklogs (remove points that are outside the task periode or do not \"look\" right)";
         this.ctr_TracklogFilter.UseVisualStyleBackColor = true;
         this.ctr_TracklogFilter.CheckedChanged += new System.EventHandler(this.ctr_TracklogFilter_CheckedChanged);
         // 
         // ctr_CreateTimeGraphFile
         // 
         this.ctr_CreateTimeGraphFile.AutoSize = true;
         this.ctr_CreateTimeGraphFile.Location = new System.Drawing.Point(8, 104);
         this.ctr_CreateTimeGraphFile.Name = "ctr_CreateTimeGraphFile";
         this.ctr_CreateTimeGraphFile.Size = new System.Drawing.Size(128, 17);
         this.ctr_CreateTimeGraphFile.TabIndex = 15;
         this.ctr_CreateTimeGraphFile.Text = "&Create TimeGraph file";
         this.ctr_ToolTip.SetToolTip(this.ctr_CreateTimeGraphFile, "If checked, a csv file with a time graph used to calculate leading points will be created for each tracklog.");
         this.ctr_CreateTimeGraphFile.UseVisualStyleBackColor = true;
         // 
         // ctr_ShowTaskMap
         // 
         this.ctr_ShowTaskMap.AutoSize = true;
         this.ctr_ShowTaskMap.Location = new System.Drawing.Point(8, 127);
         this.ctr_ShowTaskMap.Name = "ctr_ShowTaskMap";
         this.ctr_ShowTaskMap.Size = new System.Drawing.Size(99, 17);
         this.ctr_ShowTaskMap.TabIndex = 16;
         this.ctr_ShowTaskMap.Text = "&Show task map";
         this.ctr_ToolTip.SetToolTip(this.ctr_ShowTaskMap, "If checked, a csv file with a time graph used to calculate leading points will be created for each tracklog.");
         this.ctr_ShowTaskMap.UseVisualStyleBackColor = true;
         // 
         // ctr_OutputHtml
         // 
         this.ctr_OutputHtml.AutoSize = true;
         this.ctr_OutputHtml.Location = new System.Drawing.Point(53, 151);
         this.ctr_OutputHtml.Name = "ctr_OutputHtml";
         this.ctr_OutputHtml.Size = new System.Drawing.Size(56, 17);
         this.ctr_OutputHtml.TabIndex = 18;
         this.ctr_OutputHtml.Text = "&HTML";
         this.ctr_ToolTip.SetToolTip(this.ctr_OutputHtml, "If checked, results will be created as HTML files.");
         this.ctr_OutputHtml.UseVisualStyleBackColor = true;
         // 
         // ctr_OutputPdf
         // 
         this.ctr_OutputPdf.AutoSize = true;
         this.ctr_OutputPdf.Location = new System.Drawing.Point(115, 151);
         this.ctr_OutputPdf.Name = "ctr_OutputPdf";
         this.ctr_OutputPdf.Size = new System.Drawing.Size(47, 17);
         this.ctr_OutputPdf.TabIndex = 19;
         this.ctr_OutputPdf.Text = "&PDF";
         this.ctr_ToolTip.SetToolTip(this.ctr_OutputPdf, "If checked, results will be created as PDF.");
         this.ctr_OutputPdf.UseVisualStyleBackColor = true;
         // 
         // ctr_OutputExplorer
         // 
         this.ctr_OutputExplorer.AutoSize = true;
         this.ctr_OutputExplorer.Location = new System.Drawing.Point(283, 151);
         this.ctr_OutputExplorer.Name = "ctr_OutputExplorer";
         this.ctr_OutputExplorer.Size = new System.Drawing.Size(112, 17);
         this.ctr_OutputExplorer.TabIndex = 20;
         this.ctr_OutputExplorer.Text = "&Open File Explorer";
         this.ctr_ToolTip.SetToolTip(this.ctr_OutputExplorer, "If checked, the folder containing the files will be opened.");
         this.ctr_OutputExplorer.UseVisualStyleBackColor = true;
         // 
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new System.Drawing.Point(5, 152);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(42, 13);
         this.label1.TabIndex = 17;
         this.label1.Text = "Output:";
         // 
         // ctr_use_legacy_landing_detection
         // 
         this.ctr_use_legacy_landing_detection.AutoSize = true;
         this.ctr_use_legacy_landing_detection.Location = new System.Drawing.Point(27, 81);
         this.ctr_use_legacy_landing_detection.Name = "ctr_use_legacy_landing_detection";
         this.ctr_use_legacy_landing_detection.Size = new System.Drawing.Size(163, 17);
         this.ctr_use_legacy_landing_detection.TabIndex = 21;
         this.ctr_use_legacy_landing_detection.Text = "Use &legacy landing detection";
         this.ctr_use_legacy_landing_detection.UseVisualStyleBackColor = true;
         // 
         // ctr_OpenOutput
         // 
         this.ctr_OpenOutput.AutoSize = true;
         this.ctr_OpenOutput.Location = new System.Drawing.Point(168, 151);
         this.ctr_OpenOutput.Name = "ctr_OpenOutput";
         this.ctr_OpenOutput.Size = new System.Drawing.Size(109, 17);
         this.ctr_OpenOutput.TabIndex = 22;
         this.ctr_OpenOutput.Text = "Open &Result Files";
         this.ctr_ToolTip.SetToolTip(this.ctr_OpenOutput, "If checked, the result files will be opened in the web browser and/or your PDF reader application.");
         this.ctr_OpenOutput.UseVisualStyleBackColor = true;
         // 
         // FrmOptions
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(450, 205);
         this.Controls.Add(this.ctr_OpenOutput);
         this.Controls.Add(this.ctr_use_legacy_landing_detection);
         this.Controls.Add(this.ctr_OutputExplorer);
         this.Controls.Add(this.ctr_OutputPdf);
         this.Controls.Add(this.ctr_OutputHtml);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.ctr_ShowTaskMap);
         this.Controls.Add(this.ctr_CreateTimeGraphFile);
         this.Controls.Add(this.ctr_TracklogFilter);
         this.Controls.Add(this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint);
         this.Controls.Add(this.ctr_PositionFormat);
         this.Controls.Add(this.ctr_PositionFormat_lbl);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
         this.Margin = new System.Windows.Forms.Padding(5);
         this.Name = "FrmOptions";
         this.Text = "Options";
         this.Controls.SetChildIndex(this.ctr_PositionFormat_lbl, 0);
         this.Controls.SetChildIndex(this.ctr_PositionFormat, 0);
         this.Controls.SetChildIndex(this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint, 0);
         this.Controls.SetChildIndex(this.ctr_TracklogFilter, 0);
         this.Controls.SetChildIndex(this.ctr_ok, 0);
         this.Controls.SetChildIndex(this.ctr_cancel, 0);
         this.Controls.SetChildIndex(this.ctr_CreateTimeGraphFile, 0);
         this.Controls.SetChildIndex(this.ctr_ShowTaskMap, 0);
         this.Controls.SetChildIndex(this.label1, 0);
         this.Controls.SetChildIndex(this.ctr_OutputHtml, 0);
         this.Controls.SetChildIndex(this.ctr_OutputPdf, 0);
         this.Controls.SetChildIndex(this.ctr_OutputExplorer, 0);
         this.Controls.SetChildIndex(this.ctr_use_legacy_landing_detection, 0);
         this.Controls.SetChildIndex(this.ctr_OpenOutput, 0);
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      private System.Windows.Forms.Label ctr_PositionFormat_lbl;
      private System.Windows.Forms.ComboBox ctr_PositionFormat;
      private System.Windows.Forms.CheckBox ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint;
      private System.Windows.Forms.CheckBox ctr_TracklogFilter;
      private System.Windows.Forms.CheckBox ctr_CreateTimeGraphFile;
      private System.Windows.Forms.ToolTip ctr_ToolTip;
      private System.Windows.Forms.CheckBox ctr_ShowTaskMap;
      private System.Windows.Forms.Label label1;
      private System.Windows.Forms.CheckBox ctr_OutputHtml;
      private System.Windows.Forms.CheckBox ctr_OutputPdf;
      private System.Windows.Forms.CheckBox ctr_OutputExplorer;
      private System.Windows.Forms.CheckBox ctr_use_legacy_landing_detection;
      private System.Windows.Forms.CheckBox ctr_OpenOutput;
   }
}
