/*
 * Exposes the 2016 formula through ISf. The static constructor sets the version to "2016", and
 * scoring, flight factory and leading calculator calls go straight to the base. Editing opens the
 * shared formula dialog on a parameter object built from the XML element.
 */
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
		/// With no element the base receives null. Otherwise the element is read as a paragliding
		/// competition.
		/// </summary>
		public GapScoringFormula(XmlElement xe_SfScoringFormula = null) : base((xe_SfScoringFormula != null)? new FsFsdb.ScoreFormulaParameter(xe_SfScoringFormula, true): null)
		{
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK.
		/// </summary>
		/// <summary>
		/// The discipline comes from the formula element.
		/// </summary>
		public bool EditScoreFormula(XmlElement xml)
		{
			// Any value other than "0" counts as paragliding, and so does a missing attribute.
			return EditScoreFormula(xml, xml.GetAttribute("is_pg_comp") != "0");
		}

		public bool EditScoreFormula(XmlElement xml, bool is_pg_comp)
		{
			ScoreFormulaParameter sf = new ScoreFormulaParameter(xml, is_pg_comp);

			// This uses the generic dialog, not the 2016 subclass, with the same true and false
			// flags that FrmGAP2016ScoringFormula passes.
			var f = new FrmGAPScoringFormula(sf, C_Version, is_pg_comp, true, false);
			if (f.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			return true;
		}
		bool ISf.ScoreTask(Fsdb fsdb, XmlElement xe_Task, out string errMsg, WelviTro.QuaraVo.Progress.ProgressWorker progressWorker)
		{
			return base.ScoreTask(fsdb, xe_Task, out errMsg, progressWorker);
		}

		IFlightFactory ISf.GetFlightFactory()
		{
			return base.GetFlightFactory();
		}
		ILeadingCalculator ISf.GetLeadingCalculator()
		{
			return base.GetLeadingCalculator();
		}
	}
}
