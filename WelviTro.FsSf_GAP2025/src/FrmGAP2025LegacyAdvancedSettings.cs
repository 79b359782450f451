/*
 * The same base advanced-settings dialog, but its constructor accepts only the legacy 2025
 * parameter subclass.
 */
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2025;

public class FrmGAP2025LegacyAdvancedSettings : FsSfGAP2.FrmGAPAdvancedSettings
{
    public FrmGAP2025LegacyAdvancedSettings(GAP2025LegacyScoringFormulaParameter sfg, string version) : base(sfg, version, false)
    {
    }
}
