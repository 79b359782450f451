/*
 * Wraps the base GAP advanced-settings dialog for a plain ScoreFormulaParameter.
 */
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2025;

internal class FrmGAP2025AdvancedSettings : FsSfGAP2.FrmGAPAdvancedSettings
{
    public FrmGAP2025AdvancedSettings(ScoreFormulaParameter sfg, string version) : base(sfg, version, false) { }
}
