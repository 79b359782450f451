/*
 * Holds one participant's result for one task and fills it from a flat string dictionary whose
 * keys are dotted names grouped by prefix, such as FsFlightData, FsResultPenalty and FsResult. The
 * dictionary constructor works out Status from which keys are present. It parses the numeric and
 * time values, throwing ApplicationException with the key and the participant's Id when a
 * non-empty value will not parse, and then derives Speed from the start time, finish time and
 * distance. Properties flattens the wrapped CompParticipant's identity and these task values into
 * an object array in a fixed order.
 */
using System;
using System.Collections.Generic;

using WelviTro.QuaraVo;

namespace WelviTro.GaltaVo
{
    /// <summary>
    /// Wraps a CompParticipant that neither constructor null-checks; Properties reads _p.Id, Name,
    /// Nat and Female, and the dictionary constructor's error messages read p.Id, so p must be
    /// non-null.
    /// </summary>
    public class TaskParticipant
    {
        private CompParticipant _p;

        /// <summary>
        /// The dictionary constructor climbs these values as a ladder: NYP by default, ABS once a
        /// dictionary is given, DNF when the FsFlightData key exists, and DF when a distance value
        /// exists; nothing in this class ever assigns GOAL.
        /// </summary>
        public enum TaskStatus { ABS, DF, DNF, NYP, GOAL }

        /// <summary>
        /// Stays NYP when the single-argument constructor is used or when the dictionary is null.
        /// </summary>
        public TaskStatus Status = TaskStatus.NYP;
        /// <summary>
        /// Note, the reason strings and Warning start empty rather than null, so Properties yields
        /// "" for them when their keys are absent.
        /// </summary>
        public string Note = "";
        public string PenaltyReason = "";
        public string PenaltyReason_auto = "";
        /// <summary>
        /// Remains 0 unless FsFlightData.distance is present and non-empty; a zero distance also
        /// stops Speed from being computed.
        /// </summary>
        public double Distance;
        /// <summary>
        /// Formatted text, not a number, and stays empty unless both times are set and Distance is
        /// non-zero.
        /// </summary>
        public string Speed = "";
        /// <summary>
        /// A null Time means the value was absent; Properties turns each null time into an empty
        /// string.
        /// </summary>
        public Time Started_ss;
        public Time Finished_ss;
        public Time Finished_task;
        public string Tracklog_filename;
        /// <summary>
        /// Lc and Iv are parsed doubles that stay 0 when their keys are absent or empty; they are
        /// not included in Properties.
        /// </summary>
        public double Lc;
        public double Iv;
        /// <summary>
        /// Stored exactly as parsed; Properties outputs it multiplied by 100, so a stored 0.1 shows
        /// as 10.
        /// </summary>
        public double Penalty;
        public double Penalty_points;
        /// <summary>
        /// The auto penalty fields are filled only from the FsResultPenalty auto keys and are not
        /// included in Properties.
        /// </summary>
        public double Penalty_auto;
        public double Penalty_points_auto;

