/*
 * Drives two Windows Forms tools through their controls, each found by its name, and checks what
 * they display. The viewer test writes a tracklog produced by TaskBuilder into a fresh temporary
 * folder. It hands FrmFsFlight a three-turnpoint triangle task together with that folder, shows
 * the tracklog, and then runs the options handler with its dialog answered OK. The distance test
 * sets two points on the equator and then edits one latitude box.
 */
namespace WelviTro.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using WelviTro.FsFlight;
    using WelviTro.FsFsdb;
    using WelviTro.FsTaskFlight;
    using WelviTro.FsUiElements;
    using Xunit;

    public class FsFlightTests
    {
        /// <summary>
        /// The search covers all nested controls, and Single throws unless exactly one control has
        /// the name.
        /// </summary>
        static T Find<T>( Control parent, string name ) where T : Control
        {
            return (T)parent.Controls.Find( name, true ).Single();
        }

        [Fact]
        public void Viewer_shows_a_task_and_a_tracklogs_crossings()
        {
            // The GUID keeps each run in its own folder, and finally removes the folder with the
            // tracklog inside.
            string dir = Path.Combine( Path.GetTempPath(), "ff_" + Guid.NewGuid().ToString( "N" ) );
            Directory.CreateDirectory( dir );
            try
            {
                File.WriteAllText( Path.Combine( dir, "12.igc" ), TaskBuilder.Igc() );
                FsTask task = FsTask.Use( TaskBuilder.Element( "<FsTask id=\"1\" name=\"T\">" + TaskBuilder.TaskDefinition( 1, 3, false, TaskBuilder.Triangle, "12:00" ) + "<FsScoreFormula id=\"GAP2025\"/><FsTaskState/></FsTask>" ) );

                using ( FrmFsFlight frm = new FrmFsFlight() )
                {
                    frm.UpdateTask( task, dir );
                    TaskMapPanel map = Find<TaskMapPanel>( frm, "ctr_map" );
                    Assert.Equal( new[] { "T1", "T2", "T3" }, map.Td.Turnpoints.Select( t => t.Name ) );
                    Assert.Equal( new object[] { "12.igc" }, Find<ListBox>( frm, "ctr_tracklogs" ).Items.Cast<object>() );

                    Flight f = frm.ShowTracklog( Path.Combine( dir, "12.igc" ) );
                    Assert.True( f.ReachedGoal );
                    string info = Find<TextBox>( frm, "ctr_info" ).Text;
                    Assert.Contains( "in goal", info );
                    Assert.Contains( f.GetValidCrossings(), info );
                    // Exactly three crossings must be non-null, as many as the task has
                    // turnpoints.
                    Assert.Equal( 3, f.Crossings.Count( c => c != null ) );
                    Assert.Single( map.Tracklog_polylines );

                    // Tools > Options... with OK evaluates and shows the selected tracklog again
                    Find<ListBox>( frm, "ctr_tracklogs" ).SelectedIndex = 0;
                    // The handler is private, so it is invoked by reflection with a null sender,
                    // while Dialogs.Answer supplies OK for the dialog inside the using block.
                    using ( Dialogs.Answer( Dialogs.Ok ) )
                        typeof( FrmFsFlight ).GetMethod( "ctr_options_mi_Click", BindingFlags.Instance | BindingFlags.NonPublic ).Invoke( frm, new object[] { null, EventArgs.Empty } );
                    Assert.Single( map.Tracklog_polylines );
                    Assert.Contains( "in goal", Find<TextBox>( frm, "ctr_info" ).Text );
                }
            }
            finally
            {
                Directory.Delete( dir, true );
            }
        }

        [Fact]
        public void Distance_tool_computes_the_distance_of_two_points()
        {
            using ( FrmCalcDistBtwTwoGeoPoints frm = new FrmCalcDistBtwTwoGeoPoints() )
            {
                frm.SetCoordinates( 0, 0, 0, 1 );
                // This is one degree of longitude on the equator: 111194.927 is 6371000 m × π/180.
                Assert.Equal( "111194.927", Find<TextBox>( frm, "ctr_distance_hav" ).Text );
                Assert.Equal( "111319.491", Find<TextBox>( frm, "ctr_distance_vnc" ).Text );
                Find<TextBox>( frm, "ctr_b_latitude" ).Text = "N 0 30";
                Assert.Equal( string.Format( "{0:0.000}", WelviTro.FsGeo.GeoUtil.DistanceHaversine( new WelviTro.FsGeo.Geopoint( 0, 0 ), new WelviTro.FsGeo.Geopoint( 1, 0.5 ) ) ), Find<TextBox>( frm, "ctr_distance_hav" ).Text );
                // Text that cannot be read as a latitude leaves the result empty.
                Find<TextBox>( frm, "ctr_b_latitude" ).Text = "x";
                Assert.Equal( "", Find<TextBox>( frm, "ctr_distance_hav" ).Text );
            }
        }
    }
}
