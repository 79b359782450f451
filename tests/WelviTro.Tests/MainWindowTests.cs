/*
 * Drives the competition main window through its dialogs in xUnit tests, each run inside
 * ProgramFolder.Run by the name of an internal method. Competition writes a competition file into
 * a per-test temporary folder. Open shows the window while Answer's timer clicks OK on every
 * dialog, and records each dialog's text in _messages for later assertions. Call and Db use
 * reflection to reach the form's non-public click handlers and its in-memory Fsdb. The tests chain
 * steps whose order matters, for example checking tracklogs before scoring and scoring before
 * reports, and Dispose prints the collected messages and deletes the folder.
 */
namespace WelviTro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using WelviTro.FsFsdb;
    using Xunit;

    /// <summary>
    /// The main window as the program opens it, with a competition of four pilots and one
    /// task; each test runs from the program folder.
    /// </summary>
    public partial class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format gives 32 hex digits without hyphens, so every test instance, which
        /// xUnit creates per test, writes to its own folder.
        /// </summary>
        readonly string _dir = Path.Combine( Path.GetTempPath(), "main_" + Guid.NewGuid().ToString( "N" ) );
        /// <summary>
        /// Text of every dialog answered through Answer, in order; tests search it for expected
        /// messages and Dispose prints it.
        /// </summary>
        readonly List<string> _messages = new List<string>();

        /// <summary>
        /// xUnit calls this after each test; the messages go to stderr before the recursive delete
        /// removes the fsdb, templates and results.
        /// </summary>
        public void Dispose()
        {
            Console.Error.WriteLine( string.Join( "\n", _messages ) );
            if ( Directory.Exists( _dir ) ) Directory.Delete( _dir, true );
        }

        /// <summary>
        /// Task 1 always holds four entries with the last one null, and more_tasks become tasks 2,
        /// 3 and so on in the order given.
        /// </summary>
        string Competition( bool checked_tracklogs = true, params string[][] more_tasks )
        {
            Directory.CreateDirectory( _dir );
            // Each inner array is one task's tracklogs, one per pilot in participant order.
            Fsdb fsdb = GapTests.Competition( _dir, "<FsTaskState/>", new[] { new[] { TaskBuilder.Igc(), TaskBuilder.Igc( 10, 1.25 ), TaskBuilder.Igc( 4.6 ), null } }.Concat( more_tasks ).ToArray() );
            // With checked_tracklogs false, task 1's FsParticipants element is removed, so the
            // task starts with no checked flight data and scoring refuses it.
            if ( !checked_tracklogs )
            {
                XmlElement xe = (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants" );
                xe.ParentNode.RemoveChild( xe );
            }
            string path = Path.Combine( _dir, "comp.fsdb" );
            // The result goes to comp.fsdb, and that name later shows as "comp" in the link to the
            // last competition.
            fsdb.SaveAs( path, true );
            return path;
        }

        /// <summary>
        /// Opens the main window on the competition, answering its dialogs with OK.
        /// </summary>
        FrmXcCompetition Open( string path )
        {
            Program.LoadNations();
            // Mono's file dialogs start on the desktop folder and complain when it is missing.
            Directory.CreateDirectory( Environment.GetFolderPath( Environment.SpecialFolder.Desktop ) );
            // Settings.Default is shared by the whole program, so each Open resets both flags; the
            // Reports test switches PDF output back on later.
            WelviTro.FsFsdb.Properties.Settings.Default.OpenResultReports = false;
            WelviTro.FsFsdb.Properties.Settings.Default.OutputPdf = false;
            // The form is shown inside the Answer scope so any dialog raised while it loads is
            // answered, and DoEvents lets queued load messages run before the timer is disposed.
            FrmXcCompetition frm = new FrmXcCompetition( path );
            using ( Answer() )
            {
                frm.Show();
                Application.DoEvents();
            }
            return frm;
        }

        /// <summary>
        /// Answers the dialogs as a user: fill fills in a dialog before OK; a file dialog gets
        /// the next of files, or is cancelled.
        /// </summary>
        Timer Answer( Action<Form> fill = null, params string[] files )
        {
            // File dialogs take the files in the order passed; for example Answer(null, template,
            // output) gives the first file dialog the template, the second the output path, and
            // cancels a third.
            Queue<string> next = new Queue<string>( files );
            return Dialogs.Answer( f =>
            {
                _messages.Add( Dialogs.Text( f ) );
                // Only dialogs whose type name contains "DialogForm" are file dialogs here; the
                // fill callback is not called for them.
                if ( f.GetType().Name.Contains( "DialogForm" ) ) return next.Count > 0 ? Dialogs.File( f, next.Dequeue() ) : DialogResult.Cancel;
                if ( fill != null ) fill( f );
                return Dialogs.Ok( f );
            } );
        }

        /// <summary>
        /// Takes the first instance method, public or not, whose name and parameter count match, so
        /// private click handlers can be invoked. Call(frm, "X", null, EventArgs.Empty) passes a
        /// two-element array, so it matches the (sender, e) handler.
        /// </summary>
        static object Call( object o, string method, params object[] args )
        {
            MethodInfo m = o.GetType().GetMethods( BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ).First( x => x.Name == method && x.GetParameters().Length == args.Length );
            return m.Invoke( o, args );
        }

        static Fsdb Db( FrmXcCompetition frm )
        {
            // Reads the private _fsdb field, so assertions see the competition the form is
            // editing, including unsaved changes.
            return (Fsdb)typeof( FrmXcCompetition ).GetField( "_fsdb", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( frm );
        }

        [Fact]
        public void Competition_opened_participant_added_saved_and_new_one_started()
        {
            // The test body runs through ProgramFolder.Run, which receives the type and the
            // internal method's name.
            ProgramFolder.Run( GetType(), nameof( OpenAddSaveNew ) );
        }

        internal void OpenAddSaveNew()
        {
            string path = Competition();
            FrmXcCompetition frm = Open( path );
            Assert.Contains( "Test Open", frm.Text );
            Assert.Equal( 1, frm.ctr_UcTasks.SelectedTask.TaskId );
            // Opening the competition leaves the report templates in its folder, and the Reports
            // test relies on that.
            Assert.True( File.Exists( Path.Combine( _dir, "templates", "Task result.tkr.xsl" ) ) );
            // loading a competition of an unknown formula, cancelled, leaves this one current
            string unknown = Path.Combine( _dir, "unknown.fsdb" );
            // The copy differs only in its formula name, so the program cannot load it.
            File.WriteAllText( unknown, File.ReadAllText( path ).Replace( "GAP2025", "GAP1999" ) );
            // Every dialog of that load is cancelled, and the assertion below shows the first
            // competition's path stays current.
            using ( Dialogs.Answer( f => DialogResult.Cancel ) ) Call( frm, "OpenComp", unknown );
            Assert.Equal( path, Db( frm ).Fsdb_path );

            ( (TabControl)frm.Controls.Find( "tabControl", true )[0] ).SelectedIndex = 1;
            // Only the participant dialog gets a name; any other dialog is just confirmed with OK.
            using ( Answer( f => { if ( f is FrmParticipant ) Dialogs.Find<TextBox>( f, "ctr_Name" ).Text = "New Pilot"; } ) )
            {
                Call( frm, "ctr_participant_add_Click", null, EventArgs.Empty );
            }
            // After four pilots the new one gets id 5.
            Assert.Equal( "New Pilot", Db( frm ).GetParticipantAttributes( 5 )["name"] );
            // the Tasks tab, selected next, lists the new pilot
            ( (TabControl)frm.Controls.Find( "tabControl", true )[0] ).SelectedIndex = 2;
            // Switching to the Tasks tab refreshes its grid, and each row carries its
            // TaskParticipant in Tag.
            Assert.Contains( Dialogs.Find<DataGridView>( frm.ctr_UcTasks, "ctr_pilots" ).Rows.Cast<DataGridViewRow>(), r => ( (TaskParticipant)r.Tag ).ParticipantId == 5 );
            ( (TabControl)frm.Controls.Find( "tabControl", true )[0] ).SelectedIndex = 1;

            using ( Answer() )
            {
                Call( frm, "ctr_save_competition_Click", null, EventArgs.Empty );
            }
            // Reopening the file from disk shows the save wrote the new pilot, not just the
            // in-memory copy.
            Assert.Equal( "New Pilot", Fsdb.Open( path ).GetParticipantAttributes( 5 )["name"] );

            // the new pilot is still selected
            using ( Answer() ) Call( frm, "ctr_participant_delete_Click", null, EventArgs.Empty );
            // Deleting acts on the selected participant, the new pilot, so only ids 1 to 4 are
            // left, returned as strings.
            Assert.Equal( new[] { "1", "2", "3", "4" }, Db( frm ).Competition_Participants_Get_ids() );

            using ( Answer() )
            {
                // A new competition replaces the one in memory, so the form's Fsdb has no tasks
                // and no participants.
                Call( frm, "ctr_new_competition_Click", null, EventArgs.Empty );
            }
            Assert.Empty( Db( frm ).GetTaskIds() );
            Assert.Empty( Db( frm ).Competition_Participants_Get_ids() );
            // Any dialog raised while closing gets No.
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();

            // the next start offers the last competition
            FrmXcCompetition next = new FrmXcCompetition( null );
            // Built with a null path, the window offers the competition opened before as a link
            // named after its file without extension.
            next.Show();
            LinkLabel last = Dialogs.Find<LinkLabel>( next, "ctr_link_last" );
            Assert.True( last.Visible );
            Assert.Equal( "comp", last.Text );
            next.Close();
        }

        [Fact]
        public void Task_edited_tracklogs_checked_and_task_scored()
        {
            ProgramFolder.Run( GetType(), nameof( CheckAndScore ) );
        }

        internal void CheckAndScore()
        {
            // The tracklogs are unchecked here, so the first scoring attempt must show the "check
            // the tracklogs" message.
            FrmXcCompetition frm = Open( Competition( false ) );
            Fsdb fsdb = Db( frm );
            using ( Answer() )
            {
                Call( frm, "ctr_score_task_Click", null, EventArgs.Empty );
            }
            Assert.Contains( _messages, m => m.Contains( "check the tracklogs" ) );

            using ( Answer() )
            {
                // The check finds flight data for three pilots; the fourth task entry is null.
                frm.ctr_UcTasks.CheckTracklogs( false );
            }
            XmlElement xe_task = fsdb.XE_FsTask( 1 );
            Assert.Equal( 3, xe_task.SelectNodes( "FsParticipants/FsParticipant/FsFlightData" ).Count );
            Assert.Equal( "1", ( (XmlElement)xe_task.SelectSingleNode( "FsParticipants/FsParticipant[@id='1']/FsFlightData" ) ).GetAttribute( "reachedGoal" ) );

            // the task dialog, opened and closed with OK
            using ( Answer() )
            {
                // Confirming the task dialog with OK leaves the three turnpoints as they were.
                frm.ctr_edit_task_Click( null, EventArgs.Empty );
            }
            Assert.Equal( 3, FsTask.Use( fsdb.XE_FsTask( 1 ) ).Td.Turnpoints.Count );

            using ( Answer() )
            {
                frm.ctr_score_task_Click( null, EventArgs.Empty );
            }
            xe_task = fsdb.XE_FsTask( 1 );
            Assert.Equal( "1", ( (XmlElement)xe_task.SelectSingleNode( "FsParticipants/FsParticipant[@id='1']/FsResult" ) ).GetAttribute( "rank" ) );
            Assert.NotNull( xe_task.SelectSingleNode( "FsTaskResults/FsTaskResult[@id='overall']" ) );
            // Scoring leaves the task's in-memory state no longer dirty.
            Assert.False( FsTask.Use( xe_task ).IsDirty );

            // stopped as a time trial, with its tracklog files gone: the worker's message refuses
            // scoring, and the program goes on
            XmlElement xe_state = (XmlElement)xe_task.SelectSingleNode( "FsTaskState" );
            // Stopped state, no start gates and no .igc files in the task folder make scoring fail
            // on the worker.
            xe_state.SetAttribute( "task_state", "STOPPED" );
            xe_state.SetAttribute( "stop_time", "2024-07-01T12:25:00+02:00" );
            foreach ( XmlNode gate in xe_task.SelectNodes( "FsTaskDefinition/FsStartGate" ) ) gate.ParentNode.RemoveChild( gate );
            foreach ( string igc in Directory.GetFiles( Path.Combine( _dir, "t1" ), "*.igc" ) ) File.Delete( igc );
            bool on_worker = false;
            // on_worker turns true if any dialog needs Invoke; staying false shows the worker's
            // message reaches the user on the UI thread.
            using ( Answer( f => on_worker |= f.InvokeRequired ) ) frm.ctr_score_task_Click( null, EventArgs.Empty );
            Assert.Contains( _messages, m => m.Contains( "No tracklogs have been processed" ) );
            Assert.False( on_worker );

            // a new task: turnpoints added from the waypoints show without a distance until ES is
            // set, then the task is saved. The dialog is filled from its own message loop, so that
            // the timer answers the dialogs it opens.
            File.WriteAllText( Path.Combine( _dir, "points.wpt" ), "$FormatGEO\r\nT01       N 45 00 00.00    E 009 00 00.00    500  Launch\r\nT02       N 45 00 00.00    E 009 08 00.00    500  East\r\n" );
            // The waypoint file is named relative to the competition folder.
            fsdb.XE_FsCompetition().SetAttribute( "waypoints_file", "points.wpt" );
            string[] rows = null;
            bool filling = false;
            using ( Dialogs.Answer( f =>
            {
                // Dialogs other than the task dialog are recorded and confirmed.
                if ( f.GetType().Name != "FrmTask" ) { _messages.Add( Dialogs.Text( f ) ); return Dialogs.Ok( f ); }
                // Returning None leaves the task dialog open on later timer ticks; the filling
                // flag queues the filling only once.
                if ( filling ) return DialogResult.None;
                filling = true;
                // BeginInvoke runs the filling on the dialog's own message loop, so the timer
                // keeps running and answers any dialog the filling opens.
                f.BeginInvoke( (Action)( () =>
                {
                    ListBox tps = Dialogs.Find<ListBox>( f, "ctr_TurnPointsList" ), wps = Dialogs.Find<ListBox>( f, "ctr_WayPointsList" );
                    // Selects each of the two waypoints and adds it as a turnpoint, in file order.
                    for ( int i = 0; i < 2; i++ ) { wps.SelectedIndex = i; Call( f, "ctr_add_turnpoint_Click", null, EventArgs.Empty ); }
                    // The rows are read before SS and ES are set; the assertions below expect no
                    // distance on the second row.
                    rows = tps.Items.Cast<object>().Select( o => o.ToString() ).ToArray();
                    Dialogs.Find<NumericUpDown>( f, "ctr_SS" ).Value = 1;
                    Dialogs.Find<NumericUpDown>( f, "ctr_ES" ).Value = 2;
                    Call( f, "ctr_add_startgate_Click", null, EventArgs.Empty );
                    Dialogs.Ok( f );
                } ) );
                return DialogResult.None;
            } ) )
                frm.ctr_new_task_Click( null, EventArgs.Empty );
            // An exception shown in any recorded dialog fails the test.
            Assert.DoesNotContain( _messages, m => m.Contains( "Exception" ) );
            Assert.Equal( 2, rows.Length );
            Assert.DoesNotContain( "km", rows[1] );
            // The new task is saved as task 2 with both turnpoints.
            Assert.Equal( 2, FsTask.Use( fsdb.XE_FsTask( 2 ) ).Td.Turnpoints.Count );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }
    
        [Fact]
        public void Reports_of_task_competition_category_and_team_as_html_and_pdf()
        {
            ProgramFolder.Run( GetType(), nameof( Reports ) );
        }

        internal void Reports()
        {
            // a second task that a German pilot wins
            string path = Competition( true, new[] { TaskBuilder.Igc( 4.6 ), null, null, TaskBuilder.Igc() } );
            // The competition is changed directly in the file and saved before the window opens,
            // so the window loads these settings.
            Fsdb fsdb = Fsdb.Open( path );
            XmlElement xe_comp = fsdb.XE_FsCompetition();
            xe_comp.SetAttribute( "ftv_factor", "0.25" );
            // a glider name that makes the task result wider than a PDF page
            ( (XmlElement)xe_comp.SelectSingleNode( "FsParticipants/FsParticipant[@id='3']" ) ).SetAttribute( "glider", "Advance Omega ULS 2 Competition" );
            // The category selects pilots whose nat_code_ioc equals "SUI".
            CompCategory swiss = new CompCategory( true, 0.25m ) { Name = "Swiss" };
            swiss.Selectors.Add( new CompCategorySelector( "nat_code_ioc", CompCategorySelector.Comparators.equals, "SUI" ) );
            swiss.CreateXml( xe_comp );
            // One team per nation, counting one pilot each.
            new CompTeamDefinition { Name = "Nations", AttributeName = "nat_code_ioc", NumberToCount = 1, FirstToCount = 1 }.CreateXml( xe_comp );
            // The prefix starts every report file name, for example R_Overall_V01.html.
            xe_comp.SetAttribute( "results_prefix", "R" );
            xe_comp.SetAttribute( "categories", "filter" );
            xe_comp.SetAttribute( "task_template_file", "templates/Task result.tkr.xsl" );
            xe_comp.SetAttribute( "comp_template_file", "templates/Competition result.cpr.xsl" );
            xe_comp.SetAttribute( "comp_team_template_file", "templates/Competition team result.ctr.xsl" );
            // Saving before Open is required, since the window reads the competition from disk.
            fsdb.Save();

            FrmXcCompetition frm = Open( path );
            using ( Answer() )
            {
                // Task 2 is scored first and task 1 last, so the report handlers that follow act
                // on task 1.
                frm.ctr_UcTasks.Init( Db( frm ), 2 );
                frm.ctr_score_task_Click( null, EventArgs.Empty );
                frm.ctr_UcTasks.Init( Db( frm ), 1 );
                frm.ctr_score_task_Click( null, EventArgs.Empty );
                Call( frm, "ctr_task_result_mi_Click", null, EventArgs.Empty );
                Call( frm, "ctr_competition_result_mi_Click", null, EventArgs.Empty );
                Call( frm, "ctr_competition_result_norm1000_mi_Click", null, EventArgs.Empty );
            }
            // the team of a custom attribute, chosen in the team dialog
            using ( Answer( f => { if ( f is FrmTeamReport ) Dialogs.Find<ListBox>( f, "ctr_attributes" ).SelectedItem = "team"; }, Path.Combine( _dir, "templates", "Task team result.ttr.xsl" ) ) )
                Call( frm, "ctr_task_team_report_mi_Click", null, EventArgs.Empty );
            // Task 1 ends up with two team results from the team report.
            Assert.Equal( 2, Db( frm ).XE_FsTask( 1 ).SelectNodes( "FsTeamResults/FsTeamResult/FsTeam" ).Count );
            // a pilot's total is the same whichever pilots a filter shows
            XmlNode comp_results = Db( frm ).XE_FsCompetition().SelectSingleNode( "FsCompetitionResults" );
            // The overall result and the Swiss category filter must give pilot 1 the same points.
            Assert.Equal( ( (XmlElement)comp_results.SelectSingleNode( "FsCompetitionResult[@id='overall']/FsParticipant[@id='1']" ) ).GetAttribute( "points" ),
                ( (XmlElement)comp_results.SelectSingleNode( "FsCompetitionResult[@title='Swiss']/FsParticipant[@id='1']" ) ).GetAttribute( "points" ) );
            string results = Path.Combine( _dir, "results" );
            Assert.True( File.Exists( Path.Combine( results, "R_Overall_V01.html" ) ) && File.Exists( Path.Combine( results, "R_League_V01.html" ) ) );
            string task = File.ReadAllText( Path.Combine( results, "T01", "R_T01_Overall_V01.html" ) );
            // Ranks show as order in the HTML: Pilot 1 before Pilot 2 before Pilot 3.
            Assert.True( task.IndexOf( "Pilot 1" ) < task.IndexOf( "Pilot 2" ) && task.IndexOf( "Pilot 2" ) < task.IndexOf( "Pilot 3" ) );
            string category = File.ReadAllText( Path.Combine( results, "T01", "R_T01_Swiss_V01.html" ) );
            Assert.Contains( "Pilot 2", category );
            Assert.DoesNotContain( "Pilot 3", category );
            string comp = File.ReadAllText( Path.Combine( results, "R_Swiss_V01.html" ) );
            Assert.True( comp.IndexOf( "Pilot 1" ) < comp.IndexOf( "Pilot 2" ) );
            Assert.DoesNotContain( "Pilot 3", comp );
            // Single fails unless exactly one team report file was written.
            string team = File.ReadAllText( Directory.GetFiles( results, "R_Team*.html" ).Single() );
            // The Swiss team ranks above the German team.
            Assert.True( team.IndexOf( "SUI" ) < team.IndexOf( "GER" ) );

            // From here on only PDF is written, so the next report must produce the .pdf file.
            WelviTro.FsFsdb.Properties.Settings.Default.OutputPdf = true;
            WelviTro.FsFsdb.Properties.Settings.Default.OutputHtml = false;
            using ( Answer() )
            {
                Call( frm, "ctr_task_result_mi_Click", null, EventArgs.Empty );
            }
            // The PDF is read as text; it must start with the %PDF signature and still contain the
            // wide column and the Total heading.
            string pdf = File.ReadAllText( Path.Combine( results, "T01", "R_T01_Overall_V01.pdf" ) );
            Assert.StartsWith( "%PDF", pdf );
            Assert.Contains( "Pilot 3", pdf );
            Assert.Contains( "Total", pdf );

            // the participant list, and any template on the whole competition
            string list = Path.Combine( _dir, "list.html" );
            // The first file dialog picks the template and the second the output path; with PDF
            // output on, the report appears with a .pdf extension.
            using ( Answer( null, Path.Combine( _dir, "templates", "Participants.ptl.xsl" ), list ) )
                Call( frm, "ctr_participant_list_mi_Click", null, EventArgs.Empty );
            Assert.Contains( "Pilot 4", File.ReadAllText( Path.ChangeExtension( list, ".pdf" ) ) );
            string custom = Path.Combine( _dir, "custom.html" );
            using ( Answer( null, Path.Combine( _dir, "templates", "Participants.ptl.xsl" ), custom ) )
                Call( frm, "ctr_reports_xsl_Click", null, EventArgs.Empty );
            Assert.True( File.Exists( Path.ChangeExtension( custom, ".pdf" ) ) );

            // A template that the competition names but that is missing: the user is told, and
            // cancelling the choice of another writes nothing.
            Db( frm ).XE_FsCompetition().SetAttribute( "task_template_file", "templates/gone.tkr.xsl" );
            // The earlier PDF is deleted, so the assertion below shows nothing new was written.
            File.Delete( Path.Combine( results, "T01", "R_T01_Overall_V01.pdf" ) );
            // The file dialog offered for another template is cancelled, because Answer gets no
            // files.
            using ( Answer() )
            {
                Call( frm, "ctr_task_result_mi_Click", null, EventArgs.Empty );
            }
            Assert.Contains( _messages, m => m.Contains( "gone.tkr.xsl" ) && m.Contains( "not found" ) );
            Assert.False( File.Exists( Path.Combine( results, "T01", "R_T01_Overall_V01.pdf" ) ) );
            // Any dialog raised while closing gets No.
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }
    }
}
