/*
 * Reads a task's state from an XML element: whether it ran regularly, was stopped or was
 * cancelled, plus stop times, a score-back interval in minutes and a cancel reason. The
 * cancellation setters write back into the same element, so the object and its XML stay in step.
 * TaskStopTime prefers an explicit stop_score_time and otherwise derives the time from the
 * announcement minus the score-back minutes.
 */
using System;
using System.Xml;
using WelviTro.QuaraVo;

namespace WelviTro.FsFsdb
{
    public class FsTaskState
    {
        public enum TaskState : byte
        {
            Regular,
            Stopped,
            Cancelled
        }
        private TaskState _task_state;
        private Time _task_stop_announcement_time;	//the time when the task is to be stopped
        private Time _task_stop_time;   // if stopped, this is the actual stop time, if not set derived from announcement time and score back.
        private short _score_back_time;	//is minutes from score back
        private XmlElement fsTaskState_;
        private string _cancel_reason = "";
	    public FsTaskState(XmlElement xe_FsTaskState) {
            fsTaskState_ = xe_FsTaskState;
            string s = null;
            if (xe_FsTaskState == null)
                throw new ApplicationException("FsTaskState.Create(XmlElement xe_FsTaskState): xe_FsTaskState cannot be null");
            if (xe_FsTaskState.HasAttribute("task_state"))
            {
                s = xe_FsTaskState.GetAttribute("task_state");
                // Matching ignores case, and any other value, including an empty attribute, falls
                // through to Cancelled.
                if (s.ToUpper() == "REGULAR") _task_state = TaskState.Regular;
                else if (s.ToUpper() == "STOPPED") _task_state = TaskState.Stopped;
                else _task_state = TaskState.Cancelled;
                Time tStopTime;
                if (Time.ParseTime(xe_FsTaskState.GetAttribute("stop_time"),true, out tStopTime))
                {
                    _task_stop_announcement_time = tStopTime;
                }
                // stop_score_time, when it parses, later takes precedence over the
                // announcement-based derivation in TaskStopTime.
                if (Time.ParseTime(xe_FsTaskState.GetAttribute("stop_score_time"), true, out tStopTime))
                {
                    _task_stop_time = tStopTime;
                }
                short sht;
                if (Util.ParseShort(xe_FsTaskState.GetAttribute("score_back_time"), out sht))
                {
                    _score_back_time = sht;
                }

                _cancel_reason = xe_FsTaskState.GetAttribute("cancel_reason");
            }
            else
            {
                // Without a task_state attribute no other attribute is read, so both stop times
                // stay null, score-back stays zero and the cancel reason stays empty.
                _task_state = TaskState.Regular;
            }
       }
        /// <summary>
        /// Starts as Regular with no XML element kept, so nothing is read or written back.
        /// </summary>
        public FsTaskState()
        {
            _task_state = TaskState.Regular;
        }
        public bool IsStopped { get { return _task_state == TaskState.Stopped; } }
        public bool IsCancelled {
            get { return _task_state == TaskState.Cancelled; }
            // The assigned value is ignored: any assignment, even false, marks the task cancelled
            // and writes CANCELLED to the element.
            set{
                _task_state = TaskState.Cancelled;
                fsTaskState_.SetAttribute("task_state", "CANCELLED");
            }
         }
        public bool IsRegular { get { return _task_state == TaskState.Regular; } }
        public TaskState StateOfTask {get { return _task_state; }}
        public short ScoreBackTime { get { return _score_back_time; } }
        public Time TaskStopAnnouncementTime { get { return _task_stop_announcement_time; } }
        public string CancelReason {
            get {return _cancel_reason;}
            set 
            {
                this._cancel_reason = value;
                fsTaskState_.SetAttribute("cancel_reason", value);
            }
        }
        /// <summary>
        /// Time where task is actually stopped, distinct from score back time / announcement time
        /// </summary>
        public Time TaskStopTime
        {
            get
            {
                if (_task_stop_time != null)
                {
                    // use the possible earlier actual time if it has been set;
                    return _task_stop_time;
                }
                else if( _task_stop_announcement_time != null)
                {
                    // Example: an announcement at 15:30 with score_back_time 5 gives 15:25,
                    // keeping the announcement's UTC offset.
                    return new Time( _task_stop_announcement_time.Local_time.AddMinutes(-this._score_back_time) ,_task_stop_announcement_time.Utc_offset);
                }
                // if we donget to here, we wont have a valid assignment.
                return null;
            }
        }
    }
}
