/*
 * Scores one pilot's tracklog against a task. The constructor can first filter the tracklog.
 * FindTpCrossings then lists every segment that crosses each turnpoint's cylinder, goal line or
 * end-of-speed-section cone into _tps_crossings. FindValidTpCrossings picks one time-ordered
 * crossing per reached turnpoint into _crossings, and CalculateFlownTaskDistance turns those into
 * flown and altitude-bonus distances. The steps must run in that order, and GetCloseTime reads
 * _max_time_of_day, which the constructor may derive from a first pass before the main pass. The
 * speed-section properties and text methods only read the stored results.
 */
using System;
using System.Collections.Generic;

using WelviTro.QuaraVo;
using WelviTro.FsGeo;
using WelviTro.FsFsdb;


namespace WelviTro.FsTaskFlight
{

	/// <summary>
	/// Tracklog crossings of turnpoints.
	/// </summary>
	public class Flight
	{
		/// <summary>
		/// One candidate passage of the track across a turnpoint boundary between two consecutive
		/// fixes, From at Tracklog_from_idx and To at Tracklog_to_idx, with the estimated time and
		/// boundary position of the passage.
		/// </summary>
		public class Crossing
		{
			// Fields
			private int _tracklog_from_idx;
			private int _tracklog_to_idx;
			/// <summary>
			/// Estimated moment of the crossing, given the turnpoint's UTC offset;
			/// FindPathThroughCrossings orders candidates by its UTC value.
			/// </summary>
			private WelviTro.QuaraVo.Time _time;
			private WelviTro.FsGeo.Geopoint _from;
			private WelviTro.FsGeo.Geopoint _to;
			/// <summary>
			/// Point on the boundary, or the fix itself, from which distances are measured;
			/// CheckForCylinderCrossing can leave it null when no shortcut point is found.
			/// </summary>
			private WelviTro.FsGeo.Geopoint _crossing_point;
			/// <summary>
			/// Set when the second fix is no farther from the centre than the first, and for every
			/// goal-line and cone crossing; the start turnpoint filters its candidates on this
			/// flag.
			/// </summary>
			private bool _is_enter_crossing;

			public WelviTro.FsGeo.Geopoint CrossingPoint
			{
				get
				{
					return _crossing_point;
				}
				set
				{
					_crossing_point = value;
				}
			}

			public int Tracklog_from_idx 
			{
				get
				{
					return _tracklog_from_idx;
				}		
				set
				{
					_tracklog_from_idx = value;
				}		
			}
			public int Tracklog_to_idx 
			{
				get
				{
					return _tracklog_to_idx;
				}		
				set
				{
					_tracklog_to_idx = value;
				}		
			}
			public WelviTro.QuaraVo.Time Time 
			{
				get
				{
					return _time;
				}		
				set
				{
					_time = value;
				}		
			}
			public WelviTro.FsGeo.Geopoint From 
			{
				get
				{
					return _from;
				}		
				set
				{
					_from = value;
				}		
			}
			public WelviTro.FsGeo.Geopoint To
			{
				get
				{
					return _to;
				}		
				set
				{
					_to = value;
				}		
			}
			public bool IsEnterCrossing
			{
				get
				{
					return _is_enter_crossing;
				}
				set
				{
					_is_enter_crossing = value;
				}
			}

			/// <summary>
			/// Builds one line of the form "time: point a -&gt; b (enter, t1 -&gt; t2)", with
			/// tracklog indexes shown 1-based.
			/// </summary>
			public override string ToString()
			{
				string in_out_msg = "exit", time_of_day;
				WelviTro.QuaraVo.Time from_dt, to_dt;
				
				if (IsEnterCrossing) in_out_msg = "enter";
				// Each fix's UTC time is shifted by the crossing's offset in hours, so a fix at
				// 12:00:05 UTC with offset 2 is printed from 14:00:05, on the same clock as the
				// crossing time.
				from_dt = new WelviTro.QuaraVo.Time(From.Time.Utc_time.AddHours(Time.Utc_offset));
				to_dt = new WelviTro.QuaraVo.Time(To.Time.Utc_time.AddHours(Time.Utc_offset));

				// Placeholders take the arguments out of order: {0} crossing time, {1} and {3} the
				// two indexes, {2} and {4} the fix times, {5} enter or exit.
				time_of_day = string.Format		("{0}: point {1} -> {3} ({5}, {2} -> {4})",       
					Time.ToTimeString(),
					Tracklog_from_idx + 1,
					from_dt.ToTimeString(),
					Tracklog_to_idx + 1,
					to_dt.ToTimeString(),
					in_out_msg
					);

				return time_of_day;
			}
		}

		// Fields

		protected Tracklog _tracklog;
		protected FsTaskDefinition _task_definition;
		protected FsTaskState _task_state;
		protected ScoreFormulaParameter _sfg;
		protected string _status = "";
		protected bool _landed_before_deadline = true;
		/// <summary>
		/// One list per turnpoint holding every candidate crossing in tracklog order; each
		/// FindTpCrossings call replaces the whole array, and a turnpoint whose time window holds
		/// no fixes keeps an empty list.
		/// </summary>
		protected System.Collections.Generic.List<Crossing>[] _tps_crossings;
		/// <summary>
		/// One chosen crossing per turnpoint, the same length as the turnpoint list; the filled
		/// entries form an unbroken run from index 0 and everything after the last reached
		/// turnpoint is null.
		/// </summary>
		protected Crossing[] _crossings;

		/// <summary>
		/// When set, FindTpCrossings adds an enter crossing at the first turnpoint's open time
		/// without needing a fix near it.
		/// </summary>
		protected bool _do_not_check_first_tp = false;
		
		/// <summary>
		/// Relative number. So if radius is 400 m, then the error margin for valid tp cross is 400 * (1 + _tp_radius_error_margin) 
		/// </summary>
		protected double _tp_radius_error_margin = 0;

		/// <summary>
		/// Latest accepted time for any turnpoint; starting at DateTime.MaxValue leaves
		/// GetCloseTime on the turnpoint's own close until the constructor derives a
		/// max-time-en-route deadline.
		/// </summary>
		protected Time _max_time_of_day = new Time(DateTime.MaxValue);

		/// <summary>
		/// Last tracklog index FindTpCrossings scans; FilterTracklog and the constructor both set
		/// it after Points may have been replaced.
		/// </summary>
		protected int _end_of_tracklog_idx;

		/// <summary>
		/// Results written by CalculateFlownTaskDistance; the bonus fields subtract the altitude
		/// above the goal times Bonus_GR from the remaining distance, and the last-track-point
		/// fields use the final fix before the deadline instead of the best one.
		/// </summary>
		protected double _distance;
		protected FsGeo.Geopoint _last_counting_track_point_gp;
		protected double _last_track_point_distance;
		protected FsGeo.Geopoint _last_track_point_gp;

		protected double _bonus_distance;
		protected double _bonus_last_track_point_distance;
		protected FsGeo.Geopoint _bonus_last_counting_track_point_gp;
		
		// Properties
		public FsGeo.Geopoint LastCountingTracklogPoint {get{return _last_counting_track_point_gp;} }
		public FsGeo.Geopoint BonusLastCountingTracklogPoint { get {return _bonus_last_counting_track_point_gp;} }
		public FsGeo.Geopoint LastTracklogPoint { get {return _last_track_point_gp;} }
		public bool LandedBeforeDeadline {get {return _landed_before_deadline;} }
		public Crossing[] Crossings {get {return _crossings;} }
		public string Status {get {return _status;} }
		public Tracklog Tracklog {get {return _tracklog;} }
		/// <summary>
		/// The constructor uses the value passed to it, so setting this later only affects an
		/// explicit further call of FindTpCrossings.
		/// </summary>
		public bool Ignore_missing_trackpoint_for_first_tp 
		{
			set {_do_not_check_first_tp = value;}
			get {return _do_not_check_first_tp;}
		}
		public double Tp_radius_error_margin 
		{
			set {_tp_radius_error_margin = value;}
			get {return _tp_radius_error_margin;}
		}
		
		public double Distance {get{return _distance;} }
		public double BonusDistance {get{return _bonus_distance;} }
		public double DistanceLastTracklogPoint {get{return _last_track_point_distance;} }
		public double BonusDistanceLastTracklogPoint {get{return _bonus_last_track_point_distance;} }
		
		// Constructors
		public Flight(FsTaskDefinition task_def, 
						FsTaskState task_state, 
						Tracklog tracklog, 
						bool use_filter, 
						bool do_not_check_first_tp, 					
						double tp_radius_error_margin,
						double jump_the_gun_max,
						bool use_semi_circle_control_zone_for_goal_line
						)
		{
			// The whole scoring runs in the constructor: filter, optional max-time-en-route pass,
			// crossing search without and with jump-the-gun allowance, then distance.
			this._task_definition = task_def;
			_task_state = task_state;
			this._tracklog = tracklog;
			_sfg = new ScoreFormulaParameter(_task_definition.GetScoreParameters(), true);

			this._do_not_check_first_tp = do_not_check_first_tp;
			this._tp_radius_error_margin = tp_radius_error_margin;
		
			// Filtering runs before _end_of_tracklog_idx is read below, because it can replace
			// Points with a shorter array.
			if (use_filter)
			{
				FilterTracklog();
			}
			this._end_of_tracklog_idx = this._tracklog.Points.Length - 1;

			// Without turnpoints there is nothing to cross, so the flown distance falls back to
			// the tracklog's own open distance.
			if (this._task_definition != null && _task_definition.Turnpoints != null && _task_definition.Turnpoints.Count > 0)
			{
				// OBS first finding tp crossing, just to calulate time of Es, so max_time_en_route can be used
				if (_task_definition.Max_time_en_route_from_tp_no > 0)
				{
					// A first pass with the jump-the-gun allowance finds the crossing of turnpoint
					// Max_time_en_route_from_tp_no (1-based). GetCalculatedSsAndEs turns its time
					// into a start, and the deadline is that start's local time plus
					// Max_time_en_route. For example, a start at 13:00 and a 2 h limit give 15:00,
					// stored with the crossing's UTC offset. If that turnpoint was not reached, no
					// limit is set.
					if (_task_definition.Max_time_en_route.TotalSeconds > 0)
					{
						this.FindTpCrossings(jump_the_gun_max, use_semi_circle_control_zone_for_goal_line);
						FindValidTpCrossings();
						if (_crossings != null && _crossings[_task_definition.Max_time_en_route_from_tp_no - 1] != null)
						{
							QuaraVo.Time start, end;
							FsFsdb.Fsdb.GetCalculatedSsAndEs(_crossings[_task_definition.Max_time_en_route_from_tp_no - 1].Time, null, _task_definition.StartGates.ToArray(), (double)_sfg.Jump_the_gun_factor, out start, out end);
							DateTime max_time = start.Local_time + _task_definition.Max_time_en_route;
							_max_time_of_day = new Time(max_time, _crossings[_task_definition.Max_time_en_route_from_tp_no - 1].Time.Utc_offset);
						}
					}					
				}
				

				// OBS: is used in GetCloseTime inside this method
				FindTpCrossings(0, use_semi_circle_control_zone_for_goal_line);
				// This main pass runs without jump allowance and sees the deadline above through
				// GetCloseTime.
				FindValidTpCrossings();

				// Jump the gun crossings are only used if they give more valid crossings
				List<Crossing>[] tps_crossings_no_jump = _tps_crossings;
				Crossing[] crossings_no_jump = _crossings;
				if (jump_the_gun_max > 0)
				{
					int valid_no_jump = CountValidCrossings();
					FindTpCrossings(jump_the_gun_max, use_semi_circle_control_zone_for_goal_line);
					FindValidTpCrossings();
					int valid_with_jump = CountValidCrossings();
					// Ties go to the no-jump result: 3 valid crossings without and 3 with keeps
					// the no-jump ones, while 3 against 4 keeps the jump-the-gun ones.
					if (valid_no_jump >= valid_with_jump)
					{
						_tps_crossings = tps_crossings_no_jump;
						_crossings = crossings_no_jump;
					}
				}
								
				// Uses whichever _crossings was kept above.
				CalculateFlownTaskDistance();
			}
			else
			{
				_distance = tracklog.Open_distance;
			}
		}

