/*
 * Checks that the scoring formula factory builds, edits and runs every known formula id, and
 * refuses an unknown one. Most tests hand their work to ProgramFolder.Run, which runs the named
 * internal method in a separate host process started from the program folder. The test fails if
 * that process exits with a nonzero code or is still running after three minutes. The scoring test
 * builds a four-pilot competition once per formula family and compares the time and arrival points
 * written into a scored copy of the task.
 */
namespace WelviTro.Tests
{
    using System;
    using System.IO;
    using System.Xml;
    using WelviTro.FsFsdb;
    using WelviTro.IfSfInterface;
    using Xunit;

    public class PluginTests : IDisposable
    {
        /// <summary>
        /// A new folder under the temp path for each test instance, so competitions from different
        /// runs don't collide; only ScoreWithBothFamilies creates it, hence the existence check in
        /// Dispose.
        /// </summary>
        readonly string _dir = Path.Combine( Path.GetTempPath(), "plug_" + Guid.NewGuid().ToString( "N" ) );

        public void Dispose()
        {
            if ( Directory.Exists( _dir ) ) Directory.Delete( _dir, true );
        }

        [Fact]
        public void Each_formula_is_found_and_created_from_the_program_folder()
        {
            ProgramFolder.Run( GetType(), nameof( CreateEachFormula ) );
        }

        internal void CreateEachFormula()
        {
            foreach ( string id in new[] { "GAP2016", "GAP2023", "GAP2025", "GAP2026", "PWC2016", "PWC2023", "PWC2025" } )
            {
                XmlElement xe = TaskBuilder.Element( "<FsScoreFormula id=\"" + id + "\" is_pg_comp=\"1\" nom_dist=\"60\"/>" );
                // The element carries nom_dist 60, which must come back through the formula's
                // parameter object, so the attribute is read for every id.
                ISf sf = ScoringFormulaFactory.GetSf( id, xe, false, false, false, false, 0, true );
                Assert.Equal( "Sf", sf.GetType().Name );
                Assert.Equal( 60, sf.GetScoreFormulaParameter().Nom_dist );
                Assert.NotNull( sf.GetLeadingCalculator() );
            }
        }

        [Fact]
        public void Each_formula_edits_its_parameters_in_its_dialog()
        {
            ProgramFolder.Run( GetType(), nameof( EditEachFormula ) );
        }

        internal void EditEachFormula()
        {
            foreach ( string id in new[] { "GAP2016", "GAP2023", "GAP2025", "GAP2026", "PWC2016", "PWC2023", "PWC2025" } )
            {
                XmlElement xe = TaskBuilder.Element( "<FsScoreFormula id=\"" + id + "\" is_pg_comp=\"1\"/>" );
                string title = null;
                // The timer polls every 100 ms and answers the formula's modal dialog by recording
                // its title, setting the nominal distance box to 77 and closing it with OK;
                // disposing it at the end of the using block stops it from answering dialogs of
                // later ids.
                using ( Dialogs.Answer( f => { title = f.Text; Dialogs.Find<System.Windows.Forms.NumericUpDown>( f, "ctr_Task_nom_dist" ).Value = 77; return System.Windows.Forms.DialogResult.OK; } ) )
                {
                    Assert.True( ScoringFormulaFactory.GetSf( id ).EditScoreFormula( xe ), id );
                }
                // The edit must write the dialog value back into the same element, as the string
                // "77".
                Assert.Equal( "77", xe.GetAttribute( "nom_dist" ) );
                // The first three letters of the id ("GAP" or "PWC") must appear in the dialog
                // title.
                Assert.Contains( id.Substring( 0, 3 ), title );
            }
        }

        [Fact]
        public void Unknown_formula_is_refused()
        {
            // An id that no formula matches throws an ApplicationException, and its message names
            // the id.
            var ex = Assert.Throws<ApplicationException>( () => ScoringFormulaFactory.GetSf( "XYZ1999" ) );
            Assert.Contains( "'XYZ1999' was not found", ex.Message );
        }
    
