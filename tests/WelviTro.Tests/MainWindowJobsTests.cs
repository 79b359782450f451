/*
 * Drives the competition window through its button and menu handlers, with dialogs answered in
 * code, and checks what reaches the competition database. Each fact passes its job method's name
 * to ProgramFolder.Run. Each job opens a competition, then calls handlers by name inside using
 * blocks of Answer, which can fill a form's controls or supply a file path. Finally it closes the
 * window with DialogResult.No as the reply. The jobs cover competition settings, importing
 * participants and consolidating gliders, templates, task jobs and tools.
 */
namespace WelviTro.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using WelviTro.FsFsdb;
    using Xunit;

    public partial class MainWindowTests
    {
        [Fact]
        public void Competition_settings_category_team_and_waypoints_file()
        {
            // nameof keeps the job name that is passed in step with the method it refers to.
            ProgramFolder.Run( GetType(), nameof( CompetitionTab ) );
        }

        internal void CompetitionTab()
        {
            // a file of the older kind, with the formula in the tasks only
            string path = Competition();
            // The competition-level FsScoreFormula is removed and the file saved before opening,
            // so the window finds a formula only inside the tasks.
            XmlDocument doc = new XmlDocument();
            doc.Load( path );
            XmlNode formula = doc.SelectSingleNode( "Fs/FsCompetition/FsScoreFormula" );
            formula.ParentNode.RemoveChild( formula );
            doc.Save( path );
            FrmXcCompetition frm = Open( path );
            UcCompetition uc = frm.ctr_UcCompetition;
            TextBox location = Dialogs.Find<TextBox>( uc, "ctr_location" );
            // With an empty location, saving is refused with a message, and the stored location
            // stays Alps.
            location.Text = "";
            using ( Answer() ) Call( uc, "ctr_save_Click", null, EventArgs.Empty );
            Assert.Contains( _messages, m => m.Contains( "A location is required." ) );
            Assert.Equal( "Alps", Db( frm ).GetCompAttributes()["location"] );

            location.Text = "Dolomites";
            // The callback fills only the category form, and any other form is left as it is.
            using ( Answer( f => { if ( f is FrmCategory ) Dialogs.Find<TextBox>( f, "ctr_name" ).Text = "Ladies"; } ) )
                Call( uc, "ctr_add_category_Click", null, EventArgs.Empty );
            using ( Answer( f =>
            {
                // Only the team form is filled: name Nations and the list item Nation, which is
                // stored as nat_code_ioc.
                if ( !( f is FrmTeamReport ) ) return;
                Dialogs.Find<TextBox>( f, "ctr_name" ).Text = "Nations";
                Dialogs.Find<ListBox>( f, "ctr_attributes" ).SelectedItem = "Nation";
            } ) )
                Call( uc, "ctr_add_team_Click", null, EventArgs.Empty );
            string wpt = Path.Combine( _dir, "points.wpt" );
            File.WriteAllText( wpt, "$FormatGEO\r\nT01       N 45 00 00.00    E 009 00 00.00    500  Launch\r\n" );
            // The second argument to Answer is the path handed back to the file dialog, here a GEO
            // file with one waypoint.
            using ( Answer( null, wpt ) ) Call( uc, "ctr_select_waypoints_file_Click", null, EventArgs.Empty );
            // The template path lies under _dir but is stored relative to it, as the check below
            // shows.
            using ( Answer( null, Path.Combine( _dir, "templates", "Task result.tkr.xsl" ) ) ) Call( uc, "ctr_setTaskResultTemplate_Click", null, EventArgs.Empty );
            using ( Answer() ) Call( uc, "ctr_save_Click", null, EventArgs.Empty );
            // After saving, task 1 still has its own FsScoreFormula.
            Assert.NotNull( Db( frm ).XE_FsTask( 1 ).SelectSingleNode( "FsScoreFormula" ) );
            // the formula chosen from the plug-ins and edited in its own dialog
            using ( Answer( f => { if ( f.GetType().Name.StartsWith( "FrmGAP" ) ) Dialogs.Find<NumericUpDown>( f, "ctr_Task_nom_dist" ).Value = 88; } ) )
                Call( uc, "ctr_select_scoring_formula_Click", null, EventArgs.Empty );
            // Saving after the formula form set nom_dist to 88 writes that value into a
            // competition-level FsScoreFormula.
            using ( Answer() ) Call( uc, "ctr_save_Click", null, EventArgs.Empty );

            Fsdb fsdb = Db( frm );
            Assert.Equal( "88", ( (XmlElement)fsdb.XE_FsCompetition().SelectSingleNode( "FsScoreFormula" ) ).GetAttribute( "nom_dist" ) );
            Assert.Equal( "Dolomites", fsdb.GetCompAttributes()["location"] );
            // The waypoints file is stored by its file name only.
            Assert.Equal( "points.wpt", fsdb.GetCompAttributes()["waypoints_file"] );
            Assert.Equal( Path.Combine( "templates", "Task result.tkr.xsl" ), fsdb.GetCompAttributes()["task_template_file"] );
            Assert.True( fsdb.GetCategories().ContainsKey( "Ladies" ) );
            Assert.Equal( "nat_code_ioc", fsdb.GetTeamDefinitions()["Nations"].AttributeName );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }

        [Fact]
        public void Participants_imported_gliders_consolidated_and_template_exported_and_imported()
        {
            ProgramFolder.Run( GetType(), nameof( ParticipantJobs ) );
        }

        internal void ParticipantJobs()
        {
            string path = Competition();
            // another competition with a pilot of its own
            Fsdb other = new Fsdb();
            // Pilot 9 does not exist in the opened competition.
            other.SetParticipant( 9, "Other Pilot", null, "Glider", "", "", false, "AUT", "", null, null );
            // its pilot 2 is another pilot than ours, and its pilot 5 is new: each keeps its data
            other.SetParticipant( 2, "Other Two", null, "Glider", "", "", false, "AUT", "", null, null );
            other.SetParticipant( 5, "Other Five", null, "Glider", "", "", false, "AUT", "", null, null );
            string other_path = Path.Combine( _dir, "other.fsdb" );
            // The other competition is saved to disk so the copy handler can read it from the path
            // it is given.
            other.SaveAs( other_path, true );

            FrmXcCompetition frm = Open( path );
            // After the copy, ids 9 and 5 are kept, while Other Two gets id 6 because id 2 is
            // already taken.
            using ( Answer( null, other_path ) ) Call( frm, "ctr_copy_pilotlist_from_fsdb_Click", null, EventArgs.Empty );
            Assert.Equal( "Other Pilot", Db( frm ).GetParticipantAttributes( 9 )["name"] );
            Assert.Equal( "Other Five", Db( frm ).GetParticipantAttributes( 5 )["name"] );
            Assert.Equal( "Other Two", Db( frm ).GetParticipantAttributes( 6 )["name"] );
            using ( Answer() ) Call( frm, "ctr_save_competition_Click", null, EventArgs.Empty );

            // The file name carries the pilot's name and, as its last dot-separated part before
            // the extension, the id 17 the pilot is given.
            string igc = Path.Combine( _dir, "Ann Example.20240701.17.igc" );
            File.WriteAllText( igc, TaskBuilder.Igc() );
            using ( Answer( null, igc ) ) Call( frm, "ctr_create_pilotlist_from_tracklogs_Click", null, EventArgs.Empty );
            Assert.Equal( "Ann Example", Db( frm ).GetParticipantAttributes( 17 )["name"] );

            using ( Answer( f =>
            {
                DataGridView g = Dialogs.Find<DataGridView>( f, "ctr_gliders" );
                // Every row whose first cell is Glider gets "Glider One" in its third cell, and
                // the consolidation then renames pilot 1's glider.
                foreach ( DataGridViewRow r in g.Rows ) if ( (string)r.Cells[0].Value == "Glider" ) r.Cells[2].Value = "Glider One";
            } ) )
                Call( frm, "ctr_consolidate_gliders_Click", null, EventArgs.Empty );
            Assert.Equal( "Glider One", Db( frm ).GetParticipantAttributes( 1 )["glider"] );
            // the Competition tab edits the consolidated copy, which File > Save writes
            Dialogs.Find<TextBox>( frm.ctr_UcCompetition, "ctr_location" ).Text = "Dolomites";
            using ( Answer() ) Call( frm.ctr_UcCompetition, "ctr_save_Click", null, EventArgs.Empty );
            using ( Answer() ) Call( frm, "ctr_save_competition_Click", null, EventArgs.Empty );
            // Reopening the file from disk shows that both saves reached it.
            Assert.Equal( "Dolomites", Fsdb.Open( path ).GetCompAttributes()["location"] );

            // the competition's categories and teams as a template, into a new competition
            Fsdb fsdb = Db( frm );
            // A team definition is written straight into the XML, so the exported template has a
            // team to carry.
            new CompTeamDefinition { Name = "Nations", AttributeName = "nat_code_ioc" }.CreateXml( fsdb.XE_FsCompetition() );
            string fsct = Path.Combine( _dir, "comp.fsct" );
            using ( Answer( null, fsct ) ) Call( frm, "exportTemplateToolStripMenuItem_Click", null, EventArgs.Empty );
            Assert.Contains( "Nations", File.ReadAllText( fsct ) );
            // A new competition replaces the open one, and the template is then imported into it.
            using ( Answer() ) Call( frm, "ctr_new_competition_Click", null, EventArgs.Empty );
            using ( Answer( null, fsct ) ) Call( frm, "importTemplateToolStripMenuItem_Click", null, EventArgs.Empty );
            Assert.True( Db( frm ).GetTeamDefinitions().ContainsKey( "Nations" ) );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }

        [Fact]
        public void Task_copied_imported_set_nyp_reset_deleted_and_pilot_data_set_by_hand()
        {
            ProgramFolder.Run( GetType(), nameof( TaskJobs ) );
        }

        internal void TaskJobs()
        {
            string path = Competition();
            FrmXcCompetition frm = Open( path );
            Fsdb fsdb = Db( frm );
            UcTasks uc = frm.ctr_UcTasks;

            // Copying the task adds task 2 next to task 1.
            using ( Answer() ) Call( frm, "ctr_copy_task_Click", null, EventArgs.Empty );
            Assert.Equal( new[] { 1, 2 }, fsdb.GetTaskIds() );

            // flight data and a penalty by hand, for pilot 4 of task 1
            uc.Init( fsdb, 1 );
            // Each row holds its TaskParticipant in Tag, and that is how pilot 4's row is found.
            DataGridView pilots = Dialogs.Find<DataGridView>( uc, "ctr_pilots" );
            DataGridViewRow row4 = pilots.Rows.Cast<DataGridViewRow>().Single( r => ( (TaskParticipant)r.Tag ).ParticipantId == 4 );
            pilots.ClearSelection();
            row4.Selected = true;
            // The distance typed as 7.5 is stored with three decimals, as "7.500".
            using ( Answer( f => { if ( f is FrmSetDF ) Dialogs.Find<TextBox>( f, "ctr_distance" ).Text = "7.5"; } ) ) Call( uc, "SetFlightData" );
            Assert.Equal( "7.500", ( (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants/FsParticipant[@id='4']/FsFlightData" ) ).GetAttribute( "distance" ) );
            row4 = pilots.Rows.Cast<DataGridViewRow>().Single( r => ( (TaskParticipant)r.Tag ).ParticipantId == 4 );
            pilots.ClearSelection();
            row4.Selected = true;
            // The penalty form is recognised by its title text; 25 points end up in
            // FsResultPenalty.
            using ( Answer( f => { if ( f.Text == "Penalty" ) Dialogs.Find<NumericUpDown>( f, "ctr_penalty_points" ).Value = 25; } ) ) Call( uc, "Penalty" );
            Assert.Equal( "25", ( (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants/FsParticipant[@id='4']/FsResultPenalty" ) ).GetAttribute( "penalty_points" ) );

            // the task and the pilot's track in FS Flight
            uc.Show_task_map_changed( true );
            // The map form's task has three turnpoints.
            Assert.Equal( 3, uc.Fs_flight_frm.Task.Td.Turnpoints.Count );
            uc.Show_task_map_changed( false );

            // After the NYP handler only one FsFlightData with a distance attribute is left: the
            // one set by hand.
            using ( Answer() ) frm.ctr_set_task_NYP_Click( null, EventArgs.Empty );
            // only the flight data set by hand stays
            Assert.Equal( 1, fsdb.XE_FsTask( 1 ).SelectNodes( "FsParticipants/FsParticipant/FsFlightData[@distance]" ).Count );
            // Reset removes the FsParticipants element altogether.
            using ( Answer() ) frm.ctr_set_task_Reset_Click( null, EventArgs.Empty );
            Assert.Null( fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants" ) );

            uc.Init( fsdb, 2 );
            // The delete acts on task 2, which the tasks control was just set to.
            using ( Answer() ) frm.ctr_delete_task_Click( null, EventArgs.Empty );
            Assert.Equal( new[] { 1 }, fsdb.GetTaskIds() );

            // tasks from another competition
            using ( Answer() ) Call( frm, "ctr_save_competition_Click", null, EventArgs.Empty );
            // The second competition has two tasks in its own subfolder "o", with only pilot 1
            // flying in each; pilot 9 is added after without flights.
            Fsdb other = GapTests.Competition( Path.Combine( _dir, "o" ), "<FsTaskState/>", new[] { TaskBuilder.Igc(), null, null, null }, new[] { TaskBuilder.Igc(), null, null, null } );
            other.SetParticipant( 9, "Other Pilot", null, "Glider", "", "", false, "AUT", "", null, null );
            string other_path = Path.Combine( _dir, "o", "other.fsdb" );
            other.SaveAs( other_path, true );
            using ( Answer( null, other_path ) ) Call( frm, "ctr_import_tasks_from_fsdb_Click", null, EventArgs.Empty );
            // Only a lower bound on the number of tasks is checked, so the ids given to the
            // imported tasks are not pinned.
            Assert.True( fsdb.GetTaskIds().Length >= 2 );
            // the imported pilot is on the Tasks tab, to be given flight data
            uc.Init( fsdb, fsdb.GetTaskIds().Last() );
            // Pilot 9 comes in with the imported tasks and shows up in the task's pilot grid.
            Assert.Contains( pilots.Rows.Cast<DataGridViewRow>(), r => ( (TaskParticipant)r.Tag ).ParticipantId == 9 );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }

        [Fact]
        public void Options_used_waypoints_and_about_box()
        {
            ProgramFolder.Run( GetType(), nameof( ToolJobs ) );
        }

        internal void ToolJobs()
        {
            FrmXcCompetition frm = Open( Competition() );
            // The options form is given deg_min, which is then found in the saved settings as a
            // byte.
            using ( Answer( f => { if ( f is FrmOptions ) ( (FrmOptions)f ).PosititionType = WelviTro.FsGeo.GeoUtil.PositionType.deg_min; } ) )
                Call( frm, "ctr_options_Click", null, EventArgs.Empty );
            Assert.Equal( (byte)WelviTro.FsGeo.GeoUtil.PositionType.deg_min, WelviTro.FsFsdb.Properties.Settings.Default.Position_type );

            string wpt = Path.Combine( _dir, "used.wpt" );
            // The competition's waypoints are written as a GEO file of four lines: the header and
            // three more.
            using ( Answer( null, wpt ) ) Call( frm, "ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi_Click", null, EventArgs.Empty );
            string[] lines = File.ReadAllLines( wpt );
            Assert.Equal( "$FormatGEO", lines[0] );
            Assert.Equal( 4, lines.Length );

            using ( Answer() ) Call( frm, "aboutFSToolStripMenuItem_Click", null, EventArgs.Empty );
            // The about box text is found among the recorded messages.
            Assert.Contains( _messages, m => m.StartsWith( "About GaltaVo" ) );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }
    }
}
