/*
 * Standard 2025 scoring entry point: it exposes the base Gap engine through the ISf interface and
 * adds a way to edit the formula. The explicit ISf members each forward straight to the base
 * method of the same name, so they are reachable only through an ISf reference. EditScoreFormula
 * is public and opens FrmGAP2025ScoringFormula with the version label below.
 */
using System.Collections.Generic;
using System.Xml;
using WelviTro.FsFsdb;
using WelviTro.FsSfGAP2;
using WelviTro.QuaraVo.Progress;
using WelviTro.IfSfInterface;

namespace WelviTro.FsSf_GAP2025;

public class Gap2025Scoring : FsSfGAP2.Gap, IfSfInterface.ISf
{
    /// <summary>
    /// Version label passed to FrmGAP2025ScoringFormula by EditScoreFormula.
    /// </summary>
    private static string C_Version = "2025";

    public Gap2025Scoring(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, XmlElement? xe_SfScoringFormula)
        : base(useTracklogFilter, useLegacyLandingDetection, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, xe_SfScoringFormula == null ? null : new ScoreFormulaParameter(xe_SfScoringFormula))
    { }

    bool ISf.CheckTracklog(int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string? participantNote)
    {
        return base.CheckTracklog(task_id, fsdb, td, ts, participantId, participantNote);
    }

    bool ISf.ScoreTask(Fsdb fsdb, XmlElement xe_task_clone, out string msg, ProgressWorker? progressWorker)
    {
        return base.ScoreTask(fsdb, xe_task_clone, out msg, progressWorker);
    }

    void ISf.CreateTaskResults(Fsdb fsdb, int task_id, List<int>? filter, string resultId, string category_name, string filter_from_category)
    {
        base.CreateTaskResults(fsdb, task_id, filter, resultId, category_name, filter_from_category);
    }

    void ISf.CreateCompetitionResults(Fsdb fsdb, int[] task_ids, string taskList, List<int>? filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor)
    {
        base.CreateCompetitionResults(fsdb, task_ids, taskList, filter, resultId, category_name, filter_from_category, top, normalize_1000, discard_factor);
    }

    /// <summary>
    /// The return value reflects only whether the dialog closed with OK; the ScoreFormulaParameter
    /// built from xml is local to this call.
    /// </summary>
    public bool EditScoreFormula(XmlElement xml)
    {
        //フォームを開く
        ScoreFormulaParameter sfg = new(xml);
        FrmGAP2025ScoringFormula frm = new(sfg, C_Version);
        if (frm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
            return false;
        }
        return true;
    }

    void ISf.CreateTeamResults(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition? teamDef, bool ommit_attribute_name)
    {
        base.CreateTeamResults(fsdb, task_only, task_ids, taskList, teamDef, ommit_attribute_name);
    }

    /// <summary>
    /// Returns whatever parameter set the base engine holds, which may come from the constructor
    /// argument.
    /// </summary>
    ScoreFormulaParameter ISf.GetScoreFormulaParameter()
    {
        return base.GetScoreFormulaParameter();
    }
}
