/*
 * Checks the geodesy helpers of GeoUtil against known values and round trips. It covers UTM
 * conversion with a chosen or forced zone, distances under several earth models, bearings and the
 * direct geodesic problem, and parsing and formatting of degree strings. It also covers waypoint
 * files in the GEO and UTM dump formats, interpolated crossing times for cylinders and goal lines,
 * and OpenAir airspaces with point and track checks. Geopoint takes longitude first when built
 * from degrees. The crossing test builds its points as UTM offsets from one centre, so the
 * geometry is in metres.
 */
namespace WelviTro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using WelviTro.FsAirspaces;
    using WelviTro.FsGeo;
    using WelviTro.QuaraVo;
    using Xunit;

    public class GeoTests
    {
        // Flinders Peak and Buninyong, the classic test pair of Vincenty's formulas: 54972.271 m,
        // initial bearing 306 52' 05.37".
        static readonly Geopoint Flinders = new Geopoint( 144 + 25 / 60.0 + 29.5244 / 3600, -( 37 + 57 / 60.0 + 3.7203 / 3600 ) );
        /// <summary>
        /// Both points are built from degrees, minutes and seconds. The latitude is negated because
        /// the points lie south of the equator.
        /// </summary>
        static readonly Geopoint Buninyong = new Geopoint( 143 + 55 / 60.0 + 35.3839 / 3600, -( 37 + 39 / 60.0 + 10.1561 / 3600 ) );

        [Fact]
        public void Utm_known_value_round_trip_and_forced_zone()
        {
            // Zone 0 lets DegToUtm choose the zone. The zone is passed by ref and holds the chosen
            // value afterwards, and later calls reuse it.
            byte zone = 0;
            char letter;
            double e, n;
            // 9° E is the central meridian of zone 32 (6° to 12° E), which is why the easting
            // comes out as exactly 500000 m.
            GeoUtil.DegToUtm( 9, 45, out e, out n, ref zone, out letter );
            Assert.Equal( 32, zone );
            Assert.Equal( 'T', letter );
            Assert.Equal( 500000, e, 3 );
            Assert.Equal( 4982950.4, n, 1 );

            // A point in the southern hemisphere gives letter H and converts back to the same
            // degrees to seven decimals.
            GeoUtil.DegToUtm( 11.7, -33.9, out e, out n, ref zone, out letter );
            Assert.Equal( 32, zone );
            Assert.Equal( 'H', letter );
            double lon, lat;
            GeoUtil.UtmToDeg( e, n, zone, letter, out lon, out lat );
            Assert.Equal( 11.7, lon, 7 );
            Assert.Equal( -33.9, lat, 7 );

            // A forced zone keeps the point in the grid of its neighbour.
            zone = 31;
            // Zone 31, set just before this call, is kept instead of being replaced by 32. The
            // easting is therefore measured in zone 31's grid, east of its 3° central meridian.
            GeoUtil.DegToUtm( 9, 45, out e, out n, ref zone, out letter );
            Assert.Equal( 31, zone );
            // Building a Geopoint from zone, letter, easting and northing returns the original
            // degrees to five decimals.
            Geopoint back = new Geopoint( zone, letter, e, n );
            Assert.Equal( 9, back.Deg_lon, 5 );
            Assert.Equal( 45, back.Deg_lat, 5 );
        }

        [Fact]
        public void Distances_of_each_model()
        {
            // One degree of longitude on the equator gives 111194.93 m, which equals 2π × 6371000
            // / 360, the length on a sphere of radius 6371 km.
            Assert.Equal( 111194.93, GeoUtil.Distance( new Geopoint( 0, 0 ), new Geopoint( 1, 0 ) ), 1 );
            // One degree of latitude gives the same value with the haversine form.
            Assert.Equal( 111194.93, GeoUtil.DistanceHaversine( new Geopoint( 7, 0 ), new Geopoint( 7, 1 ) ), 1 );
            // The ellipsoid distance is compared to three decimals, that is, to the millimetre.
            Assert.Equal( 54972.271, GeoUtil.DistanceWgs84Vincenty( Flinders, Buninyong, 1e-12, 100 ), 3 );
            // The approximate formulas only have to fall in a band: about ±0.1 m for Thomas and
            // about ±1.3 m for Andoyer.
            Assert.InRange( GeoUtil.DistanceWgs84Thomas( Flinders, Buninyong ), 54972.2, 54972.35 );
            Assert.InRange( GeoUtil.DistanceWgs84Andoyer( Flinders, Buninyong ), 54971, 54973.5 );
            // The UTM distance has to be within 0.1 % of the reference.
            Assert.InRange( GeoUtil.DistanceUtm( Flinders, Buninyong ), 54972 * 0.999, 54972 * 1.001 );
            // Two identical points give exactly 0.
            Assert.Equal( 0, GeoUtil.DistanceWgs84Vincenty( Flinders, Flinders, 1e-12, 100 ) );
        }

        [Fact]
        public void Bearing_and_direct_vincenty()
        {
            // Going due east along the equator gives a bearing of 90°.
            Assert.Equal( 90, GeoUtil.CalculateBearing( new Geopoint( 0, 0 ), new Geopoint( 1, 0 ) ), 6 );
            // The band lies around 306.87°, the initial bearing quoted above converted to degrees.
            Assert.InRange( GeoUtil.CalculateBearing( Flinders, Buninyong ), 306.7, 307.0 );
            // Starting at Flinders with that bearing and distance has to land on Buninyong to six
            // decimals of a degree.
            Geopoint gp = GeoUtil.GeodeticDirectVincenty( Flinders, 306 + 52 / 60.0 + 5.37 / 3600, 54972.271, 1e-12, 100 );
            Assert.Equal( Buninyong.Deg_lat, gp.Deg_lat, 6 );
            Assert.Equal( Buninyong.Deg_lon, gp.Deg_lon, 6 );
        }

        /// <summary>
        /// Each row gives longitude and latitude text, the form ParseCoo must detect, and the
        /// expected degrees. The rows cover plain decimals (a comma decimal included), degrees with
        /// decimal minutes, and degrees-minutes-seconds with E/N prefixes or W/S suffixes. W and S
        /// make the value negative, e.g. "8 30 00 W" gives −8.5.
        /// </summary>
        [Theory]
        [InlineData( "8.5", "46.25", GeoUtil.PositionType.deg, 8.5, 46.25 )]
        [InlineData( "008 30.000", "46 15.000", GeoUtil.PositionType.deg_min, 8.5, 46.25 )]
        [InlineData( "E008 30 00", "N46 15 00.0", GeoUtil.PositionType.deg_min_sec, 8.5, 46.25 )]
        [InlineData( "8 30 00 W", "46 15 S", GeoUtil.PositionType.deg_min_sec, -8.5, -46.25 )]
        [InlineData( "-8.5", "-46,25", GeoUtil.PositionType.deg, -8.5, -46.25 )]
        public void ParseCoo_reads_each_degree_form( string lon, string lat, GeoUtil.PositionType type, double x, double y )
        {
            GeoUtil.PositionType pt;
            // Null zone and altitude strings select degree parsing, and the detected form is
            // returned in pt.
            Geopoint gp = GeoUtil.ParseCoo( lon, lat, null, null, out pt );
            Assert.Equal( type, pt );
            Assert.Equal( x, gp.Deg_lon, 9 );
            Assert.Equal( y, gp.Deg_lat, 9 );
            // With no altitude given, GpsAltitude stays at short.MinValue.
            Assert.Equal( short.MinValue, gp.GpsAltitude );
        }

        [Fact]
        public void ParseCoo_reads_utm_and_refuses_bad_input()
        {
            GeoUtil.PositionType pt;
            // With a zone string, the pair is read as UTM easting and northing. These are the
            // values from the DegToUtm test, so they give back 9° E, 45° N, and the altitude
            // string is parsed as 1234.
            Geopoint gp = GeoUtil.ParseCoo( "500000", "4982950.4", "32T", "1234", out pt );
            Assert.Equal( GeoUtil.PositionType.utm, pt );
            Assert.Equal( 9, gp.Deg_lon, 5 );
            Assert.Equal( 45, gp.Deg_lat, 5 );
            Assert.Equal( 1234, gp.GpsAltitude );

            // Each bad input throws ApplicationException: text that is not a number, 61 minutes,
            // latitude 91, and an unknown zone 99Z.
            Assert.Throws<ApplicationException>( () => GeoUtil.ParseCoo( "abc", "46", null, null ) );
            Assert.Throws<ApplicationException>( () => GeoUtil.ParseCoo( "8 61 00", "46", null, null ) );
            Assert.Throws<ApplicationException>( () => GeoUtil.ParseCoo( "8", "91", null, null ) );
            Assert.Throws<ApplicationException>( () => GeoUtil.ParseCoo( "500000", "4982950", "99Z", null ) );
        }

        [Fact]
        public void ConvertCoord_is_read_back_by_ParseCoo()
        {
            // Each degree form is formatted, parsed back and detected as the same form. A
            // tolerance of 2e-5 degrees allows for the rounding of the text.
            foreach ( GeoUtil.PositionType pt in new[] { GeoUtil.PositionType.deg, GeoUtil.PositionType.deg_min, GeoUtil.PositionType.deg_min_sec } )
            {
                GeoUtil.PositionType found;
                Geopoint gp = GeoUtil.ParseCoo( GeoUtil.ConvertCoord( -8.123456, pt ), GeoUtil.ConvertCoord( 46.99999, pt ), null, null, out found );
                Assert.Equal( pt, found );
                Assert.Equal( -8.123456, gp.Deg_lon, 2e-5 );
                Assert.Equal( 46.99999, gp.Deg_lat, 2e-5 );
            }
            // 46.99999° is 46° 59.9994', that is 46° 59' 59.964", written with two decimals of
            // seconds.
            Assert.Equal( "46 59 59.96", GeoUtil.ConvertCoord( 46.99999, GeoUtil.PositionType.deg_min_sec ) );
        }

        [Fact]
        public void Waypoint_file_read_and_written_back()
        {
            // The BAD line has too few fields and is returned in bad. The header and the empty
            // line appear in neither list.
            string[] lines = {
                "$FormatGEO",
                "ACH001    N 47 26 41.77    E 011 43 17.87   1878  ACHENKIRCH Nord",
                "BAD       N 47 26",
                "",
                "LZ2       S 07 03 00.00    W 071 30 00.00    320",
            };
            string[] bad;
            List<Geopoint> wps = GeoUtil.ReadWptLinesGpsDumpGeoFormat( lines, out bad );
            Assert.Equal( new[] { "BAD       N 47 26" }, bad );
            Assert.Equal( 2, wps.Count );
            Assert.Equal( "ACH001", wps[0].Name );
            Assert.Equal( "ACHENKIRCH Nord", wps[0].Description );
            Assert.Equal( 1878, wps[0].GpsAltitude );
            // S and W give negative values: 71° 30' gives −71.5 and 07° 03' gives −7.05.
            Assert.Equal( -71.5, wps[1].Deg_lon, 9 );
            Assert.Equal( -7.05, wps[1].Deg_lat, 9 );

            // The written content is split on CRLF to read it back, and the description survives
            // the round trip.
            string content = GeoUtil.CreateGpsDumpGeoFileContent( wps );
            List<Geopoint> again = GeoUtil.ReadWptLinesGpsDumpGeoFormat( content.Split( new[] { "\r\n" }, StringSplitOptions.None ), out bad );
            Assert.Empty( bad );
            Assert.Equal( 2, again.Count );
            Assert.Equal( wps[0].Deg_lat, again[0].Deg_lat, 5 );
            Assert.Equal( wps[0].Deg_lon, again[0].Deg_lon, 5 );
            Assert.Equal( "ACHENKIRCH Nord", again[0].Description );

            // A UTM line holds name, zone with letter, easting, northing, altitude and
            // description. The line with x and y instead of coordinates is returned in bad.
            List<Geopoint> utm = GeoUtil.ReadWptLinesGpsDumpUtmFormat( new[] { "$FormatUTM", "T01 32T 500000 4982950 950 Start", "T02 32T x y 1" }, out bad );
            Assert.Single( utm );
            // 500000 in zone 32T gives 9° E to four decimals.
            Assert.Equal( 9, utm[0].Deg_lon, 4 );
            Assert.Single( bad );
        }

        [Fact]
        public void Cylinder_and_goal_line_crossings_are_interpolated()
        {
            // The centre is 9° E, 45° N, and every other point is an offset in metres within its
            // UTM grid.
            Geopoint c = new Geopoint( 9, 45 );
            byte zone = 0;
            char letter;
            double e, n;
            GeoUtil.DegToUtm( 9, 45, out e, out n, ref zone, out letter );
            DateTime t0 = new DateTime( 2024, 7, 1, 12, 0, 0 );
            // p0 is 2 km west at t0 and p1 is 2 km east 40 s later: a straight 4 km covered at 100
            // m/s.
            Geopoint p0 = new Geopoint( zone, letter, e - 2000, n ) { Time = new Time( t0, 0 ) };
            Geopoint p1 = new Geopoint( zone, letter, e + 2000, n ) { Time = new Time( t0.AddSeconds( 40 ), 0 ) };

            // With radius 1000 m the track reaches the edge after 1 km, that is after 10 s.
            Time t = GeoUtil.GetCylinderCrossingGpsTime( c, 1000, p0, p1 );
            Assert.Equal( 10, ( t.Utc_time - t0 ).TotalSeconds, 0 );
            // The second point is 1.5 km west and 100 m north, still about 1503 m from the centre,
            // so no crossing is found and the result is null.
            Assert.Null( GeoUtil.GetCylinderCrossingGpsTime( c, 1000, p0, new Geopoint( zone, letter, e - 1500, n + 100 ) { Time = p1.Time } ) );

            // Goal line at right angles to a leg from the south: a track northwards 100 m east
            // of the centre crosses it half way.
            Geopoint prev = new Geopoint( zone, letter, e, n - 5000 );
            // prev, 5 km south, sets the leg direction. 400 is half the line's length, as the 800
            // m check shows.
            Geopoint[] line = GeoUtil.GetGoalLine( prev, c, 400 );
            Assert.Equal( 800, GeoUtil.DistanceUtm( line[0], line[1] ), 1 );
            // q0 is 2 km south and q1 2 km north, both 100 m east, over the same 40 s. The track
            // meets the east-west line half way, after 20 s and 100 m from the centre.
            Geopoint q0 = new Geopoint( zone, letter, e + 100, n - 2000 ) { Time = p0.Time };
            Geopoint q1 = new Geopoint( zone, letter, e + 100, n + 2000 ) { Time = p1.Time };
            Geopoint cross = GeoUtil.GetLineCrossingGpsTime( prev, c, 400, q0, q1 );
            Assert.Equal( 20, ( cross.Time.Utc_time - t0 ).TotalSeconds, 0 );
            Assert.Equal( 100, GeoUtil.Distance( cross, c ), 0 );
            // A track ending 10 m short of the line gives no crossing.
            Assert.Null( GeoUtil.GetLineCrossingGpsTime( prev, c, 400, q0, new Geopoint( zone, letter, e + 100, n - 10 ) { Time = p1.Time } ) );
            // A track 500 m east passes beyond the line's 400 m half length, so no crossing is
            // found.
            Assert.Null( GeoUtil.GetLineCrossingGpsTime( prev, c, 400, new Geopoint( zone, letter, e + 500, n - 100 ) { Time = p0.Time }, new Geopoint( zone, letter, e + 500, n + 100 ) { Time = p1.Time } ) );
        }

        [Fact]
        public void Airspaces_loaded_from_openair_and_points_checked()
        {
            // The OpenAir file is read from the data folder next to the test binary.
            string path = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "data", "airspaces.txt" );
            List<Airspace> airspaces = AirspacesLoader.LoadAirspacesOpenAir( path );
            Assert.Equal( 3, airspaces.Count );
            Assert.Equal( "CTR ALPHA", airspaces[0].AN );
            Assert.Equal( 1981, airspaces[0].AH );
            Assert.Equal( 1000, airspaces[1].AL );
            Assert.Equal( 152, airspaces[2].AL );

            // IsPointInsideLateralLimits checks only the horizontal shape. The optional list
            // receives the airspaces that contain the point.
            AirspaceChecker checker = new AirspaceChecker( airspaces );
            List<Airspace> which = new List<Airspace>();
            Assert.True( checker.IsPointInsideLateralLimits( new Geopoint( 7.5, 46.5 ), which ) );
            Assert.Equal( "CTR ALPHA", which[0].AN );
            Assert.False( checker.IsPointInsideLateralLimits( new Geopoint( 6.5, 46.5 ) ) );
            // the circle of 2 NM and the arc-bounded sector
            Assert.True( checker.IsPointInsideLateralLimits( new Geopoint( 8.52, 47.0 ) ) );
            Assert.False( checker.IsPointInsideLateralLimits( new Geopoint( 8.56, 47.0 ) ) );
            Assert.True( checker.IsPointInsideLateralLimits( new Geopoint( 9.05, 46.05 ) ) );
            Assert.False( checker.IsPointInsideLateralLimits( new Geopoint( 8.95, 46.05 ) ) );

            // A flight through CTR ALPHA below its ceiling: points 1 and 2 are inside.
            Geopoint[] track = { new Geopoint( 6.9, 46.5 ), new Geopoint( 7.2, 46.6 ), new Geopoint( 7.8, 46.55 ), new Geopoint( 7.9, 45.9 ) };
            // All track points are set to GPS altitude 1500, with AT_GPS choosing that altitude
            // for the vertical check.
            foreach ( Geopoint gp in track ) gp.GpsAltitude = 1500;
            // The result lists runs of consecutive points inside any airspace, each as a pair of
            // first and last index.
            var ranges = checker.FindPtsIdRangesInsideAirspaces( track, AltitudeTypes.AT_GPS );
            Assert.Equal( new[] { new KeyValuePair<int, int>( 1, 2 ) }, ranges );

            // A straight flight through a square: neither the square nor the track's narrow box
            // holds a corner of the other, only their edges cross.
            Airspace square = new Airspace( new List<Geopoint> { new Geopoint( 7.5, 46.5 ), new Geopoint( 7.8, 46.5 ), new Geopoint( 7.8, 46.7 ), new Geopoint( 7.5, 46.7 ) }, "TMA SQUARE", "C", 1200, 2895 );
            // Points 1 (7.6° E) and 2 (7.7° E) lie within the square's longitudes and 0 and 3 lie
            // outside them. All four latitudes lie inside the square.
            track = new[] { new Geopoint( 7.4, 46.58 ), new Geopoint( 7.6, 46.59 ), new Geopoint( 7.7, 46.58 ), new Geopoint( 7.9, 46.59 ) };
            // 2000 lies between the square's two vertical limits, 1200 and 2895.
            foreach ( Geopoint gp in track ) gp.GpsAltitude = 2000;
            ranges = new AirspaceChecker( new List<Airspace> { square } ).FindPtsIdRangesInsideAirspaces( track, AltitudeTypes.AT_GPS );
            // The run (1, 2) has to be found even though only the edges cross.
            Assert.Equal( new[] { new KeyValuePair<int, int>( 1, 2 ) }, ranges );
        }
    }
}
