/*
 * Builds competition participant objects from the FsParticipant elements of an Fsdb document, and
 * holds per-participant task scores for ranking. CompParticipants walks every participant element.
 * It rewrites non-ISO birthdays and padded custom attributes in the XML and clears
 * fsdb.Xdoc_saved, then passes each id to the private Get. Get reads the attributes, maps ISO 3166
 * nation codes to IOC codes and calls the full constructor. One ISO-to-IOC table, parsed from the
 * nations XML string by Iso2IocMap, is shared across that loop, while the public helpers parse it
 * again on each call. The second constructor, TaskScore and RankByPoints serve scoring rather than
 * loading.
 */
namespace WelviTro.FsFsdb{
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using WelviTro.QuaraVo;
using System.Collections;

public class CompParticipant : ParticipantWithPoints {
    public int Id;
    public String Name = "";
    public String Nation = "";
    public bool Female;
    public DateTime? Birthday; //Nullable type
    public String Glider = "";
    public String GliderMainColors = "";
    public String Sponsor = "";
    public String Fai_licence = "";
    public int? CivlId;
    /// <summary>
    /// Keyed by custom attribute name; Properties emits these values after the ten fixed columns,
    /// in the dictionary's enumeration order.
    /// </summary>
    public Dictionary<string,string> CustomAttributes;
    /// <summary>
    /// Set only by the scoring constructor; stays null for participants loaded from the document.
    /// </summary>
    private int[] _task_ids;
    private List<TaskScore> _task_scores;
    /// <summary>
    /// Filled from outside through Top_x_points; nothing in this class reads it.
    /// </summary>
    private double[] _top_x_points;

    public CompParticipant() { }

    public static CompParticipant[] CompParticipants(Fsdb fsdb, string nations) {
        const string date_format = "yyyy-MM-dd"; //due to localisation the standard .ToString() and DateTime.TryParse() cannot be used

        XmlElement xe_FsParticipants = fsdb.XE_FsParticipants();
        const string entry_str = "FsParticipant";
        XmlNodeList xnl_participants = xe_FsParticipants.SelectNodes(entry_str);
        // Sized to the element count, so the loop below fills one slot per FsParticipant element
        // in document order.
        CompParticipant[] participants = new CompParticipant[xnl_participants.Count];

        //Hash iso 3166-1 to ioc codes for conversion
        Hashtable iso_to_ioc_nations_codes = Iso2IocMap(nations);

        int k = 0;
        foreach (XmlElement xe_FsParticipant in xnl_participants)
        {
            string id_str = xe_FsParticipant.GetAttribute("id");

            //Fix dates that are not in ISO format (e.g. 28/10/1949 ==> 1949-10-28)
            DateTime? birthday;
            string birthdayStr = xe_FsParticipant.GetAttribute("birthday");
            DateTime birthdayDateTime;
            // Only a non-empty value that is not already exactly yyyy-MM-dd (invariant culture) is
            // reparsed. When Util.TryParseDate accepts it, the attribute is rewritten in ISO form,
            // or emptied if the parse yields null, and the document is flagged unsaved.
            if (!string.IsNullOrEmpty(birthdayStr) && !DateTime.TryParseExact(birthdayStr, date_format, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out birthdayDateTime))
                if (Util.TryParseDate(birthdayStr, out birthday))
                {
                    xe_FsParticipant.SetAttribute("birthday", birthday != null ? ((DateTime)birthday).ToString(date_format): "");
                    fsdb.Xdoc_saved = false;
                }

#region Check for spaces in the beginning or end of custom attributes
            string[] customAttributeNames = fsdb.GetParticipantsCustomAttributeNames();
            // Values are read before any renaming, so the trimmed value can be written under the
            // trimmed name.
            Dictionary<string, string> customAttributes = fsdb.GetParticipantCustomAttributes(customAttributeNames, int.Parse(id_str));
            foreach (String attributeName in customAttributeNames)
                if (attributeName.Trim().Length != attributeName.Length || customAttributes[attributeName].Trim().Length != customAttributes[attributeName].Length)
                {
                    fsdb.Competition_Participants_Change_CustomAttribute_name(attributeName, attributeName.Trim());
                    fsdb.SetParticipantCustomAttribute(int.Parse(id_str), attributeName.Trim(), customAttributes[attributeName].Trim());
                    fsdb.Xdoc_saved = false;
                }
#endregion

            // Reuses the table built once above rather than parsing the nations XML for each
            // participant.
            participants[k] = CompParticipant.Get(fsdb, int.Parse(id_str), iso_to_ioc_nations_codes);

            k++;
        }
        return participants;
    }

    /// <summary>
    /// Parses the nations XML on every call, then uppercases the code and swaps it for its IOC code
    /// when it is an ISO key; e.g. 'deu' becomes 'GER' if the table maps DEU to GER.
    /// </summary>
    public static String ToIocNationCode(String nation_code, string nations)
    {
        Hashtable iso_to_ioc_nations_codes = Iso2IocMap(nations);
        return ExtractNationCode(iso_to_ioc_nations_codes, nation_code);
    }

