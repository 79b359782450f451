/*
 * Shows a modal dialog that creates or edits a competition's header data and writes it back as
 * attributes and child elements of the competition element in an Fsdb XML document. The
 * constructor fills the controls from the existing document, or seeds defaults and a fresh Fsdb
 * for a new competition. The scoring formula button hands a score-formula element to
 * EditScoreFormula, which lets the user pick a FsSf_*.dll module and edit a copy of the element.
 * The OK handler validates every field and only then writes the values, notes and chosen formula
 * into the document. The formula element is held in _xe_FsScoringFormula between these calls.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Collections.Generic;

using WelviTro.FsGeo;
using WelviTro.IfSfInterface;
using WelviTro.FsFsdb;
using WelviTro.QuaraVo;
using WelviTro.FsUiElements;

namespace WelviTro.GaltaVo {

	public class FrmCompetition : FrmDlg
	{
		/// <summary>
		/// Document being edited; for a new competition this is the Fsdb the constructor created
		/// and passed back through the ref parameter.
		/// </summary>
		Fsdb _fsdb;
		bool _new;
		/// <summary>
		/// Pending score-formula element; null means none chosen, and the OK handler refuses to
		/// save while it is null.
		/// </summary>
		XmlElement _xe_FsScoringFormula = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label ctr_id_lbl;
		private System.Windows.Forms.TextBox ctr_id;
		private System.Windows.Forms.Label ctr_name_lbl;
		private System.Windows.Forms.TextBox ctr_name;
		private System.Windows.Forms.Label ctr_from_lbl;
		private System.Windows.Forms.Label ctr_to_lbl;
		private System.Windows.Forms.Label ctr_utc_offset_lbl;
		private System.Windows.Forms.TextBox ctr_location;
		private System.Windows.Forms.Label ctr_location_lbl;
		private System.Windows.Forms.TextBox ctr_notes;
		private System.Windows.Forms.Label ctr_comp_notes_lbl;
		private System.Windows.Forms.TextBox ctr_utc_offset;
		private System.Windows.Forms.TextBox ctr_from;
		private System.Windows.Forms.TextBox ctr_to;
		private System.Windows.Forms.Label ctr_scoring_formula_lbl;
		private System.Windows.Forms.Button ctr_select_scoring_formula;
		private System.Windows.Forms.ToolTip ctr_tool_tip;
		private System.Windows.Forms.RadioButton ctr_pg;
		private System.Windows.Forms.RadioButton ctr_hg;
		private System.Windows.Forms.Label ctr_Task_nom_launch2_lbl;
		private System.Windows.Forms.Label ctr_Task_nom_launch_lbl;
		private System.Windows.Forms.NumericUpDown ctr_ftv_factor;

		public FrmCompetition(ref Fsdb fsdb)
		{
			InitializeComponent();

			// A null fsdb means a new competition is being created.
			_new = (fsdb == null);

			if (_new == false)
			{
				Dictionary<string, string> comp_settings = fsdb.GetCompAttributes();

				// Missing attributes fall back to defaults; the discipline buttons are checked
				// only for an exact "pg" or "hg" value, otherwise neither is checked.
				ctr_id.Text = comp_settings.ContainsKey("id") ? comp_settings["id"] : "0";
				ctr_name.Text = comp_settings.ContainsKey("name") ? comp_settings["name"] : "";
				ctr_location.Text = comp_settings.ContainsKey("location") ? comp_settings["location"] : "";
				ctr_from.Text = comp_settings.ContainsKey("from") ? comp_settings["from"] : "";
				ctr_to.Text = comp_settings.ContainsKey("to") ? comp_settings["to"] : "";
				ctr_notes.Text = comp_settings.ContainsKey("notes") ? comp_settings["notes"] : "";
				ctr_utc_offset.Text = comp_settings.ContainsKey("utc_offset") ? comp_settings["utc_offset"] : "";
				ctr_pg.Checked = comp_settings.ContainsKey("discipline") ? comp_settings["discipline"].Equals("pg") : false;
				ctr_hg.Checked = comp_settings.ContainsKey("discipline") ? comp_settings["discipline"].Equals("hg") : false;

				// The CheckedChanged handlers are already wired, so checking ctr_pg above may set
				// the factor to 20; a stored ftv_factor then overwrites it, e.g. "0.15" becomes
				// 15.
				double ftv_factor;
				if (comp_settings.ContainsKey("ftv_factor") && Util.ParseDouble(comp_settings["ftv_factor"], out ftv_factor))
				{
					ctr_ftv_factor.Value = (decimal)ftv_factor*100;
				}

				// find scoring formula
				String path = "Fs/FsCompetition/FsScoreFormula";
				// Prefers the competition-level formula and falls back to the first task's formula
				// found by SelectSingleNode; if neither exists the label keeps its designer text.
				_xe_FsScoringFormula = fsdb.Xdoc.SelectSingleNode(path) as XmlElement;
				if (_xe_FsScoringFormula == null)
				{
					path = "Fs/FsCompetition/FsTasks/FsTask/FsScoreFormula";
					_xe_FsScoringFormula = fsdb.Xdoc.SelectSingleNode(path) as XmlElement;
				}
				if (_xe_FsScoringFormula != null)
				{
					// The label's Tag holds the fixed prefix "Scoring Formula: ", so the text
					// becomes the prefix plus the quoted id.
					ctr_scoring_formula_lbl.Text = ctr_scoring_formula_lbl.Tag + "'" + _xe_FsScoringFormula.GetAttribute("id") + "'";
				}
			}
			else
			{
				ctr_id.Text = "0";
				ctr_name.Text = "";
				ctr_location.Text = "";
				ctr_from.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
				ctr_to.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
				ctr_notes.Text = "";
				ctr_utc_offset.Text = "";
				ctr_scoring_formula_lbl.Text = ctr_scoring_formula_lbl.Tag + " not selected";
				ctr_pg.Checked = false;
				ctr_hg.Checked = false;
				ctr_ftv_factor.Value = 0;
				// Assigning to the ref parameter hands the new Fsdb back to the caller.
				fsdb = new Fsdb();
			}

			_fsdb = fsdb;
		}

		/// <summary>
		/// Every check runs before the first SetAttribute, so rejected input leaves the document
		/// untouched; setting DialogResult to None keeps the dialog open so the user can correct
		/// the field.
		/// </summary>
		private void ctr_ok_Click(object sender, System.EventArgs e)
		{
			 // Invariant formatting writes ftv_factor with a '.' separator regardless of the
			 // user's locale.
			 NumberFormatInfo nfi = NumberFormatInfo.InvariantInfo;

			try
			{ 
				if (_xe_FsScoringFormula == null)
				{
					MessageBox.Show("You must set a scoring formula.");
					this.DialogResult = DialogResult.None;
					return;
				}

				string discipline = "";
				if(ctr_pg.Checked) discipline = "pg";
				else if(ctr_hg.Checked) discipline = "hg";
				else
				{
					MessageBox.Show("You must select a discipline (Paragliding or Hang gliding).");
					this.DialogResult = DialogResult.None;
					return;
				}
				
				int comp_id = 0;
				System.DateTime comp_from, comp_to;
				double comp_utc_offset = 0;

				if(!int.TryParse(ctr_id.Text, out comp_id))
				{
					throw new System.ApplicationException("Id is required and must be a whole number");
				}

				if (ctr_name.Text.Length == 0) 
				{ 
					throw new System.ApplicationException("A name would be nice (required actually)"); 
				}


				if (ctr_location.Text.Length == 0) 
				{ 
					throw new System.ApplicationException("A location would be nice (required actually)"); 
				}

				// TryParse uses the current culture, so other date layouts are accepted; the saved
				// value is normalised to yyyy-MM-dd further down.
				if (!System.DateTime.TryParse(ctr_from.Text, out comp_from))
				{
					throw new System.ApplicationException("From date ('"+ ctr_from.Text + "') is not in correct format, should be yyyy-mm-dd");
				}

				if (!System.DateTime.TryParse(ctr_to.Text, out comp_to))
				{
					throw new System.ApplicationException("To date ('"+ ctr_to.Text + "') is not in correct format, should be yyyy-mm-dd");
				}
					
				// Equal From and To dates pass; only a To date earlier than From is rejected.
				if (comp_to < System.DateTime.Parse(ctr_from.Text))
				{
					throw new System.ApplicationException("\"To\" date ('" + ctr_to.Text + "') must be same or later than \"From\" date ('" + ctr_from.Text + "') ");
				}

				// Both bounds are inclusive; the raw text, not the parsed number, is what gets
				// stored.
				if (!Util.ParseDouble(ctr_utc_offset.Text, out comp_utc_offset) || comp_utc_offset < -13 || comp_utc_offset > 13)
				{
					throw new System.ApplicationException("UTC offset ('"+ ctr_utc_offset.Text + "') is not in correct format or is not a number between -13 & 13");
				}

				XmlElement xe_competition = _fsdb.XE_FsCompetition();

				// warn if discipline has changed
				string old_discipline = xe_competition.GetAttribute("discipline");
				// GetAttribute returns an empty string when the attribute is absent, so a first
				// save never warns; the warning does not stop the save.
				if(old_discipline != null && old_discipline != "" && old_discipline != discipline)
				{
					MessageBox.Show(
						"Changing the discipline (paragliding or hang gliding) on an existing competition does not affect " +
						"the scoring.\n\nDepending on the formula, you may have to adjust the settings in the scoring " +
						"formula's advanced settings:\n" +
						"-Once for each existing task (Right-click on task - Edit Task - Edit/Change scoring formula - " +
						"Advanced Settings)\n" +
						"- For the competition (File - Edit Competition details - Set Scoring Formula - Advanced Settings)",
						"Changing the Discipline", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
				}

				xe_competition.SetAttribute("id", ctr_id.Text);
				xe_competition.SetAttribute("name", ctr_name.Text);
				xe_competition.SetAttribute("location", ctr_location.Text);
				xe_competition.SetAttribute("from", System.DateTime.Parse(ctr_from.Text).ToString("yyyy-MM-dd"));
				xe_competition.SetAttribute("to", System.DateTime.Parse(ctr_to.Text).ToString("yyyy-MM-dd"));
				xe_competition.SetAttribute("utc_offset", ctr_utc_offset.Text);
				xe_competition.SetAttribute("discipline", discipline);
				// Percent in the control becomes a fraction in the document, e.g. 20 is written as
				// "0.2".
				decimal x = ctr_ftv_factor.Value / 100;
				xe_competition.SetAttribute("ftv_factor", x.ToString(nfi));

				XmlElement xe_notes = xe_competition.SelectSingleNode("FsCompetitionNotes") as XmlElement;
				if (xe_notes == null) 
				{
					// InsertAfter with a null reference node inserts the new element as the first
					// child of the competition element.
					xe_notes = xe_competition.InsertAfter(xe_competition.OwnerDocument.CreateElement("FsCompetitionNotes"), null) as XmlElement;
				}
				// RemoveAll clears children and attributes, leaving a single CDATA section holding
				// the notes text.
				xe_notes.RemoveAll();
				xe_notes.AppendChild(xe_notes.OwnerDocument.CreateCDataSection(ctr_notes.Text));

				// A formula still attached to another parent, such as one found under a task, is
				// deep-cloned so inserting it does not move it out of that task.
				if (_xe_FsScoringFormula.ParentNode != null && _xe_FsScoringFormula.ParentNode != xe_competition)
				{
					_xe_FsScoringFormula = _xe_FsScoringFormula.CloneNode(true) as XmlElement;
				}
				XmlElement xe_old_slx = xe_competition.SelectSingleNode("FsScoreFormula") as XmlElement;
				if (xe_old_slx != null)
				{
					xe_competition.ReplaceChild(_xe_FsScoringFormula, xe_old_slx);
				}
				else
				{
					xe_competition.InsertAfter(_xe_FsScoringFormula, null);
				}

			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text);
				this.DialogResult = DialogResult.None;
			}
		}

		private void ctr_from_Validated(object sender, System.EventArgs e)
		{
			DateTime from = System.DateTime.MinValue;
			DateTime to = System.DateTime.MaxValue;

			if (ctr_from.Text != "" && System.DateTime.TryParse(ctr_from.Text, out from))
			{
				if((ctr_to.Text == "") || (System.DateTime.TryParse(ctr_to.Text, out to) && to < from))
				{
					ctr_to.Text = ctr_from.Text;
				}
			}
		}

		private void ctr_select_scoring_formula_Click(object sender, System.EventArgs e)
		{

			if (!ctr_pg.Checked && !ctr_hg.Checked)
			{
				MessageBox.Show("You must select a discipline (Paragliding or Hang gliding) before selecting the scoring forumla.");
				this.DialogResult = DialogResult.None;
				return;
			}


			try
			{
				XmlElement xe_created = null;
				if (_xe_FsScoringFormula == null)
				{
					// EditScoreFormula rejects null, so an empty placeholder element is passed
					// when no formula exists yet.
					_xe_FsScoringFormula = xe_created = _fsdb.Xdoc.CreateElement("FsScoreFormula");
				}
				_xe_FsScoringFormula = EditScoreFormula(_xe_FsScoringFormula, ctr_pg.Checked);
				// Getting the placeholder back by reference means the user cancelled, so the field
				// returns to null and OK still demands a formula.
				if (xe_created != null && _xe_FsScoringFormula == xe_created)
				{
					_xe_FsScoringFormula = null;
				}
				if (_xe_FsScoringFormula != null)
				{
					ctr_scoring_formula_lbl.Text = ctr_scoring_formula_lbl.Tag + "'" + _xe_FsScoringFormula.GetAttribute("id") + "'";
				}
			}
			catch(Exception ex)
			{
				 FrmXcCompetition.HandleException(ex);
			}
		}

#region Scoring formula base class instantator

		/// <summary>
		/// One entry in the formula list, filled from a module's version resource; ToString returns
		/// Id so the list shows the formula id.
		/// </summary>
		internal struct SfInfo
		{
			internal string Id;
			internal string file_path;
			internal string Description;

			public override string ToString()
			{
				return Id;
			}
		}

		/// <summary>
		/// Returns the input element itself when the user cancels, selects nothing or the module's
		/// editor declines; otherwise it returns an edited deep copy, so callers detect "no change"
		/// by reference equality.
		/// </summary>
		internal static XmlElement EditScoreFormula(XmlElement xe_FsScoreFormula, bool is_pg_comp)
		{
			if (xe_FsScoreFormula == null) 
			{ 
				throw new System.ApplicationException("FrmCompetition.EditScoreFormula(XmlElement xe_FsScoreFormula): xe_FsScoreFormula was null");
			}

			string id = xe_FsScoreFormula.GetAttribute("id");
			// Only the application's startup directory is scanned; an entry whose FileDescription
			// equals the current id is preselected, and if several match the last one wins.
			string[] file_list = Directory.GetFiles(Application.StartupPath, "FsSf_*.dll", System.IO.SearchOption.TopDirectoryOnly);
			FrmScoringFormulas sf_list = new FrmScoringFormulas();

			for(int i=0; i < file_list.Length; ++i)
			{
				SfInfo sfinfo;
				sfinfo.file_path = file_list[i];
				FileVersionInfo vinfo = FileVersionInfo.GetVersionInfo(file_list[i]);

				sfinfo.Id = vinfo.FileDescription;
				sfinfo.Description = vinfo.Comments;
				int idx = sf_list.ctr_sf_list.Items.Add(sfinfo);
				if (sfinfo.Id == id)
				{
					sf_list.ctr_sf_list.SelectedIndex = idx;
				}
			}

			sf_list.ctr_sf_list.Select();
			if (sf_list.ShowDialog() != DialogResult.OK)
			{
				return xe_FsScoreFormula;
			}

			// check selection was made, return if not.
			if (sf_list.ctr_sf_list.SelectedIndex < 0)
			{
				return xe_FsScoreFormula;
			}

			SfInfo sf_info = (SfInfo) sf_list.ctr_sf_list.SelectedItem;

			// Setting up the fsScoringFormula element is NOT the responsibility
			// of the scoring formula module - best attempt at description comes from 
			// version resource info.

			XmlElement retval = null;
			String s_id = xe_FsScoreFormula.GetAttribute("id");
			if (s_id.Equals(sf_info.Id))
			{
				// Same - safe to clone - attributes are correct (including version, etc)
				retval = xe_FsScoreFormula.CloneNode(true) as XmlElement;
			}
			else
			{
				// the rub: We're changing scoring formula type, so settings may not be lost. Waah.
				retval = xe_FsScoreFormula.CloneNode(true) as XmlElement;
				// Child elements survive the clone but all attributes are dropped; only id and the
				// five nominal values are carried over, and any that are missing become empty
				// attributes.
				retval.Attributes.RemoveAll();
				retval.SetAttribute("id", sf_info.Id);
				retval.SetAttribute("min_dist", xe_FsScoreFormula.GetAttribute("min_dist"));
				retval.SetAttribute("nom_dist", xe_FsScoreFormula.GetAttribute("nom_dist"));
				retval.SetAttribute("nom_time", xe_FsScoreFormula.GetAttribute("nom_time"));
				retval.SetAttribute("nom_launch", xe_FsScoreFormula.GetAttribute("nom_launch"));
				retval.SetAttribute("nom_goal", xe_FsScoreFormula.GetAttribute("nom_goal"));
			}

			ISf sf = ScoringFormulaFactory.GetSf(sf_info.Id, null);
			// A false result discards the edited copy and returns the original.
			if (sf.EditScoreFormula(retval, is_pg_comp) == false)
			{
				return xe_FsScoreFormula;
			}

			return retval;
		}

		#endregion		

		private void ctr_hg_CheckedChanged(object sender, EventArgs e)
		{
			// Switching to hang gliding resets the factor only if it still holds the paragliding
			// default of 20; any other value the user set is kept.
			if (ctr_hg.Checked && ctr_ftv_factor.Value == (decimal)20)
			{
				ctr_ftv_factor.Value = (decimal)0;
			}
		}

		private void ctr_pg_CheckedChanged(object sender, EventArgs e)
		{
			// Switching to paragliding fills in 20 only when the factor is 0, the hang gliding
			// default.
			if (ctr_pg.Checked && ctr_ftv_factor.Value == (decimal)0)
			{
				ctr_ftv_factor.Value = (decimal)20;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// ctr_ok and ctr_cancel are not declared in this class and come from FrmDlg; this method
		/// also wires the OK, Validated, formula and discipline handlers used above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCompetition));
			this.ctr_id_lbl = new System.Windows.Forms.Label();
			this.ctr_id = new System.Windows.Forms.TextBox();
			this.ctr_name_lbl = new System.Windows.Forms.Label();
			this.ctr_name = new System.Windows.Forms.TextBox();
			this.ctr_from_lbl = new System.Windows.Forms.Label();
			this.ctr_to_lbl = new System.Windows.Forms.Label();
			this.ctr_utc_offset_lbl = new System.Windows.Forms.Label();
			this.ctr_location = new System.Windows.Forms.TextBox();
			this.ctr_location_lbl = new System.Windows.Forms.Label();
			this.ctr_notes = new System.Windows.Forms.TextBox();
			this.ctr_comp_notes_lbl = new System.Windows.Forms.Label();
			this.ctr_utc_offset = new System.Windows.Forms.TextBox();
			this.ctr_from = new System.Windows.Forms.TextBox();
			this.ctr_to = new System.Windows.Forms.TextBox();
			this.ctr_scoring_formula_lbl = new System.Windows.Forms.Label();
			this.ctr_select_scoring_formula = new System.Windows.Forms.Button();
			this.ctr_tool_tip = new System.Windows.Forms.ToolTip(this.components);
			this.ctr_pg = new System.Windows.Forms.RadioButton();
			this.ctr_hg = new System.Windows.Forms.RadioButton();
			this.ctr_Task_nom_launch2_lbl = new System.Windows.Forms.Label();
			this.ctr_Task_nom_launch_lbl = new System.Windows.Forms.Label();
			this.ctr_ftv_factor = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.ctr_ftv_factor)).BeginInit();
			this.SuspendLayout();
			// 
			// ctr_ok
			// 
			this.ctr_ok.Location = new System.Drawing.Point(838, 906);
			this.ctr_ok.Margin = new System.Windows.Forms.Padding(12);
			this.ctr_ok.TabIndex = 16;
			this.ctr_ok.Click += new System.EventHandler(this.ctr_ok_Click);
			// 
			// ctr_cancel
			// 
			this.ctr_cancel.Location = new System.Drawing.Point(946, 906);
			this.ctr_cancel.Margin = new System.Windows.Forms.Padding(12);
			this.ctr_cancel.TabIndex = 17;
			// 
			// ctr_id_lbl
			// 
			this.ctr_id_lbl.AutoSize = true;
			this.ctr_id_lbl.Location = new System.Drawing.Point(26, 25);
			this.ctr_id_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_id_lbl.Name = "ctr_id_lbl";
			this.ctr_id_lbl.Size = new System.Drawing.Size(719, 25);
			this.ctr_id_lbl.TabIndex = 0;
			this.ctr_id_lbl.Text = "Id (any number, change to CIVL competition id when it is registered there):";
			// 
			// ctr_id
			// 
			this.ctr_id.Location = new System.Drawing.Point(744, 19);
			this.ctr_id.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_id.MaxLength = 10;
			this.ctr_id.Name = "ctr_id";
			this.ctr_id.Size = new System.Drawing.Size(114, 31);
			this.ctr_id.TabIndex = 1;
			// 
			// ctr_name_lbl
			// 
			this.ctr_name_lbl.AutoSize = true;
			this.ctr_name_lbl.Location = new System.Drawing.Point(26, 138);
			this.ctr_name_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_name_lbl.Name = "ctr_name_lbl";
			this.ctr_name_lbl.Size = new System.Drawing.Size(515, 25);
			this.ctr_name_lbl.TabIndex = 2;
			this.ctr_name_lbl.Text = "N&ame (nice to have year and discipline in the name):";
			// 
			// ctr_name
			// 
			this.ctr_name.Location = new System.Drawing.Point(26, 169);
			this.ctr_name.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_name.MaxLength = 100;
			this.ctr_name.Name = "ctr_name";
			this.ctr_name.Size = new System.Drawing.Size(952, 31);
			this.ctr_name.TabIndex = 3;
			// 
			// ctr_from_lbl
			// 
			this.ctr_from_lbl.AutoSize = true;
			this.ctr_from_lbl.Location = new System.Drawing.Point(26, 302);
			this.ctr_from_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_from_lbl.Name = "ctr_from_lbl";
			this.ctr_from_lbl.Size = new System.Drawing.Size(203, 25);
			this.ctr_from_lbl.TabIndex = 6;
			this.ctr_from_lbl.Text = "&From (yyyy-mm-dd):";
			// 
			// ctr_to_lbl
			// 
			this.ctr_to_lbl.AutoSize = true;
			this.ctr_to_lbl.Location = new System.Drawing.Point(446, 304);
			this.ctr_to_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_to_lbl.Name = "ctr_to_lbl";
			this.ctr_to_lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ctr_to_lbl.Size = new System.Drawing.Size(179, 25);
			this.ctr_to_lbl.TabIndex = 8;
			this.ctr_to_lbl.Text = "&To (yyyy-mm-dd):";
			// 
			// ctr_utc_offset_lbl
			// 
			this.ctr_utc_offset_lbl.AutoSize = true;
			this.ctr_utc_offset_lbl.Location = new System.Drawing.Point(26, 360);
			this.ctr_utc_offset_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_utc_offset_lbl.Name = "ctr_utc_offset_lbl";
			this.ctr_utc_offset_lbl.Size = new System.Drawing.Size(472, 25);
			this.ctr_utc_offset_lbl.TabIndex = 10;
			this.ctr_utc_offset_lbl.Text = "Offset from &UTC at beginning of the competition:";
			this.ctr_tool_tip.SetToolTip(this.ctr_utc_offset_lbl, resources.GetString("ctr_utc_offset_lbl.ToolTip"));
			// 
			// ctr_location
			// 
			this.ctr_location.Location = new System.Drawing.Point(26, 246);
			this.ctr_location.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_location.MaxLength = 200;
			this.ctr_location.Name = "ctr_location";
			this.ctr_location.Size = new System.Drawing.Size(952, 31);
			this.ctr_location.TabIndex = 5;
			// 
			// ctr_location_lbl
			// 
			this.ctr_location_lbl.AutoSize = true;
			this.ctr_location_lbl.Location = new System.Drawing.Point(26, 215);
			this.ctr_location_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_location_lbl.Name = "ctr_location_lbl";
			this.ctr_location_lbl.Size = new System.Drawing.Size(291, 25);
			this.ctr_location_lbl.TabIndex = 4;
			this.ctr_location_lbl.Text = "&Location (place and country):";
			// 
			// ctr_notes
			// 
			this.ctr_notes.AcceptsReturn = true;
			this.ctr_notes.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ctr_notes.Location = new System.Drawing.Point(26, 487);
			this.ctr_notes.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_notes.MaxLength = 0;
			this.ctr_notes.Multiline = true;
			this.ctr_notes.Name = "ctr_notes";
			this.ctr_notes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ctr_notes.Size = new System.Drawing.Size(1010, 400);
			this.ctr_notes.TabIndex = 15;
			// 
			// ctr_comp_notes_lbl
			// 
			this.ctr_comp_notes_lbl.AutoSize = true;
			this.ctr_comp_notes_lbl.Location = new System.Drawing.Point(26, 458);
			this.ctr_comp_notes_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_comp_notes_lbl.Name = "ctr_comp_notes_lbl";
			this.ctr_comp_notes_lbl.Size = new System.Drawing.Size(74, 25);
			this.ctr_comp_notes_lbl.TabIndex = 14;
			this.ctr_comp_notes_lbl.Text = "&Notes:";
			// 
			// ctr_utc_offset
			// 
			this.ctr_utc_offset.Location = new System.Drawing.Point(506, 354);
			this.ctr_utc_offset.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_utc_offset.Name = "ctr_utc_offset";
			this.ctr_utc_offset.Size = new System.Drawing.Size(60, 31);
			this.ctr_utc_offset.TabIndex = 11;
			// 
			// ctr_from
			// 
			this.ctr_from.Location = new System.Drawing.Point(222, 298);
			this.ctr_from.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_from.Name = "ctr_from";
			this.ctr_from.Size = new System.Drawing.Size(172, 31);
			this.ctr_from.TabIndex = 7;
			this.ctr_from.Validated += new System.EventHandler(this.ctr_from_Validated);
			// 
			// ctr_to
			// 
			this.ctr_to.Location = new System.Drawing.Point(630, 296);
			this.ctr_to.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_to.Name = "ctr_to";
			this.ctr_to.Size = new System.Drawing.Size(172, 31);
			this.ctr_to.TabIndex = 9;
			// 
			// ctr_scoring_formula_lbl
			// 
			this.ctr_scoring_formula_lbl.AutoSize = true;
			this.ctr_scoring_formula_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ctr_scoring_formula_lbl.Location = new System.Drawing.Point(26, 413);
			this.ctr_scoring_formula_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_scoring_formula_lbl.Name = "ctr_scoring_formula_lbl";
			this.ctr_scoring_formula_lbl.Size = new System.Drawing.Size(106, 13);
			this.ctr_scoring_formula_lbl.TabIndex = 12;
			this.ctr_scoring_formula_lbl.Tag = "Scoring Formula: ";
			this.ctr_scoring_formula_lbl.Text = "Scoring Formula: ";
			// 
			// ctr_select_scoring_formula
			// 
			this.ctr_select_scoring_formula.Location = new System.Drawing.Point(802, 406);
			this.ctr_select_scoring_formula.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_select_scoring_formula.Name = "ctr_select_scoring_formula";
			this.ctr_select_scoring_formula.Size = new System.Drawing.Size(240, 44);
			this.ctr_select_scoring_formula.TabIndex = 13;
			this.ctr_select_scoring_formula.Text = "&Set Scoring formula";
			this.ctr_select_scoring_formula.UseVisualStyleBackColor = true;
			this.ctr_select_scoring_formula.Click += new System.EventHandler(this.ctr_select_scoring_formula_Click);
			// 
			// ctr_pg
			// 
			this.ctr_pg.AutoSize = true;
			this.ctr_pg.Location = new System.Drawing.Point(26, 79);
			this.ctr_pg.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_pg.Name = "ctr_pg";
			this.ctr_pg.Size = new System.Drawing.Size(138, 29);
			this.ctr_pg.TabIndex = 18;
			this.ctr_pg.TabStop = true;
			this.ctr_pg.Text = "Paragliding";
			this.ctr_pg.UseVisualStyleBackColor = true;
			this.ctr_pg.CheckedChanged += new System.EventHandler(this.ctr_pg_CheckedChanged);
			// 
			// ctr_hg
			// 
			this.ctr_hg.AutoSize = true;
			this.ctr_hg.Location = new System.Drawing.Point(222, 79);
			this.ctr_hg.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_hg.Name = "ctr_hg";
			this.ctr_hg.Size = new System.Drawing.Size(154, 29);
			this.ctr_hg.TabIndex = 19;
			this.ctr_hg.TabStop = true;
			this.ctr_hg.Text = "Hang Gliding";
			this.ctr_hg.UseVisualStyleBackColor = true;
			this.ctr_hg.CheckedChanged += new System.EventHandler(this.ctr_hg_CheckedChanged);
			// 
			// ctr_Task_nom_launch2_lbl
			// 
			this.ctr_Task_nom_launch2_lbl.AutoSize = true;
			this.ctr_Task_nom_launch2_lbl.Location = new System.Drawing.Point(870, 79);
			this.ctr_Task_nom_launch2_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_Task_nom_launch2_lbl.Name = "ctr_Task_nom_launch2_lbl";
			this.ctr_Task_nom_launch2_lbl.Size = new System.Drawing.Size(31, 25);
			this.ctr_Task_nom_launch2_lbl.TabIndex = 23;
			this.ctr_Task_nom_launch2_lbl.Text = "%";
			// 
			// ctr_Task_nom_launch_lbl
			// 
			this.ctr_Task_nom_launch_lbl.AutoSize = true;
			this.ctr_Task_nom_launch_lbl.Location = new System.Drawing.Point(623, 79);
			this.ctr_Task_nom_launch_lbl.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
			this.ctr_Task_nom_launch_lbl.Name = "ctr_Task_nom_launch_lbl";
			this.ctr_Task_nom_launch_lbl.Size = new System.Drawing.Size(112, 25);
			this.ctr_Task_nom_launch_lbl.TabIndex = 21;
			this.ctr_Task_nom_launch_lbl.Text = "FTV factor";
			// 
			// ctr_ftv_factor
			// 
			this.ctr_ftv_factor.Location = new System.Drawing.Point(744, 77);
			this.ctr_ftv_factor.Margin = new System.Windows.Forms.Padding(6);
			this.ctr_ftv_factor.Name = "ctr_ftv_factor";
			this.ctr_ftv_factor.Size = new System.Drawing.Size(114, 31);
			this.ctr_ftv_factor.TabIndex = 22;
			this.ctr_ftv_factor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// FrmCompetition
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(1043, 773);
			this.Controls.Add(this.ctr_Task_nom_launch2_lbl);
			this.Controls.Add(this.ctr_Task_nom_launch_lbl);
			this.Controls.Add(this.ctr_ftv_factor);
			this.Controls.Add(this.ctr_hg);
			this.Controls.Add(this.ctr_pg);
			this.Controls.Add(this.ctr_select_scoring_formula);
			this.Controls.Add(this.ctr_scoring_formula_lbl);
			this.Controls.Add(this.ctr_to);
			this.Controls.Add(this.ctr_from);
			this.Controls.Add(this.ctr_utc_offset);
			this.Controls.Add(this.ctr_notes);
			this.Controls.Add(this.ctr_comp_notes_lbl);
			this.Controls.Add(this.ctr_location);
			this.Controls.Add(this.ctr_location_lbl);
			this.Controls.Add(this.ctr_utc_offset_lbl);
			this.Controls.Add(this.ctr_to_lbl);
			this.Controls.Add(this.ctr_from_lbl);
			this.Controls.Add(this.ctr_name);
			this.Controls.Add(this.ctr_name_lbl);
			this.Controls.Add(this.ctr_id);
			this.Controls.Add(this.ctr_id_lbl);
			this.Margin = new System.Windows.Forms.Padding(24, 23, 24, 23);
			this.Name = "FrmCompetition";
			this.Text = "Competition Details";
			this.Controls.SetChildIndex(this.ctr_id_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_id, 0);
			this.Controls.SetChildIndex(this.ctr_name_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_name, 0);
			this.Controls.SetChildIndex(this.ctr_from_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_to_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_utc_offset_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_location_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_location, 0);
			this.Controls.SetChildIndex(this.ctr_comp_notes_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_notes, 0);
			this.Controls.SetChildIndex(this.ctr_utc_offset, 0);
			this.Controls.SetChildIndex(this.ctr_from, 0);
			this.Controls.SetChildIndex(this.ctr_cancel, 0);
			this.Controls.SetChildIndex(this.ctr_ok, 0);
			this.Controls.SetChildIndex(this.ctr_to, 0);
			this.Controls.SetChildIndex(this.ctr_scoring_formula_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_select_scoring_formula, 0);
			this.Controls.SetChildIndex(this.ctr_pg, 0);
			this.Controls.SetChildIndex(this.ctr_hg, 0);
			this.Controls.SetChildIndex(this.ctr_ftv_factor, 0);
			this.Controls.SetChildIndex(this.ctr_Task_nom_launch_lbl, 0);
			this.Controls.SetChildIndex(this.ctr_Task_nom_launch2_lbl, 0);
			((System.ComponentModel.ISupportInitialize)(this.ctr_ftv_factor)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
