/*
 * Collects a pilot's distance, speed-section start and end, task finish time, notes and leading
 * coefficient in a dialog built on FrmDlg. Callers set the properties before showing it and read
 * them back after it closes with OK. Times are typed as hh:mm:ss, joined to the task start's local
 * date, and wrapped in a Time that carries the task start's UTC offset. On OK the FormClosing
 * handler checks every field and keeps the dialog open with a list of errors, so bad text does not
 * reach DateTime.Parse in the time getters.
 */
using System;
using System.Text;
using System.Windows.Forms;
using WelviTro.QuaraVo;
using WelviTro.FsUiElements;

namespace WelviTro.FsFsdb
{
  internal class FrmSetDF : FrmDlg
  {
    /// <summary>
    /// Task start time. Its local date is the day assumed for every entered time, and its UTC
    /// offset is given to each returned Time.
    /// </summary>
    private Time _task_started;

    private System.ComponentModel.IContainer components;
    private Label ctr_distance_lbl;
    private Label ctr_ss_lbl;
    private Label ctr_es_lbl;
    private TextBox ctr_distance;
    private TextBox ctr_ss;
    private TextBox ctr_es;
    private TextBox ctr_notes;
    private Label ctr_notes_lbl;
    private TextBox ctr_iv0;
    private Label ctr_lc_lbl;
    private TextBox ctr_et;
    private Label ctr_et_lbl;
    private ToolTip ctr_tooltip;

    #region Contructors

    /// <summary>
    /// Closing with OK always reads task_started, so it must not be null.
    /// </summary>
    public FrmSetDF(Time task_started)
    {
      InitializeComponent();
      _task_started = task_started;
    }
    #endregion

    #region Interface

    internal double Distance
    {
      get
      {
        double d = 0;
        // The parse result is ignored, so unparsable text returns whatever Util.ParseDouble leaves
        // in d.
        Util.ParseDouble(ctr_distance.Text, out d);
        return d;
      }
      set { ctr_distance.Text = value.ToString(); }
    }

    internal Time Started_ss
    {
      get
      {
        Time ret_val = null; 
        // Empty text means no start of speed section and yields null. Otherwise "13:58:42" becomes
        // "<task date> 13:58:42", a local time on the task's day.
        if (ctr_ss.Text != "")
        {
          string datium = TaskStartedLocalDate;
          ret_val = new Time(DateTime.Parse(string.Format("{0} {1}", datium, this.ctr_ss.Text)), _task_started.Utc_offset);
        }
        return ret_val;
      }
      set
      {
        // Clearing first makes null leave the box empty. A value shows only its local time of day,
        // and its date is dropped.
        this.ctr_ss.Text = "";
        if (value != null)
        {
          this.ctr_ss.Text = value.Local_time.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }
      }
    }
    internal Time Finished_ss
    {
      get
      {
        Time ret_val = null;
        if (ctr_es.Text != "")
        {
          string datium = TaskStartedLocalDate;
          ret_val = new Time(DateTime.Parse(string.Format("{0} {1}", datium, this.ctr_es.Text)), _task_started.Utc_offset);
        }
        return ret_val;
      }
      set
      {
        this.ctr_es.Text = "";
        if (value != null)
        {
          this.ctr_es.Text = value.Local_time.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }
      }
    }
    internal Time Finished_task
    {
      get
      {
        Time ret_val = null;
        if (this.ctr_et.Text != "")
        {
          string datium = TaskStartedLocalDate;
          ret_val = new Time(DateTime.Parse(string.Format("{0} {1}", datium, this.ctr_et.Text)), _task_started.Utc_offset);
        }
        return ret_val;
      }
      set
      {
        this.ctr_et.Text = "";
        if (value != null)
        {
          this.ctr_et.Text = value.Local_time.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }
      }
    }
    internal string Notes
    {
      get { return this.ctr_notes.Text; }
      set { this.ctr_notes.Text = value; }
    }
    internal int Iv0
    {
      get
      {
        int i = 0;
        // An empty box reads as 0, the same as a box holding "0".
        if (this.ctr_iv0.Text != "")
        {
          Util.ParseInt(this.ctr_iv0.Text, out i);
        }
        return i;
      }
      set { this.ctr_iv0.Text = Convert.ToString(value); }
    }
    #endregion

