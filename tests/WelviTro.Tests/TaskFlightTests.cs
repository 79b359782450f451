namespace WelviTro.Tests
{
    using System;
    using System.Xml;
    using WelviTro.FsFsdb;
    using WelviTro.FsTaskFlight;
    using Xunit;

    public class TaskFlightTests
    {
        static Flight Evaluate( string igc, out FsTaskDefinition td )
        {
            // SS is T1 and ESS is T3, the goal. The 12:00 local gate is 10:00 UTC, the t0 of the
            // built flight.
            td = FsTaskDefinition.Create( TaskBuilder.Element( TaskBuilder.TaskDefinition( 1, 3, false, TaskBuilder.Triangle, "12:00" ) ), (XmlElement)null );
            FsTaskState ts = new FsTaskState( TaskBuilder.Element( "<FsTaskState/>" ) );
            Tracklog tl = Tracklog.ParseLog( igc );
            return new Flight( td, ts, tl, true, false, 0.005, 0, true );
        }

        [Fact]
        public void Flight_to_goal_has_its_distance_speed_section_times_and_goal()
        {
            FsTaskDefinition td;
            Flight f = Evaluate( TaskBuilder.Igc(), out td );
            Assert.True( f.ReachedGoal );
            Assert.Equal( td.TaskDistance, f.Distance, 1.0 );
            DateTime t0 = new DateTime( 2024, 7, 1, 10, 0, 0 );
            // 75 s: the track leaves the 1 km start cylinder at 10:01:15.
            Assert.Equal( 75, ( f.StartOfSpeedSectionTime.Utc_time - t0 ).TotalSeconds, 2.0 );
            // 1940.3 s: the track enters the 400 m goal cylinder at 10:32:20.3.
            Assert.Equal( 1940.3, ( f.EndOfSpeedSectionTime.Utc_time - t0 ).TotalSeconds, 2.0 );
        }

        [Fact]
        public void Flight_landing_short_has_its_distance_and_no_goal()
        {
            FsTaskDefinition td;
            Flight f = Evaluate( TaskBuilder.Igc( 4.6 ), out td );
            Assert.False( f.ReachedGoal );
            Assert.Null( f.EndOfSpeedSectionTime );
            // 5.4 km short of the goal centre, 0.4 km of that inside the goal cylinder
            Assert.Equal( td.TaskDistance - 5000, f.Distance, 30.0 );
        }

        [Fact]
        public void Tracklog_that_cannot_be_parsed()
        {
            // An unclosed KML document and a B record cut short after its time must both be
            // rejected.
            Assert.ThrowsAny<Exception>( () => Tracklog.ParseLog( "<kml><Document><Placemark>" ) );
            Assert.ThrowsAny<Exception>( () => Tracklog.ParseLog( "HFDTE010724\r\nB1000004" ) );
        }
    }
}
