/*
 * Holds the parameters of a PG or HG scoring formula and moves them between an XML element's
 * attributes and typed properties. Every constructor ends in the three-argument one. It fixes the
 * sanctioning and the discipline first, then calls InitDefaults for the discipline-dependent
 * defaults, then Init, where each readable attribute replaces its default. Store writes every
 * value back, discipline and sanctioning included, so an element written by Store and read again
 * gives the same parameters. InitDefaults and Init are virtual and run from the base constructor,
 * so a subclass's overrides run before the subclass's own constructor body.
 */
using System;
using System.Globalization;
using System.Xml;
using WelviTro.QuaraVo;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// The parameters of a scoring formula, read from and stored to the attributes of an
    /// FsScoreFormula element. Subclasses of a formula change the defaults in InitDefaults and add
    /// their own attributes in Init and Store.
    /// </summary>
    public class ScoreFormulaParameter
    {
        /// <summary>
        /// Ways of calculating the leading coefficient.
        /// </summary>
        public enum LC_calculation { Legacy, DistanceSquared, PWCA2019, PWCA2023 }

        // The altitude used for scoring; the same strings as FsGeo.AltitudeTypes.
        public const string SA_GPS = "GPS";
        public const string SA_QNH = "QNH";
        public const string SA_TA = "TA";
        /// <summary>
        /// Any scoring_altitude value other than the first three constants, this one included,
        /// makes Use_GPS_alt, Use_QNH_alt and Use_True_alt all false.
        /// </summary>
        public const string SA_NOT_SET = "none";

        /// <summary>
        /// Invariant formats keep the numbers in the XML independent of the locale; e.g. 1.5 is
        /// written and read as "1.5" even where the decimal separator is a comma.
        /// </summary>
        protected static readonly NumberFormatInfo NFI = NumberFormatInfo.InvariantInfo;

        #region Variables
        /// <summary>
        /// The element Init reads from; it may be null, which leaves every default in place.
        /// </summary>
        protected XmlElement _xe_FsScoreFormulas;
        protected XmlElement _xe_sf_clone;
        protected bool _is_pg_comp;
        /// <summary>
        /// Fed to GetTurnpointRadiusTolerance during InitDefaults, though the base formula's
        /// version ignores it; Store writes it back.
        /// </summary>
        protected int _fai_sanctioning;
        protected bool _use_proportional_leading_weight_if_nobody_in_goal;
        protected bool _double_leading_weight;
        protected int _jump_the_gun_factor;
        protected bool _use_leading_time_ratio;
        /// <summary>
        /// Holds whatever string was read from scoring_altitude; the Use_*_alt properties compare
        /// it with the SA_ constants.
        /// </summary>
        protected string _scoring_altitude;
        protected bool _use_constant_leading_weight;
        protected bool _use_arrival_position_points;
        protected bool _allow_goal_if_ess_in_stopped_task;
        #endregion Variables

        #region Constructor
        /// <summary>
        /// Reads is_pg_comp ("1"/"0") and fai_sanctioning from the element itself.
        /// </summary>
        public ScoreFormulaParameter(XmlElement xe_t)
            : this(xe_t, ReadInt(xe_t, "fai_sanctioning", 0), xe_t == null || xe_t.GetAttribute("is_pg_comp") != "0")
        {
        }

        /// <summary>
        /// The caller gives the discipline, so the element's is_pg_comp is ignored here, whereas
        /// the one-argument constructor treats any value but "0", a missing attribute or null
        /// element included, as PG. fai_sanctioning is still read from the element, giving 0 when
        /// it is missing or not an integer.
        /// </summary>
        public ScoreFormulaParameter(XmlElement xe_t, bool is_pg_comp)
            : this(xe_t, ReadInt(xe_t, "fai_sanctioning", 0), is_pg_comp)
        {
        }

        /// <summary>
        /// The defaults depend on the sanctioning and the discipline, so both are set before
        /// InitDefaults; then the attributes of xe_t, if any, overwrite them. Store writes back to
        /// xe_t.
        /// </summary>
        public ScoreFormulaParameter(XmlElement xe_t, int fai_sanctioning, bool is_pg_comp)
        {
            // Both fields refer to the same element, so Init reads from it and Store writes to it.
            _xe_FsScoreFormulas = xe_t;
            _xe_sf_clone = xe_t;
            // Sanctioning and discipline must be set before InitDefaults, whose values depend on
            // them.
            _fai_sanctioning = fai_sanctioning;
            _is_pg_comp = is_pg_comp;
            InitDefaults();
            // Init runs after InitDefaults, so only the attributes present in the element replace
            // defaults.
            Init();
        }
        #endregion Constructor

        #region Init / Store
        protected virtual void InitDefaults()
        {
            Min_dist = 5;
            // PG and HG differ in several defaults: nominal distance (45 or 70 km), nominal time
            // (1.5 or 2 h), nominal goal (0.2 or 0.3), bonus glide ratio (4 or 5), jump the gun
            // (factor and maximum 0 for PG, 2 and 300 s for HG), and arrival position, arrival
            // time and difficulty points (off for PG, on for HG).
            Nom_dist = _is_pg_comp ? 45 : 70;
            Nom_time = _is_pg_comp ? 1.5M : 2M;
            Nom_launch = 0.96M;
            Nom_goal = _is_pg_comp ? 0.2M : 0.3M;
            Day_quality = 0M;
            Min_time_for_valid_task = 60;
            Min_time_for_valid_stopped_task = 60;
            Score_back_time = 5;
            Bonus_GR = _is_pg_comp ? 4 : 5;
            Bonus_for_whole_track = false;
            Time_points_if_not_in_goal = 0M;
            // Goes through the virtual method, so an overriding formula can choose its own
            // tolerance for the sanctioning.
            Turnpoint_radius_tolerance = GetTurnpointRadiusTolerance(_fai_sanctioning);
            QNH_setting = 1013.25M;
            ESS_incline_ratio = 5M;
            Use_CESS = false;
            _scoring_altitude = SA_GPS;
            _jump_the_gun_factor = _is_pg_comp ? 0 : 2;
            Jump_the_gun_max = _is_pg_comp ? 0 : 300;
            Number_of_decimals_competition_results = 0;
            Normalize_1000_before_day_quality = false;
            Use_1000_points_for_max_day_quality = false;
            _use_arrival_position_points = !_is_pg_comp;
            Use_arrival_time_points = !_is_pg_comp;
            Use_departure_points = false;
            Use_difficulty_for_distance_points = !_is_pg_comp;
            Use_distance_points = true;
            Use_distance_squared_for_LC = false;
            Use_leading_points = true;
            Use_semi_circle_control_zone_for_goal_line = true;
            Use_time_points = true;
            _use_proportional_leading_weight_if_nobody_in_goal = true;
            _double_leading_weight = false;
            _use_leading_time_ratio = false;
            _use_constant_leading_weight = false;
            _allow_goal_if_ess_in_stopped_task = false;
            Optimize_ss_alone = false;
        }

        /// <summary>
        /// Each attribute that is present and can be read overwrites its default.
        /// </summary>
        protected virtual void Init()
        {
            // A null element keeps all defaults.
            XmlElement xe = _xe_FsScoreFormulas;
            if (xe == null)
                return;
            // Each read falls back to the current value, which is the default, when the attribute
            // is missing or does not parse; e.g. min_dist="abc" keeps 5, while nom_dist="60" gives
            // 60.
            Min_dist = ReadInt(xe, "min_dist", Min_dist);
            Nom_dist = ReadInt(xe, "nom_dist", Nom_dist);
            Nom_time = ReadDecimal(xe, "nom_time", Nom_time);
            Nom_launch = ReadDecimal(xe, "nom_launch", Nom_launch);
            Nom_goal = ReadDecimal(xe, "nom_goal", Nom_goal);
            Day_quality = ReadDecimal(xe, "day_quality", Day_quality);
            Min_time_for_valid_task = ReadInt(xe, "min_time_for_valid_task", Min_time_for_valid_task);
            // The int is narrowed to short; in the default unchecked context an out-of-range value
            // wraps, e.g. 40000 becomes -25536.
            Min_time_for_valid_stopped_task = (short)ReadInt(xe, "min_time_for_valid_stopped_task", Min_time_for_valid_stopped_task);
            Score_back_time = ReadInt(xe, "score_back_time", Score_back_time);
            Bonus_GR = ReadInt(xe, "bonus_gr", Bonus_GR);
            Bonus_for_whole_track = ReadBool(xe, "bonus_for_whole_track", Bonus_for_whole_track);
            Time_points_if_not_in_goal = ReadDecimal(xe, "time_points_if_not_in_goal", Time_points_if_not_in_goal);
            Turnpoint_radius_tolerance = ReadDecimal(xe, "turnpoint_radius_tolerance", Turnpoint_radius_tolerance);
            QNH_setting = ReadDecimal(xe, "qnh_setting", QNH_setting);
            ESS_incline_ratio = ReadDecimal(xe, "ess_incline_ratio", ESS_incline_ratio);
            Use_CESS = ReadBool(xe, "use_cess", Use_CESS);
            // Unlike the other reads, any value present is taken without checking it against the
            // SA_ constants.
            string sa = GetScoreFormulaAttribute(xe, "scoring_altitude");
            if (sa != null)
                _scoring_altitude = sa;
            _jump_the_gun_factor = ReadInt(xe, "jump_the_gun_factor", _jump_the_gun_factor);
            Jump_the_gun_max = ReadInt(xe, "jump_the_gun_max", Jump_the_gun_max);
            // Narrowed to short in the same way as min_time_for_valid_stopped_task.
            Number_of_decimals_competition_results = (short)ReadInt(xe, "number_of_decimals_competition_results", Number_of_decimals_competition_results);
            Normalize_1000_before_day_quality = ReadBool(xe, "normalize_1000_before_day_quality", Normalize_1000_before_day_quality);
            Use_1000_points_for_max_day_quality = ReadBool(xe, "use_1000_points_for_max_day_quality", Use_1000_points_for_max_day_quality);
            _use_arrival_position_points = ReadBool(xe, "use_arrival_position_points", _use_arrival_position_points);
            Use_arrival_time_points = ReadBool(xe, "use_arrival_time_points", Use_arrival_time_points);
            Use_departure_points = ReadBool(xe, "use_departure_points", Use_departure_points);
            Use_difficulty_for_distance_points = ReadBool(xe, "use_difficulty_for_distance_points", Use_difficulty_for_distance_points);
            Use_distance_points = ReadBool(xe, "use_distance_points", Use_distance_points);
            Use_distance_squared_for_LC = ReadBool(xe, "use_distance_squared_for_lc", Use_distance_squared_for_LC);
            Use_leading_points = ReadBool(xe, "use_leading_points", Use_leading_points);
            Use_semi_circle_control_zone_for_goal_line = ReadBool(xe, "use_semi_circle_control_zone_for_goal_line", Use_semi_circle_control_zone_for_goal_line);
            Use_time_points = ReadBool(xe, "use_time_points", Use_time_points);
            _use_proportional_leading_weight_if_nobody_in_goal = ReadBool(xe, "use_proportional_leading_weight_if_nobody_in_goal", _use_proportional_leading_weight_if_nobody_in_goal);
            _double_leading_weight = ReadBool(xe, "double_leading_weight", _double_leading_weight);
            _use_leading_time_ratio = ReadBool(xe, "use_leading_time_ratio", _use_leading_time_ratio);
            _use_constant_leading_weight = ReadBool(xe, "use_constant_leading_weight", _use_constant_leading_weight);
            _allow_goal_if_ess_in_stopped_task = ReadBool(xe, "allow_goal_if_ess_in_stopped_task", _allow_goal_if_ess_in_stopped_task);
            Optimize_ss_alone = ReadBool(xe, "optimize_ss_alone", Optimize_ss_alone);
        }

        /// <summary>
        /// Writes every parameter as an attribute of the element it was read from; bools as "1"
        /// or "0".
        /// </summary>
        public virtual void Store()
        {
            // Every attribute is set, even those that were missing or unreadable when loading, so
            // afterwards the element holds the full parameter set.
            XmlElement xe = _xe_sf_clone;
            // Written as "1" or "0"; the one-argument constructor reads this back, and only "0"
            // gives a non-PG competition.
            xe.SetAttribute("is_pg_comp", _is_pg_comp ? "1" : "0");
            xe.SetAttribute("fai_sanctioning", _fai_sanctioning.ToString(NFI));
            xe.SetAttribute("min_dist", Min_dist.ToString(NFI));
            xe.SetAttribute("nom_dist", Nom_dist.ToString(NFI));
            // Decimals keep their scale when written, e.g. 1.50 is stored as "1.50".
            xe.SetAttribute("nom_time", Nom_time.ToString(NFI));
            xe.SetAttribute("nom_launch", Nom_launch.ToString(NFI));
            xe.SetAttribute("nom_goal", Nom_goal.ToString(NFI));
            xe.SetAttribute("day_quality", Day_quality.ToString(NFI));
            xe.SetAttribute("min_time_for_valid_task", Min_time_for_valid_task.ToString(NFI));
            xe.SetAttribute("min_time_for_valid_stopped_task", Min_time_for_valid_stopped_task.ToString(NFI));
            xe.SetAttribute("score_back_time", Score_back_time.ToString(NFI));
            xe.SetAttribute("bonus_gr", Bonus_GR.ToString(NFI));
            xe.SetAttribute("bonus_for_whole_track", Bonus_for_whole_track ? "1" : "0");
            xe.SetAttribute("time_points_if_not_in_goal", Time_points_if_not_in_goal.ToString(NFI));
            xe.SetAttribute("turnpoint_radius_tolerance", Turnpoint_radius_tolerance.ToString(NFI));
            xe.SetAttribute("qnh_setting", QNH_setting.ToString(NFI));
            xe.SetAttribute("ess_incline_ratio", ESS_incline_ratio.ToString(NFI));
            xe.SetAttribute("use_cess", Use_CESS ? "1" : "0");
            // Written as held, so an unrecognized altitude read in Init survives a store.
            xe.SetAttribute("scoring_altitude", _scoring_altitude);
            xe.SetAttribute("jump_the_gun_factor", _jump_the_gun_factor.ToString(NFI));
            xe.SetAttribute("jump_the_gun_max", Jump_the_gun_max.ToString(NFI));
            xe.SetAttribute("number_of_decimals_competition_results", Number_of_decimals_competition_results.ToString(NFI));
            xe.SetAttribute("normalize_1000_before_day_quality", Normalize_1000_before_day_quality ? "1" : "0");
            xe.SetAttribute("use_1000_points_for_max_day_quality", Use_1000_points_for_max_day_quality ? "1" : "0");
            xe.SetAttribute("use_arrival_position_points", _use_arrival_position_points ? "1" : "0");
            xe.SetAttribute("use_arrival_time_points", Use_arrival_time_points ? "1" : "0");
            xe.SetAttribute("use_departure_points", Use_departure_points ? "1" : "0");
            xe.SetAttribute("use_difficulty_for_distance_points", Use_difficulty_for_distance_points ? "1" : "0");
            xe.SetAttribute("use_distance_points", Use_distance_points ? "1" : "0");
            xe.SetAttribute("use_distance_squared_for_lc", Use_distance_squared_for_LC ? "1" : "0");
            xe.SetAttribute("use_leading_points", Use_leading_points ? "1" : "0");
            xe.SetAttribute("use_semi_circle_control_zone_for_goal_line", Use_semi_circle_control_zone_for_goal_line ? "1" : "0");
            xe.SetAttribute("use_time_points", Use_time_points ? "1" : "0");
            xe.SetAttribute("use_proportional_leading_weight_if_nobody_in_goal", _use_proportional_leading_weight_if_nobody_in_goal ? "1" : "0");
            xe.SetAttribute("double_leading_weight", _double_leading_weight ? "1" : "0");
            xe.SetAttribute("use_leading_time_ratio", _use_leading_time_ratio ? "1" : "0");
            xe.SetAttribute("use_constant_leading_weight", _use_constant_leading_weight ? "1" : "0");
            xe.SetAttribute("allow_goal_if_ess_in_stopped_task", _allow_goal_if_ess_in_stopped_task ? "1" : "0");
            xe.SetAttribute("optimize_ss_alone", Optimize_ss_alone ? "1" : "0");
        }

        /// <summary>
        /// The value of the attribute, or null when the element does not have it.
        /// </summary>
        protected string GetScoreFormulaAttribute(XmlElement xe, string name)
        {
            // HasAttribute separates a missing attribute from an empty one; GetAttribute alone
            // returns an empty string for both.
            return xe != null && xe.HasAttribute(name) ? xe.GetAttribute(name) : null;
        }

        /// <summary>
        /// The part of a turnpoint radius that a crossing may miss it by: 0.5 % for the base
        /// formula, whatever the sanctioning.
        /// </summary>
        public virtual decimal GetTurnpointRadiusTolerance(int fai_sanctioning)
        {
            // E.g. a radius of 400 gives 400 × 0.005 = 2 of tolerance; an override can vary the
            // value by sanctioning.
            return 0.005M;
        }

        private static int ReadInt(XmlElement xe, string name, int def)
        {
            int v;
            // A missing attribute gives an empty string, which fails to parse and yields def. Only
            // an optional sign and digits, with surrounding white space, are accepted, so "5.0" or
            // a value beyond the int range also yields def.
            return xe != null && int.TryParse(xe.GetAttribute(name), NumberStyles.Integer, NFI, out v) ? v : def;
        }

        private static decimal ReadDecimal(XmlElement xe, string name, decimal def)
        {
            decimal v;
            // NumberStyles.Number also accepts a decimal point and thousands separators in
            // invariant form; e.g. "1,013.25" reads as 1013.25, and anything unparsable keeps def.
            return xe != null && decimal.TryParse(xe.GetAttribute(name), NumberStyles.Number, NFI, out v) ? v : def;
        }

        private bool ReadBool(XmlElement xe, string name, bool def)
        {
            bool v;
            // A missing attribute is passed on as null, and v is used only when Util.ParseBool
            // reports success.
            return Util.ParseBool(GetScoreFormulaAttribute(xe, name), out v) ? v : def;
        }
        #endregion Init / Store

        #region Properties
        /// <summary>
        /// The element given to the constructor, which Store also writes to.
        /// </summary>
        public XmlElement XML { get { return _xe_sf_clone; } }
        public bool IsPgComp { get { return _is_pg_comp; } }
        public int Fai_sanctioning { get { return _fai_sanctioning; } }
        public bool Optimize_ss_alone { get; set; }
        /// <summary>
        /// The base formula supports neither elevated goal nor turnpoint altitude limits; these are
        /// virtual so a subclass can report otherwise.
        /// </summary>
        public virtual bool SupportsElevatedGoal { get { return false; } }
        public virtual bool SupportsTurnpointAltitudeLimits { get { return false; } }

        /// <summary>Minimum distance, km.</summary>
        public int Min_dist { get; set; }
        /// <summary>Nominal distance, km.</summary>
        public int Nom_dist { get; set; }
        /// <summary>Nominal time, hours.</summary>
        public decimal Nom_time { get; set; }
        /// <summary>Nominal launch, a fraction of the pilots.</summary>
        public decimal Nom_launch { get; set; }
        /// <summary>Nominal goal, a fraction of the pilots flying.</summary>
        public decimal Nom_goal { get; set; }
        /// <summary>A day quality set by hand; 0 lets the scoring work it out.</summary>
        public decimal Day_quality { get; set; }
        /// <summary>Minutes.</summary>
        public int Min_time_for_valid_task { get; set; }
        /// <summary>Minutes.</summary>
        public short Min_time_for_valid_stopped_task { get; set; }
        /// <summary>Minutes.</summary>
        public int Score_back_time { get; set; }
        public int Bonus_GR { get; set; }
        public bool Bonus_for_whole_track { get; set; }
        public decimal Time_points_if_not_in_goal { get; set; }
        /// <summary>
        /// A fraction of the turnpoint radius, 0.005 unless the element or an override gives
        /// another value; FrmFsFlight passes it to the flight evaluation as a double.
        /// </summary>
        public decimal Turnpoint_radius_tolerance { get; set; }
        public decimal QNH_setting { get; set; }
        public decimal ESS_incline_ratio { get; set; }
        public bool Use_CESS { get; set; }
        /// <summary>
        /// For "GPS", "QNH" or "TA" exactly one of these three is true, and for any other value
        /// none is.
        /// </summary>
        public bool Use_GPS_alt { get { return _scoring_altitude == SA_GPS; } }
        public bool Use_QNH_alt { get { return _scoring_altitude == SA_QNH; } }
        public bool Use_True_alt { get { return _scoring_altitude == SA_TA; } }
        /// <summary>Points per second of jump the gun (HG).</summary>
        public int Jump_the_gun_factor
        {
            get { return _jump_the_gun_factor; }
            set { _jump_the_gun_factor = value; }
        }
        /// <summary>Seconds.</summary>
        public int Jump_the_gun_max { get; set; }
        public short Number_of_decimals_competition_results { get; set; }
        public bool Normalize_1000_before_day_quality { get; set; }
        public bool Use_1000_points_for_max_day_quality { get; set; }
        public bool Use_arrival_position_points
        {
            get { return _use_arrival_position_points; }
            set { _use_arrival_position_points = value; }
        }
        public bool Use_arrival_time_points { get; set; }
        /// <summary>
        /// True when arrival position points, arrival time points or both are used; it is virtual,
        /// so a subclass can decide differently.
        /// </summary>
        public virtual bool Use_arrival_points
        {
            get { return _use_arrival_position_points || Use_arrival_time_points; }
        }
        public bool Use_departure_points { get; set; }
        public bool Use_difficulty_for_distance_points { get; set; }
        public bool Use_distance_points { get; set; }
        public bool Use_distance_squared_for_LC { get; set; }
        public bool Use_leading_points { get; set; }
        /// <summary>
        /// The flight viewer passes this flag to the flight evaluation together with the radius
        /// tolerance and the jump-the-gun maximum.
        /// </summary>
        public bool Use_semi_circle_control_zone_for_goal_line { get; set; }
        public bool Use_time_points { get; set; }
        public bool Use_proportional_leading_weight_if_nobody_in_goal
        {
            get { return _use_proportional_leading_weight_if_nobody_in_goal; }
            set { _use_proportional_leading_weight_if_nobody_in_goal = value; }
        }
        public bool Double_leading_weight
        {
            get { return _double_leading_weight; }
            set { _double_leading_weight = value; }
        }
        public bool Use_leading_time_ratio
        {
            get { return _use_leading_time_ratio; }
            set { _use_leading_time_ratio = value; }
        }
        public bool Use_constant_leading_weight
        {
            get { return _use_constant_leading_weight; }
            set { _use_constant_leading_weight = value; }
        }
        public bool Allow_goal_if_ess_in_stopped_task
        {
            get { return _allow_goal_if_ess_in_stopped_task; }
            set { _allow_goal_if_ess_in_stopped_task = value; }
        }
        #endregion Properties
    }
}