		/// <summary>
		/// Counts the leading non-null entries of _crossings, that is how many turnpoints were
		/// reached in order; it returns 0 when _crossings is null.
		/// </summary>
		private int CountValidCrossings()
		{
			int idx = 0;
			for (; _crossings != null && idx < _crossings.Length; ++idx)
			{
				if (_crossings[idx] == null)
				{
					break;
				}
			}
			return idx;
		}

		/// <summary>
		/// Trims the tracklog in place before the crossing search. It drops fixes from before one
		/// minute ahead of task open, then fixes far from the first turnpoint. It keeps a block
		/// near that turnpoint, then drops jumps faster than 60 m/s once the pilot is moving. It
		/// stops at the first slow four-minute window after leaving the first turnpoint, or at task
		/// close plus 2 s.
		/// </summary>
		private void FilterTracklog()
		{
		
			if (_tracklog == null || _tracklog.NoOfPoints < 1) return;
		
			if (this._task_definition == null) return;
		
			// OBS 1 sec trackpoints :(
			List<FsGeo.Geopoint> filtered_points = new List<FsGeo.Geopoint>();

			FsGeo.Geopoint[] points = _tracklog.Points;


			int idx=0;

			// Skipping too early start gate points
			// hack, should subtract correct sunlight time, but is ok
			long soonest_opentime = _task_definition.TaskOpen.UtcTotalSeconds - 60;
			// The post-increment leaves idx one past the first fix at or after the limit, and the
			// distance loop below starts testing from there.
			while (idx < _tracklog.Points.Length && _tracklog.Points[idx++].Time.UtcTotalSeconds < soonest_opentime) 
			{
			}		

			// Skipping points too far away from tp 1
			int min_dist = _task_definition.Turnpoints[0].Radius;
			// Fixes more than 20000 m plus the first turnpoint's radius from its centre are
			// skipped; idx again ends one past the first fix that is near enough.
			while (idx < _tracklog.Points.Length && FsGeo.GeoUtil.Distance(points[idx++], _task_definition.Turnpoints[0].Geopoint) > 20000 + min_dist)
			{
			}

			// idx equals the length when no fix qualified, or when the only qualifying fix was the
			// last one; the tracklog is then emptied.
			if (idx == this._tracklog.Points.Length) 
			{
				this._tracklog.Points = new FsGeo.Geopoint[0];
				return ;
			}
		
			// Steps back onto the first fix that passed the distance test.
			idx--;

			// The first 10 points from here are always kept, whatever their speed, and the checks
			// below go on after them.
			for (int c = idx; c < idx + 10 && c < _tracklog.Points.Length; c++)
			{
				filtered_points.Add(_tracklog.Points[c]);
			}
			// Clamped so that a short tracklog does not push idx past its end.
			idx = Math.Min(idx + 10, _tracklog.Points.Length);

			// Getting closer than 3 km from tp 1?
			while (idx < _tracklog.Points.Length && FsGeo.GeoUtil.Distance(_tracklog.Points[idx], _task_definition.Turnpoints[0].Geopoint) < 3000)
			{
				filtered_points.Add(_tracklog.Points[idx]);
				idx ++;
			}
			// Steps back onto the last kept fix, which serves as old_p for the first speed test.
			idx--;
		
			// Skipping 2 long lasting turn at landing.
			bool speed_find = false;
			// speed_find turns true at the first segment faster than 3 m/s, and far_away_from_tp1
			// at the first fix more than 1000 m from the first turnpoint; the landing window below
			// needs both.
			bool far_away_from_tp1 = false;
			Queue<double> dist_queue = new Queue<double>();
			Queue<long> time_queue = new Queue<long>();

			// Fixes later than task close plus 2 s end the scan and are dropped with everything
			// after them.
			for (int now_idx = idx + 1; now_idx < _tracklog.Points.Length && _tracklog.Points[now_idx].Time.UtcTotalSeconds <= _task_definition.TaskClose.UtcTotalSeconds + 2; now_idx++)
			{
			
				// old_p is the last kept fix rather than the previous one, so after a dropped jump
				// the next fix is measured from the last good position.
				FsGeo.Geopoint old_p = _tracklog.Points[idx];
				FsGeo.Geopoint p = _tracklog.Points[now_idx];

				if (!far_away_from_tp1)
				{
					double dist_tp1 = FsGeo.GeoUtil.Distance(p, _task_definition.Turnpoints[0].Geopoint);
					if (dist_tp1 > 1000) far_away_from_tp1 = true;
				}
			
				long time_diff = p.Time.UtcTotalSeconds - old_p.Time.UtcTotalSeconds;

				double dist = FsGeo.GeoUtil.Distance(p, old_p);
				if (speed_find)
				{
					if (far_away_from_tp1)
					{
						// A sliding window of segment distances and times. Once its total time
						// passes 240 s, the mean speed is total distance over total time. Below 1
						// m/s the loop stops and every later fix is dropped, for example 200 m in
						// 250 s gives 0.8. Otherwise one oldest entry is dropped per fix, so the
						// window slides.
						dist_queue.Enqueue(dist);
						time_queue.Enqueue(time_diff);
					
						long total_time = 0;
					
						long[] times = time_queue.ToArray();
						for (int i = 0; i < times.Length; i++) total_time += times[i];
					
						int time = 4; // Minutes
					
						if (total_time > 60 * time)
						{
							double total_dist = 0;
							double[] dists = dist_queue.ToArray();
							for (int i = 0; i < dists.Length; i++) total_dist += dists[i];
						
							double speed = total_dist / total_time;
						
							if (speed < 1)
							{
								break;
							}
						
							time_queue.Dequeue();
							dist_queue.Dequeue();
						}
					}
				}

				if (!speed_find)
				{
					// For example, 40 m in 10 s gives 4 m/s and marks the pilot as moving.
					if (dist / time_diff > 3)
						speed_find = true;
				}
			
				// Before takeoff every fix is kept; after it, a fix is kept only when its speed
				// from the last kept fix is under 60 m/s, so 700 m in 10 s is dropped and idx
				// stays put.
				if (!speed_find || dist / time_diff < 60)
				{
					filtered_points.Add(p);
					idx = now_idx;
				}
			}
		
			// The filtered copy replaces Points, and the scan end moves with it.
			FsGeo.Geopoint[] new_points = new FsGeo.Geopoint[filtered_points.Count];
			filtered_points.CopyTo(new_points);
			_tracklog.Points = new_points;
			_end_of_tracklog_idx = new_points.Length - 1;
		}


