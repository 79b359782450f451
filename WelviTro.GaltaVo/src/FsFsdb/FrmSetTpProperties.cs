/*
 * Shows a modal dialog for editing a turnpoint's radius, altitude and optional altitude limits,
 * including a goal mode with an elevated-goal lower limit. The caller constructs the form, calls
 * Initialize to choose which rows appear and to load the limit values, shows it, then reads the
 * Result properties and the internal radius and altitude controls. Except on the launch path,
 * Initialize and both checkbox handlers end in ApplyGoalMode, which sets row visibility, the lower
 * limit's maximum, row and tab order, and the form height. The OK handler validates the limits and
 * closes the dialog only when they pass.
 */
using System;
using System.Windows.Forms;

namespace WelviTro.FsFsdb
{
    /// <summary>
    /// Dialog for setting turnpoint properties.
    /// </summary>
    public class FrmSetTpProperties : System.Windows.Forms.Form
    {
        #region Constructor & Destructor

        /// <summary>
        /// InitializeComponent only builds the designer layout; Initialize must still be called
        /// before showing the dialog to get the right rows.
        /// </summary>
        public FrmSetTpProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Capability flags copied in by Initialize and read later by ApplyGoalMode and the OK
        /// check.
        /// </summary>
        private bool _supportsElevatedGoal;
        private bool _supportsTurnpointAltLimits;
        private bool _showGoalCheckbox;

        /// <summary>
        /// Row visibility as last decided by ApplyGoalMode; the Result properties return null for a
        /// hidden row.
        /// </summary>
        private bool _showLowerLimit;
        private bool _showUpperLimit;
        /// <summary>
        /// Holds a lower limit above 1000 while goal mode caps the control at 1000, so it can be
        /// restored on leaving goal mode.
        /// </summary>
        private decimal? _savedLowerLimit;

        /// <summary>
        /// Configure dialog fields before <see cref="Form.ShowDialog()"/>.
        /// </summary>
        public void Initialize(
            bool isLaunch,
            bool isGoal,
            bool isNewTp,
            bool supportsElevatedGoal,
            bool supportsTurnpointAltLimits,
            int? altLowerLimit,
            int? altUpperLimit)
        {
            // A launch point gets only radius and altitude; the support fields keep their previous
            // values (false on a new form), so ResultIsGoal is false and both limit results are
            // null.
            if (isLaunch)
            {
                ctr_is_goal.Visible = false;
                ctr_use_elevated_goal.Visible = false;
                ctr_alt_lower_limit_lbl.Visible = false;
                ctr_alt_lower_limit.Visible = false;
                ctr_alt_lower_limit_m_lbl.Visible = false;
                ctr_alt_upper_limit_lbl.Visible = false;
                ctr_alt_upper_limit.Visible = false;
                ctr_alt_upper_limit_m_lbl.Visible = false;

                int okTop = ctr_altitude.Bottom + 6;
                ctr_ok.Top = okTop;
                ctr_cancel.Top = okTop;

                // The width matches the designer width of 163; only the height shrinks to end just
                // below the buttons.
                ClientSize = new System.Drawing.Size(163, okTop + ctr_ok.Height + 6);
                return;
            }

            _supportsElevatedGoal = supportsElevatedGoal;
            _supportsTurnpointAltLimits = supportsTurnpointAltLimits;

            // A missing limit shows as 0, which the Result properties map back to null.
            ctr_alt_lower_limit.Value = altLowerLimit.HasValue ? altLowerLimit.Value : 0;
            ctr_alt_upper_limit.Value = altUpperLimit.HasValue ? altUpperLimit.Value : 0;
            _savedLowerLimit = null;

            _showGoalCheckbox = isNewTp && supportsElevatedGoal;
            ctr_is_goal.Visible = _showGoalCheckbox;
            // The handler is detached so resetting the box cannot trigger ApplyGoalMode before the
            // layout call below.
            ctr_is_goal.CheckedChanged -= ctr_is_goal_CheckedChanged;
            ctr_is_goal.Checked = false;
            ctr_is_goal.CheckedChanged += ctr_is_goal_CheckedChanged;

            // Only an existing goal turnpoint starts in elevated-goal mode; a new one enters it
            // when the user ticks the goal box.
            bool useElevatedGoal = !isNewTp && isGoal && supportsElevatedGoal;
            ctr_use_elevated_goal.CheckedChanged -= ctr_use_elevated_goal_CheckedChanged;
            // The elevated box starts ticked only if a lower limit was stored, so its lower-limit
            // row starts visible only then.
            ctr_use_elevated_goal.Checked = useElevatedGoal && altLowerLimit.HasValue;
            ctr_use_elevated_goal.CheckedChanged += ctr_use_elevated_goal_CheckedChanged;

            ApplyGoalMode(useElevatedGoal);
        }

