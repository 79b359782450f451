using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using WelviTro.QuaraVo;


namespace WelviTro.FsGeo
{
    /// <summary>
    /// Coordinate conversions (degrees, UTM), distances on the sphere and on the WGS84 ellipsoid,
    /// cylinder and goal-line geometry, and GpsDump waypoint files.
    /// </summary>
    public static class GeoUtil
    {
        /// <summary>
        /// The format in which a position is shown or was given. It is stored as a byte in the
        /// settings, so the order of the members stays as it is.
        /// </summary>
        public enum PositionType : byte { deg, deg_min, deg_min_sec, utm, BaseOnTurnpoints }

        /// <summary>
        /// A point in the UTM plane.
        /// </summary>
        public struct PointD
        {
            public double x, y;

            public PointD(double x, double y)
            {
                this.x = x;
                this.y = y;
            }
        }

        private static readonly NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;
        private const double K0 = 0.9996;
        private const string UTM_LETTERS = "CDEFGHJKLMNPQRSTUVWX";

        #region UTM

        /// <summary>
        /// Degrees to UTM. A zone of 0 on entry picks the zone of the point and returns it; any
        /// other zone is used as given, so that several points can share one grid.
        /// </summary>
        public static void DegToUtm(double lon, double lat, out double E, out double N, ref byte zone, out char letter)
        {
            if (zone == 0)
            {
                zone = (byte)Math.Min(60, Math.Max(1, (int)Math.Floor((lon + 180.0) / 6.0) + 1));
            }
            letter = UTM_LETTERS[Math.Min(UTM_LETTERS.Length - 1, Math.Max(0, (int)Math.Floor((lat + 80.0) / 8.0)))];

            double a = GeoConst.ellipsoidRadiusA;
            double e2 = GeoConst.EE2;
            double ep2 = e2 / (1 - e2);
            double phi = lat * GeoConst.DEG2RAD;
            double dlam = (lon - ((zone - 1) * 6 - 180 + 3)) * GeoConst.DEG2RAD;

            double sin = Math.Sin(phi), cos = Math.Cos(phi), tan = Math.Tan(phi);
            double nu = a / Math.Sqrt(1 - e2 * sin * sin);
            double T = tan * tan;
            double C = ep2 * cos * cos;
            double A = cos * dlam;
            double M = MeridianArc(phi);

            E = K0 * nu * (A + (1 - T + C) * Math.Pow(A, 3) / 6 + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * Math.Pow(A, 5) / 120) + GeoConst.FALSE_EASTING;
            N = K0 * (M + nu * tan * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * Math.Pow(A, 4) / 24 + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * Math.Pow(A, 6) / 720));
            if (lat < 0)
            {
                N += GeoConst.FALSE_NORTHING;
            }
        }

