/*
 * Checks how Time parses, stores and prints timestamps, and how Util finds a pilot's tracklog
 * files in a folder. Parsing keeps the time in UTC together with the stated offset, and printing
 * turns it back into local time with that offset. Comparisons use the UTC value only.
 */
namespace WelviTro.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using WelviTro.QuaraVo;
    using Xunit;

    public class QuaraVoTests
    {
        /// <summary>
        /// Rows are input, expected UTC hour, offset in hours and printed form. For example, 10:00
        /// -03:30 is 13:30 UTC, giving hour 13. A lowercase t, dot separators and z are accepted,
        /// the .5 seconds are dropped when printing, and "+02" prints as +02:00.
        /// </summary>
        [Theory]
        [InlineData( "2015-06-01T10:00:00+02:00", 8, 2.0, "2015-06-01T10:00:00+02:00" )]
        [InlineData( "2015-06-01 10:00 -03:30", 13, -3.5, "2015-06-01T10:00:00-03:30" )]
        [InlineData( "2015-06-01t10.00.00z", 10, 0.0, "2015-06-01T10:00:00Z" )]
        [InlineData( "2015-06-01T10:00:00.5+05:45", 4, 5.75, "2015-06-01T10:00:00+05:45" )]
        [InlineData( "2015-06-01T10:00:00+02", 8, 2.0, "2015-06-01T10:00:00+02:00" )]
        public void ParseTime_stores_utc_and_keeps_the_offset( string s, int utc_hour, double offset, string formatted )
        {
            Time t;
            Assert.True( Time.ParseTime( s, false, out t ) );
            Assert.True( t.Utc_offset_known );
            Assert.Equal( offset, t.Utc_offset, 3 );
            Assert.Equal( utc_hour, t.Utc_time.Hour );
            Assert.Equal( formatted, t.ToString() );
        }

        [Fact]
        public void ParseTime_without_offset_keeps_wall_clock_and_rejects_garbage()
        {
            Time t;
            Assert.True( Time.ParseTime( "2015-06-01T10:30:00", false, out t ) );
            Assert.False( t.Utc_offset_known );
            Assert.Equal( "2015-06-01T10:30:00", t.ToString() );

            // A malformed offset fails and leaves the out value null; the empty string is accepted
            // only in the call whose second argument is true.
            Assert.False( Time.ParseTime( "2015-06-01T10:00:00+xx", false, out t ) );
            Assert.Null( t );
            Assert.False( Time.ParseTime( "not a date", false, out t ) );
            Assert.True( Time.ParseTime( "", true, out t ) );
            Assert.False( Time.ParseTime( null, false, out t ) );
        }

        [Fact]
        public void Times_compare_on_utc_only()
        {
            // 14:00 at +2 and 12:00 with no offset are the same UTC instant, yet a still prints
            // its own wall clock time and offset.
            Time a = new Time( new DateTime( 2020, 1, 1, 14, 0, 0 ), 2 );
            Time b = new Time( new DateTime( 2020, 1, 1, 12, 0, 0 ) );
            Assert.True( a == b );
            Assert.Equal( 0, a.CompareTo( b ) );
            Assert.Equal( "2020-01-01T14:00:00+02:00", a.ToString() );
        }

        [Fact]
        public void FindTracklogFilePaths_finds_a_pilots_files_by_id_only()
        {
            string dir = Path.Combine( Path.GetTempPath(), "tl_" + Guid.NewGuid().ToString( "N" ) );
            Directory.CreateDirectory( dir );

            try
            {
                // For id 16, the files found are 0016.igc, 16.kml and OSTSR2010_04.008.16.igc;
                // 116, 0116, 17 and 8.16.txt are not.
                foreach ( string f in new[] { "OSTSR2010_04.008.16.igc", "16.kml", "0016.igc", "116.igc", "0116.igc", "8.16.txt", "17.igc" } )
                {
                    File.WriteAllText( Path.Combine( dir, f ), "" );
                }

                var found = Util.FindTracklogFilePaths( dir, 16 ).Select( Path.GetFileName ).OrderBy( s => s ).ToList();
                Assert.Equal( new[] { "0016.igc", "16.kml", "OSTSR2010_04.008.16.igc" }, found );
                Assert.Empty( Util.FindTracklogFilePaths( dir, 5 ) );
                // An id with no files gives an empty result, but a missing folder throws.
                Assert.Throws<ApplicationException>( () => Util.FindTracklogFilePaths( Path.Combine( dir, "none" ), 16 ) );
            }
            finally
            {
                // Runs even when an assertion fails, so the temp folder is always removed.
                Directory.Delete( dir, true );
            }
        }
    }
}
