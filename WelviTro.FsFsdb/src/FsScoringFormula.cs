/*
 * Wraps an FsScoreFormula element but keeps only its id attribute. A null element throws
 * ApplicationException, and a missing id leaves ID null.
 */
namespace WelviTro.FsFsdb {

using System.Xml;

public class FsScoringFormula {
	private string _id;

	public FsScoringFormula(XmlElement xe_FsScoreFormula) {
		string id = null;

		if (xe_FsScoreFormula == null)
			throw new System.ApplicationException("FsScoringFormula(XmlElement xe_FsScoreFormula): xe_FsScoreFormula cannot be null");

		if (xe_FsScoreFormula.HasAttribute("id")) {
			id = xe_FsScoreFormula.GetAttribute("id");
			_id = id;
		}
	}

	public string ID { get { return _id; } }

}
}
