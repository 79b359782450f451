/*
 * Gives typed access to one FsTask element of the document without copying it, and Use is the only
 * way to create an instance. TaskId and IsDirty read the element on each call. The dirty mark is
 * stored as a Dirty='1' attribute, so it travels with the XML. Td and ScoringFormula are built on
 * first access and cached, so later edits to those child elements are not seen, while TaskState
 * builds a new object every time.
 */
namespace WelviTro.FsFsdb {

using System;
using System.Xml;

public class FsTask {
	private XmlElement _xe_FsTask;
	private FsTaskDefinition	td_;
	private FsScoringFormula	sf_;

	public int TaskId {
		get {
			int task_id = 0;
			// A missing or non-numeric id yields 0.
			Int32.TryParse(_xe_FsTask.GetAttribute("id"), out task_id);
			return task_id;
		}
	}

	public string Tracklog_folder {
		get => _xe_FsTask.GetAttribute("tracklog_folder");
	}

	public FsTaskDefinition Td {
		get {
			if (td_ == null && _xe_FsTask != null) {
				XmlElement xe_FsTaskDefinition = _xe_FsTask.SelectSingleNode("FsTaskDefinition") as XmlElement;
				if (xe_FsTaskDefinition != null)
					td_ = FsTaskDefinition.Create(xe_FsTaskDefinition, ScoringFormulaXML);
			}
			return td_;
		}
	}

	public FsScoringFormula ScoringFormula {
		get {
			if (sf_ == null) {
				XmlElement xe_FsScoreFormula =
					_xe_FsTask.SelectSingleNode("FsScoreFormula") as XmlElement;
				if (xe_FsScoreFormula != null)
					sf_ = new FsScoringFormula(xe_FsScoreFormula);
			}
			return sf_;
		}
	}

	public XmlElement ScoringFormulaXML {
		get {
			return _xe_FsTask.SelectSingleNode("FsScoreFormula") as XmlElement;
		}
	}

	public FsTaskState TaskState {
		get {
			FsTaskState task_state = null;
			XmlElement xe_FsTaskState = null;

			if (_xe_FsTask != null)
				xe_FsTaskState =
				_xe_FsTask.SelectSingleNode("FsTaskState") as XmlElement;
			
			if (xe_FsTaskState != null && xe_FsTaskState != null)
				task_state = new FsTaskState(xe_FsTaskState);

			return task_state;
		}
	}

	private FsTask() {
	}

	public static FsTask Use(XmlElement xe_FsTask) {
		return new FsTask { _xe_FsTask = xe_FsTask };
	}

	public override string ToString() {
		string title = _xe_FsTask.GetAttribute("name");
		string dirty_flag = (IsDirty ? " *" : string.Empty);
		// Gives e.g. 'Name "title" (3) *', or the form without the quoted title when the name
		// attribute is empty; both forms read Td.Name, so they rely on a task definition being
		// present.
		if (title.Length > 0) {
			return string.Format("{0} \"{1}\" ({2}){3}",
				Td.Name, title, TaskId, dirty_flag);
		} else 
			return string.Format("{0} ({1}){2}",
				Td.Name, TaskId, dirty_flag);
	}

	public bool IsDirty {
		get {
			return _xe_FsTask.GetAttribute("Dirty") == "1";
		}
	}

	public void MarkAsDirty() {
		_xe_FsTask.SetAttribute("Dirty", "1");
	}
}
}
