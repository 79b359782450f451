/*
 * Scores GAP tasks in two phases. Tracklog evaluation reads a pilot's track file, runs it through
 * GapFlight for distances, speed-section times and the time/distance graph, and turns the graph
 * into a leading value. It keeps all of this in a TracklogEvaluationResult, which only
 * CommitTracklogResult writes to the database. Task scoring reads the participants of a task XML
 * clone and computes validities, weights and available points. It then gives each pilot distance,
 * time, leading and arrival points, applies penalties, ranks, and writes the results back into the
 * clone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WelviTro.FsFsdb;
using WelviTro.FsTaskFlight;
using WelviTro.IfSfInterface;
using WelviTro.QuaraVo;
using WelviTro.QuaraVo.Progress;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// The GAP scoring: tracklog evaluation, task scoring, and task, competition and team
    /// results. The formula plug-ins derive from it and change its steps through the protected
    /// virtual hooks.
    /// </summary>
    public partial class Gap
    {
        #region Nested types
        /// <summary>
        /// The task being scored.
        /// </summary>
        public class Task
        {
            /// <summary>The FsTask element (the clone that is scored).</summary>
            public XmlElement XML;
            /// <summary>The task distance in metres.</summary>
            public double DistanceExact;
        }

        /// <summary>
        /// The values the task scoring works out: pilots, validities, weights and available
        /// points. Times are in hours.
        /// </summary>
        public struct FsTaskScoreParams
        {
            /// <summary>
            /// Pilots whose status is not ABS after NYP was mapped to ABS.
            /// </summary>
            public int No_of_pilots_present;
            public int No_of_pilots_flying;
            public int No_of_pilots_reaching_es;
            public int No_of_pilots_reaching_goal;
            public double Best_dist;
            /// <summary>
            /// Shortest speed-section time in hours among pilots at ESS; 0 when nobody reached ESS.
            /// </summary>
            public double Best_time;
            /// <summary>
            /// Best time plus its square root, where the time-point curve reaches zero.
            /// </summary>
            public double Max_time_to_get_time_points;
            public double Launch_validity;
            public double Distance_validity;
            public double Time_validity;
            public double Day_quality;
            public double GoalRatio;
            public double Distance_weight;
            public double Leading_weight;
            public double Arrival_weight;
            public double Time_weight;
            public double Available_points_distance;
            public double Available_points_time;
            public double Available_points_leading;
            public double Available_points_arrival;
            public double Available_points_departure;
            public double Time_points_stop_correction;
            /// <summary>
            /// Earliest and latest speed-section starts after gate adjustment; both stay null when
            /// nobody started.
            /// </summary>
            public Time First_start_time;
            public Time Last_start_time;
            /// <summary>
            /// Start time of the pilot whose ESS time is the latest.
            /// </summary>
            public Time Last_finisher_start_time;
        }
        #endregion Nested types

        #region Variables
        protected static string C_Version = "";
        /// <summary>
        /// Invariant format keeps '.' as the decimal separator in the XML whatever the UI culture.
        /// </summary>
        protected static readonly NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;
        /// <summary>
        /// Copied from the formula parameters only when they are given; otherwise it stays false.
        /// </summary>
        protected bool _allow_goal_if_ess_in_stopped_task;
        protected ScoreFormulaParameter _scoreFormulaParameter;
        /// <summary>
        /// Created on first use by GetLeadingCalculator and then reused for every pilot and task
        /// this instance handles.
        /// </summary>
        protected ILeadingCalculator _leadingCalculator;
        private readonly bool _useTracklogFilter;
        private readonly bool _useLegacyLandingDetection;
        private readonly bool _ignoreMissingTracklogpointsInsideFirstTurnpoint;
        private readonly bool _writeTimeDistanceGraphToFile;
        #endregion Variables

        #region Constructors
        public Gap(ScoreFormulaParameter sfp)
            : this(false, false, false, false, sfp)
        {
        }

        public Gap(bool useTracklogFilter, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, ScoreFormulaParameter sfp)
            : this(useTracklogFilter, false, ignoreMissingTracklogpointsInsideFirstTurnpoint, writeTimeDistanceGraphToFile, sfp)
        {
        }

        /// <summary>
        /// sfp may be null when the formula is only created to edit a formula element.
        /// </summary>
        public Gap(bool useTracklogFilter, bool useLegacyLandingDetection, bool ignoreMissingTracklogpointsInsideFirstTurnpoint, bool writeTimeDistanceGraphToFile, ScoreFormulaParameter sfp)
        {
            _useTracklogFilter = useTracklogFilter;
            _useLegacyLandingDetection = useLegacyLandingDetection;
            _ignoreMissingTracklogpointsInsideFirstTurnpoint = ignoreMissingTracklogpointsInsideFirstTurnpoint;
            _writeTimeDistanceGraphToFile = writeTimeDistanceGraphToFile;
            // When this is null, the scoring and tracklog paths build parameters from each task's
            // own formula element instead.
            _scoreFormulaParameter = sfp;
            if (sfp != null)
            {
                _allow_goal_if_ess_in_stopped_task = sfp.Allow_goal_if_ess_in_stopped_task;
            }
        }
        #endregion Constructors

        #region Tracklogs
        /// <summary>
        /// Evaluates and commits one participant's tracklog.
        /// </summary>
        public bool CheckTracklog(int task_id, Fsdb fsdb, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote)
        {
            // Both phases run back to back for a single pilot; the return value is that of the
            // commit.
            TracklogEvaluationResult r = EvaluateTracklog(task_id, fsdb.GetTaskPath(task_id), td, ts, participantId, participantNote);
            return CommitTracklogResult(task_id, fsdb, r);
        }

        /// <summary>
        /// Finds the participant's tracklog in the task folder, evaluates it against the task and
        /// computes its leading value. Writes nothing, so that several pilots can be evaluated at
        /// once; the task definition, which the route calculations change, is used by one at a
        /// time.
        /// </summary>
        public TracklogEvaluationResult EvaluateTracklog(int taskId, string tracklogFolderPath, FsTaskDefinition td, FsTaskState ts, int participantId, string participantNote)
        {
            TracklogEvaluationResult r = new TracklogEvaluationResult();
            r.ParticipantId = participantId;
            r.ParticipantNote = participantNote;
            r.MaxTimeEnRoute = td.Max_time_en_route;
            try
            {
                List<string> paths = Util.FindTracklogFilePaths(tracklogFolderPath, participantId);
                // No file for the pilot: the result carries an error and HasFlight stays unset, so
                // nothing is committed.
                if (paths.Count == 0)
                {
                    r.Errors.Add(string.Format("Task {0}: no tracklog of pilot {1} in '{2}'.", taskId, participantId, tracklogFolderPath));
                    return r;
                }
                if (paths.Count > 1)
                {
                    // Only the first path found is evaluated; the warning records how many there
                    // were and which one was used.
                    r.Warning = string.Format("{0} tracklogs found, '{1}' used.", paths.Count, Path.GetFileName(paths[0]));
                }
                Tracklog tracklog = Tracklog.ParseLog(File.ReadAllText(paths[0]));
                r.FsTrackFile = Path.GetFileName(paths[0]);
                // Evaluations that share this task-definition object enter one at a time; work on
                // other definitions is not held up.
                lock (td)
                {
                    GapFlight gf = (GapFlight)GetFlightFactory().GetFlight(td, ts, tracklog);
                    Flight f = gf.Flight;
                    // Graph times count from the first start gate (else the start opening), so
                    // every pilot's graph has the same zero; when that is null, the graph starts
                    // at the pilot's own start crossing.
                    List<TimeDist> graph = gf.CalculateFlownDistanceAndTimeDistanceGraph(true, true, FirstStartTime(td));
                    r.HasFlight = true;
                    r.Distance = f.Distance;
                    r.BonusDistance = f.BonusDistance;
                    r.FlownSsDistance = gf.GetFlownSsDistance();
                    r.StartedSs = f.StartOfSpeedSectionTime;
                    r.FinishedSs = f.EndOfSpeedSectionTime;
                    // 0 when the pilot never reached ESS.
                    r.AltitudeAtEss = f.EndOfSpeedSectionTime != null ? f.EndOfSpeedSectionAltitude : (short)0;
                    r.ReachedGoal = f.ReachedGoal;
                    if (f.ReachedGoal)
                    {
                        // The last crossing belongs to goal, so its time is the pilot's task
                        // finish.
                        r.FinishedTask = f.Crossings[f.Crossings.Length - 1].Time;
                    }
                    r.MaxAltitude = f.MaxAltitude;
                    r.LandedBeforeDeadline = f.LandedBeforeDeadline;
                    if (f.LastCountingTracklogPoint != null) r.Alt = f.LastCountingTracklogPoint.GpsAltitude;
                    if (f.BonusLastCountingTracklogPoint != null) r.BonusAlt = f.BonusLastCountingTracklogPoint.GpsAltitude;
                    if (f.LastTracklogPoint != null && f.LastTracklogPoint.Time != null)
                    {
                        r.LastTracklogPointDistance = f.DistanceLastTracklogPoint;
                        r.BonusLastTracklogPointDistance = f.BonusDistanceLastTracklogPoint;
                        r.LastTracklogPointTime = f.LastTracklogPoint.Time;
                        r.LastTracklogPointAlt = f.LastTracklogPoint.GpsAltitude;
                    }
                    // A graph with a single entry holds only the start point, so there was no
                    // progress and no leading value is computed.
                    if (graph.Count > 1)
                    {
                        ILeadingCalculator lc = GetLeadingCalculator();
                        // The calculator is shared, and LastDeltaIv belongs to the latest
                        // CalculateIv call, so both are read under one lock to keep a pilot's Iv
                        // and delta together.
                        lock (lc)
                        {
                            r.Iv = lc.CalculateIv(td.SpeedSectionDistance, graph);
                            r.DIv1s = lc.LastDeltaIv;
                            if (_writeTimeDistanceGraphToFile)
                            {
                                lc.WriteTimeDistanceGraphToFile(graph, paths[0]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading, parsing or evaluating becomes an error entry with
                // HasFlight false, so the commit writes nothing for this pilot.
                r.HasFlight = false;
                r.Errors.Add(string.Format("Task {0}, pilot {1}: {2}", taskId, participantId, ex.Message));
            }
            return r;
        }

        /// <summary>
        /// Writes an evaluation to the participant's flight data. True when flight data was
        /// written, which makes the task's results out of date.
        /// </summary>
        public bool CommitTracklogResult(int taskId, Fsdb fsdb, TracklogEvaluationResult r)
        {
            // A missing file or a failed evaluation leaves the stored flight data as it was.
            if (!r.HasFlight)
            {
                return false;
            }
            fsdb.Task_Participant_FlightData_Set_DF2(taskId, r.ParticipantId, r.Distance, r.BonusDistance, r.FlownSsDistance,
                r.StartedSs, r.FinishedSs, r.AltitudeAtEss, r.FinishedTask, r.FsTrackFile, r.Iv, r.DIv1s, r.ParticipantNote,
                r.MaxAltitude, r.Alt, r.BonusAlt, r.LastTracklogPointDistance, r.BonusLastTracklogPointDistance,
                r.LastTracklogPointTime, r.LastTracklogPointAlt, r.LandedBeforeDeadline, r.ReachedGoal);
            // Records the maximum time en route that the evaluation ran with.
            fsdb.Task_Participant_FlightData_Set_ScoredWithMter(taskId, r.ParticipantId, r.MaxTimeEnRoute);
            if (!string.IsNullOrEmpty(r.Warning))
            {
                fsdb.Task_Participant_FlightData_Set_Warning(taskId, r.ParticipantId, r.Warning);
            }
            // Set only after a write, so callers can rescore just the tasks that changed.
            r.TaskIsDirty = true;
            return true;
        }

        /// <summary>
        /// The time from which leading is counted: the first start gate, else the opening of the
        /// start of speed section.
        /// </summary>
        private static Time FirstStartTime(FsTaskDefinition td)
        {
            if (td.StartGates.Count > 0)
            {
                // Gates at 12:00 and 12:20 give 12:00.
                return td.StartGates.Min();
            }
            // SsTpNo is 1-based; 0 maps to the first turnpoint, like GapFlight does.
            int ss_idx = Math.Max(0, td.SsTpNo - 1);
            // Null when no turnpoint exists at that index.
            return td.Turnpoints.Count > ss_idx ? td.Turnpoints[ss_idx].Open : null;
        }

        public IFlightFactory GetFlightFactory()
        {
            // A new factory on each call; with null formula parameters, each flight takes the
            // task's own score parameters.
            return new GapFlightFactory(_useTracklogFilter, _ignoreMissingTracklogpointsInsideFirstTurnpoint, _scoreFormulaParameter);
        }

        /// <summary>
        /// Squared distances when the formula says so, else the 2023 weighted curve for
        /// paragliding and the classic one for hang gliding.
        /// </summary>
        public virtual ILeadingCalculator GetLeadingCalculator()
        {
            if (_leadingCalculator == null)
            {
                // Created once and cached; squared distances take precedence, and a null formula
                // gets the 2023 curve.
                if (_scoreFormulaParameter != null && _scoreFormulaParameter.Use_distance_squared_for_LC)
                    _leadingCalculator = new LeadingCalculator.LeadingCalculatorPwc2012();
                else if (_scoreFormulaParameter == null || _scoreFormulaParameter.IsPgComp)
                    _leadingCalculator = new LeadingCalculator.LeadingCalculatorPwc2023();
                else
                    _leadingCalculator = new LeadingCalculator.LeadingCalculatorClassic();
            }
            return _leadingCalculator;
        }
        #endregion Tracklogs

        #region Formula settings
        /// <summary>
        /// Writes the turnpoint radius tolerance of the sanctioning into the formula element.
        /// </summary>
        public virtual void ChangeFaiSanctioning(XmlElement xe_sf, int fai_sanctioning)
        {
            // Without formula parameters, the tolerance table is read from the element being
            // changed.
            ScoreFormulaParameter sfp = _scoreFormulaParameter ?? new ScoreFormulaParameter(xe_sf);
            xe_sf.SetAttribute("turnpoint_radius_tolerance", sfp.GetTurnpointRadiusTolerance(fai_sanctioning).ToString(NFI));
        }

        /// <summary>
        /// A score back time (minutes) that the formula imposes on a stopped task; 0 leaves it to
        /// the user.
        /// </summary>
        public virtual int GetForcedScoreBackTime(bool is_pg_comp, ListBox.ObjectCollection start_gates)
        {
            // The base formula never forces one.
            return 0;
        }

        public ScoreFormulaParameter GetScoreFormulaParameter()
        {
            return _scoreFormulaParameter;
        }

        /// <summary>
        /// Edits the manual penalty of a pilot in a task; true when it was changed.
        /// </summary>
        public bool ShowPenaltyForm(int taskId, ref TaskParticipant tp, ref Fsdb fsdb, Control parent)
        {
            // The penalty is passed as a fraction; the dialog shows it as percent.
            FrmPenalty frm = new FrmPenalty(tp.Penalty, tp.Penalty_points, tp.PenaltyReason);
            if (frm.ShowDialog(parent) != DialogResult.OK)
            {
                return false;
            }
            // The database is written first, then the caller's participant, so both hold the same
            // values afterwards.
            fsdb.Task_Participant_FlightData_Set_penalty(taskId, tp.ParticipantId, frm.Penalty, frm.Penalty_points, frm.Penalty_reason);
            tp.Penalty = frm.Penalty;
            tp.Penalty_points = frm.Penalty_points;
            tp.PenaltyReason = frm.Penalty_reason;
            return true;
        }
        #endregion Formula settings

        #region Task scoring
        /// <summary>
        /// Checks that the task can be scored: it needs a task definition and a formula.
        /// </summary>
        public bool PreScoreTask(XmlElement xe_task_clone, ProgressWorker progressWorker)
        {
            // With a progress worker the problem is shown and false is returned; without one an
            // exception is thrown, so the return below only follows the message box.
            if (xe_task_clone.SelectSingleNode("FsTaskDefinition") == null || xe_task_clone.SelectSingleNode("FsScoreFormula") == null)
            {
                string msg = "The task has no task definition or no scoring formula.";
                if (progressWorker != null)
                    progressWorker.ShowErrorMessageBox(msg, "Score task");
                else
                    throw new ApplicationException(msg);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Scores the task clone: validities, weights and available points, then each pilot's
        /// points, and writes FsTaskScoreParams and an FsResult on every participant of the task.
        /// </summary>
        public bool ScoreTask(Fsdb fsdb, XmlElement xe_task_clone, out string msg, ProgressWorker progressWorker = null)
        {
            msg = "";
            XmlElement xe_sf = (XmlElement)xe_task_clone.SelectSingleNode("FsScoreFormula");
            // Per-task parameters come from the clone's formula element when none were given to
            // the constructor.
            ScoreFormulaParameter sfg = _scoreFormulaParameter ?? new ScoreFormulaParameter(xe_sf);
            FsTaskDefinition td = FsTaskDefinition.Create((XmlElement)xe_task_clone.SelectSingleNode("FsTaskDefinition"), sfg);
            XmlElement xe_ts = xe_task_clone.SelectSingleNode("FsTaskState") as XmlElement;
            FsTaskState ts = xe_ts != null ? new FsTaskState(xe_ts) : new FsTaskState();
            // A cancelled task gets no results; the clone is left unchanged.
            if (ts.IsCancelled)
            {
                msg = "The task is cancelled.";
                return false;
            }
            // The hook runs before the task distance is copied into Task and before participants
            // are read, so an adjusted definition affects every later step.
            cb_modScoreFormulaParameters(ref sfg, ref td);

            Task t = new Task { XML = xe_task_clone, DistanceExact = td.TaskDistance };
            Report(progressWorker, 0, "Reading flight data");
            Participant[] ps = ReadParticipants(xe_task_clone, td);
            FsTaskScoreParams sp = new FsTaskScoreParams();
            Time[] gates = td.StartGates.ToArray();
            // Gate-adjusted start and finish times must be set before the speed-section times are
            // read below.
            SetTimes(ps, gates, sfg, ref sp);

            Participant[] flying = ps.Where(p => p.IsFlying).ToArray();
            // NYP was already turned into ABS, so pilots who have not flown do not count as
            // present.
            sp.No_of_pilots_present = ps.Count(p => p.Status != TaskParticipant.TaskStatus.ABS);
            sp.No_of_pilots_flying = flying.Length;
            sp.No_of_pilots_reaching_goal = flying.Count(p => p.Status == TaskParticipant.TaskStatus.GOAL);
            sp.No_of_pilots_reaching_es = flying.Count(p => p.ReachedEss);
            // Without flying pilots, the divisions by pilots flying and best distance below would
            // have no meaning, so scoring stops.
            if (sp.No_of_pilots_flying == 0)
            {
                msg = "No pilot flew this task, so it cannot be scored.";
                return false;
            }
            // Min_dist is in km and every flying pilot gets at least it: with 5 km minimum, 3.2 km
            // flown scores 5000 m.
            double min_dist = sfg.Min_dist * 1000.0;
            foreach (Participant p in flying)
            {
                p.Result.Distance = Math.Max(min_dist, p.RealDistance);
            }
            sp.Best_dist = flying.Max(p => p.Result.Distance);
            // Only pilots at ESS compete for the best time; 0 means no time points below.
            sp.Best_time = sp.No_of_pilots_reaching_es > 0 ? flying.Where(p => p.ReachedEss).Min(p => p.Result.Ss_Time_Dec_Hours) : 0.0;

            if (ts.IsStopped)
            {
                double hours = AvailableTimeStoppedTask(ts, sp, ps);
                // A stopped task with someone in goal is always valid; otherwise, for example, 45
                // minutes available against a 60-minute minimum fails.
                if (sp.No_of_pilots_reaching_goal == 0 && hours * 60 < sfg.Min_time_for_valid_stopped_task)
                {
                    msg = string.Format("The stopped task is not valid: {0:0} minutes of task time, {1} needed.", hours * 60, sfg.Min_time_for_valid_stopped_task);
                    return false;
                }
            }
            if (sfg.SupportsElevatedGoal)
            {
                ApplyElevatedGoalPenalty(td, t, ps);
            }

            // The order matters: day quality needs best distance and best time, the weights need
            // the goal ratio, and available points need both.
            CalculateDayQuality(ref sp, sfg, flying);
            CalculateGoalRatio(ref sp, sfg, ps);
            CalculateWeights(ref sp, sfg, td);
            // The struct is returned by value, so the result must be assigned back.
            sp = CalculateAvailablePoints(sp);
            if (Cancelled(progressWorker, ref msg)) return false;

            Report(progressWorker, 40, "Calculating points");
            CalculateDistancePoints(sp, sfg, flying);
            CalculateTimePoints(ref t, ref ts, ref sp, ref sfg, flying);
            CalculateLeadingPoints(sp, sfg, td, flying);
            CalculateArrivalPoints(ref t, ref sp, sfg, flying);
            // Penalties run after all point parts, so they act on the finished points.
            ApplyPenalties(ps, gates, sfg);
            if (Cancelled(progressWorker, ref msg)) return false;

            Report(progressWorker, 80, "Writing results");
            // Ranking has to precede WriteResult, which writes the rank.
            Rank(ps);
            WriteScoreParams(xe_task_clone, sp);
            foreach (Participant p in ps)
            {
                WriteResult(xe_task_clone, p);
            }
            cb_writeDynamicScoreFormulaParameters(ref sfg, ref t);
            Report(progressWorker, 100, "Task scored");
            return true;
        }

        private static void Report(ProgressWorker pw, int percentage, string text)
        {
            if (pw != null) pw.ReportProgress(percentage, text);
        }

        private static bool Cancelled(ProgressWorker pw, ref string msg)
        {
            if (pw != null && pw.CancellationPending)
            {
                msg = "Scoring was cancelled.";
                return true;
            }
            return false;
        }

        /// <summary>
        /// The participants of the task with their flight data; a pilot without flight data in
        /// the task is absent.
        /// </summary>
        private Participant[] ReadParticipants(XmlElement xe_task, FsTaskDefinition td)
        {
            List<Participant> ps = new List<Participant>();
            // Every participant listed in the task is scored, including absent ones, so each gets
            // an FsResult.
            foreach (XmlElement xe_p in xe_task.SelectNodes("FsParticipants/FsParticipant"))
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                foreach (XmlElement xe in xe_p.ChildNodes.OfType<XmlElement>())
                {
                    // Earlier results are skipped, so a rescore never reads its own previous
                    // output.
                    if (xe.Name == "FsResult") continue;
                    // An element name alone maps to "" to mark its presence; each attribute is
                    // keyed as "Element.attribute", such as "FsFlightData.flown_ss_distance".
                    dic[xe.Name] = "";
                    foreach (XmlAttribute xa in xe.Attributes)
                    {
                        dic[xe.Name + "." + xa.Name] = xa.Value;
                    }
                }
                // A participant without a numeric id throws here and stops the scoring.
                int id = int.Parse(xe_p.GetAttribute("id"));
                TaskParticipant tp = new TaskParticipant(id, dic);
                Participant p = new Participant { Id = id, Status = tp.Status, Flight_data = tp, Attributes = dic };
                if (p.Status == TaskParticipant.TaskStatus.NYP) p.Status = TaskParticipant.TaskStatus.ABS;
                // Flight data keeps km, while scoring works in metres: 42.5 becomes 42,500.
                p.RealDistance = tp.Distance * 1000.0;
                // short.MinValue marks a task without a goal altitude, which leaves the altitude
                // above goal unset.
                if (td.GoalAltitude != short.MinValue)
                {
                    p.Altitude_above_goal_at_ESS = tp.ESS_Altitude - td.GoalAltitude;
                }
                ps.Add(p);
            }
            return ps.ToArray();
        }

        /// <summary>
        /// Each pilot's speed section from the start gate taken, and the first and last start
        /// times of the task.
        /// </summary>
        private static void SetTimes(Participant[] ps, Time[] gates, ScoreFormulaParameter sfg, ref FsTaskScoreParams sp)
        {
            Time last_finish = null;
            foreach (Participant p in ps)
            {
                // Reset first, so a pilot skipped below carries no start time into the results.
                p.Result.Started_ss = null;
                if (!p.IsFlying || p.Flight_data.Started_ss == null) continue;
                Time ss, es;
                Fsdb.GetCalculatedSsAndEs(p.Flight_data.Started_ss, p.Flight_data.Finished_ss, gates, sfg.Jump_the_gun_factor, out ss, out es);
                p.Result.Started_ss = ss;
                p.Result.Finished_ss = es;
                // A null adjusted start leaves the pilot out of the first, last and last-finisher
                // times.
                if (ss == null) continue;
                // Starts at 12:05 and 12:20 give a first start of 12:05 and a last start of 12:20.
                if (sp.First_start_time == null || ss.CompareTo(sp.First_start_time) < 0) sp.First_start_time = ss;
                if (sp.Last_start_time == null || ss.CompareTo(sp.Last_start_time) > 0) sp.Last_start_time = ss;
                // Keeps the latest ESS time seen so far; the start of that pilot becomes
                // Last_finisher_start_time.
                if (es != null && (last_finish == null || es.CompareTo(last_finish) > 0))
                {
                    last_finish = es;
                    sp.Last_finisher_start_time = ss;
                }
            }
        }

        /// <summary>
        /// Linear distance points; with difficulty, half of them linear and half by the difficulty
        /// of the 100 m chunks up to where the pilot landed (pilots landing within the look-ahead).
        /// </summary>
        private static void CalculateDistancePoints(FsTaskScoreParams sp, ScoreFormulaParameter sfg, Participant[] flying)
        {
            if (!sfg.Use_difficulty_for_distance_points)
            {
                foreach (Participant p in flying)
                {
                    // Linear share: 30 km against a best of 60 km gives half of the available
                    // distance points.
                    p.Result.Distance_points = sp.Available_points_distance * p.Result.Distance / sp.Best_dist;
                }
                return;
            }
            // 100 m chunks: a best of 45,250 m gives chunk 452, and the array also holds index
            // 452.
            int best_chunk = (int)(sp.Best_dist / 100.0);
            // With 45.25 km best and 10 pilots flying, 30 × 45.25 / 10 = 135.75 rounds to 136,
            // which exceeds the floor of 30.
            int look_ahead = Math.Max(30, (int)Math.Round(30 * sp.Best_dist / 1000.0 / flying.Length));
            int[] landed = new int[best_chunk + 1];
            // Goal pilots do not land on course, so they add no difficulty to any chunk.
            foreach (Participant p in flying.Where(p => p.Status != TaskParticipant.TaskStatus.GOAL))
            {
                landed[(int)(p.Result.Distance / 100.0)]++;
            }
            // the difficulty of the chunks up to and including each one
            double[] cumulative = new double[best_chunk + 1];
            // Each chunk adds the pilots landing in it and the following look_ahead − 1 chunks,
            // capped at the last chunk, on top of the previous total, so the values never decrease
            // along the course.
            for (int i = 0; i <= best_chunk; i++)
            {
                cumulative[i] = i > 0 ? cumulative[i - 1] : 0.0;
                for (int j = i; j < Math.Min(i + look_ahead, best_chunk + 1); j++)
                {
                    cumulative[i] += landed[j];
                }
            }
            double sum = cumulative[best_chunk];
            foreach (Participant p in flying)
            {
                double diff = 0.5;
                // Goal pilots, and everyone when nobody landed short of goal, get the full
                // difficulty half of 0.5; with the linear half at best distance this makes 1.0.
                if (p.Status != TaskParticipant.TaskStatus.GOAL && sum > 0)
                {
                    // The ratio runs from near 0 early on up to 0.5 at the last chunk.
                    diff = cumulative[(int)(p.Result.Distance / 100.0)] / (2 * sum);
                }
                p.Result.Distance_points = sp.Available_points_distance * (0.5 * p.Result.Distance / sp.Best_dist + diff);
            }
        }

        /// <summary>
        /// Launch, distance and time validity, and the day quality, their product; a day
        /// quality set in the formula is used as it is. Distances in km, times in hours.
        /// </summary>
        private static void CalculateDayQuality(ref FsTaskScoreParams sp, ScoreFormulaParameter sfg, Participant[] flying)
        {
            // 48 flying of 50 present with a nominal launch of 0.96 gives 48 / 48 = 1, and the
            // curve then gives 0.027 + 2.917 − 1.944 = 1.0.
            double lvr = Math.Min(1.0, sp.No_of_pilots_flying / (sp.No_of_pilots_present * (double)sfg.Nom_launch));
            sp.Launch_validity = Math.Min(1.0, 0.027 * lvr + 2.917 * lvr * lvr - 1.944 * lvr * lvr * lvr);

            double min_dist = sfg.Min_dist, nom_dist = sfg.Nom_dist, nom_goal = (double)sfg.Nom_goal;
            double best_dist = sp.Best_dist / 1000.0;
            double sum = flying.Sum(p => Math.Max(0, p.Result.Distance / 1000.0 - min_dist));
            // With nominal goal 0.2, nominal distance 70, minimum 5 and best 80 km: (1.2 × 65 +
            // 0.2 × 10) / 2 = 40.
            double area = ((nom_goal + 1) * (nom_dist - min_dist) + Math.Max(0, nom_goal * (best_dist - nom_dist))) / 2;
            // A zero area, for example when the nominal distance equals the minimum, counts as
            // full validity.
            sp.Distance_validity = area > 0 ? Math.Min(1.0, sum / (sp.No_of_pilots_flying * area)) : 1.0;

            // With pilots in goal, x is the best time over the nominal time; otherwise it is the
            // best distance over the nominal distance. At x = 1 the curve gives −0.271 + 2.912 −
            // 2.098 + 0.457 = 1.0.
            double x = sp.No_of_pilots_reaching_goal > 0 ? sp.Best_time / (double)sfg.Nom_time : best_dist / nom_dist;
            sp.Time_validity = Math.Max(0, Math.Min(1.0, -0.271 + 2.912 * x - 2.098 * x * x + 0.457 * x * x * x));

            // A positive day quality in the formula overrides the product of the three validities.
            sp.Day_quality = sfg.Day_quality > 0 ? (double)sfg.Day_quality : sp.Launch_validity * sp.Distance_validity * sp.Time_validity;
        }

        /// <summary>
        /// Distance weight from the goal ratio; arrival weight (when the formula uses arrival
        /// points), leading weight, and the rest for time.
        /// </summary>
        private void CalculateWeights(ref FsTaskScoreParams sp, ScoreFormulaParameter sfg, FsTaskDefinition td)
        {
            double gr = sp.GoalRatio;
            // A goal ratio of 0 gives 0.9, and a ratio of 1 gives 0.9 − 1.665 + 1.713 − 0.587 =
            // 0.361.
            sp.Distance_weight = sfg.Use_distance_points ? 0.9 - 1.665 * gr + 1.713 * gr * gr - 0.587 * gr * gr * gr : 0.0;
            // Computed even when arrival points are off, because the leading weight is derived
            // from it: (1 − 0.9) / 8 = 0.0125.
            double arrival_weight = (1 - sp.Distance_weight) / 8;
            sp.Arrival_weight = sfg.Use_arrival_points ? arrival_weight : 0.0;
            sp.Leading_weight = sfg.Use_leading_points ? CalculateLeadingWeight(td, sfg, sp, arrival_weight) : 0.0;
            // The remainder goes to time: 1 − 0.9 − 0.0175 − 0.0125 = 0.07, and it is clamped at
            // 0.
            sp.Time_weight = sfg.Use_time_points ? Math.Max(0, 1 - sp.Distance_weight - sp.Leading_weight - sp.Arrival_weight) : 0.0;
        }

        /// <summary>
        /// Time points: 1 at the best time, falling with the 5/6 power of the delay in units of
        /// the square root of the best time. A pilot at ESS but not in goal gets the part of them
        /// that the formula allows.
        /// </summary>
        protected virtual void CalculateTimePoints(ref Task t, ref FsTaskState task_state, ref FsTaskScoreParams sp, ref ScoreFormulaParameter sfg, Participant[] ps)
        {
            foreach (Participant p in ps)
            {
                double tp = 0.0;
                double xtime = p.Result.Ss_Time_Dec_Hours;
                if (xtime > 0.0 && sp.Best_time > 0.0)
                {
                    // With a best of 1.0 h and 1.25 h flown: 0.25^(5/6) ≈ 0.315, so about 0.685 of
                    // the available time points.
                    tp = Math.Max(0.0, 1.0 - Math.Pow((xtime - sp.Best_time) / Math.Sqrt(sp.Best_time), 5.0 / 6.0)) * sp.Available_points_time;
                    // Ending below the task distance means the pilot reached ESS but not goal, so
                    // only the formula's fraction of the time points is kept.
                    if (p.RealDistance < t.DistanceExact)
                    {
                        tp *= (double)sfg.Time_points_if_not_in_goal;
                        p.Result.Got_time_but_not_goal_penalty = true;
                    }
                }
                p.Result.Time_points = tp;
            }
        }

        /// <summary>
        /// Arrival points by the order of arrival at ESS: 0.2 + 0.037 y + 0.13 y^2 + 0.633 y^3 of
        /// the available points, with y = 1 - (position - 1) / pilots at ESS.
        /// </summary>
        protected virtual void CalculateArrivalPoints(ref Task t, ref FsTaskScoreParams sp, ScoreFormulaParameter sfg, Participant[] ps)
        {
            // Pilots at ESS in the order of their ESS time; earliest first.
            Participant[] at_ess = ps.Where(p => p.ReachedEss).OrderBy(p => p.Result.Finished_ss.Utc_time).ToArray();
            foreach (Participant p in ps)
            {
                p.Result.Arrival_points = 0.0;
            }
            // When no arrival points are available, the loop does not run, so nobody gets an ESS
            // rank here.
            for (int i = 0; i < at_ess.Length && sp.Available_points_arrival > 0.0; i++)
            {
                // First of 4 has y = 1, giving 1.0 of the available points; the fourth has y =
                // 0.25, giving about 0.227.
                double y = 1.0 - (double)i / at_ess.Length;
                at_ess[i].Result.Finished_ss_rank = i + 1;
                at_ess[i].Result.Arrival_points = (0.2 + 0.037 * y + 0.13 * y * y + 0.633 * y * y * y) * sp.Available_points_arrival;
            }
        }

        /// <summary>
        /// Leading points: 1 - ((LC - LCmin) / sqrt(LCmin))^(2/3) of the available points. The
        /// leading value of a pilot who did not reach ESS counts the rest of the speed section as
        /// flown when the last pilot reached ESS.
        /// </summary>
        private void CalculateLeadingPoints(FsTaskScoreParams sp, ScoreFormulaParameter sfg, FsTaskDefinition td, Participant[] ps)
        {
            // Skipped entirely when leading points carry no weight.
            if (sp.Available_points_leading <= 0.0) return;
            ILeadingCalculator lc = GetLeadingCalculator();
            double ssd = td.SpeedSectionDistance;
            Time first_start = FirstStartTime(td);
            // EsTpNo is 1-based; the ESS closing time is the fallback when nobody reached ESS.
            Time last_finish = td.EsTpNo > 0 ? td.Turnpoints[td.EsTpNo - 1].Close : null;
            Participant[] at_ess = ps.Where(p => p.ReachedEss).ToArray();
            if (at_ess.Length > 0)
            {
                // Otherwise leading stops counting at the latest ESS time of any pilot.
                last_finish = at_ess.Select(p => p.Flight_data.Finished_ss).Max();
            }
            foreach (Participant p in ps)
            {
                // Pilots without a start or without a positive leading value are skipped, and
                // their coefficient is not set here.
                if (p.Flight_data.Started_ss == null || p.Flight_data.Iv0 <= 0) continue;
                int iv = p.Flight_data.Iv0;
                if (p.Flight_data.Finished_ss == null && first_start != null && last_finish != null)
                {
                    double flown_ss;
                    string s;
                    p.Attributes.TryGetValue("FsFlightData.flown_ss_distance", out s);
                    // The stored flown speed-section distance is in km; it is multiplied by 1000
                    // below.
                    Util.ParseDouble(s, out flown_ss);
                    Time landed;
                    p.Attributes.TryGetValue("FsFlightData.last_tracklog_point_time", out s);
                    // An unreadable or missing landing time falls back to the first start.
                    if (!Time.ParseTime(s, false, out landed) || landed == null) landed = first_start;
                    // Adds the leading value of the part of the speed section the pilot did not
                    // fly, up to the last ESS time.
                    iv += lc.CalculateMissingIv(ssd, lc.GetMissingPartOfTimeDist(flown_ss * 1000, ssd, first_start, landed, last_finish));
                }
                p.Leading_coefficient = lc.CalculateLc(ssd, iv);
            }
            // DefaultIfEmpty keeps Min from throwing when nobody has a positive coefficient;
            // lc_min is then 0 and nobody gets leading points.
            double lc_min = ps.Where(p => p.Leading_coefficient > 0).Select(p => p.Leading_coefficient).DefaultIfEmpty(0).Min();
            foreach (Participant p in ps)
            {
                p.Result.Leading_points = 0.0;
                if (p.Leading_coefficient > 0 && lc_min > 0)
                {
                    // The pilot with the smallest coefficient gets lf = 1; with lc_min 4 and a
                    // coefficient of 6: 1 − (2/2)^(2/3) = 0.
                    double lf = 1.0 - Math.Pow((p.Leading_coefficient - lc_min) / Math.Sqrt(lc_min), 2.0 / 3.0);
                    p.Result.Leading_points = Math.Max(0.0, lf) * sp.Available_points_leading;
                }
            }
        }

        /// <summary>
        /// The manual penalty of each pilot, and for a start before the first gate, when the
        /// formula allows it, jump-the-gun penalty points per second early.
        /// </summary>
        private static void ApplyPenalties(Participant[] ps, Time[] gates, ScoreFormulaParameter sfg)
        {
            foreach (Participant p in ps)
            {
                p.Result.Penalty = p.Flight_data.Penalty;
                p.Result.Penalty_reason = p.Flight_data.PenaltyReason;
                double points = p.Flight_data.Penalty_points;
                // Needs a factor, at least one gate and a recorded start.
                if (sfg.Jump_the_gun_factor > 0 && gates.Length > 0 && p.Flight_data.Started_ss != null)
                {
                    // First gate 12:00:00 and start 11:59:30 give 30 s early; with a factor of 2
                    // that is 60 points.
                    double early = (gates[0].Utc_time - p.Flight_data.Started_ss.Utc_time).TotalSeconds;
                    if (early > 0)
                    {
                        p.Result.Penalty_points_auto = Math.Round(early * sfg.Jump_the_gun_factor, 1);
                        p.Result.Penalty_reason_auto = string.Format("Jumped the gun by {0:0} s", early);
                        points += p.Result.Penalty_points_auto;
                    }
                }
                // Manual points plus any jump-the-gun points.
                p.Result.Penalty_points = points;
            }
        }

        /// <summary>
        /// Ranks by points; equal points share a rank, and pilots with no points are ordered by
        /// their status.
        /// </summary>
        private static void Rank(Participant[] ps)
        {
            // Negative points sort as 0, and pilots with equal points are ordered by status.
            Participant[] sorted = ps.OrderByDescending(p => Math.Max(0, p.Result.Points)).ThenByDescending(p => p.Status).ToArray();
            for (int i = 0; i < sorted.Length; i++)
            {
                // Points 500, 500, 300 give ranks 1, 1, 3; every pilot at 0 or below shares one
                // rank.
                bool tie = i > 0 && Math.Max(0, sorted[i].Result.Points) == Math.Max(0, sorted[i - 1].Result.Points);
                sorted[i].Result.Rank = tie ? sorted[i - 1].Result.Rank : i + 1;
            }
        }

        private static void WriteScoreParams(XmlElement xe_task, FsTaskScoreParams sp)
        {
            XmlElement xe = xe_task.SelectSingleNode("FsTaskScoreParams") as XmlElement;
            if (xe == null)
            {
                // Created on the first scoring of the clone, then overwritten in place.
                xe = (XmlElement)xe_task.AppendChild(xe_task.OwnerDocument.CreateElement("FsTaskScoreParams"));
            }
            xe.SetAttribute("no_of_pilots_present", sp.No_of_pilots_present.ToString(NFI));
            xe.SetAttribute("no_of_pilots_flying", sp.No_of_pilots_flying.ToString(NFI));
            xe.SetAttribute("no_of_pilots_reaching_es", sp.No_of_pilots_reaching_es.ToString(NFI));
            xe.SetAttribute("no_of_pilots_reaching_goal", sp.No_of_pilots_reaching_goal.ToString(NFI));
            // Metres are written as km with three decimals, and times in decimal hours.
            xe.SetAttribute("best_dist", (sp.Best_dist / 1000).ToString("0.000", NFI));
            xe.SetAttribute("best_time", sp.Best_time.ToString("0.000000", NFI));
            xe.SetAttribute("launch_validity", sp.Launch_validity.ToString("0.000", NFI));
            xe.SetAttribute("distance_validity", sp.Distance_validity.ToString("0.000", NFI));
            xe.SetAttribute("time_validity", sp.Time_validity.ToString("0.000", NFI));
            xe.SetAttribute("day_quality", sp.Day_quality.ToString("0.000", NFI));
            xe.SetAttribute("goal_ratio", sp.GoalRatio.ToString("0.000", NFI));
            xe.SetAttribute("distance_weight", sp.Distance_weight.ToString("0.000", NFI));
            xe.SetAttribute("leading_weight", sp.Leading_weight.ToString("0.000", NFI));
            xe.SetAttribute("arrival_weight", sp.Arrival_weight.ToString("0.000", NFI));
            xe.SetAttribute("time_weight", sp.Time_weight.ToString("0.000", NFI));
            xe.SetAttribute("available_points_distance", sp.Available_points_distance.ToString("0.0", NFI));
            xe.SetAttribute("available_points_time", sp.Available_points_time.ToString("0.0", NFI));
            xe.SetAttribute("available_points_leading", sp.Available_points_leading.ToString("0.0", NFI));
            xe.SetAttribute("available_points_arrival", sp.Available_points_arrival.ToString("0.0", NFI));
            xe.SetAttribute("available_points_departure", sp.Available_points_departure.ToString("0.0", NFI));
            xe.SetAttribute("time_points_stop_correction", sp.Time_points_stop_correction.ToString("0.0", NFI));
            if (sp.First_start_time != null) xe.SetAttribute("first_start_time", sp.First_start_time.ToString());
            if (sp.Last_start_time != null) xe.SetAttribute("last_start_time", sp.Last_start_time.ToString());
        }

        private static void WriteResult(XmlElement xe_task, Participant p)
        {
            // The node list read earlier came from this clone, so the participant's element is
            // found by its id.
            XmlElement xe_p = (XmlElement)xe_task.SelectSingleNode("FsParticipants/FsParticipant[@id='" + p.Id + "']");
            XmlElement xe = xe_p.SelectSingleNode("FsResult") as XmlElement;
            // Any earlier result is removed and a new element appended, so no stale attribute
            // survives.
            if (xe != null) xe_p.RemoveChild(xe);
            xe = (XmlElement)xe_p.AppendChild(xe_task.OwnerDocument.CreateElement("FsResult"));
            ParticipantResult r = p.Result;
            xe.SetAttribute("rank", r.Rank.ToString(NFI));
            // Negative totals are written as 0.
            xe.SetAttribute("points", Math.Max(0, r.Points).ToString(NFI));
            xe.SetAttribute("distance", (r.Distance / 1000).ToString("0.000", NFI));
            xe.SetAttribute("real_distance", (p.RealDistance / 1000).ToString("0.000", NFI));
            xe.SetAttribute("distance_points", r.Distance_points.ToString(NFI));
            xe.SetAttribute("time_points", r.Time_points.ToString(NFI));
            xe.SetAttribute("arrival_points", r.Arrival_points.ToString(NFI));
            xe.SetAttribute("departure_points", r.Departure_points.ToString(NFI));
            xe.SetAttribute("leading_points", r.Leading_points.ToString(NFI));
            xe.SetAttribute("leading_coeff", p.Leading_coefficient.ToString("0.000", NFI));
            xe.SetAttribute("started_ss", r.Started_ss != null ? r.Started_ss.ToString() : "");
            // A finish is written only together with a start.
            xe.SetAttribute("finished_ss", r.Finished_ss != null && r.Started_ss != null ? r.Finished_ss.ToString() : "");
            xe.SetAttribute("ss_time", r.Ss_Time_Dec_Hours > 0 ? r.Ss_Time.ToString() : "");
            xe.SetAttribute("finished_ss_rank", r.Finished_ss_rank.ToString(NFI));
            xe.SetAttribute("penalty", r.Penalty.ToString(NFI));
            // Only the manual points; the jump-the-gun points go to penalty_points_auto.
            xe.SetAttribute("penalty_points", p.Flight_data.Penalty_points.ToString(NFI));
            xe.SetAttribute("penalty_reason", r.Penalty_reason ?? "");
            xe.SetAttribute("penalty_auto", r.Penalty_auto.ToString(NFI));
            xe.SetAttribute("penalty_points_auto", r.Penalty_points_auto.ToString(NFI));
            xe.SetAttribute("penalty_reason_auto", r.Penalty_reason_auto);
        }
        #endregion Task scoring

        #region Hooks
        /// <summary>
        /// Goal ratio (pilots in goal over pilots flying) and the time after which no time points
        /// are given.
        /// </summary>
        protected virtual void CalculateGoalRatio(ref FsTaskScoreParams sp, ScoreFormulaParameter sfg, Participant[] ps)
        {
            // 12 in goal of 48 flying gives 0.25.
            sp.GoalRatio = sp.No_of_pilots_flying > 0 ? (double)sp.No_of_pilots_reaching_goal / sp.No_of_pilots_flying : 0.0;
            // A best time of 1 h gives 2 h, where the time-point curve reaches zero.
            sp.Max_time_to_get_time_points = sp.Best_time + Math.Sqrt(sp.Best_time);
        }

        /// <summary>
        /// 1.4 times the arrival weight; with nobody in goal, when the formula says so, 0.1 of
        /// the best distance over the task distance; twice that when the formula doubles it.
        /// </summary>
        protected virtual double CalculateLeadingWeight(FsTaskDefinition task_definition, ScoreFormulaParameter sfg, FsTaskScoreParams sp, double dummy_arr_weight)
        {
            // With an arrival weight of 0.0125, this gives 0.0175.
            double lw = dummy_arr_weight * 1.4;
            if (sp.No_of_pilots_reaching_goal == 0 && sfg.Use_proportional_leading_weight_if_nobody_in_goal && task_definition.TaskDistance > 0)
            {
                // With nobody in goal, a best of 60 km over a 100 km task gives 0.06, or 0.12 when
                // the formula doubles it.
                lw = sp.Best_dist / task_definition.TaskDistance * 0.1;
            }
            return sfg.Double_leading_weight ? 2 * lw : lw;
        }

        /// <summary>
        /// 1000 points times the day quality, shared by the weights.
        /// </summary>
        protected virtual FsTaskScoreParams CalculateAvailablePoints(FsTaskScoreParams sp)
        {
            // Day quality 0.8 and distance weight 0.6 give 480 points.
            sp.Available_points_distance = 1000 * sp.Day_quality * sp.Distance_weight;
            sp.Available_points_leading = 1000 * sp.Day_quality * sp.Leading_weight;
            sp.Available_points_arrival = 1000 * sp.Day_quality * sp.Arrival_weight;
            sp.Available_points_time = 1000 * sp.Day_quality * sp.Time_weight;
            sp.Available_points_departure = 0.0;
            return sp;
        }

        /// <summary>
        /// Does nothing in the base class; it runs only when the formula supports an elevated goal.
        /// </summary>
        protected virtual void ApplyElevatedGoalPenalty(FsTaskDefinition task_definition, Task t, Participant[] ps)
        {
        }

        /// <summary>
        /// Hours between the last start and the stop of the task.
        /// </summary>
        protected virtual double AvailableTimeStoppedTask(FsTaskState task_state, FsTaskScoreParams sp, Participant[] ps)
        {
            // A stop at 15:00 after a last start at 13:30 gives 1.5 h, or 90 minutes; without
            // either time the result is 0.
            if (sp.Last_start_time == null || task_state.TaskStopTime == null) return 0.0;
            return Math.Max(0.0, (task_state.TaskStopTime.Utc_time - sp.Last_start_time.Utc_time).TotalHours);
        }

        /// <summary>
        /// Lets a formula adjust its parameters to the task before scoring.
        /// </summary>
        protected virtual void cb_modScoreFormulaParameters(ref ScoreFormulaParameter sfg, ref FsTaskDefinition task_definition)
        {
        }

        /// <summary>
        /// Lets a formula write parameters it changed for the task into the task.
        /// </summary>
        protected virtual void cb_writeDynamicScoreFormulaParameters(ref ScoreFormulaParameter sfg, ref Task t)
        {
        }
        #endregion Hooks
    }
}
