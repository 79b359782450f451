/*
 * Scoring-formula form for the legacy 2025 parameter set, layered on the base GAP form. The
 * constructor turns the nominal launch and goal inputs back on. SetFsScoreFormula adds a derived
 * minimum time before storing the parameters.
 */
using System;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2025;

public class FrmGAP2025LegacyScoringFormula : FsSfGAP2.FrmGAPScoringFormula
{
    protected override void InitializeComponent()
    {
        base.InitializeComponent();

        //下記必須メソッドを修正可能にしました。
        this.ResumeLayout(false);
    }


    public FrmGAP2025LegacyScoringFormula(GAP2025LegacyScoringFormulaParameter sfg, string version, bool use_nom_launch = true, bool use_2011_quality_devaluation_factors = false)
        : base(sfg, version, use_nom_launch, use_2011_quality_devaluation_factors)
    {
        this.ctr_Task_nom_launch.Enabled = true;
        this.ctr_Task_nom_goal.Enabled = true;
    }


    protected override void SetFsScoreFormula()
    {
        base.SetFsScoreFormula();

        // 最小時間
        Decimal start_to_goal_min_time = this._sfg.Nom_time * 60;
        // Half of Nom_time * 60, capped at 60 and rounded half away from zero: Nom_time 0.25 gives
        // 7.5, which rounds to 8; Nom_time 1.5 gives 45; any Nom_time of 2 or more gives 60.
        this._sfg.Min_time_for_valid_stopped_task = Convert.ToInt16(Math.Round(Math.Min(60, start_to_goal_min_time / 2), 0, MidpointRounding.AwayFromZero));

        this._sfg.Store();
    }


    protected override void ctr_advanced_Click(object sender, EventArgs e)
    {
        // Runs before the dialog is built, so the dialog works on the stored values.
        SetFsScoreFormula();

        //詳細ダイアログ
        FrmGAP2025LegacyAdvancedSettings form = new FrmGAP2025LegacyAdvancedSettings((GAP2025LegacyScoringFormulaParameter)this._sfg, this._version);
        if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            //レコードセットの更新
            this.InitParameter();
            this.InitUI(false);
        }
    }
}
