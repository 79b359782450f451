/*
 * Checks the flight evaluation of single tracklogs against a fixed triangle task: distance, goal,
 * speed-section times, filtering of fixes, and rejection of files that cannot be parsed. Evaluate
 * builds the task definition and an empty task state, parses the IGC text and constructs a Flight,
 * whose properties the tests then read; each test passes only the formula, limits and filter flag
 * it needs.
 */
namespace WelviTro.Tests
{
    using System;
    using System.Linq;
    using WelviTro.FsFsdb;
    using WelviTro.FsTaskFlight;
    using Xunit;

    public class TaskFlightTests
    {
        static Flight Evaluate( string igc, out FsTaskDefinition td, string formula = null, double jump_the_gun_max = 0, int en_route_from_tp_no = 0, bool use_filter = true )
        {
            // With formula null the definition gets null for its formula element; otherwise the
            // given XML is used.
            td = FsTaskDefinition.Create( TaskBuilder.Element( TaskBuilder.TaskDefinition( 1, 3, false, TaskBuilder.Triangle, "12:00" ) ), formula == null ? null : TaskBuilder.Element( formula ) );
            // Four hours en route is the limit; en_route_from_tp_no sets the turnpoint it is
            // counted from.
            td.Max_time_en_route = TimeSpan.FromHours( 4 );
            td.Max_time_en_route_from_tp_no = en_route_from_tp_no;
            FsTaskState ts = new FsTaskState( TaskBuilder.Element( "<FsTaskState/>" ) );
            Tracklog tl = Tracklog.ParseLog( igc );
            return new Flight( td, ts, tl, use_filter, false, 0.005, jump_the_gun_max, true );
        }

        [Fact]
        public void Flight_to_goal_has_its_distance_speed_section_times_and_goal()
        {
            FsTaskDefinition td;
            Flight f = Evaluate( TaskBuilder.Igc(), out td );
            Assert.True( f.ReachedGoal );
            // The flight to goal covers the full task distance, within 1 m.
            Assert.Equal( td.TaskDistance, f.Distance, 1.0 );
            DateTime t0 = new DateTime( 2024, 7, 1, 10, 0, 0 );
            // Both times are measured from t0 in seconds, with a 2 s tolerance.
            Assert.Equal( 75, ( f.StartOfSpeedSectionTime.Utc_time - t0 ).TotalSeconds, 2.0 );
            Assert.Equal( 1940.3, ( f.EndOfSpeedSectionTime.Utc_time - t0 ).TotalSeconds, 2.0 );
            // the fixes near launch are kept once each
            Assert.Equal( f.Tracklog.Points.Length, f.Tracklog.Points.Select( p => p.Time.Utc_time ).Distinct().Count() );

            // over a conical ESS (ratio 5.1, base at 421 m), reached at 1000 m 2953 m from the centre
            f = Evaluate( TaskBuilder.Igc(), out td, "<FsScoreFormula use_cess=\"1\" ess_incline_ratio=\"5.1\"/>" );
            // Over the conical ESS the end of the speed section comes 255.6 s earlier than over
            // the cylinder, 1684.7 s against 1940.3 s.
            Assert.Equal( 1684.7, ( f.EndOfSpeedSectionTime.Utc_time - t0 ).TotalSeconds, 2.0 );
        }

        [Fact]
        public void Flight_of_one_fix_has_no_distance()
        {
            FsTaskDefinition td;
            // Keeps the first three lines of the log, which hold exactly one fix, as the
            // unfiltered check below shows.
            string igc = string.Join( "\r\n", TaskBuilder.Igc().Split( new[] { "\r\n" }, StringSplitOptions.None ).Take( 3 ) );
            // filtered to no fix, with a time limit and a jump-the-gun allowance
            Flight f = Evaluate( igc, out td, null, 60, 1 );
            // With the filter on, the single fix is dropped and the distance is zero.
            Assert.Empty( f.Tracklog.Points );
            Assert.False( f.ReachedGoal );
            Assert.Equal( 0, f.Distance );
            f = Evaluate( igc, out td, null, 0, 0, false );
            // Without the filter the fix stays, and one fix still gives no distance.
            Assert.Single( f.Tracklog.Points );
            Assert.Equal( 0, f.Distance );
        }

        [Fact]
        public void Flight_landing_short_has_its_distance_and_no_goal()
        {
            FsTaskDefinition td;
            Flight f = Evaluate( TaskBuilder.Igc( 4.6 ), out td );
            Assert.False( f.ReachedGoal );
            // Without goal there is no end-of-speed-section time at all.
            Assert.Null( f.EndOfSpeedSectionTime );
            // 5.4 km short of the goal centre, 0.4 km of that inside the goal cylinder
            Assert.Equal( td.TaskDistance - 5000, f.Distance, 30.0 );
        }

        [Fact]
        public void Tracklog_that_cannot_be_parsed()
        {
            // ThrowsAny passes for any exception type, for both a cut-off KML document and a
            // truncated fix record.
            Assert.ThrowsAny<Exception>( () => Tracklog.ParseLog( "<kml><Document><Placemark>" ) );
            Assert.ThrowsAny<Exception>( () => Tracklog.ParseLog( "HFDTE010724\r\nB1000004" ) );
        }
    }
}
