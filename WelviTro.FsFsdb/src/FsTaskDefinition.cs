using System;
using System.Collections.Generic;
using System.Xml;
using WelviTro.FsGeo;
using WelviTro.QuaraVo;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// Task definition read from an FsTaskDefinition element. Turnpoint numbers (ss, es,
    /// max_time_en_route_from_tp_no) are 1-based, while list indices are 0-based. Parsing problems
    /// are collected in _parse_errors instead of being thrown, so an instance can still exist for a
    /// badly formed task.
    /// </summary>
    public class FsTaskDefinition
    {
        public enum TaskType : byte
        {
            Race,
            TimeTrial,
            Open,
        }
        private List<Turnpoint> _turnpoints;	//the turnpoints ( each turnpoint has a Geopoint and radius)
        private int _ss_tp_no; //turnpoint number of the start of speed section
        private int _es_tp_no; //turnpoint number of the end of speed section
        protected short _goal_altitude = short.MinValue; //in meters, when not specified min_value.
        private TaskType _task_type;
        private List<Time> _start_gates = new List<Time>();
        private double[] _taskdistances;
        protected double _taskdistance;
        protected double _speedsection_distance;
        protected double _launch_to_ess_distance;
        private List<Geopoint> _rgps;	//path around the tunrpoint cylinders
        private List<Geopoint> _ssgps;	//path around the tunrpoint cylinders for speed section only
        private Geopoint _heading_point;
        private bool _ground_start;
        protected Geopoint[] _goal_line = null; //calculated when the last point on the route is guaranteed.
        private bool _goal_is_line;
        private TimeSpan _max_time_en_route = new TimeSpan(0, 0, 0); //time allowed to complete route after tp'max_time_en_route_from_tp_no' was left
        private int _max_time_en_route_from_tp_no;  //see _max_time_en_route
        private RectangularArea _geo_aera;	//the geographic area in which we do our calculations
        private XmlElement _xe_ScoreFormula;
        private double _qnh_setting = 1013.25;
        private double _ltr_setting = 0.26;
        protected List<String> _parse_errors = new List<string>();
        private GeoUtil.PositionType? _position_type;
        public GeoUtil.PositionType? Position_type
        {
            get { return _position_type; }
            set { _position_type = value; }
        }
        private bool _optimize_ss_alone;
        /// <summary>
        /// The score formula element is only stored here. optimize_ss_alone has to be set before
        /// InitializeTaskDefinition runs, because the route calculation at its end reads it.
        /// </summary>
        protected FsTaskDefinition(XmlElement xe_FsTaskDefinition, XmlElement xe_FsScoreFormula, bool optimize_ss_alone = false)
        {
            _xe_ScoreFormula = xe_FsScoreFormula;
            _optimize_ss_alone = optimize_ss_alone;
            InitializeTaskDefinition(xe_FsTaskDefinition);
        }
        protected void InitializeTaskDefinition(XmlElement xe_FsTaskDefinition)
        {
            _turnpoints = new List<Turnpoint>();
            GeoUtil.PositionType? position_type = null;
            //
            // parse and test the task definiton
            //
            if (xe_FsTaskDefinition == null)
                throw new ApplicationException("FsTaskDefinition.Create(XmlElement xe_FsTaskDefinition): xe_FsTaskDefinition cannot be null");
            //
            // get turnpoints first
            //
            XmlNodeList xnl_turnpoints = xe_FsTaskDefinition.SelectNodes("FsTurnpoint");
            // A turnpoint that fails to parse is skipped. Every later turnpoint then moves up one
            // place, so ss/es numbers in the XML may point at different turnpoints than intended.
            for (int tp_no = 0; tp_no < xnl_turnpoints.Count; tp_no++)
            {
                XmlElement xe_turnpoint = (XmlElement)xnl_turnpoints[tp_no];
                try
                {
                    
                    GeoUtil.PositionType tp_postype;
                    _turnpoints.Add(new Turnpoint(xe_turnpoint.OuterXml, out tp_postype));
                    // The position type comes from the first turnpoint that parsed. Types reported
                    // by later turnpoints are ignored.
                    position_type = position_type ?? tp_postype; 
                }
                catch
                {
                    _parse_errors.Add(String.Format("Failed parsing turnpoint: '{0}'", xe_turnpoint.OuterXml));
                }
            }
            // With fewer than 2 turnpoints, ss/es, start gates and task type are not read. They
            // keep their defaults (0, 0, no gates, Race).
            if (_turnpoints.Count < 2)
            {
                _parse_errors.Add(String.Format("Task definition contains only {0} turnpoints, we need at least 2.", _turnpoints.Count));
            }
            else
            {
                bool ss_es_OK = true;
                string ss_es_string = xe_FsTaskDefinition.GetAttribute("ss");
                // An empty or missing attribute leaves the number at 0 and is not treated as an
                // error.
                if (ss_es_string.Length > 0 && !int.TryParse(ss_es_string, out _ss_tp_no))
                {
                    ss_es_OK = false;
                    _parse_errors.Add(String.Format("Failed parsing ss attribute: '{0}'", ss_es_string));
                }
                ss_es_string = xe_FsTaskDefinition.GetAttribute("es");
                if (ss_es_string.Length > 0 && !int.TryParse(ss_es_string, out _es_tp_no))
                {
                    ss_es_OK = false;
                    _parse_errors.Add(String.Format("Failed parsing es attribute: '{0}'", ss_es_string));
                }
                short gal_alt;
                if( Util.ParseShort(xe_FsTaskDefinition.GetAttribute("goal_altitude" ), out gal_alt))
                    _goal_altitude = gal_alt ;

                if (ss_es_OK)
                {
                    // When both ss and es are 0 the speed section counts as undefined and both
                    // stay 0. The start gate check below then reports that ss does not refer to a
                    // turnpoint, and no speed section distance is calculated.
                    if (_ss_tp_no != 0 || _es_tp_no != 0)
                    {
                        // start speed section is defined
                        if (_ss_tp_no < 1 || _es_tp_no > _turnpoints.Count)
                        {
                            ss_es_OK = false;
                            _parse_errors.Add(String.Format("Both ss and es should refer to turnpoints in the list."));
                        }
                        else
                        {
                            if (_ss_tp_no >= _es_tp_no)
                            {
                                ss_es_OK = false;
                                _parse_errors.Add(String.Format("ss must be before es."));
                            }
                        }
                    }
                }
                if (!ss_es_OK)
                {
                    // Fallback: the speed section covers the whole task, from turnpoint 1 to the
                    // last one.
                    _ss_tp_no = 1;
                    _es_tp_no = _turnpoints.Count;
                    _parse_errors.Add(String.Format("Note: Since ss and es where not defined correct they where set to first/last tp."));
                }
                //
                // read startgates
                //
                XmlNodeList xnl_gates = xe_FsTaskDefinition.SelectNodes("FsStartGate/@open");
                // check for task race; if no "open" attributes then its not a race day.
                bool race_started = xnl_gates.Count > 0;
                foreach (XmlAttribute xa_gate in xnl_gates)
                {
                    Time gate_open;
                    if (!Time.ParseTime(xa_gate.Value, false, out gate_open))
                    {
                        _parse_errors.Add(String.Format("'{0}' is not a valid open time for a start gate.", xa_gate.Value));
                        continue;
                    }
                    // Convert the 1-based ss number to a list index.
                    int ss_tp_idx = _ss_tp_no - 1;
                    if (ss_tp_idx < 0 || ss_tp_idx >= _turnpoints.Count)
                    {
                        _parse_errors.Add(String.Format("Cannot validate startgate '{0}' because ss does not refer to a turnpoint.", xa_gate.Value));
                        continue;
                    }
                    Turnpoint ss_tp = _turnpoints[ss_tp_idx];
                    Time ss_tp_open = ss_tp.Open;
                    Time ss_tp_close = ss_tp.Close;
                    // only warn
                    if (gate_open.CompareTo(ss_tp_open) < 0)
                    {
                        _parse_errors.Add(String.Format("Startgate '{0}' is before open time for turnpoint.", xa_gate.Value));
                    }
                    // A gate at or after the ss turnpoint's close time is rejected, so a gate
                    // exactly at close time is not added.
                    if (gate_open.CompareTo(ss_tp_close) >= 0)
                    {
                        _parse_errors.Add(String.Format("Startgate '{0}' is after or equal to close time for turnpoint.", xa_gate.Value));
                        continue;
                    }
                    _start_gates.Add(gate_open);
                }
                if (race_started && _start_gates.Count == 0)
                {
                    _parse_errors.Add(String.Format("Found no valid startgates. Task type set to Time Trial."));
                    race_started = false;
                }
                // Without ss and es the task is an open distance task.
                _task_type = race_started ? TaskType.Race : (_ss_tp_no == 0 && _es_tp_no == 0 ? TaskType.Open : TaskType.TimeTrial);
            }

            // read time for task in seconds
            string max_time_en_route = xe_FsTaskDefinition.GetAttribute("max_time_en_route");
            // Any format TimeSpan.TryParse accepts is allowed, e.g. "02:30:00" gives 2.5 hours. A
            // missing attribute leaves the limit at zero.
            if (max_time_en_route.Length > 0)
            {
                if( !TimeSpan.TryParse(max_time_en_route, out _max_time_en_route))
                {
                    _parse_errors.Add(String.Format("max_time_en_route cannot be '{0}'.", max_time_en_route));
                }
                else
                {
                    // if we got this far, look for which turnpoint time limit relates to.
                    string t_limit_from = xe_FsTaskDefinition.GetAttribute("max_time_en_route_from_tp_no");
                    if (t_limit_from.Length > 0)
                    {
                        if (!int.TryParse(t_limit_from, out _max_time_en_route_from_tp_no))
                        {
                            _parse_errors.Add(String.Format("max_time_en_route_from_tp_no cannot be '{0}'.", t_limit_from));
                        }
                        else
                        {
                            // if the turnpoint number is out of bounds, set it to the first turnpoint
                            if (_max_time_en_route_from_tp_no < 1 || _max_time_en_route_from_tp_no > _turnpoints.Count)
                            {
                                // An out-of-range number falls back to turnpoint 1, or to 0 when
                                // there are no turnpoints at all.
                                _max_time_en_route_from_tp_no = _turnpoints.Count > 0 ? 1 : 0;
                                _parse_errors.Add(String.Format("max_time_en_route_from_tp_no '{0}' does not refer to a turnpoint. It was set to first tp.", t_limit_from));
                            }
                        }
                    }
                }   // successfully parsed timelimit from task
            }   // make sure that time limit is set

            // read task final goal (optional)
            string goal_type = xe_FsTaskDefinition.GetAttribute("goal").ToUpper();
            // The comparison ignores case. Any value other than LINE, including a missing
            // attribute, leaves the goal as a cylinder.
            _goal_is_line = goal_type == "LINE";
            Util.ParseBool(xe_FsTaskDefinition.GetAttribute("groundstart"), out _ground_start);
            // read the heading point of an open distance task (optional)
            XmlElement xe_hp = xe_FsTaskDefinition.SelectSingleNode("FsHeadingpoint") as XmlElement;
            if (xe_hp != null)
            {
                try
                {
                    _heading_point = GeoUtil.ParseCoo(xe_hp.GetAttribute("lon"), xe_hp.GetAttribute("lat"), xe_hp.GetAttribute("utm_zone"), xe_hp.GetAttribute("altitude"));
                }
                catch (ApplicationException)
                {
                    _parse_errors.Add(String.Format("Failed parsing heading point: '{0}'", xe_hp.OuterXml));
                }
            }
            //
            // read leading time ratio settings (optional)
            //
            double qnh_setting;
            // An unparsable qnh_setting keeps the default 1013.25. Only a successful parse
            // replaces it.
            if (xe_FsTaskDefinition.HasAttribute("qnh_setting"))
            if (Util.ParseDouble(xe_FsTaskDefinition.GetAttribute("qnh_setting"), out qnh_setting))
                _qnh_setting = qnh_setting;
            double ltr;
            if (xe_FsTaskDefinition.HasAttribute("leading_time_ratio"))
                if (Util.ParseDouble(xe_FsTaskDefinition.GetAttribute("leading_time_ratio"), out ltr))
                    _ltr_setting = ltr;

            // everything that went wrong is listed in _parse_errors
            // Calculate the route, distances and the geo area for the task description
            CalcShortestRouteAndTaskdistances();
            CalcGeoArea();
            // If no turnpoint parsed, this stores the default of the enum rather than null.
            _position_type = position_type.GetValueOrDefault();

        }
        /// <summary>
        /// The score formula is read here only for its Optimize_ss_alone flag. Without a score
        /// formula, the speed section is measured along the full-task route.
        /// </summary>
        public static FsTaskDefinition Create(XmlElement xe_FsTaskDefinition, XmlElement xe_FsScoreFormula)
        {
            bool optimize = false;
            if (xe_FsScoreFormula != null)
            {
                // we need to get optional over rule settings from scoreformula
                // the score penalty reduction parameter can influence the optimized route
                ScoreFormulaParameter sfp = new ScoreFormulaParameter(xe_FsScoreFormula);
                optimize = sfp.Optimize_ss_alone;
            }
            return new FsTaskDefinition(xe_FsTaskDefinition, xe_FsScoreFormula, optimize);
        }
        public static FsTaskDefinition Create(XmlElement xe_FsTaskDefinition, ScoreFormulaParameter sfp)
        {
            return new FsTaskDefinition(xe_FsTaskDefinition,sfp.XML,sfp.Optimize_ss_alone);
        }
        public TimeSpan Max_time_en_route
        {
            get { return _max_time_en_route; }
            set { _max_time_en_route = value; }
        }
        public int Max_time_en_route_from_tp_no
        {
            get { return _max_time_en_route_from_tp_no; }
            set { _max_time_en_route_from_tp_no = value; }
        }

        /// <summary>
        /// Fills the full task route and distance, the leg distances, the launch-to-ESS distance
        /// and the speed section distance. With no turnpoints, the previous values are kept.
        /// </summary>
        protected void CalcShortestRouteAndTaskdistances()
        {
            if (_turnpoints == null) return;
            int n_turnpoints = _turnpoints.Count;
            if (n_turnpoints < 1) return;

            _taskdistances = new double[n_turnpoints];
            _taskdistance = 0;

            //
            // for the totaldistrance and the task we use the route around all cylinders starting from the launch point
            //
            ShortestRoute sr = GetQuickestRouteToGoal(_turnpoints[0].Geopoint, 1);
            sr.CalculateLegDistances(1);
            _rgps = sr.Points;
            _taskdistance = sr.Distance;
            _taskdistances = sr.LegDistances.ToArray();
            //
            // find speed section distance
            //
            if( _ss_tp_no > 0 && _es_tp_no <= n_turnpoints )
            {
                // es is 1-based, so es - 1 is the ESS index. The route runs launch point, then
                // cylinders 1 to ESS.
                ShortestRoute sr2 = GetShortestRoute(_turnpoints[0].Geopoint, 1, _es_tp_no - 1);
                // the distance from turnpoint 1 to the ess (end of speed section)
                _launch_to_ess_distance = sr2.Distance;
                // for speed section use only the speed section for optimum calculations.
                // if OptimizeSsAlone true , the cylinders before speed section are ignored during route finding
                if (_optimize_ss_alone)
                {

                    // With no fixed start point the route begins on the ss cylinder itself.
                    // Cylinders before it and the launch point do not affect where the route
                    // touches later cylinders.
                    ShortestRoute srss = GetShortestRoute(null, _ss_tp_no - 1, _es_tp_no - 1);
                    _speedsection_distance = srss.Distance;
                    // Returns early, so the else branch below is not run and
                    // _launch_to_ess_distance keeps the value just computed.
                    return;
                }
                // else uses the route from launch to ess, minus the route before the start of speed section
                sr2.CalculateLegDistances(1);
                // LegDistances are running totals: LegDistances[k] is the route from launch to
                // turnpoint index k. Example: ss = 3 with legs of 4000 m and 6000 m, so
                // LegDistances[2] = 10000 m, and a launch-to-ESS distance of 30000 m, gives a
                // speed section of 20000 m.
                _speedsection_distance = _launch_to_ess_distance - sr2.LegDistances[this._ss_tp_no - 1];
            }
        }

        /// <summary>
        /// The area covers every turnpoint centre plus the east, west, south and north extremes of
        /// its cylinder, taken in that turnpoint's own UTM zone, and the heading point if one is
        /// set.
        /// </summary>
        private void CalcGeoArea()
        {
            RectangularArea geoArea = null;
            if (_turnpoints.Count > 0)
            {
                List<Geopoint> rgal = new List<Geopoint>();
                for (int i = 0; i < _turnpoints.Count; i++)
                {
                    Geopoint utm_pos = _turnpoints[i].Geopoint;
                    rgal.Add(utm_pos);
                    double radius = _turnpoints[i].Radius;
                    double utm_E, utm_N;
                    // zone is passed by reference, so it is reset to 0 for each turnpoint before
                    // conversion.
                    byte zone = 0;
                    char letter;
                    GeoUtil.DegToUtm(utm_pos.Deg_lon, utm_pos.Deg_lat, out utm_E, out utm_N, ref zone, out letter);

                    Geopoint gp = new Geopoint(zone, letter, utm_E - radius, utm_N);
                    rgal.Add(gp);
                    gp = new Geopoint(zone, letter, utm_E + radius, utm_N);
                    rgal.Add(gp);
                    gp = new Geopoint(zone, letter, utm_E, utm_N - radius);
                    rgal.Add(gp);
                    gp = new Geopoint(zone, letter, utm_E, utm_N + radius);
                    rgal.Add(gp);
                }
                if (_heading_point != null)
                {
                    rgal.Add(_heading_point);
                }
                geoArea = GeoUtil.GetGeoArea(rgal.ToArray(), 5);
            }
            _geo_aera = geoArea;
        }
        public List<Geopoint> ShortestRoute
        {
            get { return _rgps;  }
        }
        public List<Geopoint> SpeedSectionGeopoints
        {
            get { return _ssgps; }
        }
        public double[] TaskDistances { get { return _taskdistances; } }
        public double TaskDistance { get { return _taskdistance; } }
        public double SpeedSectionDistance { get { return _speedsection_distance; } }
        public RectangularArea GeoArea { get { return _geo_aera; } }
        public int SsTpNo { get { return _ss_tp_no; } }
        public int EsTpNo { get { return _es_tp_no; } set { _es_tp_no = value; } }
        public short GoalAltitude
        {
            get
            {
                // When goal_altitude is missing or does not parse, the altitude of the last
                // turnpoint is used.
                return (_goal_altitude != short.MinValue)
                    ? _goal_altitude
                    : _turnpoints[_turnpoints.Count - 1].Altitude;
            }
        }
        /// <summary>
        /// if true, the last turnpoint has an altitude interval ( indicated a elevated goal)
        /// </summary>
        public bool UseElevatedGoal
        {
            get
            {
                return _turnpoints.Count > 0 ?
                    _turnpoints[_turnpoints.Count - 1].AltLowerLimit != null
                    : false;
            }
        }
        /// <summary>
        /// returns the lower limit for the final turnpoint's height interval.
        /// Note ! only valid for use where UseElevatedGoal is true!
        /// </summary>
        public short GoalElevation
        {
            get
            {
                // The lower limit is clamped to 32767 before the cast so it cannot overflow short.
                // 300 is returned when there is no elevated goal.
                return _turnpoints.Count > 0 && _turnpoints[_turnpoints.Count - 1].AltLowerLimit != null
                    ? (short)Math.Min(_turnpoints[_turnpoints.Count - 1].AltLowerLimit.Value, 32767)
                    : (short)300;
            }
        }

        public List<Turnpoint> Turnpoints { get { return _turnpoints; } }
        public TaskType TypeOfTask { get { return _task_type; } }
        public Geopoint[] GoalLine { get { return _goal_line; } }
        public Geopoint HeadingPoint { get { return _heading_point; } }
        public bool Ground_start { get { return _ground_start; } }
        public List<Time> StartGates { get { return _start_gates; } }
        public Time TaskOpen
        {
            get
            {
                return _turnpoints.Count > 0 ? _turnpoints[0].Open : null;
            }
        }
        public Time TaskClose
        {
            get
            {
                return _turnpoints.Count > 0 ? _turnpoints[_turnpoints.Count - 1].Close : null;
            }
        }
        public string Name
        {
            get
            {
                // Reads the first turnpoint's open time, so this needs at least one turnpoint.
                string td_name = TaskOpen.Local_time.ToString("yyyy-MM-dd HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                // Race or Time Trial is decided here by the number of gates, not by _task_type.
                td_name += (this._start_gates.Count > 0) ? " Race" : " Time Trial";
                // _taskdistance is in metres. Example: 45230 gives "45.2km".
                td_name = td_name + " " + (_taskdistance / 1000).ToString("#0.0") + "km";
                return td_name;
            }
        }
        /// <summary>
        /// Determines the shortest route from the given start to the goal.
        /// </summary>
        /// <param name="firstPoint">if not null, its a fixed start point</param>
        /// <param name="s_idx">start taskpoint index</param>
        /// <returns></returns>
        public ShortestRoute GetQuickestRouteToGoal(Geopoint firstPoint, int s_idx)
        {
            ShortestRoute sr = new ShortestRoute(new List<Geopoint>(), 0);
            // With es at 0 an empty route of length 0 is returned instead of a route to the last
            // turnpoint.
            if(this._es_tp_no > 0) // this value should always be larger than zero if we have a valid task, but...
                sr = GetShortestRoute(firstPoint, s_idx, _turnpoints.Count - 1 );
            return sr;
        }
        /// <summary>
        /// Calulates shortest route. optionally from and to a fixed point.
        /// </summary>
        /// <param name="firstPoint">if not null, its a fixed start point</param>
        /// <param name="s_idx">start taskpoint index</param>
        /// <param name="e_idx">end taskpoint index</param>
        /// <param name="lastPoint">if not null, its a fixed end point</param>
        /// <returns></returns>
        public ShortestRoute GetShortestRoute(Geopoint firstPoint, int s_idx, int e_idx, Geopoint lastPoint=null)
        {
            double L = 0;
            int n_points;
            List<Geopoint> sr = new List<Geopoint>();
            byte zone = 0;
            char letter;
            double E, N;
            char firstLetter;
            bool TERM1 = false;
            // Upper limit on optimisation passes, so the loop ends even when the route never
            // settles.
            int X = 1000;
            double PRECISION = 0.1;
            int m = 0;
            n_points = e_idx - s_idx + 1;
            // A fixed point different from the cylinder at that end is added as an extra point
            // with radius 0.
            if (firstPoint != null && firstPoint != _turnpoints[s_idx].Geopoint) n_points++;
            if (lastPoint != null && lastPoint != _turnpoints[e_idx].Geopoint) n_points++;
            // A route needs at least two points. Otherwise an empty route with distance 0 is
            // returned.
            if (n_points < 2) return new ShortestRoute(new List<Geopoint>(), 0);
            double[] _Calm = new double[n_points];
            double[] _Balm = new double[n_points];
            double[] _radius = new double[n_points];
            int[] tpno = new int[n_points];
            double[] _Calmx = new double[n_points];
            double[] _Bxlam = new double[n_points];
            // The letter of the first turnpoint is kept in firstLetter and used for every point
            // when converting back.
            GeoUtil.DegToUtm(_turnpoints[0].Geopoint.Deg_lon, _turnpoints[0].Geopoint.Deg_lat, out E, out N, ref zone, out firstLetter);
            if (firstPoint != null && firstPoint != _turnpoints[s_idx].Geopoint) 
            {
                GeoUtil.DegToUtm(firstPoint.Deg_lon, firstPoint.Deg_lat, out E, out N, ref zone, out letter);
                // tpno 0 marks a fixed point, so it is not projected back onto a cylinder later.
                _Calm[m] = E; _Balm[m] = N; _radius[m] = 0; tpno[m] = 0; _Calmx[m] = E; _Bxlam[m] = N;
                m++;
            }

            for (int i = s_idx; i <= e_idx; i++)
            {
                GeoUtil.DegToUtm(_turnpoints[i].Geopoint.Deg_lon, _turnpoints[i].Geopoint.Deg_lat, out E, out N, ref zone, out letter);
                _Calm[m] = E; _Balm[m] = N; _radius[m] = _turnpoints[i].Radius; tpno[m] = i;
                _Calmx[m] = E; _Bxlam[m] = N;
                m++;
            }
            if (lastPoint != null && lastPoint != _turnpoints[e_idx].Geopoint)
            {
                GeoUtil.DegToUtm(lastPoint.Deg_lon, lastPoint.Deg_lat, out E, out N, ref zone, out letter);
                // Last slot, so m does not need to advance.
                _Calm[m] = E; _Balm[m] = N; _radius[m] = 0; tpno[m] = 0; _Calmx[m] = E; _Bxlam[m] = N;
            }
            //
            // {add goal line or point}
            //
            bool include_goal = e_idx == (_turnpoints.Count - 1) && _goal_is_line;
            // Starts very large so the first pass can never meet the stop condition.
            double RESTR = 1e9;
            do
            {
                // calculate the cordlength distance
                double Calnx = 0;
                for (int i = 0; i < n_points; i++)
                {
                    #region NOPAD algorithm for finding shortest path around a cylinder
                    // in this section we are calculating the shortest path around a cylinder
                    // C,B is the center of the considered cylindre
                    // the previous point and the next point define the lines before and after it
                    double E1, N1;
                    double Csmin, Dsmin;
                    // The first point and the last point measure against their own centres. Inner
                    // points use the current touch points of their neighbours.
                    if (i == 0) 
                    {
                        E1 = _Calm[i]; N1 = _Balm[i]; 
                    }
                    else 
                    {
                        E1 = _Calmx[i - 1]; N1 = _Bxlam[i - 1]; 
                    }

                    double G, H;
                    if (i == (n_points - 1)) 
                    {
                        G = _Calm[i]; H = _Balm[i]; 
                    }
                    else 
                    {
                        G = _Calmx[i + 1]; H = _Bxlam[i + 1]; 
                    }

                    // For a goal line, the route ends at the centre of the goal.
                    if (i == (n_points - 1) && include_goal)
                    {
                        _Calmx[i] = _Calm[i]; _Bxlam[i] = _Balm[i];
                        Calnx += Math.Sqrt((E1 - _Calmx[i]) * (E1 - _Calmx[i]) + (N1 - _Bxlam[i]) * (N1 - _Bxlam[i]));
                    }
                    else
                    {
                        // calculate the closest distance between the point B and the center point M
                        double LBM = Math.Sqrt((E1 - _Calm[i]) * (E1 - _Calm[i]) + (N1 - _Balm[i]) * (N1 - _Balm[i]));
                        double LMX = Math.Sqrt((G - _Calm[i]) * (G - _Calm[i]) + (H - _Balm[i]) * (H - _Balm[i]));
                        double LPQ;
                        double LBP = (E1 - G) * (E1 - G) + (N1 - H) * (N1 - H);
                        double LP0 = Math.Sqrt(LBP);
                        double XT, YT;
                        // calculate the distance from the center point M to the closest point on the line BP
                        if (LBP == 0) 
                        {
                            // P and Q are the same points, then the closest distance is the distance to B
                            LPQ = LBM;
                        }
                        else
                        {
                            // T is the projection of the centre onto the segment, as a fraction of
                            // the segment. 0 is the previous point and 1 is the next point.
                            double T = ((_Calm[i] - E1) * (G - E1) + (_Balm[i] - N1) * (H - N1)) / LBP;
                            if (T < 0) 
                            {
                                // we do not have a point between E and P, so closest point is B
                                LPQ = LBM;
                            }
                            else if (T > 1) 
                            {
                                // means that LMX is the shortest, and we dont have a point between B and Q
                                LPQ = LMX;
                            }
                            else
                            {
                                // check for a point on the line
                                XT = (E1 + (T * (G - E1)));
                                YT = (N1 + (T * (H - N1)));
                                LPQ = Math.Sqrt((XT - _Calm[i]) * (XT - _Calm[i]) + (YT - _Balm[i]) * (YT - _Balm[i]));
                            }
                        }
                        if (LBP == 0)
                        {
                            // if the cyclinder center is coinciding with the previous points.
                            if (LBM == 0)
                            {
                                // center is at the same position as previous point, then select X as point right in front of center
                                Csmin = _radius[i] + _Calm[i];
                                Dsmin = _Balm[i];
                            }
                            else
                            {
                                // project the previous point onto the circle around the center
                                Csmin = _radius[i] * (E1 - _Calm[i]) / LBM + _Calm[i];
                                Dsmin = _radius[i] * (N1 - _Balm[i]) / LBM + _Balm[i];
                            }
                        }
                        // if one of the previous and next points is inside the cylinder and the other outside,
                        // then the closest point on the circumference is given by the intersection of the line between them
                        else if (((LBM < _radius[i] && LMX > _radius[i]) || (LBM > _radius[i] && LMX < _radius[i])))
                        {
                            double Calem = ((G - E1) / LP0);
                            double Balem = ((H - N1) / LP0);
                            double CNE = Calem * (_Calm[i] - E1) + Balem * (_Balm[i] - N1);
                            double CMB = CNE * Calem + E1;
                            double BMB = CNE * Balem + N1;
                            double D = _radius[i] * _radius[i] - (CMB - _Calm[i]) * (CMB - _Calm[i]) - (BMB - _Balm[i]) * (BMB - _Balm[i]);

                            double CLB = (CNE - Math.Sqrt(D)) * Calem + E1;
                            double BLB = (CNE - Math.Sqrt(D)) * Balem + N1;
                            double CLE = (CNE + Math.Sqrt(D)) * Calem + E1;
                            double BLE = (CNE + Math.Sqrt(D)) * Balem + N1;
                            // to ensure the we are not using the wrong intersectionpoint, calcute the distance from P-> X and X->Q, compare with PQ.
                            // if PQ==PX+XQ then X is true else use the other point.
                            double LXB = Math.Sqrt((E1 - CLB) * (E1 - CLB) + (N1 - BLB) * (N1 - BLB));
                            double LXM = Math.Sqrt((G - CLB) * (G - CLB) + (H - BLB) * (H - BLB));
                            // Of the two intersections, the one lying on the segment is chosen.
                            // This is checked within 0.0001 by adding the partial lengths.
                            if (Math.Abs(LXB + LXM - LP0) < 0.0001)
                            {
                                Csmin = CLB;
                                Dsmin = BLB;
                            }
                            else
                            {
                                Csmin = CLE;
                                Dsmin = BLE;
                            }
                        }
                        else if (LBM > _radius[i] && LMX > _radius[i] && LPQ < _radius[i])
                        {
                            //calculate intersectpoint X between direct line PQ and cyllinder
                            // X3,Y3 is the foot of the perpendicular from the center onto the line PQ
                            double Cpnm = (G - E1) / LP0;
                            double Bpnm = (H - N1) / LP0;
                            double NM = Cpnm * (_Calm[i] - E1) + Bpnm * (_Balm[i] - N1);
                            double X3 = NM * Cpnm + E1;
                            double Y3 = NM * Bpnm + N1;
                            double D = _radius[i] * _radius[i] - (X3 - _Calm[i]) * (X3 - _Calm[i]) - (Y3 - _Balm[i]) * (Y3 - _Balm[i]);
                            double SD = 0;
                            // D can go slightly negative from rounding. The square root is then
                            // skipped and the foot point is used.
                            if (D > 0)
                                SD = Math.Sqrt(D);

                            //choose correct way

                            double CLB = (NM - SD) * Cpnm + E1;
                            double BLB = (NM - SD) * Bpnm + N1;
                            double CLE = (NM + SD) * Cpnm + E1;
                            double BLE = (NM + SD) * Bpnm + N1;
                            double LXB = Math.Sqrt((E1 - CLB) * (E1 - CLB) + (N1 - BLB) * (N1 - BLB));
                            double LX3 = Math.Sqrt((X3 - CLB) * (X3 - CLB) + (Y3 - BLB) * (Y3 - BLB));
                            double LB3 = Math.Sqrt((E1 - X3) * (E1 - X3) + (N1 - Y3) * (N1 - Y3));
                            if (Math.Abs(LXB + LX3 - LB3) < 0.0001)
                            {
                                Csmin = CLB;
                                Dsmin = BLB;
                            }
                            else
                            {
                                Csmin = CLE;
                                Dsmin = BLE;
                            }
                        }
                        else
                        {
                            // the "normal" case
                            // calculate midpoint ( let X be the relative percentage between)
                            // L= PX/PQ and Q=1-L, so B=Qx+L(Px-Qx), where r is the fraction of x and y
                            double distBP = Math.Sqrt((E1 - _Calmx[i]) * (E1 - _Calmx[i]) + (N1 - _Bxlam[i]) * (N1 - _Bxlam[i]));
                            double distBQ = Math.Sqrt((G - _Calmx[i]) * (G - _Calmx[i]) + (H - _Bxlam[i]) * (H - _Bxlam[i]));
                            // Example: distances 3000 and 1000 give r = 0.75, three quarters of
                            // the way from the previous point towards the next.
                            double r = distBP / (distBP + distBQ);
                            double CR = (G - E1) * r + E1;
                            double BR = (H - N1) * r + N1;
                            //calculate the distance between the point and the center of the cyllinder
                            double LBRX = Math.Sqrt((CR - _Calm[i]) * (CR - _Calm[i]) + (BR - _Balm[i]) * (BR - _Balm[i]));
                            // project the point onto the circumference
                            if (LBRX == 0)
                            {
                                Csmin = _radius[i] + _Calm[i];
                                Dsmin = _Balm[i];
                            }
                            else
                            {
                                Csmin = _radius[i] * (CR - _Calm[i]) / LBRX + _Calm[i];
                                Dsmin = _radius[i] * (BR - _Balm[i]) / LBRX + _Balm[i];
                            }
                        }
                        // calculate new distance
                        double CE1m = Math.Sqrt((E1 - Csmin) * (E1 - Csmin) + (N1 - Dsmin) * (N1 - Dsmin));
                        // adjust the ending points way to match the circle
                        _Calmx[i] = Csmin;
                        _Bxlam[i] = Dsmin;
                        // The length counts only legs ending at points after the first.
                        if (i > 0) 
                        {
                            // dont measure the distance to the first point
                            Calnx += CE1m;
                        }
                    }
                }
                #endregion

                // Stops when a pass shortens the route by less than 0.1. A pass that makes it
                // longer also stops the loop, since the difference is then negative.
                if (RESTR - Calnx < PRECISION)
                {
                    TERM1 = true;
                }
                RESTR = Calnx;

                X--;
            } while (!TERM1 && X > 0);


            // convert back to geogrphical, and add to list for our solution
            for (int i = 0; i < n_points; i++)
            {
                Geopoint gp = new Geopoint(zone, firstLetter, _Calmx[i], _Bxlam[i]);
                // tpno is 0 both for fixed points and for turnpoint 0, so none of these is moved
                // onto a cylinder.
                if (tpno[i] > 0 && _radius[i] > 0)
                {
                    // if we are dealing with a cylinder and not the pseudo start/end points,
                    // calculate intersection point with the cynlinder established by NOPAD algorithm above
                    double bearing = GeoUtil.CalculateBearing(_turnpoints[tpno[i]].Geopoint, gp);
                    // The UTM touch point only supplies a bearing. The point is placed again on
                    // the ellipsoid at the exact cylinder radius using Vincenty's direct formula.
                    gp = GeoUtil.GeodeticDirectVincenty(_turnpoints[tpno[i]].Geopoint, bearing, _turnpoints[tpno[i]].Radius, 1e-12, 100);
                }
                sr.Add(gp);
                if (i > 0)
                {
                    // The distance is summed before the goal end point is replaced below.
                    L += GeoUtil.Distance(sr[i - 1], sr[i]);
                }

            }
            //
            //
            // calculate goal line if requested
            if (include_goal)
            {
                // set the final gp equal to last turnpoint, this is done to avoid accumulating rounding errors from the NOPAD algorithm.
                sr[n_points - 1] = _turnpoints[_turnpoints.Count - 1].Geopoint;

                _goal_line = GeoUtil.GetGoalLine(sr[n_points - 2], _turnpoints[_turnpoints.Count - 1].Geopoint, _turnpoints[_turnpoints.Count - 1].Radius);
            }
            //--------- FILL RESULT --------//
            ShortestRoute sr_result = new ShortestRoute(sr, Math.Round(L,0));

            return sr_result;
        }
        public double QnhSetting { get { return _qnh_setting; } }
        public double Leading_time_ratio { get { return _ltr_setting; } }
        public double DistanceLaunchToESS { get { return _launch_to_ess_distance; } }

        public XmlElement GetScoreParameters()
        {
            return _xe_ScoreFormula;
        }
    }
}
