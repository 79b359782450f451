/*
 * Entry point for the 2026 formula, built on the GAP engine and exposing it through ISf. The
 * public constructor wraps the formula XML in a standard parameter, or passes null when none is
 * given. The protected constructor lets variants such as the legacy engine supply their own
 * parameter type. EditScoreFormula opens the 2026 dialog. The ISf members forward unchanged to the
 * base engine.
 */
using System;
using System.Collections.Generic;
using WelviTro.FsFsdb;
using WelviTro.IfSfInterface;
using System.Xml;

namespace WelviTro.FsSf_GAP2026
{
    public class ScoringEngine : WelviTro.FsSfGAP2.Gap, ISf
    {
        /// <summary>
        /// Version text passed to the formula dialog.
        /// </summary>
        private static string C_Version = "2026";

        public ScoringEngine(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, XmlElement xe_SfScoringFormula)
                : this(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, 
                xe_SfScoringFormula != null ? new ScoreFormulaParameter(xe_SfScoringFormula) : null)
        { }
        protected ScoringEngine(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, 
            ScoreFormulaParameter sfp) : base (useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfp)
        { }

        public bool EditScoreFormula(XmlElement xml)
        {
                // A new parameter is built from the given XML each time, so the dialog edits that
                // element's values.
                FrmGAP2026ScoringFormula dlgx = new FrmGAP2026ScoringFormula(new ScoreFormulaParameter(xml), C_Version);
                System.Windows.Forms.DialogResult dr = dlgx.ShowDialog();
                // Cancel or any result other than OK reports false to the caller.
                if (dr != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
            return true;
        }

        /// <summary>
        /// This is an explicit interface implementation, callable only through an ISf reference,
        /// and it delegates straight to Gap.
        /// </summary>
        bool ISf.CheckTracklog(int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote)
        {
            return base.CheckTracklog(task_id, fsdb, td, ts, participantId, participantNote);
        }

        /// <summary>
        /// msg is set by the base call and returned as is.
        /// </summary>
        bool ISf.ScoreTask(Fsdb fsdb, XmlElement xe_task_clone, out string msg, WelviTro.QuaraVo.Progress.ProgressWorker progressWorker)
        {
            return base.ScoreTask(fsdb, xe_task_clone, out msg, progressWorker);
        }

        void ISf.CreateTaskResults(Fsdb fsdb, int task_id, List<int> filter, string resultId, string category_name, string filter_from_category)
        {
            base.CreateTaskResults(fsdb, task_id, filter, resultId, category_name, filter_from_category);
        }

        void ISf.CreateCompetitionResults(Fsdb fsdb, int[] task_ids, string taskList, List<int> filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor)
        {
            // Top, normalisation and discard factor are passed through unchanged; their meaning
            // lies in the base engine.
            base.CreateCompetitionResults(fsdb, task_ids, taskList, filter, resultId, category_name, filter_from_category, top, normalize_1000, discard_factor);
        }

        void ISf.CreateTeamResults(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name)
        {
            base.CreateTeamResults(fsdb, task_only, task_ids, taskList, teamDef, ommit_attribute_name);
        }

        ScoreFormulaParameter ISf.GetScoreFormulaParameter()
        {
            // Returns whatever parameter the engine was constructed with, which can be null when
            // no XML was given.
            return base.GetScoreFormulaParameter();
        }
    }
}