        private void ApplyGoalMode(bool isGoal)
        {
            // Goal mode only matters when elevated goals are supported; otherwise the normal
            // upper/lower layout is used even for a goal.
            bool goalUsesLowerLimitAbove = isGoal && _supportsElevatedGoal;
            _showUpperLimit = _supportsTurnpointAltLimits && !goalUsesLowerLimitAbove;

            ctr_alt_upper_limit.Visible = _showUpperLimit;
            ctr_alt_upper_limit_lbl.Visible = _showUpperLimit;
            ctr_alt_upper_limit_m_lbl.Visible = _showUpperLimit;

            ctr_use_elevated_goal.Visible = goalUsesLowerLimitAbove;

            ctr_alt_lower_limit.Minimum = 0;

            int anchor;

            if (goalUsesLowerLimitAbove)
            {
                // In goal mode the lower limit row follows the elevated box instead of the limits
                // capability.
                _showLowerLimit = ctr_use_elevated_goal.Checked;
                // Lowering Maximum below the current Value makes NumericUpDown clamp Value to
                // 1000, so the value is kept and put back when goal mode is left.
                if (ctr_alt_lower_limit.Value > 1000)
                    _savedLowerLimit = ctr_alt_lower_limit.Value;
                ctr_alt_lower_limit.Maximum = 1000;

                anchor = (_showGoalCheckbox ? ctr_is_goal.Bottom : ctr_altitude.Bottom) + 6;
                ctr_use_elevated_goal.Top = anchor;

                int limitTop = ctr_use_elevated_goal.Bottom + 6;
                ctr_alt_lower_limit.Top = limitTop;
                // Labels sit 3 pixels lower than their numeric box so the text lines up with the
                // box contents.
                ctr_alt_lower_limit_lbl.Top = limitTop + 3;
                ctr_alt_lower_limit_m_lbl.Top = limitTop + 3;

                // Tab order follows the on-screen order, which swaps between the two modes.
                ctr_alt_lower_limit.TabIndex = 8;
                ctr_alt_upper_limit.TabIndex = 9;
            }
            else
            {
                _showLowerLimit = _supportsTurnpointAltLimits;
                // Restoring the saved value must come after raising Maximum, or setting Value
                // above 1000 would be rejected.
                ctr_alt_lower_limit.Maximum = 10000;
                if (_savedLowerLimit.HasValue)
                {
                    ctr_alt_lower_limit.Value = _savedLowerLimit.Value;
                    _savedLowerLimit = null;
                }

                // Example with no goal box and the designer sizes: altitude bottom 55 gives the
                // upper row at 61 and the lower row at 61 + 20 + 6 = 87.
                anchor = (_showGoalCheckbox ? ctr_is_goal.Bottom : ctr_altitude.Bottom) + 6;
                ctr_alt_upper_limit.Top = anchor;
                ctr_alt_upper_limit_lbl.Top = anchor + 3;
                ctr_alt_upper_limit_m_lbl.Top = anchor + 3;

                anchor += ctr_alt_upper_limit.Height + 6;
                ctr_alt_lower_limit.Top = anchor;
                ctr_alt_lower_limit_lbl.Top = anchor + 3;
                ctr_alt_lower_limit_m_lbl.Top = anchor + 3;

                ctr_alt_upper_limit.TabIndex = 8;
                ctr_alt_lower_limit.TabIndex = 9;
            }

            ctr_alt_lower_limit_lbl.Visible = _showLowerLimit;
            ctr_alt_lower_limit.Visible = _showLowerLimit;
            ctr_alt_lower_limit_m_lbl.Visible = _showLowerLimit;

            // Picks the bottom of the lowest visible row; continuing the example, the lower row
            // ends at 107, so the buttons go to 113 and the client height to 113 + 23 + 6 = 142.
            int lastRowBottom = _showLowerLimit
                ? ctr_alt_lower_limit.Bottom
                : (_showUpperLimit ? ctr_alt_upper_limit.Bottom :
                   goalUsesLowerLimitAbove ? ctr_use_elevated_goal.Bottom :
                   _showGoalCheckbox ? ctr_is_goal.Bottom : ctr_altitude.Bottom);

            int okY = lastRowBottom + 6;
            ctr_ok.Top = okY;
            ctr_cancel.Top = okY;
            ClientSize = new System.Drawing.Size(ClientSize.Width, okY + ctr_ok.Height + 6);
        }