		// Calc registered telemetry values.
		public virtual bool FindTpCrossings(double jump_the_gun_max, bool use_semi_circle_control_zone_for_goal_line)
		{
			// Vars
			if (_task_definition == null || _tracklog == null) return false;
			// Fills _tps_crossings with every candidate crossing per turnpoint. Each turnpoint is
			// scanned on its own over its open-to-close window, so the order between turnpoints is
			// left to FindValidTpCrossings. It returns false without changing anything when there
			// is no tracklog, no task, fewer than two fixes or no turnpoints.
			if (_tracklog.Points.Length == 0) return false;

			// Scans up to _end_of_tracklog_idx rather than to Points.Length.
			int tracklog_length = _end_of_tracklog_idx + 1;
			int no_of_tps = _task_definition.Turnpoints.Count;

			if (tracklog_length < 2 || no_of_tps < 1) return false;

			int gp_idx = 0;
			FsFsdb.Turnpoint last_tp=null;
			double dist_rough_tp = 0, dist_rough_ess = 0;

			// Get Tracklog
			FsGeo.Geopoint[] points = _tracklog.Points;
			List<Turnpoint> tps = _task_definition.Turnpoints;

			_tps_crossings = new List<Crossing>[no_of_tps];
			for (gp_idx = 0; gp_idx < no_of_tps; gp_idx++)
			{
				this._tps_crossings[gp_idx] = new List<Crossing>();
			}
			// last_tp becomes the nearest earlier turnpoint at a different position from the goal,
			// stopping at index 0.
			gp_idx = no_of_tps - 1;

			FsFsdb.Turnpoint goal_tp = tps[gp_idx];

			if (gp_idx > 0)
			{
				last_tp = tps[--gp_idx];
				for (; FsGeo.GeoUtil.IsSamePosition(last_tp.Geopoint, goal_tp.Geopoint) && gp_idx > 0; last_tp = tps[--gp_idx])
				{
				}
				dist_rough_tp = FsGeo.GeoUtil.Distance(goal_tp.Geopoint, last_tp.Geopoint);
				// The distance from last_tp to either end of a goal line of half-length radius:
				// 3000 m and a 400 m radius give about 3026.5 m. The semicircle check below drops
				// crossing points nearer than this, which leaves only the far half of the circle.
				dist_rough_ess = Math.Sqrt(dist_rough_tp * dist_rough_tp + goal_tp.Radius * goal_tp.Radius);
			}
		
			for (gp_idx = 0; gp_idx < no_of_tps; gp_idx++)
			{
				// Restarts at 1 for each turnpoint, so every turnpoint is matched against the
				// whole tracklog.
				int tracklog_end_idx = 1;
				// init tp and radii, remember last version of g radius
				FsFsdb.Turnpoint tp = tps[gp_idx];
				// GetCloseTime can bring the close earlier, to the max-time-en-route deadline or
				// the task stop time.
				DateTime tp_close = GetCloseTime(gp_idx, tp.Close.Utc_time);
				QuaraVo.Time tp_open = tp.Open;
				// The margin widens the outer test radius and narrows the inner one: radius 400
				// and margin 0.05 give 420 and 380.
				double tp_radius_g = tp.Radius * (1 + _tp_radius_error_margin);
				double tp_radius_s = tp.Radius * (1 - _tp_radius_error_margin);

				// Take tracklog points until after tp open
				while (tracklog_end_idx < tracklog_length && points[tracklog_end_idx].Time.Utc_time < tp_open.Utc_time.AddSeconds(-jump_the_gun_max))
				{
					tracklog_end_idx++;
				}

				// Only scans when fixes remain and the fix before the first scanned one is not
				// already after close.
				if (tracklog_end_idx < tracklog_length && !(points[tracklog_end_idx - 1].Time.Utc_time > tp_close))
				{

					// Take tracklog points until end of tp time, or end of tracklog
					List<Crossing> local_tp_crossings = new List<Crossing>();

					//This HACK is for startgates with no tp0. Not really adhering to the rules!
					if (gp_idx == 0 && _do_not_check_first_tp == true)
					{
						Crossing cr = new Crossing();
						cr.Time = new QuaraVo.Time(_task_definition.Turnpoints[0].Open.Local_time, _task_definition.Turnpoints[0].Open.Utc_offset);
						// With a jump allowance the crossing takes the time of the last fix before
						// the window instead of the open time.
						if (jump_the_gun_max > 0) cr.Time = points[tracklog_end_idx - 1].Time;
						cr.Tracklog_from_idx = 0;
						cr.Tracklog_to_idx = 0;
						// From and To are the turnpoint centre at altitude 0 with the crossing
						// time, and both indexes are 0.
						cr.From = new FsGeo.Geopoint(_task_definition.Turnpoints[0].Geopoint.Deg_lon, _task_definition.Turnpoints[0].Geopoint.Deg_lat, 0, new QuaraVo.Time(cr.Time.Utc_time), "", "");
						cr.To = cr.From;
						// A copy of the first turnpoint's point, so that the time set on it stays with
						// this pilot's crossing and the task definition, shared by all pilots, is not
						// changed.
						FsGeo.Geopoint tp0_gp = _task_definition.Turnpoints[0].Geopoint;
						cr.CrossingPoint = new FsGeo.Geopoint(tp0_gp.Deg_lon, tp0_gp.Deg_lat, tp0_gp.GpsAltitude, null, tp0_gp.Name, tp0_gp.Description);
						if (cr.CrossingPoint != null) 
						{
							cr.CrossingPoint.Time = cr.Time;							
							if (jump_the_gun_max > 0)
							{
								// The crossing point gets its own time, jump_the_gun_max seconds
								// before cr.Time.
								cr.CrossingPoint.Time = new QuaraVo.Time(cr.Time.Utc_time.AddSeconds(-jump_the_gun_max));
								cr.CrossingPoint.Time.Utc_offset = cr.Time.Utc_offset;
							}
						}

						cr.IsEnterCrossing = true;
						local_tp_crossings.Add(cr);
					}

					// p0 is the fix just before the window, so the first segment examined reaches
					// back into it.
					FsGeo.Geopoint p0 = points[tracklog_end_idx - 1];
					double dist_p0_to_tp = FsGeo.GeoUtil.Distance(tp.Geopoint, p0);

					// The test is on p0, so the segment that starts before close is still examined
					// even when p1 lies after it.
					for (; tracklog_end_idx < tracklog_length && p0.Time.Utc_time <= tp_close; tracklog_end_idx++)
					{
						// Sjekker GPS (p1) posisjonene etter riktig posisjon, hvor p0 er siste posisjon
					
						FsGeo.Geopoint p1 = points[tracklog_end_idx];
						double dist_p1_to_tp = FsGeo.GeoUtil.Distance(tp.Geopoint, p1);
						Crossing c = null;

						// Segments whose distance to the centre changes by more than 1,000,000
						// between the two fixes are skipped and give no crossing.
						if (!(Math.Abs(dist_p1_to_tp - dist_p0_to_tp) > 1000*1000))
						{
							QuaraVo.Time cross_time = null;
							// OBS check if last tp
							if (dist_p1_to_tp < tp_radius_g + 1000 && gp_idx == no_of_tps - 1 && this._task_definition.GoalLine != null)
							{
								#region Goal-line crossing


								if (tps.Count < 2) throw new ApplicationException("To have a goal-line you need at least two tps!!");
								// Walks back to the nearest earlier turnpoint at a different
								// position; it is needed to orient the line, and the method throws
								// if every earlier turnpoint shares the goal's position.
								int no=gp_idx;
								FsFsdb.Turnpoint tp2=tps[--no];
								for (; FsGeo.GeoUtil.IsSamePosition(tp2.Geopoint, tp.Geopoint) && no > 0; tp2 = tps[--no])
								{
								}
																
								if (FsGeo.GeoUtil.IsSamePosition(tp2.Geopoint, tp.Geopoint)) throw new ApplicationException("To have a goal-line you need at least two tps that has different location!!");
								
								// Returns null when the segment does not cross the line.
								FsGeo.Geopoint crossing_point = FsGeo.GeoUtil.GetLineCrossingGpsTime(tp2.Geopoint, tp.Geopoint, tp.Radius, p0, p1);								

								if (crossing_point != null)								
								{
									crossing_point.Time.Utc_offset = tp.Open.Utc_offset;
									cross_time = crossing_point.Time; // You get UTC_time + offest(0) so time is correct UTC
									
									// Add one to be on the safe side because of hommance between task rule, IGC, Cross with the others
									if (tp.Open.Utc_time <= cross_time.Utc_time.AddSeconds(2) && cross_time.Utc_time.AddSeconds(-2) <= tp.Close.Utc_time)
									{
										cross_time.Utc_offset = tp_open.Utc_offset; 	// Ok time is correct
										c = new Crossing();
										c.Time = cross_time;
										c.Tracklog_from_idx = tracklog_end_idx - 1;
										c.Tracklog_to_idx = tracklog_end_idx;
										c.From = p0;
										c.To = p1;
										c.CrossingPoint = crossing_point;
										c.IsEnterCrossing = true;

										local_tp_crossings.Add(c);
									}
								}
								else if (use_semi_circle_control_zone_for_goal_line) 							
								{
									// With no line crossing, a cylinder crossing is accepted
									// instead when it lies on the far half of the goal circle, as
									// set by dist_rough_ess above.
									c = CheckForCylinderCrossing(jump_the_gun_max, gp_idx, tracklog_end_idx, tp, tp_open, tp_radius_g, tp_radius_s, p0, dist_p0_to_tp, p1, dist_p1_to_tp);
									if (c != null && (FsGeo.GeoUtil.Distance(c.CrossingPoint, last_tp.Geopoint) < dist_rough_ess)) c = null;
								}
								#endregion
							}
							else if (gp_idx == _task_definition.EsTpNo - 1 && this._sfg.Use_CESS)
							{
								// Start glide is the horizontal distance divided by the height
								// above the cone base, where the base is the turnpoint altitude
								// minus radius divided by the incline ratio. For example, altitude
								// 500, radius 400 and ratio 5 give a base of 420, so a fix 2000 m
								// away at 820 has a glide of 5. The altitude source is chosen as
								// GPS, QNH, true altitude, else GPS.
								double p0_start_glide;
								double p1_start_glide;

								if (_sfg.Use_GPS_alt)
								{
									p0_start_glide = dist_p0_to_tp  / (p0.GpsAltitude - (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));
									p1_start_glide = dist_p1_to_tp / (p1.GpsAltitude - (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));
								}
								else if (_sfg.Use_QNH_alt)
								{
									float alt0 = Geopoint.CalculateQnhAltitude(p0.Pressure, (float)this._sfg.QNH_setting);
									float alt1 = Geopoint.CalculateQnhAltitude(p1.Pressure, (float)this._sfg.QNH_setting);
									p0_start_glide = dist_p0_to_tp  / (alt0 - (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));
									p1_start_glide = dist_p1_to_tp / (alt1 - (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));								
								}
								else if (_sfg.Use_True_alt)
								{
									p0_start_glide = dist_p0_to_tp / (p0.TrueAltitude - (float)(tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));
									p1_start_glide = dist_p1_to_tp / (p1.TrueAltitude - (float)(tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));									
								}
								else
								{
									p0_start_glide = dist_p0_to_tp / (p0.GpsAltitude - (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));
									p1_start_glide = dist_p1_to_tp / (p1.GpsAltitude - (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio));										
								}
							
								// p1 is inside the cone when its glide lies between 0 and the
								// incline ratio; a negative glide means it is below the base.
								bool p1_altitude_above_GR = (p1_start_glide >= 0 && p1_start_glide <= (double)_sfg.ESS_incline_ratio);

								if (p1_altitude_above_GR)
								{
									// Crossing above glide ratio?
									bool p0_altitude_above_GR = (p0_start_glide > (double)_sfg.ESS_incline_ratio);
									// If p0 was still outside the cone the crossing is
									// interpolated; otherwise p0 is already inside and the
									// crossing is placed at p0 and its time.
									if (p0_altitude_above_GR)
									{
										c = this.GetCESS_crossing(tracklog_end_idx, p0, p1, dist_p0_to_tp, dist_p1_to_tp, tp, (double)this._sfg.ESS_incline_ratio);
									}
									else
									{
										c = new Crossing();

										c.IsEnterCrossing = true;
										c.Time = p0.Time;
										c.Time.Utc_offset = tp_open.Utc_offset;
										c.Tracklog_from_idx = tracklog_end_idx - 1;
										c.Tracklog_to_idx   = tracklog_end_idx;
										c.From = p0;
										c.To   = p1;
										c.CrossingPoint = p0;
									}
								}
								
								// No luck then, try normal II flatish?
								if (c == null) 
								{
									c = CheckForCylinderCrossing(jump_the_gun_max, gp_idx, tracklog_end_idx, tp, tp_open, tp_radius_g, tp_radius_s, p0, dist_p0_to_tp, p1, dist_p1_to_tp);
								}
							}
							else
							{
								c = CheckForCylinderCrossing(jump_the_gun_max, gp_idx, tracklog_end_idx, tp, tp_open, tp_radius_g, tp_radius_s, p0, dist_p0_to_tp, p1, dist_p1_to_tp);
							}
						}

						if (c != null)
						{
							local_tp_crossings.Add(c);
						}
						// The current fix and its distance become the next segment's start, so
						// each distance is computed once.
						p0 = p1;
						dist_p0_to_tp = dist_p1_to_tp;
					}
					// Only turnpoints whose window was scanned get a list here; the others keep
					// the empty list made above.
					this._tps_crossings[gp_idx] = local_tp_crossings;
				}
			}
			// Returns true even when no crossing was found.
			return true;
		}

