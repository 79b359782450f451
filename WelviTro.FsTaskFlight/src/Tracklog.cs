/*
 * Holds a flight's fixes as an array of Geopoints, built only by parsing a KML export or an IGC
 * file, and answers queries on them: altitude maxima, bounding area and nearest fix by position or
 * time. Both parsers give each fix a position, GPS and barometric altitudes and a time. They also
 * derive a pressure from barometric altitude and a true altitude from one TrueAltitude instance
 * fed fix by fix in order. HasBaroAlt and HasGPSAlt turn true on the first nonzero reading, and
 * the per-fix derivations check them as parsing proceeds. The time queries assume fixes in time
 * order.
 */
using System;
using System.Collections.Generic;
using WelviTro.FsGeo;
using System.Xml;
using WelviTro.QuaraVo;

namespace WelviTro.FsTaskFlight
{
    public class Tracklog : WelviTro.IfSfInterface.ITracklog
    {
        /// <summary>
        /// _points stays null until a parser or the Points setter assigns it. The altitude members
        /// and NoOfPoints throw on null, while GeoArea and the nearest-point methods check for it.
        /// </summary>
        private Geopoint[] _points;
        /// <summary>
        /// Set only from a KML log's distance_open placemark; it stays 0 for IGC logs and when that
        /// placemark is missing or malformed.
        /// </summary>
        private double _open_distance;
        /// <summary>
        /// Each altitude flag turns true on the first nonzero reading and parsing never resets it;
        /// the setters let callers override it.
        /// </summary>
        private bool _has_baro_altitude;
        private bool _has_gps_altitude;
        public bool HasBaroAlt { get { return _has_baro_altitude; } set { _has_baro_altitude = value; } }
        public bool HasGPSAlt { get { return _has_gps_altitude; } set { _has_gps_altitude = value; } }
        public double Open_distance { get { return _open_distance; } }
        public Geopoint[] Points { get { return _points; } set { _points = value; } }
        internal int NoOfPoints { get { return _points.Length; } }
        
        /// <summary>
        /// Null when there are no fixes; otherwise GeoUtil.GetGeoArea over all fixes with the
        /// argument 5 as given.
        /// </summary>
        public RectangularArea GeoArea
        {
            get
            {
                RectangularArea area = null;
                if (_points != null && _points.Length > 0)
                {
                    area = GeoUtil.GetGeoArea(_points, 5);
                }
                return area;
            }
        }
        
        /// <summary>
        /// Scans GpsAltitude; starting at 0 means a log with only negative altitudes reports 0.
        /// </summary>
        public int MaxAltitude
        {
            get
            {
                int max = 0;
                for (int i = 0; i < _points.Length; i++)
                {
                    if (_points[i].GpsAltitude > max) { max = _points[i].GpsAltitude; }
                }
                return max;
            }
        }
        /// <summary>
        /// The same scan over GpsAltitude as MaxAltitude.
        /// </summary>
        public int MaxAltitudeGPS
        {
            get
            {
                int max = 0;
                for (int i = 0; i < _points.Length; i++)
                {
                    if (_points[i].GpsAltitude > max) { max = _points[i].GpsAltitude; }
                }
                return max;
            }
        }
        /// <summary>
        /// Converts each fix's stored pressure to an altitude for the given QNH and keeps the
        /// maximum, truncated to int. Fixes parsed before the first nonzero barometric reading keep
        /// their default pressure.
        /// </summary>
        public int MaxAltitudeQNH(decimal qnh_setting)
        {
            int max = 0;
            for (int i = 0; i < _points.Length; i++)
            {
                int qnh_alt_i = (int)(Geopoint.CalculateQnhAltitude(_points[i].Pressure, (float)qnh_setting));
                if (qnh_alt_i > max) { max = qnh_alt_i; }
            }
            return max;
        }
        /// <summary>
        /// Maximum of TrueAltitude, which the parsers fill only once both barometric and GPS
        /// altitude have been seen.
        /// </summary>
        public int MaxAltitudeTA
        {
            get
            {
                int max = 0;
                for (int i = 0; i < _points.Length; i++)
                {
                    int ta_alt_i = (int)(_points[i].TrueAltitude);
                    if (ta_alt_i > max) { max = ta_alt_i; }
                }
                return max;
            }
        }