        public bool ResultIsGoal
        {
            // True only when the goal box was shown for a new turnpoint and the user ticked it.
            get { return _showGoalCheckbox && ctr_is_goal.Checked; }
        }

        public int? ResultAltLowerLimit
        {
            get
            {
                // The control's minimum is 0, so this returns null for a hidden row or a value of
                // 0.
                if (!_showLowerLimit || ctr_alt_lower_limit.Value <= 0)
                    return null;

                return (int)ctr_alt_lower_limit.Value;
            }
        }

        public int? ResultAltUpperLimit
        {
            get
            {
                // Also null when the upper box is disabled, besides a hidden row or a value of 0.
                if (!_showUpperLimit || !ctr_alt_upper_limit.Enabled || ctr_alt_upper_limit.Value <= 0)
                    return null;

                return (int)ctr_alt_upper_limit.Value;
            }
        }

        #endregion Constructor & Destructor

        #region Event Handlers

        private void ctr_is_goal_CheckedChanged(object sender, EventArgs e)
        {
            // The elevated box is cleared with its handler detached, because that handler would
            // re-apply goal mode.
            if (!ctr_is_goal.Checked)
            {
                ctr_use_elevated_goal.CheckedChanged -= ctr_use_elevated_goal_CheckedChanged;
                ctr_use_elevated_goal.Checked = false;
                ctr_use_elevated_goal.CheckedChanged += ctr_use_elevated_goal_CheckedChanged;
            }

            ApplyGoalMode(ctr_is_goal.Checked);
        }

        private void ctr_use_elevated_goal_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the elevated box with no lower limit fills in 300, inside the 200–1000 range
            // the OK check enforces.
            if (ctr_use_elevated_goal.Checked && ctr_alt_lower_limit.Value == 0)
                ctr_alt_lower_limit.Value = 300;

            // The elevated box is only made visible in goal mode, so goal mode is re-applied here
            // to show or hide the lower row.
            ApplyGoalMode(true);
        }