		/// <summary>
		/// Interpolates where segment p0→p1 meets the end-of-speed-section cone. It returns an
		/// enter crossing with an estimated time, position and altitude, or null when no position
		/// is found. The altitude source follows the score formula, in the same order as in
		/// FindTpCrossings.
		/// </summary>
		private Crossing GetCESS_crossing(int tracklog_point_idx, FsGeo.Geopoint p0, FsGeo.Geopoint p1, double dist_p0_to_goal, double dist_p1_to_goal, FsFsdb.Turnpoint tp, double ess_incline_ratio)
		{
			Crossing result;
			result = new Crossing();
			result.IsEnterCrossing = true;
			result.Tracklog_from_idx = tracklog_point_idx - 1;
			result.Tracklog_to_idx   = tracklog_point_idx;
			result.From = p0;
			result.To   = p1;
			
			// Altitude of the cone base, truncated to an integer.
			int alt_above_ess = (int) (tp.Geopoint.GpsAltitude - tp.Radius / this._sfg.ESS_incline_ratio);
			float p0_alt,p1_alt;
			if (_sfg.Use_GPS_alt) 
			{
				p0_alt = p0.GpsAltitude; p1_alt = p1.GpsAltitude;
			}
			else if (_sfg.Use_QNH_alt) 
			{
				p0_alt = Geopoint.CalculateQnhAltitude(p0.Pressure, (float)this._sfg.QNH_setting);
				p1_alt = Geopoint.CalculateQnhAltitude(p1.Pressure, (float)this._sfg.QNH_setting);
			}
			else if (_sfg.Use_True_alt) 
			{
				p0_alt = p0.TrueAltitude; p1_alt = p1.TrueAltitude;
			}
			else 
			{
				p0_alt = p0.GpsAltitude; p1_alt = p1.GpsAltitude;
			}

			// Used when both fixes share an altitude: the distance at which the cone surface lies
			// at p1's height.
			double alt_bel_ess = ess_incline_ratio * (p1_alt - alt_above_ess);
			double dist_to_goal;
			
			if (p0_alt != p1_alt)
			{
				// dist_to_goal is the change in distance per metre of altitude along the segment.
				// Setting distance d = dist_p1 + k·(alt − p1_alt) equal to the cone rule d =
				// ratio·(alt − base) and solving for d gives the next line. alt_bel_ess is
				// therefore the distance from the centre at which the segment meets the cone.
				dist_to_goal = (dist_p0_to_goal - dist_p1_to_goal) / (p0_alt - p1_alt);               
				alt_bel_ess = (((double)p1_alt - (double) alt_above_ess) * dist_to_goal -  dist_p1_to_goal)/ (dist_to_goal / ess_incline_ratio - 1);
			}

			// Cone altitude at that distance: base plus distance divided by the ratio.
			double ess_alt = alt_above_ess + alt_bel_ess / ess_incline_ratio;
			
			double rel_time;
			
			if (dist_p0_to_goal == dist_p1_to_goal) rel_time = 0; 
			else rel_time = (alt_bel_ess - dist_p1_to_goal) / (dist_p0_to_goal - dist_p1_to_goal);

			DateTime cross_utc_time = p1.Time.Utc_time - System.TimeSpan.FromTicks((long) (rel_time * (p1.Time.Utc_time - p0.Time.Utc_time).Ticks));

			result.CrossingPoint = FsGeo.Alhazen.WptShortcut(p0, tp.Geopoint, p1, alt_bel_ess);
			// As for a cylinder, the shortcut is null when a fix lies inside the circle; it is
			// retried at p0 and then at p1, and without a point the cylinder check is used.
			if (result.CrossingPoint == null) result.CrossingPoint = FsGeo.Alhazen.WptShortcut(p0, tp.Geopoint, p0, alt_bel_ess);
			if (result.CrossingPoint == null) result.CrossingPoint = FsGeo.Alhazen.WptShortcut(p1, tp.Geopoint, p1, alt_bel_ess);
			if (result.CrossingPoint == null) return null;
			// The crossing point takes the cone altitude and the interpolated time, and the
			// crossing shares that same Time object.
			result.CrossingPoint.GpsAltitude = (short) ess_alt;
			result.CrossingPoint.Time = new QuaraVo.Time(cross_utc_time);
			result.CrossingPoint.Time.Utc_offset = tp.Open.Utc_offset;
			result.Time = result.CrossingPoint.Time;
		
			return result;
		}
		
		/// <summary>
		/// Reports a crossing of the cylinder boundary between p0 and p1 within the time window, or
		/// null. The radius test uses the inner and outer radii, and the time test allows the
		/// jump-the-gun allowance before open and 2 s slack at both ends.
		/// </summary>
		private Flight.Crossing CheckForCylinderCrossing(double jump_the_gun_max, int tp_idx, int tracklog_point_idx, FsFsdb.Turnpoint tp, QuaraVo.Time tp_open, double tp_radius_g, double tp_radius_s, FsGeo.Geopoint p0, double dist_p0_to_tp, FsGeo.Geopoint p1, double dist_p1_to_tp)
		{

			// Find tp crossing points
			QuaraVo.Time cross_time = null;
			Crossing c = null;
			// One end must be on or outside the inner radius and the other on or inside the outer
			// radius: with radii 380 and 420, fixes at 450 and 390 pass.
			bool first_check = 
				dist_p0_to_tp >= tp_radius_s && dist_p1_to_tp <= tp_radius_g
				||
				dist_p1_to_tp >= tp_radius_s && dist_p0_to_tp <= tp_radius_g;

			if (first_check)
			{
				
				cross_time = FsGeo.GeoUtil.GetCylinderCrossingGpsTime(tp.Geopoint, tp.Radius, p0, p1);
				if (cross_time != null)
				{
				
					// Add one to be on the safe side because of hommance between task rule, IGC, Cross with the others
					if (tp.Open.Utc_time.AddSeconds(-jump_the_gun_max) <= cross_time.Utc_time.AddSeconds(2) 
					&& cross_time.Utc_time.AddSeconds(-2) <= tp.Close.Utc_time)
					{
					
						cross_time.Utc_offset = tp_open.Utc_offset; 	// Ok time is correct
					
						c = new Crossing();
						if (dist_p0_to_tp >= dist_p1_to_tp)
						{
							c.IsEnterCrossing = true;
						}
						else
						{
							c.IsEnterCrossing = false;
						}
						// Without jump allowance an early crossing time is raised to the open
						// time, so a start cannot count before the gate.
						if (jump_the_gun_max == 0 && cross_time.Utc_time < tp.Open.Utc_time) cross_time.Utc_time = tp.Open.Utc_time;
						c.Time = cross_time;
						c.Tracklog_from_idx = tracklog_point_idx - 1;
						c.Tracklog_to_idx = tracklog_point_idx;
						c.From = p0;
						c.To = p1;
						c.CrossingPoint = WelviTro.FsGeo.Alhazen.WptShortcut(p0, tp.Geopoint, p1, tp.Radius);
						// floating point precision sometimes fails
						if (c.CrossingPoint == null) c.CrossingPoint = FsGeo.Alhazen.WptShortcut(p0, tp.Geopoint, p0, tp.Radius);
						// And then handle last crossing points
						if (c.CrossingPoint == null) c.CrossingPoint = FsGeo.Alhazen.WptShortcut(p1, tp.Geopoint, p1, tp.Radius);
						

// The boundary point takes the crossing time and p1's altitude.
if (c.CrossingPoint != null) { c.CrossingPoint.Time = c.Time; c.CrossingPoint.GpsAltitude = p1.GpsAltitude; }
					}
				}
				// This HACK is used when 2 GPS points have same position for cylinder
				else if (tp.Open.Utc_time <= p0.Time.Utc_time.AddSeconds(2) && p1.Time.Utc_time.AddSeconds(-2) <= tp.Close.Utc_time)
				{ 
					// This branch runs when no crossing time was computed but the segment's times
					// overlap the turnpoint window; the time is raised to open here even with a
					// jump allowance.
					if (tp_idx == _task_definition.EsTpNo-1) 
					{
						cross_time = new Time(p1.Time.Utc_time);	// To give goal time as close as possible because of first check before this cross_time is set!
					}
					else
					{
						cross_time = new Time(p0.Time.Utc_time);
					}
					cross_time.Utc_offset = tp_open.Utc_offset;
					if (cross_time.Utc_time < tp.Open.Utc_time) cross_time.Utc_time = tp.Open.Utc_time;

					c = new Crossing();
					if (dist_p0_to_tp >= dist_p1_to_tp)
					{
						c.IsEnterCrossing = true;
					}
					else
					{
						c.IsEnterCrossing = false;
					}
					c.Time = cross_time;
					c.Tracklog_from_idx = tracklog_point_idx - 1;
					c.Tracklog_to_idx = tracklog_point_idx;
					c.From = p0;
					c.To = p1;
					c.CrossingPoint = WelviTro.FsGeo.Alhazen.WptShortcut(p0, tp.Geopoint, p1, tp.Radius);
					// floating point precision sometimes fails
					if (c.CrossingPoint == null) c.CrossingPoint = FsGeo.Alhazen.WptShortcut(p0, tp.Geopoint, p0, tp.Radius);
					// And then handle last crossing points
					if (c.CrossingPoint == null) c.CrossingPoint = FsGeo.Alhazen.WptShortcut(p1, tp.Geopoint, p1, tp.Radius);
					// The point on the cylinder has no altitude of its own: it takes that of the fix
					// after the crossing (the altitude at ESS).
					if (c.CrossingPoint != null) { c.CrossingPoint.Time = c.Time; c.CrossingPoint.GpsAltitude = p1.GpsAltitude; }
				}


			}
			// Null when the radius test or the time window failed.
			return c;
		}

