/*
 * Loads competition participants from the Fsdb XML store into CompParticipant objects and exposes
 * each as a flat value array. CompParticipants first builds a lookup from ISO 3166 alpha-3 codes
 * to the nation codes in the Nations setting. It then tidies each participant's birthday attribute
 * in the XML and hands the participant id to Get. Get reads the stored and custom attributes,
 * rewrites an ISO nation code to its mapped code in the XML, and calls the full constructor. New
 * gives an empty participant carrying every custom attribute name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.Globalization;
using System.Xml;

using WelviTro.FsFsdb;
using WelviTro.QuaraVo;
using WelviTro.GaltaVo.Properties;

namespace WelviTro.GaltaVo {
    public class CompParticipant {
        public CompParticipant() {
        }

        /// <summary>
        /// Returns one participant per FsParticipant child, in document order, and may rewrite
        /// birthday and nation attributes in the XML along the way.
        /// </summary>
        static public CompParticipant[] CompParticipants(Fsdb fsdb) {
            XmlElement el = fsdb.XE_FsParticipants();
            string xpath = "FsParticipant";
            XmlNodeList nodes = el.SelectNodes(xpath);
            CompParticipant[] res = new CompParticipant[nodes.Count];

            // iso codes
            XmlDocument d = new XmlDocument();
            d.LoadXml(Settings.Default.Nations);
            XmlNodeList nations = d.SelectNodes("nations/nation");
            // The lookup holds only ISO codes that differ from their nation code, so ISO codes
            // already equal to their nation code are left as they are.
            Hashtable iso_to_ioc_nations_codes = new Hashtable();
            foreach (XmlElement n in nations) {
                String iso_a3 = n.GetAttribute("ISO3166_1_a3");
                String ioc_code = n.GetAttribute("code"); // not necessary ioc code
                // When the nations list repeats an ISO code, the first entry wins and later ones
                // are skipped, which also keeps Hashtable.Add from throwing on a duplicate key.
                if (!iso_to_ioc_nations_codes.Contains(iso_a3) &&
                    !iso_a3.Equals(ioc_code)) {
                    iso_to_ioc_nations_codes.Add(iso_a3, ioc_code);
                }
            }

            int i = 0;
            String id, birthday = null;
            DateTime maxdate = DateTime.MaxValue;
            foreach (XmlElement e in nodes) {
                id = e.GetAttribute("id");
                birthday = e.GetAttribute("birthday");
                // A birthday not already in yyyy-MM-dd form is re-parsed loosely and stored back
                // in that form, and the document is flagged as changed. For example, "03/15/1990"
                // under an en-US culture becomes "1990-03-15". A value that fails both parses is
                // left untouched.
                if (birthday != null && birthday.Length > 0) {
                    maxdate = DateTime.MaxValue;
                    if (!DateTime.TryParseExact(birthday,
                            "yyyy-MM-dd", Thread.CurrentThread.CurrentCulture,
                            DateTimeStyles.None, out maxdate)) {
                        if (DateTime.TryParse(birthday, out maxdate)) {
                            e.SetAttribute("birthday", maxdate.ToString("yyyy-MM-dd"));
                            fsdb.Xdoc_saved = false;
                        }
                    }
                }
                // Int32.Parse throws on an empty or non-numeric id attribute, which aborts the
                // whole load.
                res[i] = CompParticipant.Get(fsdb, iso_to_ioc_nations_codes, Int32.Parse(id));
                i++;
            }
            return res;
        }

        /// <summary>
        /// Every custom attribute name known to the database is given a null value, so Properties
        /// yields the same column count as for loaded participants. All other fields keep their
        /// defaults.
        /// </summary>
        static public CompParticipant New(Fsdb fsdb) {
            string[] all_custom_attributes = fsdb.GetParticipantsCustomAttributeNames();
            Dictionary<string, string> custom_attributes = new Dictionary<string, string>();
            foreach (string i in all_custom_attributes) {
                custom_attributes.Add(i, null);
            }
            CompParticipant res = new CompParticipant();
            res.CustomAttributes = custom_attributes;
            return res;
        }

        /// <summary>
        /// The "id" and "name" entries are read without a key check, so a participant missing
        /// either one makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        static private CompParticipant Get(Fsdb fsdb, Hashtable iso_to_ioc_nations_codes, int participant_id) {
            string[] all_custom_attributes = fsdb.GetParticipantsCustomAttributeNames();
            Dictionary<string, string> attributes = fsdb.GetParticipantAttributes(participant_id);
            Dictionary<string, string> custom_attributes =
                fsdb.GetParticipantCustomAttributes(all_custom_attributes, participant_id);

            string nat = attributes.ContainsKey("nat_code_3166_a3") ? attributes["nat_code_3166_a3"] : null;
            // if needed save it
            if (nat != null) {
                string nat32 = ExtractNationCode(iso_to_ioc_nations_codes, nat);
                // The mapped code is written back to the participant element, so the next load
                // finds the converted code already in place.
                if (nat != nat32) {
                    XmlElement p = fsdb.XE_FsParticipant(participant_id, true);
                    p.SetAttribute("nat_code_3166_a3", nat32);
                    nat = nat32;
                }
            }
            CompParticipant res = new CompParticipant(
                Int32.Parse(attributes["id"]),
                attributes["name"],
                nat,
                attributes.ContainsKey("female") ? attributes["female"] : null,
                attributes.ContainsKey("birthday") ? attributes["birthday"] : null,
                attributes.ContainsKey("glider") ? attributes["glider"] : null,
                attributes.ContainsKey("glider_main_colors") ? attributes["glider_main_colors"] : null,
                attributes.ContainsKey("sponsor") ? attributes["sponsor"] : null,
                attributes.ContainsKey("fai_licence") ? attributes["fai_licence"] : null,
                attributes.ContainsKey("CIVLID") ? attributes["CIVLID"] : null,
                custom_attributes);
            return res;
        }

        /// <summary>
        /// Returns the mapped code when the lookup has one, otherwise the input unchanged, null
        /// included.
        /// </summary>
        static private String ExtractNationCode(Hashtable iso_to_ioc_nations_codes, String nation_code) {
            String res = nation_code;
            if (nation_code != null && iso_to_ioc_nations_codes.Contains(nation_code)) {
                    res = (string) iso_to_ioc_nations_codes[nation_code];
            }
            return res;
        }

        public CompParticipant(int id,
            string name,
            string nat,
            string female,
            string birthday,
            string glider,
            string glider_main_colors,
            string sponsor,
            string fai_licence,
            string civlid, Dictionary<string, string> custom_attributes) {
            Id = id;
            Name = name;
            Nat = nat;
            bool b = false;
            // Female gets whatever value ParseBool writes to b.
            Util.ParseBool(female, out b);
            Female = b;
            DateTime? bday = null;
            DateTime day;
            // A null or unparseable birthday leaves Birthday null, because TryParse returns false.
            if (DateTime.TryParse(birthday, out day)) {
                bday = day;
            }
            Birthday = bday;
            Glider = glider;
            GliderMainColors = glider_main_colors;
            Sponsor = sponsor;
            Fai_licence = fai_licence;
            int? civl_id = null;
            int civl;
            // A missing or non-numeric CIVL id becomes null in the same way.
            if (Int32.TryParse(civlid, out civl)) {
                civl_id = civl;
            }
            CivlId = civl_id;
            CustomAttributes = custom_attributes;
        }

        /// <summary>
        /// Ten fixed columns come first, followed by the custom attribute values in the
        /// dictionary's enumeration order.
        /// </summary>
        public object[] Properties {
            get {
                int id = Id;
                object[] res = new object[10 + CustomAttributes.Count];
                res[0] = id;
                res[1] = Name;
                res[2] = Nat;
                res[3] = Female;
                // A null Birthday is formatted as an empty string.
                res[4] = string.Format("{0:yyyy-MM-dd}", Birthday);
                res[5] = Glider;
                res[6] = GliderMainColors;
                res[7] = Sponsor;
                res[8] = Fai_licence;
                res[9] = CivlId;
                int i = 10;
                foreach (KeyValuePair<string, string> d in CustomAttributes) {
                    res[i++] = d.Value;
                }
                return res;
            }
        }

        public override string ToString() {
            return string.Format("Id:\t{0}\r\nName:\t{1}\r\n", Id, Name);
        }

        public int Id;
        public string Name = "";
        public string Nat = "";
        public bool Female = false;
        public DateTime? Birthday = null;
        public string Glider = "";
        public string GliderMainColors = "";
        public string Sponsor = "";
        public string Fai_licence = "";
        public int? CivlId = null;

        public Dictionary<string, string> CustomAttributes;
    }
}
