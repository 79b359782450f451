/*
 * Shows a picker dialog where the user checks values from a list built from known values plus any
 * preselected values, and can type new values to add. The constructor builds the controls and
 * checks preselected items by case-insensitive match. Typed values go through AddValueFromTextBox,
 * from either the Enter key or the Add button. In single-select mode, both the ItemCheck handler
 * and AddValueFromTextBox clear other checks, so checking one item unchecks the rest.
 * OkButton_Click copies the checked items, in list order, into SelectedValues and closes with
 * DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviTro.FsFsdb
{
    public class MultiValuePickerForm : Form
    {
        private CheckedListBox _checkedListBox;
        private TextBox _freeTextBox;
        private Button _addButton;
        private Button _okButton;
        private Button _cancelButton;

        /// <summary>
        /// Filled only by OkButton_Click; until then it is the empty list set in the constructor,
        /// so a cancelled dialog yields no values.
        /// </summary>
        public List<string> SelectedValues { get; private set; }

        private bool _allowMultiple;

        public MultiValuePickerForm(IEnumerable<string> knownValues, IEnumerable<string> selectedValues, bool allowMultiple = true)
        {
            _allowMultiple = allowMultiple;

            SelectedValues = new List<string>();

            this.Text = "Select values";
            this.Width = 300;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // Layout is suspended while controls are created and placed by absolute coordinates,
            // then resumed once after all of them are added.
            this.SuspendLayout();

            // --- Free text input area ---

            var freeTextLabel = new Label();
            freeTextLabel.Text = "Add value:";
            freeTextLabel.Left = 10;
            freeTextLabel.Top = 10;
            freeTextLabel.Width = 70;
            freeTextLabel.AutoSize = true;

            _freeTextBox = new TextBox();
            _freeTextBox.Left = 10;
            _freeTextBox.Top = 30;
            _freeTextBox.Width = 195;
            _freeTextBox.KeyDown += FreeTextBox_KeyDown;

            _addButton = new Button();
            _addButton.Text = "&Add";
            _addButton.Left = 210;
            _addButton.Top = 28;
            _addButton.Width = 60;
            _addButton.Click += AddButton_Click;

            // --- CheckedListBox ---

            _checkedListBox = new CheckedListBox();
            _checkedListBox.Left = 10;
            _checkedListBox.Top = 65;
            _checkedListBox.Width = 260;
            _checkedListBox.Height = 200;
            _checkedListBox.CheckOnClick = true;
            _checkedListBox.ItemCheck += CheckedListBox_ItemCheck;

            // Populate checked state directly
            List<string> selected = selectedValues != null
                ? new List<string>(selectedValues)
                : new List<string>();

            // A null knownValues or selectedValues is treated as empty. Null and empty known
            // values are skipped, and each remaining one starts checked if it matches a selected
            // value ignoring case, keeping its own spelling from knownValues.
            if (knownValues != null)
            {
                foreach (var val in knownValues)
                {
                    if (string.IsNullOrEmpty(val))
                        continue;

                    _checkedListBox.Items.Add(val, IsInList(selected, val));
                }
            }

            // Add any entries from selectedValues that are NOT in the known values list
            foreach (var val in selected)
            {
                // Selected values missing from the list are appended checked, using the same
                // case-insensitive test, so a repeat that differs only in case is added once.
                // Example: known {"A","b"} and selected {"B","c"} give A unchecked, b checked and
                // c checked.
                bool alreadyInList = false;
                for (int i = 0; i < _checkedListBox.Items.Count; i++)
                {
                    if (string.Equals(_checkedListBox.Items[i].ToString(), val, StringComparison.OrdinalIgnoreCase))
                    {
                        alreadyInList = true;
                        break;
                    }
                }
                if (!alreadyInList)
                {
                    _checkedListBox.Items.Add(val, true);
                }
            }

            // --- OK / Cancel ---

            _okButton = new Button();
            _okButton.Text = "&OK";
            _okButton.Left = 100;
            _okButton.Top = 280;
            _okButton.Width = 80;
            _okButton.Click += OkButton_Click;

            _cancelButton = new Button();
            _cancelButton.Text = "&Cancel";
            _cancelButton.Left = 190;
            _cancelButton.Top = 280;
            _cancelButton.Width = 80;
            // Cancel closes the dialog through its DialogResult alone, while OK goes through
            // OkButton_Click so SelectedValues is filled before closing.
            _cancelButton.DialogResult = DialogResult.Cancel;

            this.AcceptButton = _okButton;
            this.CancelButton = _cancelButton;
            this.Height = 355;

            this.Controls.Add(freeTextLabel);
            this.Controls.Add(_freeTextBox);
            this.Controls.Add(_addButton);
            this.Controls.Add(_checkedListBox);
            this.Controls.Add(_okButton);
            this.Controls.Add(_cancelButton);

            this.ResumeLayout(false);
        }

        private void CheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Acts only when an item is about to become checked in single-select mode; e.NewValue
            // is the pending state, and every other item is cleared through SetItemChecked.
            if (!_allowMultiple && e.NewValue == CheckState.Checked)
            {
                for (int i = 0; i < _checkedListBox.Items.Count; i++)
                {
                    if (i != e.Index)
                        _checkedListBox.SetItemChecked(i, false);
                }
            }
        }

        private void FreeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key press keeps Enter from being passed on as input to the text
                // box; the typed value is added instead.
                e.SuppressKeyPress = true;
                AddValueFromTextBox();
            }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            AddValueFromTextBox();
        }

        private void AddValueFromTextBox()
        {
            // Input is trimmed, so surrounding spaces are dropped and whitespace-only text is
            // ignored without any message.
            string val = _freeTextBox.Text.Trim();
            if (string.IsNullOrEmpty(val))
                return;

            // Check for pipe character
            if (val.Contains("|"))
            {
                // A value containing '|' is rejected with a warning, and the text box keeps its
                // text so the user can edit it.
                MessageBox.Show(
                    "Value cannot contain the '|' character.",
                    "Invalid value",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Check if already present (case-insensitive)
            for (int i = 0; i < _checkedListBox.Items.Count; i++)
            {
                // A value already in the list, ignoring case, is only checked and not added again,
                // and the listed spelling is kept; in single-select mode all other checks are
                // cleared first.
                if (string.Equals(_checkedListBox.Items[i].ToString(), val, StringComparison.OrdinalIgnoreCase))
                {
                    if (!_allowMultiple)
                    {
                        for (int j = 0; j < _checkedListBox.Items.Count; j++)
                            _checkedListBox.SetItemChecked(j, false);
                    }
                    _checkedListBox.SetItemChecked(i, true);
                    _freeTextBox.Clear();
                    return;
                }
            }

            // Not present: add and check
            if (!_allowMultiple)
            {
                for (int j = 0; j < _checkedListBox.Items.Count; j++)
                    _checkedListBox.SetItemChecked(j, false);
            }
            // A new value is appended at the end already checked, after any other checks were
            // cleared in single-select mode.
            _checkedListBox.Items.Add(val, true);
            _freeTextBox.Clear();
        }

        /// <summary>
        /// Linear, case-insensitive ordinal membership test, used while filling the list in the
        /// constructor.
        /// </summary>
        private static bool IsInList(List<string> list, string value)
        {
            foreach (var s in list)
            {
                if (string.Equals(s, value, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // A fresh list is built on each click, holding the text of CheckedItems in list order.
            SelectedValues = new List<string>();
            foreach (var item in _checkedListBox.CheckedItems)
            {
                SelectedValues.Add(item.ToString());
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
