using System.Collections.Generic;
using WelviTro.FsFsdb;

namespace WelviTro.FsSfGAP2
{
    /// <summary>
    /// One pilot of the task being scored: the flight data read from the task and the result the
    /// scoring builds up.
    /// </summary>
    public class Participant
    {
        public int Id;
        public TaskParticipant.TaskStatus Status;
        /// <summary>Distance flown in metres, before the minimum distance is applied.</summary>
        public double RealDistance;
        /// <summary>Metres above the goal altitude when the pilot reached ESS.</summary>
        public double Altitude_above_goal_at_ESS;
        public double Leading_coefficient;
        public TaskParticipant Flight_data;
        public Dictionary<string, string> Attributes;
        public ParticipantResult Result = new ParticipantResult();

        public bool IsFlying
        {
            get { return Status == TaskParticipant.TaskStatus.DF || Status == TaskParticipant.TaskStatus.GOAL; }
        }

        public bool ReachedEss
        {
            get { return Result.Ss_Time_Dec_Hours > 0.0; }
        }
    }

    /// <summary>
    /// A pilot's points in a task: Fsdb.FsResult, with the flag for time points cut because the
    /// pilot reached ESS but not goal.
    /// </summary>
    public class ParticipantResult : Fsdb.FsResult
    {
        public bool Got_time_but_not_goal_penalty;
        public double Penalty_auto;
        public double Penalty_points_auto;
        public string Penalty_reason_auto = "";
    }
}
