/*
 * Holds the paragliding score formula settings for this ruleset. It puts ruleset defaults over the
 * base defaults and adds one flag for arrival points based on altitude above goal. The flag is
 * read from the score formula XML in Init and written back in Store. It is also ORed into
 * Use_arrival_points, so turning it on enables arrival scoring even when the base setting is off.
 */
using System.Xml;
using WelviTro.QuaraVo;

namespace WelviTro.FsSfPWCA
{
    public class PWCA_ScoringFormulaParameter :
        FsFsdb.ScoreFormulaParameter
    {
        #region Variables
        /// <summary>
        /// Set by InitDefaults and Init, written by Store as "1" or "0", and combined into
        /// Use_arrival_points.
        /// </summary>
        private bool _use_arrival_altitude_points;
        #endregion Variables

        #region Constructor/destructor
        public PWCA_ScoringFormulaParameter(XmlElement xe_t, bool is_pg_comp = true) :
            base(xe_t, is_pg_comp)
        {
        }

        public PWCA_ScoringFormulaParameter(XmlElement xe_t, int fai_sanctioning, bool is_pg_comp = true) :
            base(xe_t, fai_sanctioning, is_pg_comp)
        {
        }
        #endregion Constructor/destructor

        #region Method overrides
        /// <summary>
        /// Base defaults run first, so each assignment below overrides the base value for this
        /// ruleset.
        /// </summary>
        protected override void InitDefaults()
        {
            base.InitDefaults();
            Bonus_GR = 4;
            Day_quality = 0M;
            Jump_the_gun_factor = 0; // deducted points per minute before start time
            Jump_the_gun_max = 0; // Max jump the gun
            Normalize_1000_before_day_quality = false;
            // Zero means a pilot with a start-to-ESS time who is not in goal keeps no time points,
            // because SfPWCA.CalculateTimePoints multiplies by this value.
            Time_points_if_not_in_goal = 0.0M;
            Use_1000_points_for_max_day_quality = false;
            Use_arrival_position_points = false;
            Use_arrival_time_points = false;
            Use_arrival_altitude_points = false; // Points for height above goal
            Use_departure_points = false; // departure bonus
            Use_difficulty_for_distance_points = false;
            Use_distance_points = true; // Use distance flown
            Use_distance_squared_for_LC = true;
            Use_leading_points = true;
            Use_semi_circle_control_zone_for_goal_line = true;
            Use_time_points = true;
            Score_back_time = 5;
            Min_time_for_valid_task = 60;
            Use_proportional_leading_weight_if_nobody_in_goal = false;
            Double_leading_weight = false;
        }
        protected override void Init()
        {
            base.Init();
            // Without a score formula element, the flag keeps the value it already had.
            if (_xe_FsScoreFormulas == null)
                return;
            bool btemp;
            // A value that fails to parse also leaves the flag unchanged.
            if (Util.ParseBool(GetScoreFormulaAttribute(_xe_FsScoreFormulas, "use_arrival_altitude_points"), out btemp))
                _use_arrival_altitude_points = btemp;
        }
        public override void Store()
        {
            base.Store();
            // Written on every Store, so the attribute is present even when the flag is false.
            _xe_sf_clone.SetAttribute("use_arrival_altitude_points", _use_arrival_altitude_points ? "1" : "0");
        }
        #endregion Method overrides

        #region Properties
        public bool Use_arrival_altitude_points
        {
            get { return _use_arrival_altitude_points; }
            set { _use_arrival_altitude_points = value; }
        }
        public override bool Use_arrival_points
        {
            // Read-only here: true when either the base arrival setting or the altitude flag is
            // set.
            get { return base.Use_arrival_points || _use_arrival_altitude_points; }
        }
        #endregion Properties
    }
}
