using System;
using System.Xml;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using WelviTro.QuaraVo;
using WelviTro.FsFsdb.Properties;
using WelviTro.FsGeo;
using System.Security.Cryptography;

namespace WelviTro.FsFsdb
{
	public partial class Fsdb
	{
		private static readonly int CurrentTemplateVersion = 1;
		private static readonly int MinimumImportTemplateVersion = 1;

		static readonly NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;

		private bool _disable_changed_handler = false;
		private string _fsdb_path;
		private XmlDocument _xdoc;
        private bool _xdoc_readonly = false;
		private DateTime _last_save_time_utc = DateTime.MinValue;
		/// <summary>
		/// SHA-256 hash of the fsdb file as last loaded from or saved to disk, used to
		/// distinguish a file which was merely touched from one whose content changed.
		/// </summary>
		private byte[] _last_save_content_hash = null;

		//===========================
		// Events
		//===========================		
		public event EventHandler Fsdb_changed;

        public XmlDocument Xdoc
        {
            get { return _xdoc; }
        }
        /// <summary>
        /// Get or set a flag that determines wether or not the xml document has been saved. 
        /// The flag is changed by setting it in this class whenever the document changes. 
        /// Can also be set in class users when the document have been saved to avoid setting it in this class, that is better than nothing.
        /// </summary>
        public Boolean Xdoc_saved { get; set; }


		//===========================
		// Exceptions
		//===========================
        internal class SaveFsdbException : ApplicationException
        {
            internal SaveFsdbException() : base() { }
            internal SaveFsdbException(string message) : base(message) { }
            internal SaveFsdbException(string message, Exception inner) : base(message, inner) { }
        }

		public class FsdbExternalConflictException : ApplicationException
		{
			public FsdbExternalConflictException() { }
			public FsdbExternalConflictException(string message) : base(message) { }
			public FsdbExternalConflictException(string message, Exception inner) : base(message, inner) { }
		}

		//===========================
		// Constructors
		//===========================
		public Fsdb()
		{
			_xdoc = new XmlDocument();
			_xdoc.AppendChild(_xdoc.CreateXmlDeclaration("1.0", "utf-8", null));
			
			XmlElement xe = _xdoc.CreateElement("Fs");
			xe.SetAttribute("version", "3.5");
			xe.SetAttribute("comment", "Supports only a single Fs element in a .fsdb file which must be the root element.");
			_xdoc.AppendChild(xe);
			
			xe = _xdoc.CreateElement("FsCompetition");
			xe.SetAttribute("id", "0");
			_xdoc.DocumentElement.AppendChild(xe);

			SetXmlDocumentEventHandlers(true);
		}

		/// <summary>
		/// Return a clone of this Fsdb but with the specified participants removed.
		/// </summary>
		/// <param name="participantIds"></param>
		/// <returns></returns>
		public Fsdb CloneWithFilter(List<int> participantIds)	
		{
			Fsdb fsdb = Fsdb.Copy(this);
			XmlDocument xdoc = fsdb.Xdoc;

			// A null or empty list keeps every participant. Otherwise FsParticipant elements
			// anywhere, including in tasks, are removed unless listed.
			if (participantIds != null && participantIds.Count > 0) 
			{
				foreach (XmlElement xeParticipant in xdoc.SelectNodes("//FsParticipant"))
				{
					int participantId = int.Parse(xeParticipant.GetAttribute("id"));
					if (!participantIds.Contains(participantId))
					{
						xeParticipant.ParentNode.RemoveChild(xeParticipant);
					}
				}
			}
			return fsdb;
		}



		/// <summary>
		/// Open a fsdb file
		/// </summary>
		/// <exception cref="ApplicationException">When the file could not be loaded.</exception>
		/// <param name="fsdb_path"></param>
		public static Fsdb Open(string fsdb_path)
		{
			try
			{
				Fsdb fsdb = new Fsdb();
				// Events stay off during Load so loading does not mark the document changed. The
				// saved flag is set afterward.
				fsdb.SetXmlDocumentEventHandlers(false);
				fsdb.Xdoc.Load(fsdb_path);
				fsdb.SetXmlDocumentEventHandlers(true);
				fsdb._fsdb_path = fsdb_path;
				fsdb._last_save_time_utc = File.GetLastWriteTimeUtc(fsdb_path);
				fsdb._last_save_content_hash = ComputeContentHash(fsdb_path);
				fsdb.Xdoc_saved = true;
				return fsdb;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(String.Format("FsDb.Open(string fsdb_path): Error loading '{0}'", fsdb_path), ex);
			}
		}


		public void Save()
		{
			this.Save(null, true);
		}

		public void SaveAs(string fsdb_path, bool overwrite)
		{
			Save(fsdb_path, overwrite);
		}

		/// <summary>
		/// Make an identical copy of another fsdb.
		/// </summary>
		/// <param name="fsdb"></param>
		public static Fsdb Copy(Fsdb fsdb)
		{
			Fsdb fsdb_copy = new Fsdb();
			
			fsdb_copy.SetXmlDocumentEventHandlers(false);
			fsdb_copy.Xdoc.RemoveAll();
			fsdb_copy.Xdoc.AppendChild(
				fsdb_copy.Xdoc.ImportNode(fsdb.Xdoc.DocumentElement, true));
			fsdb_copy.SetXmlDocumentEventHandlers(true);
			// The change handler setting is copied after the events were reattached, so the copy
			// behaves like the source from here on.
			fsdb_copy._disable_changed_handler = fsdb._disable_changed_handler;
			fsdb_copy._fsdb_path =  fsdb._fsdb_path;
			fsdb_copy._last_save_time_utc = fsdb._last_save_time_utc;
			fsdb_copy._last_save_content_hash =
				fsdb._last_save_content_hash != null
					? (byte[])fsdb._last_save_content_hash.Clone()
					: null;
			fsdb_copy._xdoc_readonly = fsdb._xdoc_readonly;
			fsdb_copy.Xdoc_saved = fsdb.Xdoc_saved;
			return fsdb_copy;
		}


		public string Fsdb_path { get { return _fsdb_path; } set { _fsdb_path = value; } }

		#region Participant

		/// <summary>
		/// Retrieve the names of all custom attributes used by Competition participants.
		/// </summary>
		/// <returns>Return a string array of the names.</returns>
		public string[] GetParticipantsCustomAttributeNames()
		{
			string xpath = "Fs/FsCompetition/FsParticipants/FsParticipant/FsCustomAttributes/FsCustomAttribute";
			XmlNodeList customAttributeNodes = _xdoc.SelectNodes(xpath);
			StringCollection customAttributeNames = new StringCollection();
			
			foreach (XmlElement customAttribute in customAttributeNodes)
			{
				string name = customAttribute.GetAttribute("name");
				if ((name.Length > 0) && !customAttributeNames.Contains(name))
				{
					customAttributeNames.Add(name);
				}
			}
			
			string[] arrCustomAttributeNames = new string[customAttributeNames.Count];
			customAttributeNames.CopyTo(arrCustomAttributeNames, 0);
			
			return arrCustomAttributeNames;
		}

		/// <summary>
		/// Get all attributes for the specified participant
		/// </summary>
		/// <param name="participant_id"></param>
		/// <returns>Return hashtable of values with all participant fields. It is not checked if values are null.
		/// When value is not present in Fsdb the key isn't in the Hastable.</returns>
		public Dictionary<string,string> GetParticipantAttributes(int participant_id)
		{
			string xpath =
				String.Format(@"//Fs[1]/FsCompetition[1]/FsParticipants[1]/FsParticipant[@id='{0}']/@*", participant_id);
			
			XmlNodeList nl = _xdoc.SelectNodes(xpath);
			Dictionary<string,string> hashtable = new Dictionary<string,string>();
			
			foreach (XmlAttribute xa in nl)
			{
				hashtable.Add(xa.Name, xa.Value);
			}
			
			return hashtable;
		}

		/// <summary>
		/// Get all custom attributes for the specified participant
		/// </summary>
		/// <param name="participant_id"></param>
		/// <returns>Return hashtable of participant custom attributes. 
		/// When an attribute value doesn't exists in Fsdb then the value is an empty string.
		/// </returns>
		public Dictionary<string,string> GetParticipantCustomAttributes(string[] custom_attribute_names,
			int participant_id)
		{
			Dictionary<string,string> customAttributes = new Dictionary<string,string>();
			
			// Populate hashtable with keys from attribute names
			foreach (string customAttributeName in custom_attribute_names)
			{
				// Every requested name is present in the result, with an empty string when the
				// participant has no value for it.
				customAttributes.Add(customAttributeName,"");
			}
			
			string xpath = String.Format(@"FsParticipant[@id='{0}']/FsCustomAttributes[1]/FsCustomAttribute",
				participant_id);
			
			XmlNodeList nl = XE_FsParticipants().SelectNodes(xpath);
			
			foreach (XmlElement xe in nl)
			{
				string name = xe.GetAttribute("name");
				string val = xe.GetAttribute("value");
				if (customAttributes.ContainsKey(name))
				{
					customAttributes[name] = val;
				}
			}
			
			return customAttributes;
		}

		/// <summary>
		/// Get all the values of the specified custom attribute from all participants.
		/// </summary>
		/// <param name="custom_attribute_name"></param>
		/// <returns>Return string array of the distinct attribute values</returns>
		public string[] GetParticipantsCustomAttributeValues(string custom_attribute_name)
		{
			List<string> customAttributeValues = new  List<string>();
			string xpath = String.Format(
				"//Fs[1]/FsCompetition[1]/FsParticipants[1]/FsParticipant/FsCustomAttributes[1]/FsCustomAttribute[@name={0}]/@value",
				Util.GetXPathString(custom_attribute_name));
			
			foreach (XmlAttribute xa in _xdoc.SelectNodes( xpath))
			{
				if (xa.Value.Length > 0)
				{
					if (!customAttributeValues.Contains(xa.Value))
					{
						customAttributeValues.Add(xa.Value);
					}
				}
			}
			
			string[] arrCustomAttributeValues = new string[customAttributeValues.Count];
			customAttributeValues.CopyTo(arrCustomAttributeValues, 0);
			
			return arrCustomAttributeValues;
		}