        /// <summary>
        /// Private, so a Tracklog comes only from the static parsers.
        /// </summary>
        private Tracklog() { }
        /// <summary>
        /// Throws ApplicationException naming the XPath when the track placemark, its Metadata,
        /// LineString, coordinates, FsInfo or SecondsFromTimeOfFirstPoint element is absent. It
        /// also throws when time_of_first_point does not parse and when fewer than two time entries
        /// are found.
        /// </summary>
        public static Tracklog ParseKmlLog(string xml)
        {
            Tracklog log = new Tracklog();

            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // text.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            TrueAltitude true_altitude = new TrueAltitude();

            // The open distance is the distance between exactly two coordinate tuples; other
            // counts, or any failure inside the try, leave it at 0.
            XmlElement xel_open_distance = doc.SelectSingleNode("//Placemark[Metadata[@type='distance_open']]") as XmlElement;
            if (xel_open_distance != null)
            {
                XmlElement xel_coosys = xel_open_distance.SelectSingleNode("LineString/coordinates") as XmlElement;
                if (xel_coosys != null)
                {
                    string[] dist_gl_points = xel_coosys.InnerText.Split(new char[] { ' ', '\n', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    if (dist_gl_points.Length == 2)
                    {
                        string[] s1 = dist_gl_points[0].Split(',');
                        try
                        {
                            Geopoint p1 = GeoUtil.ParseCoo(s1[0], s1[1], null, null);

                            string[] s2 = dist_gl_points[1].Split(',');
                            Geopoint p2 = GeoUtil.ParseCoo(s2[0], s2[1], null, null);

                            log._open_distance = GeoUtil.Distance(p1, p2);
                        }
                        catch
                        {
                        }
                    }
                }
            }

            string xPath;
            
            xPath = "//Placemark[Metadata[@type='track']]";
            XmlElement placemarkElement = doc.SelectSingleNode(xPath) as XmlElement;
            if (placemarkElement == null)
            {
                throw new ApplicationException("'" + xPath + "' not found");
            }

            xPath = "Metadata";
            XmlElement metadataElement = placemarkElement.SelectSingleNode(xPath) as XmlElement;
            if (metadataElement == null)
            {
                throw new ApplicationException("'" + xPath + "' not found");
            }

            // The v attribute is the exporter version string used for the pressure-altitude check
            // below.
            string gpsDumpVer = metadataElement.GetAttribute("v");

            xPath = "LineString";
            XmlNodeList lineStringElementList = placemarkElement.SelectNodes(xPath);
            if (lineStringElementList.Count == 0)
            {
                throw new ApplicationException("'" + xPath + "' not found");
            }
            // Only the first LineString of the track placemark is read.
            XmlElement lineElement = lineStringElementList[0] as XmlElement;

            xPath = "coordinates";
            XmlElement coordElement = lineElement.SelectSingleNode(xPath) as XmlElement;
            if (coordElement == null)
            {
                throw new ApplicationException("'" + xPath + "' not found");
            }

            xPath = "Metadata/FsInfo";
            XmlElement fsInfoElement = placemarkElement.SelectSingleNode(xPath) as XmlElement;
            if (fsInfoElement == null)
            {
                throw new ApplicationException("'" + xPath + "' not found");
            }

            xPath = "SecondsFromTimeOfFirstPoint";
            XmlElement secElement = fsInfoElement.SelectSingleNode(xPath) as XmlElement;
            if (secElement == null)
            {
                throw new ApplicationException("'" + xPath + "' not found");
            }

            xPath = "PressureAltitude";
            // Pressure altitude is optional; without it fixes get no barometric altitude.
            XmlElement pressElement = fsInfoElement.SelectSingleNode(xPath) as XmlElement;

            Time time_of_first_point;
            if (!Time.ParseTime(fsInfoElement.GetAttribute("time_of_first_point"), false, out time_of_first_point))
            {
                throw new ApplicationException("Invalid time in attribute time_of_first_point: '" + fsInfoElement.GetAttribute("time_of_first_point") + "'");
            }

            // Times are seconds from the first fix, separated by '|' or whitespace; coordinates
            // are whitespace-separated comma tuples.
            string[] sec = secElement.InnerText.Split(new char[] { '|', ' ', '\n', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            string[] coordinates = coordElement.InnerText.Split(new char[] { ' ', '\n', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            string[] altPressStr = null;
            int noAltPressVals = 0;
            if (pressElement != null && pressElement.InnerText.Trim().Length > 0)
            {
                altPressStr = pressElement.InnerText.Split(new char[] { '|', ' ', '\n', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                noAltPressVals = altPressStr.Length;

                // Go over pressure altitude, since 4.34 have a bug that makes it saved as '0' for all values
                if (gpsDumpVer.CompareTo("4.35") < 0)
                {
                    // The version test is an ordinary string comparison. When every value is the
                    // text "0", the series is discarded as if absent, so HasBaroAlt stays false.
                    bool noZeroValFound = false;
                    for (int i = 0; i < noAltPressVals; i++)
                    {
                        if (altPressStr[i] != "0")
                        {
                            noZeroValFound = true;
                            break;
                        }
                    }
                    if (!noZeroValFound)
                    {
                        altPressStr = null;
                        noAltPressVals = 0;
                    }
                }
            }

            // The fix count comes from the time list. coordinates must have at least as many
            // entries, each with two comma fields, or indexing throws.
            int noOfPoints = sec.Length;

            if (noOfPoints < 2)
            {
                throw new ApplicationException("Tracklog to short (less than two point)!");
            }

            log._points = new Geopoint[sec.Length];

            for (int i = 0; i < noOfPoints; i++)
            {
                string[] s = coordinates[i].Split(',');
                Geopoint gp = GeoUtil.ParseCoo(s[0], s[1], null, null);

                short _temp_short;
                // A third coordinate field is the GPS altitude; a value that does not parse as a
                // short is ignored and the default stays.
                if (s.Length > 2)
                {
                    if (short.TryParse(s[2], out _temp_short))
                    {
                        gp.GpsAltitude = _temp_short;
                        if (_temp_short != 0) log.HasGPSAlt = true;
                    }
                }
                // Pressure values are matched to fixes by position; fixes beyond their count get
                // none.
                if (i < noAltPressVals)
                {
                    if (short.TryParse(altPressStr[i], out _temp_short))
                    {
                        gp.BaroAltitude = _temp_short;
                        if (_temp_short != 0) log.HasBaroAlt = true;
                    }
                }

                // Each fix time is the first-fix UTC time plus its seconds; e.g. a first fix at
                // 10:00:00 and "90.5" give 10:01:30.5. The UTC offset is carried over only when
                // known.
                if (time_of_first_point.Utc_offset_known)
                {
                    gp.Time = new Time(time_of_first_point.Utc_time.AddSeconds(double.Parse(sec[i])), time_of_first_point.Utc_offset);
                }
                else
                {
                    gp.Time = new Time(time_of_first_point.Utc_time.AddSeconds(double.Parse(sec[i])));
                }

                // Pressure comes from the standard-atmosphere barometric formula. Since HasBaroAlt
                // is checked per fix, fixes before the first nonzero reading get none, while later
                // zero readings give 1013.25.
                if (log.HasBaroAlt)
                {
                    gp.Pressure = 1013.25f * (float)Math.Exp(5.255781f * (float)Math.Log(1f - (0.0065f * gp.BaroAltitude) / 288.15f));
                }

                // With both flags set, a fix with GPS altitude 0 asks getTrueAltitude from
                // pressure alone; any other passes time in seconds, pressure and GPS altitude to
                // add on the shared instance.
                if (log.HasBaroAlt && log.HasGPSAlt)
                {
                    float pressAlt;
                    if (gp.GpsAltitude == 0.0)
                    {
                        pressAlt = true_altitude.getTrueAltitude(gp.Pressure);
                    }
                    else
                    {
                        pressAlt = true_altitude.add(gp.Time.Seconds, gp.Pressure, gp.GpsAltitude);
                    }
                    gp.TrueAltitude = (short)pressAlt;
                }

                log._points[i] = gp;
            }
            return log;
        }
        /// <summary>
        /// Public entry for IGC text; it matches what ParseLog does for text that does not start
        /// with '&lt;'.
        /// </summary>
        public static Tracklog ParseIgcLog(string igc_log)
        {
            return ParseIgcLogX(igc_log);
        }


        /// <summary>
        /// Chooses the parser by the first character only: '&lt;' means KML and anything else IGC,
        /// with no trimming of leading whitespace.
        /// </summary>
        public static Tracklog ParseLog(string log)
        {
            if (log.StartsWith("<"))
            {
                return ParseKmlLog(log);
            }
            else
            {
                return ParseIgcLogX(log);
            }
        }

        /// <summary>
        /// Reads only HFDTE date headers and B fix records and ignores other lines. Unlike the KML
        /// parser it does not check the fix count, so the result can hold zero or one fix.
        /// </summary>
        private static Tracklog ParseIgcLogX(string igc_log)
        {
            Tracklog log = new Tracklog();
            TrueAltitude true_altitude = new TrueAltitude();
            string igc_text = igc_log;
            // Splitting on both CR and LF with empty entries removed accepts either line ending.
            string[] lines = igc_text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            List<Geopoint> gpl = new List<Geopoint>();
            int date = 0;
            int month = 0;
            int year = 0;
            Time last_time = null;
            foreach (string line in lines)
            {
                // Both header forms hold day, month and two-digit year, read as 2000 plus the
                // year. The longer HFDTEDATE: prefix is tested first because it also starts with
                // HFDTE.
                if (line.StartsWith("HFDTEDATE:"))
                {
                    int.TryParse(line.Substring(10, 2), out date);
                    int.TryParse(line.Substring(12, 2), out month);
                    int.TryParse(line.Substring(14, 2), out year);
                    year = 2000 + year;
                }
                else if (line.StartsWith("HFDTE"))
                {
                    int.TryParse(line.Substring(5, 2), out date);
                    int.TryParse(line.Substring(7, 2), out month);
                    int.TryParse(line.Substring(9, 2), out year);
                    year = 2000 + year;
                }
                else if (line.StartsWith("B"))
                {
                    // TryParse writes 0 on failure, so unparsable time digits become 0.
                    int hh = 1;
                    int mm = 1;
                    int ss = 1;
                    int.TryParse(line.Substring(1, 2), out hh);
                    int.TryParse(line.Substring(3, 2), out mm);
                    int.TryParse(line.Substring(5, 2), out ss);
                    // A B record before any date header builds a DateTime with zero day, month and
                    // year, which the constructor rejects by throwing.
                    Time time = new Time(new DateTime(year, month, date, hh, mm, ss));

                    // A time more than an hour before the previous fix is moved to the next day,
                    // e.g. previous 23:59:58 and current 00:00:03. A time equal to the previous
                    // one, or up to an hour before it, is dropped.
                    if (last_time != null)
                    {
                        if (time.Utc_time.AddHours(1) < last_time.Utc_time)
                        {
                            time.Utc_time = time.Utc_time.AddDays(1);
                        }
                        else if (time.Utc_time <= last_time.Utc_time)
                        {
                            continue;
                        }
                    }
                    // last_time holds the adjusted time, so later fixes compare against the
                    // rolled-over day.
                    last_time = time;
                    
                    // Latitude DDMMmmm and its hemisphere sit at 7–14, longitude DDDMMmmm and its
                    // hemisphere at 15–23. Degrees plus minutes/60 give decimal degrees, e.g.
                    // 4612345N gives 46 + 12.345/60 = 46.20575.
                    int deg = 0;
                    int min1 = 0;
                    int min2 = 0;
                    char ns = 'x';
                    double lat;
                    double lon;
                    int.TryParse(line.Substring(7, 2), out deg);
                    int.TryParse(line.Substring(9, 2), out min1);
                    int.TryParse(line.Substring(11, 3), out min2);
                    char.TryParse(line.Substring(14, 1), out ns);
                    lat = deg + (min1 + min2 / 1000.0) / 60.0;
                    // Any character other than 'N' (or 'E' below), including one that failed to
                    // parse, makes the value negative.
                    if (ns != 'N') lat *= -1;

                    int.TryParse(line.Substring(15, 3), out deg);
                    int.TryParse(line.Substring(18, 2), out min1);
                    int.TryParse(line.Substring(20, 3), out min2);
                    char.TryParse(line.Substring(23, 1), out ns);
                    lon = deg + (min1 + min2 / 1000.0) / 60.0;
                    if (ns != 'E') lon *= -1;

                    Geopoint gp = new Geopoint(lon, lat);
                    short alt;
                    // Barometric altitude sits at 25–29 and GPS altitude at 30–34, five characters
                    // each; a record shorter than 35 characters makes Substring throw.
                    short.TryParse(line.Substring(25, 5), out alt);
                    gp.BaroAltitude = alt;
                    if (alt != 0) log.HasBaroAlt = true;

                    short.TryParse(line.Substring(30, 5), out alt);
                    gp.GpsAltitude = alt;
                    if (alt != 0) log.HasGPSAlt = true;

                    if (log.HasBaroAlt)
                    {
                        gp.Pressure = 1013.25f * (float)Math.Exp(5.255781f * (float)Math.Log(1f - (0.0065f * gp.BaroAltitude) / 288.15f));
                    }

                    if (log.HasBaroAlt && log.HasGPSAlt)
                    {
                        // Seconds of day come from the raw hh:mm:ss, so after midnight they
                        // restart from 0 even when the date rolled over.
                        int sec = hh * 3600 + mm * 60 + ss;
                        float pressAlt;
                        if (gp.GpsAltitude == 0.0)
                        {
                            pressAlt = true_altitude.getTrueAltitude(gp.Pressure);
                        }
                        else
                        {
                            pressAlt = true_altitude.add(sec, gp.Pressure, gp.GpsAltitude);
                        }
                        gp.TrueAltitude = (short)pressAlt;
                    }

                    gp.Time = time;
                    gpl.Add(gp);
                }
            }

            log._points = gpl.ToArray();
            return log;
        }

        /// <summary>
        /// Linear scan for the fix closest to gp; ties keep the earlier fix, and if no distance
        /// falls below the 99999999 starting bound the first fix is returned.
        /// </summary>
        public Geopoint NearestPoint(Geopoint gp)
        {
            if (_points == null || _points.Length == 0)
            {
                return null;
            }
            else
            {
                double best_dist = 99999999d;
                double current_dist = 0;
                int best_idx = 0;
                for (int i = 0; i < _points.Length; i++)
                {
                    current_dist = GeoUtil.Distance(gp, _points[i]);
                    if (current_dist < best_dist)
                    {
                        best_dist = current_dist;
                        best_idx = i;
                    }
                }
                return _points[best_idx];
            }
        }
        /// <summary>
        /// Same scan returning the index: -1 when there are no fixes, and also -1 when every
        /// distance is at least the starting bound.
        /// </summary>
        public int NearestPointIdx(Geopoint gp)
        {
            int best_idx = -1;
            if (_points == null || _points.Length == 0)
            {
                return best_idx;
            }
            else
            {
                double best_dist = 99999999d;
                double current_dist = 0;
                for (int i = 0; i < _points.Length; i++)
                {
                    current_dist = GeoUtil.Distance(gp, _points[i]);
                    if (current_dist < best_dist)
                    {
                        best_dist = current_dist;
                        best_idx = i;
                    }
                }
                return best_idx;
            }
        }

        /// <summary>
        /// Returns the first fix at or after t, or the last fix when all are earlier; e.g. fixes at
        /// 10:00:00 and 10:00:10 with t 10:00:05 give the second.
        /// </summary>
        public Geopoint NearestPoint(Time t)
        {
            if (_points == null || _points.Length == 0)
            {
                return null;
            }
            else
            {
                int i = 0;
                while (i < _points.Length)
                {
                    if (_points[i].Time.Utc_time.Ticks >= t.Utc_time.Ticks) { break; }
                    i++;
                }
                if (i == _points.Length) i--;
                return _points[i];
            }
        }

        /// <summary>
        /// Index form of the time search; -1 only when there are no fixes.
        /// </summary>
        public int NearestPointIdx(Time t)
        {
            if (_points == null || _points.Length == 0)
            {
                return -1;
            }
            else
            {
                int i = 0;
                while (i < _points.Length)
                {
                    if (_points[i].Time.Utc_time.Ticks >= t.Utc_time.Ticks) { break; }
                    i++;
                }
                if (i == _points.Length) i--;
                return i;
            }
        }
    }
}