        /// <summary>
        /// UTM to degrees; a zone letter below 'N' is the southern hemisphere.
        /// </summary>
        public static void UtmToDeg(double E, double N, byte zone, char letter, out double lon, out double lat)
        {
            double a = GeoConst.ellipsoidRadiusA;
            double e2 = GeoConst.EE2;
            double ep2 = e2 / (1 - e2);
            double x = E - GeoConst.FALSE_EASTING;
            double y = char.ToUpper(letter) < 'N' ? N - GeoConst.FALSE_NORTHING : N;

            double mu = y / K0 / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            double phi1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu)
                + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * mu);

            double sin = Math.Sin(phi1), cos = Math.Cos(phi1), tan = Math.Tan(phi1);
            double nu = a / Math.Sqrt(1 - e2 * sin * sin);
            double T = tan * tan;
            double C = ep2 * cos * cos;
            double R = a * (1 - e2) / Math.Pow(1 - e2 * sin * sin, 1.5);
            double D = x / (nu * K0);

            lat = phi1 - (nu * tan / R) * (D * D / 2 - (5 + 3 * T + 10 * C - 4 * C * C - 9 * ep2) * Math.Pow(D, 4) / 24
                + (61 + 90 * T + 298 * C + 45 * T * T - 252 * ep2 - 3 * C * C) * Math.Pow(D, 6) / 720);
            lon = (D - (1 + 2 * T + C) * Math.Pow(D, 3) / 6 + (5 - 2 * C + 28 * T - 3 * C * C + 8 * ep2 + 24 * T * T) * Math.Pow(D, 5) / 120) / cos;

            lat *= GeoConst.RAD2DEG;
            lon = lon * GeoConst.RAD2DEG + ((zone - 1) * 6 - 180 + 3);
        }

        private static double MeridianArc(double phi)
        {
            double e2 = GeoConst.EE2, e4 = e2 * e2, e6 = e4 * e2;
            return GeoConst.ellipsoidRadiusA * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi
                - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * phi)
                + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * phi)
                - (35 * e6 / 3072) * Math.Sin(6 * phi));
        }

        private static PointD ToUtm(Geopoint gp, ref byte zone, out char letter)
        {
            PointD p;
            DegToUtm(gp.Deg_lon, gp.Deg_lat, out p.x, out p.y, ref zone, out letter);
            return p;
        }

        #endregion

        #region distances

        /// <summary>
        /// The distance in metres on the FAI sphere.
        /// </summary>
        public static double Distance(Geopoint a, Geopoint b)
        {
            return DistanceHaversine(a, b);
        }

        /// <summary>
        /// Haversine formula on the FAI sphere (radius 6371000 m).
        /// </summary>
        public static double DistanceHaversine(Geopoint a, Geopoint b)
        {
            double dlat = (b.Deg_lat - a.Deg_lat) * GeoConst.DEG2RAD;
            double dlon = (b.Deg_lon - a.Deg_lon) * GeoConst.DEG2RAD;
            double h = Math.Pow(Math.Sin(dlat / 2), 2) + Math.Cos(a.Deg_lat * GeoConst.DEG2RAD) * Math.Cos(b.Deg_lat * GeoConst.DEG2RAD) * Math.Pow(Math.Sin(dlon / 2), 2);
            return 2 * GeoConst.FAI_SPHERE_R * Math.Asin(Math.Min(1.0, Math.Sqrt(h)));
        }

        /// <summary>
        /// Both points in the UTM zone of a, then Pythagoras.
        /// </summary>
        public static double DistanceUtm(Geopoint a, Geopoint b)
        {
            byte zone = 0;
            char letter;
            PointD pa = ToUtm(a, ref zone, out letter);
            PointD pb = ToUtm(b, ref zone, out letter);
            return Math.Sqrt((pa.x - pb.x) * (pa.x - pb.x) + (pa.y - pb.y) * (pa.y - pb.y));
        }

        /// <summary>
        /// Andoyer's first-order approximation on the WGS84 ellipsoid.
        /// </summary>
        public static double DistanceWgs84Andoyer(Geopoint a, Geopoint b)
        {
            double f = GeoConst.ellipsoidFlatteningF;
            double F = (a.Deg_lat + b.Deg_lat) / 2 * GeoConst.DEG2RAD;
            double G = (a.Deg_lat - b.Deg_lat) / 2 * GeoConst.DEG2RAD;
            double l = (a.Deg_lon - b.Deg_lon) / 2 * GeoConst.DEG2RAD;
            double sG = Sq(Math.Sin(G)), cG = Sq(Math.Cos(G)), sF = Sq(Math.Sin(F)), cF = Sq(Math.Cos(F)), sl = Sq(Math.Sin(l)), cl = Sq(Math.Cos(l));
            double S = sG * cl + cF * sl;
            double C = cG * cl + sF * sl;
            if (S == 0)
            {
                return 0;
            }
            double w = Math.Atan(Math.Sqrt(S / C));
            double R = Math.Sqrt(S * C) / w;
            double D = 2 * w * GeoConst.ellipsoidRadiusA;
            double H1 = (3 * R - 1) / (2 * C);
            double H2 = (3 * R + 1) / (2 * S);
            return D * (1 + f * H1 * sF * cG - f * H2 * cF * sG);
        }

        /// <summary>
        /// Thomas' second-order approximation on the WGS84 ellipsoid.
        /// </summary>
        public static double DistanceWgs84Thomas(Geopoint a, Geopoint b)
        {
            double f = GeoConst.ellipsoidFlatteningF;
            double th1 = Math.Atan((1 - f) * Math.Tan(a.Deg_lat * GeoConst.DEG2RAD));
            double th2 = Math.Atan((1 - f) * Math.Tan(b.Deg_lat * GeoConst.DEG2RAD));
            double thm = (th1 + th2) / 2, dthm = (th2 - th1) / 2;
            double dlm = (b.Deg_lon - a.Deg_lon) * GeoConst.DEG2RAD / 2;
            double H = Sq(Math.Cos(thm)) - Sq(Math.Sin(dthm));
            double L = Sq(Math.Sin(dthm)) + H * Sq(Math.Sin(dlm));
            if (L == 0)
            {
                return 0;
            }
            double cosd = 1 - 2 * L;
            double d = Math.Acos(cosd);
            double U = 2 * Sq(Math.Sin(thm)) * Sq(Math.Cos(dthm)) / (1 - L);
            double V = 2 * Sq(Math.Sin(dthm)) * Sq(Math.Cos(thm)) / L;
            double X = U + V, Y = U - V;
            double T = d / Math.Sin(d);
            double D = 4 * T * T, E = 2 * cosd;
            double A = D * E, B = 2 * D;
            double C = T - (A - E) / 2;
            double n1 = X * (A + C * X), n2 = Y * (B + E * Y), n3 = D * X * Y;
            double d1 = f * (T * X - Y) / 4;
            double d2 = f * f / 64 * (n1 - n2 + n3);
            return GeoConst.ellipsoidRadiusA * Math.Sin(d) * (T - d1 + d2);
        }

        /// <summary>
        /// Vincenty's inverse formula on the WGS84 ellipsoid, iterated until lambda changes less
        /// than eps or max_iter is reached.
        /// </summary>
        public static double DistanceWgs84Vincenty(Geopoint p1, Geopoint p2, double eps, int max_iter)
        {
            double a = GeoConst.ellipsoidRadiusA, f = GeoConst.ellipsoidFlatteningF, b = GeoConst.ellipsoidRadiusB;
            double L = (p2.Deg_lon - p1.Deg_lon) * GeoConst.DEG2RAD;
            double U1 = Math.Atan((1 - f) * Math.Tan(p1.Deg_lat * GeoConst.DEG2RAD));
            double U2 = Math.Atan((1 - f) * Math.Tan(p2.Deg_lat * GeoConst.DEG2RAD));
            double sinU1 = Math.Sin(U1), cosU1 = Math.Cos(U1), sinU2 = Math.Sin(U2), cosU2 = Math.Cos(U2);
            double lambda = L, lambdaP;
            double sinSigma, cosSigma, sigma, cosSqAlpha, cos2SigmaM;
            int iter = 0;
            do
            {
                double sinL = Math.Sin(lambda), cosL = Math.Cos(lambda);
                sinSigma = Math.Sqrt(Sq(cosU2 * sinL) + Sq(cosU1 * sinU2 - sinU1 * cosU2 * cosL));
                if (sinSigma == 0)
                {
                    return 0;
                }
                cosSigma = sinU1 * sinU2 + cosU1 * cosU2 * cosL;
                sigma = Math.Atan2(sinSigma, cosSigma);
                double sinAlpha = cosU1 * cosU2 * sinL / sinSigma;
                cosSqAlpha = 1 - sinAlpha * sinAlpha;
                cos2SigmaM = cosSqAlpha != 0 ? cosSigma - 2 * sinU1 * sinU2 / cosSqAlpha : 0;
                double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
                lambdaP = lambda;
                lambda = L + (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));
            }
            while (Math.Abs(lambda - lambdaP) > eps && ++iter < max_iter);

            double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
            double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
            return b * A * (sigma - deltaSigma);
        }

        /// <summary>
        /// The initial great-circle bearing from one point to another, in degrees 0 to 360.
        /// </summary>
        public static double CalculateBearing(Geopoint from, Geopoint to)
        {
            double lat1 = from.Deg_lat * GeoConst.DEG2RAD, lat2 = to.Deg_lat * GeoConst.DEG2RAD;
            double dlon = (to.Deg_lon - from.Deg_lon) * GeoConst.DEG2RAD;
            double y = Math.Sin(dlon) * Math.Cos(lat2);
            double x = Math.Cos(lat1) * Math.Sin(lat2) - Math.Sin(lat1) * Math.Cos(lat2) * Math.Cos(dlon);
            return (Math.Atan2(y, x) * GeoConst.RAD2DEG + 360) % 360;
        }

        /// <summary>
        /// Vincenty's direct formula: the point at dist_m metres from start in the direction
        /// bearing (degrees) on the WGS84 ellipsoid.
        /// </summary>
        public static Geopoint GeodeticDirectVincenty(Geopoint start, double bearing, double dist_m, double eps, int max_iter)
        {
            double a = GeoConst.ellipsoidRadiusA, f = GeoConst.ellipsoidFlatteningF, b = GeoConst.ellipsoidRadiusB;
            double alpha1 = bearing * GeoConst.DEG2RAD;
            double sinAlpha1 = Math.Sin(alpha1), cosAlpha1 = Math.Cos(alpha1);
            double tanU1 = (1 - f) * Math.Tan(start.Deg_lat * GeoConst.DEG2RAD);
            double cosU1 = 1 / Math.Sqrt(1 + tanU1 * tanU1), sinU1 = tanU1 * cosU1;
            double sigma1 = Math.Atan2(tanU1, cosAlpha1);
            double sinAlpha = cosU1 * sinAlpha1;
            double cosSqAlpha = 1 - sinAlpha * sinAlpha;
            double uSq = cosSqAlpha * (a * a - b * b) / (b * b);
            double A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
            double B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));

            double sigma = dist_m / (b * A), sigmaP;
            double cos2SigmaM, sinSigma, cosSigma;
            int iter = 0;
            do
            {
                cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
                sinSigma = Math.Sin(sigma);
                cosSigma = Math.Cos(sigma);
                double deltaSigma = B * sinSigma * (cos2SigmaM + B / 4 * (cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)
                    - B / 6 * cos2SigmaM * (-3 + 4 * sinSigma * sinSigma) * (-3 + 4 * cos2SigmaM * cos2SigmaM)));
                sigmaP = sigma;
                sigma = dist_m / (b * A) + deltaSigma;
            }
            while (Math.Abs(sigma - sigmaP) > eps && ++iter < max_iter);

            sinSigma = Math.Sin(sigma);
            cosSigma = Math.Cos(sigma);
            cos2SigmaM = Math.Cos(2 * sigma1 + sigma);
            double tmp = sinU1 * sinSigma - cosU1 * cosSigma * cosAlpha1;
            double lat2 = Math.Atan2(sinU1 * cosSigma + cosU1 * sinSigma * cosAlpha1, (1 - f) * Math.Sqrt(sinAlpha * sinAlpha + tmp * tmp));
            double lambda = Math.Atan2(sinSigma * sinAlpha1, cosU1 * cosSigma - sinU1 * sinSigma * cosAlpha1);
            double C = f / 16 * cosSqAlpha * (4 + f * (4 - 3 * cosSqAlpha));
            double L = lambda - (1 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SigmaM + C * cosSigma * (-1 + 2 * cos2SigmaM * cos2SigmaM)));

            return new Geopoint(start.Deg_lon + L * GeoConst.RAD2DEG, lat2 * GeoConst.RAD2DEG);
        }

        private static double Sq(double v)
        {
            return v * v;
        }

        #endregion

        #region coordinates as text

        /// <summary>
        /// Formats a latitude or longitude in degrees, or a UTM easting or northing in metres. A
        /// negative value is south or west.
        /// </summary>
        public static string ConvertCoord(double v, PositionType pt)
        {
            string sign = v < 0 ? "-" : "";
            double abs = Math.Abs(v);
            int deg = (int)Math.Floor(abs);
            double min = (abs - deg) * 60;

            switch (pt)
            {
                case PositionType.utm:
                    return v.ToString("0", NFI);
                case PositionType.deg_min:
                    if (Math.Round(min, 3) >= 60) { deg++; min = 0; }
                    return string.Format(NFI, "{0}{1} {2:00.000}", sign, deg, min);
                case PositionType.deg_min_sec:
                    int m = (int)Math.Floor(min);
                    double sec = (min - m) * 60;
                    if (Math.Round(sec, 2) >= 60) { m++; sec = 0; }
                    if (m >= 60) { deg++; m = 0; }
                    return string.Format(NFI, "{0}{1} {2:00} {3:00.00}", sign, deg, m, sec);
                default:
                    return v.ToString("0.00000", NFI);
            }
        }

        /// <summary>
        /// Parses a position. With a UTM zone ("32T") lon and lat are the easting and northing;
        /// else each is D.D, D M.M or D M S.S, with S/N or W/E in front or behind, or negative for
        /// south and west. The format found is returned in pt. An altitude that is missing or
        /// cannot be read is short.MinValue.
        /// </summary>
        public static Geopoint ParseCoo(string lon, string lat, string utm_zone, string alt, out PositionType pt)
        {
            short altitude;
            if (!short.TryParse(alt, NumberStyles.Integer, NFI, out altitude))
            {
                altitude = short.MinValue;
            }

            if (!string.IsNullOrEmpty(utm_zone) && utm_zone.Trim().Length > 0)
            {
                string z = utm_zone.Trim().ToUpper();
                byte zone;
                double E, N;
                if (z.Length < 2 || !byte.TryParse(z.Substring(0, z.Length - 1), out zone) || zone < 1 || zone > 60
                    || UTM_LETTERS.IndexOf(z[z.Length - 1]) < 0
                    || !double.TryParse((lon ?? "").Trim(), NumberStyles.Float, NFI, out E)
                    || !double.TryParse((lat ?? "").Trim(), NumberStyles.Float, NFI, out N))
                {
                    throw new ApplicationException(string.Format("'{0} {1} {2}' is not a valid UTM position", utm_zone, lon, lat));
                }
                pt = PositionType.utm;
                Geopoint gp = new Geopoint(zone, z[z.Length - 1], E, N);
                gp.GpsAltitude = altitude;
                return gp;
            }

            PositionType pt_lon, pt_lat;
            double d_lon = ParseDegrees(lon, 'E', 'W', 180, out pt_lon);
            double d_lat = ParseDegrees(lat, 'N', 'S', 90, out pt_lat);
            pt = (PositionType)Math.Max((byte)pt_lon, (byte)pt_lat);
            return new Geopoint(d_lon, d_lat, altitude, null, null, null);
        }

        /// <summary>
        /// ParseCoo without the format found.
        /// </summary>
        public static Geopoint ParseCoo(string lon, string lat, string utm_zone, string alt)
        {
            PositionType pt;
            return ParseCoo(lon, lat, utm_zone, alt, out pt);
        }

        private static double ParseDegrees(string s, char positive, char negative, double max, out PositionType pt)
        {
            string t = (s ?? "").Trim().ToUpper().Replace(',', '.');
            int sign = 1;
            if (t.Length > 0 && (t[0] == positive || t[0] == negative))
            {
                sign = t[0] == negative ? -1 : 1;
                t = t.Substring(1);
            }
            else if (t.Length > 0 && (t[t.Length - 1] == positive || t[t.Length - 1] == negative))
            {
                sign = t[t.Length - 1] == negative ? -1 : 1;
                t = t.Substring(0, t.Length - 1);
            }
            t = t.Trim();
            if (t.StartsWith("-"))
            {
                sign = -sign;
                t = t.Substring(1);
            }

            string[] parts = t.Split(new char[] { ' ', ':', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            double[] v = new double[parts.Length];
            bool ok = parts.Length >= 1 && parts.Length <= 3;
            for (int i = 0; ok && i < parts.Length; i++)
            {
                ok = double.TryParse(parts[i], NumberStyles.AllowDecimalPoint, NFI, out v[i]) && (i == 0 || v[i] < 60);
            }
            double deg = ok ? v[0] + (v.Length > 1 ? v[1] / 60 : 0) + (v.Length > 2 ? v[2] / 3600 : 0) : 0;
            if (!ok || deg > max)
            {
                throw new ApplicationException(string.Format("'{0}' is not a valid coordinate", s));
            }
            pt = (PositionType)(parts.Length - 1);
            return sign * deg;
        }

        #endregion

        #region areas, circles and crossings

        /// <summary>
        /// n+1 points on the circle of r_m metres around c, from from_deg to to_deg (bearings,
        /// clockwise from north), calculated in the UTM zone of c.
        /// </summary>
        public static Geopoint[] CalcCircleUTM(Geopoint c, int r_m, double from_deg, double to_deg, int n)
        {
            byte zone = 0;
            char letter;
            PointD pc = ToUtm(c, ref zone, out letter);
            Geopoint[] pts = new Geopoint[n + 1];
            for (int i = 0; i <= n; i++)
            {
                double ang = (from_deg + (to_deg - from_deg) * i / n) * GeoConst.DEG2RAD;
                pts[i] = new Geopoint(zone, letter, pc.x + r_m * Math.Sin(ang), pc.y + r_m * Math.Cos(ang));
            }
            return pts;
        }

        /// <summary>
        /// The points of an arc around c from 'from' to 'to' (OpenAir DB), clockwise or not, one
        /// every 5 degrees at most. The radius is the distance from c to 'from'.
        /// </summary>
        public static Geopoint[] CalcArc(Geopoint c, Geopoint from, Geopoint to, bool clockwise)
        {
            byte zone = 0;
            char letter;
            PointD pc = ToUtm(c, ref zone, out letter);
            PointD pf = ToUtm(from, ref zone, out letter);
            PointD pt = ToUtm(to, ref zone, out letter);
            double r = Math.Sqrt(Sq(pf.x - pc.x) + Sq(pf.y - pc.y));
            double a_from = Math.Atan2(pf.x - pc.x, pf.y - pc.y) * GeoConst.RAD2DEG;
            double a_to = Math.Atan2(pt.x - pc.x, pt.y - pc.y) * GeoConst.RAD2DEG;
            double sweep = clockwise ? a_to - a_from : a_from - a_to;
            sweep = ((sweep % 360) + 360) % 360;
            int n = Math.Max(1, (int)Math.Ceiling(sweep / 5));

            List<Geopoint> pts = new List<Geopoint>();
            pts.Add(new Geopoint(from.Deg_lon, from.Deg_lat));
            for (int i = 1; i < n; i++)
            {
                double ang = (a_from + (clockwise ? 1 : -1) * sweep * i / n) * GeoConst.DEG2RAD;
                pts.Add(new Geopoint(zone, letter, pc.x + r * Math.Sin(ang), pc.y + r * Math.Cos(ang)));
            }
            pts.Add(new Geopoint(to.Deg_lon, to.Deg_lat));
            return pts.ToArray();
        }

        /// <summary>
        /// 1 when p lies inside the polygon (even-odd rule on longitude and latitude), else 0.
        /// </summary>
        public static int PointInPoly(Geopoint p, Geopoint[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
            {
                Geopoint a = poly[i], b = poly[j];
                if ((a.Deg_lat > p.Deg_lat) != (b.Deg_lat > p.Deg_lat)
                    && p.Deg_lon < (b.Deg_lon - a.Deg_lon) * (p.Deg_lat - a.Deg_lat) / (b.Deg_lat - a.Deg_lat) + a.Deg_lon)
                {
                    inside = !inside;
                }
            }
            return inside ? 1 : 0;
        }

        /// <summary>
        /// The bounding box of the points, widened by margin percent of its size on each side.
        /// Null when there are no points or the box has no width or no height.
        /// </summary>
        public static RectangularArea GetGeoArea(Geopoint[] pts, int margin = 0)
        {
            if (pts == null || pts.Length == 0)
            {
                return null;
            }
            double w = double.MaxValue, e = double.MinValue, s = double.MaxValue, n = double.MinValue;
            foreach (Geopoint gp in pts)
            {
                w = Math.Min(w, gp.Deg_lon);
                e = Math.Max(e, gp.Deg_lon);
                s = Math.Min(s, gp.Deg_lat);
                n = Math.Max(n, gp.Deg_lat);
            }
            if (w == e || s == n)
            {
                return null;
            }
            double dx = (e - w) * margin / 100.0, dy = (n - s) * margin / 100.0;
            return new RectangularArea(w - dx, n + dy, e + dx, s - dy);
        }

        /// <summary>
        /// True when both points lie within a centimetre or so of each other.
        /// </summary>
        public static bool IsSamePosition(Geopoint a, Geopoint b)
        {
            return Math.Abs(a.Deg_lat - b.Deg_lat) < 1e-7 && Math.Abs(a.Deg_lon - b.Deg_lon) < 1e-7;
        }

        /// <summary>
        /// The two ends of the goal line: through the goal centre, at right angles to the leg
        /// from prev_tp, radius metres to each side.
        /// </summary>
        public static Geopoint[] GetGoalLine(Geopoint prev_tp, Geopoint goal, int radius)
        {
            byte zone = 0;
            char letter;
            PointD g = ToUtm(goal, ref zone, out letter);
            PointD p = ToUtm(prev_tp, ref zone, out letter);
            double len = Math.Sqrt(Sq(g.x - p.x) + Sq(g.y - p.y));
            double ux = -(g.y - p.y) / len * radius, uy = (g.x - p.x) / len * radius;
            return new Geopoint[] { new Geopoint(zone, letter, g.x + ux, g.y + uy), new Geopoint(zone, letter, g.x - ux, g.y - uy) };
        }

        /// <summary>
        /// Where the track segment p0-p1 crosses the goal line, with the time (UTC, offset 0) and
        /// the GPS altitude interpolated between the two fixes. Null when it does not cross.
        /// </summary>
        public static Geopoint GetLineCrossingGpsTime(Geopoint prev_tp, Geopoint goal, int radius, Geopoint p0, Geopoint p1)
        {
            Geopoint[] line = GetGoalLine(prev_tp, goal, radius);
            byte zone = 0;
            char letter;
            PointD a = ToUtm(line[0], ref zone, out letter);
            PointD b = ToUtm(line[1], ref zone, out letter);
            PointD c = ToUtm(p0, ref zone, out letter);
            PointD d = ToUtm(p1, ref zone, out letter);

            double den = (b.x - a.x) * (d.y - c.y) - (b.y - a.y) * (d.x - c.x);
            if (den == 0)
            {
                return null;
            }
            double u = ((c.x - a.x) * (d.y - c.y) - (c.y - a.y) * (d.x - c.x)) / den;
            double t = ((c.x - a.x) * (b.y - a.y) - (c.y - a.y) * (b.x - a.x)) / den;
            if (u < 0 || u > 1 || t < 0 || t > 1)
            {
                return null;
            }
            Geopoint gp = new Geopoint(zone, letter, c.x + t * (d.x - c.x), c.y + t * (d.y - c.y));
            gp.Time = InterpolatedTime(p0, p1, t);
            gp.GpsAltitude = (short)Math.Round(p0.GpsAltitude + t * (p1.GpsAltitude - p0.GpsAltitude));
            return gp;
        }

        /// <summary>
        /// The time at which the track segment p0-p1 first crosses the circle of radius metres
        /// around c, interpolated between the two fixes (UTC, offset 0). Null when it does not.
        /// </summary>
        public static Time GetCylinderCrossingGpsTime(Geopoint c, int radius, Geopoint p0, Geopoint p1)
        {
            byte zone = 0;
            char letter;
            PointD pc = ToUtm(c, ref zone, out letter);
            PointD a = ToUtm(p0, ref zone, out letter);
            PointD b = ToUtm(p1, ref zone, out letter);
            double dx = b.x - a.x, dy = b.y - a.y, fx = a.x - pc.x, fy = a.y - pc.y;
            double qa = dx * dx + dy * dy, qb = 2 * (fx * dx + fy * dy), qc = fx * fx + fy * fy - (double)radius * radius;
            double disc = qb * qb - 4 * qa * qc;
            if (qa == 0 || disc < 0)
            {
                return null;
            }
            double sq = Math.Sqrt(disc);
            double t1 = (-qb - sq) / (2 * qa), t2 = (-qb + sq) / (2 * qa);
            double t = t1 >= 0 && t1 <= 1 ? t1 : t2;
            if (t < 0 || t > 1)
            {
                return null;
            }
            return InterpolatedTime(p0, p1, t);
        }

        private static Time InterpolatedTime(Geopoint p0, Geopoint p1, double t)
        {
            if (p0.Time == null || p1.Time == null)
            {
                return null;
            }
            long ticks = (long)((p1.Time.Utc_time - p0.Time.Utc_time).Ticks * t);
            return new Time(p0.Time.Utc_time.AddTicks(ticks), 0);
        }

        /// <summary>
        /// The point of segment a-b nearest to c; len_ab is the length of the segment.
        /// </summary>
        public static PointD GetNearestPointOnLineSegmentABfromC(PointD a, PointD b, PointD c, double len_ab)
        {
            if (len_ab == 0)
            {
                return a;
            }
            double t = ((c.x - a.x) * (b.x - a.x) + (c.y - a.y) * (b.y - a.y)) / (len_ab * len_ab);
            t = Math.Max(0, Math.Min(1, t));
            return new PointD(a.x + t * (b.x - a.x), a.y + t * (b.y - a.y));
        }

        #endregion

        #region GpsDump waypoint files

        /// <summary>
        /// Reads the lines of a GpsDump waypoint file in geographic format:
        /// "NAME N 46 48 39.00 E 010 12 45.12 1234 Description". Lines that cannot be read come
        /// back in bad; the header and empty lines are skipped.
        /// </summary>
        public static List<Geopoint> ReadWptLinesGpsDumpGeoFormat(string[] lines, out string[] bad)
        {
            return ReadWptLines(lines, 10, p => ParseCoo(p[5] + p[6] + " " + p[7] + " " + p[8], p[1] + p[2] + " " + p[3] + " " + p[4], null, p[9]), out bad);
        }

        /// <summary>
        /// Reads the lines of a GpsDump waypoint file in UTM format:
        /// "NAME 32T 0612345 5123456 1234 Description".
        /// </summary>
        public static List<Geopoint> ReadWptLinesGpsDumpUtmFormat(string[] lines, out string[] bad)
        {
            return ReadWptLines(lines, 5, p => ParseCoo(p[2], p[3], p[1], p[4]), out bad);
        }

        /// <summary>
        /// The name is the first field and the description all fields after the first n.
        /// </summary>
        private static List<Geopoint> ReadWptLines(string[] lines, int n, Func<string[], Geopoint> parse, out string[] bad)
        {
            List<Geopoint> wps = new List<Geopoint>();
            List<string> l_bad = new List<string>();
            foreach (string line in lines)
            {
                if (line.Trim().Length == 0 || line.Trim().StartsWith("$"))
                {
                    continue;
                }
                string[] p = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    if (p.Length < n) throw new ApplicationException();
                    Geopoint gp = parse(p);
                    gp.Name = p[0];
                    gp.Description = string.Join(" ", p, n, p.Length - n);
                    wps.Add(gp);
                }
                catch (ApplicationException)
                {
                    l_bad.Add(line);
                }
            }
            bad = l_bad.ToArray();
            return wps;
        }

        /// <summary>
        /// A GpsDump waypoint file in geographic format with the given points.
        /// </summary>
        public static string CreateGpsDumpGeoFileContent(List<Geopoint> gps)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("$FormatGEO\r\n");
            foreach (Geopoint gp in gps)
            {
                sb.AppendFormat(NFI, "{0,-10}{1} {2}    {3} {4}  {5,5}  {6}\r\n",
                    (gp.Name ?? "").Replace(' ', '_'),
                    gp.Deg_lat < 0 ? 'S' : 'N', ConvertCoord(Math.Abs(gp.Deg_lat), PositionType.deg_min_sec),
                    gp.Deg_lon < 0 ? 'W' : 'E', ConvertCoord(Math.Abs(gp.Deg_lon), PositionType.deg_min_sec),
                    gp.GpsAltitude == short.MinValue ? 0 : gp.GpsAltitude,
                    gp.Description);
            }
            return sb.ToString();
        }

        #endregion
    }
}
