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
    public class MainWindowTests : IDisposable
    {
        readonly string _dir = Path.Combine( Path.GetTempPath(), "main_" + Guid.NewGuid().ToString( "N" ) );
        readonly List<string> _messages = new List<string>();

        public void Dispose()
        {
            Console.Error.WriteLine( string.Join( "\n", _messages ) );
            if ( Directory.Exists( _dir ) ) Directory.Delete( _dir, true );
        }

        string Competition( bool checked_tracklogs = true )
        {
            Directory.CreateDirectory( _dir );
            Fsdb fsdb = GapTests.Competition( _dir, "<FsTaskState/>", new[] { TaskBuilder.Igc(), TaskBuilder.Igc( 10, 1.25 ), TaskBuilder.Igc( 4.6 ), null } );
            if ( !checked_tracklogs )
            {
                XmlElement xe = (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants" );
                xe.ParentNode.RemoveChild( xe );
            }
            string path = Path.Combine( _dir, "comp.fsdb" );
            fsdb.SaveAs( path, true );
            return path;
        }

        /// <summary>
        /// Opens the main window on the competition, answering its dialogs with OK.
        /// </summary>
        FrmXcCompetition Open( string path )
        {
            Program.LoadNations();
            WelviTro.FsFsdb.Properties.Settings.Default.OpenResultReports = false;
            WelviTro.FsFsdb.Properties.Settings.Default.OutputPdf = false;
            FrmXcCompetition frm = new FrmXcCompetition( path );
            using ( Answer() )
            {
                frm.Show();
                Application.DoEvents();
            }
            return frm;
        }

        Timer Answer( Action<Form> fill = null )
        {
            return Dialogs.Answer( f =>
            {
                _messages.Add( Dialogs.Text( f ) );
                if ( fill != null ) fill( f );
                return Dialogs.Ok( f );
            } );
        }

        static object Call( object o, string method, params object[] args )
        {
            MethodInfo m = o.GetType().GetMethods( BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ).First( x => x.Name == method && x.GetParameters().Length == args.Length );
            return m.Invoke( o, args );
        }

        static Fsdb Db( FrmXcCompetition frm )
        {
            return (Fsdb)typeof( FrmXcCompetition ).GetField( "_fsdb", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( frm );
        }

        [Fact]
        public void Competition_opened_participant_added_saved_and_new_one_started()
        {
            ProgramFolder.Run( GetType(), nameof( OpenAddSaveNew ) );
        }

        public void OpenAddSaveNew()
        {
            string path = Competition();
            FrmXcCompetition frm = Open( path );
            Assert.Contains( "Test Open", frm.Text );
            Assert.Equal( 1, frm.ctr_UcTasks.SelectedTask.TaskId );
            Assert.True( File.Exists( Path.Combine( _dir, "templates", "Task result.tkr.xsl" ) ) );

            ( (TabControl)frm.Controls.Find( "tabControl", true )[0] ).SelectedIndex = 1;
            using ( Answer( f => { if ( f is FrmParticipant ) Dialogs.Find<TextBox>( f, "ctr_Name" ).Text = "New Pilot"; } ) )
            {
                Call( frm, "ctr_participant_add_Click", null, EventArgs.Empty );
            }
            Assert.Equal( "New Pilot", Db( frm ).GetParticipantAttributes( 5 )["name"] );

            using ( Answer() )
            {
                Call( frm, "ctr_save_competition_Click", null, EventArgs.Empty );
            }
            Assert.Equal( "New Pilot", Fsdb.Open( path ).GetParticipantAttributes( 5 )["name"] );

            using ( Answer() )
            {
                Call( frm, "ctr_new_competition_Click", null, EventArgs.Empty );
            }
            Assert.Empty( Db( frm ).GetTaskIds() );
            Assert.Empty( Db( frm ).Competition_Participants_Get_ids() );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }

        [Fact]
        public void Task_edited_tracklogs_checked_and_task_scored()
        {
            ProgramFolder.Run( GetType(), nameof( CheckAndScore ) );
        }

        public void CheckAndScore()
        {
            FrmXcCompetition frm = Open( Competition( false ) );
            Fsdb fsdb = Db( frm );
            using ( Answer() )
            {
                Call( frm, "ctr_score_task_Click", null, EventArgs.Empty );
            }
            Assert.Contains( _messages, m => m.Contains( "check the tracklogs" ) );

            using ( Answer() )
            {
                frm.ctr_UcTasks.CheckTracklogs( false );
            }
            XmlElement xe_task = fsdb.XE_FsTask( 1 );
            Assert.Equal( 3, xe_task.SelectNodes( "FsParticipants/FsParticipant/FsFlightData" ).Count );
            Assert.Equal( "1", ( (XmlElement)xe_task.SelectSingleNode( "FsParticipants/FsParticipant[@id='1']/FsFlightData" ) ).GetAttribute( "reachedGoal" ) );

            // the task dialog, opened and closed with OK
            using ( Answer() )
            {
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
            Assert.False( FsTask.Use( xe_task ).IsDirty );
            using ( Dialogs.Answer( f => DialogResult.No ) ) frm.Close();
        }
    }
}
