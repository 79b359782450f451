using System;
using System.Collections.Generic;
using WelviTro.FsGeo;
using WelviTro.QuaraVo;

namespace WelviTro.FsAirspaces
{
    /// <summary>
    /// One OpenAir airspace: name, class, lower and upper limit in metres and the boundary points
    /// in the order they were added.
    /// </summary>
    public class Airspace
    {
        string _an, _ac;
        double _al, _ah;
        List<Geopoint> _dp;
        RectangularArea _rectArea;

        /// <summary>
        /// Called after every change to the boundary list so the bounding rectangle always matches
        /// the points added so far.
        /// </summary>
        void RecalcBoundingBox()
        {
            _rectArea = GeoUtil.GetGeoArea(_dp.ToArray());
            // This can be null if either _dp is empty (consider it the WHOLE rect)
            // or if a poly consists of only three points, which are all in a horizontal line
            // In the latter case make it a point.
            if (null == _rectArea)
                _rectArea = new RectangularArea(new Geopoint(-180, 0));
        }
        /// <summary>
        /// al and ah are in meters
        /// </summary>
        public Airspace(string an = "", string ac = "", double al=0, double ah=double.MaxValue)
        {
            _an = an;
            _ac = ac;
            _al = al;
            _ah = ah;
            _dp = new List<Geopoint>();
            RecalcBoundingBox();
        }
        /// <summary>
        /// The passed list is kept as is, not copied, so later changes by the caller also change
        /// this boundary.
        /// </summary>
        public Airspace(List<Geopoint> dp, string an = "", string ac = "", double al = 0, double ah = double.MaxValue)
        {
            _an = an;
            _ac = ac;
            _al = al;
            _ah = ah;
            _dp = dp;
            RecalcBoundingBox();
        }

        public double AL
        {
            get
            {
                return _al;
            }
            set
            {
                _al = value;
            }
        }
        public double AH
        {
            get
            {
                return _ah;
            }
            set
            {
                _ah = value;
            }
        }
        public string AN
        {
            get
            {
                return _an;
            }
            set
            {
                _an = value;
            }
        }
        public string AC
        {
            get
            {
                return _ac;
            }
            set
            {
                _ac = value;
            }
        }
        /// <summary>
        /// Reading this property closes the polygon by appending the first point again when the
        /// last differs, so the stored list grows by one point on the first read after an open
        /// boundary.
        /// </summary>
        public List<Geopoint> DP
        {
            get
            {
                // Guards a null list passed to the second constructor; the Add methods do not have
                // this guard.
                if (null == _dp)
                    _dp = new List<Geopoint>();
                // close the polygon if it isn't
                if (_dp.Count > 1 && _dp[0] != _dp[_dp.Count - 1])
                    _dp.Add(_dp[0]);
                return _dp; ;
            }
        }
        public void AddDP(Geopoint gp)
        {
            _dp.Add(gp);
            RecalcBoundingBox();
        }
        public void AddDC(Geopoint gp, double r_nm)
        {
            // Converts nautical miles to whole metres before building the circle, e.g. 2.5 NM
            // gives (int)4630.0 = 4630 m; the fraction of a metre is dropped.
            Geopoint[] arrDP = GeoUtil.CalcCircleUTM(gp, (int)(r_nm * GeoConst.NAUTICAL_MILE), 0, 360, 60);
            _dp.AddRange(arrDP);
            RecalcBoundingBox();
        }
        public void AddDB(Geopoint gp_c, Geopoint gp_f, Geopoint gp_t, bool clockwise)
        {
            Geopoint[] arrDP = GeoUtil.CalcArc(gp_c, gp_f, gp_t, clockwise);
            _dp.AddRange(arrDP);
            RecalcBoundingBox();
        }
        public bool IsPointInsideLateralLimits(Geopoint pt)
        {
            // Goes through DP, so testing a point can close and extend the boundary list. Any
            // nonzero result from PointInPoly counts as inside.
            return GeoUtil.PointInPoly(pt, this.DP.ToArray()) != 0;
        }
        public override string ToString()
        {
            return string.Format("AN {0}: AL {1} AH {2}", this.AN, this.AL, this.AH);
        }
        public RectangularArea GetRectangularArea()
        {
            return _rectArea;
        }
    }
    /// <summary>
    /// Holds the airspaces a route is checked against, and answers which of them a point, a polygon
    /// or a run of route points falls into.
    /// </summary>
    public class AirspaceChecker
    {
        List<Airspace> _airspaces;

