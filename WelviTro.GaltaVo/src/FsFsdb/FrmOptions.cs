/*
 * Options dialog whose properties read and write its controls directly, so each setting exists
 * only in its checkbox or combo box state. The constructor fills the position-format list with
 * every GeoUtil.PositionType value. Toggling the tracklog filter enables or disables the legacy
 * landing detection checkbox.
 */
using System;
using System.Windows.Forms;

using WelviTro.FsGeo;

namespace WelviTro.FsFsdb
{
    internal partial class FrmOptions : WelviTro.FsUiElements.FrmDlg
    {
          
      
      internal FrmOptions() : base()
      {

         InitializeComponent();

         // The list is cleared so it holds only enum values, and because the combo is Sorted they
         // appear ordered by their text, not by enum value.
         ctr_PositionFormat.Items.Clear();

         foreach (object o in Enum.GetValues(typeof(GeoUtil.PositionType)))
         {
            ctr_PositionFormat.Items.Add((GeoUtil.PositionType)o);
         }
      }
      
      internal GeoUtil.PositionType PosititionType
      {
         // Needs a selected item, because the cast unboxes SelectedItem into the enum; the setter
         // finds the matching boxed item by equality.
         get { return (GeoUtil.PositionType)ctr_PositionFormat.SelectedItem; }
         set {ctr_PositionFormat.SelectedItem = value;}
      }

      internal bool IgnoreMissingTracklogpointsInsideFirstTurnpoint
      {
         get { return ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Checked; }
         set { ctr_IgnoreMissingTracklogpointsInsideFirstTurnpoint.Checked = value; }
      }

      internal bool UseTracklogFilter
      {
         get { return ctr_TracklogFilter.Checked; }
         set { ctr_TracklogFilter.Checked = value; }
      }

      internal bool CreateTimeGraphFile
      {
         get { return ctr_CreateTimeGraphFile.Checked; }
         set { ctr_CreateTimeGraphFile.Checked = value; }
      }

      internal bool ShowTaskMap
      {
         get { return ctr_ShowTaskMap.Checked; }
         set { ctr_ShowTaskMap.Checked = value; }
      }

      internal bool OutputHtml
      {
         get { return ctr_OutputHtml.Checked; }
         set { ctr_OutputHtml.Checked = value; }
      }

      internal bool OutputPdf
      {
         get { return ctr_OutputPdf.Checked; }
         set { ctr_OutputPdf.Checked = value; }
      }

      internal bool OutputExplorer
      {
         get { return ctr_OutputExplorer.Checked; }
         set { ctr_OutputExplorer.Checked = value; }
      }

      internal bool OpenReportFiles
      {
         get { return ctr_OpenOutput.Checked; }
         set { ctr_OpenOutput.Checked = value; }
      }

      public bool UseLegacyLandingDetection
      {
         get { return ctr_use_legacy_landing_detection.Checked; }
         set { ctr_use_legacy_landing_detection.Checked = value; }
      }



      /// <summary>
      /// Only Enabled changes here: a disabled legacy checkbox keeps its Checked value, so
      /// UseLegacyLandingDetection still reports it.
      /// </summary>
      private void ctr_TracklogFilter_CheckedChanged(object sender, EventArgs e)
      {
         // The filter starts checked and this handler runs only on change, so the legacy checkbox
         // starts enabled until the filter is cleared.
         if (ctr_TracklogFilter.Checked && !ctr_use_legacy_landing_detection.Enabled)
         {
            ctr_use_legacy_landing_detection.Enabled = true;
         }
         else if (!ctr_TracklogFilter.Checked && ctr_use_legacy_landing_detection.Enabled)
         {
            ctr_use_legacy_landing_detection.Enabled = false;
         }
      }
   }
}
