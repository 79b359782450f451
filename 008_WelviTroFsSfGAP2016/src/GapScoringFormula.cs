using WelviTro.FsFsdb;
using System.Windows.Forms;
using WelviTro.FsSfGAP2;
using WelviTro.FsTaskFlight;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using WelviTro.IfSfInterface;

namespace WelviTro.FsSf_GAP2016
{
	public class GapScoringFormula : WelviTro.FsSfGAP2.Gap, ISf
	{
		static GapScoringFormula()
		{
			C_Version = "2016";
		}

		/// <summary>
		/// Without an XML element, the base receives null instead of a parameter object.
		/// </summary>
		public GapScoringFormula(XmlElement xe_SfScoringFormula = null) : base((xe_SfScoringFormula != null)? new FsFsdb.ScoreFormulaParameter(xe_SfScoringFormula, true): null)
		{
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK.
		/// </summary>
		public bool EditScoreFormula(XmlElement xml, bool is_pg_comp)
		{
			ScoreFormulaParameter sf = new ScoreFormulaParameter(xml, is_pg_comp);

			var f = new FrmGAPScoringFormula(sf, C_Version, is_pg_comp, true, false);
			if (f.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// These explicit ISf members forward to the Gap base implementation.
		/// </summary>
		bool ISf.ScoreTask(XmlElement xe_Task, ref string errMsg)
		{
			return base.ScoreTask(xe_Task, ref errMsg);
		}

		FlightFactory ISf.GetFlightFactory()
		{
			return base.GetFlightFactory();
		}
		LcCalculator ISf.GetLcCalculator()
		{
			return base.GetLcCalculator();
		}
	}
}
