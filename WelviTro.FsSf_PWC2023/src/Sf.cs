/*
 * Exposes the 2023 PWCA formula through the ISf interface by forwarding each interface call
 * unchanged to the inherited PWCA scorer, and opens the 2023 parameter dialog for editing. The
 * static constructor sets the version label before any instance exists, and that label is passed
 * on to the dialog. Parameters are parsed from the formula XML element when one is given.
 */
using WelviTro.FsFsdb;
using WelviTro.FsSfPWCA;
using System.Collections.Generic;
using System.Xml;

namespace WelviTro.FsSf_PWC2023
{
    public class Sf : FsSfPWCA.SfPWCA, IfSfInterface.ISf
    {
        static Sf()
        {
            // Set once for the type; EditScoreFormula hands this value to the dialog.
            C_Version = "2023";
        }

        /// <summary>
        /// A null formula element reaches the base as null parameters rather than as a parsed
        /// object.
        /// </summary>
        public Sf(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, XmlElement xe_SfScoringFormula, int fai_sanctioning, bool is_pg_comp) : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, xe_SfScoringFormula == null ? null : new FsSfPWCA.PWCA_ScoringFormulaParameter(xe_SfScoringFormula, fai_sanctioning, is_pg_comp))
        {
        }

        /// <summary>
        /// Explicit implementations keep these members reachable through ISf while delegating to
        /// the base methods of the same names.
        /// </summary>
        bool IfSfInterface.ISf.CheckTracklog(int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote)
        {
            return base.CheckTracklog(task_id, fsdb, td, ts, participantId, participantNote);
        }

        bool IfSfInterface.ISf.ScoreTask(Fsdb fsdb, XmlElement xe_task_clone, out string msg, QuaraVo.Progress.ProgressWorker progressWorker)
        {
            return base.ScoreTask(fsdb, xe_task_clone, out msg, progressWorker);
        }

        void IfSfInterface.ISf.CreateTaskResults(Fsdb fsdb, int task_id, List<int> filter, string resultId, string category_name, string filter_from_category)
        {
            base.CreateTaskResults(fsdb, task_id, filter, resultId, category_name, filter_from_category);
        }

        void IfSfInterface.ISf.CreateCompetitionResults(Fsdb fsdb, int[] task_ids, string taskList, List<int> filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor)
        {
            base.CreateCompetitionResults(fsdb, task_ids, taskList, filter, resultId, category_name, filter_from_category, top, normalize_1000, discard_factor);
        }

        void IfSfInterface.ISf.CreateTeamResults(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name)
        {
            base.CreateTeamResults(fsdb, task_only, task_ids, taskList, teamDef, ommit_attribute_name);
        }

        ScoreFormulaParameter IfSfInterface.ISf.GetScoreFormulaParameter()
        {
            return base.GetScoreFormulaParameter();
        }

        /// <summary>
        /// Builds fresh parameters from the clone so edits land on the clone; returns true only
        /// when the dialog closes with OK.
        /// </summary>
        /// <summary>
        /// The sanctioning and the discipline come from the formula element.
        /// </summary>
        public bool EditScoreFormula(XmlElement xe_sf_clone)
        {
            int fai_sanctioning;
            // Text that fails to parse leaves fai_sanctioning at 0.
            int.TryParse(xe_sf_clone.GetAttribute("fai_sanctioning"), out fai_sanctioning);
            // Any is_pg_comp value other than "0" yields true.
            return EditScoreFormula(xe_sf_clone, fai_sanctioning, xe_sf_clone.GetAttribute("is_pg_comp") != "0");
        }

        public bool EditScoreFormula(XmlElement xe_sf_clone,int fai_sanctioning, bool is_pg_comp)
        {
            // The dialog gets a new parameter object parsed from the clone, not the one held by
            // this scorer, together with the static version label.
            FrmPWCA2023ScoringFormula frm = new FrmPWCA2023ScoringFormula(new FsSfPWCA.PWCA_ScoringFormulaParameter(xe_sf_clone, fai_sanctioning, is_pg_comp),C_Version);
            // Cancel or any other close result gives false.
            if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }
            return true;
        }
    }
}