        public int Rank;
        public double Points;
        public double Distance_points;
        public double Time_points;
        public double Arrival_points;
        public double Departure_points;
        public double Leading_points;
        public int Max_Altitude;
        public int ESS_Altitude;
        public string Warning = "";
        /// <summary>
        /// Leaves every field at its default: Status NYP, numbers zero, times and Tracklog_filename
        /// null.
        /// </summary>
        public TaskParticipant(CompParticipant p)
        {
            _p = p;
        }
        public TaskParticipant(CompParticipant p, Dictionary<string, string> dic)
        {
            _p = p;
            Status = TaskStatus.NYP;
            // The one key variable is reused for every lookup, and each error message reports
            // whichever key was being parsed when it failed.
            string key = "FsFlightData";
            if (dic != null)
            {
                // Any non-null dictionary, even an empty one, raises the status to at least ABS.
                Status = TaskStatus.ABS;
                // Only the presence of the bare FsFlightData key is tested; its value is never
                // read.
                if (dic.ContainsKey(key))
                {
                    Status = TaskStatus.DNF;
                    key = "FsFlightData.distance";
                    // An empty string counts as absent here and everywhere else that checks
                    // Length, so a key with a blank value leaves the status at DNF.
                    if (dic.ContainsKey(key) && dic[key].Length > 0)
                    {
                        Status = TaskStatus.DF;
                        double distance = 0;
                        if (!Util.ParseDouble(dic[key], out distance))
                            throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                        Distance = distance;
                        key = "FsFlightData.started_ss";
                        // The finish time, ESS altitude and task finish are read only inside this
                        // block, so they are ignored whenever started_ss is missing or empty, even
                        // if their own keys are present.
                        if (dic.ContainsKey(key) && dic[key].Length > 0)
                        {
                            Time tt;
                            if (!Time.ParseTime(dic[key], false, out tt))
                                throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                            Started_ss = tt;
                            key = "FsFlightData.finished_ss";
                            if (dic.ContainsKey(key) && dic[key].Length > 0)
                            {
                                if (!Time.ParseTime(dic[key], false, out tt))
                                    throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                                Finished_ss = tt;
                            }
                            key = "FsFlightData.altitude_at_ess";
                            if (dic.ContainsKey(key) && dic[key].Length > 0)
                            {
                                int alt = 0;
                                if (!Util.ParseInt(dic[key], out alt))
                                    throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                                ESS_Altitude = alt;
                            }
                            key = "FsFlightData.finished_task";
                            if (dic.ContainsKey(key) && dic[key].Length > 0)
                            {
                                if (!Time.ParseTime(dic[key], false, out tt))
                                    throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                                Finished_task = tt;
                            }
                        }
                    }

                }

                // This and every later field is read whenever the dictionary is non-null, whatever
                // Status ended up as.
                key = "FsFlightData.max_alt";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    int alt = 0;
                    if (!Util.ParseInt(dic[key], out alt))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Max_Altitude =  alt;
                }

                key = "FsFlightData.tracklog_filename";
                // Copied even when empty, so only a missing key leaves Tracklog_filename null.
                if (dic.ContainsKey(key))
                    Tracklog_filename = dic[key];
                key = "FsFlightData.lc";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double lc = 0;
                    if (!Util.ParseDouble(dic[key], out lc))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Lc = lc;
                }
                key = "FsFlightData.iv";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double iv = 0;
                    if (!Util.ParseDouble(dic[key], out iv))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Iv = iv;
                }

                // The FsResultPenalty pair takes precedence: if either value is non-empty, this
                // branch runs and the FsFlightData and FsResult penalties are ignored. For
                // example, penalty_points "5" with an empty penalty gives Penalty 0 and
                // Penalty_points 5.
                key = "FsResultPenalty.penalty";
                string key2 = "FsResultPenalty.penalty_points";
                if ((dic.ContainsKey(key) && dic[key].Length > 0) || (dic.ContainsKey(key2) && dic[key2].Length > 0))
                {
                    // The same local is reused for both parses; each field is assigned only when
                    // its own key parsed.
                    double penalty = 0;
                    if (dic.ContainsKey(key) && dic[key].Length > 0)
                    {
                        if (!Util.ParseDouble(dic[key], out penalty))
                            throw new ApplicationException("invalid " + key + " for pilot with id " + p.Id);
                        Penalty = penalty;
                    }
                    if (dic.ContainsKey(key2) && dic[key2].Length > 0)
                    {
                        if (!Util.ParseDouble(dic[key2], out penalty))
                            throw new ApplicationException("invalid " + key2 + " for pilot with id " + p.Id);
                        Penalty_points = penalty;
                    }
                    key = "FsResultPenalty.penalty_reason";
                    if (dic.ContainsKey(key))
                        PenaltyReason = dic[key];
                }
                else
                {
                    // Fallback chain: FsFlightData.penalty first, then FsResult.penalty. These
                    // paths set only Penalty, and a reason is read only from the same prefix and
                    // only when that penalty value is non-empty.
                    key = "FsFlightData.penalty";
                    if (dic.ContainsKey(key) && dic[key].Length > 0)
                    {
                        double penalty = 0;
                        if (!Util.ParseDouble(dic[key], out penalty))
                            throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                        Penalty = penalty;
                        key = "FsFlightData.penalty_reason";
                        if (dic.ContainsKey(key))
                            PenaltyReason = dic[key];
                    }
                    else
                    {
                        key = "FsResult.penalty";
                        if (dic.ContainsKey(key) && dic[key].Length > 0)
                        {
                            double penalty = 0;
                            if (!Util.ParseDouble(dic[key], out penalty))
                                throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                            Penalty = penalty;
                            key = "FsResult.penalty_reason";
                            if (dic.ContainsKey(key))
                                PenaltyReason = dic[key];
                        }
                    }
                }
                // The auto penalties are read independently of the manual ones, with no fallback
                // to other prefixes.
                key = "FsResultPenalty.penalty_auto";
                key2 = "FsResultPenalty.penalty_points_auto";
                if ((dic.ContainsKey(key) && dic[key].Length > 0) || (dic.ContainsKey(key2) && dic[key2].Length > 0))
                {
                    double penalty = 0;
                    if (dic.ContainsKey(key) && dic[key].Length > 0)
                    {
                        if (!Util.ParseDouble(dic[key], out penalty))
                            throw new ApplicationException("invalid " + key + " for pilot with id " + p.Id);
                        Penalty_auto = penalty;
                    }
                    if (dic.ContainsKey(key2) && dic[key2].Length > 0)
                    {
                        if (!Util.ParseDouble(dic[key2], out penalty))
                            throw new ApplicationException("invalid " + key2 + " for pilot with id " + p.Id);
                        Penalty_points_auto = penalty;
                    }
                    key = "FsResultPenalty.penalty_reason_auto";
                    if (dic.ContainsKey(key))
                        PenaltyReason_auto = dic[key];
                }

