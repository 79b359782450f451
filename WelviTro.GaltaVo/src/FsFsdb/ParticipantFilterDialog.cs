/*
 * Builds a modal dialog for choosing which participants of a competition to keep, based on the
 * attributes found in the Fsdb XML document. GetFilter collects each attribute and its distinct
 * values. The constructor then lays out one row per attribute: a checkbox, plus either a
 * True/False radio panel or a comparator combo with a button that opens a multi-value picker.
 * Every control in a row is found again by a name built from the attribute key. After the dialog
 * closes, the getters lazily turn the checked rows into CompCategorySelector objects and then into
 * a description and a list of participant ids.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using WelviTro.QuaraVo;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// Dialog form for creating the parameters to filter the participants from one category.
    /// </summary>
    public class ParticipantFilterDialog : Form
    {
        /// <summary>
        /// Source document; GetFilter reads attribute values from it at construction, and FilterIds
        /// uses it later to resolve selectors into participant ids.
        /// </summary>
        private Fsdb _fsdb;

        //Filter selection
        private Dictionary<string, string> _labels;
        
        //Filtered values
        private string _filter_info;
        /// <summary>
        /// The three cached results are filled together by FilterIds; null means not yet computed,
        /// and DoShow resets them so each run of the dialog is evaluated afresh.
        /// </summary>
        private string _filter_name;
        private List<int> _filtered_ids;
        /// <summary>
        /// Null until EvaluateForm builds it from the checked rows; GetCategorySelectors and
        /// FilterIds both trigger that build on demand.
        /// </summary>
        private List<CompCategorySelector> _selectors;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fsdb">The fsdb from where the filtered values are taken</param>
        public ParticipantFilterDialog(Fsdb fsdb)
        {
            _fsdb = fsdb;
            StartPosition = FormStartPosition.CenterParent;

            // Each key of this dictionary becomes one row, in the dictionary's order; its values
            // decide between the boolean panel and the combo-plus-picker layout.
            Dictionary<string, List<string>> filter = GetFilter(fsdb);
            // Maps attribute keys to readable text; a key without an entry is shown as the raw key
            // only.
            _labels = CompCategorySelector.GetLabels();

            //Configure the form
            Text = "Category selection";
            // Advances 40 pixels per row; with three rows top ends at 130, so the OK/Cancel
            // buttons sit at 130 and the height becomes min(130 + 70, 600) = 200.
            int top = 10;//height of the controls
            Width = 520;//width of the form
            VerticalScroll.Enabled = true;
            
            Tag = new Dictionary<string, string[]>();
            
            // Layout is suspended while all rows are added and resumed once at the end of the
            // constructor.
            SuspendLayout();
            
            int tab = 0;

            foreach (KeyValuePair<string, List<string>> kvp in filter)
            {
                Label label = new Label();
                label.Text = kvp.Key;

                // Known keys show their description with the raw key in parentheses underneath.
                if (_labels.ContainsKey(kvp.Key))
                {
                    label.Text = _labels[kvp.Key] + "\n" + "(" + kvp.Key + ")";
                }

                // The label Tag holds the attribute key, and the other controls derive their names
                // from it: checkbox key+"cb", combo key+"m", panel key+"p", and value button just
                // the key. The handlers cut the last two characters off the checkbox name to get
                // the key back.
                label.Tag = kvp.Key;
                label.Left = 10;
                label.Top = top + 3;
                label.AutoSize = true;
                label.TabIndex = tab++;

                CheckBox filter_cb = new CheckBox();
                filter_cb.Name = label.Tag + "cb";
                filter_cb.Tag = label.Tag;
                filter_cb.Left = 200;
                filter_cb.Top = top;
                filter_cb.Width = 20;
                // Checking or unchecking enables or disables the rest of the row; the row's inputs
                // start disabled.
                filter_cb.CheckedChanged += new EventHandler(ctr_cb_CheckedChanged);
                filter_cb.TabIndex = tab++;

                // A row counts as boolean only when its distinct values are exactly "0" and "1";
                // values ["0","1","2"] or just ["1"] fall into the combo layout instead.
                if (kvp.Value.Count == 2 && kvp.Value.Contains("1") && kvp.Value.Contains("0"))//if boolean radiobuttons
                {
                    Panel p = new Panel();
                    p.SuspendLayout();
                    p.Name = label.Tag + "p";
                    p.Width = 250;
                    p.Height = 25;
                    p.Left = 220;
                    p.Top = top;
                    p.TabIndex = tab++;
                    p.Visible = true;
                    // The panel stays disabled until its checkbox is checked, and that checkbox
                    // handler also preselects True.
                    p.Enabled = false;

                    RadioButton b1 = new RadioButton();
                    b1.Tag = label.Tag;
                    b1.Text = "True";
                    // The names "true" and "false" are what the handlers and EvaluateForm use to
                    // look the radio buttons up inside the panel.
                    b1.Name = "true";
                    b1.Left = 10;
                    b1.Top = 0;
                    b1.Width = 90;
                    b1.Enabled = true;
                    b1.Visible = true;
                    b1.TabIndex = tab++;
                    
                    RadioButton b2 = new RadioButton();
                    b2.Tag = label.Tag;
                    b2.Text = "False";
                    b2.Name = "false";
                    b2.Left = 105;
                    b2.Top = 0;
                    b2.Width = 90;
                    b2.Enabled = true;
                    b2.Visible = true;
                    b2.TabIndex = tab++;

                    p.Controls.Add(b1);
                    p.Controls.Add(b2);
                    Controls.Add(p);
                    b1.BringToFront();
                    b2.BringToFront();
                    p.ResumeLayout(false);
                    p.PerformLayout();
                    
                    Controls.Add(label);
                    Controls.Add(filter_cb);
                }
                else//otherwise, comboBox comparator with button + multi-select form for values
                {
                    ComboBox comparator = new ComboBox();
                    comparator.Name = label.Tag + "m";
                    comparator.Tag = label.Tag;
                    comparator.Text = "";
                    comparator.Left = 230;
                    comparator.Top = top;
                    comparator.Width = 90;
                    comparator.Enabled = false;
                    // The item order matters: EvaluateForm stores SelectedIndex + 1 as the
                    // Comparators value and the preset constructor subtracts 1, so "equals" at
                    // index 0 pairs with enum value 1 and "contains" with 3.
                    comparator.Items.AddRange(new object[] {
                            "equals",
                            "begins with",
                            "contains",
                        });
                    comparator.DropDownStyle = ComboBoxStyle.DropDownList;
                    comparator.SelectedIndex = 0;
                    comparator.TabIndex = tab++;
                    // Switching away from "equals" trims an existing multi-value selection down to
                    // one value.
                    comparator.SelectedIndexChanged += new EventHandler(ctr_comparator_SelectedIndexChanged);

                    // Capture kvp.Value for this iteration
                    List<string> allValues = kvp.Value;

                    Button valueButton = new Button();
                    // Named by the bare key, so the comparator, whose Tag is that key, can find
                    // it; its Tag holds the currently selected values.
                    valueButton.Name = label.Tag as string;
                    valueButton.Tag = new List<string>(); // stores selected values
                    valueButton.Text = "—";
                    valueButton.Left = 325;
                    valueButton.Top = top;
                    valueButton.Width = 150;
                    valueButton.Enabled = false;
                    valueButton.TabIndex = tab++;
                    valueButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    // Looks up the row's combo by name; isParticipantName is true when the combo
                    // is missing or on "equals", and it is passed to the picker. The selection
                    // replaces the Tag only when the picker returns OK.
                    valueButton.Click += (s, ev) =>
                    {
                        Button b = s as Button;
                        ComboBox ctrlCombo = this.Controls[b.Name + "m"] as ComboBox;
                        bool isParticipantName = ctrlCombo == null || ctrlCombo.SelectedIndex == 0;
                        List<string> current = b.Tag as List<string> ?? new List<string>();
                        using (MultiValuePickerForm picker = new MultiValuePickerForm(allValues, current, isParticipantName))
                        {
                            if (picker.ShowDialog(this) == DialogResult.OK)
                            {
                                b.Tag = picker.SelectedValues;
                                UpdateButtonLabel(b);
                            }
                        }
                    };

                    Controls.Add(label);
                    Controls.Add(filter_cb);
                    Controls.Add(valueButton);
                    valueButton.BringToFront();
                    Controls.Add(comparator);
                }
                
                // Row spacing; it must match the offset assumed when computing the button
                // positions and form height below.
                top += 40;
            }
            
            //create the OK button
            Button bt_ok = new Button();
            bt_ok.Text = "&OK";
            // Its DialogResult of OK closes the dialog when clicked, and AcceptButton lets Enter
            // trigger it.
            bt_ok.Left = Width - 220;
            bt_ok.Top = top;
            bt_ok.TabIndex = tab++;
            bt_ok.DialogResult = DialogResult.OK;
            AcceptButton = bt_ok;
            Controls.Add(bt_ok);

            AutoScroll = true;

            //...and the Cancel button
            Button bt_cancel = new Button();
            bt_cancel.Text = "&Cancel";
            bt_cancel.Left = Width - 120;
            bt_cancel.Top = top;
            bt_cancel.TabIndex = tab++;
            bt_cancel.DialogResult = DialogResult.None;
            CancelButton = bt_cancel;
            Controls.Add(bt_cancel);

            // The height is capped at 600 pixels; AutoScroll, set above, lets the user reach rows
            // beyond that.
            Height = Math.Min(top + 70, 600);
            ResumeLayout(false);
        }

        //programmed versions of starting
        public ParticipantFilterDialog(Fsdb fsdb, List<CompCategorySelector> selectors) : this(fsdb)
        {
            // Restores a saved filter: for each selector it finds the checkbox whose Tag equals
            // the selector's attribute, then sets the comparator and values or the radios.
            // Selectors naming an attribute that has no row are ignored.
            foreach (CompCategorySelector selector in selectors)
            {
                foreach (Control ctrl in Controls)
                {
                    if (ctrl.GetType() == typeof(CheckBox))
                    {
                        CheckBox cb = ctrl as CheckBox; 
                        // Setting Checked fires ctr_cb_CheckedChanged first, which enables the row
                        // and, for boolean rows, selects True; the code below then overwrites that
                        // default.
                        if (selector.AttributeName.Equals(cb.Tag as string))
                        {
                            //mark box as checked
                            cb.Checked = true;

                            //if is boolean --> mark correct true/false btn
                            if (Controls.ContainsKey(cb.Name.Substring(0, cb.Name.Length - 2) + "m"))
                            {//not boolean:
                                ComboBox combo = this.Controls[cb.Name.Substring(0, cb.Name.Length - 2) + "m"] as ComboBox;
                                // Reverses the index + 1 mapping used in EvaluateForm, e.g. a
                                // Comparators value of 2 selects index 1, "begins with".
                                combo.SelectedIndex = (int)selector.Comparator-1;
                                Button btn = this.Controls[cb.Name.Substring(0, cb.Name.Length - 2)] as Button;
                                if (btn != null)
                                {
                                    btn.Tag = new List<string>(selector.RequiredValues);
                                    UpdateButtonLabel(btn);
                                }
                            }
                            else//boolean:
                            {
                                Panel panel = this.Controls[cb.Name.Substring(0, cb.Name.Length - 2) + "p"] as Panel;
                                // A RequiredValue of "1" selects True; any other value selects
                                // False.
                                bool isTrue = selector.RequiredValue.Equals("1");
                                (panel.Controls["true"] as RadioButton).Checked = isTrue;
                                (panel.Controls["false"] as RadioButton).Checked = !isTrue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds attribute key → sorted distinct values. Keys come from the first participant's
        /// attributes, minus the identity and excluded fields, plus each custom attribute name
        /// prefixed with "ca:". The values are then gathered across every participant.
        /// </summary>
        private Dictionary<string, List<string>> GetFilter(Fsdb fsdb)
        {
            //Get the filter from the file
            string cat_xpath = "Fs/FsCompetition/FsParticipants[1]/FsParticipant";
            // Only participants under the first FsParticipants element are considered.
            XmlNodeList nodes = fsdb.Xdoc.SelectNodes(cat_xpath);

            //part[1]
            XmlElement elem = nodes[0] as XmlElement;
            // With no participants, elem is null, so only the "ca:" keys are added and their value
            // lists stay empty.
            Dictionary<string, List<string>> filter = new Dictionary<string, List<string>>();

            //Put all the values of the first part (except name and id) 
            if (elem != null)
            foreach(XmlAttribute attr in elem.Attributes)
            {
                if (attr.Name != "name" && attr.Name != "id" && attr.Name != "CIVLID" && 
                    attr.Name != "birthday" && attr.Name != "glider_main_colors" && attr.Name != "nat_code_3166_a3")
                {
                    // Dictionary.Add throws on a duplicate key, so each attribute name may only
                    // appear once.
                    filter.Add(attr.Name, new List<string>());
                }
            }

            string[] names = fsdb.GetParticipantsCustomAttributeNames();
            foreach (var name in names)
            {
                var key = $"ca:{name}";
                filter.Add(key, new List<string>());
            }

            //Select the possible values of each attribute
            for (int ip = 0; ip < nodes.Count; ip++)
                {
                    elem = nodes[ip] as XmlElement;
                    // Every participant needs a numeric id attribute; int.Parse throws otherwise.
                    // The id is used to fetch that participant's custom attributes.
                    int pid = int.Parse(elem.GetAttribute("id"));

                    foreach (XmlAttribute attr in elem.Attributes)
                    {
                        // Attributes that the first participant lacks have no key and are skipped;
                        // the Contains check keeps each value only once per key.
                        if(filter.ContainsKey(attr.Name) && !filter[attr.Name].Contains(attr.Value))
                        {
                            filter[attr.Name].Add(attr.Value);
                        }
                    }

                    foreach (var item in fsdb.GetParticipantCustomAttributes(names, pid))
                    {
                        string key = $"ca:{item.Key}";
                        if (filter.ContainsKey(key) && !filter[key].Contains(item.Value))
                        {
                            filter[key].Add(item.Value);
                        }
                    }
                }

                //sort all entries
                foreach (var kvp in filter)
                {
                    // Sorted with the default string comparer, so the picker lists values
                    // alphabetically.
                    kvp.Value.Sort();
                }
            return filter;
        }

        //CheckBox events
        /// <summary>
        /// Enable all required controls when the cb is checked
        /// </summary>
        private void ctr_cb_CheckedChanged(object sender, System.EventArgs e)
        {
            // Toggles a row's inputs. Non-boolean rows enable or disable the combo and value
            // button. Boolean rows enable the panel and set True when checked, or clear both
            // radios when unchecked.
            CheckBox cb = sender as CheckBox;
            //comboBox comparator with button + multi-select form for values
            Form p = cb.FindForm();
            // Only non-boolean rows have a control named key+"m", so its presence tells the two
            // layouts apart.
            if (p.Controls.ContainsKey(cb.Name.Substring(0, cb.Name.Length-2) + "m"))//if not boolean (radiobuttons)
            {
                p.Controls[cb.Name.Substring(0, cb.Name.Length-2) + "m"].Enabled = cb.Checked;
                p.Controls[cb.Name.Substring(0, cb.Name.Length-2)].Enabled = cb.Checked;
            }
            //for boolean radiobuttons
            else
            {
                Panel pan = p.Controls[cb.Name.Substring(0, cb.Name.Length - 2) + "p"] as Panel;
                pan.Enabled = cb.Checked;
                (pan.Controls["true"] as RadioButton).Checked = cb.Checked;
                (pan.Controls["false"] as RadioButton).Checked = false;
            }
            
        }

        /// <summary>
        /// Complete dialog to decide which filter to use
        /// </summary>
        /// <returns>Ok or Cancel</returns>
        public DialogResult DoShow()
        {
            try
            {
                // The wait cursor is restored in the finally block even if ShowDialog throws.
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // Clearing the caches makes the getters rebuild their results from the controls as
                // they stand after this run.
                _filtered_ids = null;
                _selectors = null;
                _filter_info = null;
                _filter_name = null;
                return ShowDialog();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Computes all three cached results in one pass. The selectors are built first if needed,
        /// then each selector adds to the description and name and yields its own id list for
        /// consolidation.
        /// </summary>
        private void FilterIds()
        {
            if (_selectors == null)
            {               
                EvaluateForm();
            }
            _filter_info = "";
            _filter_name = "";
            List<List<int>> idclist = new List<List<int>>();
            foreach (CompCategorySelector s in _selectors)
            {
                // Joins the selector descriptions, e.g. "A and B", and joins the name parts with
                // spaces.
                if (_filter_info.Length > 0) _filter_info += " and ";
                if (_filter_name.Length > 0) _filter_name += " ";
                string key = s.AttributeName;
                string value = s.RequiredValue;
                if (s.IsBoolean)
                {
                    // For boolean selectors the name drops a "ca:" prefix, matched
                    // case-insensitively, and capitalizes the first letter; key "ca:female" with
                    // value "0" gives "not Female".
                    var keyToCompare = key.Substring(0,3).ToUpper().Equals("CA:") ? key.Substring(3) : key;
                    var keyCapitalized = char.ToUpper(keyToCompare[0]) + keyToCompare.Substring(1);
                    _filter_name += (value.Equals("0") ? "not " : "") + keyCapitalized;
                }
                else
                {
                    // Non-boolean selectors contribute their values joined by ", ", e.g. ["A","B"]
                    // gives "A, B".
                    _filter_name += String.Join(", ", s.RequiredValues.ToArray());
                }
                _filter_info += s.ToString();
                idclist.Add(_fsdb.Filter_Participants_By_Attribute(s));
            }
            
            // Consolidate filtered ids
            if(idclist.Count > 0)
            {
                // The per-selector id lists are merged into one result by
                // Util.ConsolidateFilteredIds.
                _filtered_ids = Util.ConsolidateFilteredIds(idclist);
            }
            else// Get all participants by default
            {
                // With no selectors, every competition participant id is returned, parsed from
                // strings.
                _filtered_ids = new List<int>();
                foreach (string spid in _fsdb.Competition_Participants_Get_ids())
                {
                    _filtered_ids.Add(int.Parse(spid));
                }
            }
        }

        /// <summary>
        /// Gets the filter information in string format
        /// </summary>
        /// <returns></returns>
        public string GetFilterInfo()
        {
            // The getter computes on first use; an empty string is a valid result and is not
            // recomputed.
            if (_filter_info == null) FilterIds();
            return _filter_info;
        }

        /// <summary>
        /// Gets the filter name in string format
        /// </summary>
        /// <returns></returns>
        public string GetFilterName()
        {
            if (_filter_name == null) FilterIds();
            return _filter_name;
        }

        /// <summary>
        /// Gets the list of ids corresponding to filtered participants
        /// </summary>
        /// <returns></returns>
        public List<int> GetFilteredIds()
        {
            if (_filtered_ids == null) FilterIds();
            return _filtered_ids;
        }

        /// <summary>
        /// Gest a list of CompCategorySelector objects corresponding to this class' filtering parameters
        /// </summary>
        /// <returns></returns>
        public List<CompCategorySelector> GetCategorySelectors()
        {
            // The selectors are built from the form's controls on first call after DoShow, or
            // after construction if the dialog was never shown.
            if(_selectors == null)
            {
                EvaluateForm();
            }
            return _selectors;
        }

        /// <summary>
        /// Evaluate this form's disposition to create the Category Selectors.
        /// </summary>
        private void EvaluateForm()
        {
            // Each checked row gives at most one selector. A non-boolean row with no values chosen
            // is skipped. A boolean row always gives an "equals" selector with "1" or "0".
            _selectors = new List<CompCategorySelector>();
            foreach (Control ctrl in Controls)
            {
                if (ctrl.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = ctrl as CheckBox;
                    if (cb.Checked)
                    {
                        string key = cb.Tag as string;
                        CompCategorySelector.Comparators comparator;
                        bool is_boolean;
                        if (Controls.ContainsKey(cb.Name.Substring(0, cb.Name.Length - 2) + "m"))
                        {//not boolean:
                            ComboBox combo = this.Controls[cb.Name.Substring(0, cb.Name.Length - 2) + "m"] as ComboBox;
                            // The combo index is converted to the Comparators enum by adding 1,
                            // matching the item order set in the constructor.
                            comparator = (CompCategorySelector.Comparators)combo.SelectedIndex+1;
                            is_boolean = false;
                            Button btn = this.Controls[cb.Name.Substring(0, cb.Name.Length - 2)] as Button;
                            List<string> values = btn != null ? btn.Tag as List<string> : null;
                            if (values != null && values.Count > 0)
                            {
                                CompCategorySelector selector = new CompCategorySelector();
                                selector.AttributeName = key;
                                selector.Comparator = comparator;
                                selector.IsBoolean = is_boolean;
                                selector.RequiredValues = new List<string>(values);
                                _selectors.Add(selector);
                            }
                        }
                        else//boolean:
                        {
                            Panel panel = this.Controls[cb.Name.Substring(0, cb.Name.Length - 2) + "p"] as Panel;
                            comparator = CompCategorySelector.Comparators.equals;
                            // When True is not checked the value is "0", so an untouched or False
                            // selection both filter for "0".
                            string value = (panel.Controls["true"] as RadioButton).Checked? "1" : "0";
                            is_boolean = true;
                            CompCategorySelector selector = new CompCategorySelector(key, comparator, value, is_boolean);
                            _selectors.Add(selector);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows "—" for no selection, the single value alone, or all values joined by ", ".
        /// </summary>
        private void UpdateButtonLabel(Button btn)
        {
            var selected = btn.Tag as List<string>;
            if (selected == null || selected.Count == 0) btn.Text = "—";
            else if (selected.Count == 1) btn.Text = selected[0];
            else btn.Text = string.Join(", ", selected.ToArray());
        }

        /// <summary>
        /// When a comparator other than "equals" is chosen, only the first selected value is kept;
        /// ["A","B"] becomes ["A"] and the button label is refreshed.
        /// </summary>
        private void ctr_comparator_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo == null) return;
            // The combo Tag is the attribute key, which is also the value button's Name.
            string buttonName = combo.Tag as string;
            if (buttonName == null) return;
            Button btn = this.Controls[buttonName] as Button;
            if (btn == null) return;
            if (combo.SelectedIndex != 0)
            {
                var current = btn.Tag as List<string>;
                if (current != null && current.Count > 1)
                {
                    btn.Tag = new List<string> { current[0] };
                    UpdateButtonLabel(btn);
                }
            }
        }
    }
}
