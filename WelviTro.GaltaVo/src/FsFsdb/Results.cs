/*
 * Finds cached result elements for a task, a whole competition or a team in the Fsdb's XML and
 * returns their version number. Each lookup is an XPath query; when the element is missing, the
 * scoring formula named by the relevant FsScoreFormula element is asked to create it, the query is
 * repeated and the document is marked unsaved. A result without a readable version gets version 1,
 * written both on the element and on its parent under an attribute name from Util.HashResultId.
 * ParticipantList instead returns a separate copy of the Fs document with a timestamp on its
 * participant list.
 */
using System;
using System.Collections.Generic;
using WelviTro.IfSfInterface;
using WelviTro.QuaraVo;
using System.Xml;

namespace WelviTro.FsFsdb {
	public static class Results {
		/// <summary>
		/// With task_only, the team result is read from the first task in task_ids only; otherwise
		/// it is keyed by the definition ID and the taskList string.
		/// </summary>
		public static int TeamResult(Fsdb fsdb, bool task_only, int[] task_ids, string taskList, CompTeamDefinition teamDef, bool ommit_attribute_name) {
			string query_string;
			if (task_only) {
				query_string = string.Format("FsTasks/FsTask[@id='{0}']/FsTeamResults/FsTeamResult[@id='{1}']", task_ids[0], teamDef.DefinitionId);
			}
			else {
				query_string = string.Format("FsTeamResults/FsTeamResult[@id='{0}' and @tasks='{1}']", teamDef.DefinitionId, taskList);
			}
			XmlElement fstr = fsdb.XE_FsCompetition().SelectSingleNode(query_string) as XmlElement;
			if (fstr == null) {
				XmlElement scorefomulaelm = fsdb.Xdoc.SelectSingleNode("Fs/FsCompetition/FsScoreFormula") as XmlElement;
				ISf sc = ScoringFormulaFactory.GetSf(scorefomulaelm.GetAttribute("id"), scorefomulaelm);
				sc.CreateTeamResults(fsdb, task_only, task_ids, taskList, teamDef, ommit_attribute_name);
				fstr = fsdb.XE_FsCompetition().SelectSingleNode(query_string) as XmlElement;
				fsdb.Xdoc_saved = false;
			}
			int version;
			// A version attribute that is missing and one that does not parse both fall through to
			// writing version 1.
			if (fstr.HasAttribute("version") && Util.ParseInt(fstr.GetAttribute("version"), out version)) {
				return version;
			}
			// else missing version - add it
			version = 1;
			fstr.SetAttribute("version", version.ToString());
			(fstr.ParentNode as XmlElement).SetAttribute(Util.HashResultId(teamDef.DefinitionId), version.ToString());
			fsdb.Xdoc_saved = false;
			return version;
		}
		public static int CompetitionResult(Fsdb fsdb, int[] taskIds, string taskList, List<int> filter, string resultId, string category_name, string filter_from_category, int top, bool normalize_1000, decimal discard_factor) {
			XmlElement scorefomulaelm = fsdb.Xdoc.SelectSingleNode("Fs/FsCompetition/FsScoreFormula") as XmlElement;
			ISf sc = ScoringFormulaFactory.GetSf(scorefomulaelm.GetAttribute("id"), scorefomulaelm);
			string query_string = "FsTaskResults/FsTaskResult[@id='" + resultId + "']";
			// Every listed task must have its own result under the same resultId before the
			// competition result is built; missing ones are made with that task's scoring formula,
			// not the competition's.
			foreach (int taskId in taskIds) {
				XmlElement fstr_t = fsdb.XE_FsTask(taskId).SelectSingleNode(query_string) as XmlElement;
				if (fstr_t == null) {
					XmlElement task_sfelm = fsdb.XE_FsTask(taskId).SelectSingleNode("FsScoreFormula") as XmlElement;
					ScoringFormulaFactory.GetSf(task_sfelm.GetAttribute("id"), task_sfelm).CreateTaskResults(fsdb, taskId, filter, resultId, category_name, filter_from_category);
					fsdb.Xdoc_saved = false;
				}
			}
			// A negative top means no limit and is stored as "all", so top = -1 and top = -5 share
			// one cached result.
			string topstr = top < 0 ? "all" : top.ToString();
			query_string = "FsCompetitionResults/FsCompetitionResult[@id='" + resultId
				+ "' and @top='" + topstr + "' and @tasks='" + taskList + "']";
			XmlElement fstr = fsdb.XE_FsCompetition().SelectSingleNode(query_string) as XmlElement;
			if (fstr == null) {
				sc.CreateCompetitionResults(fsdb, taskIds, taskList, filter, resultId, category_name, filter_from_category, top, normalize_1000, discard_factor);
				fstr = fsdb.XE_FsCompetition().SelectSingleNode(query_string) as XmlElement;
				fsdb.Xdoc_saved = false;
			}
			int version;
			if (fstr.HasAttribute("version") && Util.ParseInt(fstr.GetAttribute("version"), out version)) {
				return version;
			}
			// else missing version - add it
			version = 1;
			fstr.SetAttribute("version", version.ToString());
			(fstr.ParentNode as XmlElement).SetAttribute(Util.HashResultId(resultId), version.ToString());
			fsdb.Xdoc_saved = false;
			return version;
		}
		/// <summary>
		/// Uses the task's own FsScoreFormula; the filter and category arguments only matter when
		/// the result does not exist yet.
		/// </summary>
		public static int TaskResult(Fsdb fsdb, int taskId, List<int> filter, string resultId, string category_name, string filter_from_category) {
			string query_string = "FsTaskResults/FsTaskResult[@id='" + resultId + "']";
			XmlElement fstr = fsdb.XE_FsTask(taskId).SelectSingleNode(query_string) as XmlElement;
			if (fstr == null) {
				XmlElement scorefomulaelm = fsdb.XE_FsTask(taskId).SelectSingleNode("FsScoreFormula") as XmlElement;
				ISf sc = ScoringFormulaFactory.GetSf(scorefomulaelm.GetAttribute("id"), scorefomulaelm);
				sc.CreateTaskResults(fsdb, taskId, filter, resultId, category_name, filter_from_category);
				fstr = fsdb.XE_FsTask(taskId).SelectSingleNode(query_string) as XmlElement;
				fsdb.Xdoc_saved = false;
			}
			// it's there already, read its version
			int version;
			if (fstr.HasAttribute("version") && Util.ParseInt(fstr.GetAttribute("version"), out version)) {
				return version;
			}
			// else missing version - add it
			version = 1;
			fstr.SetAttribute("version", version.ToString());
			(fstr.ParentNode as XmlElement).SetAttribute(Util.HashResultId(resultId), version.ToString());
			fsdb.Xdoc_saved = false;
			return version;
		}
		public static XmlDocument ParticipantList(Fsdb fsdb) {
			XmlDocument xdoc = new XmlDocument();
			// Copying OuterXml into a new XmlDocument keeps the timestamp added below out of the
			// Fsdb's own document.
			xdoc.LoadXml(fsdb.Xdoc.SelectSingleNode("Fs").OuterXml);
			xdoc.InsertBefore(xdoc.CreateXmlDeclaration("1.0", "utf-8", null), xdoc.DocumentElement);
			XmlElement particip = xdoc.SelectSingleNode("/Fs/FsCompetition/FsParticipants") as XmlElement;
			particip.SetAttribute("ts", Time.TimeFormatedWithUtcOffset(DateTime.Now));
			return xdoc;
		}
	}
}
