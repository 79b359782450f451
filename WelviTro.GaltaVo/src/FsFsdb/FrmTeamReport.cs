/*
 * Collects a team definition in a dialog: the attribute that groups pilots into teams, the rank
 * from which scoring starts and how many pilots count per task. The one-argument constructor lists
 * "Nation" followed by the competition's custom attribute names and hides the name field. The
 * three-argument constructor chains to it, then shows and repositions the name field and loads the
 * given definition's values. ctr_ok_Click checks the input and writes it back into that
 * definition, which TeamDefinition returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviTro.FsFsdb
{
    internal partial class FrmTeamReport : FsUiElements.FrmDlg
    {
        /// <summary>
        /// In the create path this is a fresh instance; in the edit path it is the caller's own
        /// object, so ctr_ok_Click changes it in place.
        /// </summary>
        CompTeamDefinition _teamDef;
        /// <summary>
        /// Stays null in the create path, where _use_for_predefined is false, so the duplicate
        /// check never reads it.
        /// </summary>
        SortedDictionary<String, CompTeamDefinition>.KeyCollection _existing;
        bool _editing = false;
        bool _use_for_predefined = false;

        /// <summary>
        /// Constructor for if we want to create a new team.
        /// </summary>
        public FrmTeamReport( Fsdb fsdb )
        {
            String[] attributes_names = fsdb.Competition_Participants_Get_CustomAttribute_names();
            // One slot longer than the custom names, because slot 0 holds "Nation".
            String[] attributes = new String[attributes_names.Length + 1];
            attributes[0] = "Nation";
            for ( int i = 0; i < attributes_names.Length; i++ )
            {
                attributes[i + 1] = attributes_names[i];
            }

            InitializeComponent();

            // With the name field hidden, ctr_ok_Click stores an empty name.
            lbl_name.Visible = ctr_name.Visible = ctr_name.Enabled = false;

            ctr_attributes.Items.AddRange( attributes );

            _teamDef = new CompTeamDefinition();
        }

        /// <summary>
        /// Constructor for if we want to edit an existing team.
        /// </summary>
        public FrmTeamReport( SortedDictionary<String, CompTeamDefinition>.KeyCollection existing, CompTeamDefinition teamDef, Fsdb fsdb )
            : this( fsdb )
        {
            _existing = existing;
            _teamDef = teamDef;
            _use_for_predefined = true;

            // A name already in the existing set means this is an edit of that definition, so its
            // own name is excluded from the duplicate-name check in ctr_ok_Click.
            foreach ( String name in existing )
            {
                if ( name.Equals( teamDef.Name ) )
                {
                    _editing = true;
                    break;
                }
            }

            SuspendLayout();
            lbl_name.Visible = ctr_name.Enabled = ctr_name.Visible = true;
            ResumeLayout();

            // The name label goes 33 pixels above the attribute label, and the text box 36 pixels
            // above the list; with the list at Y 42, the text box lands at Y 6.
            System.Drawing.Point pt = ctr_attributes_lbl.Location;
            pt.Y -= 33;
            lbl_name.Location = pt;
            pt = ctr_attributes.Location;
            pt.Y -= 36;
            ctr_name.Location = pt;


            ctr_name.Text = _teamDef.Name;
            // Both controls accept only 1 to 10, so a stored value outside that range makes the
            // Value setter throw.
            ctr_score_best_no_of_pilots_per_task.Value = _teamDef.NumberToCount;
            ctr_score_from.Value = _teamDef.FirstToCount;

            if ( !String.IsNullOrEmpty( _teamDef.AttributeName ) )
            {
                foreach ( Object o in ctr_attributes.Items )
                {
                    // The stored attribute "nat_code_ioc" is shown as "Nation"; ctr_ok_Click maps
                    // it back.
                    if ( o.ToString().Equals( _teamDef.AttributeName ) || 
                        ( o.ToString().Equals( "Nation" ) && _teamDef.AttributeName.Equals( "nat_code_ioc" ) ) )
                    {
                        ctr_attributes.SelectedItem = o;
                        break;
                    }
                }
            }
        }

        private void ctr_ok_Click( object sender, EventArgs e )
        {
            if ( ctr_name.Visible && ctr_name.Text.Length == 0 )
            {
                MessageBox.Show( "The team definition needs a unique name. This name will also appear on the team results.", "FS - editing team definition", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                // Resetting DialogResult to None keeps the form open so the user can correct the
                // input; each failed check below does the same.
                DialogResult = DialogResult.None;
                return;
            }

            // Check if the team for already exists.
            if ( _use_for_predefined )
            {
                foreach ( String name in _existing )
                {
                    // Editing "A" and keeping the name "A" passes, but renaming it to an existing
                    // "B" is rejected.
                    if ( name.Equals( ctr_name.Text ) && !( _editing && name.Equals( _teamDef.Name ) ) )
                    {
                        MessageBox.Show( "A team definition with this name already exists. Make the name unique.", "FS - editing team definition", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        DialogResult = DialogResult.None;
                        return;
                    }
                }
            }

            if ( ctr_attributes.SelectedItems.Count == 0 )
            {
                MessageBox.Show( "You must select an attribute to be used for this team definition.", "FS - editing team definition", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                DialogResult = DialogResult.None;
                return;
            }

            _teamDef.Name = ctr_name.Visible ? ctr_name.Text : "";
            _teamDef.AttributeName = ctr_attributes.SelectedItem.ToString().Equals( "Nation" ) ? "nat_code_ioc" : ctr_attributes.SelectedItem.ToString();
            _teamDef.NumberToCount = (int)ctr_score_best_no_of_pilots_per_task.Value;
            _teamDef.FirstToCount = (int)ctr_score_from.Value;
        }

        /// <summary>
        /// Read by the caller after the dialog closes; in the edit path this is the object passed
        /// in.
        /// </summary>
        public CompTeamDefinition TeamDefinition
        {
            get
            {
                return _teamDef;
            }
        }
    }
}