    #region Utilities

    /// <summary>
    /// The yyyy-MM-dd prefix joined with an hh:mm:ss entry forms text that both DateTime.Parse and
    /// TryParse read.
    /// </summary>
    private string TaskStartedLocalDate
    {
      get { return _task_started.Local_time.ToString("yyyy-MM-dd"); }
    }

    #endregion

    #region Eventhandlers

    private void FrmSetDF_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only OK is validated, so Cancel closes without checks. Each failed rule adds one line to
      // s, so all problems are reported together.
      if (DialogResult == DialogResult.OK)
      {
        string s = "";
        string nu_datum = TaskStartedLocalDate;
        double d = 0;
        // t stays DateTime.MinValue when the start box is empty or unparsable. te is reused for
        // both the end of speed section and the finish task checks.
        DateTime t = DateTime.MinValue, te = DateTime.MinValue;
        string st = "";

        st = this.ctr_distance.Text;
        if (!Util.ParseDouble(st, out d))
          s = s + string.Format("'{0}' is not a valid value for distance. Should be given in kilometers.\r\n", st);

        if (this.ctr_ss.Text != "")
        {
          st = string.Format("{0} {1}", nu_datum, this.ctr_ss.Text);
          if (!DateTime.TryParse(st, out t))
          {
            s = s + string.Format("'{0}' is not a valid value for start of speedsection. Should be given as local time on the form hh:mm:ss (ex: 13:58:42).\r\n", this.ctr_ss.Text);
          }
          else if (t < _task_started.Local_time)
          {
            s = s + string.Format("the pilot cannot have start of speedsection before task has opened ({0})(ie open time of first turpoint)\r\n", _task_started.Local_time.ToString("HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo));
          }
        }
        // An end of speed section without a start is rejected even when the end itself parses.
        if (this.ctr_es.Text != "" && this.ctr_ss.Text == "")
        {
          s = s + "When we have end of speedsection we must have start of speedsection too.\r\n";
        }
        if (this.ctr_es.Text != "")
        {
          st = string.Format("{0} {1}", nu_datum, this.ctr_es.Text);
          if (!DateTime.TryParse(st, out te))
          {
            s = s + string.Format("'{0}' is not a valid value for end of speedsection. Should be given as local time on the form hh:mm:ss (ex: 17:43:59).\r\n", this.ctr_es.Text);
          }
          else if (te <= t)
          {
            s = s + "the pilot cannot have end of speedsection before start of speedsection\r\n";
          }
        }
        // The finish time is compared with the start of speed section t, not with the end of speed
        // section.
        if (this.ctr_et.Text != "")
        {
          st = string.Format("{0} {1}", nu_datum, this.ctr_et.Text);
          if (!DateTime.TryParse(st, out te))
          {
            s = s + string.Format("'{0}' is not a valid value for finished task time. Should be given as local time on the form hh:mm:ss (ex: 17:43:59).\r\n", this.ctr_et.Text);
          }
          else if (te <= t)
          {
            s = s + "the pilot cannot have finished task before start of speedsection\r\n";
          }
        }
        // The leading coefficient is checked with the same integer parser that Iv0 reads it with.
        st = this.ctr_iv0.Text;
        int iv0 = 0;
        // Empty text passes, matching the Iv0 getter's 0 for an empty box.
        if(st != "" && !Util.ParseInt(st, out iv0))
          s = s + string.Format("'{0}' is not a valid value for leading coefficient. Should be either empty, 0, or normally a number above 1.0 (do not use if don't know what you'r doing).\r\n", st);

        if (s != "")
        {
          // Cancelling the close keeps the dialog open with the entries intact so they can be
          // corrected.
          e.Cancel = true;
          MessageBox.Show(s, Program.Name(), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }
    #endregion

    #region Designer

    /// <summary>
    /// The components container owns the tooltip, so disposing it releases the tooltip too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetDF));
      this.ctr_distance_lbl = new Label();
      this.ctr_ss_lbl = new Label();
      this.ctr_es_lbl = new Label();
      this.ctr_distance = new TextBox();
      this.ctr_ss = new TextBox();
      this.ctr_es = new TextBox();
      this.ctr_notes = new TextBox();
      this.ctr_notes_lbl = new Label();
      this.ctr_iv0 = new TextBox();
      this.ctr_lc_lbl = new Label();
      this.ctr_et = new TextBox();
      this.ctr_et_lbl = new Label();
      this.ctr_tooltip = new ToolTip(this.components);
      this.SuspendLayout();
      // ctr_ok
      this.ctr_ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.ctr_ok.Location = new System.Drawing.Point(297, 198);
      this.ctr_ok.TabIndex = 13;
      // ctr_cancel
      this.ctr_cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.ctr_cancel.Location = new System.Drawing.Point(351, 198);
      this.ctr_cancel.TabIndex = 14;
      // ctr_distance_lbl
      this.ctr_distance_lbl.AutoSize = true;
      this.ctr_distance_lbl.Location = new System.Drawing.Point(6, 6);
      this.ctr_distance_lbl.Name = "ctr_distance_lbl";
      this.ctr_distance_lbl.Size = new System.Drawing.Size(75, 13);
      this.ctr_distance_lbl.TabIndex = 0;
      this.ctr_distance_lbl.Text = "&Distance (km):";
      // ctr_ss_lbl
      this.ctr_ss_lbl.AutoSize = true;
      this.ctr_ss_lbl.Location = new System.Drawing.Point(6, 30);
      this.ctr_ss_lbl.Name = "ctr_ss_lbl";
      this.ctr_ss_lbl.Size = new System.Drawing.Size(170, 13);
      this.ctr_ss_lbl.TabIndex = 2;
      this.ctr_ss_lbl.Text = "&Started Speed Section (hh:mm:ss):";
      // ctr_es_lbl
      this.ctr_es_lbl.AutoSize = true;
      this.ctr_es_lbl.Location = new System.Drawing.Point(6, 54);
      this.ctr_es_lbl.Name = "ctr_es_lbl";
      this.ctr_es_lbl.Size = new System.Drawing.Size(175, 13);
      this.ctr_es_lbl.TabIndex = 4;
      this.ctr_es_lbl.Text = "&Finished Speed Section (hh:mm:ss):";
      // ctr_distance
      this.ctr_distance.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ctr_distance.Location = new System.Drawing.Point(212, 3);
      this.ctr_distance.Name = "ctr_distance";
      this.ctr_distance.Size = new System.Drawing.Size(72, 20);
      this.ctr_distance.TabIndex = 1;
      // ctr_ss
      this.ctr_ss.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ctr_ss.Location = new System.Drawing.Point(212, 27);
      this.ctr_ss.Name = "ctr_ss";
      this.ctr_ss.Size = new System.Drawing.Size(72, 20);
      this.ctr_ss.TabIndex = 3;
      // ctr_es
      this.ctr_es.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ctr_es.Location = new System.Drawing.Point(212, 51);
      this.ctr_es.Name = "ctr_es";
      this.ctr_es.Size = new System.Drawing.Size(72, 20);
      this.ctr_es.TabIndex = 5;
      // ctr_notes
      this.ctr_notes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ctr_notes.Location = new System.Drawing.Point(210, 120);
      this.ctr_notes.Multiline = true;
      this.ctr_notes.Name = "ctr_notes";
      this.ctr_notes.Size = new System.Drawing.Size(181, 42);
      this.ctr_notes.TabIndex = 10;
      // ctr_notes_lbl
      this.ctr_notes_lbl.AutoSize = true;
      this.ctr_notes_lbl.Location = new System.Drawing.Point(4, 123);
      this.ctr_notes_lbl.Name = "ctr_notes_lbl";
      this.ctr_notes_lbl.Size = new System.Drawing.Size(38, 13);
      this.ctr_notes_lbl.TabIndex = 9;
      this.ctr_notes_lbl.Text = "&Notes:";
      // ctr_iv0
      this.ctr_iv0.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ctr_iv0.Location = new System.Drawing.Point(210, 166);
      this.ctr_iv0.Name = "ctr_iv0";
      this.ctr_iv0.Size = new System.Drawing.Size(72, 20);
      this.ctr_iv0.TabIndex = 12;
      this.ctr_tooltip.SetToolTip(this.ctr_iv0, resources.GetString("ctr_iv0.ToolTip"));
      // ctr_lc_lbl
      this.ctr_lc_lbl.AutoSize = true;
      this.ctr_lc_lbl.Location = new System.Drawing.Point(4, 169);
      this.ctr_lc_lbl.Name = "ctr_lc_lbl";
      this.ctr_lc_lbl.Size = new System.Drawing.Size(199, 39);
      this.ctr_lc_lbl.TabIndex = 11;
      this.ctr_lc_lbl.Text = "&Leading area:\r\n(IV0, only the part before landing or ESS.\r\nNo leading points if left empty.)";
      this.ctr_tooltip.SetToolTip(this.ctr_lc_lbl, resources.GetString("ctr_lc_lbl.ToolTip"));
      // ctr_et
      this.ctr_et.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ctr_et.Location = new System.Drawing.Point(212, 74);
      this.ctr_et.Name = "ctr_et";
      this.ctr_et.Size = new System.Drawing.Size(72, 20);
      this.ctr_et.TabIndex = 8;
      this.ctr_tooltip.SetToolTip(this.ctr_et, resources.GetString("ctr_et.ToolTip"));
      // ctr_et_lbl
      this.ctr_et_lbl.AutoSize = true;
      this.ctr_et_lbl.Location = new System.Drawing.Point(6, 77);
      this.ctr_et_lbl.Name = "ctr_et_lbl";
      this.ctr_et_lbl.Size = new System.Drawing.Size(139, 39);
      this.ctr_et_lbl.TabIndex = 7;
      this.ctr_et_lbl.Text = "&Finished Task (hh:mm:ss):\r\n(Normally when pilot landed.\r\nCan be left empty.)";
      this.ctr_tooltip.SetToolTip(this.ctr_et_lbl, resources.GetString("ctr_et_lbl.ToolTip"));
      // FrmSetDF
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.ClientSize = new System.Drawing.Size(411, 236);
      this.Controls.Add(this.ctr_et);
      this.Controls.Add(this.ctr_et_lbl);
      this.Controls.Add(this.ctr_iv0);
      this.Controls.Add(this.ctr_lc_lbl);
      this.Controls.Add(this.ctr_notes_lbl);
      this.Controls.Add(this.ctr_notes);
      this.Controls.Add(this.ctr_es);
      this.Controls.Add(this.ctr_ss);
      this.Controls.Add(this.ctr_distance);
      this.Controls.Add(this.ctr_es_lbl);
      this.Controls.Add(this.ctr_ss_lbl);
      this.Controls.Add(this.ctr_distance_lbl);
      this.Name = "FrmSetDF";
      this.FormClosing += new FormClosingEventHandler(this.FrmSetDF_FormClosing);
      this.Controls.SetChildIndex(this.ctr_ok, 0);
      this.Controls.SetChildIndex(this.ctr_cancel, 0);
      this.Controls.SetChildIndex(this.ctr_distance_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_ss_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_es_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_distance, 0);
      this.Controls.SetChildIndex(this.ctr_ss, 0);
      this.Controls.SetChildIndex(this.ctr_es, 0);
      this.Controls.SetChildIndex(this.ctr_notes, 0);
      this.Controls.SetChildIndex(this.ctr_notes_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_lc_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_iv0, 0);
      this.Controls.SetChildIndex(this.ctr_et_lbl, 0);
      this.Controls.SetChildIndex(this.ctr_et, 0);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
