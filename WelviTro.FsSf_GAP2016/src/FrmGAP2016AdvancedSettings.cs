/*
 * Advanced-settings dialog for the 2016 formula that adds no behaviour of its own: the constructor
 * passes its arguments plus a fixed false to the base form, and each override only calls the base.
 */
using System;
using System.Windows.Forms;

namespace WelviTro.FsSf_GAP2016
{
	internal class FrmGAP2016AdvancedSettings : WelviTro.FsSfGAP2.FrmGAPAdvancedSettings
	{
		public FrmGAP2016AdvancedSettings(WelviTro.FsFsdb.ScoreFormulaParameter sfg, string version, bool is_pg_comp)
			: base( sfg,  version,  is_pg_comp, false)
		{
		}

		/// <summary>
		/// Any 2016-specific control setup belongs after the base call.
		/// </summary>
		protected override void InitControls()
		{
			base.InitControls();

		}

		protected override void ctr_paragliding_settings_Click(object sender, EventArgs e)
		{
			base.ctr_paragliding_settings_Click(sender, e);
		}

		protected override void ctr_hanggliding_settings_Click(object sender, EventArgs e)
		{
			base.ctr_hanggliding_settings_Click(sender, e);
		}

	}
}
