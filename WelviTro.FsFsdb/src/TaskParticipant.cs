/*
 * Holds one pilot's result for one task, filled from a flat dictionary whose keys are either
 * qualified names such as FsFlightData.distance or the bare attribute names of a compact result
 * element. parseDictionary works out Status from which keys are present and copies distances,
 * times, penalties, notes and point components. It throws ApplicationException naming the key and
 * pilot id when a number, time or flag will not parse. AppendResultXml writes the compact element
 * that the XmlElement constructor reads back, static helpers sort participants and give tied
 * pilots a shared rank, and Properties lays the values out as one row.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using WelviTro.FsGeo;
using WelviTro.QuaraVo;

namespace WelviTro.FsFsdb
{
	public class TaskParticipant : ParticipantWithPoints
	{
		#region Nested types

		/// <summary>
		/// Declaration order gives ABS the value 0 up to GOAL 4, and SortOnStatus compares these
		/// values, so reordering the members changes how pilots without points are sorted.
		/// </summary>
		public enum TaskStatus
		{
			ABS,   // Pilot did not launch and reported abscence before the contest.
			DNF,   // Pilot did not finish the task. No distance flown.
			NYP,   // Not Yet Published (not yet scored).
			DF,    // Distance flown
			GOAL,  // Within goal cylinder
		}

		#endregion

		#region Attributes

		/// <summary>
		/// parseDictionary compares FsFlightDataNote.note with this text: a pilot with an
		/// FsResultPenalty entry but no FsFlightData stays ABS only on an exact match and otherwise
		/// becomes NYP; the field is writable, so changing it changes that match for later parses.
		/// </summary>
		public static string note_for_winners_with_penalty = "Task winner with 100 % penalty";

		private CompParticipant _p;
		/// <summary>
		/// Only the constructor that takes an FsTaskDefinition sets this; while it is null, speed
		/// is computed from Distance.
		/// </summary>
		private FsTaskDefinition _td;  // Needed for flowns speed calculation in case of speed sections

		// These attributes are needed for all participants.
		private int _participantId;            // From participant (_p.Id). Included for convenience in sorting after, for example, handicap points.
		public double Distance;                // Distance of the flight cell or elapsed distance
		public TaskStatus Status = TaskStatus.NYP;
		/// <summary>
		/// The three times stay null unless parsed, and Properties shows a null time as an empty
		/// string.
		/// </summary>
		public Time Started_ss;
		public Time Finished_ss;
		public Time Finished_task;
		public bool Reached_goal;
		public string Tracklog_filename;
		public int Iv0;
		public string Note = "";
		/// <summary>
		/// Set only from the compact has_note key, so AppendResultXml still writes has_note after a
		/// round trip even though the note text is not written.
		/// </summary>
		private bool Has_Note;
		public double Penalty;
		public double Penalty_points;
		public double Penalty_auto;
		public double Penalty_points_auto;
		public double Elevated_goal_tp_reduction;
		public string PenaltyReason = "";
		public string PenaltyReason_auto = "";
		/// <summary>
		/// Set only from the compact has_penalty key, keeping the flag across a round trip in which
		/// penalty values are not written.
		/// </summary>
		private bool Has_Penalty;
		public string Speed = "";
		
		/// <summary>
		/// Needed to let pilots see how they perfome.
		/// </summary>
		public double Distance_points;
		
		/// <summary>
		/// Needed to let pilots see how they perfome.
		/// </summary>
		public double Time_points;

		/// <summary>
		/// Needed to let pilots see how they perfome.
		/// </summary>
		public double Arrival_points;

		/// <summary>
		/// Needed to let pilots see how they perfome.
		/// </summary>
		public double Departure_points;

		/// <summary>
		/// Needed to let pilots see how they perfome.
		/// </summary>
		public double Leading_points;

		/// <summary>
		/// Needed to let pilots see if they exceeded max height limit.
		/// </summary>
		public int Max_Altitude;

		/// <summary>
		/// Needed to let pilots see if they complied to minimum height at ESS.
		/// </summary>
		public int ESS_Altitude;

		public string Warning = "";

		#endregion

		#region constructors

		/// <summary>
		/// Leaves every result field at its default, including Status NYP, with _participantId 0
		/// and _td null.
		/// </summary>
		public TaskParticipant(CompParticipant p)
		{
			_p = p;
		}

		public TaskParticipant(CompParticipant p, Dictionary<string, string> dic, FsTaskDefinition td)
		{
			_p = p;
			// _td has to be set before parseDictionary runs, because the speed calculation there
			// reads it.
			_td = td;
			this.parseDictionary(p.Id, dic);
		}

		/// <summary>
		/// Copies each attribute into the dictionary under its own name, so an element written by
		/// AppendResultXml goes through the bare-key steps; its id attribute is not read, the id
		/// comes from participantId. _p stays null, so CompParticipant must be assigned before
		/// Properties is read.
		/// </summary>
		public TaskParticipant (int participantId, XmlElement xe_originalResult)
		{
			Dictionary<string, string> dic = new Dictionary<string, string>();
			foreach (XmlAttribute xa in xe_originalResult.Attributes) {
				dic [xa.Name] = xa.Value;
			}
			
			this.parseDictionary(participantId, dic);
		}
		
		public TaskParticipant (int participantId, Dictionary<string, string> dic)
		{
			this.parseDictionary(participantId, dic);
		}

		/// <summary>
		/// Status is built in steps: NYP with no dictionary, ABS with one, DNF once FsFlightData is
		/// present, DF once a non-empty distance parses, GOAL when reachedGoal is 1. Later keys can
		/// still change it: a bare rank sets DF, and no_distance then sets DNF or ABS. Empty values
		/// count as absent for numeric keys, and a value that fails to parse throws instead of
		/// being skipped.
		/// </summary>
		private void parseDictionary(int participantId, Dictionary<string, string> dic)
		{
			this._participantId = participantId;
			
			this.Status = TaskStatus.NYP;
			if (dic != null)
			{
				this.Status = TaskStatus.ABS;
				
				string key = "FsFlightData";
				if (dic.ContainsKey(key))
				{
					this.Status = TaskStatus.DNF;
					
					key = "FsFlightData.distance";
					if (dic.ContainsKey(key) && dic[key].Length > 0)
					{
						this.Status = TaskStatus.DF;					
						double dbl;
						if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
						this.Distance = dbl;
						
						key = "FsFlightData.started_ss";
						// Finish times, ESS altitude and reachedGoal are read only inside this
						// block, so without a start time they keep their defaults and the pilot
						// stays DF rather than GOAL.
						if (dic.ContainsKey(key) && dic[key].Length > 0)
						{
							Time time;
							if (!Time.ParseTime(dic[key], false, out time)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
							this.Started_ss = time;
							key = "FsFlightData.finished_ss";
							if (dic.ContainsKey(key) && dic[key].Length > 0)
							{
								if (!Time.ParseTime(dic[key], false, out time)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
								this.Finished_ss = time;
							}
							key = "FsFlightData.altitude_at_ess";
							if (dic.ContainsKey(key) && dic[key].Length > 0)
							{
								int i;
								if (!Util.ParseInt(dic[key], out i)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
								this.ESS_Altitude = i;
							}
							key = "FsFlightData.finished_task";
							if (dic.ContainsKey(key) && dic[key].Length > 0)
							{
								if (!Time.ParseTime(dic[key], false, out time)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
								this.Finished_task = time;

							}
							key = "FsFlightData.reachedGoal";
							if (dic.ContainsKey(key) && dic[key].Length > 0)
							{
								int i;
								if (!Util.ParseInt(dic[key], out i)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
								// Only the value 1 counts as reaching goal; any other integer
								// leaves Status at DF.
								this.Reached_goal = i == 1;
								if (this.Reached_goal) { this.Status = TaskStatus.GOAL; }
							}
						}
					}
				}
				else
				{
					// No flight data but a penalty record: the pilot becomes NYP unless the note
					// equals note_for_winners_with_penalty, which keeps ABS.
					key = "FsResultPenalty";
					if (dic.ContainsKey(key))
					{
						key = "FsFlightDataNote.note";
						if (!dic.ContainsKey(key) || !dic[key].Equals(note_for_winners_with_penalty)) { this.Status = TaskStatus.NYP; }
					}
				}

				key = "FsFlightData.max_alt";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					int i;
					if (!Util.ParseInt(dic[key], out i)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Max_Altitude = i;
				}

				key = "FsFlightData.tracklog_filename";
				if (dic.ContainsKey(key))
				{
					this.Tracklog_filename = dic[key];
				}

				key = "FsFlightData.iv0";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					int i;
					if (!Util.ParseInt(dic[key], out i)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Iv0 = i;
				}
				
				// Penalty sources are tried in order and only the first one found is used:
				// FsResultPenalty penalty or penalty_points, then FsFlightData.penalty, then
				// FsResult.penalty, each reason taken from the same source as its value. With both
				// FsFlightData.penalty and FsResult.penalty present, only the FsFlightData pair is
				// kept.
				key = "FsResultPenalty.penalty";
				string key_2 = "FsResultPenalty.penalty_points";
				if ((dic.ContainsKey(key) && dic[key].Length > 0) || (dic.ContainsKey(key_2) && dic[key_2].Length > 0))
				{
					double dbl = 0.0;
					if (dic.ContainsKey(key) && dic[key].Length > 0)
					{
						if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException("invalid " + key + " for pilot with id " + participantId.ToString()); }
						this.Penalty = dbl;
					}
					if (dic.ContainsKey(key_2) && dic[key_2].Length > 0)
					{
						if (!Util.ParseDouble(dic[key_2], out dbl)) { throw new System.ApplicationException("invalid " + key_2 + " for pilot with id " + participantId.ToString()); }
						this.Penalty_points = dbl;
					}

					key = "FsResultPenalty.penalty_reason";
					if (dic.ContainsKey(key)) { this.PenaltyReason = dic[key]; }
				}
				else
				{
					key = "FsFlightData.penalty";
					if (dic.ContainsKey(key) && dic[key].Length > 0)
					{
						double dbl;
						if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
						this.Penalty = dbl;

						key = "FsFlightData.penalty_reason";
						if (dic.ContainsKey(key)) { this.PenaltyReason = dic[key]; }
					}
					else
					{
						key = "FsResult.penalty";
						if (dic.ContainsKey(key) && dic[key].Length > 0)
						{
							double dbl;
							if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
							this.Penalty = dbl;

							key = "FsResult.penalty_reason";
							if (dic.ContainsKey(key)) { this.PenaltyReason = dic[key]; }
						}
					}
				}

				key = "FsResult.penalty_auto";
				key_2 = "FsResult.penalty_points_auto";
				if ((dic.ContainsKey(key) && dic[key].Length > 0) || (dic.ContainsKey(key_2) && dic[key_2].Length > 0))
				{
					double dbl = 0.0;
					if (dic.ContainsKey(key) && dic[key].Length > 0)
					{
						if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException("invalid " + key + " for pilot with id " + participantId.ToString()); }
						this.Penalty_auto = dbl;
					}
					if (dic.ContainsKey(key_2) && dic[key_2].Length > 0)
					{
						if (!Util.ParseDouble(dic[key_2], out dbl)) { throw new System.ApplicationException("invalid " + key_2 + " for pilot with id " + participantId.ToString()); }
						this.Penalty_points_auto = dbl;
					}

					key = "FsResult.penalty_reason_auto";
					if (dic.ContainsKey(key)) { this.PenaltyReason_auto = dic[key]; }
				}

				key = "FsResult.elevated_goal_tp_reduction";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException("invalid " + key + " for pilot with id " + participantId.ToString()); }
					this.Elevated_goal_tp_reduction = dbl;
				}

				// FsFlightData.note is read only when the FsFlightDataNote.note key is missing,
				// even if that key holds an empty value.
				key = "FsFlightDataNote.note";
				if (dic.ContainsKey(key))
				{
					this.Note = dic[key];
				}
				else
				{
					key = "FsFlightData.note";
					if (dic.ContainsKey(key))
					{
						this.Note = dic[key];
					}
				}

				key = "FsFlightDataWarning.warning";
				if (dic.ContainsKey(key))
				{
					this.Warning = dic[key];
				}
				
				// These qualified rank and point keys are read before the bare compact keys
				// further down, so when both kinds are present the bare values win.
				key = "FsResult.rank";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					int i;
					if (!Util.ParseInt(dic[key], out i)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Rank = i;
				}
				
				key = "FsResult.points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Points = dbl;
				}

				key = "FsResult.distance_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Distance_points = dbl;
				}

				key = "FsResult.time_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Time_points = dbl;
				}

				key = "FsResult.arrival_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Arrival_points = dbl;
				}

				key = "FsResult.departure_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Departure_points = dbl;
				}

				key = "FsResult.leading_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Leading_points = dbl;
				}

				// Speed is built only when both times exist and Distance is non-zero. With a speed
				// section, the distance used is that section divided by 1000 and rounded to a
				// whole number, otherwise Distance as read: a section of 50400 gives 50, and 5400
				// seconds from start to finish give 50 / 1.5, stored as "33.3 km/h" in the current
				// culture's number format.
				if (this.Finished_ss != null && this.Started_ss != null && this.Distance != 0)
				{
					double seconds = this.Finished_ss.UtcTotalSeconds - this.Started_ss.UtcTotalSeconds;
					double speedDistance = (this._td != null && this._td.SpeedSectionDistance > 0) ? Math.Round(this._td.SpeedSectionDistance / 1000, 0) : this.Distance;
					this.Speed = string.Format("{0} km/h", Math.Round(speedDistance / (seconds / 3600), 1));
				}

				// A bare rank marks the pilot DF even if earlier keys gave GOAL or ABS, so a
				// ranked pilot read back from AppendResultXml output is DF unless no_distance
				// below turns it into DNF or ABS.
				key = "rank";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					int i;
					if (!Util.ParseInt(dic[key], out i)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Rank = i;
					this.Status = TaskStatus.DF;
				}
				
				key = "points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Points = dbl;
				}

				key = "distance_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Distance_points = dbl;
				}

				key = "time_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Time_points = dbl;
				}

				key = "arrival_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Arrival_points = dbl;
				}

				key = "departure_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Departure_points = dbl;
				}

				key = "leading_points";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					double dbl = 0.0;
					if (!Util.ParseDouble(dic[key], out dbl)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Leading_points = dbl;
				}
								
				// Only the exact texts DNF and ABS change Status; any other value is ignored.
				key = "no_distance";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					if (dic[key] == "DNF") { this.Status = TaskStatus.DNF; }
					else if (dic[key] == "ABS") { this.Status = TaskStatus.ABS; }
				}
				key = "has_note";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					bool b;
					if (!Util.ParseBool(dic[key], out b)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Has_Note = b;
				}
				key = "has_penalty";
				if (dic.ContainsKey(key) && dic[key].Length > 0)
				{
					bool b;
					if (!Util.ParseBool(dic[key], out b)) { throw new System.ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, participantId)); }
					this.Has_Penalty = b;
				}
			}
		}
		#endregion

		/// <summary>
		/// Writes id, rank and the point components every time, and has_note, has_penalty and
		/// no_distance only when they apply. Point values use the "G" format with NFI, while id and
		/// rank use plain ToString. Distance, times, note text, penalty values and a GOAL status
		/// are not written.
		/// </summary>
		public void AppendResultXml(XmlElement xe_FsTaskResult)
		{
			XmlElement xe_FsTaskPilotResult = xe_FsTaskResult.OwnerDocument.CreateElement("FsTaskParticipantResult");
			xe_FsTaskPilotResult.SetAttribute("id", _participantId.ToString());
			xe_FsTaskPilotResult.SetAttribute("rank", Rank.ToString());
			xe_FsTaskPilotResult.SetAttribute("distance_points", Distance_points.ToString("G", NFI));
			xe_FsTaskPilotResult.SetAttribute("departure_points", Departure_points.ToString("G", NFI));
			xe_FsTaskPilotResult.SetAttribute("arrival_points", Arrival_points.ToString("G", NFI));
			xe_FsTaskPilotResult.SetAttribute("leading_points", Leading_points.ToString("G", NFI));
			xe_FsTaskPilotResult.SetAttribute("time_points", Time_points.ToString("G", NFI));
			xe_FsTaskPilotResult.SetAttribute("points", Points.ToString("G", NFI));
			// Has_Note keeps the flag when the data came from an earlier compact result, where
			// Note itself is empty.
			if (!String.IsNullOrEmpty(Note) || Has_Note) { xe_FsTaskPilotResult.SetAttribute("has_note", "1"); }
			// Elevated_goal_tp_reduction counts only when positive, while the penalty values count
			// whenever they are non-zero, including negative ones.
			if (Penalty != 0 || Penalty_points != 0 || Penalty_points_auto != 0 || Elevated_goal_tp_reduction > 0 || Has_Penalty) { xe_FsTaskPilotResult.SetAttribute("has_penalty", "1"); }
			// NYP, DF and GOAL write no no_distance attribute, so reading the element back gives
			// DF when it has a rank and ABS when it has none.
			if (Status == TaskStatus.DNF) { xe_FsTaskPilotResult.SetAttribute("no_distance", "DNF"); }
			if (Status == TaskStatus.ABS) { xe_FsTaskPilotResult.SetAttribute("no_distance", "ABS"); }
			
			xe_FsTaskResult.AppendChild(xe_FsTaskPilotResult);
		}



		#region Property methods
		
		public CompParticipant CompParticipant { get { return _p; } set { _p = value; } }
		
		public int ParticipantId { get { return this._participantId; } }

		#endregion
		
		#region static methods

		/// <summary>
		/// Assigns ranks in list order, comparing each pilot only with the one before, so the list
		/// must already be sorted by points, and ties need exactly equal double values. Tied pilots
		/// share a rank and the next distinct value skips the shared places: points 100, 80, 80, 50
		/// get ranks 1, 2, 2, 4. i holds the next rank to hand out and c counts the ties since it
		/// was last used.
		/// </summary>
		public static void RankByPoints(List<TaskParticipant> participants)
		{
			int i = 1;
			int c = 0;
			for (int p = 0; p < participants.Count; p++) {
				if (p > 0 && participants[p].Points == participants[p - 1].Points) {
					participants[p].Rank = participants[p - 1].Rank;
					c++;
				}
				else {
					i += c;
					c = 0;
					participants[p].Rank = i++;
				}
			}
		}

		/// <summary>
		/// Sorts the pilots descending using the value of their Points property.
		/// </summary>
		public static int SortDescOnPointsAndStatus(TaskParticipant x, TaskParticipant y)
		{
			// Status breaks a tie only when the points comparison returns 0 and x has 0 points, so
			// among pilots without points GOAL comes first, then DF, NYP, DNF and ABS.
			int sort = SortDescOnPoints(x, y);
			if (sort == 0 && x.Points == 0) {
				sort = SortOnStatus(x, y);
			}
			return sort;
		}
		
		/// <summary>
		/// Returns -1 when x has the higher status value, which puts x first when a list is sorted
		/// with this comparison.
		/// </summary>
		private static int SortOnStatus(TaskParticipant x, TaskParticipant y)
		{
			if (x.Status > y.Status) { return -1; }
			if (x.Status < y.Status) { return 1; }
			return 0;
		}

		#endregion

		#region ParticipantWithPoints Members

		/// <summary>
		/// Builds a new array on every read, with values in a fixed order; Penalty is multiplied by
		/// 100, so 0.25 shows as 25. It reads _p, so it throws a NullReferenceException when no
		/// CompParticipant has been set.
		/// </summary>
		public object[] Properties
		{
			get
			{
				return new object[] {this._participantId,
					this._p.Name,
					this._p.Nation,
					this._p.Female,
					this.Status,
					this.Distance,
					this.Max_Altitude,
					(this.Started_ss == null ? "" : this.Started_ss.ToTimeString()),
					(this.Finished_ss == null ? "" : this.Finished_ss.ToTimeString()),
					(this.ESS_Altitude),
					(this.Speed),
					(this.Tracklog_filename),
					this.Note,
					this.Penalty * 100,
					this.Penalty_points,
					this.PenaltyReason,
					(this.Finished_task == null ? "" : this.Finished_task.ToTimeString()),
					this.Distance_points,
					this.Time_points,
					this.Arrival_points,
					this.Departure_points,
					this.Leading_points,
					this.Points,
					this.Rank,
					Warning};
			}
		}

		#endregion


	}
}
