/*
 * Legacy GAP 2023 formula dialog. It passes the legacy parameters and the optional flags to the
 * base class (nominal launch on, 2011 quality devaluation off by default). Its advanced button
 * opens the legacy advanced dialog and, on OK, reloads the form.
 */
using System;
using System.Windows.Forms;



namespace WelviTro.FsSf_GAP2023
{
	public class FrmGAP2023LegacyScoringFormula : WelviTro.FsSfGAP2.FrmGAPScoringFormula
	{

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected override void InitializeComponent()
		{
			base.InitializeComponent();

			this.ResumeLayout(false);
		}

		public FrmGAP2023LegacyScoringFormula(GAP2023LegacyScoringFormulaParameter sfg, string version, bool is_pg_comp, bool use_nom_launch = true, bool use_2011_quality_devaluation_factors = false) : base(sfg, version, is_pg_comp, use_nom_launch, use_2011_quality_devaluation_factors)
		{
		}


		protected override void ctr_advanced_Click(object sender, System.EventArgs e)
		{
			SetFsScoreFormula();

			// The cast throws InvalidCastException unless _sfg is a
			// GAP2023LegacyScoringFormulaParameter.
			FrmGAP2023LegacyAdvancedSettings frm = new FrmGAP2023LegacyAdvancedSettings((GAP2023LegacyScoringFormulaParameter)_sfg, _version, _is_pg_comp);
			if (frm.ShowDialog() == DialogResult.OK)
			{
				InitParameter();
				InitUI(false);

			}


		}





	}
}