		/// <summary>
		/// Get all the nation code values from all participants.
		/// </summary>
		/// <returns>Return string array of the distinct nation codes</returns>
		public string[] Competition_Participants_Get_nation_code_values()
		{
			List<string> customAttributeValues = new  List<string>();
			
			foreach (XmlElement xe in XE_FsParticipants().SelectNodes("FsParticipant"))
			{
				string ioc = xe.GetAttribute("nat_code_ioc");
				if ((ioc != "") && !customAttributeValues.Contains(ioc))
				{
					customAttributeValues.Add(ioc);
				}
			}
			
			string[] arrCustomAttributeValues = new string[customAttributeValues.Count];
			customAttributeValues.CopyTo(arrCustomAttributeValues, 0);
			
			return arrCustomAttributeValues;
		}


		/// <summary>
		/// Remove competition participant.
		/// </summary>
		/// <param name="participant_id"></param>
		/// <returns>Return true when removing is successful or false when operaion failed.</returns>
		public bool RemoveParticipant(int participant_id)
		{
			string xpath = String.Format(
				"//Fs[1]/FsCompetition[1]/descendant::FsParticipant[@id='{0}']",
				participant_id);

			XmlNodeList nl = _xdoc.SelectNodes(xpath);
			// SelectNodes returns a list and never null here, so this returns true even when no
			// participant matched. Matching runs across the whole competition, including task
			// entries.
			if (nl == null)
			{
				return false;
			}
			
			foreach (XmlElement xe_p in nl)
			{
				// remove the participant element
				xe_p.ParentNode.RemoveChild(xe_p);
			}
			return true;
		}

		/// <summary>
		/// Insert new or update existing competition participant attributes.
		/// </summary>
		/// <param name="current_id">Id of the participant. The participant is created when not existing.</param>
		/// <param name="name"></param>
		/// <param name="birthday"></param>
		/// <param name="glider"></param>
		/// <param name="glider_main_colors"></param>
		/// <param name="fai_licence"></param>
		/// <param name="female"></param>
		/// <param name="nat_code_ioc"></param>
		/// <param name="sponsor">Can be null.</param>
		/// <param name="CIVLID">Can be null.</param>
		/// <param name="id">New id or null when not updating the id attribute.</param>
		public void SetParticipant(int current_id, string name,
			Nullable<DateTime> birthday, string glider,
			string glider_main_colors, string fai_licence, Nullable<bool> female, string nat_code_ioc,
			string sponsor, Nullable<int> CIVLID, Nullable<int> id)
		{
			// Write the the fields
			XmlElement xe_p = XE_FsParticipant(current_id, true);
			xe_p.SetAttribute("name", name);
			// Null birthday and null CIVLID are written as empty strings, and a null female is
			// written as "0".
			xe_p.SetAttribute("birthday", birthday != null ? ((DateTime)birthday).ToString("yyyy-MM-dd") : "");
			xe_p.SetAttribute("glider", glider);
			xe_p.SetAttribute("glider_main_colors", glider_main_colors);
			xe_p.SetAttribute("fai_licence", fai_licence);
			xe_p.SetAttribute("female", female != null && (bool)female ? "1" : "0");
			xe_p.SetAttribute("nat_code_ioc", nat_code_ioc);
			xe_p.SetAttribute("sponsor", sponsor);
			xe_p.SetAttribute("CIVLID", CIVLID != null ? ((int)CIVLID).ToString() : "");
			
			// Update the id
			if (id != null && ((int)id != current_id))
			{
				xe_p.SetAttribute("id", id.ToString());
				// Update the participant results aswell.
				string xpath = String.Format(
					"descendant::FsParticipant[@id='{0}']", current_id);
				foreach (XmlElement xe_r in XE_FsCompetition().SelectNodes(xpath))
				{
					xe_r.SetAttribute("id", id.ToString());
				}
			}
		}

		/// <summary>
		/// Add or remove a custom attribute for a participant in comp.
		/// </summary>
		/// <param name="participant_id"></param>
		/// <param name="custom_attribute_name"></param>
		/// <param name="custom_attribute_value">When custom_attribute_value == null the attribute is removed.</param>
		public void SetParticipantCustomAttribute(int participant_id,
			string custom_attribute_name,
			string custom_attribute_value)
		{
			XmlElement xe_participant = XE_FsParticipant(participant_id, false);
			
			// Create a new customAttributes element when not existing
			string xpath = "FsCustomAttributes";
			// XE_FsParticipant is called with create false. The missing FsCustomAttributes and
			// FsCustomAttribute are built detached and attached only at the end, so a removal
			// request never leaves an empty element behind.
			XmlElement xe_custom_attributes = xe_participant.SelectSingleNode(xpath) as XmlElement;
			
			if ((xe_custom_attributes == null) &&
				(custom_attribute_value != null))
			{
				xe_custom_attributes = _xdoc.CreateElement("FsCustomAttributes");
			}
			
			if (xe_custom_attributes == null)
			{
				return;
			}
			
			// Create a new custom attribute when not existing
			xpath = String.Format(
				"FsCustomAttribute[@name={0}]",
				Util.GetXPathString(custom_attribute_name));
			
			XmlElement xe_custom_attribute = xe_custom_attributes.SelectSingleNode(xpath) as XmlElement;
			
			if ((xe_custom_attribute == null) &&
				(custom_attribute_value != null))
			{
				xe_custom_attribute = _xdoc.CreateElement("FsCustomAttribute");
			}

			if (xe_custom_attribute == null)
			{
				return;
			}
			
			if (custom_attribute_value != null)
			{
				xe_custom_attribute.SetAttribute("name", custom_attribute_name);
				xe_custom_attribute.SetAttribute("value", custom_attribute_value);
			}
			else 
			{
				// Remove node...
				if (xe_custom_attribute.ParentNode != null)
				{
					xe_custom_attribute.ParentNode.RemoveChild(xe_custom_attribute);
					xe_custom_attribute = null;
				}
			}
			
			if ((xe_custom_attribute != null) && (xe_custom_attribute.ParentNode == null))
			{
				xe_custom_attributes.AppendChild(xe_custom_attribute);
			}
			
			// An FsCustomAttributes created for this call is attached only here, after its child
			// was added.
			if ((xe_custom_attributes != null) && (xe_custom_attributes.ParentNode == null))
			{
				xe_participant.AppendChild(xe_custom_attributes);
			}
		}


		/// <summary>
		/// Change the name of the custom atttribute on all participants.
		/// </summary>
		/// <param name="old_name"></param>
		/// <param name="new_name"></param>
		public void Competition_Participants_Change_CustomAttribute_name(string old_name, string new_name)
		{
			if (new_name == old_name)
			{
				return;
			}
			
			string xpath = String.Format(
				"FsParticipants/FsParticipant/FsCustomAttributes/FsCustomAttribute[@name={0}]",
				Util.GetXPathString(old_name));
			foreach (XmlElement xe in XE_FsCompetition().SelectNodes(xpath))
			{
				xe.SetAttribute("name", new_name);
			}
		}

		/// <summary>
		/// Remove custom attribute from all participants
		/// </summary>
		/// <param name="name"></param>
		public void Competition_Participants_Remove_CustomAttribute(string name)
		{
			string xpath = String.Format(
				"FsParticipants/FsParticipant/FsCustomAttributes/FsCustomAttribute[@name={0}]",
				Util.GetXPathString(name));
			foreach (XmlElement xe in XE_FsCompetition().SelectNodes(xpath))
			{
				xe.ParentNode.RemoveChild(xe);
			}
		}

		/// <summary>
		/// Get the ids of all competition participants matching the selector.
		/// Custom attributes are selected with the prefix "ca:" on the attribute name.
		/// </summary>
		/// <param name="selector"></param>
		/// <returns></returns>
		public List<int> Filter_Participants_By_Attribute(CompCategorySelector selector)
		{
			List<int> ids = new List<int>();
			foreach (XmlElement xe_p in Xdoc.SelectNodes("Fs/FsCompetition/FsParticipants[1]/FsParticipant"))
			{
				bool match = false;
				int participant_id = int.Parse(xe_p.GetAttribute("id"));
				string value = null;
				// A "ca:" prefix selects a custom attribute by the rest of the name. A missing one
				// compares as an empty string. All comparisons ignore case.
				if (selector.AttributeName.StartsWith("ca:"))
				{
					string ca_name = selector.AttributeName.Substring(3);
					value = GetParticipantCustomAttributes(new string[] { ca_name }, participant_id)[ca_name];
					if (value == null)
					{
						value = "";
					}
					value = value.ToLower();
				}
				else
				{
					value = xe_p.GetAttribute(selector.AttributeName).ToLower();
				}

				switch (selector.Comparator)
				{
					case CompCategorySelector.Comparators.equals:
						// equals matches any of the required values, while begins_with and
						// contains use the single RequiredValue.
						foreach (string required_value in selector.RequiredValues)
						{
							if (value.Equals(required_value.ToLower()))
							{
								match = true;
								break;
							}
						}
						break;
					case CompCategorySelector.Comparators.begins_with:
						match = value.StartsWith(selector.RequiredValue.ToLower());
						break;
					case CompCategorySelector.Comparators.contains:
						match = value.Contains(selector.RequiredValue.ToLower());
						break;
				}

				if (match)
				{
					ids.Add(participant_id);
				}
			}
			return ids;
		}

