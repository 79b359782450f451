namespace WelviTro.FsFsdb
{
    partial class UcCompetition
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UcCompetition));
            this.ctr_id_lbl = new System.Windows.Forms.Label();
            this.ctr_id = new System.Windows.Forms.TextBox();
            this.ctr_name_lbl = new System.Windows.Forms.Label();
            this.ctr_name = new System.Windows.Forms.TextBox();
            this.ctr_from_lbl = new System.Windows.Forms.Label();
            this.ctr_to_lbl = new System.Windows.Forms.Label();
            this.ctr_utc_offset_lbl = new System.Windows.Forms.Label();
            this.ctr_location = new System.Windows.Forms.TextBox();
            this.ctr_location_lbl = new System.Windows.Forms.Label();
            this.ctr_notes = new System.Windows.Forms.TextBox();
            this.ctr_comp_notes_lbl = new System.Windows.Forms.Label();
            this.ctr_scoring_formula_lbl = new System.Windows.Forms.Label();
            this.ctr_select_scoring_formula = new System.Windows.Forms.Button();
            this.ctr_tool_tip = new System.Windows.Forms.ToolTip(this.components);
            this.ctr_sanctioning = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ctr_pg = new System.Windows.Forms.RadioButton();
            this.ctr_hg = new System.Windows.Forms.RadioButton();
            this.ctr_Task_nom_launch2_lbl = new System.Windows.Forms.Label();
            this.ctr_Task_nom_launch_lbl = new System.Windows.Forms.Label();
            this.ctr_discard_factor = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ctr_edit_category = new System.Windows.Forms.Button();
            this.ctr_remove_category = new System.Windows.Forms.Button();
            this.ctr_rb_category_score = new System.Windows.Forms.RadioButton();
            this.ctr_add_category = new System.Windows.Forms.Button();
            this.ctr_rb_category_filter = new System.Windows.Forms.RadioButton();
            this.ctr_categories_list = new System.Windows.Forms.ListBox();
            this.ctr_categories_lbl = new System.Windows.Forms.Label();
            this.ctr_select_waypoints_file = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_waypoints_file = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ctr_edit_teams = new System.Windows.Forms.Button();
            this.ctr_team_definitions_list = new System.Windows.Forms.ListBox();
            this.ctr_remove_teams = new System.Windows.Forms.Button();
            this.lbl_team_scoring = new System.Windows.Forms.Label();
            this.ctr_add_teams = new System.Windows.Forms.Button();
            this.ctr_undo = new System.Windows.Forms.Button();
            this.ctr_save = new System.Windows.Forms.Button();
            this.ctr_dateFrom = new System.Windows.Forms.DateTimePicker();
            this.ctr_dateTo = new System.Windows.Forms.DateTimePicker();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ctr_resetTemplates = new System.Windows.Forms.Button();
            this.lbl_compTeamResultsTemplate = new System.Windows.Forms.Label();
            this.ctr_setCompTeamResultTemplate = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.lbl_compResultsTemplate = new System.Windows.Forms.Label();
            this.ctr_setCompResultTemplate = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.lbl_taskTeamResultsTemplate = new System.Windows.Forms.Label();
            this.ctr_setTaskTeamResultTemplate = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.lbl_taskResultsTemplate = new System.Windows.Forms.Label();
            this.ctr_resultsPrefix = new System.Windows.Forms.TextBox();
            this.ctr_setTaskResultTemplate = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.ctr_setUtc = new System.Windows.Forms.Button();
            this.ctr_utc_offset = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_discard_factor)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctr_id_lbl
            // 
            this.ctr_id_lbl.AutoSize = true;
            this.ctr_id_lbl.Location = new System.Drawing.Point(262, 16);
            this.ctr_id_lbl.Name = "ctr_id_lbl";
            this.ctr_id_lbl.Size = new System.Drawing.Size(104, 13);
            this.ctr_id_lbl.TabIndex = 0;
            this.ctr_id_lbl.Text = "CIVL competition ID:";
            // 
            // ctr_id
            // 
            this.ctr_id.Location = new System.Drawing.Point(372, 13);
            this.ctr_id.MaxLength = 10;
            this.ctr_id.Name = "ctr_id";
            this.ctr_id.Size = new System.Drawing.Size(59, 20);
            this.ctr_id.TabIndex = 2;
            this.ctr_id.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_id.TextChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_name_lbl
            // 
            this.ctr_name_lbl.AutoSize = true;
            this.ctr_name_lbl.Location = new System.Drawing.Point(13, 74);
            this.ctr_name_lbl.Name = "ctr_name_lbl";
            this.ctr_name_lbl.Size = new System.Drawing.Size(94, 13);
            this.ctr_name_lbl.TabIndex = 2;
            this.ctr_name_lbl.Text = "Competition name:";
            this.ctr_tool_tip.SetToolTip(this.ctr_name_lbl, "Example: \"Spanish Paragliding Open 2024\"");
            // 
            // ctr_name
            // 
            this.ctr_name.Location = new System.Drawing.Point(13, 90);
            this.ctr_name.MaxLength = 100;
            this.ctr_name.Name = "ctr_name";
            this.ctr_name.Size = new System.Drawing.Size(513, 20);
            this.ctr_name.TabIndex = 6;
            this.ctr_name.TextChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_from_lbl
            // 
            this.ctr_from_lbl.AutoSize = true;
            this.ctr_from_lbl.Location = new System.Drawing.Point(13, 159);
            this.ctr_from_lbl.Name = "ctr_from_lbl";
            this.ctr_from_lbl.Size = new System.Drawing.Size(33, 13);
            this.ctr_from_lbl.TabIndex = 6;
            this.ctr_from_lbl.Text = "From:";
            // 
            // ctr_to_lbl
            // 
            this.ctr_to_lbl.AutoSize = true;
            this.ctr_to_lbl.Location = new System.Drawing.Point(262, 159);
            this.ctr_to_lbl.Name = "ctr_to_lbl";
            this.ctr_to_lbl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ctr_to_lbl.Size = new System.Drawing.Size(23, 13);
            this.ctr_to_lbl.TabIndex = 8;
            this.ctr_to_lbl.Text = "To:";
            // 
            // ctr_utc_offset_lbl
            // 
            this.ctr_utc_offset_lbl.AutoSize = true;
            this.ctr_utc_offset_lbl.Location = new System.Drawing.Point(13, 189);
            this.ctr_utc_offset_lbl.Name = "ctr_utc_offset_lbl";
            this.ctr_utc_offset_lbl.Size = new System.Drawing.Size(155, 13);
            this.ctr_utc_offset_lbl.TabIndex = 10;
            this.ctr_utc_offset_lbl.Text = "UTC Offset at competition start:";
            this.ctr_tool_tip.SetToolTip(this.ctr_utc_offset_lbl, resources.GetString("ctr_utc_offset_lbl.ToolTip"));
            // 
            // ctr_location
            // 
            this.ctr_location.Location = new System.Drawing.Point(13, 130);
            this.ctr_location.MaxLength = 200;
            this.ctr_location.Name = "ctr_location";
            this.ctr_location.Size = new System.Drawing.Size(513, 20);
            this.ctr_location.TabIndex = 7;
            this.ctr_location.TextChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_location_lbl
            // 
            this.ctr_location_lbl.AutoSize = true;
            this.ctr_location_lbl.Location = new System.Drawing.Point(13, 114);
            this.ctr_location_lbl.Name = "ctr_location_lbl";
            this.ctr_location_lbl.Size = new System.Drawing.Size(145, 13);
            this.ctr_location_lbl.TabIndex = 4;
            this.ctr_location_lbl.Text = "Location (place and country):";
            this.ctr_tool_tip.SetToolTip(this.ctr_location_lbl, "Example: \"Greifenburg, Austria\"");
            // 
            // ctr_notes
            // 
            this.ctr_notes.AcceptsReturn = true;
            this.ctr_notes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ctr_notes.Location = new System.Drawing.Point(541, 315);
            this.ctr_notes.MaxLength = 0;
            this.ctr_notes.Multiline = true;
            this.ctr_notes.Name = "ctr_notes";
            this.ctr_notes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ctr_notes.Size = new System.Drawing.Size(541, 262);
            this.ctr_notes.TabIndex = 200;
            this.ctr_notes.TextChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_comp_notes_lbl
            // 
            this.ctr_comp_notes_lbl.AutoSize = true;
            this.ctr_comp_notes_lbl.Location = new System.Drawing.Point(538, 294);
            this.ctr_comp_notes_lbl.Name = "ctr_comp_notes_lbl";
            this.ctr_comp_notes_lbl.Size = new System.Drawing.Size(38, 13);
            this.ctr_comp_notes_lbl.TabIndex = 14;
            this.ctr_comp_notes_lbl.Text = "&Notes:";
            // 
            // ctr_scoring_formula_lbl
            // 
            this.ctr_scoring_formula_lbl.AutoSize = true;
            this.ctr_scoring_formula_lbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctr_scoring_formula_lbl.Location = new System.Drawing.Point(13, 217);
            this.ctr_scoring_formula_lbl.Name = "ctr_scoring_formula_lbl";
            this.ctr_scoring_formula_lbl.Size = new System.Drawing.Size(86, 13);
            this.ctr_scoring_formula_lbl.TabIndex = 12;
            this.ctr_scoring_formula_lbl.Tag = "Scoring formula: ";
            this.ctr_scoring_formula_lbl.Text = "Scoring formula: ";
            // 
            // ctr_select_scoring_formula
            // 
            this.ctr_select_scoring_formula.Location = new System.Drawing.Point(119, 212);
            this.ctr_select_scoring_formula.Name = "ctr_select_scoring_formula";
            this.ctr_select_scoring_formula.Size = new System.Drawing.Size(120, 23);
            this.ctr_select_scoring_formula.TabIndex = 12;
            this.ctr_select_scoring_formula.Text = "Set scoring &formula";
            this.ctr_select_scoring_formula.UseVisualStyleBackColor = true;
            this.ctr_select_scoring_formula.Click += new System.EventHandler(this.ctr_select_scoring_formula_Click);
            // 
            // ctr_sanctioning
            // 
            this.ctr_sanctioning.FormattingEnabled = true;
            this.ctr_sanctioning.Items.AddRange(new object[] {
            "Undefined",
            "Unsanctioned",
            "Cat. 2",
            "Cat. 1"});
            this.ctr_sanctioning.Location = new System.Drawing.Point(139, 13);
            this.ctr_sanctioning.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.ctr_sanctioning.Name = "ctr_sanctioning";
            this.ctr_sanctioning.Size = new System.Drawing.Size(100, 21);
            this.ctr_sanctioning.TabIndex = 1;
            this.ctr_tool_tip.SetToolTip(this.ctr_sanctioning, "FAI Category 1 events: World and continental championships\r\n\r\nFAI Category 2 events: All other FAI sanctioned competitions");
            this.ctr_sanctioning.SelectedIndexChanged += new System.EventHandler(this.fai_sanctioning_changed);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(113, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "Result file name prefix:";
            this.ctr_tool_tip.SetToolTip(this.label3, "Example: \"GO\" (German Open) gives \"GO_T1_Overall\" for task and \"GO_Overall\" for competition results.");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(253, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(158, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "Set for more readable file names";
            // 
            // ctr_pg
            // 
            this.ctr_pg.AutoSize = true;
            this.ctr_pg.Location = new System.Drawing.Point(13, 44);
            this.ctr_pg.Name = "ctr_pg";
            this.ctr_pg.Size = new System.Drawing.Size(77, 17);
            this.ctr_pg.TabIndex = 3;
            this.ctr_pg.TabStop = true;
            this.ctr_pg.Text = "Paragliding";
            this.ctr_pg.UseVisualStyleBackColor = true;
            this.ctr_pg.CheckedChanged += new System.EventHandler(this.ctr_pg_CheckedChanged);
            // 
            // ctr_hg
            // 
            this.ctr_hg.AutoSize = true;
            this.ctr_hg.Location = new System.Drawing.Point(153, 44);
            this.ctr_hg.Name = "ctr_hg";
            this.ctr_hg.Size = new System.Drawing.Size(86, 17);
            this.ctr_hg.TabIndex = 4;
            this.ctr_hg.TabStop = true;
            this.ctr_hg.Text = "Hang Gliding";
            this.ctr_hg.UseVisualStyleBackColor = true;
            this.ctr_hg.CheckedChanged += new System.EventHandler(this.ctr_hg_CheckedChanged);
            // 
            // ctr_Task_nom_launch2_lbl
            // 
            this.ctr_Task_nom_launch2_lbl.AutoSize = true;
            this.ctr_Task_nom_launch2_lbl.Location = new System.Drawing.Point(437, 46);
            this.ctr_Task_nom_launch2_lbl.Name = "ctr_Task_nom_launch2_lbl";
            this.ctr_Task_nom_launch2_lbl.Size = new System.Drawing.Size(15, 13);
            this.ctr_Task_nom_launch2_lbl.TabIndex = 23;
            this.ctr_Task_nom_launch2_lbl.Text = "%";
            // 
            // ctr_Task_nom_launch_lbl
            // 
            this.ctr_Task_nom_launch_lbl.AutoSize = true;
            this.ctr_Task_nom_launch_lbl.Location = new System.Drawing.Point(262, 46);
            this.ctr_Task_nom_launch_lbl.Name = "ctr_Task_nom_launch_lbl";
            this.ctr_Task_nom_launch_lbl.Size = new System.Drawing.Size(76, 13);
            this.ctr_Task_nom_launch_lbl.TabIndex = 21;
            this.ctr_Task_nom_launch_lbl.Text = "Discard factor:";
            // 
            // ctr_discard_factor
            // 
            this.ctr_discard_factor.Location = new System.Drawing.Point(372, 44);
            this.ctr_discard_factor.Name = "ctr_discard_factor";
            this.ctr_discard_factor.Size = new System.Drawing.Size(59, 20);
            this.ctr_discard_factor.TabIndex = 5;
            this.ctr_discard_factor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ctr_discard_factor.ValueChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 13);
            this.label1.TabIndex = 24;
            this.label1.Text = "FAI sanctioning:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ctr_edit_category);
            this.groupBox1.Controls.Add(this.ctr_remove_category);
            this.groupBox1.Controls.Add(this.ctr_rb_category_score);
            this.groupBox1.Controls.Add(this.ctr_add_category);
            this.groupBox1.Controls.Add(this.ctr_rb_category_filter);
            this.groupBox1.Controls.Add(this.ctr_categories_list);
            this.groupBox1.Controls.Add(this.ctr_categories_lbl);
            this.groupBox1.Location = new System.Drawing.Point(13, 275);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(513, 196);
            this.groupBox1.TabIndex = 50;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Category scoring";
            // 
            // ctr_edit_category
            // 
            this.ctr_edit_category.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_edit_category.Enabled = false;
            this.ctr_edit_category.Location = new System.Drawing.Point(451, 84);
            this.ctr_edit_category.Name = "ctr_edit_category";
            this.ctr_edit_category.Size = new System.Drawing.Size(57, 23);
            this.ctr_edit_category.TabIndex = 54;
            this.ctr_edit_category.Text = "Edit...";
            this.ctr_edit_category.UseVisualStyleBackColor = true;
            this.ctr_edit_category.Click += new System.EventHandler(this.ctr_edit_category_Click);
            // 
            // ctr_remove_category
            // 
            this.ctr_remove_category.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_remove_category.Enabled = false;
            this.ctr_remove_category.Location = new System.Drawing.Point(451, 113);
            this.ctr_remove_category.Name = "ctr_remove_category";
            this.ctr_remove_category.Size = new System.Drawing.Size(57, 23);
            this.ctr_remove_category.TabIndex = 55;
            this.ctr_remove_category.Text = "Remove";
            this.ctr_remove_category.UseVisualStyleBackColor = true;
            this.ctr_remove_category.Click += new System.EventHandler(this.ctr_remove_category_Click);
            // 
            // ctr_rb_category_score
            // 
            this.ctr_rb_category_score.AutoSize = true;
            this.ctr_rb_category_score.Location = new System.Drawing.Point(136, 17);
            this.ctr_rb_category_score.Margin = new System.Windows.Forms.Padding(2);
            this.ctr_rb_category_score.Name = "ctr_rb_category_score";
            this.ctr_rb_category_score.Size = new System.Drawing.Size(105, 17);
            this.ctr_rb_category_score.TabIndex = 51;
            this.ctr_rb_category_score.TabStop = true;
            this.ctr_rb_category_score.Text = "Separate scoring";
            this.ctr_rb_category_score.UseVisualStyleBackColor = true;
            this.ctr_rb_category_score.CheckedChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_add_category
            // 
            this.ctr_add_category.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_add_category.Location = new System.Drawing.Point(451, 55);
            this.ctr_add_category.Name = "ctr_add_category";
            this.ctr_add_category.Size = new System.Drawing.Size(57, 23);
            this.ctr_add_category.TabIndex = 53;
            this.ctr_add_category.Text = "Add...";
            this.ctr_add_category.UseVisualStyleBackColor = true;
            this.ctr_add_category.Click += new System.EventHandler(this.ctr_add_category_Click);
            // 
            // ctr_rb_category_filter
            // 
            this.ctr_rb_category_filter.AutoSize = true;
            this.ctr_rb_category_filter.Location = new System.Drawing.Point(5, 17);
            this.ctr_rb_category_filter.Margin = new System.Windows.Forms.Padding(2);
            this.ctr_rb_category_filter.Name = "ctr_rb_category_filter";
            this.ctr_rb_category_filter.Size = new System.Drawing.Size(101, 17);
            this.ctr_rb_category_filter.TabIndex = 50;
            this.ctr_rb_category_filter.TabStop = true;
            this.ctr_rb_category_filter.Text = "Filter (traditional)";
            this.ctr_rb_category_filter.UseVisualStyleBackColor = true;
            this.ctr_rb_category_filter.CheckedChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_categories_list
            // 
            this.ctr_categories_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_categories_list.FormattingEnabled = true;
            this.ctr_categories_list.HorizontalScrollbar = true;
            this.ctr_categories_list.Location = new System.Drawing.Point(5, 55);
            this.ctr_categories_list.Name = "ctr_categories_list";
            this.ctr_categories_list.Size = new System.Drawing.Size(440, 134);
            this.ctr_categories_list.Sorted = true;
            this.ctr_categories_list.TabIndex = 52;
            this.ctr_categories_list.SelectedIndexChanged += new System.EventHandler(this.ctr_categories_list_SelectedIndexChanged);
            this.ctr_categories_list.DoubleClick += new System.EventHandler(this.ctr_categories_list_DoubleClick);
            this.ctr_categories_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctr_categories_list_KeyDown);
            // 
            // ctr_categories_lbl
            // 
            this.ctr_categories_lbl.AutoSize = true;
            this.ctr_categories_lbl.Location = new System.Drawing.Point(2, 40);
            this.ctr_categories_lbl.Name = "ctr_categories_lbl";
            this.ctr_categories_lbl.Size = new System.Drawing.Size(60, 13);
            this.ctr_categories_lbl.TabIndex = 26;
            this.ctr_categories_lbl.Text = "Categories:";
            // 
            // ctr_select_waypoints_file
            // 
            this.ctr_select_waypoints_file.Location = new System.Drawing.Point(119, 245);
            this.ctr_select_waypoints_file.Name = "ctr_select_waypoints_file";
            this.ctr_select_waypoints_file.Size = new System.Drawing.Size(120, 23);
            this.ctr_select_waypoints_file.TabIndex = 13;
            this.ctr_select_waypoints_file.Text = "Set &waypoints file";
            this.ctr_select_waypoints_file.UseVisualStyleBackColor = true;
            this.ctr_select_waypoints_file.Click += new System.EventHandler(this.ctr_select_waypoints_file_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 250);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 27;
            this.label2.Tag = "Waypoints file:";
            this.label2.Text = "Waypoints file:";
            // 
            // lbl_waypoints_file
            // 
            this.lbl_waypoints_file.AutoSize = true;
            this.lbl_waypoints_file.Location = new System.Drawing.Point(245, 250);
            this.lbl_waypoints_file.Name = "lbl_waypoints_file";
            this.lbl_waypoints_file.Size = new System.Drawing.Size(0, 13);
            this.lbl_waypoints_file.TabIndex = 28;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ctr_edit_teams);
            this.groupBox2.Controls.Add(this.ctr_team_definitions_list);
            this.groupBox2.Controls.Add(this.ctr_remove_teams);
            this.groupBox2.Controls.Add(this.lbl_team_scoring);
            this.groupBox2.Controls.Add(this.ctr_add_teams);
            this.groupBox2.Location = new System.Drawing.Point(13, 476);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(513, 109);
            this.groupBox2.TabIndex = 100;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Team scoring";
            // 
            // ctr_edit_teams
            // 
            this.ctr_edit_teams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_edit_teams.Enabled = false;
            this.ctr_edit_teams.Location = new System.Drawing.Point(451, 48);
            this.ctr_edit_teams.Name = "ctr_edit_teams";
            this.ctr_edit_teams.Size = new System.Drawing.Size(57, 23);
            this.ctr_edit_teams.TabIndex = 102;
            this.ctr_edit_teams.Text = "Edit...";
            this.ctr_edit_teams.UseVisualStyleBackColor = true;
            this.ctr_edit_teams.Click += new System.EventHandler(this.ctr_edit_team_Click);
            // 
            // ctr_team_definitions_list
            // 
            this.ctr_team_definitions_list.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_team_definitions_list.FormattingEnabled = true;
            this.ctr_team_definitions_list.HorizontalScrollbar = true;
            this.ctr_team_definitions_list.Location = new System.Drawing.Point(6, 19);
            this.ctr_team_definitions_list.Name = "ctr_team_definitions_list";
            this.ctr_team_definitions_list.Size = new System.Drawing.Size(440, 82);
            this.ctr_team_definitions_list.Sorted = true;
            this.ctr_team_definitions_list.TabIndex = 100;
            this.ctr_team_definitions_list.SelectedIndexChanged += new System.EventHandler(this.ctr_teams_list_SelectedIndexChanged);
            this.ctr_team_definitions_list.DoubleClick += new System.EventHandler(this.ctr_teams_list_DoubleClick);
            this.ctr_team_definitions_list.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ctr_teams_list_KeyDown);
            // 
            // ctr_remove_teams
            // 
            this.ctr_remove_teams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_remove_teams.Enabled = false;
            this.ctr_remove_teams.Location = new System.Drawing.Point(451, 77);
            this.ctr_remove_teams.Name = "ctr_remove_teams";
            this.ctr_remove_teams.Size = new System.Drawing.Size(57, 23);
            this.ctr_remove_teams.TabIndex = 103;
            this.ctr_remove_teams.Text = "Remove";
            this.ctr_remove_teams.UseVisualStyleBackColor = true;
            this.ctr_remove_teams.Click += new System.EventHandler(this.ctr_remove_team_Click);
            // 
            // lbl_team_scoring
            // 
            this.lbl_team_scoring.AutoSize = true;
            this.lbl_team_scoring.Location = new System.Drawing.Point(133, 24);
            this.lbl_team_scoring.Name = "lbl_team_scoring";
            this.lbl_team_scoring.Size = new System.Drawing.Size(0, 13);
            this.lbl_team_scoring.TabIndex = 29;
            // 
            // ctr_add_teams
            // 
            this.ctr_add_teams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ctr_add_teams.Location = new System.Drawing.Point(451, 19);
            this.ctr_add_teams.Name = "ctr_add_teams";
            this.ctr_add_teams.Size = new System.Drawing.Size(57, 23);
            this.ctr_add_teams.TabIndex = 101;
            this.ctr_add_teams.Text = "Add...";
            this.ctr_add_teams.UseVisualStyleBackColor = true;
            this.ctr_add_teams.Click += new System.EventHandler(this.ctr_add_team_Click);
            // 
            // ctr_undo
            // 
            this.ctr_undo.Enabled = false;
            this.ctr_undo.Location = new System.Drawing.Point(1027, 606);
            this.ctr_undo.Name = "ctr_undo";
            this.ctr_undo.Size = new System.Drawing.Size(55, 23);
            this.ctr_undo.TabIndex = 301;
            this.ctr_undo.Text = "&Undo";
            this.ctr_undo.UseVisualStyleBackColor = true;
            this.ctr_undo.Click += new System.EventHandler(this.ctr_undo_Click);
            // 
            // ctr_save
            // 
            this.ctr_save.Enabled = false;
            this.ctr_save.Location = new System.Drawing.Point(966, 606);
            this.ctr_save.Name = "ctr_save";
            this.ctr_save.Size = new System.Drawing.Size(55, 23);
            this.ctr_save.TabIndex = 300;
            this.ctr_save.Text = "&Save";
            this.ctr_save.UseVisualStyleBackColor = true;
            this.ctr_save.Click += new System.EventHandler(this.ctr_save_Click);
            // 
            // ctr_dateFrom
            // 
            this.ctr_dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ctr_dateFrom.Location = new System.Drawing.Point(98, 156);
            this.ctr_dateFrom.Name = "ctr_dateFrom";
            this.ctr_dateFrom.Size = new System.Drawing.Size(100, 20);
            this.ctr_dateFrom.TabIndex = 8;
            this.ctr_dateFrom.ValueChanged += new System.EventHandler(this.competition_dateFrom_changed);
            // 
            // ctr_dateTo
            // 
            this.ctr_dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.ctr_dateTo.Location = new System.Drawing.Point(336, 156);
            this.ctr_dateTo.Name = "ctr_dateTo";
            this.ctr_dateTo.Size = new System.Drawing.Size(95, 20);
            this.ctr_dateTo.TabIndex = 9;
            this.ctr_dateTo.ValueChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ctr_resetTemplates);
            this.groupBox3.Controls.Add(this.lbl_compTeamResultsTemplate);
            this.groupBox3.Controls.Add(this.ctr_setCompTeamResultTemplate);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.lbl_compResultsTemplate);
            this.groupBox3.Controls.Add(this.ctr_setCompResultTemplate);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.lbl_taskTeamResultsTemplate);
            this.groupBox3.Controls.Add(this.ctr_setTaskTeamResultTemplate);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.lbl_taskResultsTemplate);
            this.groupBox3.Controls.Add(this.ctr_resultsPrefix);
            this.groupBox3.Controls.Add(this.ctr_setTaskResultTemplate);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Location = new System.Drawing.Point(532, 74);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(550, 209);
            this.groupBox3.TabIndex = 150;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Results";
            // 
            // ctr_resetTemplates
            // 
            this.ctr_resetTemplates.Location = new System.Drawing.Point(9, 171);
            this.ctr_resetTemplates.Name = "ctr_resetTemplates";
            this.ctr_resetTemplates.Size = new System.Drawing.Size(120, 23);
            this.ctr_resetTemplates.TabIndex = 155;
            this.ctr_resetTemplates.Text = "Reset templates";
            this.ctr_resetTemplates.UseVisualStyleBackColor = true;
            this.ctr_resetTemplates.Click += new System.EventHandler(this.ctr_resetTemplates_Click);
            // 
            // lbl_compTeamResultsTemplate
            // 
            this.lbl_compTeamResultsTemplate.AutoSize = true;
            this.lbl_compTeamResultsTemplate.Location = new System.Drawing.Point(379, 143);
            this.lbl_compTeamResultsTemplate.Name = "lbl_compTeamResultsTemplate";
            this.lbl_compTeamResultsTemplate.Size = new System.Drawing.Size(0, 13);
            this.lbl_compTeamResultsTemplate.TabIndex = 44;
            // 
            // ctr_setCompTeamResultTemplate
            // 
            this.ctr_setCompTeamResultTemplate.Location = new System.Drawing.Point(179, 138);
            this.ctr_setCompTeamResultTemplate.Name = "ctr_setCompTeamResultTemplate";
            this.ctr_setCompTeamResultTemplate.Size = new System.Drawing.Size(193, 23);
            this.ctr_setCompTeamResultTemplate.TabIndex = 154;
            this.ctr_setCompTeamResultTemplate.Text = "Set competition team result template";
            this.ctr_setCompTeamResultTemplate.UseVisualStyleBackColor = true;
            this.ctr_setCompTeamResultTemplate.Click += new System.EventHandler(this.ctr_setCompTeamResultTemplate_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(6, 143);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(167, 13);
            this.label11.TabIndex = 43;
            this.label11.Tag = "Competition team results template:";
            this.label11.Text = "Competition team results template:";
            // 
            // lbl_compResultsTemplate
            // 
            this.lbl_compResultsTemplate.AutoSize = true;
            this.lbl_compResultsTemplate.Location = new System.Drawing.Point(379, 115);
            this.lbl_compResultsTemplate.Name = "lbl_compResultsTemplate";
            this.lbl_compResultsTemplate.Size = new System.Drawing.Size(0, 13);
            this.lbl_compResultsTemplate.TabIndex = 41;
            // 
            // ctr_setCompResultTemplate
            // 
            this.ctr_setCompResultTemplate.Location = new System.Drawing.Point(179, 110);
            this.ctr_setCompResultTemplate.Name = "ctr_setCompResultTemplate";
            this.ctr_setCompResultTemplate.Size = new System.Drawing.Size(193, 23);
            this.ctr_setCompResultTemplate.TabIndex = 153;
            this.ctr_setCompResultTemplate.Text = "Set competition result template";
            this.ctr_setCompResultTemplate.UseVisualStyleBackColor = true;
            this.ctr_setCompResultTemplate.Click += new System.EventHandler(this.ctr_setCompResultTemplate_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(6, 115);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(141, 13);
            this.label9.TabIndex = 40;
            this.label9.Tag = "Competition results template:";
            this.label9.Text = "Competition results template:";
            // 
            // lbl_taskTeamResultsTemplate
            // 
            this.lbl_taskTeamResultsTemplate.AutoSize = true;
            this.lbl_taskTeamResultsTemplate.Location = new System.Drawing.Point(379, 87);
            this.lbl_taskTeamResultsTemplate.Name = "lbl_taskTeamResultsTemplate";
            this.lbl_taskTeamResultsTemplate.Size = new System.Drawing.Size(0, 13);
            this.lbl_taskTeamResultsTemplate.TabIndex = 38;
            this.lbl_taskTeamResultsTemplate.Visible = false;
            // 
            // ctr_setTaskTeamResultTemplate
            // 
            this.ctr_setTaskTeamResultTemplate.Location = new System.Drawing.Point(179, 82);
            this.ctr_setTaskTeamResultTemplate.Name = "ctr_setTaskTeamResultTemplate";
            this.ctr_setTaskTeamResultTemplate.Size = new System.Drawing.Size(193, 23);
            this.ctr_setTaskTeamResultTemplate.TabIndex = 152;
            this.ctr_setTaskTeamResultTemplate.Text = "Set task team result template";
            this.ctr_setTaskTeamResultTemplate.UseVisualStyleBackColor = true;
            this.ctr_setTaskTeamResultTemplate.Visible = false;
            this.ctr_setTaskTeamResultTemplate.Click += new System.EventHandler(this.ctr_setTaskTeamResultTemplate_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(6, 87);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(136, 13);
            this.label7.TabIndex = 37;
            this.label7.Tag = "Task team results template:";
            this.label7.Text = "Task team results template:";
            this.label7.Visible = false;
            // 
            // lbl_taskResultsTemplate
            // 
            this.lbl_taskResultsTemplate.AutoSize = true;
            this.lbl_taskResultsTemplate.Location = new System.Drawing.Point(379, 59);
            this.lbl_taskResultsTemplate.Name = "lbl_taskResultsTemplate";
            this.lbl_taskResultsTemplate.Size = new System.Drawing.Size(0, 13);
            this.lbl_taskResultsTemplate.TabIndex = 34;
            // 
            // ctr_resultsPrefix
            // 
            this.ctr_resultsPrefix.Location = new System.Drawing.Point(179, 16);
            this.ctr_resultsPrefix.Name = "ctr_resultsPrefix";
            this.ctr_resultsPrefix.Size = new System.Drawing.Size(68, 20);
            this.ctr_resultsPrefix.TabIndex = 150;
            this.ctr_resultsPrefix.TextChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // ctr_setTaskResultTemplate
            // 
            this.ctr_setTaskResultTemplate.Location = new System.Drawing.Point(179, 54);
            this.ctr_setTaskResultTemplate.Name = "ctr_setTaskResultTemplate";
            this.ctr_setTaskResultTemplate.Size = new System.Drawing.Size(193, 23);
            this.ctr_setTaskResultTemplate.TabIndex = 151;
            this.ctr_setTaskResultTemplate.Text = "Set task result template";
            this.ctr_setTaskResultTemplate.UseVisualStyleBackColor = true;
            this.ctr_setTaskResultTemplate.Click += new System.EventHandler(this.ctr_setTaskResultTemplate_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 33;
            this.label5.Tag = "Waypoints file:";
            this.label5.Text = "Task results template:";
            // 
            // ctr_setUtc
            // 
            this.ctr_setUtc.Location = new System.Drawing.Point(265, 184);
            this.ctr_setUtc.Name = "ctr_setUtc";
            this.ctr_setUtc.Size = new System.Drawing.Size(193, 23);
            this.ctr_setUtc.TabIndex = 11;
            this.ctr_setUtc.Text = "Take UTC offset from computer";
            this.ctr_setUtc.UseVisualStyleBackColor = true;
            this.ctr_setUtc.Click += new System.EventHandler(this.ctr_setUtc_Click);
            // 
            // ctr_utc_offset
            // 
            this.ctr_utc_offset.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ctr_utc_offset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ctr_utc_offset.Location = new System.Drawing.Point(189, 187);
            this.ctr_utc_offset.Name = "ctr_utc_offset";
            this.ctr_utc_offset.Size = new System.Drawing.Size(70, 21);
            this.ctr_utc_offset.TabIndex = 10;
            this.ctr_utc_offset.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ctr_utc_offset_DrawItem);
            this.ctr_utc_offset.SelectedIndexChanged += new System.EventHandler(this.competition_data_changed);
            // 
            // UcCompetition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ctr_utc_offset);
            this.Controls.Add(this.ctr_setUtc);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.ctr_dateTo);
            this.Controls.Add(this.ctr_dateFrom);
            this.Controls.Add(this.ctr_save);
            this.Controls.Add(this.ctr_undo);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.lbl_waypoints_file);
            this.Controls.Add(this.ctr_select_waypoints_file);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ctr_sanctioning);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ctr_Task_nom_launch2_lbl);
            this.Controls.Add(this.ctr_Task_nom_launch_lbl);
            this.Controls.Add(this.ctr_discard_factor);
            this.Controls.Add(this.ctr_hg);
            this.Controls.Add(this.ctr_pg);
            this.Controls.Add(this.ctr_select_scoring_formula);
            this.Controls.Add(this.ctr_scoring_formula_lbl);
            this.Controls.Add(this.ctr_notes);
            this.Controls.Add(this.ctr_comp_notes_lbl);
            this.Controls.Add(this.ctr_location);
            this.Controls.Add(this.ctr_location_lbl);
            this.Controls.Add(this.ctr_utc_offset_lbl);
            this.Controls.Add(this.ctr_to_lbl);
            this.Controls.Add(this.ctr_from_lbl);
            this.Controls.Add(this.ctr_name);
            this.Controls.Add(this.ctr_name_lbl);
            this.Controls.Add(this.ctr_id);
            this.Controls.Add(this.ctr_id_lbl);
            this.Margin = new System.Windows.Forms.Padding(12);
            this.Name = "UcCompetition";
            this.Size = new System.Drawing.Size(1087, 650);
            ((System.ComponentModel.ISupportInitialize)(this.ctr_discard_factor)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label ctr_id_lbl;
        private System.Windows.Forms.TextBox ctr_id;
        private System.Windows.Forms.Label ctr_name_lbl;
        private System.Windows.Forms.TextBox ctr_name;
        private System.Windows.Forms.Label ctr_from_lbl;
        private System.Windows.Forms.Label ctr_to_lbl;
        private System.Windows.Forms.Label ctr_utc_offset_lbl;
        private System.Windows.Forms.TextBox ctr_location;
        private System.Windows.Forms.Label ctr_location_lbl;
        private System.Windows.Forms.TextBox ctr_notes;
        private System.Windows.Forms.Label ctr_comp_notes_lbl;
        private System.Windows.Forms.Label ctr_scoring_formula_lbl;
        private System.Windows.Forms.Button ctr_select_scoring_formula;
        private System.Windows.Forms.ToolTip ctr_tool_tip;
        private System.Windows.Forms.RadioButton ctr_pg;
        private System.Windows.Forms.RadioButton ctr_hg;
        private System.Windows.Forms.Label ctr_Task_nom_launch2_lbl;
        private System.Windows.Forms.Label ctr_Task_nom_launch_lbl;
        private System.Windows.Forms.NumericUpDown ctr_discard_factor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ctr_sanctioning;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton ctr_rb_category_score;
        private System.Windows.Forms.RadioButton ctr_rb_category_filter;
        private System.Windows.Forms.Button ctr_remove_category;
        private System.Windows.Forms.Button ctr_add_category;
        private System.Windows.Forms.ListBox ctr_categories_list;
        private System.Windows.Forms.Label ctr_categories_lbl;
        private System.Windows.Forms.Button ctr_select_waypoints_file;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_waypoints_file;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lbl_team_scoring;
        private System.Windows.Forms.Button ctr_undo;
        private System.Windows.Forms.Button ctr_save;
        private System.Windows.Forms.DateTimePicker ctr_dateFrom;
        private System.Windows.Forms.DateTimePicker ctr_dateTo;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lbl_compTeamResultsTemplate;
        private System.Windows.Forms.Button ctr_setCompTeamResultTemplate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbl_compResultsTemplate;
        private System.Windows.Forms.Button ctr_setCompResultTemplate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label lbl_taskTeamResultsTemplate;
        private System.Windows.Forms.Button ctr_setTaskTeamResultTemplate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbl_taskResultsTemplate;
        private System.Windows.Forms.TextBox ctr_resultsPrefix;
        private System.Windows.Forms.Button ctr_setTaskResultTemplate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button ctr_setUtc;
        private System.Windows.Forms.ComboBox ctr_utc_offset;
        private System.Windows.Forms.Button ctr_resetTemplates;
        private System.Windows.Forms.Button ctr_edit_category;
        private System.Windows.Forms.Button ctr_edit_teams;
        private System.Windows.Forms.ListBox ctr_team_definitions_list;
        private System.Windows.Forms.Button ctr_remove_teams;
        private System.Windows.Forms.Button ctr_add_teams;
    }
}
