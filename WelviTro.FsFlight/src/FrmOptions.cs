/*
 * A modal options dialog whose public properties read and write the state of its controls
 * directly, so a caller can load preferences into it and read the choices back. The constructor
 * fills the coordinate-format combo with every GeoUtil.PositionType value. Unchecking the tracklog
 * filter disables the legacy landing detection checkbox. Ok and Cancel close the dialog with OK or
 * Cancel through AcceptButton and CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsGeo;

namespace WelviTro.FsFlight
{
    public class FrmOptions : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button ctr_Ok;
        private System.Windows.Forms.Button ctr_Cancel;
        private System.Windows.Forms.Label ctr_PositionFormat_lbl;
        private System.Windows.Forms.ComboBox ctr_PositionFormat;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton ctr_TracklogPointInfoSynced;
        private System.Windows.Forms.RadioButton ctr_TracklogPointInfoNearest;
        private System.Windows.Forms.CheckBox ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint;
        private System.Windows.Forms.CheckBox ctr_TracklogFilter;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox ctr_use_legacy_landing_detection;

        public FrmOptions()
        {
            InitializeComponent();
            ctr_PositionFormat.Items.Clear();
            // The list comes from the enum, so a new PositionType member appears without further
            // changes. Because the combo is Sorted, items show in text order, not enum value
            // order.
            foreach (GeoUtil.PositionType pt in Enum.GetValues(typeof(GeoUtil.PositionType)))
            {
                ctr_PositionFormat.Items.Add(pt);
            }
        }

        public GeoUtil.PositionType PosititionType
        {
            set { ctr_PositionFormat.SelectedItem = value; }
            // An item must be selected before this is read, because unboxing a null SelectedItem
            // to the enum throws.
            get { return (GeoUtil.PositionType)ctr_PositionFormat.SelectedItem; }
        }
        /// <summary>
        /// Only the synced button is stored. Both buttons share groupBox1, so false means the
        /// nearest-point button is chosen. Setting false clears the synced button without checking
        /// the nearest one.
        /// </summary>
        public Boolean TracklogPointInfoInSync
        {
            set { ctr_TracklogPointInfoSynced.Checked = value; }
            get { return ctr_TracklogPointInfoSynced.Checked; }
        }
        public Boolean IgnoreMissingTracklogpointsInsideFirstTurnpoint
        {
            set { ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Checked = value; }
            get { return ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Checked; }
        }

        public Boolean UseTracklogFilter
        {
            set { ctr_TracklogFilter.Checked = value; }
            get { return ctr_TracklogFilter.Checked; }
        }

        public Boolean UseLegacyLandingDetection
        {
            set { ctr_use_legacy_landing_detection.Checked = value; }
            get { return ctr_use_legacy_landing_detection.Checked; }
        }

        /// <summary>
        /// The legacy landing option is enabled only while the filter is checked. This handler runs
        /// only on a change, so the designer's initial state (filter checked, legacy box enabled)
        /// stays until UseTracklogFilter changes it.
        /// </summary>
        private void ctr_TracklogFilter_CheckedChanged(object sender, EventArgs e)
        {
            if (ctr_TracklogFilter.Checked && !ctr_use_legacy_landing_detection.Enabled)
            {
                ctr_use_legacy_landing_detection.Enabled = true;
            }
            else if (!ctr_TracklogFilter.Checked && ctr_use_legacy_landing_detection.Enabled)
            {
                ctr_use_legacy_landing_detection.Enabled = false;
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
            this.ctr_PositionFormat_lbl = new System.Windows.Forms.Label();
            this.ctr_PositionFormat = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ctr_TracklogPointInfoSynced = new System.Windows.Forms.RadioButton();
            this.ctr_TracklogPointInfoNearest = new System.Windows.Forms.RadioButton();
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint = new System.Windows.Forms.CheckBox();
            this.ctr_TracklogFilter = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctr_use_legacy_landing_detection = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            this.ctr_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ctr_Ok.Location = new System.Drawing.Point(377, 236);
            this.ctr_Ok.Name = "ctr_Ok";
            this.ctr_Ok.Size = new System.Drawing.Size(48, 23);
            this.ctr_Ok.TabIndex = 4;
            this.ctr_Ok.Text = "&Ok";
            this.ctr_Ok.UseVisualStyleBackColor = true;
            this.ctr_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_Cancel.Location = new System.Drawing.Point(426, 236);
            this.ctr_Cancel.Name = "ctr_Cancel";
            this.ctr_Cancel.Size = new System.Drawing.Size(48, 23);
            this.ctr_Cancel.TabIndex = 5;
            this.ctr_Cancel.Text = "&Cancel";
            this.ctr_Cancel.UseVisualStyleBackColor = true;
            this.ctr_PositionFormat_lbl.AutoSize = true;
            this.ctr_PositionFormat_lbl.Location = new System.Drawing.Point(5, 10);
            this.ctr_PositionFormat_lbl.Name = "ctr_PositionFormat_lbl";
            this.ctr_PositionFormat_lbl.Size = new System.Drawing.Size(173, 13);
            this.ctr_PositionFormat_lbl.TabIndex = 0;
            this.ctr_PositionFormat_lbl.Text = "Show geographical coordinates as:";
            this.ctr_PositionFormat.FormattingEnabled = true;
            this.ctr_PositionFormat.Location = new System.Drawing.Point(184, 7);
            this.ctr_PositionFormat.Name = "ctr_PositionFormat";
            this.ctr_PositionFormat.Size = new System.Drawing.Size(79, 21);
            this.ctr_PositionFormat.Sorted = true;
            this.ctr_PositionFormat.TabIndex = 1;
            this.groupBox1.Controls.Add(this.ctr_TracklogPointInfoSynced);
            this.groupBox1.Controls.Add(this.ctr_TracklogPointInfoNearest);
            this.groupBox1.Location = new System.Drawing.Point(8, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(467, 80);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tracklog point info when moving cursor near tracklogs";
            this.ctr_TracklogPointInfoSynced.AutoSize = true;
            this.ctr_TracklogPointInfoSynced.Location = new System.Drawing.Point(14, 50);
            this.ctr_TracklogPointInfoSynced.Name = "ctr_TracklogPointInfoSynced";
            this.ctr_TracklogPointInfoSynced.Size = new System.Drawing.Size(444, 17);
            this.ctr_TracklogPointInfoSynced.TabIndex = 1;
            this.ctr_TracklogPointInfoSynced.TabStop = true;
            this.ctr_TracklogPointInfoSynced.Text = "&Show info for second tracklog for the point at the time of current point for the first tracklog";
            this.ctr_TracklogPointInfoSynced.UseVisualStyleBackColor = true;
            this.ctr_TracklogPointInfoNearest.AutoSize = true;
            this.ctr_TracklogPointInfoNearest.Location = new System.Drawing.Point(14, 27);
            this.ctr_TracklogPointInfoNearest.Name = "ctr_TracklogPointInfoNearest";
            this.ctr_TracklogPointInfoNearest.Size = new System.Drawing.Size(309, 17);
            this.ctr_TracklogPointInfoNearest.TabIndex = 0;
            this.ctr_TracklogPointInfoNearest.TabStop = true;
            this.ctr_TracklogPointInfoNearest.Text = "Show info for tracklog point &nearest cursor for both tracklogs";
            this.ctr_TracklogPointInfoNearest.UseVisualStyleBackColor = true;
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.AutoSize = true;
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Location = new System.Drawing.Point(13, 16);
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Name = "ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint";
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Size = new System.Drawing.Size(362, 17);
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.TabIndex = 3;
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Text = "&Ignore missing tracklog points inside first turnpoint (normally the take-off)";
            this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.UseVisualStyleBackColor = true;
            this.ctr_TracklogFilter.AutoSize = true;
            this.ctr_TracklogFilter.Checked = true;
            this.ctr_TracklogFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ctr_TracklogFilter.Location = new System.Drawing.Point(13, 46);
            this.ctr_TracklogFilter.Name = "ctr_TracklogFilter";
            this.ctr_TracklogFilter.Size = new System.Drawing.Size(425, 17);
            this.ctr_TracklogFilter.TabIndex = 9;
            this.ctr_TracklogFilter.Text = "&Filter tracklogs (remove points that are outside the task periode or do not \"look\" right)";
            this.ctr_TracklogFilter.UseVisualStyleBackColor = true;
            this.ctr_TracklogFilter.CheckedChanged += new System.EventHandler(this.ctr_TracklogFilter_CheckedChanged);
            this.groupBox2.Controls.Add(this.ctr_use_legacy_landing_detection);
            this.groupBox2.Controls.Add(this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint);
            this.groupBox2.Controls.Add(this.ctr_TracklogFilter);
            this.groupBox2.Location = new System.Drawing.Point(12, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(463, 102);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Task Verification";
            this.ctr_use_legacy_landing_detection.AutoSize = true;
            this.ctr_use_legacy_landing_detection.Location = new System.Drawing.Point(32, 69);
            this.ctr_use_legacy_landing_detection.Name = "ctr_use_legacy_landing_detection";
            this.ctr_use_legacy_landing_detection.Size = new System.Drawing.Size(163, 17);
            this.ctr_use_legacy_landing_detection.TabIndex = 10;
            this.ctr_use_legacy_landing_detection.Text = "Use &legacy landing detection";
            this.ctr_use_legacy_landing_detection.UseVisualStyleBackColor = true;
            this.AcceptButton = this.ctr_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_Cancel;
            this.ClientSize = new System.Drawing.Size(486, 275);
            this.Controls.Add(this.ctr_Cancel);
            this.Controls.Add(this.ctr_Ok);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ctr_PositionFormat);
            this.Controls.Add(this.ctr_PositionFormat_lbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOptions";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