		/// <summary>
		/// Returns the earliest of the turnpoint's own close, _max_time_of_day and, for a stopped
		/// task, the stop time. The stop time applies to turnpoints up to and including ESS, or to
		/// every turnpoint when EsTpNo is 0. For example, with close 17:00, limit 16:30 and a stop
		/// at 16:10, a turnpoint up to ESS gets 16:10 and one after it gets 16:30.
		/// </summary>
		protected virtual System.DateTime GetCloseTime(int tp_idx, System.DateTime original_close_utc_time)
		{
			System.DateTime deadline =	original_close_utc_time;

			if (_max_time_of_day.Utc_time.CompareTo(deadline) < 0)
			{
				deadline = _max_time_of_day.Utc_time;
			}

			if (_task_state != null && _task_state.StateOfTask == FsTaskState.TaskState.Stopped)
			{
				if (_task_definition.EsTpNo == 0 || tp_idx < _task_definition.EsTpNo) // Task Stop (Scottish)
				{
					QuaraVo.Time stop_time = _task_state.TaskStopTime;
					if (stop_time.Utc_time.CompareTo(deadline) < 0)
					{
						deadline =	stop_time.Utc_time;
					}
				}
			}
			return deadline;
		}
		
		/// <summary>
		/// Works bottom up from last ss turnpoint
		/// </summary>
		/// 
		public bool FindValidTpCrossings()
		{
			// Returns false when FindTpCrossings has not filled any candidates. Otherwise it tries
			// the deepest turnpoint first: for each last index from the final turnpoint down, it
			// looks for one crossing per turnpoint from 0 to that index in non-decreasing time.
			// The first index that succeeds wins, and SsTpNo − 1 is passed as the start index.
			if (this._tps_crossings == null) return false;

			int last_tp_idx = this._tps_crossings.Length - 1;
			int ess_idx = this._task_definition.SsTpNo - 1;

			// LAst point for ss tp crossing
			Crossing[] c = new Crossing[last_tp_idx + 1];
			for (int idx = last_tp_idx; idx >= 0; idx--)
			{
				bool valid_path = FindPathThroughCrossings(ess_idx, idx, c);
			
				if (valid_path) 
				{
					break;
				}
			}

			// For a race with ground start the first turnpoint takes its earliest candidate once a
			// path exists; c[0] is non-null only then.
			if (_task_definition.TypeOfTask == FsTaskDefinition.TaskType.Race && _task_definition.Ground_start && c[0] != null)
			{
				c[0] = this._tps_crossings[0][0];
			}
		
			this._crossings = c;
		
			// True when at least the first turnpoint was reached.
			return (c[0] != null);
		}

		/// <summary>
		/// Recursive backtracking from tp_idx down to 0, where crossings[tp_idx + 1] holds the
		/// crossing already chosen above. Reaching index −1 means the whole path fits.
		/// </summary>
		private bool FindPathThroughCrossings(int ss_idx, int tp_idx, Crossing[] crossings)
		{
			if (tp_idx < 0)
			{
				return true;
			}
			bool result = false;
			if (tp_idx == ss_idx)
			{
				// When the start is the top of the path, the first candidate after the start's
				// open time is taken whose IsEnterCrossing equals use_exit. That means enter
				// crossings when the start shares a position with the next turnpoint and is
				// larger, and exit crossings otherwise.
				if (crossings[tp_idx + 1] == null)
				{
					Turnpoint compare_tp1 = this._task_definition.Turnpoints[ss_idx];
					Turnpoint compare_tp2 = this._task_definition.Turnpoints[ss_idx + 1];
					bool use_exit = compare_tp1.IsAtSamePosition(compare_tp2) && compare_tp1.Radius > compare_tp2.Radius;
					
					for (int j = 0; j < this._tps_crossings[tp_idx].Count; j++)
					{
						if (this._tps_crossings[tp_idx][j].Time.Utc_time >= compare_tp1.Open.Utc_time  && this._tps_crossings[tp_idx][j].IsEnterCrossing == use_exit)
						{
							crossings[tp_idx] = this._tps_crossings[tp_idx][j];
							result = FindPathThroughCrossings(ss_idx, tp_idx - 1, crossings);
							if (result)
							{
								break;
							}
						}
					}
				}
				else 
				{
					// With a later crossing chosen, the start takes the latest candidate no later
					// than it: with candidates 13:05, 13:10 and 13:40 against 13:30 it picks
					// 13:10. It falls back to earlier ones if the rest of the path fails, and here
					// neither open time nor direction is checked.
					for (int j = _tps_crossings[tp_idx].Count - 1; j >= 0; j--)
					{
						if (_tps_crossings[tp_idx][j].Time.Utc_time <= crossings[tp_idx + 1].Time.Utc_time)
						{
							crossings[tp_idx] = _tps_crossings[tp_idx][j];
							result = FindPathThroughCrossings(ss_idx, tp_idx - 1, crossings);
							if (result)
							{
								break;
							}
						}
					}
				}
			}
			else
			{
				// Other turnpoints try their candidates earliest first and take one no later than
				// the next chosen crossing; the top turnpoint, or one with nothing chosen above,
				// accepts any. Against 13:30, the candidates 13:05, 13:10 and 13:40 give 13:05.
				for (int j = 0; j < _tps_crossings[tp_idx].Count; j++)
				{
					if (tp_idx == this._tps_crossings.Length - 1 || (crossings[tp_idx + 1] == null) || (crossings[tp_idx + 1] != null && _tps_crossings[tp_idx][j].Time.Utc_time <= crossings[tp_idx + 1].Time.Utc_time))
					{
						crossings[tp_idx] = _tps_crossings[tp_idx][j];
						result = FindPathThroughCrossings(ss_idx, tp_idx - 1, crossings);
						if (result)
						{
							break;
						}
					}
				}
			}
			if (!result)
			{
				// Clearing the slot on failure means abandoned attempts leave no entries behind,
				// which keeps the non-null entries in one unbroken run.
				crossings[tp_idx] = null;
			}
			return result;
		}

		/// <summary>
		/// Largest distance between any two fixes, sampling every other fix; 1000 fixes mean 500 ×
		/// 500 = 250,000 distance calls.
		/// </summary>
		private double OpenDistance()
		{
			if (this._tracklog == null || this._tracklog.Points.Length == 0) return 0;

			double biggest_dist = 0;
			int tracklog_length = this._tracklog.Points.Length;
			WelviTro.FsGeo.Geopoint[] points = this._tracklog.Points;
			for (int p1 = 0; p1 < tracklog_length; p1+=2)
			{
				WelviTro.FsGeo.Geopoint p1_gp = points[p1];
				for (int p2 = 0; p2 < tracklog_length; p2 += 2)
				{
					double dist = WelviTro.FsGeo.GeoUtil.Distance(p1_gp, points[p2]);
					if (dist > biggest_dist) biggest_dist = dist;
				}
			}
			return biggest_dist;
		}