		/// <summary>
		/// Get all ids from competition participants
		/// </summary>
		/// <returns></returns>
		public string[] Competition_Participants_Get_ids()
		{
			XmlElement xe_ps = XE_FsParticipants();
			string xpath = "FsParticipant";
			XmlNodeList nl = xe_ps.SelectNodes(xpath);
			string[] ids = new string[nl.Count];
			
			for (int i = 0; i < ids.Length; ++i)
			{
				ids[i] = ((XmlElement)nl[i]).GetAttribute("id");
			}
			return ids;
		}
		/// <summary>
		/// Get int array of CIVLID attribute. Value is 0 if not specified.
		/// </summary>
		/// <returns></returns>
		public int[] Competition_Participants_Get_CIVL_ids()
		{
			XmlElement xe_ps = XE_FsParticipants();
			string xpath = "FsParticipant";
			XmlNodeList nl = xe_ps.SelectNodes(xpath);
			int[] ids = new int[nl.Count];

			for (int i=0; i < ids.Length; ++i)
			{
				if (((XmlElement)nl[i]).HasAttribute("CIVLID"))
				{
					Util.ParseInt(((XmlElement)nl[i]).GetAttribute("CIVLID"), out ids[i]);
				}
			}
			return ids;
		}

		/// <summary>
		/// Get the competition id for a participant represented by the CIVL Id or 0
		/// if no such participant exists.
		/// </summary>
		/// <param name="civl_id"></param>
		/// <returns></returns>
		public int Competition_Participants_Get_Id_For_CIVL_Id(int civl_id)
		{
			int id = 0;

			XmlElement xe_ps = XE_FsParticipants();
			string xpath = "FsParticipant";
			XmlNodeList nl = xe_ps.SelectNodes(xpath);
			
			// If several participants share the CIVL id, the last one wins. A value that does not
			// parse counts as no match only if ParseInt leaves 0.
			for (int i = 0; i < nl.Count; ++i)
			{
				if (((XmlElement)nl[i]).HasAttribute("CIVLID"))
				{
					int cid;
					Util.ParseInt(((XmlElement)nl[i]).GetAttribute("CIVLID"), out cid);
					if (cid == civl_id)
					{
						Util.ParseInt(((XmlElement)nl[i]).GetAttribute("id"), out id);
					}
				}
			}
			return id;
		}

		/// <summary>
		/// Get all competition participant ids that are selected with xpath on
		/// FsParticipant element
		/// </summary>
		/// <returns></returns>
		public string[] Competition_Participants_Get_ids(string xpath)
		{
			XmlElement xe_ps = XE_FsParticipants();
			// The caller's predicate is appended directly, for example "[@female='1']".
			xpath = "FsParticipant" + xpath;
			XmlNodeList nl = xe_ps.SelectNodes(xpath);
			string[] ids = new string[nl.Count];
			
			for (int i = 0; i < ids.Length; ++i)
			{
				ids[i] = ((XmlElement)nl[i]).GetAttribute("id");
			}
			return ids;
		}

		/// <summary>
		/// Get all custom attribute names in all competition participants
		/// </summary>
		/// <returns></returns>
		public string[] Competition_Participants_Get_CustomAttribute_names()
		{
			XmlElement xe_ps = Xdoc.SelectSingleNode("Fs[1]/FsCompetition[1]/FsParticipants[1]") as XmlElement;
			StringCollection sc = new StringCollection();
			
			if (xe_ps != null)
			{
				string xpath = "FsParticipant/FsCustomAttributes/FsCustomAttribute";
				foreach (XmlElement xe_ca in xe_ps.SelectNodes(xpath))
				{
					string name = xe_ca.GetAttribute("name");
					if ((name.Length > 0) && (!sc.Contains(name)))
					{
						sc.Add(name);
					}
				}
			}

			string[] keys = new string[sc.Count];
			sc.CopyTo(keys, 0);
			
			return keys;
		}

		/// <summary>
		/// Update participant attribute or - when value is null - remove attribute
		/// </summary>
		/// <param name="name"></param>
		/// <param name="value">Insert or update new attribute value or remove attribute when <c>null</c></param>
		private bool Competition_Participant_Set_attribute(XmlElement xe_FsParticipant,
		                                                   string name, string value)
		{
			// Write the value
			if (Settings.Default.GaltaVoParticipantRequiredAttributes.Contains(name))
			{
				xe_FsParticipant.SetAttribute(name, value);
			}
			else
			{
				if ((name == "notes") && (value != null))
				{
					// Insert as FsNotes element
					XmlElement xe_FsNotes = (XmlElement)xe_FsParticipant.SelectSingleNode("FsNotes");
					if (xe_FsNotes == null)
					{
						xe_FsNotes = _xdoc.CreateElement("FsNotes");
					}
					// AppendChild on an existing FsNotes moves it to the end. Earlier note text is
					// removed, so the new CDATA replaces it.
					xe_FsParticipant.AppendChild(xe_FsNotes);
					while (xe_FsNotes.HasChildNodes)
					{
						xe_FsNotes.RemoveChild(xe_FsNotes.FirstChild);
					}
					XmlCDataSection xcdata_value = _xdoc.CreateCDataSection(value);
					xe_FsNotes.AppendChild(xcdata_value);
				} 
				else 
				{	// Insert as FsCustomAttribute element
					XmlElement xe_FsCustomAttributes =
						(XmlElement)xe_FsParticipant.SelectSingleNode("FsCustomAttributes");
					
					if (xe_FsCustomAttributes == null)
					{
						xe_FsCustomAttributes = _xdoc.CreateElement("FsCustomAttributes");
						xe_FsParticipant.AppendChild(xe_FsCustomAttributes);
					}
					
					XmlElement xe_FsCustomAttribute =
						(XmlElement)xe_FsCustomAttributes.SelectSingleNode(
							"FsCustomAttribute[@name=" + Util.GetXPathString(name) + "]");
					
					if ((xe_FsCustomAttribute == null) && (value != null))
					{
						xe_FsCustomAttribute = _xdoc.CreateElement("FsCustomAttribute");
						xe_FsCustomAttributes.AppendChild(xe_FsCustomAttribute);
						xe_FsCustomAttribute.SetAttribute("name",name);
					}
					if (xe_FsCustomAttribute != null)
					{
						if (value != null)
						{
							xe_FsCustomAttribute.SetAttribute("value",value);
						}
						else
						{
							// Remove node...
							xe_FsCustomAttribute.ParentNode.RemoveChild(xe_FsCustomAttribute);
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Insert new or update existing competition participant attribute.
		/// </summary>
		/// <param name="participant_id"></param>
		/// <param name="name"></param>
		/// <param name="value">Null means don't write or remove the attribute</param>
		/// <returns></returns>
		public bool Competition_Participant_Set_attribute(int participant_id,
			string name, string value)
		{
			XmlElement xe_p = XE_FsParticipant(participant_id, false);
			Competition_Participant_Set_attribute(xe_p, name, value);
			return true;
		}

		/// <summary>
		/// Get all competition participant attribute values for the specified participant...
		/// </summary>
		/// <param name="participant_id"></param>
		/// <returns></returns>
		public Dictionary<string,string> Competition_Participant_Get_attributes(int participant_id)
		{
			XmlElement xe_p = XE_FsParticipant(participant_id, false);
			Dictionary<string, string> hashtable = new Dictionary<string, string>();
			foreach (XmlAttribute xa in xe_p.Attributes)
			{
				hashtable.Add(xa.Name, xa.Value);
			}
			return hashtable;
		}
		/// <summary>
		/// Get all values of the specefied custom attribute for participants in competition. 
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string[] Competition_Participants_Get_CustomAttribute_values(string name)
		{
			List<string> values = new List<string>();
			XmlElement xe_ps = XE_FsParticipants();
			string xpath = "FsParticipant/FsCustomAttributes/FsCustomAttribute[@name=" + Util.GetXPathString(name)+ "]";
			foreach (XmlElement xe_ca in
				xe_ps.SelectNodes(xpath))
			{
				string val = xe_ca.GetAttribute("value");
				if ((val.Length > 0) && (!values.Contains(val)))
				{
					values.Add(val);
				}
			}
			string[] sa = new string[values.Count];
			values.CopyTo(sa, 0);
			return sa;
		}

		/// <summary>
		/// Get the competition participant's custom attribute value
		/// </summary>
		/// <param name="participant_id">Participant id in comp</param>
		/// <param name="name">Custom attribute name</param>
		/// <returns>null when no custom attribute is present.</returns>
		public string Competition_Participant_CustomAttribute_Get(int participant_id, string name)
		{
			string ret = null;
			
			XmlElement xe_p = XE_FsParticipant(participant_id, false);
			xe_p = (XmlElement)xe_p.SelectSingleNode("FsCustomAttributes" +
				"/FsCustomAttribute[@name=" + Util.GetXPathString(name)+ "]");
			
			if (xe_p != null)
			{
				ret = xe_p.GetAttribute("value");
			}
			return ret;
		}

		#endregion //Participant

		//===============================
		// Task 
		//===============================

		/// <summary>
		/// Replace or remove the FsFlightDataNote element.
		/// </summary>
		/// <param name="xe_p">XmlElement of class FsParticipant</param>
		private void SetFsFlightDataNote(XmlElement xe_p, string note)
		{
			// Any existing note is always removed first, so null or empty clears it and a new
			// value replaces it.
			XmlElement xe_fldn =  (XmlElement)xe_p.SelectSingleNode("FsFlightDataNote");
			if (xe_fldn != null)
			{
				xe_fldn.ParentNode.RemoveChild(xe_fldn);
			}
			if ((note != null) && (note != ""))
			{
				xe_fldn = this.Xdoc.CreateElement("FsFlightDataNote");
				xe_p.AppendChild(xe_fldn);
				xe_fldn.SetAttribute("note", note);
			}
		}

		/// <summary>
		/// Replace or remove the FsFlightDataWarning element.
		/// </summary>
		/// <param name="xe_p">XmlElement of class FsParticipant</param>
		private void SetFsFlightDataWarning(XmlElement xe_p, string warning)
		{
			XmlElement xe_fldn =  (XmlElement)xe_p.SelectSingleNode("FsFlightDataWarning");
			if (xe_fldn != null)
			{
				xe_fldn.ParentNode.RemoveChild(xe_fldn);
			}
			if ((warning != null) && (warning != ""))
			{
				xe_fldn = this.Xdoc.CreateElement("FsFlightDataWarning");
				xe_p.AppendChild(xe_fldn);
				xe_fldn.SetAttribute("warning", warning);
			}
		}

		/// <summary>
		/// Set the flight data note of the task participant.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="note"></param>
		public void Task_Participant_FlightData_Set_Note(int task_id, int participant_id, string note)
		{
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, false);
			SetFsFlightDataNote(xe_p, note);
		}

		/// <summary>
		/// Set the flight data warning of the task participant.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="warning"></param>
		public void Task_Participant_FlightData_Set_Warning(int task_id, int participant_id, string warning)
		{
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, false);
			SetFsFlightDataWarning(xe_p, warning);
		}


		/// <summary>
		/// Remove all flight data from the task.
		/// </summary>
		/// <param name="task_id"></param>
		public void Task_Set_All_NYP(int task_id)
		{
			XmlElement xe_t = XE_FsTask(task_id);
			foreach (XmlElement xe_pr in
				xe_t.SelectNodes("FsParticipants/FsParticipant/FsResult"))
			{
				xe_pr.ParentNode.RemoveChild(xe_pr);
			}
			
			// remove participants in the task where the tracklog was removed.
			foreach (XmlElement xe_p in 
				xe_t.SelectNodes("FsParticipants/FsParticipant"))
			{
				XmlElement xe_fd = (XmlElement)xe_p.SelectSingleNode("FsFlightData");
				XmlElement xe_fdn = (XmlElement)xe_p.SelectSingleNode("FsFlightDataNote");	
				XmlElement xe_rp = (XmlElement)xe_p.SelectSingleNode("FsResultPenalty");
				
				// Remove stale participants or remove obsolete FsFlightdata child element
				if ((xe_fd != null) && (xe_fd.GetAttribute("tracklog_filename").Length > 0))
				{
					if ((xe_rp == null) && (xe_fdn == null))
					{
						// ready for removal
						xe_p.ParentNode.RemoveChild(xe_p);
					} 
					else 
					{
						// remove obsolete FsFlightData
						xe_p.RemoveChild(xe_fd);
					}
				}
			}
			RemoveResultsFromTask(xe_t);
		}

		/// <summary>
		/// Remove the participant from the task and remove the results of the task.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		public void Task_Participant_FlightData_Set_NYP(int task_id, int participant_id)
		{
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, false);
			if (xe_p != null)
			{
				// Removing the participant also removes its note and penalty.
				xe_p.ParentNode.RemoveChild(xe_p);
				RemoveResultsFromTask(task_id);
			}
		}

		/// <summary>
		/// Mark the task participant as absent by removing flight data, penalties and results.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="note"></param>
		public void Task_Participant_FlightData_Set_ABS(int task_id, int participant_id, string note)
		{
			// The participant is created if absent, so an absent mark is kept even without earlier
			// data. This participant's FsResult is removed, and task and competition results are
			// removed as well.
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, true);
			string xpath = "FsFlightData";
			foreach (XmlNode xn_fd in xe_p.SelectNodes(xpath))
			{
				xn_fd.ParentNode.RemoveChild(xn_fd);
			}
			xpath = "FsResultPenalty";
			foreach (XmlNode xn_rp in xe_p.SelectNodes(xpath))
			{
				xn_rp.ParentNode.RemoveChild(xn_rp);
			}
			SetFsFlightDataNote(xe_p, note);
			xpath = "FsResult";
			foreach (XmlNode xn_r in xe_p.SelectNodes(xpath))
			{
				xn_r.ParentNode.RemoveChild(xn_r);
			}
			RemoveResultsFromTask(task_id);
		}

		/// <summary>
		/// Mark the task participant as did not fly by replacing the flight data with an empty
		/// FsFlightData element. Also remove all results.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="note"></param>
		public void Task_Participant_FlightData_Set_DNF(int task_id, int participant_id, string note)
		{
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, true);
			XmlElement xe_fd = xe_p.SelectSingleNode("FsFlightData") as XmlElement;
			if (xe_fd != null)
			{
				xe_fd.ParentNode.RemoveChild(xe_fd);
			}
			// An empty FsFlightData marks did not fly, unlike ABS, which has no flight data
			// element.
			xe_fd = xe_p.AppendChild(this._xdoc.CreateElement("FsFlightData")) as XmlElement;
			SetFsFlightDataNote(xe_p, note);
			RemoveResultsFromTask(task_id);
		}
		
