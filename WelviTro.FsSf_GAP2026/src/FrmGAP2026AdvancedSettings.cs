/*
 * Advanced-settings dialog for the standard 2026 formula, reusing the shared GAP dialog with false
 * as its third argument.
 */
using System.Windows.Forms;
using WelviTro.FsSfGAP2;
using WelviTro.FsFsdb;

namespace WelviTro.FsSf_GAP2026
{
    class FrmGAP2026AdvancedSettings : FrmGAPAdvancedSettings
    {
        public FrmGAP2026AdvancedSettings(ScoreFormulaParameter sfg, string version) : base(sfg, version, false)
        { }
    
    }
}