		/// <summary>
		/// Measures every fix from tr_idx_start until the deadline against the goal-line segment in
		/// flat UTM coordinates. It returns the nearest fix and point on the line, the nearest one
		/// after the altitude bonus, and the same values for the last fix before the deadline.
		/// landed_before_deadline turns false when a later fix is met.
		/// </summary>
		private static void FindIndexOfTrPointNearestGoalLine(
			FsGeo.Geopoint[] goalline, 
			FsGeo.Geopoint gp, 
			double tp_r, 
			System.DateTime deadline, 
			FsGeo.Geopoint[] tr_points, 
			int tr_idx_start, 
			ScoreFormulaParameter sfg, 
			out int tr_idx_shortest_dist, 
			out int bonus_tr_idx_shortest_dist,
			out FsGeo.Geopoint gp_on_goalline, 
			out FsGeo.Geopoint bonus_gp_on_goalline, 
			out int ltr_idx, 
			out FsGeo.Geopoint ltr_gp_on_goalline,
			out bool landed_before_deadline,
			out double shortest_dist,
			out double bonus_shortest_dist,
			out double ltr_dist,
			out double bonus_ltr_dist)
		{
			if (tr_idx_start >= tr_points.Length) throw new ApplicationException("Wrong tr_idx_start in FindIndexOfTrPointNearestGoalLine() was greater than last index in tracklog. Programming error...");

			#region Convert goal-line to utm
			int bonus_gr = sfg.Bonus_GR;			
			double ltr_x, ltr_y,  dummy_x, dummy_y;
			byte zone_nr = 0;
			char zone_char;
			// The zone of the goal turnpoint comes out here, and each later conversion is handed a
			// fresh copy of that zone number.
			FsGeo.GeoUtil.DegToUtm(gp.Deg_lon, gp.Deg_lat, out ltr_x, out ltr_y, ref zone_nr, out zone_char);

			byte dummy_zone_nr;

			dummy_zone_nr = zone_nr;
			FsGeo.GeoUtil.DegToUtm(goalline[0].Deg_lon, goalline[0].Deg_lat, out dummy_x, out dummy_y, ref dummy_zone_nr, out zone_char);
			FsGeo.GeoUtil.PointD gl_0 = new FsGeo.GeoUtil.PointD(dummy_x, dummy_y);
			
			dummy_zone_nr = zone_nr;
			FsGeo.GeoUtil.DegToUtm(goalline[1].Deg_lon, goalline[1].Deg_lat, out dummy_x, out dummy_y, ref dummy_zone_nr, out zone_char);
			FsGeo.GeoUtil.PointD gl_1 = new FsGeo.GeoUtil.PointD(dummy_x, dummy_y);

			double goalline_distance = Math.Sqrt((gl_0.y-gl_1.y)*(gl_0.y-gl_1.y)+(gl_0.x-gl_1.x)*(gl_0.x-gl_1.x));
			#endregion
			#region Find point with shortest distance to goal-line
			int tr_idx = tr_idx_start;
			tr_idx_shortest_dist = tr_idx;
			bonus_tr_idx_shortest_dist = tr_idx;
			shortest_dist = double.MaxValue;
			bonus_shortest_dist = shortest_dist;
			ltr_dist = shortest_dist;
			bonus_ltr_dist = shortest_dist;
			int points_in_tracklog = tr_points.Length;

			FsGeo.GeoUtil.PointD pd = new FsGeo.GeoUtil.PointD();

			double shortest_dist_x = pd.x;
			double shortest_dist_y = pd.y;
			double bonus_shortest_dist_x = pd.x;
			double bonus_shortest_dist_y = pd.y;
			landed_before_deadline = true;
			
			for (; tr_idx < points_in_tracklog; tr_idx++)
			{
				FsGeo.Geopoint trp = tr_points[tr_idx];
				
				if (trp.Time.Utc_time > deadline)
				{
					landed_before_deadline = false;
					break;
				}
				dummy_zone_nr = zone_nr;
				FsGeo.GeoUtil.DegToUtm(trp.Deg_lon, trp.Deg_lat, out dummy_x, out dummy_y, ref dummy_zone_nr, out zone_char);
				FsGeo.GeoUtil.PointD tracklog_point = new FsGeo.GeoUtil.PointD(dummy_x, dummy_y);
			
				// Distance from the fix to the nearest point of the segment, in UTM metres.
				pd =  FsGeo.GeoUtil.GetNearestPointOnLineSegmentABfromC(gl_0, gl_1, tracklog_point, goalline_distance);
				double dist = Math.Sqrt((tracklog_point.y-pd.y)*(tracklog_point.y-pd.y)+(tracklog_point.x-pd.x)*(tracklog_point.x-pd.x));
	
				if (dist < shortest_dist)
				{

					shortest_dist = dist;
					tr_idx_shortest_dist = tr_idx;
					shortest_dist_x = pd.x;
					shortest_dist_y = pd.y;
				}
				ltr_dist = dist;
				
				double bonus_dist;
				if (sfg.Use_GPS_alt)
				{
					bonus_dist = (trp.GpsAltitude - gp.GpsAltitude) * bonus_gr;
				}
				else if (sfg.Use_QNH_alt)
				{
					float alt = Geopoint.CalculateQnhAltitude(trp.Pressure, (float)sfg.QNH_setting);
					bonus_dist = (alt - gp.GpsAltitude) * bonus_gr;
				}
				else if (sfg.Use_True_alt)
				{
					bonus_dist = (trp.TrueAltitude - gp.GpsAltitude) * bonus_gr;
				}
				else 
				{
					bonus_dist = (trp.GpsAltitude - gp.GpsAltitude) * bonus_gr;
				}

				// The bonus subtracts altitude above the goal turnpoint times Bonus_GR, floored at
				// 0: 900 m away and 50 m above with a ratio of 5 gives 650, while 200 m above
				// gives 0.
				dist = Math.Max(0, dist - bonus_dist);

				if (dist < bonus_shortest_dist)
				{
					bonus_shortest_dist = dist;
					bonus_tr_idx_shortest_dist = tr_idx;
					bonus_shortest_dist_x = pd.x;
					bonus_shortest_dist_y = pd.y;
				}
				bonus_ltr_dist = dist;
			}
			#endregion
			gp_on_goalline = new FsGeo.Geopoint(zone_nr, zone_char, shortest_dist_x, shortest_dist_y);
			bonus_gp_on_goalline = new FsGeo.Geopoint(zone_nr, zone_char, bonus_shortest_dist_x, bonus_shortest_dist_y);
			// The last fix examined, which is tr_idx_start − 1 when the first fix is already past
			// the deadline; ltr_gp_on_goalline uses the nearest line point from that final pass.
			ltr_idx = tr_idx - 1;
			ltr_gp_on_goalline = new FsGeo.Geopoint(zone_nr, zone_char, pd.x, pd.y);

			
			return;
		}		
		