    public static String ResolveNationCode(Dictionary<string, string> attributes, string nations)
    {
        // Prefers a non-empty nat_code_ioc, falls back to nat_code_3166_a3 even when that is
        // empty, else uses an empty string; the result then goes through the ISO-to-IOC mapping.
        String nation_code = attributes.ContainsKey("nat_code_ioc") && !String.IsNullOrEmpty(attributes["nat_code_ioc"]) ? attributes["nat_code_ioc"] : attributes.ContainsKey("nat_code_3166_a3") ? attributes["nat_code_3166_a3"] : "";
        return ToIocNationCode(nation_code, nations);
    }

    /// <summary>
    /// Expects nations/nation elements carrying ISO3166_1_a3 and code attributes. The first entry
    /// for each ISO code wins. Pairs whose two codes are equal are skipped, since ExtractNationCode
    /// returns an unmapped code unchanged apart from case. Hashtable keys compare case-sensitively,
    /// which is why lookups uppercase first.
    /// </summary>
    private static Hashtable Iso2IocMap(string nations)
    {
        XmlDocument xmlNations = new XmlDocument();
        xmlNations.LoadXml(nations);
        XmlNodeList xnl_national_codes = xmlNations.SelectNodes("nations/nation");
        Hashtable iso_to_ioc_nations_codes = new Hashtable();
        foreach (XmlElement xe_nation in xnl_national_codes)
        {
            string iso = xe_nation.GetAttribute("ISO3166_1_a3");
            string ioc = xe_nation.GetAttribute("code");
            if (!iso_to_ioc_nations_codes.Contains(iso) && !iso.Equals(ioc))
                iso_to_ioc_nations_codes.Add(iso, ioc);
        }
        return iso_to_ioc_nations_codes;
    }

    /// <summary>
    /// Gives a blank participant with one null-valued entry per defined custom attribute name, so
    /// Properties yields a column for each; other fields keep their defaults.
    /// </summary>
    public static CompParticipant New(Fsdb fsdb) {
        string[] customAttributeNames = fsdb.GetParticipantsCustomAttributeNames();
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        foreach (String attributeName in customAttributeNames)
            attributes.Add(attributeName, null);
        return new CompParticipant { 
            CustomAttributes = attributes
        };
    }

    /// <summary>
    /// Public entry for a single participant: parses the nations XML and delegates to the private
    /// overload.
    /// </summary>
    public static CompParticipant Get(Fsdb fsdb, int participant_id, string nations) {
        Hashtable iso_to_ioc_nations_codes = Iso2IocMap(nations);

        return CompParticipant.Get(fsdb, participant_id, iso_to_ioc_nations_codes);
    }

    private static CompParticipant Get(Fsdb fsdb, int participant_id, Hashtable iso_to_ioc_nations_codes)
    {
        string[] customAttributeNames = fsdb.GetParticipantsCustomAttributeNames();
        Dictionary<string, string> attributes = fsdb.GetParticipantAttributes(participant_id);
        Dictionary<string, string> customAttributes = fsdb.GetParticipantCustomAttributes(customAttributeNames, participant_id);

        string nat_code_3166_a3 = attributes.ContainsKey("nat_code_3166_a3") ? attributes["nat_code_3166_a3"] : null;
        string nat_code_ioc = attributes.ContainsKey("nat_code_ioc") ? attributes["nat_code_ioc"] : null;
        // Only when no IOC code is stored but an ISO code is, the IOC code is derived and written
        // back onto the participant element, so later reads find it directly.
        if (String.IsNullOrEmpty(nat_code_ioc) && !String.IsNullOrEmpty(nat_code_3166_a3))
        {
            nat_code_ioc = ExtractNationCode(iso_to_ioc_nations_codes, nat_code_3166_a3);
            XmlElement xe_FsParticipant = fsdb.XE_FsParticipant(participant_id, true);
            xe_FsParticipant.SetAttribute("nat_code_ioc", nat_code_ioc); //Fix for the 2008, 2010, ... FS FSDB files and particiants
        }

        // Birthday stays null when the attribute is absent; otherwise whatever Util.TryParseDate
        // puts out is used.
        DateTime? birthday = null;
        if (attributes.ContainsKey("birthday"))
            Util.TryParseDate(attributes["birthday"], out birthday);

        // id and name are required, since the dictionary indexer throws KeyNotFoundException when
        // either is missing; optional attributes pass null instead.
        return new CompParticipant(
            int.Parse(attributes["id"]),
            attributes["name"],
            nat_code_ioc,
            attributes.ContainsKey("female") ? attributes["female"] : null,
            birthday,
            attributes.ContainsKey("glider") ? attributes["glider"] : null,
            attributes.ContainsKey("glider_main_colors") ? attributes["glider_main_colors"] : null,
            attributes.ContainsKey("sponsor") ? attributes["sponsor"] : null,
            attributes.ContainsKey("fai_licence") ? attributes["fai_licence"] : null,
            attributes.ContainsKey("CIVLID") ? attributes["CIVLID"] : null,
            customAttributes
        );
    }
    
