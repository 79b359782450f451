/*
 * Adds GAP 2023 variants of the scoring-formula and advanced-settings dialogs. The formula
 * dialog's advanced button calls SetFsScoreFormula, then opens the 2023 advanced dialog on the
 * same _sfg, _version and _is_pg_comp. The legacy advanced dialog also turns on arrival position
 * points whenever hang-gliding settings are applied.
 */
using System;
using System.Windows.Forms;

namespace WelviTro.FsSf_GAP2023
{
	class FrmGAP2023ScoringFormula : WelviTro.FsSfGAP2.FrmGAPScoringFormula
	{


		public FrmGAP2023ScoringFormula(FsFsdb.ScoreFormulaParameter sfg, string version, bool is_pg_comp) : base(sfg, version, is_pg_comp)	
		{
		}


		protected override void ctr_advanced_Click(object sender, System.EventArgs e)
		{
			SetFsScoreFormula();

			FrmGAP2023AdvancedSettings frm = new FrmGAP2023AdvancedSettings(_sfg, _version, _is_pg_comp);

			// Only OK refreshes the form from the parameters; on cancel nothing is reloaded.
			if (frm.ShowDialog() == DialogResult.OK)
			{
				InitParameter();
				InitUI(false);

			}


		}




	}



	//------------------------------------------------------------


	class FrmGAP2023AdvancedSettings : WelviTro.FsSfGAP2.FrmGAPAdvancedSettings
	{


		public FrmGAP2023AdvancedSettings(FsFsdb.ScoreFormulaParameter sfg, string version, bool is_pg_comp) : base(sfg, version, is_pg_comp)
		{ 
		
		}
	}


	//------------------------------------------------------------


	public class FrmGAP2023LegacyAdvancedSettings : WelviTro.FsSfGAP2.FrmGAPAdvancedSettings
	{
		public FrmGAP2023LegacyAdvancedSettings(GAP2023LegacyScoringFormulaParameter sfg, string version, bool is_pg_comp) : base(sfg, version, is_pg_comp)
		{
		}


		override protected void ctr_hanggliding_settings_Click(object sender, System.EventArgs e)
		{
			base.ctr_hanggliding_settings_Click(sender, e);
			// Runs after the base handler so that this check is not overwritten by the base
			// hang-gliding settings.
			ctr_Task_use_arrival_position_points.Checked = true;

			// Updates the derived displays so they include the newly checked option.
			recalc_displays();
			
		}

	}



}