		/// <summary>
		/// Update FsFlightData element. When no such element exists a new
		/// FsFlightData element is created and appended to the FsParticipant owning
		/// the task/participant combination.
		/// Also remove all results.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="distance">Distance in meters.</param>
		/// <param name="flown_ss_dist"></param>
		/// <param name="started_ss"></param>
		/// <param name="finished_ss"></param>
		/// <param name="finished_task"></param>
		/// <param name="tracklog_filename"></param>
		/// <param name="iv0"></param>
		/// <param name="note"></param>
		public XmlElement Task_Participant_FlightData_Set_DF(int task_id,
			int participant_id,
			double distance,
			double flown_ss_dist,
			Time started_ss,
			Time finished_ss,
			Time finished_task,
			string tracklog_filename,
			int iv0, string note)
		{
			// This is the short form. Bonus distance equals distance, and the altitude, tracklog
			// point, deadline and goal values are left at zero or null, so those optional
			// attributes are not written.
			return Task_Participant_FlightData_Set_DF2(task_id, participant_id, distance, distance, flown_ss_dist,
			                                           started_ss, finished_ss, 0, finished_task, tracklog_filename,
			                                           (int) iv0, 0.0, note, 0, 0, 0, null, null, null, 0, null, null);
		}

		
		/// <summary>
		/// Update FsFlightData element. When no such element exists a new
		/// FsFlightData element is created and appended to the FsParticipant owning
		/// the task/participant combination.
		/// Also remove all results.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="distance">Distance in meters.</param>
		/// <param name="bonus_distance"></param>
		/// <param name="flown_ss_distance"></param>
		/// <param name="started_ss"></param>
		/// <param name="finished_ss"></param>
		/// <param name="alt_at_ess"></param>
		/// <param name="finished_task"></param>
		/// <param name="tracklog_filename"></param>
		/// <param name="iv0"></param>
		/// <param name="d_iv_1s"></param>
		/// <param name="note"></param>
		public XmlElement Task_Participant_FlightData_Set_DF2(int task_id,
		                                                      int participant_id,
		                                                      Double distance,
		                                                      Double bonus_distance,
		                                                      Double flown_ss_distance,
		                                                      Time started_ss,
		                                                      Time finished_ss,
		                                                      short alt_at_ess,
		                                                      Time finished_task,
		                                                      string tracklog_filename,
		                                                      int iv0,
		                                                      double d_iv_1s,
		                                                      string note,
		                                                      Int32 max_alt,
		                                                      short alt,
		                                                      short bonus_alt, 
		                                                      Double? last_tracklog_point_distance,
		                                                      Double? bonus_last_tracklog_point_distance,
		                                                      Time last_tracklog_point_time,
		                                                      short last_tracklog_point_alt,
		                                                      bool? landed_before_deadline,
		                                                      bool? reachedGoal
		                                                      )
		{
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, true);
			
			XmlElement xe_fd = (XmlElement)xe_p.SelectSingleNode("FsFlightData");
			if (xe_fd != null)
			{
				xe_fd.ParentNode.RemoveChild(xe_fd);
			}
			
			xe_fd = (XmlElement)xe_p.AppendChild(
				this._xdoc.CreateElement("FsFlightData"));
			
			// Distances come in as meters, are rounded up to a whole meter and are stored as
			// kilometers with three decimals, so 12345.2 m is written as "12.346". Ceiling means a
			// pilot is never credited with less than the distance actually flown.
			xe_fd.SetAttribute("distance", (System.Math.Ceiling(distance)/1000.0).ToString("0.000", NFI));
			xe_fd.SetAttribute("bonus_distance", (System.Math.Ceiling(bonus_distance) / 1000.0).ToString("0.000", NFI));
			xe_fd.SetAttribute("flown_ss_distance", (System.Math.Ceiling(flown_ss_distance)/1000.0).ToString("0.000", NFI));
			xe_fd.SetAttribute("started_ss", started_ss != null ? started_ss.ToString() : "");
			// finished_ss is written only when started_ss is also present, so a stored end of
			// speed section always has a matching start.
			xe_fd.SetAttribute("finished_ss",
				(started_ss != null) && (finished_ss != null) ? finished_ss.ToString() : "");
			xe_fd.SetAttribute("altitude_at_ess", alt_at_ess.ToString("#0"));
			xe_fd.SetAttribute("finished_task", finished_task != null ? finished_task.ToString() : "");
			xe_fd.SetAttribute("tracklog_filename", tracklog_filename);
			xe_fd.SetAttribute("iv0", iv0.ToString("#0"));
			xe_fd.SetAttribute("d_iv_1s", d_iv_1s.ToString("#0.00000", NFI));
			// This timestamp records when the flight data was written. It uses local time with the
			// UTC offset, not the task time.
			xe_fd.SetAttribute("ts", Time.TimeFormatedWithUtcOffset(DateTime.Now));