        private void ctr_ok_Click(object sender, EventArgs e)
        {
            // Goal mode is inferred from the stored flags: elevated goal supported and the upper
            // row hidden.
            bool goalUsesLowerLimitAbove = _supportsElevatedGoal && !_showUpperLimit;

            // A lower limit of 0 means none and passes; values from 1 to 199 are rejected, and the
            // control's maximum of 1000 caps the top.
            if (goalUsesLowerLimitAbove && _showLowerLimit &&
                ctr_alt_lower_limit.Value > 0 &&
                ctr_alt_lower_limit.Value < 200)
            {
                MessageBox.Show(
                    "Goal lower limit must be 200–1000 m or empty (0).",
                    "Invalid value",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // The OK button's own DialogResult is None, so returning here leaves the dialog
                // open for correction.
                return;
            }

            // Checked only when both limits are set; equal values such as 500 and 500 are rejected
            // as well.
            if (!goalUsesLowerLimitAbove && _showLowerLimit && _showUpperLimit &&
                ctr_alt_lower_limit.Value > 0 && ctr_alt_upper_limit.Value > 0 &&
                ctr_alt_lower_limit.Value >= ctr_alt_upper_limit.Value)
            {
                MessageBox.Show(
                    "Lower limit must be less than upper limit.",
                    "Invalid value",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Setting DialogResult closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void ctr_TpRadius_Enter(object sender, EventArgs e)
        {
            // A length of 20 exceeds the longest text the control can show, 1,000,000 with
            // separators.
            ctr_TpRadius.Select(0, 20);   // select all text in numericupdown box
        }

        #endregion Event Handlers

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctr_TpRadius_lbl = new System.Windows.Forms.Label();
            this.ctr_TpRadius = new System.Windows.Forms.NumericUpDown();
            this.ctr_ok = new System.Windows.Forms.Button();
            this.ctr_cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ctr_altitude = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ctr_is_goal = new System.Windows.Forms.CheckBox();
            this.ctr_use_elevated_goal = new System.Windows.Forms.CheckBox();
            this.ctr_alt_lower_limit_lbl = new System.Windows.Forms.Label();
            this.ctr_alt_lower_limit = new System.Windows.Forms.NumericUpDown();
            this.ctr_alt_upper_limit_lbl = new System.Windows.Forms.Label();
            this.ctr_alt_upper_limit = new System.Windows.Forms.NumericUpDown();
            this.ctr_alt_lower_limit_m_lbl = new System.Windows.Forms.Label();
            this.ctr_alt_upper_limit_m_lbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_TpRadius)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_altitude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_alt_lower_limit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_alt_upper_limit)).BeginInit();
            this.SuspendLayout();
            // 
            // ctr_TpRadius_lbl
            // 
            this.ctr_TpRadius_lbl.Location = new System.Drawing.Point(3, 9);
            this.ctr_TpRadius_lbl.Name = "ctr_TpRadius_lbl";
            this.ctr_TpRadius_lbl.Size = new System.Drawing.Size(44, 17);
            this.ctr_TpRadius_lbl.TabIndex = 8;
            this.ctr_TpRadius_lbl.Text = "&Radius:";
            // 
            // ctr_TpRadius
            // 
            this.ctr_TpRadius.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ctr_TpRadius.Location = new System.Drawing.Point(53, 6);
            this.ctr_TpRadius.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.ctr_TpRadius.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ctr_TpRadius.Name = "ctr_TpRadius";
            this.ctr_TpRadius.Size = new System.Drawing.Size(84, 20);
            this.ctr_TpRadius.TabIndex = 1;
            this.ctr_TpRadius.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_TpRadius.ThousandsSeparator = true;
            this.ctr_TpRadius.Value = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.ctr_TpRadius.Enter += new System.EventHandler(this.ctr_TpRadius_Enter);
            // 
            // ctr_is_goal
            // 
            this.ctr_is_goal.AutoSize = true;
            this.ctr_is_goal.Location = new System.Drawing.Point(3, 61);
            this.ctr_is_goal.Name = "ctr_is_goal";
            this.ctr_is_goal.Size = new System.Drawing.Size(90, 17);
            this.ctr_is_goal.TabIndex = 7;
            this.ctr_is_goal.Text = "This is &Goal";
            this.ctr_is_goal.UseVisualStyleBackColor = true;
            this.ctr_is_goal.CheckedChanged += new System.EventHandler(this.ctr_is_goal_CheckedChanged);
            // 
            // ctr_use_elevated_goal
            // 
            this.ctr_use_elevated_goal.AutoSize = true;
            this.ctr_use_elevated_goal.Location = new System.Drawing.Point(3, 84);
            this.ctr_use_elevated_goal.Name = "ctr_use_elevated_goal";
            this.ctr_use_elevated_goal.Size = new System.Drawing.Size(120, 17);
            this.ctr_use_elevated_goal.TabIndex = 23;
            this.ctr_use_elevated_goal.Text = "Use &Elevated Goal";
            this.ctr_use_elevated_goal.UseVisualStyleBackColor = true;
            this.ctr_use_elevated_goal.CheckedChanged += new System.EventHandler(this.ctr_use_elevated_goal_CheckedChanged);
            // 
            // ctr_alt_lower_limit_lbl
            // 
            this.ctr_alt_lower_limit_lbl.AutoSize = false;
            this.ctr_alt_lower_limit_lbl.Location = new System.Drawing.Point(3, 110);
            this.ctr_alt_lower_limit_lbl.Name = "ctr_alt_lower_limit_lbl";
            this.ctr_alt_lower_limit_lbl.Size = new System.Drawing.Size(70, 17);
            this.ctr_alt_lower_limit_lbl.TabIndex = 21;
            this.ctr_alt_lower_limit_lbl.Text = "Lower limit:";
            // 
            // ctr_alt_lower_limit
            // 
            this.ctr_alt_lower_limit.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ctr_alt_lower_limit.Location = new System.Drawing.Point(77, 107);
            this.ctr_alt_lower_limit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ctr_alt_lower_limit.Name = "ctr_alt_lower_limit";
            this.ctr_alt_lower_limit.Size = new System.Drawing.Size(60, 20);
            this.ctr_alt_lower_limit.TabIndex = 8;
            this.ctr_alt_lower_limit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_alt_lower_limit.ThousandsSeparator = true;
            // 
            // ctr_alt_upper_limit_lbl
            // 
            this.ctr_alt_upper_limit_lbl.AutoSize = false;
            this.ctr_alt_upper_limit_lbl.Location = new System.Drawing.Point(3, 136);
            this.ctr_alt_upper_limit_lbl.Name = "ctr_alt_upper_limit_lbl";
            this.ctr_alt_upper_limit_lbl.Size = new System.Drawing.Size(70, 17);
            this.ctr_alt_upper_limit_lbl.TabIndex = 22;
            this.ctr_alt_upper_limit_lbl.Text = "Upper limit:";
            // 
            // ctr_alt_upper_limit
            // 
            this.ctr_alt_upper_limit.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.ctr_alt_upper_limit.Location = new System.Drawing.Point(77, 133);
            this.ctr_alt_upper_limit.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ctr_alt_upper_limit.Name = "ctr_alt_upper_limit";
            this.ctr_alt_upper_limit.Size = new System.Drawing.Size(60, 20);
            this.ctr_alt_upper_limit.TabIndex = 9;
            this.ctr_alt_upper_limit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_alt_upper_limit.ThousandsSeparator = true;
            // 
            // ctr_alt_lower_limit_m_lbl
            // 
            this.ctr_alt_lower_limit_m_lbl.Location = new System.Drawing.Point(141, 107);
            this.ctr_alt_lower_limit_m_lbl.Name = "ctr_alt_lower_limit_m_lbl";
            this.ctr_alt_lower_limit_m_lbl.Size = new System.Drawing.Size(14, 17);
            this.ctr_alt_lower_limit_m_lbl.TabIndex = 24;
            this.ctr_alt_lower_limit_m_lbl.Text = "m";
            // 
            // ctr_alt_upper_limit_m_lbl
            // 
            this.ctr_alt_upper_limit_m_lbl.Location = new System.Drawing.Point(141, 133);
            this.ctr_alt_upper_limit_m_lbl.Name = "ctr_alt_upper_limit_m_lbl";
            this.ctr_alt_upper_limit_m_lbl.Size = new System.Drawing.Size(14, 17);
            this.ctr_alt_upper_limit_m_lbl.TabIndex = 25;
            this.ctr_alt_upper_limit_m_lbl.Text = "m";
            // 
            // ctr_ok
            // 
            this.ctr_ok.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ctr_ok.Location = new System.Drawing.Point(6, 160);
            this.ctr_ok.Name = "ctr_ok";
            this.ctr_ok.Size = new System.Drawing.Size(70, 23);
            this.ctr_ok.TabIndex = 10;
            this.ctr_ok.Text = "&Ok";
            this.ctr_ok.UseVisualStyleBackColor = true;
            this.ctr_ok.Click += new System.EventHandler(this.ctr_ok_Click);
            // 
            // ctr_cancel
            // 
            this.ctr_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ctr_cancel.Location = new System.Drawing.Point(85, 160);
            this.ctr_cancel.Name = "ctr_cancel";
            this.ctr_cancel.Size = new System.Drawing.Size(70, 23);
            this.ctr_cancel.TabIndex = 11;
            this.ctr_cancel.Text = "&Cancel";
            this.ctr_cancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 17);
            this.label1.TabIndex = 17;
            this.label1.Text = "Altitude:";
            // 
            // ctr_altitude
            // 
            this.ctr_altitude.Location = new System.Drawing.Point(53, 35);
            this.ctr_altitude.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ctr_altitude.Name = "ctr_altitude";
            this.ctr_altitude.Size = new System.Drawing.Size(84, 20);
            this.ctr_altitude.TabIndex = 2;
            this.ctr_altitude.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_altitude.ThousandsSeparator = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(141, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 17);
            this.label2.TabIndex = 19;
            this.label2.Text = "m";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(141, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 17);
            this.label3.TabIndex = 20;
            this.label3.Text = "m";
            // 
            // FrmSetTpProperties
            // 
            this.AcceptButton = this.ctr_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ctr_cancel;
            this.ClientSize = new System.Drawing.Size(163, 193);
            this.ControlBox = false;
            this.Controls.Add(this.ctr_alt_upper_limit_m_lbl);
            this.Controls.Add(this.ctr_alt_lower_limit_m_lbl);
            this.Controls.Add(this.ctr_alt_upper_limit);
            this.Controls.Add(this.ctr_alt_upper_limit_lbl);
            this.Controls.Add(this.ctr_alt_lower_limit);
            this.Controls.Add(this.ctr_alt_lower_limit_lbl);
            this.Controls.Add(this.ctr_use_elevated_goal);
            this.Controls.Add(this.ctr_is_goal);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctr_altitude);
            this.Controls.Add(this.ctr_cancel);
            this.Controls.Add(this.ctr_ok);
            this.Controls.Add(this.ctr_TpRadius_lbl);
            this.Controls.Add(this.ctr_TpRadius);
            this.Name = "FrmSetTpProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Turnpoint";
            ((System.ComponentModel.ISupportInitialize)(this.ctr_TpRadius)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_altitude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_alt_lower_limit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_alt_upper_limit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code

        private System.Windows.Forms.Label ctr_TpRadius_lbl;
        /// <summary>
        /// These two controls are internal so the caller can set and read radius and altitude
        /// directly; the Result properties do not cover them.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown ctr_TpRadius;
        private System.Windows.Forms.Button ctr_ok;
        private System.Windows.Forms.Button ctr_cancel;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.NumericUpDown ctr_altitude;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox ctr_is_goal;
        private System.Windows.Forms.CheckBox ctr_use_elevated_goal;
        private System.Windows.Forms.Label ctr_alt_lower_limit_lbl;
        private System.Windows.Forms.NumericUpDown ctr_alt_lower_limit;
        private System.Windows.Forms.Label ctr_alt_upper_limit_lbl;
        private System.Windows.Forms.NumericUpDown ctr_alt_upper_limit;
        private System.Windows.Forms.Label ctr_alt_lower_limit_m_lbl;
        private System.Windows.Forms.Label ctr_alt_upper_limit_m_lbl;

        #endregion Component Designer generated code
    }
}
