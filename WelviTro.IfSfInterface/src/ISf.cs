using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using WelviTro.FsFsdb;
using WelviTro.QuaraVo;
using WelviTro.QuaraVo.Progress;

namespace WelviTro.IfSfInterface
{
	/// <summary>
	/// Calculates score of a task or competition
	/// </summary>
	public interface ISf
	{
        /// <summary>
        /// Checks one participant's tracklog in the given task; the result reports success.
        /// </summary>
        bool CheckTracklog( int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote );
        /// <summary>
        /// Evaluates one participant's tracklog without writing to the competition, so that
        /// several can run at once; CommitTracklogResult writes the result.
        /// </summary>
        TracklogEvaluationResult EvaluateTracklog( int taskId, string tracklogFolderPath, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote );
        /// <summary>
        /// Writes an evaluation into the competition; true when the task's results are now out of date.
        /// </summary>
        bool CommitTracklogResult( int taskId, Fsdb fsdb, TracklogEvaluationResult result );
		/// <summary>
		/// Works on a cloned task element, so the live definition is changed only if the caller
		/// copies the clone back.
		/// </summary>
		bool PreScoreTask(XmlElement xe_task_clone, ProgressWorker progressWorker);
		bool ScoreTask(Fsdb fsdb, XmlElement xe_task_clone, out string msg, ProgressWorker progressWorker = null );
        /// <summary>
        /// Edits a cloned formula element; the result tells whether the change should be kept.
        /// </summary>
        bool EditScoreFormula(XmlElement xe_sf_clone);
		void ChangeFaiSanctioning( XmlElement xe_sf_clone, int fai_sanctioning );
        IFlightFactory GetFlightFactory();
        ILeadingCalculator GetLeadingCalculator();
        int GetForcedScoreBackTime( bool is_pg_comp, ListBox.ObjectCollection start_gates );
        void CreateTaskResults(Fsdb fsdb, int task_id, List<int> filter, string resultId, string category_name, string filter_from_category);
        void CreateCompetitionResults( Fsdb fsdb, int[] task_ids, string taskList, List<int> filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor );
        void CreateTeamResults(WelviTro.FsFsdb.Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name);
        /// <summary>
        /// Both tp and fsdb are passed by ref, so the form may replace the caller's objects.
        /// </summary>
        bool ShowPenaltyForm(int taskId, ref TaskParticipant tp, ref Fsdb fsdb, Control parent);
        ScoreFormulaParameter GetScoreFormulaParameter();

    }
}