		/// <summary>
		/// Turns _crossings into the flown distance fields. It returns early, leaving them
		/// untouched, without tracklog points or without any valid crossing, and open tasks use
		/// OpenDistance. Otherwise the remaining distance is measured from the last reached
		/// turnpoint's crossing point through the later fixes until the deadline. Flown distance is
		/// then task distance minus the smallest remaining distance.
		/// </summary>
		protected void CalculateFlownTaskDistance()
		{
		
			#region check if tracklog exists
			// Tracklog exists			
			Tracklog tracklog =	_tracklog;
			if (tracklog == null)
			{
				return;
			}
			FsGeo.Geopoint[] points = tracklog.Points;
			if (points == null)
			{
				return;
			}
			int points_in_tracklog = points.Length;
			if (points_in_tracklog == 0)
			{
				return;
			}
			#endregion
		
			List<FsFsdb.Turnpoint> tps = _task_definition.Turnpoints;
			int no_of_tps = tps.Count;
			if (_task_definition.TypeOfTask == FsTaskDefinition.TaskType.Open) 
			{
				this._distance = OpenDistance();
				this._last_track_point_distance = this._distance;
				return ;
			}

			#region find crossing_point of last tp for flown task	
			int no_of_crossings = this._crossings == null ? 0 : this._crossings.Length;
			int crossing_idx = 0;
			for (; crossing_idx < no_of_crossings; crossing_idx++)
			{
				if (_crossings[crossing_idx] == null)
				{
					break;
				}
			}
			// crossing_idx becomes the index of the last reached turnpoint, or −1 when none was
			// reached.
			crossing_idx--;
			#endregion

			// No valid crossings
			if (crossing_idx < 0) 
			{
				return ;
			}

			FsGeo.Geopoint task_last_counting_track_point_gp = this._crossings[crossing_idx].CrossingPoint;
			FsGeo.Geopoint task_bonus_last_counting_track_point_gp = task_last_counting_track_point_gp;
			bool landed_before_deadline = true;
			FsGeo.Geopoint task_last_track_point_gp = this._crossings[crossing_idx].CrossingPoint;
			int task_last_track_point_idx_from = this._crossings[crossing_idx].Tracklog_from_idx;
			int task_last_track_point_idx_to = this._crossings[crossing_idx].Tracklog_to_idx;
			double task_distance = _task_definition.TaskDistance;
			double flown_distance = 0;
			double bonus_task_distance = 0;
			double ltr_dist = 0;
			double bonus_ltr_dist = 0;


			// All turnpoints reached: the pilot is credited the full task distance.
			if (crossing_idx == no_of_tps - 1)
			{
				// Last point of last wpt in task		
				flown_distance = task_distance;
				bonus_task_distance = task_distance;

				if (_task_definition.TypeOfTask == FsTaskDefinition.TaskType.Open)
				{
					FsGeo.Geopoint gp=null;
					// special case for only to wpt and goal as the actual goal 
					if (no_of_tps == 1)
					{
						gp= this._task_definition.Turnpoints[0].Geopoint;
						flown_distance = - this._task_definition.Turnpoints[0].Radius;
						bonus_task_distance = flown_distance;
					}
					else
					{
						gp = task_last_counting_track_point_gp;
					}

					int tr_point = task_last_track_point_idx_from;
					
					double max_dist_from_tp1 = 0;
					double bonus_dist_from_tp1 = 0;

					DateTime deadline;
				
					// Time limit for goal at goal
					deadline = GetCloseTime(crossing_idx, _task_definition.TaskClose.Utc_time);
					// Find max distance from gp
					// Remember all airtime and trucking at the end of task is valid for task.

					if (_task_definition.HeadingPoint == null)
					{
						for (int idx = task_last_track_point_idx_from; idx < points_in_tracklog; idx++)
						{
							if (deadline.AddSeconds(2) < points[idx].Time.Utc_time)
							{
								landed_before_deadline = false;
								break;
							}
							
							
							double dist_from_tp1 = FsGeo.GeoUtil.Distance(gp, points[idx]);
							if (dist_from_tp1 > max_dist_from_tp1)
							{
								task_last_counting_track_point_gp = points[idx];
								max_dist_from_tp1 = dist_from_tp1;
							}
						
							float alt;
							if (_sfg.Use_GPS_alt)
							{
								alt = points[idx].GpsAltitude;
							}
							else if (_sfg.Use_QNH_alt)
							{
								alt = Geopoint.CalculateQnhAltitude(points[idx].Pressure, (float)this._sfg.QNH_setting);
							}
							else if (_sfg.Use_True_alt)
							{
								alt = points[idx].TrueAltitude;
							}
							else 
							{
								alt = points[idx].GpsAltitude;
							}
							dist_from_tp1 += (alt - _task_definition.GoalAltitude) * this._sfg.Bonus_GR;
						
							if (dist_from_tp1 > bonus_dist_from_tp1)
							{
								task_bonus_last_counting_track_point_gp = points[idx];
								bonus_dist_from_tp1 = dist_from_tp1;
							}

							tr_point = idx;
						}
					} // Do it with ghosting to Heading point is used
					else
					{
						FsGeo.Geopoint c = this._crossings[crossing_idx].CrossingPoint;
						FsGeo.Geopoint h = this._task_definition.HeadingPoint;
						for (int idx = task_last_track_point_idx_from; idx < points_in_tracklog; idx++)
						{
							if (deadline.AddSeconds(2) < points[idx].Time.Utc_time)
							{
								landed_before_deadline = false;
								break;
							}							
							
							double dist_from_tp1 = FsGeo.Rotate.DistFromPointAInDirectionOfPointB(c, h, points[idx]);
							
							if (dist_from_tp1 > max_dist_from_tp1)
							{
								task_last_counting_track_point_gp = points[idx];
								max_dist_from_tp1 = dist_from_tp1;
							}
							
							float alt;
							if (_sfg.Use_GPS_alt)
							{
								alt = points[idx].GpsAltitude;
							}
							else if (_sfg.Use_QNH_alt)
							{
								alt = Geopoint.CalculateQnhAltitude(points[idx].Pressure, (float)this._sfg.QNH_setting);
							}
							else if (_sfg.Use_True_alt)
							{
								alt = points[idx].TrueAltitude;
							}
							else 
							{
								alt = points[idx].GpsAltitude;
							}							
							dist_from_tp1 += (alt - _task_definition.GoalAltitude) * this._sfg.Bonus_GR;
						
							if (dist_from_tp1 > bonus_dist_from_tp1)
							{
								task_bonus_last_counting_track_point_gp = points[idx];
								bonus_dist_from_tp1 = dist_from_tp1;
							}

							tr_point = idx;
						}
					}

					#region PreCalc with improvements
					task_last_track_point_gp = points[tr_point];
					// distance non-improved and improved
					ltr_dist = flown_distance + FsGeo.GeoUtil.Distance(gp, task_last_track_point_gp);
					float au;
					if (_sfg.Use_GPS_alt)
					{
						au = task_last_track_point_gp.GpsAltitude;
					}
					else if (_sfg.Use_QNH_alt)
					{
						au = Geopoint.CalculateQnhAltitude(task_last_track_point_gp.Pressure, (float)this._sfg.QNH_setting);
					}
					else if (_sfg.Use_True_alt)
					{
						au = task_last_track_point_gp.TrueAltitude;
					}
					else 
					{
						au = task_last_track_point_gp.GpsAltitude;
					}					
					bonus_ltr_dist = ltr_dist + (au - _task_definition.GoalAltitude) * this._sfg.Bonus_GR;
					#endregion

					flown_distance += max_dist_from_tp1;
					bonus_task_distance += bonus_dist_from_tp1;
				}
				else
				{
					ltr_dist = task_distance;
					bonus_ltr_dist = task_distance;
				}
			}
			else
			{
				// Non last points of last wpt in task
				double task_short = task_distance;
				double bonus_task_short = task_distance;
				double ltr_task_short = task_distance;
				double bonus_ltr_task_short = task_distance;

				// The deadline is the next turnpoint's close plus 2 s, narrowed by GetCloseTime to
				// any limit or stop time.
				DateTime deadline = GetCloseTime(crossing_idx, _task_definition.Turnpoints[crossing_idx + 1].Close.Utc_time.AddSeconds(2));
				
				// The pilot reached every turnpoint but the last, so the distance left is measured
				// to the goal line or the goal circle.
				if (crossing_idx == no_of_tps - 2)
				{
					// unorthodox task type, where goal is real goal

					// Find goalline

					FsGeo.Geopoint last_tp_gp = this._task_definition.Turnpoints[no_of_tps - 1].Geopoint;
					int last_tp_radius = this._task_definition.Turnpoints[no_of_tps - 1].Radius;
					// In goal-line handling we use direct goal line crossing handling instead of semi-ellipse
					// Note that our semi-ellipse goal ys length 2*2 times radius, while a tradiotonal goal-line is exactly 2 * radius at all points
					
					if (this._task_definition.GoalLine != null)
					{
						#region Find task distance with goal-line

						// Hack, necessary to define second tp. A hack, cause ppl dont know what they do ;0)
						FsGeo.Geopoint second_last_tp_gp = null;
						// Finds the nearest earlier turnpoint at a different position from the
						// goal, to orient the goal line.
						for (int idx = no_of_tps - 2; idx >= 0; idx--)
						{					
							second_last_tp_gp = this._task_definition.Turnpoints[idx].Geopoint;
								
							if (!FsGeo.GeoUtil.IsSamePosition(second_last_tp_gp, last_tp_gp)) break;
						}
												

						FsGeo.Geopoint[] goal_line = FsGeo.GeoUtil.GetGoalLine(second_last_tp_gp, last_tp_gp, last_tp_radius);


						int idx_closest = task_last_track_point_idx_to;
						int idx_bonus_closest = task_last_track_point_idx_to;
						int ltr_idx = task_last_track_point_idx_to;


						FsGeo.Geopoint gp_on_goal_line;
						FsGeo.Geopoint bonus_gp_on_goalline;
						FsGeo.Geopoint ltr_gp_on_goalline;

						FindIndexOfTrPointNearestGoalLine(goal_line, last_tp_gp, last_tp_radius, deadline,
							_tracklog.Points, task_last_track_point_idx_to, this._sfg, out idx_closest, out idx_bonus_closest, out gp_on_goal_line, out bonus_gp_on_goalline, out ltr_idx, out ltr_gp_on_goalline, out landed_before_deadline,
							out task_short, out bonus_task_short, out ltr_task_short, out bonus_ltr_task_short);
						// Maps the returned indexes back to fixes for the reported points.
						task_last_counting_track_point_gp = _tracklog.Points[idx_closest];
						task_bonus_last_counting_track_point_gp = _tracklog.Points[idx_bonus_closest];
						task_last_track_point_gp = _tracklog.Points[ltr_idx];
						#endregion
					}
					else
					{
						#region Find task distance with semi-elipse as goal
						// The first value examined is the crossing point itself, and the tracklog
						// fixes follow from Tracklog_to_idx.
						FsGeo.Geopoint tr_point = task_last_counting_track_point_gp;

						int tr_idx = task_last_track_point_idx_to;
						
						// Find max distance from gp
						if (FsGeo.GeoUtil.IsSamePosition(last_tp_gp, tps[no_of_tps-2].Geopoint))
						{
							task_short = tps[no_of_tps-2].Distance(tps[no_of_tps-1]);
							ltr_task_short = task_short;
							bonus_task_short = task_short;
							bonus_ltr_task_short = task_short;
						} 
						for ( ; tr_point != null; tr_point = tr_idx < points_in_tracklog ? points[tr_idx++] : null)
						{
							if (tr_point.Time.Utc_time > deadline)
							{
								landed_before_deadline = false;
								break;
							}
							task_last_track_point_gp = tr_point;
							// The remaining distance is the distance to the circle's edge taken as
							// an absolute value: 3000 m from the centre with radius 400 gives
							// 2600, and 300 m from the centre gives 100.
							double dist_old = Math.Abs(FsGeo.GeoUtil.Distance(tr_point, last_tp_gp) - last_tp_radius);
							ltr_task_short = dist_old;
							if (dist_old < task_short)
							{
								task_last_counting_track_point_gp = tr_point;
							
								task_short = dist_old;
							}
						
							float su;
							if (_sfg.Use_GPS_alt)
							{
								su = tr_point.GpsAltitude;
							}
							else if (_sfg.Use_QNH_alt)
							{
								su = Geopoint.CalculateQnhAltitude(tr_point.Pressure, (float)this._sfg.QNH_setting);
							}
							else if (_sfg.Use_True_alt)
							{
								su = tr_point.TrueAltitude;
							}
							else 
							{
								su = tr_point.GpsAltitude;
							}
							// Subtracts altitude above GoalAltitude times Bonus_GR; the result can
							// go negative and is clamped further down.
							dist_old -= (su - _task_definition.GoalAltitude) * this._sfg.Bonus_GR;
							bonus_ltr_task_short = dist_old;
						
							if (dist_old < bonus_task_short)
							{
								bonus_task_short = dist_old;
								task_bonus_last_counting_track_point_gp = tr_point;
							}
						}
						#endregion
					}
				} 
				else
				{
					#region No goal-line or ellipse simply go to tp
					FsGeo.Geopoint tr_point = task_last_counting_track_point_gp;
					int tr_point_idx = task_last_track_point_idx_to;

					// points POINT: There is a problem if last point is the last tp 	
					int p_idx = crossing_idx + 1;
					int p_end_idx = _task_definition.Turnpoints.Count - 1;
					for (; tr_point != null; tr_point = tr_point_idx < points_in_tracklog ? points[tr_point_idx++] : null)
					{
						// This loop stops at a fix at or after the deadline, while the other loops
						// stop only after it.
						if (tr_point.Time.Utc_time >= deadline)
						{
							landed_before_deadline = false;
							break;
						}
						task_last_track_point_gp = tr_point;
						List<FsGeo.Geopoint> dummylist = null;
						// Remaining distance is the shortest route from this fix through the
						// turnpoints from p_idx to the last.
						double dist_old = this._task_definition.GetShortestRoute(tr_point, p_idx, p_end_idx).Distance;
						ltr_task_short = dist_old;
						if (dist_old < task_short)
						{
							task_last_counting_track_point_gp = tr_point;
							
							task_short = dist_old;
						}
						
						float st;
						if (_sfg.Use_GPS_alt)
						{
							st = tr_point.GpsAltitude;
						}
						else if (_sfg.Use_QNH_alt)
						{
							st = Geopoint.CalculateQnhAltitude(tr_point.Pressure, (float)this._sfg.QNH_setting);
						}
						else if (_sfg.Use_True_alt)
						{
							st = tr_point.TrueAltitude;
						}
						else 
						{
							st = tr_point.GpsAltitude;
						}
						dist_old -= (st - _task_definition.GoalAltitude) * this._sfg.Bonus_GR;
						bonus_ltr_task_short = dist_old;
						
						if (dist_old < bonus_task_short)
						{
							bonus_task_short = dist_old;
							task_bonus_last_counting_track_point_gp = tr_point;
						}
					}
					#endregion
				}

				// For example, a 50000 m task with 12000 m left gives 38000 m flown.
				flown_distance = task_distance - task_short;			
				bonus_task_distance = task_distance - bonus_task_short;
				ltr_dist = task_distance - ltr_task_short;
				bonus_ltr_dist = task_distance - bonus_ltr_task_short;
			}

			// sanitycheck
			if (flown_distance < 0) flown_distance = 0;
			if (flown_distance > task_distance) flown_distance = task_distance;
			if (ltr_dist < 0) ltr_dist = 0;
			if (ltr_dist > task_distance) ltr_dist = task_distance;
			if (bonus_task_distance < 0) bonus_task_distance = 0;
			if (bonus_task_distance > task_distance) bonus_task_distance = task_distance;
			if (bonus_ltr_dist < 0) bonus_ltr_dist = 0;
			if (bonus_ltr_dist > task_distance) bonus_ltr_dist = task_distance;

			// The offset is written onto the Time objects of the chosen points themselves, which
			// can be tracklog fixes.
			task_last_counting_track_point_gp.Time.Utc_offset = _task_definition.TaskOpen.Utc_offset;
			task_last_track_point_gp.Time.Utc_offset = _task_definition.TaskOpen.Utc_offset;

			this._distance = flown_distance;
			this._bonus_distance = bonus_task_distance;
			this._last_counting_track_point_gp = task_last_counting_track_point_gp;
			this._bonus_last_counting_track_point_gp = task_bonus_last_counting_track_point_gp;
			this._last_track_point_distance = ltr_dist;
			this._bonus_last_track_point_distance = bonus_ltr_dist;
			this._last_track_point_gp = task_last_track_point_gp;
			this._landed_before_deadline = landed_before_deadline;
		}