    private static String ExtractNationCode(Hashtable iso_to_ioc_nations_codes, String nation_code)
    {
        // Null input returns null; any other code is uppercased and replaced by its IOC code only
        // when it is a key of the table.
        string theNatCode = nation_code?.ToUpper();
        if (theNatCode != null && iso_to_ioc_nations_codes.Contains(theNatCode))
            theNatCode = (String) iso_to_ioc_nations_codes[theNatCode];
        return theNatCode;
    }

    /// <summary>
    /// Loading constructor: female goes through Util.ParseBool and civlid through Int32.TryParse. A
    /// null or non-numeric CIVL id such as 'abc' therefore leaves CivlId null, while '12345' gives
    /// 12345.
    /// </summary>
    public CompParticipant(int id, string name, string nation, string female, DateTime? birthday, string glider, 
                            string glider_main_colors, string sponsor, string fai_licence, string civlid,
                            Dictionary<string, string> custom_attributes) {
        Id = id;
        Name = name;
        Nation = nation;
        bool female_bool = false;
        Util.ParseBool(female, out female_bool);
        Female = female_bool;
        Birthday = birthday;
        Glider = glider;
        GliderMainColors = glider_main_colors;
        Sponsor = sponsor;
        Fai_licence = fai_licence;
        int? civlIdInt = null;
        int id_civl_int = 0;
        if (Int32.TryParse(civlid, out id_civl_int))
            civlIdInt = id_civl_int;
        CivlId = civlIdInt;
        CustomAttributes = custom_attributes;
    }

    /// <summary>
    /// Scoring constructor: only Id, the task ids and an empty score list are set. CustomAttributes
    /// stays null, and Properties needs it, so Properties throws on such an object.
    /// </summary>
    public CompParticipant(int participantId, int[] task_ids) {
        Id = participantId;
        _task_ids = task_ids;
        _task_scores = new List<CompParticipant.TaskScore>();
    }

    /// <summary>
    /// Display row: ten fixed columns (id, name, nation, female, birthday, glider, colours,
    /// sponsor, FAI licence, CIVL id) followed by the custom values. String.Format renders a null
    /// Birthday as an empty string.
    /// </summary>
    public Object[] Properties
    {
        get {
            int id = Id;
            Object[] properties = new Object[10 + CustomAttributes.Count];
            properties[0] = id;
            properties[1] = Name;
            properties[2] = Nation;
            properties[3] = Female;
            properties[4] = String.Format("{0:yyyy-MM-dd}", Birthday);
            properties[5] = Glider;
            properties[6] = GliderMainColors;
            properties[7] = Sponsor;
            properties[8] = Fai_licence;
            properties[9] = CivlId;
            int cnt = 10;
            foreach (KeyValuePair<string, string> entry in CustomAttributes)
                properties[cnt++] = entry.Value;
            return properties;
        }
    }

    public override string ToString() {
        return string.Format("Id:\t{0}\r\nName:\t{1}\r\n",Id,Name);
    }

    public int[] TaskIds { get { return _task_ids; } }

    public List<TaskScore> TaskScores { get { return _task_scores; } }

    public double[] Top_x_points {
        get => _top_x_points;
        set => _top_x_points = value;
    }

    public class TaskScore {
        public int task_idx;
        public int task_id;

        /// <summary>
        /// Comparison delegates for List.Sort that put higher values first. Equal values compare as
        /// 0, and List.Sort is unstable, so tied scores may change order.
        /// </summary>
        public static int SortDescOnPoints(TaskScore x, TaskScore y) {
            if (x.points > y.points)
                return -1;
            if (x.points < y.points)
                return 1;
            return 0;
        }

        public static int SortDescOnRelativeScore(TaskScore x, TaskScore y) {
            if (x.relative_score > y.relative_score)
                return -1;
            if (x.relative_score < y.relative_score)
                return 1;
            return 0;
        }
        
        public Boolean counting = true;

        public double points;

        public double relative_score;

        public double counting_points;
    }
    
    /// <summary>
    /// Assigns competition-style ranks to a list already ordered by Points. Each entry is compared
    /// only with its predecessor, so equal points must be adjacent. Tied entries share the earlier
    /// rank, and the skipped ranks are added back at the next distinct score: points 100, 90, 90,
    /// 80 give ranks 1, 2, 2, 4.
    /// </summary>
    public static void RankByPoints(List<CompParticipant> participants)
    {
        int rank = 1;
        int missingRanks = 0;
        for (int i = 0; i < participants.Count; i++)
        {
            if (i > 0 && participants[i].Points == participants[i - 1].Points)
            {
                participants[i].Rank = participants[i - 1].Rank;
                missingRanks++; // Keep track of used ranks, since we use the same rank for all tied participants. So rank 3, 3, 5 is possible (but exactly the same number of participants will be missing).
            }
            else
            {
                rank += missingRanks;
                missingRanks = 0;
                participants[i].Rank = rank++;
            }
        }
    }
}
}
