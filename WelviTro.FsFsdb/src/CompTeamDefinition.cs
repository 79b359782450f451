/*
 * Holds one team definition: the attribute that groups participants, how many members count and
 * from which place. It writes itself into the competition XML as a GaltaVoTeamDefinition element.
 * Property setters raise Modified on any change, and both constructors clear it after assigning,
 * so it only reflects edits made later.
 */
namespace WelviTro.FsFsdb {
using System;
using System.Xml;
using WelviTro.QuaraVo;

public class CompTeamDefinition {
    private string _name;
    private string _attribute_name;
    private int _number_to_count;
    private int _first_to_count;

    /// <summary>
    /// Falls back to a name derived from the attribute when none is set. nat_code_ioc becomes
    /// 'Nation'; a 'ca:' prefix is dropped and the rest capitalised ('ca:club' gives 'Club'); any
    /// other name just has its first letter capitalised ('glider' gives 'Glider').
    /// </summary>
    public String Name {
        get {
            if (!string.IsNullOrEmpty(_name))
                return _name;
            if (!string.IsNullOrEmpty(_attribute_name)) {
                if (_attribute_name.Equals("nat_code_ioc"))
                    return "Nation";
                if (_attribute_name.StartsWith("ca:"))
                    return Char.ToUpper(_attribute_name[3]) + _attribute_name.Substring(4);
                return Char.ToUpper(_attribute_name[0]) + _attribute_name.Substring(1);
            }
            return "";
        }
        set {
            // Modified is OR-ed, so once raised it stays true until it is assigned false.
            Modified |= !value.Equals(_name);
            _name = value;
        }
    }

    /// <summary>
    /// Built from the attribute and the two counts, e.g. 'nat_code_ioc-3-1'; the name takes no part
    /// in it.
    /// </summary>
    public String DefinitionId => string.Format( "{0}-{1}-{2}", AttributeName, NumberToCount, FirstToCount);

    public string AttributeName {
        get => _attribute_name;
        set {
            Modified |= !value.Equals(_attribute_name);
            _attribute_name = value;
        }
    }

    public int NumberToCount {
        get => _number_to_count;
        set {
            Modified |= (value != _number_to_count);
            _number_to_count = value;
        }
    }

    public int FirstToCount {
        get => _first_to_count;
        set {
            Modified |= (value != _first_to_count);
            _first_to_count = value;
        }
    }

    public Boolean Modified {
        get;
        set;
    }

    public CompTeamDefinition(XmlNode xml) {

        XmlElement xe_GaltaVoTeamDefinition = xml as XmlElement;

        // A missing name reads as an empty string, which makes Name fall back to the derived form.
        // Counts that are absent or unparseable keep 0.
        Name = xe_GaltaVoTeamDefinition.GetAttribute("name");
        if (xe_GaltaVoTeamDefinition.HasAttribute("attribute"))
            AttributeName = xe_GaltaVoTeamDefinition.GetAttribute("attribute");

        int id;
        if (xe_GaltaVoTeamDefinition.HasAttribute("number_to_count") && 
            Util.ParseInt(xe_GaltaVoTeamDefinition.GetAttribute("number_to_count"), out id))
                NumberToCount = id;
        if (xe_GaltaVoTeamDefinition.HasAttribute("first_to_count") && 
            Util.ParseInt(xe_GaltaVoTeamDefinition.GetAttribute("first_to_count"), out id))
                FirstToCount = id;

        // The setters above raised Modified, so it is cleared to mark the freshly loaded state.
        Modified = false;
    }

    public CompTeamDefinition() {

        Name = "";
        NumberToCount = 3;
        FirstToCount = 1;
        Modified = false;
    }

    public XmlElement CreateXml(XmlElement xe_competition) {

        // Xml
        System.Globalization.NumberFormatInfo nfi = System.Globalization.NumberFormatInfo.InvariantInfo;

        XmlElement xe_comp_teams = xe_competition.SelectSingleNode("GaltaVoTeamDefinitions") as XmlElement;
        if (xe_comp_teams == null) {
            xe_comp_teams = xe_competition.OwnerDocument.CreateElement("GaltaVoTeamDefinitions");
            xe_competition.AppendChild(xe_comp_teams);
        }

        // Matching uses the Name getter, so a definition without an explicit name is found and
        // stored under its derived name. The old element is removed and a new one appended at the
        // end, so a saved definition moves to last place.
        XmlElement xe_comp_team = null;
        foreach (XmlElement xe_existing in xe_comp_teams.SelectNodes("GaltaVoTeamDefinition"))
            if (xe_existing.GetAttribute("name") == this.Name) {
                xe_comp_team = xe_existing;
                break;
            }
        if (xe_comp_team != null)
            xe_comp_teams.RemoveChild(xe_comp_team);

        xe_comp_team = xe_comp_teams.OwnerDocument.CreateElement("GaltaVoTeamDefinition");
        xe_comp_teams.AppendChild(xe_comp_team);

        // Xml attributes
        xe_comp_team.SetAttribute("name", this.Name);
        xe_comp_team.SetAttribute("attribute", this.AttributeName);
        xe_comp_team.SetAttribute("number_to_count", this.NumberToCount.ToString());
        xe_comp_team.SetAttribute("first_to_count", this.FirstToCount.ToString());

        return xe_comp_team;
    }

    public override string ToString() {
        return string.Format("{0}: Attribute: {1} / Counting: {2} / First to count: {3}",
           Name, AttributeName, NumberToCount, FirstToCount);
    }
}
}