        [Fact]
        public void Gap_and_pwc_formulas_give_their_own_arrival_and_time_points()
        {
            ProgramFolder.Run( GetType(), nameof( ScoreWithBothFamilies ) );
        }

        internal void ScoreWithBothFamilies()
        {
            Directory.CreateDirectory( _dir );
            // Pilot 1 flies the default course to goal, pilot 2 flies it 1.25 times slower, pilot
            // 3 lands 4.6 km north (short of the goal 10 km north), and the null entry gives a
            // pilot with no tracklog.
            string[] igcs = { TaskBuilder.Igc(), TaskBuilder.Igc( 10, 1.25 ), TaskBuilder.Igc( 4.6 ), null };
            foreach ( string id in new[] { "GAP2025", "PWC2025" } )
            {
                Fsdb fsdb = GapTests.Competition( Path.Combine( _dir, id ), "<FsTaskState/>", igcs );
                XmlElement xe_task = fsdb.XE_FsTask( 1 );
                XmlElement xe_sf = (XmlElement)xe_task.SelectSingleNode( "FsScoreFormula" );
                xe_sf.SetAttribute( "id", id );
                // is_pg_comp 0 is the hang gliding case that the arrival point checks below depend
                // on.
                xe_sf.SetAttribute( "is_pg_comp", "0" );
                ISf sf = ScoringFormulaFactory.GetSf( id, xe_sf, false, false, false, false, 0, false );
                Fsdb.SetFsTaskScoreParams( xe_task );
                // Scoring writes into a clone, so the competition's own task element stays
                // untouched and all results are read from the clone.
                XmlElement clone = (XmlElement)xe_task.Clone();
                string msg;
                Assert.True( sf.PreScoreTask( clone, null ) );
                Assert.True( sf.ScoreTask( fsdb, clone, out msg, null ), msg );

                XmlElement sp = (XmlElement)clone.SelectSingleNode( "FsTaskScoreParams" );
                Func<int, string, double> r = ( pid, a ) => double.Parse( ( (XmlElement)clone.SelectSingleNode( "FsParticipants/FsParticipant[@id='" + pid + "']/FsResult" ) ).GetAttribute( a ), System.Globalization.CultureInfo.InvariantCulture );
                double ap_time = double.Parse( sp.GetAttribute( "available_points_time" ), System.Globalization.CultureInfo.InvariantCulture );
                double ap_arrival = double.Parse( sp.GetAttribute( "available_points_arrival" ), System.Globalization.CultureInfo.InvariantCulture );
                // With precision 0, values only need to agree after rounding to whole points; the
                // fastest pilot gets all available time points, and the slower one gets something
                // in between.
                Assert.Equal( ap_time, r( 1, "time_points" ), 0 );
                Assert.InRange( r( 2, "time_points" ), 1, ap_time - 1 );
                Assert.True( ap_arrival > 0 );
                if ( id == "GAP2025" )
                {
                    // hang gliding arrival points by the order at ESS
                    Assert.Equal( ap_arrival, r( 1, "arrival_points" ), 0 );
                    // Arriving second at ESS earns 0.2 + 0.0185 + 0.0325 + 0.079125 = 0.330125 of
                    // the available arrival points.
                    Assert.Equal( ap_arrival * ( 0.2 + 0.037 * 0.5 + 0.13 * 0.25 + 0.633 * 0.125 ), r( 2, "arrival_points" ), 0 );
                }
                else
                {
                    // by the height above goal at ESS: both arrive 500 m above it
                    Assert.Equal( r( 1, "arrival_points" ), r( 2, "arrival_points" ) );
                    // The tracklogs fly north at 1000 m and the turnpoints sit at 500 m, so both
                    // pilots get the same partial share.
                    Assert.InRange( r( 1, "arrival_points" ), 1, ap_arrival - 1 );
                }
                // Pilot 3 never reaches goal, so no arrival points are scored.
                Assert.Equal( 0, r( 3, "arrival_points" ) );
            }
        }
    }
}
