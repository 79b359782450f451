/*
 * Builds small paragliding competitions in memory and scores them with the GAP engine, then checks
 * the FsResult and FsTaskScoreParams values written back into the task XML. Competition adds four
 * pilots, the competition attributes and one task per tracklog array. It writes each present
 * pilot's tracklog into a temporary folder and runs CheckTracklog on it. Score fills the score
 * parameters, then pre-scores and scores a clone of the task, and swaps the clone in only when
 * scoring succeeds, so a refused task keeps its element. Result and Param read the numbers back
 * with invariant culture. xUnit creates a new instance for each test, so each test gets its own
 * folder, which Dispose deletes with everything in it.
 */
namespace WelviTro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using WelviTro.FsFsdb;
    using WelviTro.FsSfGAP2;
    using Xunit;

    public class GapTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form is 32 hex digits with no dashes, so each test instance gets a
        /// folder name of its own under the system temp path.
        /// </summary>
        readonly string _dir = Path.Combine( Path.GetTempPath(), "gap_" + Guid.NewGuid().ToString( "N" ) );

        public void Dispose()
        {
            // The recursive delete removes the t1, t2 … task folders and the .igc files that
            // Competition wrote into them.
            Directory.Delete( _dir, true );
        }

        /// <summary>
        /// A competition with pilots 1-4 and tasks whose tracklogs are given per pilot (null:
        /// absent), checked and scored as the program does it.
        /// </summary>
        internal static Fsdb Competition( string dir, string state, params string[][] igcs_per_task )
        {
            Fsdb fsdb = new Fsdb();
            // Only the path is set here and the file is not saved. Each task's tracklog_folder is
            // the bare name "t1", "t2" …, and those folders are created in this same directory.
            fsdb.Fsdb_path = Path.Combine( dir, "comp.fsdb" );
            // Pilots 1 and 2 get nation SUI and custom attribute team A, and pilots 3 and 4 get
            // GER and team B. The team result test depends on this split.
            for ( int pid = 1; pid <= 4; pid++ )
            {
                fsdb.SetParticipant( pid, "Pilot " + pid, null, "Glider", "", "", false, pid <= 2 ? "SUI" : "GER", "", null, null );
                fsdb.SetParticipantCustomAttribute( pid, "team", pid <= 2 ? "A" : "B" );
            }
            fsdb.XE_FsCompetition().SetAttribute( "name", "Test Open" );
            fsdb.XE_FsCompetition().SetAttribute( "discipline", "pg" );
            // Each entry is split at '=' into an attribute name and a value, e.g. "location=Alps"
            // sets location to Alps.
            foreach ( var a in new[] { "utc_offset=2", "location=Alps", "from=2024-07-01", "to=2024-07-05", "fai_sanctioning=0" } )
                fsdb.XE_FsCompetition().SetAttribute( a.Split( '=' )[0], a.Split( '=' )[1] );
            // The competition-level formula is appended as raw XML. Each task also gets its own
            // FsScoreFormula below, and that per-task copy is the one Engine reads.
            fsdb.XE_FsCompetition().InnerXml += "<FsScoreFormula id=\"GAP2025\" is_pg_comp=\"1\"/>";
            // Task ids start at 1, and array entry t-1 holds the four tracklogs of task t, one per
            // pilot in id order.
            for ( int t = 1; t <= igcs_per_task.Length; t++ )
            {
                string folder = Path.Combine( dir, "t" + t );
                Directory.CreateDirectory( folder );
                // The task is built from XML text: a TaskBuilder definition with the Triangle
                // route and "12:00", the task's own formula, and the caller's FsTaskState, which
                // is empty or STOPPED.
                fsdb.Task_Set( TaskBuilder.Element( "<FsTask id=\"" + t + "\" name=\"T" + t + "\" tracklog_folder=\"t" + t + "\">"
                    + TaskBuilder.TaskDefinition( 1, 3, false, TaskBuilder.Triangle, "12:00" ) + "<FsScoreFormula id=\"GAP2025\" is_pg_comp=\"1\"/>" + state + "</FsTask>" ), false, false );
                // The element is fetched again after Task_Set, and the definition and state are
                // parsed from its child elements, because CheckTracklog takes them as objects.
                XmlElement xe_task = fsdb.XE_FsTask( t );
                FsTaskDefinition td = FsTaskDefinition.Create( (XmlElement)xe_task.SelectSingleNode( "FsTaskDefinition" ), (XmlElement)xe_task.SelectSingleNode( "FsScoreFormula" ) );
                FsTaskState ts = new FsTaskState( (XmlElement)xe_task.SelectSingleNode( "FsTaskState" ) );
                for ( int pid = 1; pid <= 4; pid++ )
                {
                    string igc = igcs_per_task[t - 1][pid - 1];
                    // A null entry marks an absent pilot: flight data is set through the ABS call
                    // with an empty string, and no file is written.
                    if ( igc == null )
                    {
                        fsdb.Task_Participant_FlightData_Set_ABS( t, pid, "" );
                        continue;
                    }
                    // The tracklog is saved as "<pid>.igc" in the task folder before CheckTracklog
                    // is called for that pilot.
                    File.WriteAllText( Path.Combine( folder, pid + ".igc" ), igc );
                    // A tracklog that fails the check stops the test here, so every scoring test
                    // starts from pilots who are either checked or absent.
                    Assert.True( Engine( xe_task ).CheckTracklog( t, fsdb, td, ts, pid, "" ) );
                }
            }
            return fsdb;
        }

        /// <summary>
        /// Builds a Gap engine whose parameters come from the task's own FsScoreFormula element.
        /// Attribute edits on that element made before the call therefore take effect, as in the
        /// difficulty and stopped-task tests.
        /// </summary>
        internal static Gap Engine( XmlElement xe_task )
        {
            return new Gap( false, false, false, false, new ScoreFormulaParameter( (XmlElement)xe_task.SelectSingleNode( "FsScoreFormula" ) ) );
        }

        /// <summary>
        /// Returns null when scoring succeeds, or the engine's message when ScoreTask refuses the
        /// task. Score parameters are set on the live element first, so the clone made next carries
        /// them too.
        /// </summary>
        internal static string Score( Fsdb fsdb, int task_id )
        {
            XmlElement xe_task = fsdb.XE_FsTask( task_id );
            Fsdb.SetFsTaskScoreParams( xe_task );
            XmlElement clone = (XmlElement)xe_task.Clone();
            Gap gap = Engine( xe_task );
            string msg;
            // PreScoreTask must succeed. If it fails, the test fails here instead of a message
            // being returned.
            Assert.True( gap.PreScoreTask( clone, null ) );
            if ( !gap.ScoreTask( fsdb, clone, out msg ) ) return msg;
            // Replacing the original with the scored clone means later XE_FsTask calls see the
            // element that holds the FsResult children.
            xe_task.ParentNode.ReplaceChild( clone, xe_task );
            return null;
        }

        /// <summary>
        /// Reads seven FsResult attributes of one pilot in one task as doubles, keyed by attribute
        /// name, e.g. r["points"]. Parsing uses invariant culture so a decimal point is read the
        /// same on any machine.
        /// </summary>
        static Dictionary<string, double> Result( Fsdb fsdb, int task_id, int pid )
        {
            var r = new Dictionary<string, double>();
            XmlElement xe = (XmlElement)fsdb.XE_FsTask( task_id ).SelectSingleNode( "FsParticipants/FsParticipant[@id='" + pid + "']/FsResult" );
            foreach ( string a in new[] { "rank", "points", "distance_points", "time_points", "leading_points", "arrival_points", "departure_points" } )
                r[a] = double.Parse( xe.GetAttribute( a ), System.Globalization.CultureInfo.InvariantCulture );
            return r;
        }

        /// <summary>
        /// Reads one attribute of the task's FsTaskScoreParams element as a double, e.g.
        /// no_of_pilots_flying or available_points_time.
        /// </summary>
        static double Param( Fsdb fsdb, int task_id, string name )
        {
            return double.Parse( ( (XmlElement)fsdb.XE_FsTask( task_id ).SelectSingleNode( "FsTaskScoreParams" ) ).GetAttribute( name ), System.Globalization.CultureInfo.InvariantCulture );
        }

        /// <summary>
        /// Tracklogs for pilots 1 to 4: TaskBuilder's default flight, one built with 10 and 1.25,
        /// one built with 4.6, and null for pilot 4. The tests treat these as fastest in goal,
        /// slower in goal, landed short, and absent.
        /// </summary>
        static readonly string[] FourPilots = { TaskBuilder.Igc(), TaskBuilder.Igc( 10, 1.25 ), TaskBuilder.Igc( 4.6 ), null };

        [Fact]
        public void Task_with_four_pilots_scored_by_the_GAP_rules()
        {
            Fsdb fsdb = Competition( _dir, "<FsTaskState/>", FourPilots );
            Assert.Null( Score( fsdb, 1 ) );
            var fast = Result( fsdb, 1, 1 );
            var slow = Result( fsdb, 1, 2 );
            var shrt = Result( fsdb, 1, 3 );
            var abs = Result( fsdb, 1, 4 );

            // The absent pilot is not counted as flying, and the two pilots with full flights
            // count as reaching goal.
            Assert.Equal( 3, Param( fsdb, 1, "no_of_pilots_flying" ) );
            Assert.Equal( 2, Param( fsdb, 1, "no_of_pilots_reaching_goal" ) );
            // day_quality only has to fall between 0.01 and 1; its exact value is not pinned.
            Assert.InRange( Param( fsdb, 1, "day_quality" ), 0.01, 1 );
            // the fastest in goal, who also led, gets all time, distance and leading points
            Assert.Equal( Param( fsdb, 1, "available_points_time" ), fast["time_points"], 0 );
            Assert.Equal( Param( fsdb, 1, "available_points_distance" ), fast["distance_points"], 0 );
            Assert.Equal( Param( fsdb, 1, "available_points_leading" ), fast["leading_points"], 0 );
            // The first pilot in goal still gets 0 arrival points under this formula.
            Assert.Equal( 0, fast["arrival_points"] );
            // the slower one the same distance, fewer time and leading points
            Assert.Equal( fast["distance_points"], slow["distance_points"] );
            // The slower pilot's time points must be at least 1 and at least 1 below the winner's,
            // so they lie strictly between nothing and full points.
            Assert.InRange( slow["time_points"], 1, fast["time_points"] - 1 );
            Assert.InRange( slow["leading_points"], 0, fast["leading_points"] - 1 );
            // the one landing short: distance points in proportion, no time points
            Assert.Equal( 0, shrt["time_points"] );
            // The short pilot gets a linear share of the distance points: (19.03 − 5.0) / 19.03 ≈
            // 0.737 of the winner's, compared to whole points.
            Assert.Equal( fast["distance_points"] * ( 19.03 - 5.0 ) / 19.03, shrt["distance_points"], 0 );
            // For each flying pilot, the total equals the rounded sum of distance, time and
            // leading points.
            foreach ( var r in new[] { fast, slow, shrt } )
                Assert.Equal( Math.Round( r["distance_points"] + r["time_points"] + r["leading_points"] ), r["points"] );
            // Ranks follow the points, and the absent pilot comes last with 0 points.
            Assert.Equal( new double[] { 1, 2, 3, 4 }, new[] { fast["rank"], slow["rank"], shrt["rank"], abs["rank"] } );
            Assert.Equal( 0, abs["points"] );
        }

        [Fact]
        public void Distance_points_by_difficulty_give_half_linear_and_half_by_where_others_landed()
        {
            Fsdb fsdb = Competition( _dir, "<FsTaskState/>", new[] { TaskBuilder.Igc(), TaskBuilder.Igc( 4.6 ), TaskBuilder.Igc( 1 ), null } );
            ( (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsScoreFormula" ) ).SetAttribute( "use_difficulty_for_distance_points", "1" );
            // The difficulty attribute was set on the task's own formula before Score, and Score
            // builds the engine from that element.
            Assert.Null( Score( fsdb, 1 ) );
            double available = Param( fsdb, 1, "available_points_distance" );
            Assert.Equal( available, Result( fsdb, 1, 1 )["distance_points"], 0 );
            // the farthest of those landing out has passed all the difficulty
            Assert.Equal( available * ( 0.5 * ( 19.03 - 5.0 ) / 19.03 + 0.5 ), Result( fsdb, 1, 2 )["distance_points"], 0 );
            // Pilot 3's linear half uses 19.03 − 8.6 = 10.43, which gives 0.5 × 10.43 / 19.03 ≈
            // 0.274.
            double linear = 0.5 * ( 19.03 - 8.6 ) / 19.03;
            // The difficulty half of pilot 3, who lands before the farthest pilot, only has to lie
            // between 0.25 and 0.49 of the available points.
            Assert.InRange( Result( fsdb, 1, 3 )["distance_points"], available * ( linear + 0.25 ), available * ( linear + 0.49 ) );
        }

        [Fact]
        public void Penalty_is_taken_off_the_points()
        {
            Fsdb fsdb = Competition( _dir, "<FsTaskState/>", FourPilots );
            Assert.Null( Score( fsdb, 1 ) );
            // The total before the penalty is kept as the upper bound for the check below.
            double before = Result( fsdb, 1, 1 )["points"];
            // The penalty is a fraction of 0.1 plus 20 fixed points, with reason "airspace".
            // Setting it removes the existing FsResult elements, so the task has to be scored
            // again.
            fsdb.Task_Participant_FlightData_Set_penalty( 1, 1, 0.1, 20, "airspace" );
            Assert.Null( fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants/FsParticipant/FsResult" ) );
            Assert.Null( Score( fsdb, 1 ) );
            var r = Result( fsdb, 1, 1 );
            // The fraction is applied first and the fixed points are taken off after, e.g. parts
            // summing to 1000 give round(1000 × 0.9 − 20) = 880.
            Assert.Equal( Math.Round( ( r["distance_points"] + r["time_points"] + r["leading_points"] ) * 0.9 - 20 ), r["points"] );
            // The new total must be at least 0 and at least 20 below the total before the penalty.
            Assert.InRange( r["points"], 0, before - 20 );
            // The penalty reason is carried into the pilot's FsResult as penalty_reason.
            Assert.Equal( "airspace", ( (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsParticipants/FsParticipant[@id='1']/FsResult" ) ).GetAttribute( "penalty_reason" ) );
        }

        [Fact]
        public void Stopped_task_is_scored_on_distance_or_refused_when_too_short()
        {
            // stopped at 12:25 local, 10:25 UTC: nobody in goal yet
            string state = "<FsTaskState task_state=\"STOPPED\" stop_time=\"2024-07-01T12:25:00+02:00\" score_back_time=\"0\"/>";
            // Every task of this competition gets the STOPPED state.
            Fsdb fsdb = Competition( _dir, state, FourPilots );
            // With the formula's default settings the early stop is refused, and Score returns the
            // engine's message.
            string msg = Score( fsdb, 1 );
            Assert.Contains( "stopped task is not valid", msg );

            ( (XmlElement)fsdb.XE_FsTask( 1 ).SelectSingleNode( "FsScoreFormula" ) ).SetAttribute( "min_time_for_valid_stopped_task", "15" );
            // The min_time_for_valid_stopped_task attribute, now set to 15 on the task formula,
            // lets the same stop be scored.
            Assert.Null( Score( fsdb, 1 ) );
            Assert.Equal( 0, Param( fsdb, 1, "no_of_pilots_reaching_goal" ) );
            var fast = Result( fsdb, 1, 1 );
            var slow = Result( fsdb, 1, 2 );
            // With nobody in goal there are no time points. Pilot 1 still ranks first and gets
            // more distance points than pilot 2.
            Assert.Equal( 0, fast["time_points"] );
            Assert.InRange( slow["distance_points"], 1, fast["distance_points"] - 1 );
            Assert.Equal( 1, fast["rank"] );
        }

        [Fact]
        public void Competition_result_discards_by_fixed_total_validity_and_team_result()
        {
            // task 2: pilots 1 and 2 swap their flights
            Fsdb fsdb = Competition( _dir, "<FsTaskState/>", FourPilots, new[] { FourPilots[1], FourPilots[0], FourPilots[2], FourPilots[3] } );
            Assert.Null( Score( fsdb, 1 ) );
            Assert.Null( Score( fsdb, 2 ) );
            Gap gap = Engine( fsdb.XE_FsTask( 1 ) );
            // Task results are created for both tasks before the competition results are built
            // from them.
            gap.CreateTaskResults( fsdb, 1, null, "overall", "Overall", "" );
            gap.CreateTaskResults( fsdb, 2, null, "overall", "Overall", "" );
            double p1t1 = Result( fsdb, 1, 1 )["points"], p1t2 = Result( fsdb, 2, 1 )["points"];

            // The first call, with -1 and 0, is read back under top='all'. The second, with 5 and
            // 0.5 as fixed total validity, is read back under top='5'.
            gap.CreateCompetitionResults( fsdb, new[] { 1, 2 }, "1,2", null, "overall", "Overall", "", -1, false, 0m );
            gap.CreateCompetitionResults( fsdb, new[] { 1, 2 }, "1,2", null, "overall", "Overall", "", 5, false, 0.5m );
            XmlElement all = (XmlElement)fsdb.XE_FsCompetition().SelectSingleNode( "FsCompetitionResults/FsCompetitionResult[@top='all']/FsParticipant[@id='1']" );
            XmlElement ftv = (XmlElement)fsdb.XE_FsCompetition().SelectSingleNode( "FsCompetitionResults/FsCompetitionResult[@top='5']/FsParticipant[@id='1']" );
            // With nothing discarded, pilot 1's overall points are the plain sum of both tasks.
            Assert.Equal( p1t1 + p1t2, double.Parse( all.GetAttribute( "points" ) ) );
            // half of the total validity: only the task the pilot won counts
            Assert.Equal( p1t1, double.Parse( ftv.GetAttribute( "points" ) ) );
            // The discarded task stays listed under the pilot, marked with counting="0".
            Assert.Equal( "0", ( (XmlElement)ftv.SelectSingleNode( "FsTask[@id='2']" ) ).GetAttribute( "counting" ) );
            Assert.Equal( "1", ftv.GetAttribute( "rank" ) );

            // Teams come from the custom attribute team, referred to as "ca:team".
            CompTeamDefinition team = new CompTeamDefinition { AttributeName = "ca:team", NumberToCount = 1, FirstToCount = 1 };
            gap.CreateTeamResults( fsdb, false, new[] { 1, 2 }, "1,2", team, true );
            XmlElement xe_a = (XmlElement)fsdb.XE_FsCompetition().SelectSingleNode( "FsTeamResults/FsTeamResult/FsTeam[@name='A']" );
            XmlElement xe_b = (XmlElement)fsdb.XE_FsCompetition().SelectSingleNode( "FsTeamResults/FsTeamResult/FsTeam[@name='B']" );
            // In each task the winner belongs to team A and flies the same tracklog, so the team
            // scores twice the winning task score.
            Assert.Equal( 2 * Math.Max( p1t1, p1t2 ), double.Parse( xe_a.GetAttribute( "points" ) ) );
            // Team B's points are pilot 3's two task scores, since pilot 4 has no flight.
            Assert.Equal( Result( fsdb, 1, 3 )["points"] + Result( fsdb, 2, 3 )["points"], double.Parse( xe_b.GetAttribute( "points" ) ) );
            Assert.Equal( "1", xe_a.GetAttribute( "rank" ) );
        }
    }
}
