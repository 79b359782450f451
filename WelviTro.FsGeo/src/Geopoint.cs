/*
 * Holds one waypoint: its position in degrees, time, name, description and several altitude
 * readings, plus static barometric helpers. The UTM constructors convert through GeoUtil, so only
 * degrees are stored. short.MinValue serves as the no-altitude value: CalculateQnhAltitude returns
 * it on bad input, and ToString prints no altitude for it. Pressure starts as NaN until it is set.
 */
using System;
using WelviTro.QuaraVo;


namespace WelviTro.FsGeo
{
    public class Geopoint
    {
        private double _deg_lon;
        private double _deg_lat;
        private Time _time;
        private short _gps_altitude;
        private short _baro_altitude;
        private short _qnh_altitude;
        private short _true_altitude;
        private string _name;
        private string _description;
        private float _pressure = float.NaN;

        public Time Time
        {
            get { return _time; }
            set { _time = value; }
        }

        /// <summary>
        /// Unknown keys, AT_NOT_SET and null all fall back to the GPS altitude; BaroAltitude is
        /// never returned here.
        /// </summary>
        public short GetAltitude(string type)
        {
            switch (type)
            {
                case AltitudeTypes.AT_GPS:
                    return GpsAltitude;
                case AltitudeTypes.AT_QNH:
                    return QnhAltitude;
                case AltitudeTypes.AT_TA:
                    return TrueAltitude;
                default:
                    return GpsAltitude;
            }
        }
        public short GpsAltitude
        {
            get { return _gps_altitude; }
            set { _gps_altitude = value; }
        }

        public short BaroAltitude
        {
            get { return _baro_altitude; }
            set { _baro_altitude = value; }
        }

        public float Pressure
        {
            get { return _pressure; }
            set { _pressure = value; }
        }

        public short QnhAltitude
        {
            get { return _qnh_altitude; }
            set { _qnh_altitude = value; }
        }

        /// <summary>
        /// Inverts the standard-atmosphere pressure formula against a QNH setting in hPa: a
        /// pressure equal to qnh_setting gives 0 m, and lower pressures give positive heights. A
        /// NaN input or a setting outside 900–1100 returns short.MinValue.
        /// </summary>
        public static short CalculateQnhAltitude(float pressure, float qnh_setting)
        {
            if (float.IsNaN(pressure) || float.IsNaN(qnh_setting) || qnh_setting < 900 || qnh_setting > 1100)
            {
                return short.MinValue;
            }
            else
            {
                // Convert.ToInt64 rounds to the nearest metre, with halves going to even, before
                // the narrowing cast.
                return (short)Convert.ToInt64(44330.766f * (1f - (float)Math.Exp((float)Math.Log(pressure/qnh_setting) * .19026667f)));
            }
         }

        public static float CalculatePressure(short baroAltitude)
        {
            // Gives standard-atmosphere pressure in hPa for a pressure altitude in metres: 0 gives
            // 1013.25, and 1000 gives about 898.7.
            return 1013.25F*(float) Math.Exp(5.255781f*(float) Math.Log(1f-0.0065f*baroAltitude/288.15f));
        }


        public short TrueAltitude
        {
            get { return _true_altitude; }
            set { _true_altitude = value; }
        }

        public enum Direction : sbyte { LEFT = -1, RIGHT = +1 }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public Geopoint(double deg_lon, double deg_lat, short altitude, Time time, string name, string description)
        {
            _deg_lon = deg_lon;
            _deg_lat = deg_lat;
            _gps_altitude = altitude;
            _name = name;
            _description = description;
            _time = time;
        }

        public Geopoint(byte utm_zone_lon, char utm_zone_lat, double utm_lon, double utm_lat, short altitude, Time time, string name, string description)
        {
            GeoUtil.UtmToDeg(utm_lon, utm_lat, utm_zone_lon, utm_zone_lat, out _deg_lon, out _deg_lat);
            _gps_altitude = altitude;
            _name = name;
            _description = description;
            _time = time;
        }

        /// <summary>
        /// Only the position is set, so the altitudes are 0 and ToString prints 0 rather than
        /// leaving the altitude blank.
        /// </summary>
        public Geopoint(byte utm_zone_lon, char utm_zone_lat, double utm_lon, double utm_lat)
        {
            GeoUtil.UtmToDeg(utm_lon, utm_lat, utm_zone_lon, utm_zone_lat, out _deg_lon, out _deg_lat);
        }

        public Geopoint(double deg_lon, double deg_lat)
        {
            _deg_lon = deg_lon;
            _deg_lat = deg_lat;
        }

        public double Deg_lon
        {
            get { return _deg_lon; }
            set { _deg_lon = value; }
        }

        public double Deg_lat
        {
            get { return _deg_lat; }
            set { _deg_lat = value; }
        }

        public override string ToString()
        {
            // The altitude is right-aligned in 5 characters, or empty for short.MinValue; a null
            // name becomes empty, and any other name is padded to 8.
            string alt = GpsAltitude != short.MinValue ? GpsAltitude.ToString().PadLeft(5) : "";
            // Latitude is printed before longitude, for example 47.12345 then 008.12345.
            return String.Format("{0} GPS: {3} {1:00.00000} {2:000.00000} {4}", (Name != null ? Name.PadRight(8) : ""), Deg_lat, Deg_lon, alt, Description);
        }
    }
}
