/*
 * Edits one competition participant in a dialog. The DlgData setter fills the controls from a
 * CompParticipant and adds one grid row per custom attribute, with the value combo offering the
 * values that _fsdb returns for that attribute name; the getter builds a new CompParticipant from
 * the current control states. Grid handlers record renamed attributes (keyed by the name stored in
 * each name cell's Tag) and removed attributes in lists the caller reads after the dialog closes.
 * When the dialog closes with OK, the name and ID are validated against Existing_participant_ids,
 * which the caller fills through the returned list. The nation combo handlers switch AcceptButton
 * off and on, so that Enter chooses a nation instead of closing the dialog.
 */
namespace WelviTro.FsFsdb
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Xml;
    using WelviTro.FsUiElements;
     
    public partial class FrmParticipant : FrmDlg
    {
        /// <summary>
        /// IDs already used in the competition; the getter returns the live list so the caller can
        /// add to it. If it stays empty, FormClosing accepts any whole-number ID.
        /// </summary>
        List<int> _existing_participant_ids = new List<int>();
        public List<int> Existing_participant_ids
        {
            get { return _existing_participant_ids; }
        }
         
        /// <summary>
        /// Maps an attribute's name as loaded (from the name cell's Tag) to its new trimmed name.
        /// The Tag is never rewritten, so renaming "Club" to "Team" and then to "Squad" leaves one
        /// entry, Club -&gt; Squad.
        /// </summary>
        Dictionary<string, string> _custom_attributes_with_changed_name = new Dictionary<string, string>();
        public Dictionary<string, string> Custom_attributes_with_changed_name
        {
            get { return _custom_attributes_with_changed_name; }
        }

        /// <summary>
        /// Names, as loaded, of attribute rows the user confirmed for deletion; a deletion also
        /// drops any pending rename for that name.
        /// </summary>
        List<string> _custom_attributes_removed = new List<string>();
        public List<string> Custom_attributes_removed
        {
            get { return _custom_attributes_removed; }
        }


        /// <summary>
        /// Matches the value typed in a combo cell case-insensitively against its items. With items
        /// {"Yes","No"}: typing "yes" finds "Yes" and stores "Yes" in Tag; typing "Yes" matches
        /// exactly and leaves Tag null; typing "Maybe" adds it as a new item and stores it in Tag.
        /// A combo cell's value has to be one of its items, which is why unmatched text is added.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Set new value of comboboxcell with autocompleted text if exist.
            if (e.ColumnIndex == 1)
            {
                DataGridView dgv = ctr_custom_attributes;
                // Clears any Tag left by an earlier validation, because a null Tag tells
                // ctr_custom_attributes_CellValidated that the text already matches an item
                // exactly.
                dgv.CurrentCell.Tag = null;
                {
                    if (dgv.CurrentCell.IsInEditMode && dgv.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
                    {
                        DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell)dgv.CurrentCell;
                        bool found = false;
                        for (int i = 0; i < combo.Items.Count; i++)
                            if (combo.Items[i].ToString().ToUpper() == e.FormattedValue.ToString().ToUpper())
                            {
                                found = true;
                                // The exact text is already an item, so no canonical replacement
                                // is needed.
                                if (combo.Items.Contains(e.FormattedValue)) 
                                    break;
                                
                                dgv.CurrentCell.Tag = combo.Items[i].ToString();
                                break;
                            }

                        if (!found)
                        {
                            combo.Items.Add(e.FormattedValue);
                            dgv.CurrentCell.Tag = e.FormattedValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the CellValidating handlers and commits the edit to the value cell: either
        /// the Tag set by dataGridView1_CellValidating (canonical casing or a newly added item), or
        /// else the edited text when it differs from the displayed value.
        /// </summary>
        private void ctr_custom_attributes_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridView dgv = ctr_custom_attributes;
                if (dgv.CurrentCell.IsInEditMode && dgv.CurrentCell.GetType() == typeof(DataGridViewComboBoxCell))
                {
                    DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)dgv.CurrentCell;

                    if (cell.Tag != null)
                    {
                        cell.Value = cell.Tag;
                        return;
                    }
                    else if (!(cell.EditedFormattedValue.Equals(cell.FormattedValue)))
                    {
                        cell.Value = cell.EditedFormattedValue;
                    }
                }
            }
        }

        /// <summary>
        /// Each time a value combo starts editing, its editor is switched to DropDown style so free
        /// text can be typed, and it gets a new custom autocomplete source with suggest-and-append
        /// mode.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control.GetType() == typeof(DataGridViewComboBoxEditingControl))
            {
                DataGridViewComboBoxEditingControl editor = (DataGridViewComboBoxEditingControl)e.Control;
                editor.DropDownStyle = ComboBoxStyle.DropDown;
                editor.AutoCompleteCustomSource = new AutoCompleteStringCollection();
                editor.AutoCompleteSource = AutoCompleteSource.CustomSource;
                editor.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
        }


        /// <summary>
        /// Used by the DlgData setter to get each attribute's known values.
        /// </summary>
        private Fsdb _fsdb;
        /// <summary>
        /// Last non-empty text typed while the nation list was open; Enter falls back to it when
        /// the combo text is empty.
        /// </summary>
        string _nat = "";
        /// <summary>
        /// ID of the participant being edited, or -1 until DlgData is set; FormClosing uses it so a
        /// participant can keep its own ID.
        /// </summary>
        int _participant_id = -1;

        /// <summary>
        /// The two grid columns must exist before DlgData is set, because the setter casts Cells[1]
        /// of each new row to DataGridViewComboBoxCell. Two CellValidating handlers are attached;
        /// each one acts only on its own column. If any setup step throws, the message is shown and
        /// the dialog is still created, possibly without nations.
        /// </summary>
        public FrmParticipant(Fsdb fsdb)
        {
            InitializeComponent();
            _fsdb = fsdb;
            try
            {
                DataGridViewTextBoxColumn namecol = new DataGridViewTextBoxColumn();
                namecol.Name = "Name";
                namecol.Width = 150;
                ctr_custom_attributes.Columns.Add(namecol);
                DataGridViewComboBoxColumn valuecol = new DataGridViewComboBoxColumn();
                // With a grid width of 546 and a name column of 150, the value column gets 546 -
                // 150 - 60 = 336.
                valuecol.Width = ctr_custom_attributes.Width - ctr_custom_attributes.Columns[0].Width - 60; // a little more to make sure the last column is not just slightly too wide and a horiz. scrollbar appears
                valuecol.Name = "Value";
                ctr_custom_attributes.Columns.Add(valuecol);
                ctr_custom_attributes.CellValidating += new DataGridViewCellValidatingEventHandler(ctr_custom_attributes_CellValidating);
                ctr_custom_attributes.UserDeletingRow += new DataGridViewRowCancelEventHandler(ctr_custom_attributes_UserDeletingRow);
                ctr_custom_attributes.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridView1_CellValidating);
                ctr_custom_attributes.CellValidated += new DataGridViewCellEventHandler(ctr_custom_attributes_CellValidated);
                ctr_custom_attributes.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dataGridView1_EditingControlShowing);
                ctr_custom_attributes.DataError += new DataGridViewDataErrorEventHandler(ctr_custom_attributes_DataError);

                // Get collection of registered nations
                XmlDocument nations = new XmlDocument();
                // The settings string is read as XML with a nations root and nation elements, each
                // carrying name and code attributes.
                nations.LoadXml(Properties.Settings.Default.Nations);
                XmlNodeList nationsxml = nations.SelectNodes("nations/nation");

                // Convert to array
                Nation[] nArray = new Nation[nationsxml.Count];

                int arrayIndex = 0;
                foreach (XmlElement xmle in nationsxml)
                {
                    nArray[arrayIndex++] = new Nation(xmle.GetAttribute("name"), xmle.GetAttribute("code"));
                }

                // Enable lookup in combobox
                ctr_Nation.DataSource = nArray;
                // The list shows Name_and_code, while SelectedValue returns Code; the setter
                // assigns a code and the getter reads one.
                ctr_Nation.DisplayMember = "Name_and_code";
                ctr_Nation.ValueMember = "Code";

                // Defaults for a new participant. The setter only sets the female button, so when
                // Female is false the male default stays checked.
                ctr_valid_fai_licence_unknown.Checked = true;
                ctr_gender_male.Checked = true;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, WelviTro.FsFsdb.Program.Name(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Because a handler is attached, the grid does not show its default error dialog, and data
        /// errors are ignored.
        /// </summary>
        private void ctr_custom_attributes_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// If the nation combo has focus when the dialog first appears, Enter must go to the combo,
        /// so the dialog has no accept button until the nation handlers restore it.
        /// </summary>
        private void FsParticipantDlg_Shown(object sender, EventArgs e)
        {
            if (ActiveControl == ctr_Nation)
            {
                AcceptButton = null;
            }
            else
            {
                AcceptButton = ctr_ok;
            }
        }

        /// <summary>
        /// Handles the name column. A prompt appears only when a name that already existed (val
        /// non-null) changes. New rows have a null value and skip it, and they have no Tag, so they
        /// are never recorded as renames; the getter simply includes them.
        /// </summary>
        private void ctr_custom_attributes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            
            string val = ctr_custom_attributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
            string newVal = e.FormattedValue as string;
            if (e.ColumnIndex == 0 && val != null && val != newVal)
            {
                if (MessageBox.Show("Note! Changing the attribute name here means it will change for all other competitors as well (after you press Ok).\r\nIf you mean to add an attribute, press Cancel and do so at the last (empty) row.", WelviTro.FsFsdb.Program.Name(), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    // On Cancel the old name is restored after validation finishes, by a one-shot
                    // CellValidated handler that unsubscribes itself; the restored text is the
                    // name the cell held before this edit.
                    _name_before_edit = val;
                    ctr_custom_attributes.CellValidated += new DataGridViewCellEventHandler(ctr_custom_attributes_ResetEditOfName);
                }
                else
                {
                    // Only the exact empty string is rejected here; e.Cancel keeps the cell in
                    // edit mode.
                    if (newVal == "")
                    {
                        MessageBox.Show("Name must have a value", WelviTro.FsFsdb.Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        e.Cancel = true;
                    }
                    else
                    {
                        // The Tag holds the name the row had when DlgData loaded it.
                        string tag = ctr_custom_attributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as string;
                        if (tag != null)
                        {
                            _custom_attributes_with_changed_name[tag] = newVal.Trim();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Name to restore when the user cancels a rename; set just before
        /// ctr_custom_attributes_ResetEditOfName is attached.
        /// </summary>
        private string _name_before_edit = null;

        /// <summary>
        /// Runs once after validation has finished and writes the old name back. It detaches itself
        /// so later validations keep the user's edits.
        /// </summary>
        private void ctr_custom_attributes_ResetEditOfName(object sender, DataGridViewCellEventArgs e)
        {
            ctr_custom_attributes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = _name_before_edit;
            ctr_custom_attributes.CellValidated -= ctr_custom_attributes_ResetEditOfName;
        }

        /// <summary>
        /// Confirms the deletion of a row; Cancel keeps the row. Rows the user added have no Tag
        /// and record nothing. For loaded rows, the pending rename is dropped so that the caller
        /// does not rename an attribute that is also being removed.
        /// </summary>
        private void ctr_custom_attributes_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if (MessageBox.Show("Note! Removing a row with a custom attribute means removing it from all participants in the competition.\r\nIf you just mean to set it to empty for this participant, press Cancel and just delete the value in the value column.", WelviTro.FsFsdb.Program.Name(), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                if (e.Row.Cells[0].Tag == null)
                {
                    return;
                }
                string nam = e.Row.Cells[0].Tag.ToString();
                _custom_attributes_removed.Add(nam);
                if (_custom_attributes_with_changed_name.ContainsKey(nam))
                {
                    _custom_attributes_with_changed_name.Remove(nam);
                }
            }
        }

        /// <summary>
        /// Both link labels use this handler. The address is taken from lklCIVL's text:
        /// LinkArea(12, 28) takes the 28 characters starting at index 12, and the typed CIVL ID is
        /// appended. Any exception from opening it is shown in a message box.
        /// </summary>
        private void lklCIVL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(lklCIVL.Text.Substring(lklCIVL.LinkArea.Start, lklCIVL.LinkArea.Length) + ctr_CivlId.Text);
            }
            catch (System.Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, WelviTro.FsFsdb.Program.Name(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Get or set data for dialog.
        /// </summary>
        public CompParticipant DlgData
        {
            // Builds a new CompParticipant each time it is read. A picker date of 1924-01-01,
            // which is the designer's MinDate and initial Value, stands for "no birthday" and
            // gives null.
            get
            {
                DateTime? birthday = null;
                if (!ctr_Birthday.Value.Equals(new DateTime(1924, 01, 01)))
                {
                    birthday = ctr_Birthday.Value;
                }

                // selected nation
                string nation = "";
                // SelectedValue is the nation code because of ValueMember; it is null when nothing
                // is selected, which gives "".
                if (ctr_Nation.SelectedValue != null)
                {
                    nation = ctr_Nation.SelectedValue.ToString();
                }

                // valid fai licence?
                string valid_fai_licence = "";
                // Licence encoding is "1" for yes, "0" for no and "" for unknown; the setter
                // decodes it the same way.
                if (ctr_valid_fai_licence_yes.Checked)
                {
                    valid_fai_licence = "1";
                }
                else if (ctr_valid_fai_licence_no.Checked)
                {
                    valid_fai_licence = "0";
                }

                // custom attributes
                Dictionary<string, string> customAttributes = new Dictionary<string, string>();
                // The grid's trailing new row is skipped. Names and values are trimmed, a null
                // value becomes "" through String.Format, and if two rows trim to the same name
                // the later row wins.
                foreach (DataGridViewRow row in ctr_custom_attributes.Rows)
                {
                    if (!row.IsNewRow)
                    {
                        string name = row.Cells[0].Value.ToString().Trim();
                        string value = String.Format("{0}", row.Cells[1].Value).Trim();
                        customAttributes[name] = value;
                    }
                }

                // Stored as "1" for female and "0" otherwise.
                string gender_female_n_not = ctr_gender_female.Checked ? "1" : "0";
                // int.Parse throws on a non-numeric ID; FormClosing blocks an OK close until the
                // ID parses, so reading after OK yields a number.
                return new CompParticipant(
                    int.Parse(ctr_Id.Text),
                    ctr_Name.Text, nation, gender_female_n_not, birthday,
                    ctr_Glider.Text, ctr_main_colors.Text, ctr_Sponsor.Text,
                    valid_fai_licence, ctr_CivlId.Text, customAttributes);
            }
            set
            {
                CompParticipant competitor = value;
                // Kept for the duplicate-ID check in FsParticipantDlg_FormClosing.
                _participant_id = competitor.Id;
                ctr_Id.Text = String.Format("{0}", competitor.Id);
                ctr_Name.Text = competitor.Name;
                // A null nation or a missing birthday leaves the combo default or the 1924-01-01
                // picker value, which the getter then reads as empty nation and no birthday.
                if (competitor.Nation != null) ctr_Nation.SelectedValue = competitor.Nation;
                if (competitor.Birthday.HasValue) ctr_Birthday.Value = competitor.Birthday.Value;
                ctr_gender_female.Checked = competitor.Female;
                ctr_Glider.Text = competitor.Glider;
                // The Manual* fields are seeded with the loaded texts so they start equal to what
                // the fields show.
                ManualGliderValue = competitor.Glider;
                ctr_main_colors.Text = competitor.GliderMainColors;
                ManualMainColorsValue = competitor.GliderMainColors;
                ctr_Sponsor.Text = competitor.Sponsor;
                ManualSponsorValue = competitor.Sponsor;
                if (competitor.Fai_licence == "1")
                {
                    ctr_valid_fai_licence_yes.Checked = true;
                }
                else if (competitor.Fai_licence == "0")
                {
                    ctr_valid_fai_licence_no.Checked = true;
                }
                else
                {
                    ctr_valid_fai_licence_unknown.Checked = true;
                }
                ctr_CivlId.Text = String.Format("{0}", competitor.CivlId);
                // Rows are appended, one per attribute. Items are added before Value so that the
                // value can match an item of the combo cell. The name cell's Tag keeps the loaded
                // name as the key for rename and removal tracking.
                foreach (KeyValuePair<string, string> att in competitor.CustomAttributes)
                {
                    string attName = att.Key;
                    int newRowIx = ctr_custom_attributes.Rows.Add();
                    ctr_custom_attributes.Rows[newRowIx].Cells[0].Value = attName;
                    string[] attValues = _fsdb.GetParticipantsCustomAttributeValues(attName);
                    string attValue = att.Value;
                    ((DataGridViewComboBoxCell)ctr_custom_attributes.Rows[newRowIx].Cells[1]).Sorted = true;
                    ((DataGridViewComboBoxCell)ctr_custom_attributes.Rows[newRowIx].Cells[1]).Items.AddRange(attValues);
                    ctr_custom_attributes.Rows[newRowIx].Cells[1].Value = attValue;
                    ctr_custom_attributes.Rows[newRowIx].Cells[0].Tag = attName;
                }

                // Do not make an attribute value in first row selected at startup (blue)
                ctr_custom_attributes.ClearSelection();

                // focus and selecttext
                Control ctrl = ActiveControl;
                if (ctrl != null)
                {
                    // Refocuses the control that is active after loading, and selects its whole
                    // text when it is exactly a TextBox.
                    ctrl.Focus();
                    if (ctrl.GetType() == ctr_Name.GetType())
                    {
                        ((TextBox)ctrl).SelectAll();
                    }

                }
            }
        }

        /// <summary>
        /// Needed to handle enter press when dropdown combobox is open.
        /// </summary>
        private void ctr_Nation_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter resolves the typed text, or else the saved _nat, to the first item whose
            // display text starts with it (FindString ignores case). If nothing matches, the first
            // nation is chosen. The whole text is then selected and the OK button is restored as
            // accept button.
            if (e.KeyCode == Keys.Return)
            {
                string txt = ctr_Nation.Text;
                if (txt.Length == 0)
                {
                    txt = _nat;
                }
                _nat = "";
                int index = ctr_Nation.FindString(txt);
                if (index == -1)
                {
                    index = 0;
                }
                ctr_Nation.SelectedIndex = index;
                ctr_Nation.SelectionStart = 0;
                ctr_Nation.SelectionLength = ctr_Nation.Text.Length;
                AcceptButton = this.ctr_ok;
            }
        }

        /// <summary>
        /// Needed to handle enter press when text but not dropdown combobox is open.
        /// </summary>
        private void ctr_Nation_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Open droplist when keypress
            if (!ctr_Nation.DroppedDown)
            {
                // Any key opens the list and removes the accept button, so the next Enter reaches
                // ctr_Nation_KeyDown instead of closing the dialog.
                ctr_Nation.DroppedDown = true;
                AcceptButton = null;
            }
        }

        /// <summary>
        /// Needed to avoid that invalid item stays in selectedvalue when editing text.
        /// </summary>
        private void ctr_Nation_Leave(object sender, EventArgs e)
        {
            // Text that is not empty and does not exactly match an item (case-insensitive) sends
            // focus back to the combo, so the user cannot leave with an unmatched nation. Empty
            // text is allowed.
            if (ctr_Nation.Text.Length > 0 && ctr_Nation.FindStringExact(ctr_Nation.Text) < 0)
            {
                ctr_Nation.Focus();
                return;
            }
            AcceptButton = this.ctr_ok;
        }

        /// <summary>
        /// Needed to save current text.
        /// </summary>
        private void ctr_Nation_TextChanged(object sender, EventArgs e)
        {
            // While the list is open, the typed text is saved for ctr_Nation_KeyDown and Enter
            // stays detached from OK.
            if (ctr_Nation.DroppedDown && ctr_Nation.Text.Length > 0)
            {
                _nat = ctr_Nation.Text;
                AcceptButton = null;
                return;
            }
            AcceptButton = this.ctr_ok;
        }

        private void ctr_Nation_DropDownClosed(object sender, EventArgs e)
        {
            // If the shown text equals the selected nation's display text, the selection is
            // settled and the accept button is left as it is; otherwise Enter stays with the
            // combo.
            if (ctr_Nation.SelectedIndex > -1 && ctr_Nation.Text == ((Nation)ctr_Nation.Items[ctr_Nation.SelectedIndex]).Name_and_code)
            {
                return;
            }
            AcceptButton = null;
        }

        /// <summary>
        /// Applies only to an OK close, and checks in this order: name non-empty, ID a whole
        /// number, ID not taken by another participant. For example, when editing ID 5 with
        /// existing {3,5,7}, keeping 5 passes and changing to 7 is refused. For a new participant,
        /// _participant_id is -1, so any listed ID is refused.
        /// </summary>
        private void FsParticipantDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (ctr_Name.Text.Length == 0)
                {
                    e.Cancel = true;
                    MessageBox.Show("Provide a name!", WelviTro.FsFsdb.Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }

                // ID
                int id = 0;
                if (!int.TryParse(ctr_Id.Text, out id))
                {
                    e.Cancel = true;
                    MessageBox.Show("ID must be a whole number", WelviTro.FsFsdb.Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }


                if (id != _participant_id && _existing_participant_ids.Contains(id))
                {
                    e.Cancel = true;
                    MessageBox.Show("ID is already used for another participant!", WelviTro.FsFsdb.Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
            }
        }

        /// <summary>
        /// Allow only digits and backspace in Civl_id-textbox
        /// </summary>
        private void ctr_CivlId_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as backspace pass through, and any other non-digit is
            // discarded.
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void FrmParticipant_Load(object sender, EventArgs e)
        {
            // Takes both link labels out of the Tab order; the designer had set lklCIVL's TabStop
            // to true.
            lklCIVL.TabStop = false;
            ctr_CivlId_lbl.TabStop = false;
        }

        #region stuff for having the glider etc. fields be set automatically when a free text change is not made manually
        /// <summary>
        /// Each field holds the text last left in its textbox by a key or mouse release, or loaded
        /// by DlgData.
        /// </summary>
        private string ManualGliderValue = "";
        private string ManualMainColorsValue = "";
        private string ManualSponsorValue = "";

        private void ctr_Glider_KeyUp(object sender, KeyEventArgs e)
        {
            // Copies the glider text after each key release.
            ManualGliderValue = ctr_Glider.Text;
        }
        private void ctr_Glider_MouseUp(object sender, MouseEventArgs e)
        {
            // Copies the glider text after a mouse release, which covers mouse edits such as a
            // context-menu paste.
            ManualGliderValue = ctr_Glider.Text;
        }
        private void ctr_main_colors_KeyUp(object sender, KeyEventArgs e)
        {
            // Copies the colors text after each key release.
            ManualMainColorsValue = ctr_main_colors.Text;
        }

        private void ctr_main_colors_MouseUp(object sender, MouseEventArgs e)
        {
            // Copies the colors text after each mouse release.
            ManualMainColorsValue = ctr_main_colors.Text;
        }

        private void ctr_Sponsor_KeyUp(object sender, KeyEventArgs e)
        {
            // Copies the sponsor text after each key release.
            ManualSponsorValue = ctr_Sponsor.Text;
        }

        private void ctr_Sponsor_MouseUp(object sender, MouseEventArgs e)
        {
            // Copies the sponsor text after each mouse release.
            ManualSponsorValue = ctr_Sponsor.Text;
        } 
        #endregion
    }
}