        /// <summary>
        /// List of airspaces making up the current 'environment'.
        /// If you don't pass in one at ctor, you can change it any time you want
        /// by changing its content.
        /// </summary>
        public List<Airspace> Airspaces
        {
            get
            {
                return _airspaces;
            }
        }

        /// <summary>
        /// A passed list is used directly, so changes the caller makes to it are seen here.
        /// </summary>
        public AirspaceChecker(List<Airspace> airspaces=null)
        {
            if (null == airspaces)
                _airspaces = new List<Airspace>();
            else
                _airspaces = airspaces;
        }
        /// <summary>
        /// Adds airspaces in list to our airspaces.
        /// </summary>
        /// <param name="airspaces"></param>
        public void AddAirspaces(List<Airspace> airspaces)
        {
            _airspaces.AddRange(airspaces);
        }
        /// <summary>
        /// Does it intersect with any of our airspaces?
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="whichAirspaces"></param>
        /// <returns></returns>
        public bool IsPointInsideLateralLimits(Geopoint pt, List<Airspace> whichAirspaces=null, bool checkAll=true)
        {
            bool bRes = false;

            foreach (Airspace airspace in _airspaces)
            {
                if (airspace.IsPointInsideLateralLimits(pt))
                {
                    bRes = true;
                    if (null != whichAirspaces)
                        whichAirspaces.Add(airspace);
                    if (!checkAll)
                        break;
                }
            }

            return bRes;
        }
        /// <summary>
        /// Returns all the airspaces that any part of the passed polygon overlaps with
        /// </summary>
        /// <param name="theAirspace"></param>
        /// <returns></returns>
        public List<Airspace> GetPotentiallyIntersectingAirspaces(Airspace theAirspace)
        {
            List<Airspace> result = new List<Airspace>();

            // Reading DP closes theAirspace's polygon if it is still open.
            Geopoint[] polyPoints = theAirspace.DP.ToArray();
            // Create an airspace out of the polygon's points
            Airspace realTimeAirspace = new Airspace(new List<Geopoint>(polyPoints), "", "", 0, double.MaxValue);

            foreach (Airspace environmentAirspace in _airspaces)
            {
                // See whether ANY of the polypoints is in the environmentAirspace
                bool bInside = false;
                // get the polygon points of the environment airspace
                Geopoint[] environmentPolyPoints = environmentAirspace.DP.ToArray();

                // check whether any of the polygon points is inside the environment airspace
                foreach (Geopoint pt in polyPoints)
                {
                    bInside = environmentAirspace.IsPointInsideLateralLimits(pt);
                    if (bInside)
                        break;
                }
                // if none of the polygons points is inside the environment airspace itself check whether
                // any of the environment airspace polygons points is inside our polygon. Create an
                // airspace out of it to make it easier.
                if (!bInside)
                {
                    // try using any polyon point of the environment polygon. If one is part of realTimeAirspace then
                    // it will also intersect with it.
                    foreach (Geopoint ptEnv in environmentPolyPoints)
                    {
                        bInside = realTimeAirspace.IsPointInsideLateralLimits(ptEnv);
                        if (bInside)
                            break;
                    }
                }

                // Two polygons can also overlap where their edges cross while neither holds a
                // point of the other, e.g. a long narrow route box across a square.
                if (!bInside)
                    bInside = EdgesCross(polyPoints, environmentPolyPoints);

                // One of our polygon points is inside the environment airspace, one of the
                // environment airspace's polypoints is inside our airspace's polygon or their edges cross.
                if (bInside)
                    result.Add(environmentAirspace);
            }

            return result;
        }
        /// <summary>
        /// True when an edge of the closed polygon a crosses an edge of the closed polygon b,
        /// on longitude and latitude.
        /// </summary>
        static bool EdgesCross(Geopoint[] a, Geopoint[] b)
        {
            for (int i = 1; i < a.Length; i++)
                for (int j = 1; j < b.Length; j++)
                    if (Side(a[i - 1], a[i], b[j - 1]) * Side(a[i - 1], a[i], b[j]) < 0
                        && Side(b[j - 1], b[j], a[i - 1]) * Side(b[j - 1], b[j], a[i]) < 0)
                        return true;
            return false;
        }
        /// <summary>
        /// The sign of r's side of the line from p to q: 1 left, -1 right, 0 on it.
        /// </summary>
        static int Side(Geopoint p, Geopoint q, Geopoint r)
        {
            return Math.Sign((q.Deg_lon - p.Deg_lon) * (r.Deg_lat - p.Deg_lat) - (q.Deg_lat - p.Deg_lat) * (r.Deg_lon - p.Deg_lon));
        }
        /// <summary>
        /// Searches for points inside airspaces, considering the altitude type (amsl or alt).
        /// Returns a list of pairs where first is start, second is end.
        /// If whichAirspaces is != null it will get a list of all airspaces that are/overlap whith
        /// the route specified by the points.
        /// Either an empty list will be returned or pairs that mark the intervals.
        /// Just remember that points always DO flow from the first to the last, never the other way round.
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="altitudeType"></param>
        /// <param name="whichAirspaces"></param>
        /// <param name="checkAll"></param>
        /// <returns></returns>
        public List<KeyValuePair<int, int>> FindPtsIdRangesInsideAirspaces(Geopoint[] pts, string altitudeType,
            Dictionary<Airspace, List<int>> whichAirspaces=null, bool checkAll=true)
        {
            List<KeyValuePair<int, int>> result = new List<KeyValuePair<int, int>>();

            if (pts.Length == 0)
                return result;

            // get a mini polygon made up of the route points
            Airspace miniAirspace = new Airspace(new List<Geopoint>(GeoUtil.GetGeoArea(pts).Polygon), "", "", 0.0, double.MaxValue);

            List<Airspace> potentialAirspaces = GetPotentiallyIntersectingAirspaces(miniAirspace);

            // True while consecutive points lie inside some airspace; firstId marks where that run
            // started.
            bool bFirstTime = false;
            int firstId = -1;

            // Only check the airspaces that are in contact with the mini polygon of the route.
            for (int i = 0; i < pts.Length; i++)
            {
                bool bFoundOne = false;
                foreach (Airspace airspace in potentialAirspaces)
                {
                    double alt = pts[i].GetAltitude(altitudeType);
                    // Both vertical limits are exclusive, so a point exactly at AL or AH counts as
                    // outside.
                    if (airspace.AL < alt && alt < airspace.AH && airspace.IsPointInsideLateralLimits(pts[i]))
                    {
                        // We have one
                        bFoundOne = true;
                        // If this is the first in a row, set startId
                        if (!bFirstTime)
                        {
                            bFirstTime = true;
                            firstId = i;
                        }
                        // otherwise continue. If whichAirspaces is != null but the
                        // entry with that airspace doesn't exist, create it
                        if (null != whichAirspaces && !whichAirspaces.ContainsKey(airspace))
                            whichAirspaces.Add(airspace, new List<int>());
                    }
                }
                // No intersect with this point
                if (bFirstTime && !bFoundOne)
                {
                    bFirstTime = false;
                    // The current point is outside, so the run ends at the previous index, e.g.
                    // points 3..6 inside and 7 outside gives the pair (3, 6).
                    result.Add(new KeyValuePair<int, int>(firstId, i - 1));
                }
            }
            // If the last one was in an airspace we still need to add the final one
            if (bFirstTime)
                result.Add(new KeyValuePair<int, int>(firstId, pts.Length - 1));
            return result;
        }

    }
}
