namespace WelviTro.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Xml;
    using WelviTro.FsGeo;

    /// <summary>
    /// Builds the XML of test tasks: turnpoints given in km east and north of a base point
    /// (lon 9, lat 45), on 2024-07-01 at UTC+2.
    /// </summary>
    static class TaskBuilder
    {
        public const string Day = "2024-07-01";

        public static Geopoint At( double east_km, double north_km )
        {
            byte zone = 32;
            char letter;
            double e, n;
            GeoUtil.DegToUtm( 9, 45, out e, out n, ref zone, out letter );
            return new Geopoint( zone, letter, e + east_km * 1000, n + north_km * 1000 );
        }

        /// <summary>
        /// tps: east_km, north_km, radius_m per turnpoint; gates: local times "HH:mm".
        /// </summary>
        public static string TaskDefinition( int ss, int es, bool goal_line, double[,] tps, params string[] gates )
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat( "<FsTaskDefinition ss=\"{0}\" es=\"{1}\" goal=\"{2}\" groundstart=\"0\">", ss, es, goal_line ? "LINE" : "CIRCLE" );
            for ( int i = 0; i < tps.GetLength( 0 ); i++ )
            {
                Geopoint gp = At( tps[i, 0], tps[i, 1] );
                sb.AppendFormat( CultureInfo.InvariantCulture, "<FsTurnpoint id=\"T{0}\" lon=\"{1:0.0000000}\" lat=\"{2:0.0000000}\" altitude=\"500\" radius=\"{3}\" open=\"{4}T10:00:00+02:00\" close=\"{4}T19:00:00+02:00\"/>",
                    i + 1, gp.Deg_lon, gp.Deg_lat, tps[i, 2], Day );
            }
            foreach ( string g in gates )
            {
                sb.AppendFormat( "<FsStartGate open=\"{0}T{1}:00+02:00\"/>", Day, g );
            }
            sb.Append( "</FsTaskDefinition>" );
            return sb.ToString();
        }

        // Launch and start cylinder, a turnpoint 10 km east, goal 10 km north of that.
        public static readonly double[,] Triangle = { { 0, 0, 1000 }, { 10, 0, 400 }, { 10, 10, 400 } };

        /// <summary>
        /// A flight at 10 m/s on the Triangle task, fixes every 10 s (UTC): on the ground near
        /// launch from 09:50, east from 10:00 (leaves the start cylinder at 10:01:15, enters the
        /// turnpoint at 10:15:35), north from 10:16:20 (enters goal at 10:32:20.3), landing
        /// 10 km north or, when land_north_km is given, there. slow stretches the flying time.
        /// </summary>
        public static string Igc( double land_north_km = 10, double slow = 1 )
        {
            DateTime t0 = new DateTime( 2024, 7, 1, 10, 0, 0 );
            StringBuilder sb = new StringBuilder( "AXXX001\r\nHFDTE010724\r\n" );
            for ( int s = -600; s < 0; s += 10 ) Fix( sb, t0.AddSeconds( s ), 0.25, 0, 1500 );
            for ( int s = 0; s <= 980; s += 10 ) Fix( sb, t0.AddSeconds( s * slow ), 0.25 + 0.01 * s, 0, 1500 );
            int s_end = 980 + (int)( land_north_km * 100 );
            for ( int s = 990; s <= s_end; s += 10 ) Fix( sb, t0.AddSeconds( s * slow ), 10.05, 0.01 * ( s - 980 ), s == s_end ? 400 : 1000 );
            for ( int s = s_end + 10; s <= s_end + 180; s += 10 ) Fix( sb, t0.AddSeconds( s_end * slow + s - s_end ), 10.05, land_north_km, 400 );
            return sb.ToString();
        }

        static void Fix( StringBuilder sb, DateTime t, double east_km, double north_km, int alt )
        {
            Geopoint gp = At( east_km, north_km );
            sb.AppendFormat( CultureInfo.InvariantCulture, "B{0:HHmmss}{1}{2}A{3:00000}{3:00000}\r\n", t, Igc( gp.Deg_lat, 2, 'N' ), Igc( gp.Deg_lon, 3, 'E' ), alt );
        }

        static string Igc( double deg, int digits, char hemisphere )
        {
            int d = (int)deg;
            int mmm = (int)Math.Round( ( deg - d ) * 60000 );
            return d.ToString( new string( '0', digits ) ) + ( mmm / 1000 ).ToString( "00" ) + ( mmm % 1000 ).ToString( "000" ) + hemisphere;
        }

        public static XmlElement Element( string xml )
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml( xml );
            return xd.DocumentElement;
        }
    }
}
