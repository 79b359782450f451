/*
 * Builds result elements in the Fsdb XML from the points already stored in each task's FsResult
 * elements. CreateTaskResults ranks one task's scored pilots and writes an FsTaskResult.
 * CreateCompetitionResults reads the FsTaskResult elements with the same id from every listed
 * task, so the task results for that id have to exist first. It leaves the per-pilot counting of
 * tasks to CountTaskScores. CreateTeamResults groups participants by an attribute and sums chosen
 * pilots' FsResult points per task. Each method removes an earlier element with the same key
 * before appending the new one, and Child creates the container elements when they are missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using WelviTro.FsFsdb;
using WelviTro.QuaraVo;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// Task, competition and team results, built from the FsResult elements that task scoring
    /// wrote.
    /// </summary>
    public partial class Gap
    {
        /// <summary>
        /// FsTask/FsTaskResults/FsTaskResult[@id=resultId]: the scored pilots of the filter (all
        /// when the filter is empty), ranked among themselves.
        /// </summary>
        public void CreateTaskResults(Fsdb fsdb, int task_id, List<int> filter, string resultId, string category_name, string filter_from_category)
        {
            XmlElement xe_task = fsdb.XE_FsTask(task_id);
            List<TaskParticipant> tps = new List<TaskParticipant>();
            // Only participants that have an FsResult are read, so unscored pilots do not appear;
            // a null or empty filter keeps every scored pilot.
            foreach (XmlElement xe_p in xe_task.SelectNodes("FsParticipants/FsParticipant[FsResult]"))
            {
                int pid = int.Parse(xe_p.GetAttribute("id"));
                if (filter != null && filter.Count > 0 && !filter.Contains(pid)) continue;
                tps.Add(new TaskParticipant(pid, fsdb.GetTaskParticipantAttributes(task_id, pid)));
            }
            // Sorting comes before ranking because the output loop below writes the pilots in list
            // order, so the written order is the ranked order.
            tps.Sort(TaskParticipant.SortDescOnPointsAndStatus);
            TaskParticipant.RankByPoints(tps);

            XmlElement xe_results = Child(xe_task, "FsTaskResults");
            // An earlier result with this id is removed before the new one is appended, so calling
            // again replaces the result instead of adding a second one.
            XmlElement xe_old = xe_results.SelectSingleNode("FsTaskResult[@id=" + Util.GetXPathString(resultId) + "]") as XmlElement;
            if (xe_old != null) xe_results.RemoveChild(xe_old);
            XmlElement xe_result = (XmlElement)xe_results.AppendChild(xe_task.OwnerDocument.CreateElement("FsTaskResult"));
            xe_result.SetAttribute("id", resultId);
            // A null category name is written as an empty title.
            xe_result.SetAttribute("title", category_name ?? "");
            if (!string.IsNullOrEmpty(filter_from_category)) xe_result.SetAttribute("filter_from_category", filter_from_category);
            xe_result.SetAttribute("ts", Time.TimeFormatedWithUtcOffset(DateTime.Now));
            XmlElement xe_ps = (XmlElement)xe_result.AppendChild(xe_task.OwnerDocument.CreateElement("FsTaskResultParticipants"));
            foreach (TaskParticipant tp in tps)
            {
                tp.AppendResultXml(xe_ps);
            }
        }

        /// <summary>
        /// FsCompetition/FsCompetitionResults/FsCompetitionResult: each pilot's task points of
        /// the tasks' results with the same id. With a discard factor the pilot's best tasks count
        /// until (1 - factor) of the sum of the winners' points is reached (fixed total validity);
        /// top counts only the pilot's best tasks; normalize_1000 scales each task so that its
        /// winner has 1000 points.
        /// </summary>
        public void CreateCompetitionResults(Fsdb fsdb, int[] task_ids, string taskList, List<int> filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor)
        {
            // task_points maps task id to pilot id to that pilot's points in the task's
            // FsTaskResult with resultId; winner_points maps task id to the task's highest
            // FsResult points.
            Dictionary<int, Dictionary<int, double>> task_points = new Dictionary<int, Dictionary<int, double>>();
            Dictionary<int, double> winner_points = new Dictionary<int, double>();
            foreach (int task_id in task_ids)
            {
                Dictionary<int, double> points = new Dictionary<int, double>();
                XmlElement xe_task = fsdb.XE_FsTask(task_id);
                foreach (XmlElement xe_r in xe_task.SelectNodes("FsTaskResults/FsTaskResult[@id=" + Util.GetXPathString(resultId) + "]/FsTaskResultParticipants/FsTaskParticipantResult"))
                {
                    double p;
                    Util.ParseDouble(xe_r.GetAttribute("points"), out p);
                    // If a pilot id appears twice, the last points read win.
                    points[int.Parse(xe_r.GetAttribute("id"))] = p;
                }
                task_points[task_id] = points;
                // The task's validity is its winner's points among all its pilots, so that a
                // filter does not change the points a pilot counts.
                winner_points[task_id] = xe_task.SelectNodes("FsParticipants/FsParticipant/FsResult").Cast<XmlElement>()
                    .Select(xe => { double w; Util.ParseDouble(xe.GetAttribute("points"), out w); return w; }).DefaultIfEmpty(0.0).Max();
            }

            List<CompParticipant> cps = new List<CompParticipant>();
            // Every competition participant who passes the filter gets a row, even with no task
            // results at all.
            foreach (string id in fsdb.Competition_Participants_Get_ids())
            {
                int pid = int.Parse(id);
                if (filter != null && filter.Count > 0 && !filter.Contains(pid)) continue;
                CompParticipant cp = new CompParticipant(pid, task_ids);
                for (int i = 0; i < task_ids.Length; i++)
                {
                    double p;
                    // TryGetValue leaves p at 0 when the pilot has no result in this task, so a
                    // missing task counts as zero points.
                    task_points[task_ids[i]].TryGetValue(pid, out p);
                    double winner = winner_points[task_ids[i]];
                    // Normalising scales by the winner: with a winner of 800, a pilot's 600
                    // becomes 600 × 1000 / 800 = 750; a task whose winner has 0 is left unscaled.
                    if (normalize_1000 && winner > 0) p = p * 1000 / winner;
                    // task_idx keeps the position in task_ids, so the FsTask children written
                    // below follow the caller's task order whatever order the counting used.
                    cp.TaskScores.Add(new CompParticipant.TaskScore { task_idx = i, task_id = task_ids[i], points = p, relative_score = winner > 0 ? p / winner : 0.0 });
                }
                CountTaskScores(cp, winner_points, normalize_1000, discard_factor, top);
                cps.Add(cp);
            }
            cps.Sort(ParticipantWithPoints.SortDescOnPoints);
            CompParticipant.RankByPoints(cps);

            // The number of decimals comes from the score formula parameter, or 0 when there is
            // none.
            string pattern = Util.GetResultPattern(_scoreFormulaParameter != null ? _scoreFormulaParameter.Number_of_decimals_competition_results : (short)0);
            XmlElement xe_comp = fsdb.XE_FsCompetition();
            XmlElement xe_results = Child(xe_comp, "FsCompetitionResults");
            // A negative top is written as "all".
            string topstr = top < 0 ? "all" : top.ToString();
            // An old result is replaced only when id, top and tasks all match, so results that
            // differ in any of these are kept side by side.
            XmlElement xe_old = xe_results.SelectSingleNode("FsCompetitionResult[@id=" + Util.GetXPathString(resultId) + " and @top='" + topstr + "' and @tasks=" + Util.GetXPathString(taskList) + "]") as XmlElement;
            if (xe_old != null) xe_results.RemoveChild(xe_old);
            XmlElement xe_result = (XmlElement)xe_results.AppendChild(xe_comp.OwnerDocument.CreateElement("FsCompetitionResult"));
            xe_result.SetAttribute("id", resultId);
            xe_result.SetAttribute("top", topstr);
            xe_result.SetAttribute("tasks", taskList);
            xe_result.SetAttribute("title", category_name ?? "");
            if (!string.IsNullOrEmpty(filter_from_category)) xe_result.SetAttribute("filter_from_category", filter_from_category);
            xe_result.SetAttribute("normalized_1000", normalize_1000 ? "1" : "0");
            xe_result.SetAttribute("ftv_factor", discard_factor.ToString(NFI));
            xe_result.SetAttribute("ts", Time.TimeFormatedWithUtcOffset(DateTime.Now));
            foreach (CompParticipant cp in cps)
            {
                XmlElement xe_p = (XmlElement)xe_result.AppendChild(xe_comp.OwnerDocument.CreateElement("FsParticipant"));
                xe_p.SetAttribute("id", cp.Id.ToString());
                xe_p.SetAttribute("rank", cp.Rank.ToString());
                xe_p.SetAttribute("points", cp.Points.ToString(pattern, NFI));
                // Each task gets the pilot's points, the part that counted and a flag for whether
                // it counted.
                foreach (CompParticipant.TaskScore ts in cp.TaskScores.OrderBy(s => s.task_idx))
                {
                    XmlElement xe_t = (XmlElement)xe_p.AppendChild(xe_comp.OwnerDocument.CreateElement("FsTask"));
                    xe_t.SetAttribute("id", ts.task_id.ToString());
                    xe_t.SetAttribute("points", ts.points.ToString(pattern, NFI));
                    xe_t.SetAttribute("counting_points", ts.counting_points.ToString(pattern, NFI));
                    xe_t.SetAttribute("counting", ts.counting ? "1" : "0");
                }
            }
        }

        /// <summary>
        /// Marks the task scores that count and sums them into the pilot's points.
        /// </summary>
        private static void CountTaskScores(CompParticipant cp, Dictionary<int, double> winner_points, bool normalize_1000, decimal discard_factor, int top)
        {
            // Ranks the pilot's tasks best first by relative_score, with points breaking ties;
            // this copy sets the counting order and leaves cp.TaskScores as it is.
            List<CompParticipant.TaskScore> best = cp.TaskScores.OrderByDescending(s => s.relative_score).ThenByDescending(s => s.points).ToList();
            // Without a discard factor the budget is double.MaxValue, so it never runs out and
            // only top limits the counting.
            double validity_left = double.MaxValue;
            if (discard_factor > 0)
            {
                // The budget is (1 − factor) of the summed task validities, each validity being
                // 1000 when normalising. Example: winners 1000, 800 and 600 with a factor of 0.25
                // give 0.75 × 2400 = 1800.
                validity_left = (1 - (double)discard_factor) * winner_points.Values.Sum(w => normalize_1000 && w > 0 ? 1000 : w);
            }
            int counted = 0;
            foreach (CompParticipant.TaskScore ts in best)
            {
                double validity = normalize_1000 && winner_points[ts.task_id] > 0 ? 1000 : winner_points[ts.task_id];
                // A task counts while fewer than top tasks have counted (a top of 0 or less means
                // no limit) and some budget is left.
                ts.counting = (top <= 0 || counted < top) && validity_left > 0;
                ts.counting_points = 0.0;
                if (ts.counting)
                {
                    // The last task that fits counts only in part. Continuing the example in the
                    // order 1000, 600, 800: the first two count fully and leave 200, so the 800
                    // task counts 200 / 800 = 0.25 of its points. A task with zero validity counts
                    // fully and uses no budget.
                    double part = validity > 0 ? Math.Min(1.0, validity_left / validity) : 1.0;
                    ts.counting_points = ts.points * part;
                    validity_left -= validity * part;
                    counted++;
                }
            }
            // Top_x_points holds the counted points in best-first order, and the pilot's total is
            // their sum.
            cp.Top_x_points = best.Where(s => s.counting).Select(s => s.counting_points).ToArray();
            cp.Points = cp.Top_x_points.Sum();
        }

        /// <summary>
        /// Team results: pilots grouped by the team attribute (a participant attribute, else a
        /// custom attribute, named with or without "ca:");
        /// in each task the team counts the points of its pilots from place FirstToCount on,
        /// NumberToCount of them. With task_only the result goes to the first task.
        /// </summary>
        public void CreateTeamResults(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name)
        {
            Dictionary<string, List<int>> teams = new Dictionary<string, List<int>>();
            foreach (string id in fsdb.Competition_Participants_Get_ids())
            {
                int pid = int.Parse(id);
                string team;
                // A "ca:" prefix names a custom attribute by the text after the prefix.
                if (teamDef.AttributeName.StartsWith("ca:"))
                {
                    team = fsdb.Competition_Participant_CustomAttribute_Get(pid, teamDef.AttributeName.Substring(3));
                }
                else if (!fsdb.GetParticipantAttributes(pid).TryGetValue(teamDef.AttributeName, out team))
                {
                    // the team dialog names a custom attribute without the prefix
                    team = fsdb.Competition_Participant_CustomAttribute_Get(pid, teamDef.AttributeName);
                }
                // Participants with no team value, or an empty one, belong to no team.
                if (string.IsNullOrEmpty(team)) continue;
                if (!teams.ContainsKey(team)) teams[team] = new List<int>();
                teams[team].Add(pid);
            }

            // With task_only only the first task id is used, so task_ids must hold at least one
            // id.
            int[] tasks = task_only ? new int[] { task_ids[0] } : task_ids;
            XmlDocument xd = fsdb.Xdoc;
            // The result is built outside the tree and attached only after any old element has
            // been removed.
            XmlElement xe_team_result = xd.CreateElement("FsTeamResult");
            xe_team_result.SetAttribute("id", teamDef.DefinitionId);
            xe_team_result.SetAttribute("title", teamDef.Name);
            if (!task_only) xe_team_result.SetAttribute("tasks", taskList);
            xe_team_result.SetAttribute("ts", Time.TimeFormatedWithUtcOffset(DateTime.Now));
            List<KeyValuePair<XmlElement, double>> rows = new List<KeyValuePair<XmlElement, double>>();
            foreach (KeyValuePair<string, List<int>> team in teams)
            {
                XmlElement xe_team = xd.CreateElement("FsTeam");
                xe_team.SetAttribute("name", ommit_attribute_name ? team.Key : teamDef.Name + " " + team.Key);
                double total = 0;
                foreach (int task_id in tasks)
                {
                    List<KeyValuePair<int, double>> pilots = new List<KeyValuePair<int, double>>();
                    foreach (int pid in team.Value)
                    {
                        // A pilot is left out of the task when there is no FsResult or when
                        // ParseDouble returns false for its points.
                        XmlElement xe_r = fsdb.XE_FsTask(task_id).SelectSingleNode("FsParticipants/FsParticipant[@id='" + pid + "']/FsResult") as XmlElement;
                        double p;
                        if (xe_r != null && Util.ParseDouble(xe_r.GetAttribute("points"), out p)) pilots.Add(new KeyValuePair<int, double>(pid, p));
                    }
                    // Example: FirstToCount 2 and NumberToCount 3 over 900, 800, 700, 600 and 500
                    // skip the 900 and count 800 + 700 + 600 = 2100. A FirstToCount of 0 or 1
                    // starts at the best pilot.
                    List<KeyValuePair<int, double>> counting = pilots.OrderByDescending(kv => kv.Value)
                        .Skip(Math.Max(0, teamDef.FirstToCount - 1)).Take(teamDef.NumberToCount).ToList();
                    double task_total = counting.Sum(kv => kv.Value);
                    total += task_total;
                    XmlElement xe_t = (XmlElement)xe_team.AppendChild(xd.CreateElement("FsTask"));
                    xe_t.SetAttribute("id", task_id.ToString());
                    xe_t.SetAttribute("points", task_total.ToString(NFI));
                    foreach (KeyValuePair<int, double> kv in pilots.OrderByDescending(kv => kv.Value))
                    {
                        XmlElement xe_p = (XmlElement)xe_t.AppendChild(xd.CreateElement("FsParticipant"));
                        xe_p.SetAttribute("id", kv.Key.ToString());
                        xe_p.SetAttribute("points", kv.Value.ToString(NFI));
                        // A pilot is marked as counting when its id and points pair is among the
                        // counted entries.
                        xe_p.SetAttribute("counting", counting.Contains(kv) ? "1" : "0");
                    }
                }
                xe_team.SetAttribute("points", total.ToString(NFI));
                rows.Add(new KeyValuePair<XmlElement, double>(xe_team, total));
            }
            // Teams are sorted by total, highest first. A team whose total equals the one before
            // takes that team's rank, giving ranks such as 1, 2, 2, 4.
            rows.Sort((a, b) => b.Value.CompareTo(a.Value));
            for (int i = 0; i < rows.Count; i++)
            {
                bool tie = i > 0 && rows[i].Value == rows[i - 1].Value;
                rows[i].Key.SetAttribute("rank", tie ? rows[i - 1].Key.GetAttribute("rank") : (i + 1).ToString());
                xe_team_result.AppendChild(rows[i].Key);
            }

            // A task-only result goes under the first task, otherwise under the competition; an
            // old entry is matched by id and, for competition results, also by tasks.
            XmlElement xe_parent = task_only ? fsdb.XE_FsTask(task_ids[0]) : fsdb.XE_FsCompetition();
            XmlElement xe_results = Child(xe_parent, "FsTeamResults");
            string query = "FsTeamResult[@id=" + Util.GetXPathString(teamDef.DefinitionId) + (task_only ? "" : " and @tasks=" + Util.GetXPathString(taskList)) + "]";
            XmlElement xe_old = xe_results.SelectSingleNode(query) as XmlElement;
            if (xe_old != null) xe_results.RemoveChild(xe_old);
            xe_results.AppendChild(xe_team_result);
        }

        /// <summary>
        /// Returns the first child element with this name, creating and appending an empty one when
        /// there is none.
        /// </summary>
        private static XmlElement Child(XmlElement parent, string name)
        {
            XmlElement xe = parent.SelectSingleNode(name) as XmlElement;
            return xe ?? (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }
    }
}
