/*
 * Scoring-formula form for the standard 2025 formula, built on the base GAP form with arguments
 * true and false.
 */
using System;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2025;

internal class FrmGAP2025ScoringFormula : FsSfGAP2.FrmGAPScoringFormula
{
    public FrmGAP2025ScoringFormula(ScoreFormulaParameter sfg, string version) : base(sfg, version, true, false) { }


    protected override void ctr_advanced_Click(object sender, EventArgs e)
    {
        // Runs before the dialog opens; a cancelled dialog leaves the form as it was.
        SetFsScoreFormula();

        //詳細ダイアログ
        FrmGAP2025AdvancedSettings form = new(this._sfg, this._version);
        if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            //レコードセットの更新
            this.InitParameter();
            this.InitUI(false);
        }
    }
}
