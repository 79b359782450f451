/*
 * Edits one pilot's distance, speed-section start and end, task finish time, notes and leading
 * coefficient as text boxes. Callers fill the fields through the setters and read them back
 * through the getters after the dialog closes. Time fields hold local hh:mm:ss text. The getters
 * join that text to the local date of the task-start time given to the constructor, then build a
 * Time with that start's UTC offset. When the dialog closes with OK, FormClosing checks every
 * field, lists all problems in one message and keeps the dialog open if any are found.
 */
using System;
using System.Windows.Forms;
using WelviTro.FsUiElements;
using WelviTro.QuaraVo;
using System.Globalization;

namespace WelviTro.GaltaVo {
    partial class FrmSetDF : FrmDlg {
        /// <summary>
        /// The Time getters and the closing check read task_started for its date and UTC offset, so
        /// it must not be null.
        /// </summary>
        public FrmSetDF(Time task_started) {
            InitializeComponent();

            _task_started = task_started;
        }

        /// <summary>
        /// The return value of Util.ParseDouble is ignored here, so unparsable text yields whatever
        /// it leaves in x; bad text is reported only by the OK check in FrmSetDF_FormClosing.
        /// </summary>
        internal double Distance {
            get {
                double x = 0;
                Util.ParseDouble(ctr_distance.Text, out x);
                return x;
            }
            set {
                ctr_distance.Text = value.ToString();
            }
        }

        /// <summary>
        /// Empty text gives null. Otherwise "13:58:42" becomes the task's local date plus "
        /// 13:58:42", parsed by DateTime.Parse, which throws on text that the closing check would
        /// have rejected.
        /// </summary>
        internal Time Started_ss {
            get {
                Time t = null;
                if (ctr_ss.Text != "") {
                    string date = TaskStartedLocalDate;
                    string datetime = String.Format("{0} {1}", date, ctr_ss.Text);
                    DateTime x = DateTime.Parse(datetime);
                    t = new Time(x, _task_started.Utc_offset);
                }
                return t;
            }
            // Only the invariant HH:mm:ss part of the local time is shown; the date is dropped and
            // comes back from the task start on read.
            set {
                ctr_ss.Text = "";
                if (value != null) {
                    ctr_ss.Text = value.Local_time.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                }
            }
        }

        /// <summary>
        /// Same date joining and null handling as Started_ss, using the end-of-speed-section box.
        /// </summary>
        internal Time Finished_ss {
            get {
                Time t = null;
                if (ctr_es.Text != "") {
                    string date = TaskStartedLocalDate;
                    string datetime = String.Format("{0} {1}", date, ctr_es.Text);
                    DateTime x = DateTime.Parse(datetime);
                    t = new Time(x, _task_started.Utc_offset);
                }
                return t;
            }
            set {
                ctr_es.Text = "";
                if (value != null) {
                    ctr_es.Text = value.Local_time.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                }
            }
        }

        /// <summary>
        /// Same date joining and null handling as Started_ss; an empty box gives null.
        /// </summary>
        internal Time Finished_task {
            get {
                Time t = null;
                if (ctr_et.Text != "") {
                    string date = TaskStartedLocalDate;
                    string datetime = String.Format("{0} {1}", date, ctr_et.Text);
                    DateTime x = DateTime.Parse(datetime);
                    t = new Time(x, _task_started.Utc_offset);
                }
                return t;
            }
            set {
                ctr_et.Text = "";
                if (value != null) {
                    ctr_et.Text = value.Local_time.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
                }
            }
        }

        internal string Notes {
            get {
                return ctr_notes.Text;
            }
            set {
                ctr_notes.Text = value;
            }
        }

        /// <summary>
        /// An empty box gives 0.0 rather than a parse attempt.
        /// </summary>
        internal double Lc {
            get {
                double x = 0.0;
                if (ctr_lc.Text != "") {
                    Util.ParseDouble(ctr_lc.Text, out x);
                }
                return x;
            }
            set {
                ctr_lc.Text = value.ToString();
            }
        }

