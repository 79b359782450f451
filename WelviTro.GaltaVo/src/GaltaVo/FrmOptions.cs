/*
 * Options dialog holding four analysis and display settings. Each property reads or writes its
 * control directly, so the controls are the only storage for these values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WelviTro.FsGeo;

namespace WelviTro.GaltaVo
{
  /// <summary>
  /// ctr_ok and ctr_cancel, placed in InitializeComponent, are inherited from FrmDlg.
  /// </summary>
  internal class FrmOptions : WelviTro.FsUiElements.FrmDlg
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label ctr_PositionFormat_lbl;
    private System.Windows.Forms.ComboBox ctr_PositionFormat;
    private System.Windows.Forms.CheckBox ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint;
    private System.Windows.Forms.Label ctr_TpRadiusErrorMargin_lbl2;
    private System.Windows.Forms.Label ctr_TpRadiusErrorMargin_lbl1;
    private System.Windows.Forms.NumericUpDown ctr_TpRadiusErrorMargin;
    private System.Windows.Forms.CheckBox ctr_TracklogFilter;

    #region Construction and Destruction
    internal FrmOptions() {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      //===========
      // Position Type
      ctr_PositionFormat.Items.Clear();
      // Each value of PositionType is added boxed. The combo has Sorted set, so the list shows
      // items ordered by their text, not in enum order.
      foreach (GeoUtil.PositionType type in Enum.GetValues(typeof(GeoUtil.PositionType))) {
        ctr_PositionFormat.Items.Add(type);
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      // The container is released only on explicit disposal, not during finalization. The base
      // form then disposes its own controls.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
    #endregion // Construction and Destruction

    #region Methodes

    internal GeoUtil.PositionType PosititionType {
      get    { return (GeoUtil.PositionType)ctr_PositionFormat.SelectedItem; }
      set    { ctr_PositionFormat.SelectedItem = value;                      }
    }

    internal bool IgnoreMissingTracklogpointsInsideFirstTurnpoint {
      get    { return ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Checked;       }
      set    { ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Checked = value;      }
    }

    internal bool UseTracklogFilter {
      get    { return ctr_TracklogFilter.Checked;       }
      set    { ctr_TracklogFilter.Checked = value;      }
    }

    /// <summary>
    /// The control runs from 0 to 1 in steps of 0.01, starts at 0.5 and shows percent, so the
    /// getter divides by 100, for example 0.5 becomes 0.005. The setter multiplies by 100, so only
    /// values from 0 to 0.01 are accepted. Anything outside that range makes NumericUpDown.Value
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    internal double TpRadiusErrorMargin {
      get { return (double)((double)ctr_TpRadiusErrorMargin.Value / (double)100.0); }
      set { ctr_TpRadiusErrorMargin.Value = (decimal)value * (decimal)100; }
    }

    #endregion // Methodes

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ctr_PositionFormat_lbl = new System.Windows.Forms.Label();
      this.ctr_PositionFormat = new System.Windows.Forms.ComboBox();
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint = new System.Windows.Forms.CheckBox();
      this.ctr_TpRadiusErrorMargin_lbl2 = new System.Windows.Forms.Label();
      this.ctr_TpRadiusErrorMargin_lbl1 = new System.Windows.Forms.Label();
      this.ctr_TpRadiusErrorMargin = new System.Windows.Forms.NumericUpDown();
      this.ctr_TracklogFilter = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.ctr_TpRadiusErrorMargin)).BeginInit();
      this.SuspendLayout();
      // 
      // ctr_ok
      // 
      this.ctr_ok.Location = new System.Drawing.Point(330, 115);
      this.ctr_ok.TabIndex = 13;
      // 
      // ctr_cancel
      // 
      this.ctr_cancel.Location = new System.Drawing.Point(379, 115);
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
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Location = new System.Drawing.Point(12, 34);
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Name = "ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint";
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Size = new System.Drawing.Size(359, 17);
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.TabIndex = 3;
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Text = "&Ignore missing tracklogpoints inside first turnpoint (normally the take off)";
      this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.UseVisualStyleBackColor = true;
      // 
      // ctr_TpRadiusErrorMargin_lbl2
      // 
      this.ctr_TpRadiusErrorMargin_lbl2.AutoSize = true;
      this.ctr_TpRadiusErrorMargin_lbl2.Location = new System.Drawing.Point(197, 64);
      this.ctr_TpRadiusErrorMargin_lbl2.Name = "ctr_TpRadiusErrorMargin_lbl2";
      this.ctr_TpRadiusErrorMargin_lbl2.Size = new System.Drawing.Size(15, 13);
      this.ctr_TpRadiusErrorMargin_lbl2.TabIndex = 11;
      this.ctr_TpRadiusErrorMargin_lbl2.Text = "%";
      // 
      // ctr_TpRadiusErrorMargin_lbl1
      // 
      this.ctr_TpRadiusErrorMargin_lbl1.AutoSize = true;
      this.ctr_TpRadiusErrorMargin_lbl1.Location = new System.Drawing.Point(9, 63);
      this.ctr_TpRadiusErrorMargin_lbl1.Name = "ctr_TpRadiusErrorMargin_lbl1";
      this.ctr_TpRadiusErrorMargin_lbl1.Size = new System.Drawing.Size(144, 13);
      this.ctr_TpRadiusErrorMargin_lbl1.TabIndex = 10;
      this.ctr_TpRadiusErrorMargin_lbl1.Text = "Turnpoint radius error margin:";
      // 
      // ctr_TpRadiusErrorMargin
      // 
      this.ctr_TpRadiusErrorMargin.DecimalPlaces = 2;
      this.ctr_TpRadiusErrorMargin.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.ctr_TpRadiusErrorMargin.Location = new System.Drawing.Point(153, 60);
      this.ctr_TpRadiusErrorMargin.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.ctr_TpRadiusErrorMargin.Name = "ctr_TpRadiusErrorMargin";
      this.ctr_TpRadiusErrorMargin.Size = new System.Drawing.Size(44, 20);
      this.ctr_TpRadiusErrorMargin.TabIndex = 9;
      this.ctr_TpRadiusErrorMargin.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
      this.ctr_TpRadiusErrorMargin.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
      // 
      // ctr_TracklogFilter
      // 
      this.ctr_TracklogFilter.AutoSize = true;
      this.ctr_TracklogFilter.Checked = true;
      this.ctr_TracklogFilter.CheckState = System.Windows.Forms.CheckState.Checked;
      this.ctr_TracklogFilter.Location = new System.Drawing.Point(8, 90);
      this.ctr_TracklogFilter.Name = "ctr_TracklogFilter";
      this.ctr_TracklogFilter.Size = new System.Drawing.Size(424, 17);
      this.ctr_TracklogFilter.TabIndex = 12;
      this.ctr_TracklogFilter.Text = "Use tracklog filter (remove points that is outside task periode or does not \"look" +
    "\" right)";
      this.ctr_TracklogFilter.UseVisualStyleBackColor = true;
      // 
      // FrmOptions
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(430, 142);
      this.Controls.Add(this.ctr_TracklogFilter);
      this.Controls.Add(this.ctr_TpRadiusErrorMargin_lbl2);
      this.Controls.Add(this.ctr_TpRadiusErrorMargin_lbl1);
      this.Controls.Add(this.ctr_TpRadiusErrorMargin);
      this.Controls.Add(this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint);
      this.Controls.Add(this.ctr_PositionFormat);
      this.Controls.Add(this.ctr_PositionFormat_lbl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Name = "FrmOptions";
      this.Text = "Options";
      this.Controls.SetChildIndex(this.ctr_PositionFormat_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_PositionFormat, 0);
      this.Controls.SetChildIndex(this.ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint, 0);
      this.Controls.SetChildIndex(this.ctr_TpRadiusErrorMargin, 0);
      this.Controls.SetChildIndex(this.ctr_TpRadiusErrorMargin_lbl1, 0);
      this.Controls.SetChildIndex(this.ctr_TpRadiusErrorMargin_lbl2, 0);
      this.Controls.SetChildIndex(this.ctr_TracklogFilter, 0);
      this.Controls.SetChildIndex(this.ctr_ok, 0);
      this.Controls.SetChildIndex(this.ctr_cancel, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ctr_TpRadiusErrorMargin)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