		// Examine Pilot Task Result information
		// return crossings numerically as text, useful for debugging
		public string GetCrossings()
		{
			// Lists every candidate crossing grouped by turnpoint, with the turnpoint's open and
			// close as HH:mm; it returns an empty string before FindTpCrossings has run.
			if (_tps_crossings == null) return "";

			string result = "Crossings: \r\n";
			for (int tpn = 0; tpn < _tps_crossings.Length; tpn++)
			{
				List<Crossing> tp_crossing = _tps_crossings[tpn];
				FsFsdb.Turnpoint gp_obj = _task_definition.Turnpoints[tpn];
				string s = string.Format("Tp {0} {1} {4}m {2}-{3}\r\n", tpn + 1, gp_obj.Geopoint.Name, 
					gp_obj.Open.Local_time.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo), gp_obj.Close.Local_time.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo), 
					gp_obj.Radius);
				result += s;
				
				// gotten?
				if (tp_crossing.Count > 0)
				{
					for (int i = 0; i < tp_crossing.Count; i++)
					{
						result += string.Format("\t{0}\r\n", tp_crossing[i]);
					}
				}
				else
				{
					result += "\tNO CROSSINGS FOUND FOR THIS TP\r\n";
				}
			}
			return result;
		}

		public string GetValidCrossings()
		{
			// Stops at the first null, so only the reached run of turnpoints is listed.
			if (_crossings == null) return "";

			string result = "Valid Crossings: \r\n";
			for (int tpn = 0; tpn < _crossings.Length; tpn++)
			{
				Flight.Crossing tp_crossing = _crossings[tpn];
				if (tp_crossing == null) break;
				FsFsdb.Turnpoint gp_obj = _task_definition.Turnpoints[tpn];
				string s = string.Format("Tp {0} {1} {4}m {2}-{3}\r\n\t{5}\r\n", tpn + 1, gp_obj.Geopoint.Name, 
					gp_obj.Open.Local_time.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo), 
					gp_obj.Close.Local_time.ToString("HH:mm", System.Globalization.DateTimeFormatInfo.InvariantInfo), gp_obj.Radius, tp_crossing);
				result += s;
			}
			return result;
		}

		public FsGeo.Geopoint[] GetValidCrossingPoints()
		{
			// Same length as _crossings, with nulls kept for unreached turnpoints; it returns an
			// empty array when there are no crossings.
			int valids = 0;
			if (this._crossings != null) valids = this._crossings.Length;
			FsGeo.Geopoint[] cp = new FsGeo.Geopoint[valids];
			for (int i = 0; i < valids; i++)
			{
				if (this._crossings[i] != null) cp[i] = this._crossings[i].CrossingPoint;
				else cp[i] = null;
			}
			return cp;
		}

		public string GetScoringAltitudeType()
		{
			// Same precedence as the distance calculations: GPS, then QNH, then true altitude.
			if (this._sfg.Use_GPS_alt) return ScoreFormulaParameter.SA_GPS;
			if (this._sfg.Use_QNH_alt) return ScoreFormulaParameter.SA_QNH;
			if (this._sfg.Use_True_alt) return ScoreFormulaParameter.SA_TA;
			return ScoreFormulaParameter.SA_NOT_SET;
		}

		public decimal GetQNHSetting()
		{
			if (this._sfg.Use_QNH_alt) return this._sfg.QNH_setting;
			else return 0;
		}

		public int MaxAltitude
		{
			get 
			{
				// Unlike the distance calculations, which fall back to GPS, this returns 0 when no
				// altitude flag is set.
				if (_tracklog == null) return 0;
			
				if (this._sfg.Use_GPS_alt)
				{
					return this._tracklog.MaxAltitudeGPS;
				}
				else if (this._sfg.Use_QNH_alt)
				{
					return this._tracklog.MaxAltitudeQNH(_sfg.QNH_setting);
				}
				else if (this._sfg.Use_True_alt)
				{
					return _tracklog.MaxAltitudeTA;
				}
				return 0;
			}
		}

		public FsGeo.Geopoint StartOfSpeedSectionPoint
		{
			get
			{
				// Null for open tasks or when the start turnpoint was not reached.
				if (_crossings == null) return null;
				FsGeo.Geopoint result = null;
				if (this._task_definition.TypeOfTask != FsTaskDefinition.TaskType.Open)
				{ 
					int idx = _task_definition.SsTpNo - 1;
					if (idx < _crossings.Length)
					{
						if (this._crossings[idx] != null)
						{
							result = this._crossings[idx].CrossingPoint;
						}
					}
				}
				return result;
			}
		}

		public FsGeo.Geopoint EndOfSpeedSectionPoint
		{
			get
			{
				if (_crossings == null) return null;
				FsGeo.Geopoint result = null;
				if (this._task_definition.TypeOfTask != FsTaskDefinition.TaskType.Open)
				{ 
					int idx = _task_definition.EsTpNo - 1;
					if (idx < _crossings.Length)
					{
						if (this._crossings[idx] != null)
						{
							result = this._crossings[idx].CrossingPoint;
						}
					}
				}
				return result;
			}
		}

		public QuaraVo.Time EndOfSpeedSectionTime
		{
			get
			{
				if (_crossings == null) return null;
				QuaraVo.Time result = null;
				if (this._task_definition.TypeOfTask != FsTaskDefinition.TaskType.Open)
				{ 
					int idx = _task_definition.EsTpNo - 1;
					if (idx < _crossings.Length)
					{
						if (this._crossings[idx] != null)
						{
							result = this._crossings[idx].Time;
						}
					}
				}
				return result;
			}
		}

		public short EndOfSpeedSectionAltitude
		{
			get
			{
				// The stored altitude is the cone altitude for a cone crossing and p1's altitude
				// for a cylinder crossing.
				if (_crossings == null) return 0;
				short result = 0;
				if (this._task_definition.TypeOfTask != FsTaskDefinition.TaskType.Open)
				{ 
					int idx = _task_definition.EsTpNo - 1;
					if (idx < _crossings.Length)
					{
						if (this._crossings[idx] != null)
						{
							result = this._crossings[idx].CrossingPoint.GpsAltitude;
						}
					}
				}
				return result;
			}
		}

		public QuaraVo.Time StartOfSpeedSectionTime
		{
			get
			{
				if (_crossings == null) return null;
				QuaraVo.Time result = null;
				if (this._task_definition.TypeOfTask != FsTaskDefinition.TaskType.Open)
				{ 
					int idx = _task_definition.SsTpNo - 1;
					if (idx < _crossings.Length)
					{
						if (_crossings[idx] != null)
						{
							result = this._crossings[idx].Time;
						}
					}
				}
				return result;
			}
		}


		/// <summary> Returns wallclock straight speedstart to finish time difference </summary>
		public string SpeedSectionTimeSpan
		{
			get
			{
				// Seconds times 10^7 ticks: 5400 s becomes 01:30:00, and the result is empty when
				// either end is missing.
				QuaraVo.Time start = this.StartOfSpeedSectionTime;
				QuaraVo.Time end = this.EndOfSpeedSectionTime;

				if (start == null || end == null) return "";

				System.TimeSpan span = new System.TimeSpan((long) ((end.UtcTotalSeconds - start.UtcTotalSeconds) * Math.Pow(10,7)));
				return span.ToString();
			}
		}

		/// <summary> Returns task speedstart to finish time difference </summary>
		public string SpeedSectionTaskTimeSpan
		{
			get
			{
				// GetCalculatedSsAndEs is given the actual start and end times with a jump factor
				// of 0, and the span between its outputs is returned.
				if (_task_definition == null) return "";
				
				QuaraVo.Time ss, es;
				QuaraVo.Time[] gates = _task_definition.StartGates.ToArray();
				
				FsFsdb.Fsdb.GetCalculatedSsAndEs(this.StartOfSpeedSectionTime, this.EndOfSpeedSectionTime, gates, 0, out ss, out es);
				if (ss == null || es == null) return "";

				System.TimeSpan span = new System.TimeSpan((long) ((es.UtcTotalSeconds - ss.UtcTotalSeconds) * Math.Pow(10,7)));
				return span.ToString();
			}
		}
		
		#region New Task Information
		private double TaskDistance
		{
			get
			{
				if (_task_definition == null) return 0;				
				return _task_definition.TaskDistance;
			}
		}

		internal double SpeedSectionDistance
		{
			get
			{
				if (_task_definition == null) return 0;				
				return _task_definition.SpeedSectionDistance;
			}
		}

		internal double DistanceLaunchToESS
		{
			get
			{
				if (_task_definition == null) return 0;				
				return _task_definition.DistanceLaunchToESS;
			}
		}

		// Should be true if not OD and in goal.
		public bool ReachedGoal
		{
			get 
			{
				// The last slot is filled only when every turnpoint was reached, since reached
				// crossings form an unbroken run from the first.
				return ((_task_definition != null) 
					&& (_task_definition.TypeOfTask != FsTaskDefinition.TaskType.Open)
					&& (this._crossings != null)
					&& (this._crossings[this._crossings.Length - 1] != null));
			}
		}
		#endregion

		public override string ToString()
		{
			// Multi-line report. "# ##0" puts a literal space before the last three digits, so
			// 12345 shows as "12 345", and the valid and all-candidate crossing lists follow at
			// the end.
			string gr_msg = "";

			if (ReachedGoal) gr_msg = " (GOAL)";

			string msg = string.Format("Distance:             \t\t{4:# ##0} m{8}\r\nStarted Speedsection: \t{0}\r\nEnded Speedsection:   \t{1}\r\nTime in Speedsection: \t{9}\r\nTask time:            \t\t{10}\r\n\r\nMax altitude:             \t{7:# ##0} m\r\n\r\nTask distance:           \t{5:# ##0} m\r\nSpeedsection distance:\t{6:# ##0} m\r\nDistance launch to ESS:\t{11:# ##0} m\r\n\r\n{2}\r\n{3}", 
				this.StartOfSpeedSectionTime == null ? "" : this.StartOfSpeedSectionTime.ToTimeString(), 
				this.EndOfSpeedSectionTime == null ? "" : this.EndOfSpeedSectionTime.ToTimeString(), 
				this.GetValidCrossings(),
				this.GetCrossings(),
				this._distance, 
				this.TaskDistance, 
				this.SpeedSectionDistance, 
				this.MaxAltitude,
				gr_msg,
				this.SpeedSectionTimeSpan.ToString(),
				this.SpeedSectionTaskTimeSpan.ToString(),
				this.DistanceLaunchToESS);
			return msg;
		}


	}
}