                // Because only ContainsKey is tested, FsFlightDataNote.note wins even when its
                // value is empty, hiding any FsFlightData.note.
                key = "FsFlightDataNote.note";
                if (dic.ContainsKey(key))
                    Note = dic[key];
                else
                {
                    key = "FsFlightData.note";
                    if (dic.ContainsKey(key))
                        Note = dic[key];
                }

                key = "FsFlightDataWarning.warning";
                if (dic.ContainsKey(key))
                    Warning = dic[key];

                // Each result value below is parsed on its own; a missing or empty key leaves that
                // field at 0.
                key = "FsResult.rank";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    int rank = 0;
                    if (!Util.ParseInt(dic[key], out rank))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Rank = rank;
                }
                key = "FsResult.points";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double points = 0;
                    if (!Util.ParseDouble(dic[key], out points))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Points = points;
                }
                key = "FsResult.distance_points";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double dp = 0;
                    if (!Util.ParseDouble(dic[key], out dp))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Distance_points = dp;
                }
                key = "FsResult.time_points";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double dp = 0;
                    if (!Util.ParseDouble(dic[key], out dp))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Time_points = dp;
                }
                key = "FsResult.arrival_points";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double dp = 0;
                    if (!Util.ParseDouble(dic[key], out dp))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Arrival_points = dp;
                }
                key = "FsResult.departure_points";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double dp = 0;
                    if (!Util.ParseDouble(dic[key], out dp))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Departure_points = dp;
                }
                key = "FsResult.leading_points";
                if (dic.ContainsKey(key) && dic[key].Length > 0)
                {
                    double dp = 0;
                    if (!Util.ParseDouble(dic[key], out dp))
                        throw new ApplicationException(string.Format("invalid {0} for pilot with id {1}", key, p.Id));
                    Leading_points = dp;
                }

                // Finished_ss can only be set after Started_ss, so both being non-null means both
                // keys were read. For example, Distance 50 with a 7200 second gap gives 50 / (7200
                // / 3600) = 25, stored as "25 km/h", rounded to one decimal place.
                if (Finished_ss != null && Started_ss != null && Distance != 0)
                {
                    double dt = this.Finished_ss.UtcTotalSeconds - this.Started_ss.UtcTotalSeconds;
                    this.Speed = string.Format("{0} km/h", Math.Round(this.Distance / (dt / 3600), 1));
                }
            }
        }
        /// <summary>
        /// Gives read-only access to the wrapped participant passed to the constructor.
        /// </summary>
        public CompParticipant CompParticipant
        {
            get { return _p; }
        }
        /// <summary>
        /// Builds a new 25-element array on each call, in a fixed order; any code that reads it by
        /// position depends on that order. Time fields become time strings or "", and Penalty is
        /// scaled by 100.
        /// </summary>
        public object[] Properties
        {
            get 
            {
                return new object[] 
                {
                    _p.Id,
                    _p.Name,
                    _p.Nat,
                    _p.Female,
                    this.Status,
                    this.Distance,
                    this.Max_Altitude,
                    Started_ss == null ? "" : Started_ss.ToTimeString(),
                    Finished_ss == null ? "" : Finished_ss.ToTimeString(),
                    ESS_Altitude, 
                    Speed,
                    this.Tracklog_filename,
                    this.Note,
                    this.Penalty * 100,
                    this.Penalty_points,
                    this.PenaltyReason,
                    Finished_task == null ? "" : Finished_task.ToTimeString(),
                    this.Distance_points,
                    this.Time_points,
                    this.Arrival_points,
                    this.Departure_points,
                    this.Leading_points,
                    this.Points,
                    this.Rank,
                    this.Warning,
                };
            }
        }
    }
}
