namespace WelviTro.Tests
{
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

        public static XmlElement Element( string xml )
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml( xml );
            return xd.DocumentElement;
        }
    }
}
