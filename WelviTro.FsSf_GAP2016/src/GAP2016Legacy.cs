/*
 * Scoring engine for the legacy 2016 formula, which narrows only the constructor's parameter type.
 */
using WelviTro.FsFsdb;
using System.Windows.Forms;
using WelviTro.FsSfGAP2;
using WelviTro.FsTaskFlight;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace WelviTro.FsSf_GAP2016
{
	public class GAP2016Legacy : WelviTro.FsSfGAP2.Gap
	{
		public GAP2016Legacy(GAP2016LegacyScoringFormulaParameter sfg)
			: base(sfg)
		{
		}
	}
}
