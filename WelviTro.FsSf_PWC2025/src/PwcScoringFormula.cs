/*
 * Connects the inherited SfPWCA scoring engine to the ISf interface for the 2025 version. The
 * public constructor builds a PWCA_ScoringFormulaParameter from the XML element and passes null
 * when there is none. The protected constructor lets subclasses such as PWC2025Legacy supply their
 * own parameter type. The ISf members are explicit implementations that forward their arguments
 * unchanged to the inherited methods. EditScoreFormula opens a modal editor over a separate
 * element.
 */
using System.Collections.Generic;
using System.Xml;
using WelviTro.FsFsdb;
using WelviTro.FsSfPWCA;
using WelviTro.QuaraVo.Progress;

namespace WelviTro.FsSf_PWC2025
{
    /// <summary>
    /// Fixes the base form's third constructor argument to true and adds nothing else.
    /// </summary>
    internal class FrmPWCA2025ScoringFormula : FrmPWCAScoringFormula
    {
        public FrmPWCA2025ScoringFormula(PWCA_ScoringFormulaParameter sfg, string version) : base(sfg, version, true)
        {
        }
    }

    public class PwcScoringFormula : SfPWCA, IfSfInterface.ISf
    {
        /// <summary>
        /// The new keyword hides the inherited static, so PwcScoringFormula.C_Version reads "2025".
        /// That value is also the version handed to the editor form.
        /// </summary>
        public new static string C_Version = "2025";

        public PwcScoringFormula(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, XmlElement xe_SfScoringFormula) : this(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, xe_SfScoringFormula != null ? new PWCA_ScoringFormulaParameter(xe_SfScoringFormula) : null)
        {
        }

        protected PwcScoringFormula(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, PWCA_ScoringFormulaParameter sfp) : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfp)
        {
        }

        /// <summary>
        /// The dialog works on a parameter object built from the passed element, not on this
        /// instance's parameters. Any dialog result other than OK gives false.
        /// </summary>
        public bool EditScoreFormula(XmlElement xe_sf_clone)
        {
            FrmPWCA2025ScoringFormula frmPWCAScoringFormula = new FrmPWCA2025ScoringFormula(new PWCA_ScoringFormulaParameter(xe_sf_clone), C_Version);
            if (frmPWCAScoringFormula.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Because the ISf members are implemented explicitly, they are reachable only through an
        /// ISf reference. Each one calls the inherited method of the same name.
        /// </summary>
        bool IfSfInterface.ISf.CheckTracklog(int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote)
        {
            return CheckTracklog(task_id, fsdb, td, ts, participantId, participantNote);
        }

        /// <summary>
        /// The message comes from the inherited ScoreTask, and the progress worker defaults to null
        /// when the caller omits it.
        /// </summary>
        bool IfSfInterface.ISf.ScoreTask(Fsdb fsdb, XmlElement xe_task_clone, out string msg, ProgressWorker progressWorker = null)
        {
            return ScoreTask(fsdb, xe_task_clone, out msg, progressWorker);
        }

        void IfSfInterface.ISf.CreateTaskResults(Fsdb fsdb, int task_id, List<int> filter, string resultId, string category_name, string filter_from_category)
        {
            CreateTaskResults(fsdb, task_id, filter, resultId, category_name, filter_from_category);
        }

        void IfSfInterface.ISf.CreateCompetitionResults(Fsdb fsdb, int[] task_ids, string taskList, List<int> filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor)
        {
            CreateCompetitionResults(fsdb, task_ids, taskList, filter, resultId, category_name, filter_from_category, top, normalize_1000, discard_factor);
        }

        void IfSfInterface.ISf.CreateTeamResults(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name)
        {
            CreateTeamResults(fsdb, task_only, task_ids, taskList, teamDef, ommit_attribute_name);
        }

        /// <summary>
        /// Returns whatever parameter object the base constructor received, which may be of a
        /// subclass type such as the legacy one.
        /// </summary>
        ScoreFormulaParameter IfSfInterface.ISf.GetScoreFormulaParameter()
        {
            return GetScoreFormulaParameter();
        }
    }
}
