using System;
using System.Collections.Generic;
using System.Xml;
using WelviTro.FsFsdb;
using WelviTro.FsSfGAP2;
using WelviTro.IfSfInterface;


namespace WelviTro.FsSf_GAP2023
{

	public class ScoringFormulaAdapter : Gap, ISf
	{
		/// <summary>
		/// Passed to the formula dialogs as their version string.
		/// </summary>
		private static string C_Version = "2023"; // so .ToString could be used...


		/// <summary>
		/// A null element gives the base a null parameter; otherwise it is read with FAI
		/// sanctioning 0 and as a paragliding comp.
		/// </summary>
		public ScoringFormulaAdapter(bool useTracklogFilter,
			bool ignoreMissingTracklogpointsInsideFirstTurnpoint,
			bool writeTimeDistanceGraphToFile,
			XmlElement xe_SfScoringFormula) :
			base(useTracklogFilter, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile,
				xe_SfScoringFormula == null ? null : new ScoreFormulaParameter(xe_SfScoringFormula, 0, true))
		{

		}


		/// <summary>
		/// The sanctioning and the discipline come from the formula element.
		/// </summary>
		public bool EditScoreFormula(XmlElement xml)
		{
			int fai_sanctioning;
			int.TryParse(xml.GetAttribute("fai_sanctioning"), out fai_sanctioning);
			return EditScoreFormula(xml, fai_sanctioning, xml.GetAttribute("is_pg_comp") != "0");
		}

		public bool EditScoreFormula(XmlElement xml, int fai_sanctioning, bool is_pg_comp)
		{
			// Builds a fresh parameter from the XML on each call; the return value only tells
			// whether the dialog closed with OK.
			FrmGAP2023ScoringFormula frm = new FrmGAP2023ScoringFormula(new ScoreFormulaParameter(xml, fai_sanctioning, is_pg_comp), C_Version, is_pg_comp);
			if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return false;
			return true;
		}




		#region Interface Function Overrides

		// Inherited function explicitly implemented because of dependent new function EditScoreFormula()
		bool ISf.CheckTracklog(int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote)
		{
			return base.CheckTracklog(task_id, fsdb, td, ts, participantId, participantNote);
		}

		bool ISf.ScoreTask(Fsdb fsdb, System.Xml.XmlElement xe_task_clone, out string msg, WelviTro.QuaraVo.Progress.ProgressWorker progressWorker)
		{
			return	base.ScoreTask(fsdb, xe_task_clone, out msg, progressWorker);
		}

		void ISf.CreateTaskResults(Fsdb fsdb, int task_id, List<int> filter, string resultId, string title, string filter_from_category)
		{ 
			base.CreateTaskResults(fsdb,task_id,filter,resultId,title,filter_from_category);
		}

		void ISf.CreateCompetitionResults(Fsdb fsdb, int[] task_ids, string taskList, List<int> filter, string resultId, string title, string filter_from_category, int top, bool normalize_1000, decimal discard_factor)
		{
			base.CreateCompetitionResults(fsdb, task_ids, taskList, filter, resultId, title, filter_from_category, top, normalize_1000, discard_factor);
		}
		
		void ISf.CreateTeamResults(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name)
		{
			base.CreateTeamResults(fsdb, task_only, task_ids, taskList, teamDef, ommit_attribute_name);
		}

		/// <summary>
		/// Returns the current settings of the scoring formula parameters
		/// </summary>
		/// <returns>parameters</returns>
		ScoreFormulaParameter ISf.GetScoreFormulaParameter()
		{
			return base.GetScoreFormulaParameter();
		}
		#endregion
	}

	/// <summary>
	/// Uses the legacy parameter type, so its defaults apply; unlike ScoringFormulaAdapter it does
	/// not implement ISf.
	/// </summary>
	public class GAP2023Legacy : Gap
	{
		public GAP2023Legacy(bool useTracklogFilter, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, GAP2023LegacyScoringFormulaParameter sfg) :
			base(useTracklogFilter, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfg)
		{ 
		
		}

	}


	// ----------------------------------------------------------

	/// <summary>
	/// Container Class for Class parameters of Scoring Formula XmlElement
	/// : but only defaults different to the base scoring formula parameter class
	/// </summary>
	public class GAP2023LegacyScoringFormulaParameter : WelviTro.FsFsdb.ScoreFormulaParameter
	{


		//-------------------------------------

		#region Constructor


		
		public GAP2023LegacyScoringFormulaParameter(XmlElement xe_t, int fai_sanctioning = 0, bool is_pg_comp = true) : base(xe_t, fai_sanctioning, is_pg_comp)
		{
		}

		#endregion


		//-------------------------------------

		#region FS_Sf Init

		/// <summary>
		/// Init parameter variable defaults
		/// _is_pg_comp dependend defaults
		/// :but 1st mandatory parameters...
		/// </summary>
		protected override void InitDefaults()
		{
			// Base defaults must be set first; the assignments below replace only the fields they
			// name.
			base.InitDefaults();

			// this could be overwritten by creation of scoring formula xml
			_use_leading_time_ratio = false;
			// FsFsdb : Default Scoring Altitude changed form QFE to QNH for 2023
			_scoring_altitude = "QNH";

			// Each branch sets one flag; the other keeps its base default.
			if (_is_pg_comp)
			{
				// GAP reduced interace for PG @2017
				// but keep here firstly for "knowledge".
				_use_constant_leading_weight = true;
			}
			else
				_use_arrival_position_points = true;
		}



		#endregion
		// -====--------------------

	}

}
