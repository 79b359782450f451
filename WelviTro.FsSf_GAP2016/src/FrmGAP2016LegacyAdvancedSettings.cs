/*
 * Advanced-settings dialog for legacy 2016 parameters. It hides the double leading weight and
 * proportional leading-weight options and keeps both unchecked after the official and paragliding
 * presets, while the hang gliding preset sets jump-the-gun to 3.
 */
using System;
using System.Windows.Forms;

namespace WelviTro.FsSf_GAP2016
{
	public class FrmGAP2016LegacyAdvancedSettings : WelviTro.FsSfGAP2.FrmGAPAdvancedSettings
	{
		public FrmGAP2016LegacyAdvancedSettings(GAP2016LegacyScoringFormulaParameter sfg, string version, bool is_pg_comp)
			: base(sfg, version, is_pg_comp, false)
		{
		}

		protected override void InitControls()
		{
			// The base must build the controls before they can be hidden.
			base.InitControls();
			this.ctr_double_leading_weight.Visible = false;
			this.ctr_use_proportional_lp_weight_if_nobody_in_goal.Visible = false;

		}

		protected override void ctr_gap_official_btn_Click(object sender, EventArgs e)
		{
			// Clearing after the base preset runs stops it leaving the hidden options checked.
			base.ctr_gap_official_btn_Click(sender, e);
			this.ctr_double_leading_weight.Checked = false;
			this.ctr_use_proportional_lp_weight_if_nobody_in_goal.Checked = false;
		}

		protected override void ctr_paragliding_settings_Click(object sender, EventArgs e)
		{
			base.ctr_paragliding_settings_Click(sender, e);
			this.ctr_double_leading_weight.Checked = false;
			this.ctr_use_proportional_lp_weight_if_nobody_in_goal.Checked = false;
		}

		protected override void ctr_hanggliding_settings_Click(object sender, EventArgs e)
		{
			base.ctr_hanggliding_settings_Click(sender, e);
			// This matches the legacy parameter default for non-paragliding competitions.
			ctr_Task_jump_the_gun_factor.Value = 3;
		}


	}
}
