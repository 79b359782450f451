/*
 * Exercises the competition data model and the scoring helpers without any form. A participant and
 * a task are written to a .fsdb file and read back. Other tests cover the distances of a task laid
 * on a 10 km square, and score formula settings read from XML attributes and written back. They
 * also cover the ordering of categories by the one each filters from, and four leading calculators
 * on a three-sample series. Task XML comes from TaskBuilder, whose first two numeric arguments set
 * the start and end turnpoint of the speed section.
 */
namespace WelviTro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Xml;
    using WelviTro.FsFsdb;
    using WelviTro.FsFsdb.FsdbUtil;
    using WelviTro.FsGeo;
    using WelviTro.FsSfGAP2.LeadingCalculator;
    using WelviTro.IfSfInterface;
    using Xunit;

    public class FsdbTests
    {
        // Launch, then three point turnpoints 10 km apart: east, north, west.
        static readonly double[,] Square = { { 0, 0, 0 }, { 10, 0, 0 }, { 10, 10, 0 }, { 0, 10, 0 } };

        [Fact]
        public void Competition_with_participant_and_task_saved_and_opened_again()
        {
            Fsdb fsdb = new Fsdb();
            fsdb.SetParticipant( 7, "Anna Example", new DateTime( 1990, 5, 4 ), "Alpha 6", "red", "FAI123", true, "SUI", "Club", 4711, null );
            fsdb.SetParticipantCustomAttribute( 7, "team", "Blue" );
            XmlElement xe_task = TaskBuilder.Element( "<FsTask id=\"1\" name=\"Task 1\">" + TaskBuilder.TaskDefinition( 2, 4, false, Square, "12:00" ) + "<FsScoreFormula id=\"GAP2025\"/></FsTask>" );
            fsdb.Task_Set( xe_task, false, false );

            // The temporary file name is unique per run, and finally deletes the file even when an
            // assert fails.
            string path = Path.Combine( Path.GetTempPath(), "fsdb_" + Guid.NewGuid().ToString( "N" ) + ".fsdb" );
            try
            {
                fsdb.SaveAs( path, true );
                Fsdb again = Fsdb.Open( path );

                Assert.Equal( new[] { 1 }, again.GetTaskIds() );
                Dictionary<string, string> p = again.GetParticipantAttributes( 7 );
                Assert.Equal( "Anna Example", p["name"] );
                // The birthday DateTime comes back as yyyy-MM-dd and the boolean flag as "1".
                Assert.Equal( "1990-05-04", p["birthday"] );
                Assert.Equal( "SUI", p["nat_code_ioc"] );
                Assert.Equal( "1", p["female"] );
                Assert.Equal( "Blue", again.Competition_Participant_CustomAttribute_Get( 7, "team" ) );

                XmlElement xe_td = (XmlElement)again.Xdoc.SelectSingleNode( "Fs/FsCompetition/FsTasks/FsTask[@id='1']/FsTaskDefinition" );
                // The cast selects the Create overload that takes an XmlElement as its second
                // parameter.
                FsTaskDefinition td = FsTaskDefinition.Create( xe_td, (XmlElement)null );
                Assert.Equal( 4, td.Turnpoints.Count );
                Assert.Equal( "T3", td.Turnpoints[2].Name );
                Assert.Equal( 500, td.Turnpoints[2].Altitude );
                Assert.Equal( FsTaskDefinition.TaskType.Race, td.TypeOfTask );
                Assert.Equal( 10, td.StartGates[0].Utc_time.Hour );
                // Six decimals of a degree is about 0.1 m, so the saved turnpoint must keep the
                // position TaskBuilder computed.
                Assert.Equal( TaskBuilder.At( 10, 10 ).Deg_lat, td.Turnpoints[2].Geopoint.Deg_lat, 6 );
            }
            finally
            {
                File.Delete( path );
            }
        }

        [Fact]
        public void Task_distances_with_speed_section_from_turnpoint_3()
        {
            FsTaskDefinition td = FsTaskDefinition.Create( TaskBuilder.Element( TaskBuilder.TaskDefinition( 3, 4, false, Square ) ), (XmlElement)null );
            double d1 = GeoUtil.Distance( td.Turnpoints[0].Geopoint, td.Turnpoints[1].Geopoint );
            double d2 = GeoUtil.Distance( td.Turnpoints[1].Geopoint, td.Turnpoints[2].Geopoint );
            double d3 = GeoUtil.Distance( td.Turnpoints[2].Geopoint, td.Turnpoints[3].Geopoint );

            // With point turnpoints, the expected distances are plain sums of the three legs, each
            // compared within 1 m.
            Assert.Equal( d1 + d2 + d3, td.TaskDistance, 1.0 );
            Assert.Equal( d1 + d2 + d3, td.DistanceLaunchToESS, 1.0 );
            // Only the last leg, T3 to T4, lies in the speed section, while launch to ESS still
            // spans all three legs.
            Assert.Equal( d3, td.SpeedSectionDistance, 1.0 );
            // TaskDistances is cumulative, with one entry per turnpoint, starting at 0 for launch.
            Assert.Equal( new[] { 0, d1, d1 + d2, d1 + d2 + d3 }, td.TaskDistances, new Tolerance( 1 ) );
            Assert.Equal( FsTaskDefinition.TaskType.TimeTrial, td.TypeOfTask );
        }

        [Fact]
        public void Task_definition_reads_ground_start_heading_point_and_rejects_bad_ss()
        {
            XmlElement xe = TaskBuilder.Element( TaskBuilder.TaskDefinition( 4, 2, true, Square ) );
            xe.SetAttribute( "groundstart", "1" );
            // Appending to InnerXml adds the heading point as a child of the definition element.
            xe.InnerXml += "<FsHeadingpoint lon=\"9.5\" lat=\"45.5\"/>";
            FsTaskDefinition td = FsTaskDefinition.Create( xe, (XmlElement)null );
            Assert.True( td.Ground_start );
            Assert.Equal( 9.5, td.HeadingPoint.Deg_lon, 9 );
            // ss after es falls back to the whole task
            Assert.Equal( td.TaskDistance, td.SpeedSectionDistance, 1.0 );
            Assert.NotNull( td.GoalLine );
        }

        [Fact]
        public void ScoreFormulaParameter_read_from_and_stored_to_xml()
        {
            XmlElement xe = TaskBuilder.Element( "<FsScoreFormula id=\"GAP2025\" is_pg_comp=\"0\" fai_sanctioning=\"1\" nom_dist=\"80\" nom_goal=\"0.35\" use_departure_points=\"1\" scoring_altitude=\"QNH\" bonus_gr=\"x\"/>" );
            ScoreFormulaParameter sfp = new ScoreFormulaParameter( xe );
            Assert.False( sfp.IsPgComp );
            Assert.Equal( 1, sfp.Fai_sanctioning );
            Assert.Equal( 80, sfp.Nom_dist );
            Assert.Equal( 0.35M, sfp.Nom_goal );
            Assert.True( sfp.Use_departure_points );
            // Both altitude flags follow the single scoring_altitude attribute.
            Assert.True( sfp.Use_QNH_alt );
            Assert.False( sfp.Use_GPS_alt );
            Assert.Equal( 5, sfp.Bonus_GR );            // unreadable: the HG default stays
            Assert.True( sfp.Use_arrival_points );      // HG default

            sfp.Nom_time = 2.5M;
            sfp.Use_leading_points = false;
            // Store writes onto the element it was read from; unchanged nom_dist is written too,
            // and the decimal 2.5 as "2.5".
            sfp.Store();
            Assert.Equal( "2.5", xe.GetAttribute( "nom_time" ) );
            Assert.Equal( "0", xe.GetAttribute( "use_leading_points" ) );
            Assert.Equal( "80", xe.GetAttribute( "nom_dist" ) );
            ScoreFormulaParameter again = new ScoreFormulaParameter( xe );
            Assert.Equal( 2.5M, again.Nom_time );
            Assert.False( again.Use_leading_points );

            // With no element and true as second argument, the defaults differ from those above:
            // Bonus_GR is 4 instead of 5, and there are no arrival points.
            ScoreFormulaParameter pg = new ScoreFormulaParameter( null, true );
            Assert.Equal( 4, pg.Bonus_GR );
            Assert.False( pg.Use_arrival_points );
        }

        [Fact]
        public void Categories_come_after_the_one_they_filter_from_and_a_cycle_ends()
        {
            Func<string, string, CompCategory> cat = ( name, from ) => new CompCategory { Name = name, Filter_from_category = from };
            // The list is passed with Ladies first, so the sort must move Sport, which Ladies
            // filters from, ahead of it.
            List<CompCategory> sorted = TopologicalCategorySorter.Sort( new List<CompCategory> { cat( "Ladies", "Sport" ), cat( "Sport", "" ) } );
            Assert.Equal( new[] { "Sport", "Ladies" }, sorted.Select( c => c.Name ) );
            // two categories that filter from each other, as a file may hold them
            Task<List<CompCategory>> cycle = Task.Run( () => TopologicalCategorySorter.Sort( new List<CompCategory> { cat( "A", "B" ), cat( "B", "A" ) } ) );
            Assert.True( cycle.Wait( 5000 ) );
            Assert.Equal( 2, cycle.Result.Count );
        }

        [Fact]
        public void Leading_calculators_on_a_small_series()
        {
            // 10 km speed section: half of it after 100 s, the rest after 300 s.
            var g = new List<TimeDist> {
                new TimeDist { Time = 0, Dist = 0, Dist2es = 10000 },
                new TimeDist { Time = 100, Dist = 5000, Dist2es = 5000 },
                new TimeDist { Time = 300, Dist = 10000, Dist2es = 0 } };

            ILeadingCalculator classic = new LeadingCalculatorClassic();
            // The expected 2000 is written as 5 × 100 + 5 × 300: each 5 km stretch times the
            // second it ends at.
            Assert.Equal( 5 * 100 + 5 * 300, classic.CalculateIv( 10000, g ) );
            Assert.Equal( 10, classic.LastDeltaIv, 9 );
            Assert.Equal( 2000 / 18000.0, classic.CalculateLc( 10000, 2000 ), 9 );

            ILeadingCalculator squared = new LeadingCalculatorPwc2012();
            // The weights 75 and 25 equal 10² − 5² and 5² − 0², the squared kilometres left to ESS
            // before and after each stretch, so 7500 + 7500 = 15000.
            Assert.Equal( 75 * 100 + 25 * 300, squared.CalculateIv( 10000, g ) );
            Assert.Equal( 15000 / 180000.0, squared.CalculateLc( 10000, 15000 ), 9 );

            // The 2019 weight is 0 at ESS and about 0.938 half way.
            Assert.Equal( 469, new LeadingCalculatorPwc2019().CalculateIv( 10000, g ) );
            // The 2023 table integrates the same weight over each stretch flown.
            Assert.Equal( 1257, new LeadingCalculatorPwc2023().CalculateIv( 10000, g ) );
            // A zero sum gives a zero coefficient.
            Assert.Equal( 0, classic.CalculateLc( 10000, 0 ) );
        }

        /// <summary>
        /// Compares doubles within an absolute tolerance; GetHashCode returns 0 for all, so values
        /// that count as equal also hash alike.
        /// </summary>
        class Tolerance : IEqualityComparer<double>
        {
            readonly double _t;
            public Tolerance( double t ) { _t = t; }
            public bool Equals( double a, double b ) { return Math.Abs( a - b ) <= _t; }
            public int GetHashCode( double d ) { return 0; }
        }
    }
}