			xe_fd.SetAttribute("alt", alt.ToString("#0"));
			xe_fd.SetAttribute("bonus_alt", bonus_alt.ToString("#0"));
			xe_fd.SetAttribute("max_alt", max_alt.ToString("#0"));
			// The last tracklog point values are written only when both a distance and a time are
			// given. The bonus distance is additionally written only when it is non-null.
			if (last_tracklog_point_distance != null && last_tracklog_point_time != null)
			{
				xe_fd.SetAttribute("last_tracklog_point_distance", (System.Math.Ceiling((double)last_tracklog_point_distance) / 1000.0).ToString("0.000", NFI));
			   if (bonus_last_tracklog_point_distance != null)
					xe_fd.SetAttribute("bonus_last_tracklog_point_distance", (System.Math.Ceiling((double)bonus_last_tracklog_point_distance) / 1000.0).ToString("0.000", NFI));
				xe_fd.SetAttribute("last_tracklog_point_time", last_tracklog_point_time != null ? last_tracklog_point_time.ToString() : "");
				xe_fd.SetAttribute("last_tracklog_point_alt", last_tracklog_point_alt.ToString("#0"));
			}
			if (landed_before_deadline != null)
				xe_fd.SetAttribute("landed_before_deadline", (bool)landed_before_deadline ? "1" : "0");
            if (reachedGoal != null)
				xe_fd.SetAttribute("reachedGoal", (bool)reachedGoal ? "1" : "0");

			
			SetFsFlightDataNote(xe_p, note);
			// Any change to flight data makes the task results and all competition results stale,
			// so they are removed before returning.
			RemoveResultsFromTask(task_id);
			return xe_fd;
		}

		//===========================
		// Task and Competition results methods
		//===========================