        #region Implementation

        /// <summary>
        /// Every entered time is placed on this one local calendar day, so a time after midnight is
        /// read as early on the task-start day.
        /// </summary>
        private string TaskStartedLocalDate {
            get {
                string date = _task_started.Local_time.ToString("yyyy-MM-dd");

                return date;
            }
        }

        /// <summary>
        /// Validation runs only for OK; any other close goes through unchecked.
        /// </summary>
        private void FrmSetDF_FormClosing(object sender, FormClosingEventArgs e) {
            if (DialogResult == DialogResult.OK) {
                string date = TaskStartedLocalDate;

                string err = "";
                double x_dbl = 0;
                DateTime x_time = DateTime.MinValue;
                DateTime x_time2 = DateTime.MinValue;
                string s = "";

                s = ctr_distance.Text;
                if (!Util.ParseDouble(s, out x_dbl)) {
                    err += String.Format("'{0}' is not a valid value for distance. Should be given in kilometers.\r\n",
                        s);
                }

                // x_time stays DateTime.MinValue when the start box is empty, and TryParse leaves
                // it at MinValue on failure. The later ordering checks against it then always
                // pass.
                if (ctr_ss.Text != "") {
                    s =String.Format("{0} {1}", date, ctr_ss.Text);
                    if (!DateTime.TryParse(s, out x_time)) {
                        err += String.Format("'{0}' is not a valid value for start of speedsection. Should be given as local time on the form hh:mm:ss (ex: 13:58:42).\r\n",
                            ctr_ss.Text);
                    } else if (x_time < _task_started.Local_time) {
                        err += String.Format("the pilot cannot have start of speedsection before task has opened ({0})(ie open time of first turpoint)\r\n",
                            _task_started.Local_time.ToString("HH:mm:ss", DateTimeFormatInfo.InvariantInfo));
                    }
                }

                // An end time is only accepted together with a start time.
                if (ctr_es.Text != "" && ctr_ss.Text == "") {
                    err += "When we have end of speedsection we must have start of speedsection too.\r\n";
                }

                if (ctr_es.Text != "") {
                    s = String.Format("{0} {1}", date, ctr_es.Text);
                    if (!DateTime.TryParse(s, out x_time2)) {
                        err += String.Format("'{0}' is not a valid value for end of speedsection. Should be given as local time on the form hh:mm:ss (ex: 17:43:59).\r\n",
                            ctr_es.Text);
                    } else if (x_time2 <= x_time) {
                        err += "the pilot cannot have end of speedsection before start of speedsection\r\n";
                    }
                }

                // x_time2 is reused here; the finish time is compared with the speed-section
                // start, not with its end.
                if (ctr_et.Text != "") {
                    s = String.Format("{0} {1}", date, ctr_et.Text);
                    if (!DateTime.TryParse(s, out x_time2)) {
                        err += String.Format("'{0}' is not a valid value for finished task time. Should be given as local time on the form hh:mm:ss (ex: 17:43:59).\r\n",
                            ctr_et.Text);
                    } else if (x_time2 <= x_time) {
                        err += "the pilot cannot have finished task before start of speedsection\r\n";
                    }
                }

                s = ctr_lc.Text;
                // An empty box is allowed and reads as 0.0 through Lc.
                if (s != "" && !Util.ParseDouble(s, out x_dbl)) {
                    err += String.Format("'{0}' is not a valid value for leading coefficient. Should be either empty, 0, or normally a number above 1.0 (do not use if don't know what you'r doing).\r\n",
                        s);
                }

                // Cancelling the close keeps the dialog open so the user can correct every listed
                // field at once.
                if (err != "") {
                    e.Cancel = true;
                    MessageBox.Show(this, err, Text);
                }
            }
        }

        #endregion Implementation

        #region Data

        /// <summary>
        /// Set once by the constructor and used as the reference date and UTC offset for every time
        /// field.
        /// </summary>
        Time _task_started = null;

        #endregion Data
    }
}
