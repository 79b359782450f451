/*
 * Advanced-settings dialog for the legacy 2026 variant. It accepts only the legacy parameter type
 * and hands it to the shared GAP dialog with false.
 */
using System.Windows.Forms;
using WelviTro.FsSfGAP2;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2026
{
    public class FrmGAP2026LegacyAdvancedSettings : FrmGAPAdvancedSettings
    {
        public FrmGAP2026LegacyAdvancedSettings(GAP2026LegacyScoringFormulaParameter sfg, string version) : base(sfg, version, false)
        { }
    }
}