		/// <summary>
		/// Set the scored_with_mter attribute on the flight data of the specified task participant.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="mter"></param>
		public void Task_Participant_FlightData_Set_ScoredWithMter(int task_id,
			int participant_id, TimeSpan mter)
		{
			// Set Max end speed calculated after the task was scored...
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, false);
			if (xe_p == null)
			{
				return;
			}
			XmlElement xe_fd = (XmlElement)xe_p.SelectSingleNode("FsFlightData");
			if ( xe_fd == null )
			{
                return;
            }
            // A zero TimeSpan removes the attribute. Hours are total hours, so 26 hours is written
            // as "26:00:00".
            if (mter != TimeSpan.Zero)
			{
				xe_fd.SetAttribute("scored_with_mter",
					string.Format("{0:00}:{1:00}:{2:00}",
						(int)mter.TotalHours, mter.Minutes, mter.Seconds));
			}
			else
			{
				xe_fd.RemoveAttribute("scored_with_mter");
			}
		}

		/// <summary>
		/// Update FsParticipantPenalty with new values for the FsParticipant identified with task and
		/// participant ids.
		/// </summary>
		/// <param name="task_id"></param>
		/// <param name="participant_id"></param>
		/// <param name="penalty"></param>
		/// <param name="penalty_points"></param>
		/// <param name="penalty_reason"></param>
		public void Task_Participant_FlightData_Set_penalty(int task_id,
			int participant_id, double penalty, double penalty_points, string penalty_reason)
		{
			XmlElement xe_p = XE_FsParticipant(task_id, participant_id, true);
			XmlElement xe_rp = (XmlElement)xe_p.SelectSingleNode("FsResultPenalty");
			
			// A penalty element exists only while at least one of the two values is non-zero.
			// Setting both to zero removes it.
			if ((penalty != 0.0) || (penalty_points != 0.0))
			{
				if (xe_rp == null)
				{
					xe_rp = (XmlElement)xe_p.AppendChild(
						this._xdoc.CreateElement("FsResultPenalty"));
				}
				xe_rp.SetAttribute("penalty",         penalty.ToString("G", NFI));
				xe_rp.SetAttribute("penalty_points",  penalty_points.ToString("G", NFI));
				xe_rp.SetAttribute("penalty_reason", penalty_reason);
			}
			else
			{
				if (xe_rp != null)
				{
					xe_p.RemoveChild(xe_rp);
				}
			}
			
			RemoveResultsFromTask(task_id);
		}

		/// <summary>
		/// Remove results from a task
		/// </summary>
		/// <param name="xe_task"></param>
		public void RemoveResultsFromTask(XmlElement xe_task)
		{
			// Remove FsResult elements from all participants...
			foreach (XmlElement xe_r in
				xe_task.SelectNodes("FsParticipants/FsParticipant/FsResult"))
			{
				xe_r.ParentNode.RemoveChild(xe_r);
			}

			XmlElement xe_ps = (XmlElement)xe_task.SelectSingleNode("FsTaskScoreParams");
			if (xe_ps != null)
			{
				xe_ps.ParentNode.RemoveChild(xe_ps);
			}

			XmlNode xn_tr = xe_task.SelectSingleNode("FsTaskResults");
			if (xn_tr != null)
			{
				// Only the result children are removed. The containers and their attributes stay.
				foreach (XmlElement xe_tr2 in xn_tr.SelectNodes("FsTaskResult"))
					xn_tr.RemoveChild(xe_tr2);
			}

			XmlNode xn_team = xe_task.SelectSingleNode("FsTeamResults");
			if (xn_team != null)
			{
				foreach (XmlElement xe_team2 in xn_team.SelectNodes("FsTeamResult"))
					xn_team.RemoveChild(xe_team2);
			}
			RemoveAllCompetitionResults();

            this.Xdoc_saved = false;
		}

		public void RemoveAllCompetitionResults()
		{
			// Remove competition and team results...
			XmlNode results = XE_FsCompetition().SelectSingleNode("FsCompetitionResults");

			if (results != null)
			{
                foreach (XmlElement result in results.SelectNodes("FsCompetitionResult"))
					results.RemoveChild(result);
			}

			XmlNode team_results = XE_FsCompetition().SelectSingleNode("FsTeamResults");

			if (team_results != null)
			{
				foreach (XmlElement xe_team in team_results.SelectNodes("FsTeamResult"))
					team_results.RemoveChild(xe_team);
			}
			this.Xdoc_saved = false;
		}
		/// <summary>
		/// Determine if the task is one of the tasks of the result.
		/// </summary>
		/// <param name="result">XmlElement of class FsCompetitionResult or FsTaskResult</param>
		/// <param name="task">XmlElement of class FsTask</param>
		private bool ResultContainsTask(XmlElement result, XmlElement task)
		{
			string task_id = task.GetAttribute("id");
			// Task ids in the tasks attribute are separated by ';' and compared as exact strings.
			foreach (string id in result.GetAttribute("tasks").Split(';'))
			{
				if (id.Equals(task_id)) return true;
			}
			return false;
		}
		/// <summary>
		/// Remove results from a task
		/// </summary>
		/// <param name="task_id"></param>
		public void RemoveResultsFromTask(int task_id)
		{
			RemoveResultsFromTask(XE_FsTask(task_id));
		}

		/// <summary>
		/// Remove results from all tasks
		/// </summary>
		private void RemoveAllResults()
		{
			int[] ia = GetTaskIds();
			foreach (int task_id in ia)
			{
				RemoveResultsFromTask(task_id);
			}
		}

		/// <summary>
		/// Set the dirty attribute for the task identified by the task id parameter.
		/// </summary>
		/// <param name="task_id"></param>
		public void SetTaskDirty(int task_id)
		{
			XE_FsTask(task_id).SetAttribute("Dirty", "1");
		}


		//===========================
		// Get Data
		//===========================
		#region Get Data

		/// <summary>
		/// Get the turnpoints used in the comp. No duplicates.
		/// </summary>
		/// <returns></returns>
		public List<Geopoint> GetUniqueListOfTpsUsed()
		{
			List<Geopoint> gps = new List<Geopoint>();
			
			string xpath = String.Format("//FsTurnpoint");
			foreach (XmlElement xe_tp in this.Xdoc.SelectNodes(xpath))
			{
				GeoUtil.PositionType position_type;
				Turnpoint tp = new Turnpoint(xe_tp.OuterXml, out position_type);

				bool doNotAdd = false;
				foreach (Geopoint gp in gps)
				{
					// Names are compared ignoring case, so the first turnpoint seen with a given
					// name is the one kept.
					if (gp.Name.ToLower() == tp.Name.ToLower())
					{
						doNotAdd = true;
						break;
					}
				}
				if (!doNotAdd)
				{
					gps.Add(tp.Geopoint);
				}
			}
			return gps;
		}
		
		/// <summary>
		/// Retrieve the names of all task ids in a Fsdb. (Usually only used in midify mode.)
		/// </summary>
		/// <returns>Returns an integer array of task ids.</returns>
		public int[] GetTaskIds()
		{
			string xp_tasks = String.Format("FsTasks/FsTask/@id");
			XmlNodeList nl = XE_FsCompetition().SelectNodes(xp_tasks);
			int[] ia = new int[nl.Count];

			try
			{
				for (int i = 0; i < nl.Count; ++i)
				{
					// Any non-integer id aborts the whole call, and the error names the XPath.
					ia[i] = Int32.Parse(((XmlAttribute)nl[i]).Value);
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(
					String.Format("Got some invalid task ids.\r\n{0}\r\n{1}", xp_tasks, ex.Message));
			}
			return ia;
		}

		/// <summary>
		/// Get the attributes and the descendant element data of the element selected by xpath.
		/// Keys of descendants are prefixed with the element names separated by dots.
		/// </summary>
		/// <param name="xpath"></param>
		/// <returns>Return the data or <c>null</c> when no element exists.</returns>
		public Dictionary<string, string> GetElementData(string xpath)
		{
			XmlElement xe = (XmlElement)_xdoc.SelectSingleNode(xpath);
			if (xe == null)
			{
				return null;
			}
			Dictionary<string, string> data = new Dictionary<string, string>();
			GetElementData(xe, ref data, "");
			return data;
		}

		private static void GetElementData(XmlElement xe, ref Dictionary<string, string> dic, string prefix)
		{
			string key_prefix = prefix;
			if (key_prefix.Length > 0)
			{
				key_prefix += ".";
			}
			// Every element gets a key for its own path, with null as the value. Elements without
			// child elements get their inner text instead. The root uses the empty key. An
			// attribute like FsFlightData/@distance becomes "FsFlightData.distance".
			dic[prefix] = null;
			foreach (XmlAttribute xa in xe.Attributes)
			{
				dic[key_prefix + xa.Name] = xa.Value;
			}
			// IsEmpty is true only for a self-closing element. Repeated sibling names share a key,
			// so the last one wins.
			if (!xe.IsEmpty)
			{
				bool has_child_elements = false;
				foreach (XmlNode xn in xe.ChildNodes)
				{
					if (xn.NodeType == XmlNodeType.Element)
					{
						has_child_elements = true;
						GetElementData((XmlElement)xn, ref dic, key_prefix + xn.Name);
					}
				}
				if (!has_child_elements)
				{
					dic[prefix] = xe.InnerText;
				}
			}
		}

		/// <summary>
		/// Get the data of the participant in the task.
		/// </summary>
		/// <param name="taskId"></param>
		/// <param name="participantId"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetTaskParticipantAttributes(int taskId, int participantId)
		{
			string xpath = "Fs/FsCompetition/FsTasks/FsTask[@id='" + taskId.ToString() +
				"']/FsParticipants/FsParticipant[@id='" + participantId.ToString() + "']";
			return this.GetElementData(xpath);
		}

		/// <summary>
		/// Get the data of the participant in the task result.
		/// </summary>
		/// <param name="taskId"></param>
		/// <param name="resultId"></param>
		/// <param name="participantId"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetTaskParticipantResultAttributes(int taskId, string resultId, int participantId)
		{
			string xpath = "Fs/FsCompetition/FsTasks/FsTask[@id='" + taskId.ToString() +
				"']/FsTaskResults/FsTaskResult[@id=" + Util.GetXPathString(resultId) +
				"]/FsTaskResultParticipants/FsTaskParticipantResult[@id='" + participantId.ToString() + "']";
			return this.GetElementData(xpath);
		}

		/// <summary>
		/// Get a template of the competition settings, scoring formula, categories and team definitions.
		/// </summary>
		/// <returns></returns>
		public CompTemplate GetCompTemplate()
		{
			int version = CurrentTemplateVersion;
			Dictionary<string, string> attributes = GetCompAttributes();
			// Identity and per-event fields are dropped so a template carries only reusable
			// settings.
			attributes.Remove("id");
			attributes.Remove("name");
			attributes.Remove("location");
			attributes.Remove("from");
			attributes.Remove("to");
			attributes.Remove("waypoints_file");
			attributes.Remove("results_prefix");
			attributes.Remove("notes");
			Dictionary<string, string> scoringFormula = GetScoringFormulaAttributes();
			SortedDictionary<string, CompCategory> categories = GetCategories();
			SortedDictionary<string, CompTeamDefinition> teamDefinitions = GetTeamDefinitions();
			return new CompTemplate()
			{
				Version = version,
				Attributes = attributes,
				ScoringFormula = scoringFormula,
				Categories = categories,
				TeamDefinitions = teamDefinitions
			};
		}

		/// <summary>
		/// Apply a competition template. All results are removed.
		/// </summary>
		/// <param name="template"></param>
		/// <returns>Return false when the template version is too old.</returns>
		public bool PutCompTemplate(CompTemplate template)
		{
			// Templates older than the minimum version are rejected without changing anything.
			if (template.Version < MinimumImportTemplateVersion)
			{
				return false;
			}

			string xpath = "Fs/FsCompetition";
			XmlElement xe_comp = Xdoc.SelectSingleNode(xpath) as XmlElement;
			foreach (string key in template.Attributes.Keys)
			{
				xe_comp.SetAttribute(key, template.Attributes[key]);
			}

			xpath = "Fs/FsCompetition/FsScoreFormula";
			XmlElement xe_sf = Xdoc.SelectSingleNode(xpath) as XmlElement;
			if (xe_sf != null)
			{
				xe_sf.RemoveAllAttributes();
			}
			else
			{
				xe_sf = Xdoc.CreateElement("FsScoreFormula");
				// InsertAfter with a null reference puts the new formula element first among the
				// competition children.
				xe_comp.InsertAfter(xe_sf, null);
			}
			foreach (string key in template.ScoringFormula.Keys)
			{
				xe_sf.SetAttribute(key, template.ScoringFormula[key]);
			}

			foreach (XmlNode xn_cat in xe_comp.SelectNodes("GaltaVoCategories/GaltaVoCategory"))
			{
				xn_cat.ParentNode.RemoveChild(xn_cat);
			}
			foreach (CompCategory category in template.Categories.Values)
			{
				category.CreateXml(xe_comp);
			}

			foreach (XmlNode xn_tdef in xe_comp.SelectNodes("GaltaVoTeamDefinitions/GaltaVoTeamDefinition"))
			{
				xn_tdef.ParentNode.RemoveChild(xn_tdef);
			}
			foreach (CompTeamDefinition teamDefinition in template.TeamDefinitions.Values)
			{
				teamDefinition.CreateXml(xe_comp);
			}

			// Applying a template can change scoring, so every task result and competition result
			// is removed.
			RemoveAllResults();
			Xdoc_saved = false;
			return true;
		}

		/// <summary>
		/// Get the FsScoreFormula with attributes as a hash table.
		/// </summary>
		/// <returns>Return a hashtable containing the attribute</returns>
		public Dictionary<string, string> GetScoringFormulaAttributes()
		{
			Dictionary<string, string> ht = new Dictionary<string, string>();
			XmlElement xe = XE_FsCompetition().SelectSingleNode("FsScoreFormula") as XmlElement;
			foreach(XmlAttribute xa in xe.Attributes)
			{
				ht.Add(xa.Name, xa.Value);
			}
			return ht;
		}

		/// <summary>
		/// Get all attributes of <c>FsCompetition</c> as a hashtable.
		/// </summary>
		/// <returns>Return a hashtable containing the attributes and the notes.</returns>
		public Dictionary<string, string> GetCompAttributes()
		{
			Dictionary<string, string> ht = new Dictionary<string, string>();
			XmlElement xe = XE_FsCompetition();
			foreach (XmlAttribute xa in xe.Attributes)
			{
				ht.Add(xa.Name, xa.Value);
			}
			XmlElement xe_fc_notes = xe.SelectSingleNode("FsCompetitionNotes") as XmlElement;
			if (xe_fc_notes != null)
			{
				ht.Add("notes", xe_fc_notes.InnerText.Trim());
			}
			return ht;
		}

		/// <summary>
		/// Get all competition categories defined in <c>FsCompetition</c>
		/// </summary>
		/// <returns>Return the categories by name.</returns>
		public SortedDictionary<string, CompCategory> GetCategories()
		{
			SortedDictionary<string, CompCategory> categories = new SortedDictionary<string, CompCategory>();
			XmlElement xecomp = XE_FsCompetition();
			string xp_comp = "GaltaVoCategories/GaltaVoCategory";
			foreach (XmlElement xecomp_cat in xecomp.SelectNodes(xp_comp))
			{
				CompCategory compCat = new CompCategory(xecomp_cat);
				categories.Add(compCat.Name, compCat);
			}
			return categories;
		}

		/// <summary>
		/// Get all competition team definitions defined in <c>FsCompetition</c>
		/// </summary>
		/// <returns>Return the team definitions by name.</returns>
		public SortedDictionary<string, CompTeamDefinition> GetTeamDefinitions()
		{
			SortedDictionary<string, CompTeamDefinition> teamDefinitions =
				new SortedDictionary<string, CompTeamDefinition>();
			XmlElement xecomp = XE_FsCompetition();
			string xp_comp = "GaltaVoTeamDefinitions/GaltaVoTeamDefinition";
			foreach (XmlElement xecomp_tdef in xecomp.SelectNodes(xp_comp))
			{
				CompTeamDefinition compCat = new CompTeamDefinition(xecomp_tdef);
				teamDefinitions.Add(compCat.Name, compCat);
			}
			return teamDefinitions;
		}

		public string Competition_ToString()
		{
			// Determine scoring formula
			XmlElement xe = XE_FsCompetition();

			string xp = String.Format("FsScoreFormula");
			string xp2 = String.Format("FsTasks/FsTask/FsScoreFormula");
			
			string scoreformula_id = "";
			
			XmlElement xsf = xe.SelectSingleNode(xp) as XmlElement;
			if (xsf == null)    xsf = xe.SelectSingleNode(xp2) as XmlElement;
			if (xsf != null)	scoreformula_id = xsf.GetAttribute("id");
			
			Dictionary<string, string> dc_attributes = this.GetCompAttributes();

			return String.Format(
				"Id:\t\t{0}\r\n" +
				"Discipline:\t{8}\r\n" +
				"Name:\t\t{1}\r\n" +
				"Location:\t\t{2}\r\n" +
				"From:\t\t{3}\r\n" +
				"To:\t\t{4}\r\n" +
				"Utc offset:\t{5}\r\n" +
				"Scoring formula:\t{7}\r\n\r\n" +
				"Notes:\r\n" +
				"{6}",
				(dc_attributes.ContainsKey("id") ? dc_attributes["id"] : ""),
				(dc_attributes.ContainsKey("name") ? dc_attributes["name"] : ""),
				(dc_attributes.ContainsKey("location") ? dc_attributes["location"] : ""),
				(dc_attributes.ContainsKey("from") ? dc_attributes["from"] : ""),
				(dc_attributes.ContainsKey("to") ? dc_attributes["to"] : ""),
				(dc_attributes.ContainsKey("utc_offset") ? dc_attributes["utc_offset"] : "0"),
				(dc_attributes.ContainsKey("notes") ? dc_attributes["notes"] : ""),
				scoreformula_id,
				(dc_attributes.ContainsKey("discipline") ?
					((dc_attributes["discipline"].Equals("hg")) ? "Hang gliding" : "Paragliding") : ""));
		}
		
		/// <summary>
		/// Insert or update task element with id.
		/// </summary>
		/// <param name="xe_t">The new task element</param>
		/// <param name="copy_all_old_FsFlightData">If false and a FsFlightData element
		/// with a tracklog_filename attribute exists then this FsFlightData element is
		/// kept and no attributes are updated. If true FsFlightData elements from the
		/// previous task will always be copied to the new task.</param>
		/// <param name="copy_old_FsFlightData_not_having_tracklog">
		/// If a FsFlightData element is no copied over because it exists in the 
		/// new task and it contains a tracklog then the old cannot be copied without 
		/// breaking the xml document. 
		/// </param>
		public void Task_Set(
			XmlElement xe_t,
			bool copy_all_old_FsFlightData,
			bool copy_old_FsFlightData_not_having_tracklog)
		{
			// We may get the xe_t from another Fsdb document Import to this one to
			// avoid: System.Xml.XmlException: The node to be inserted is from a
			// different document context
			xe_t = (XmlElement)_xdoc.ImportNode(xe_t, true);
			
			string id = xe_t.GetAttribute("id");
			
			// Insert or update
			

			//make sure there is an FsTasks node

			XmlElement xe_comp = (XmlElement)_xdoc.SelectSingleNode("Fs/FsCompetition");
			string xpath = "FsTasks";
			XmlElement xe_ts = (XmlElement)xe_comp.SelectSingleNode(xpath);
			
			if (xe_ts == null)
			{
				xe_ts = _xdoc.CreateElement("FsTasks");
				xe_comp.AppendChild(xe_ts);
			}
			
			// The id goes through GetXPathString, so an id with quotes still builds a valid XPath.
			XmlElement xe_t_old = (XmlElement)xe_ts.SelectSingleNode("FsTask[@id=" + Util.GetXPathString(id) + "]");

			if (xe_t_old != null)
			{
				// Insert a FsParticipants element into the new in anticipation of
				// that some or all old FsParticipant elements are copied into this one.
				// These FsParticipant children are output after all other children of
				// the task element is output so it will be formatted last.
				if (copy_all_old_FsFlightData || copy_old_FsFlightData_not_having_tracklog)
				{
					XmlElement xe_pps = _xdoc.CreateElement("FsParticipants");
					xe_t.AppendChild(xe_pps);
					
					// For each participant determine if the old FsFlightData is 
					// to be copied into the new.
					// Note that FsResult overrides if present without control of the
					// options copy_all_old_FsFlightData and
					// copy_old_FsFlightData_not_having_tracklog
					foreach (XmlElement xe_p in xe_t_old.SelectNodes("FsParticipants/FsParticipant"))
					{
						XmlElement xe_fd = (XmlElement)xe_p.SelectSingleNode("FsFlightData");
						bool copy_participant_to_new_task = true;
						// Without copy_all, a participant whose old flight data has a non-empty
						// tracklog_filename is dropped from the new task. Participants without
						// flight data or with an empty filename are copied.
						if (!copy_all_old_FsFlightData &&
							(xe_fd != null) &&
							xe_fd.HasAttribute("tracklog_filename") &&
							(xe_fd.GetAttribute("tracklog_filename") != ""))
						{
							copy_participant_to_new_task = false;
						}
						
						if (copy_participant_to_new_task)
						{
							// Remove the old result
							XmlNode xe_r = xe_p.SelectSingleNode("FsResult");
							if (xe_r != null)
							{
								xe_r.ParentNode.RemoveChild(xe_r);
							}
							xe_pps.AppendChild(xe_p.Clone());
						}
					}					
				}
				
				// Insert new element at the oldies position
				xe_ts.InsertAfter(xe_t, xe_t_old);
				// Remove the oldie
				xe_t_old.ParentNode.RemoveChild(xe_t_old);
			}
			else
			{
				// add element as last childnode under FsTasks node
				xe_ts.AppendChild(xe_t);
			}
		}

		/// <summary>
		/// Import a task result from another fsdb, replacing a result with the same id.
		/// </summary>
		/// <param name="database"></param>
		/// <param name="taskId"></param>
		/// <param name="result_id"></param>
		public void ImportTaskResults(Fsdb database, int taskId, string result_id)
		{
			ImportResults("FsTaskResults", "FsTaskResult[@id=" + Util.GetXPathString(result_id) + "]",
				database.XE_FsTask(taskId), XE_FsTask(taskId));
		}

		/// <summary>
		/// Import a competition result from another fsdb, replacing a result with the same id, top and tasks.
		/// </summary>
		/// <param name="database"></param>
		/// <param name="result_id"></param>
		/// <param name="top">Number of top results or 0 for all.</param>
		/// <param name="taskList"></param>
		public void ImportCompetitionResults(Fsdb database, string result_id, int top, string taskList)
		{
			// The top attribute is "all" for 0 or negative values, so matching uses the same text
			// as the stored result.
			string top_value = top > 0 ? top.ToString() : "all";
			ImportResults("FsCompetitionResults",
				"FsCompetitionResult[@id=" + Util.GetXPathString(result_id) + " and @top='" + top_value +
				"' and @tasks=" + Util.GetXPathString(taskList) + "]",
				database.XE_FsCompetition(), XE_FsCompetition());
		}

		private void ImportResults(string path1, string path2, XmlElement sourceRoot, XmlElement targetRoot)
		{
			string xpath = path1 + "/" + path2;
			XmlElement xe_result = sourceRoot.SelectSingleNode(xpath) as XmlElement;
			// ImportNode fails when the source has no matching result, because xe_result is then
			// null.
			xe_result = Xdoc.ImportNode(xe_result, true) as XmlElement;

			XmlElement xe_results = targetRoot.SelectSingleNode(path1) as XmlElement;
			if (xe_results == null)
			{
				xe_results = Xdoc.CreateElement(path1);
				targetRoot.AppendChild(xe_results);
			}

			// The attributes of the source results container overwrite those of the target
			// container, while other existing results stay.
			foreach (XmlAttribute xa in (sourceRoot.SelectSingleNode(path1) as XmlElement).Attributes)
			{
				xe_results.SetAttribute(xa.Name, xa.Value);
			}

			XmlElement xe_old = xe_results.SelectSingleNode(path2) as XmlElement;
			if (xe_old != null)
			{
				xe_results.ReplaceChild(xe_result, xe_old);
			}
			else
			{
				xe_results.AppendChild(xe_result);
			}
		}
		#endregion //Get Data

		#region Task scoring

		/// <summary>
		/// Determine the start of speed section from the start gates and the end of speed section.
		/// </summary>
		/// <param name="ss">Time the speed section was started.</param>
		/// <param name="es">Time the speed section was ended.</param>
		/// <param name="start_gates">Start gates. The array is sorted.</param>
		/// <param name="jump_the_gun_factor"></param>
		/// <param name="calc_ss">The calculated start time.</param>
		/// <param name="calc_es">The calculated end time.</param>
		/// <returns>Return the speed section time in hours or 0.</returns>
		public static double GetCalculatedSsAndEs(Time ss, Time es, Time[] start_gates, double jump_the_gun_factor,
			out Time calc_ss, out Time calc_es)
		{
			double hours = 0.0;
			calc_ss = ss;
			calc_es = es;
			if (ss != null)
			{
				if (start_gates != null && start_gates.Length != 0)
				{
					// The caller's array is sorted in place.
					Array.Sort<Time>(start_gates);
					Time last_gate = null;
					int i = 0;
					// A gate counts as passed when it opens at or before the start time, so a
					// start exactly at a gate opening uses that gate. With gates 12:00 and 12:30
					// and a start at 12:40, the start is taken as 12:30.
					while (i < start_gates.Length && start_gates[i].CompareTo(ss) <= 0)
					{
						last_gate = start_gates[i++];
					}
					if (last_gate != null)
					{
						calc_ss = last_gate;
					}
					else if (jump_the_gun_factor > 0.0)
					{
						calc_ss = ss;
					}
					else
					{
						calc_ss = calc_es = null;
					}
				}
				if (calc_es != null && calc_ss != null)
				{
					// The result is end minus computed start in hours, for example 12:30 to 14:00
					// gives 1.5. It is not clamped, so an end before the start gives a negative
					// value.
					hours = (calc_es.Utc_time - calc_ss.Utc_time).TotalHours;
				}
			}
			return hours;
		}

		/// <summary>
		/// Get the sorted start gates of the task.
		/// </summary>
		/// <param name="xe_task"></param>
		/// <returns></returns>
		public static Time[] StartGates(XmlElement xe_task)
		{
			XmlNodeList nl = xe_task.SelectNodes("FsTaskDefinition/FsStartGate");
			Time[] gates = new Time[nl.Count];
			int i = 0;
			foreach (XmlElement xe_gate in nl)
			{
				Time gate = null;
				if (!Time.ParseTime(xe_gate.GetAttribute("open"), false, out gate))
				{
					throw new ApplicationException("A FsStartGate element has invalid value ('" +
						xe_gate.GetAttribute("open") + "') in the open attribute.");
				}
				gates[i++] = gate;
			}
			Array.Sort<Time>(gates);
			return gates;
		}

		/// <summary>
		/// Replace the FsTaskScoreParams element of the task with distances calculated from the task definition.
		/// </summary>
		/// <param name="xe_task"></param>
		public static void SetFsTaskScoreParams(XmlElement xe_task)
		{
			string xpath = "FsScoreFormula";
			XmlElement xe_sf = (XmlElement)xe_task.SelectSingleNode(xpath);
			if (xe_sf == null)
			{
				throw new ApplicationException("ScoreTaskX: '" + xpath + "' not found");
			}

			XmlElement xe_td = (XmlElement)xe_task.SelectSingleNode("FsTaskDefinition");
			XmlElement xe_tsp = xe_task.OwnerDocument.CreateElement("FsTaskScoreParams");
			FsTaskDefinition td = FsTaskDefinition.Create(xe_td, xe_sf);
			// This writes the shortest path into FsTaskDefinition before the distances are read.
			UpdateShortestPath(td, xe_td);

			// Score distances are truncated to whole meters and stored in kilometers, while flight
			// distances round up. For example 51234.9 m becomes 51.234.
			double ss_distance = Math.Floor(td.SpeedSectionDistance) / 1000.0;
			double launch_to_ess_distance = Math.Floor(td.DistanceLaunchToESS) / 1000.0;
			double task_distance = Math.Floor(td.TaskDistance) / 1000.0;
			xe_tsp.SetAttribute("task_distance", task_distance.ToString("G", NFI));
			xe_tsp.SetAttribute("ss_distance", ss_distance.ToString("G", NFI));
			xe_tsp.SetAttribute("launch_to_ess_distance", launch_to_ess_distance.ToString("G", NFI));
			if (td.QnhSetting > 0.0)
			{
				xe_tsp.SetAttribute("qnh_setting", td.QnhSetting.ToString("0.##", NFI));
			}

			// The pilot count is the number of competition participants, not the participants
			// entered in this task.
			int no_of_pilots = xe_task.OwnerDocument.SelectNodes("//Fs/FsCompetition/FsParticipants/FsParticipant").Count;
			xe_tsp.SetAttribute("no_of_pilots_in_competition", no_of_pilots.ToString("G", NFI));

			// tp_no is 1-based, and TaskDistances[i] is written in kilometers with three decimals
			// for turnpoint i+1.
			for (int i = 0; i < td.TaskDistances.Length; ++i)
			{
				XmlElement xe_dist = xe_tsp.OwnerDocument.CreateElement("FsTaskDistToTp");
				xe_dist.SetAttribute("tp_no", (i + 1).ToString("G", NFI));
				xe_dist.SetAttribute("distance", (td.TaskDistances[i] / 1000.0).ToString("#0.000", NFI));
				xe_tsp.AppendChild(xe_dist);
			}

			// The old score params are replaced only after the new element is fully built, so a
			// failure above leaves the old element untouched.
			XmlElement xe_old = (XmlElement)xe_task.SelectSingleNode("FsTaskScoreParams");
			if (xe_old != null)
			{
				xe_task.RemoveChild(xe_old);
			}
			xe_task.AppendChild(xe_tsp);
		}

		/// <summary>
		/// Replace the FsTaskShortestPath element with the shortest route of the task definition.
		/// </summary>
		/// <param name="td"></param>
		/// <param name="xe">XmlElement of class FsTaskDefinition</param>
		public static void UpdateShortestPath(FsTaskDefinition td, XmlElement xe)
		{
			// Without a computed route, any existing FsTaskShortestPath is left unchanged.
			if (td.ShortestRoute != null)
			{
				XmlElement xe_path = xe.OwnerDocument.CreateElement("FsTaskShortestPath");
				foreach (Geopoint gp in td.ShortestRoute)
				{
					XmlElement xe_vertex = xe_path.OwnerDocument.CreateElement("FsPathVertex");
					Turnpoint.SetCoo(xe_vertex, gp, td.Position_type.GetValueOrDefault());
					xe_path.AppendChild(xe_vertex);
				}
				foreach (XmlElement xe_old in xe.SelectNodes("FsTaskShortestPath"))
				{
					xe.RemoveChild(xe_old);
				}
				xe.AppendChild(xe_path);
			}
		}

		/// <summary>
		/// Get the tracklog folder of the task as an absolute path.
		/// </summary>
		/// <param name="task_id"></param>
		/// <returns></returns>
		public string GetTaskPath(int task_id)
		{
			string path = "";
			path = XE_FsTask(task_id).GetAttribute("tracklog_folder");
			if (path != null && path.Length > 0)
			{
				return Util.MakeRelativePathAbsolute(path, Fsdb_path);
			}
			return path;
		}

		#endregion //Task scoring

		#region FsResult

		public class FsResult
		{
			public int id;
			private double _distance;
			private Time _started_ss;
			private bool _started_ss_is_set;
			private Time _finished_ss;
			private int _finished_ss_rank;
			private int _total_points_place;
			private double _distance_points;
			private double _time_points;
			private double _arrival_points;
			private double _departure_points;
			private double _leading_points;
			private double _penalty;
			private double _penalty_points;
			private string _penalty_reason = "";

			public FsResult()
			{
			}

			public int Rank
			{
				get { return _total_points_place; }
				set { _total_points_place = value; }
			}

			/// <summary>
			/// Total points less penalties, rounded to whole points.
			/// </summary>
			public double Points
			{
				get
				{
					// Penalty is a fraction of the summed points plus fixed penalty points. For
					// example 800 points with penalty 0.1 and 20 penalty points gives 800 - 80 -
					// 20 = 700. The total is rounded half away from zero.
					double points = Arrival_points + Departure_points + Distance_points + Leading_points + Time_points;
					double penalty = 0.0;
					if (_penalty != 0.0)
					{
						penalty = points * _penalty;
					}
					if (_penalty_points != 0.0)
					{
						penalty += _penalty_points;
					}
					points -= penalty;
					return Math.Round(points, 0, MidpointRounding.AwayFromZero);
				}
			}

			public double Distance
			{
				get { return _distance; }
				set { _distance = value; }
			}

			public TimeSpan Ss_Time
			{
				get
				{
					TimeSpan ss_time = TimeSpan.Zero;
					if (_finished_ss != null && Started_ss != null)
					{
						Time started = Started_ss;
						// A start at or after the finish yields zero rather than a negative time.
						if (started.Utc_time < _finished_ss.Utc_time)
						{
							ss_time = _finished_ss.Utc_time - started.Utc_time;
						}
					}
					return ss_time;
				}
			}

			public int Finished_ss_rank
			{
				get { return _finished_ss_rank; }
				set { _finished_ss_rank = value; }
			}

			public double Distance_points
			{
				get { return _distance_points; }
				// The point components are stored rounded to one decimal, so Points sums already
				// rounded parts.
				set { _distance_points = Math.Round(value, 1, MidpointRounding.AwayFromZero); }
			}

			public double Time_points
			{
				get { return _time_points; }
				set { _time_points = Math.Round(value, 1, MidpointRounding.AwayFromZero); }
			}

			public double Arrival_points
			{
				get { return _arrival_points; }
				set { _arrival_points = Math.Round(value, 1, MidpointRounding.AwayFromZero); }
			}

			public double Departure_points
			{
				get
				{
					if (double.IsNaN(_departure_points))
					{
						throw new ApplicationException("get _departure_points == double.NaN!!\r\n");
					}
					return _departure_points;
				}
				set
				{
					_departure_points = Math.Round(value, 1, MidpointRounding.AwayFromZero);
					if (double.IsNaN(_departure_points))
					{
						throw new ApplicationException("set _departure_points == double.NaN!!\r\n");
					}
				}
			}

			public double Leading_points
			{
				get { return _leading_points; }
				set { _leading_points = Math.Round(value, 1, MidpointRounding.AwayFromZero); }
			}

			public double Penalty
			{
				get { return _penalty; }
				set { _penalty = value; }
			}

			public double Penalty_points
			{
				get { return _penalty_points; }
				set { _penalty_points = value; }
			}

			public string Penalty_reason
			{
				get { return _penalty_reason; }
				set { _penalty_reason = value; }
			}

			public Time Started_ss
			{
				get
				{
					// Reading Started_ss before it was assigned throws, even if null was what
					// would be expected. Assigning null counts as set.
					if (!_started_ss_is_set)
					{
						throw new ApplicationException("Started_ss is not set!!");
					}
					return _started_ss;
				}
				set
				{
					_started_ss = value;
					_started_ss_is_set = true;
				}
			}

			public Time Finished_ss
			{
				get { return _finished_ss; }
				set { _finished_ss = value; }
			}

			public double Ss_Time_Dec_Hours
			{
				get
				{
					double hours = 0.0;
					if (_finished_ss != null && Started_ss != null)
					{
						Time started = Started_ss;
						if (started.Utc_time < _finished_ss.Utc_time)
						{
							hours = (_finished_ss.Utc_time - started.Utc_time).TotalHours;
						}
					}
					return hours;
				}
			}

			public string Ts
			{
				get { return Time.TimeFormatedWithUtcOffset(DateTime.Now); }
			}

			/// <summary>
			/// Orders results by descending points; null results last.
			/// </summary>
			public class ComparePoints : IComparer
			{
				public ComparePoints()
				{
				}

				int IComparer.Compare(object x, object y)
				{
					FsResult rx = (FsResult)x;
					FsResult ry = (FsResult)y;
					int ret = 0;
					// Null results sort after every non-null result.
					if (ry == null && rx == null)
					{
						ret = 0;
					}
					else if (ry == null)
					{
						ret = -1;
					}
					else if (rx == null)
					{
						ret = 1;
					}
					else
					{
						double px = rx.Points;
						double py = ry.Points;
						// NaN points sort after every number, and two NaNs compare equal, so
						// sorting does not throw on inconsistent results.
						if (px == py || (double.IsNaN(px) && double.IsNaN(py)))
						{
							ret = 0;
						}
						else if (px < py || double.IsNaN(px))
						{
							ret = 1;
						}
						else
						{
							ret = -1;
						}
					}
					return ret;
				}
			}
		}

		#endregion //FsResult
	}
}
