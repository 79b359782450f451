namespace WelviTro.FsFsdb
{
    partial class FrmXcCompetition
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ctr_MainMenu = new System.Windows.Forms.MenuStrip();
            this.ctr_file_menu = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_new_competition = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_open_competition = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_close = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_save_competition = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_save_competition_as = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.competitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_participants_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_participant_add = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_participant_edit = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_participant_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_participant_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_participant_report = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_consolidate_gliders = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_participant_import_from_excel = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_copy_pilotlist_from_fsdb = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_create_pilotlist_from_tracklogs = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_tasks_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_new_task = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_edit_task = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_copy_task = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_delete_task = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_check_nyp_tracklogs2_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_score_task = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_set_task_NYP = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_set_task_Reset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_import_tasks_from_fsdb = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_results_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_task_result_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_task_result_with_filter_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_task_team_report_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_competition_result_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_competition_result_with_filter_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_comp_team_report_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_competition_result_norm1000_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_tools_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_reports_xsl = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_FsFlight_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ctr_options = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.norbeTraWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactNORBETRACompetitionCoordinatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_fs_help_on_the_web_mi = new System.Windows.Forms.ToolStripMenuItem();
            this.getSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutFSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ctr_StatusBar = new System.Windows.Forms.StatusStrip();
            this.ctr_status_bar_label1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ctr_Participants = new System.Windows.Forms.DataGridView();
            this.ctr_panel0 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ctr_link_open = new System.Windows.Forms.LinkLabel();
            this.ctr_link_new = new System.Windows.Forms.LinkLabel();
            this.ctr_link_last = new System.Windows.Forms.LinkLabel();
            this.ctr_label_last = new System.Windows.Forms.Label();
            this.ctr_panel1 = new System.Windows.Forms.Panel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageCompetition = new System.Windows.Forms.TabPage();
            this.ctr_UcCompetition = new UcCompetition();
            this.tabPageParticipants = new System.Windows.Forms.TabPage();
            this.tabPageTasks = new System.Windows.Forms.TabPage();
            this.ctr_UcTasks = new UcTasks();
            this.ctr_MainMenu.SuspendLayout();
            this.ctr_StatusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Participants)).BeginInit();
            this.ctr_panel0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.ctr_panel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageCompetition.SuspendLayout();
            this.tabPageParticipants.SuspendLayout();
            this.tabPageTasks.SuspendLayout();
            this.SuspendLayout();
            // 
            // ctr_MainMenu
            // 
            this.ctr_MainMenu.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.ctr_MainMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ctr_MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_file_menu,
            this.competitionToolStripMenuItem,
            this.ctr_participants_mi,
            this.ctr_tasks_mi,
            this.ctr_results_mi,
            this.ctr_tools_mi,
            this.helpToolStripMenuItem});
            this.ctr_MainMenu.Location = new System.Drawing.Point(0, 0);
            this.ctr_MainMenu.Name = "ctr_MainMenu";
            this.ctr_MainMenu.Size = new System.Drawing.Size(957, 33);
            this.ctr_MainMenu.TabIndex = 1;
            // 
            // ctr_file_menu
            // 
            this.ctr_file_menu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_new_competition,
            this.ctr_open_competition,
            this.ctr_close,
            this.toolStripSeparator7,
            this.ctr_save_competition,
            this.ctr_save_competition_as,
            this.toolStripSeparator2,
            this.ctr_exit});
            this.ctr_file_menu.Name = "ctr_file_menu";
            this.ctr_file_menu.Size = new System.Drawing.Size(54, 29);
            this.ctr_file_menu.Text = "&File";
            this.ctr_file_menu.DropDownOpening += new System.EventHandler(this.ctr_file_menu_DropDownOpening);
            // 
            // ctr_new_competition
            // 
            this.ctr_new_competition.Name = "ctr_new_competition";
            this.ctr_new_competition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.ctr_new_competition.Size = new System.Drawing.Size(339, 34);
            this.ctr_new_competition.Text = "&New Competition...";
            this.ctr_new_competition.Click += new System.EventHandler(this.ctr_new_competition_Click);
            // 
            // ctr_open_competition
            // 
            this.ctr_open_competition.Name = "ctr_open_competition";
            this.ctr_open_competition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.ctr_open_competition.Size = new System.Drawing.Size(339, 34);
            this.ctr_open_competition.Text = "&Open Competition...";
            this.ctr_open_competition.Click += new System.EventHandler(this.ctr_open_competition_Click);
            // 
            // ctr_close
            // 
            this.ctr_close.Enabled = false;
            this.ctr_close.Name = "ctr_close";
            this.ctr_close.Size = new System.Drawing.Size(339, 34);
            this.ctr_close.Text = "&Close Competition";
            this.ctr_close.Visible = false;
            this.ctr_close.Click += new System.EventHandler(this.ctr_close_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(336, 6);
            // 
            // ctr_save_competition
            // 
            this.ctr_save_competition.Enabled = false;
            this.ctr_save_competition.Name = "ctr_save_competition";
            this.ctr_save_competition.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.ctr_save_competition.Size = new System.Drawing.Size(339, 34);
            this.ctr_save_competition.Text = "&Save Competition";
            this.ctr_save_competition.Click += new System.EventHandler(this.ctr_save_competition_Click);
            // 
            // ctr_save_competition_as
            // 
            this.ctr_save_competition_as.Enabled = false;
            this.ctr_save_competition_as.Name = "ctr_save_competition_as";
            this.ctr_save_competition_as.Size = new System.Drawing.Size(339, 34);
            this.ctr_save_competition_as.Text = "Save Competition &As...";
            this.ctr_save_competition_as.Click += new System.EventHandler(this.ctr_save_competition_as_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(336, 6);
            // 
            // ctr_exit
            // 
            this.ctr_exit.Name = "ctr_exit";
            this.ctr_exit.Size = new System.Drawing.Size(339, 34);
            this.ctr_exit.Text = "E&xit";
            this.ctr_exit.Click += new System.EventHandler(this.ctr_exit_Click);
            // 
            // competitionToolStripMenuItem
            // 
            this.competitionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportTemplateToolStripMenuItem,
            this.importTemplateToolStripMenuItem});
            this.competitionToolStripMenuItem.Name = "competitionToolStripMenuItem";
            this.competitionToolStripMenuItem.Size = new System.Drawing.Size(127, 29);
            this.competitionToolStripMenuItem.Text = "Competition";
            // 
            // exportTemplateToolStripMenuItem
            // 
            this.exportTemplateToolStripMenuItem.Name = "exportTemplateToolStripMenuItem";
            this.exportTemplateToolStripMenuItem.Size = new System.Drawing.Size(270, 34);
            this.exportTemplateToolStripMenuItem.Text = "Export template";
            this.exportTemplateToolStripMenuItem.Click += new System.EventHandler(this.exportTemplateToolStripMenuItem_Click);
            // 
            // importTemplateToolStripMenuItem
            // 
            this.importTemplateToolStripMenuItem.Name = "importTemplateToolStripMenuItem";
            this.importTemplateToolStripMenuItem.Size = new System.Drawing.Size(270, 34);
            this.importTemplateToolStripMenuItem.Text = "Import template";
            this.importTemplateToolStripMenuItem.Click += new System.EventHandler(this.importTemplateToolStripMenuItem_Click);
            // 
            // ctr_participants_mi
            // 
            this.ctr_participants_mi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_participant_add,
            this.ctr_participant_edit,
            this.ctr_participant_copy,
            this.ctr_participant_delete,
            this.toolStripSeparator3,
            this.ctr_participant_report,
            this.ctr_consolidate_gliders,
            this.toolStripSeparator6,
            this.ctr_participant_import_from_excel,
            this.ctr_copy_pilotlist_from_fsdb,
            this.ctr_create_pilotlist_from_tracklogs});
            this.ctr_participants_mi.Enabled = false;
            this.ctr_participants_mi.Name = "ctr_participants_mi";
            this.ctr_participants_mi.Size = new System.Drawing.Size(118, 29);
            this.ctr_participants_mi.Text = "&Participants";
            this.ctr_participants_mi.DropDownOpening += new System.EventHandler(this.ctr_participants_mi_DropDownOpening);
            // 
            // ctr_participant_add
            // 
            this.ctr_participant_add.Name = "ctr_participant_add";
            this.ctr_participant_add.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.ctr_participant_add.Size = new System.Drawing.Size(399, 34);
            this.ctr_participant_add.Text = "&New participant...";
            this.ctr_participant_add.Click += new System.EventHandler(this.ctr_participant_add_Click);
            // 
            // ctr_participant_edit
            // 
            this.ctr_participant_edit.Name = "ctr_participant_edit";
            this.ctr_participant_edit.Size = new System.Drawing.Size(399, 34);
            this.ctr_participant_edit.Text = "&Edit participant...";
            this.ctr_participant_edit.Click += new System.EventHandler(this.ctr_participant_edit_Click);
            // 
            // ctr_participant_copy
            // 
            this.ctr_participant_copy.Name = "ctr_participant_copy";
            this.ctr_participant_copy.Size = new System.Drawing.Size(399, 34);
            this.ctr_participant_copy.Text = "&Copy participant...";
            this.ctr_participant_copy.Visible = false;
            this.ctr_participant_copy.Click += new System.EventHandler(this.ctr_participant_copy_Click);
            // 
            // ctr_participant_delete
            // 
            this.ctr_participant_delete.Name = "ctr_participant_delete";
            this.ctr_participant_delete.Size = new System.Drawing.Size(399, 34);
            this.ctr_participant_delete.Text = "&Delete participant";
            this.ctr_participant_delete.Click += new System.EventHandler(this.ctr_participant_delete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(396, 6);
            // 
            // ctr_participant_report
            // 
            this.ctr_participant_report.Name = "ctr_participant_report";
            this.ctr_participant_report.Size = new System.Drawing.Size(399, 34);
            this.ctr_participant_report.Text = "Participants &report...";
            this.ctr_participant_report.Click += new System.EventHandler(this.ctr_participant_list_mi_Click);
            // 
            // ctr_consolidate_gliders
            // 
            this.ctr_consolidate_gliders.Name = "ctr_consolidate_gliders";
            this.ctr_consolidate_gliders.Size = new System.Drawing.Size(399, 34);
            this.ctr_consolidate_gliders.Text = "Consolidate &glider names...";
            this.ctr_consolidate_gliders.Click += new System.EventHandler(this.ctr_consolidate_gliders_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(396, 6);
            // 
            // ctr_participant_import_from_excel
            // 
            this.ctr_participant_import_from_excel.Name = "ctr_participant_import_from_excel";
            this.ctr_participant_import_from_excel.Size = new System.Drawing.Size(399, 34);
            this.ctr_participant_import_from_excel.Text = "&Import participants from Excel file...";
            this.ctr_participant_import_from_excel.Click += new System.EventHandler(this.ctr_participant_import_from_excel_Click);
            // 
            // ctr_copy_pilotlist_from_fsdb
            // 
            this.ctr_copy_pilotlist_from_fsdb.Name = "ctr_copy_pilotlist_from_fsdb";
            this.ctr_copy_pilotlist_from_fsdb.Size = new System.Drawing.Size(399, 34);
            this.ctr_copy_pilotlist_from_fsdb.Text = "Import participants from &FSDB...";
            this.ctr_copy_pilotlist_from_fsdb.Click += new System.EventHandler(this.ctr_copy_pilotlist_from_fsdb_Click);
            // 
            // ctr_create_pilotlist_from_tracklogs
            // 
            this.ctr_create_pilotlist_from_tracklogs.Name = "ctr_create_pilotlist_from_tracklogs";
            this.ctr_create_pilotlist_from_tracklogs.Size = new System.Drawing.Size(399, 34);
            this.ctr_create_pilotlist_from_tracklogs.Text = "Import participants from &tracklogs...";
            this.ctr_create_pilotlist_from_tracklogs.Click += new System.EventHandler(this.ctr_create_pilotlist_from_tracklogs_Click);
            // 
            // ctr_tasks_mi
            // 
            this.ctr_tasks_mi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_new_task,
            this.ctr_edit_task,
            this.ctr_copy_task,
            this.ctr_delete_task,
            this.toolStripSeparator1,
            this.ctr_check_nyp_tracklogs2_mi,
            this.ctr_score_task,
            this.ctr_set_task_NYP,
            this.ctr_set_task_Reset,
            this.toolStripSeparator4,
            this.ctr_import_tasks_from_fsdb});
            this.ctr_tasks_mi.Enabled = false;
            this.ctr_tasks_mi.Name = "ctr_tasks_mi";
            this.ctr_tasks_mi.Size = new System.Drawing.Size(69, 29);
            this.ctr_tasks_mi.Text = "&Tasks";
            this.ctr_tasks_mi.DropDownOpening += new System.EventHandler(this.ctr_tasks_mi_DropDownOpening);
            // 
            // ctr_new_task
            // 
            this.ctr_new_task.Name = "ctr_new_task";
            this.ctr_new_task.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.ctr_new_task.Size = new System.Drawing.Size(647, 34);
            this.ctr_new_task.Text = "&New task...";
            this.ctr_new_task.Click += new System.EventHandler(this.ctr_new_task_Click);
            // 
            // ctr_edit_task
            // 
            this.ctr_edit_task.Name = "ctr_edit_task";
            this.ctr_edit_task.Size = new System.Drawing.Size(647, 34);
            this.ctr_edit_task.Text = "&Edit task...";
            this.ctr_edit_task.Click += new System.EventHandler(this.ctr_edit_task_Click);
            // 
            // ctr_copy_task
            // 
            this.ctr_copy_task.Name = "ctr_copy_task";
            this.ctr_copy_task.Size = new System.Drawing.Size(647, 34);
            this.ctr_copy_task.Text = "&Copy task...";
            this.ctr_copy_task.Click += new System.EventHandler(this.ctr_copy_task_Click);
            // 
            // ctr_delete_task
            // 
            this.ctr_delete_task.Name = "ctr_delete_task";
            this.ctr_delete_task.Size = new System.Drawing.Size(647, 34);
            this.ctr_delete_task.Text = "&Delete task";
            this.ctr_delete_task.Click += new System.EventHandler(this.ctr_delete_task_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(644, 6);
            // 
            // ctr_check_nyp_tracklogs2_mi
            // 
            this.ctr_check_nyp_tracklogs2_mi.Name = "ctr_check_nyp_tracklogs2_mi";
            this.ctr_check_nyp_tracklogs2_mi.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.ctr_check_nyp_tracklogs2_mi.Size = new System.Drawing.Size(647, 34);
            this.ctr_check_nyp_tracklogs2_mi.Text = "Check &tracklogs of all pilots not yet processed (with status NYP)";
            this.ctr_check_nyp_tracklogs2_mi.Click += new System.EventHandler(this.ctr_check_nyp_tracklogs2_mi_Click);
            // 
            // ctr_score_task
            // 
            this.ctr_score_task.Name = "ctr_score_task";
            this.ctr_score_task.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.ctr_score_task.Size = new System.Drawing.Size(647, 34);
            this.ctr_score_task.Text = "&Score Task";
            this.ctr_score_task.Click += new System.EventHandler(this.ctr_score_task_Click);
            // 
            // ctr_set_task_NYP
            // 
            this.ctr_set_task_NYP.Name = "ctr_set_task_NYP";
            this.ctr_set_task_NYP.Size = new System.Drawing.Size(647, 34);
            this.ctr_set_task_NYP.Text = "Set task to N&YP (keep ABS, DNF, penalties etc.)";
            this.ctr_set_task_NYP.ToolTipText = "Set all participants in task to NYP, keeping ABS, DNF, penalties, bonuses, and no" +
    "tes.";
            this.ctr_set_task_NYP.Click += new System.EventHandler(this.ctr_set_task_NYP_Click);
            // 
            // ctr_set_task_Reset
            // 
            this.ctr_set_task_Reset.Name = "ctr_set_task_Reset";
            this.ctr_set_task_Reset.Size = new System.Drawing.Size(647, 34);
            this.ctr_set_task_Reset.Text = "&Reset task (remove all data)";
            this.ctr_set_task_Reset.ToolTipText = "Set all participants in task to NYP, including those who are set to ABS and DNF. " +
    "All flight data, penalties and notes will be removed.";
            this.ctr_set_task_Reset.Click += new System.EventHandler(this.ctr_set_task_Reset_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(644, 6);
            // 
            // ctr_import_tasks_from_fsdb
            // 
            this.ctr_import_tasks_from_fsdb.Name = "ctr_import_tasks_from_fsdb";
            this.ctr_import_tasks_from_fsdb.Size = new System.Drawing.Size(647, 34);
            this.ctr_import_tasks_from_fsdb.Text = "&Import tasks from FSDB...";
            this.ctr_import_tasks_from_fsdb.Click += new System.EventHandler(this.ctr_import_tasks_from_fsdb_Click);
            // 
            // ctr_results_mi
            // 
            this.ctr_results_mi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_task_result_mi,
            this.ctr_task_result_with_filter_mi,
            this.ctr_task_team_report_mi,
            this.toolStripSeparator12,
            this.ctr_competition_result_mi,
            this.ctr_competition_result_with_filter_mi,
            this.ctr_comp_team_report_mi,
            this.toolStripSeparator13,
            this.ctr_competition_result_norm1000_mi});
            this.ctr_results_mi.Enabled = false;
            this.ctr_results_mi.Name = "ctr_results_mi";
            this.ctr_results_mi.Size = new System.Drawing.Size(83, 29);
            this.ctr_results_mi.Text = "&Results";
            this.ctr_results_mi.DropDownOpening += new System.EventHandler(this.ctr_results_mi_DropDownOpening);
            // 
            // ctr_task_result_mi
            // 
            this.ctr_task_result_mi.Name = "ctr_task_result_mi";
            this.ctr_task_result_mi.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.ctr_task_result_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_task_result_mi.Text = "&Task results...";
            this.ctr_task_result_mi.Click += new System.EventHandler(this.ctr_task_result_mi_Click);
            // 
            // ctr_task_result_with_filter_mi
            // 
            this.ctr_task_result_with_filter_mi.Name = "ctr_task_result_with_filter_mi";
            this.ctr_task_result_with_filter_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_task_result_with_filter_mi.Text = "T&ask results with filter...";
            this.ctr_task_result_with_filter_mi.Click += new System.EventHandler(this.ctr_task_result_with_filter_mi_Click);
            // 
            // ctr_task_team_report_mi
            // 
            this.ctr_task_team_report_mi.Name = "ctr_task_team_report_mi";
            this.ctr_task_team_report_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_task_team_report_mi.Text = "Ta&sk team results...";
            this.ctr_task_team_report_mi.Visible = false;
            this.ctr_task_team_report_mi.Click += new System.EventHandler(this.ctr_task_team_report_mi_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(610, 6);
            // 
            // ctr_competition_result_mi
            // 
            this.ctr_competition_result_mi.Name = "ctr_competition_result_mi";
            this.ctr_competition_result_mi.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.ctr_competition_result_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_competition_result_mi.Text = "&Competition results...";
            this.ctr_competition_result_mi.Click += new System.EventHandler(this.ctr_competition_result_mi_Click);
            // 
            // ctr_competition_result_with_filter_mi
            // 
            this.ctr_competition_result_with_filter_mi.Name = "ctr_competition_result_with_filter_mi";
            this.ctr_competition_result_with_filter_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_competition_result_with_filter_mi.Text = "C&ompetition results with filters...";
            this.ctr_competition_result_with_filter_mi.Click += new System.EventHandler(this.ctr_competition_result_with_filter_mi_Click);
            // 
            // ctr_comp_team_report_mi
            // 
            this.ctr_comp_team_report_mi.Name = "ctr_comp_team_report_mi";
            this.ctr_comp_team_report_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_comp_team_report_mi.Text = "Co&mpetition team results...";
            this.ctr_comp_team_report_mi.Click += new System.EventHandler(this.ctr_comp_team_report_mi_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(610, 6);
            // 
            // ctr_competition_result_norm1000_mi
            // 
            this.ctr_competition_result_norm1000_mi.Name = "ctr_competition_result_norm1000_mi";
            this.ctr_competition_result_norm1000_mi.Size = new System.Drawing.Size(613, 34);
            this.ctr_competition_result_norm1000_mi.Text = "&League results with task scores normalized to 1000 for winner...";
            this.ctr_competition_result_norm1000_mi.Click += new System.EventHandler(this.ctr_competition_result_norm1000_mi_Click);
            // 
            // ctr_tools_mi
            // 
            this.ctr_tools_mi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi,
            this.ctr_reports_xsl,
            this.toolStripSeparator11,
            this.ctr_FsFlight_mi,
            this.toolStripSeparator8,
            this.ctr_options});
            this.ctr_tools_mi.Name = "ctr_tools_mi";
            this.ctr_tools_mi.Size = new System.Drawing.Size(69, 29);
            this.ctr_tools_mi.Text = "T&ools";
            this.ctr_tools_mi.DropDownOpening += new System.EventHandler(this.ctr_tools_mi_DropDownOpening);
            // 
            // ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi
            // 
            this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi.Name = "ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi";
            this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi.Size = new System.Drawing.Size(432, 34);
            this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi.Text = "&Export waypoints used in current FSDB...";
            this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi.Click += new System.EventHandler(this.ctr_create_gps_dump_geo_wpt_file_from_fsdb_mi_Click);
            // 
            // ctr_reports_xsl
            // 
            this.ctr_reports_xsl.Name = "ctr_reports_xsl";
            this.ctr_reports_xsl.Size = new System.Drawing.Size(432, 34);
            this.ctr_reports_xsl.Text = "&Custom report using stylesheet (*.xsl)...";
            this.ctr_reports_xsl.ToolTipText = "For advanced users. Allows you to transform the content the fsdb with whatever xsl" +
    " file you like...";
            this.ctr_reports_xsl.Click += new System.EventHandler(this.ctr_reports_xsl_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(429, 6);
            // 
            // ctr_FsFlight_mi
            // 
            this.ctr_FsFlight_mi.Name = "ctr_FsFlight_mi";
            this.ctr_FsFlight_mi.Size = new System.Drawing.Size(432, 34);
            this.ctr_FsFlight_mi.Text = "&FS Flight (standalone)";
            this.ctr_FsFlight_mi.Click += new System.EventHandler(this.ctr_FsFlight_mi_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(429, 6);
            // 
            // ctr_options
            // 
            this.ctr_options.Name = "ctr_options";
            this.ctr_options.Size = new System.Drawing.Size(432, 34);
            this.ctr_options.Text = "&Options...";
            this.ctr_options.Click += new System.EventHandler(this.ctr_options_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.norbeTraWebsiteToolStripMenuItem,
            this.contactNORBETRACompetitionCoordinatorToolStripMenuItem,
            this.ctr_fs_help_on_the_web_mi,
            this.getSupportToolStripMenuItem,
            this.toolStripSeparator5,
            this.aboutFSToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(65, 29);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // norbeTraWebsiteToolStripMenuItem
            // 
            this.norbeTraWebsiteToolStripMenuItem.Name = "norbeTraWebsiteToolStripMenuItem";
            this.norbeTraWebsiteToolStripMenuItem.Size = new System.Drawing.Size(426, 34);
            this.norbeTraWebsiteToolStripMenuItem.Text = "NORBETRA &website...";
            this.norbeTraWebsiteToolStripMenuItem.Click += new System.EventHandler(this.norbeTraWebsiteToolStripMenuItem_Click);
            // 
            // contactNORBETRACompetitionCoordinatorToolStripMenuItem
            // 
            this.contactNORBETRACompetitionCoordinatorToolStripMenuItem.Name = "contactNORBETRACompetitionCoordinatorToolStripMenuItem";
            this.contactNORBETRACompetitionCoordinatorToolStripMenuItem.Size = new System.Drawing.Size(426, 34);
            this.contactNORBETRACompetitionCoordinatorToolStripMenuItem.Text = "&Contact NORBETRA competition coordinator...";
            this.contactNORBETRACompetitionCoordinatorToolStripMenuItem.Click += new System.EventHandler(this.contactNORBETRACompetitionCoordinatorToolStripMenuItem_Click);
            // 
            // ctr_fs_help_on_the_web_mi
            // 
            this.ctr_fs_help_on_the_web_mi.Name = "ctr_fs_help_on_the_web_mi";
            this.ctr_fs_help_on_the_web_mi.Size = new System.Drawing.Size(426, 34);
            this.ctr_fs_help_on_the_web_mi.Text = "&FS website...";
            this.ctr_fs_help_on_the_web_mi.Click += new System.EventHandler(this.ctr_fs_help_on_the_web_mi_Click);
            // 
            // getSupportToolStripMenuItem
            // 
            this.getSupportToolStripMenuItem.Name = "getSupportToolStripMenuItem";
            this.getSupportToolStripMenuItem.Size = new System.Drawing.Size(426, 34);
            this.getSupportToolStripMenuItem.Text = "&Get support...";
            this.getSupportToolStripMenuItem.Click += new System.EventHandler(this.getSupportToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(423, 6);
            // 
            // aboutFSToolStripMenuItem
            // 
            this.aboutFSToolStripMenuItem.Name = "aboutFSToolStripMenuItem";
            this.aboutFSToolStripMenuItem.Size = new System.Drawing.Size(426, 34);
            this.aboutFSToolStripMenuItem.Text = "&About GaltaVo...";
            this.aboutFSToolStripMenuItem.Click += new System.EventHandler(this.aboutFSToolStripMenuItem_Click);
            // 
            // ctr_StatusBar
            // 
            this.ctr_StatusBar.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ctr_StatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctr_status_bar_label1});
            this.ctr_StatusBar.Location = new System.Drawing.Point(0, 596);
            this.ctr_StatusBar.Name = "ctr_StatusBar";
            this.ctr_StatusBar.Padding = new System.Windows.Forms.Padding(2, 0, 21, 0);
            this.ctr_StatusBar.Size = new System.Drawing.Size(957, 22);
            this.ctr_StatusBar.TabIndex = 2;
            // 
            // ctr_status_bar_label1
            // 
            this.ctr_status_bar_label1.Name = "ctr_status_bar_label1";
            this.ctr_status_bar_label1.Size = new System.Drawing.Size(0, 15);
            // 
            // ctr_Participants
            // 
            this.ctr_Participants.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.ctr_Participants.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.ctr_Participants.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ctr_Participants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctr_Participants.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctr_Participants.Location = new System.Drawing.Point(4, 5);
            this.ctr_Participants.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ctr_Participants.Name = "ctr_Participants";
            this.ctr_Participants.ReadOnly = true;
            this.ctr_Participants.RowHeadersWidth = 62;
            this.ctr_Participants.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ctr_Participants.Size = new System.Drawing.Size(941, 511);
            this.ctr_Participants.TabIndex = 6;
            // 
            // ctr_panel0
            // 
            this.ctr_panel0.Controls.Add(this.label2);
            this.ctr_panel0.Controls.Add(this.pictureBox2);
            this.ctr_panel0.Controls.Add(this.pictureBox1);
            this.ctr_panel0.Controls.Add(this.label1);
            this.ctr_panel0.Controls.Add(this.ctr_link_open);
            this.ctr_panel0.Controls.Add(this.ctr_link_new);
            this.ctr_panel0.Controls.Add(this.ctr_link_last);
            this.ctr_panel0.Controls.Add(this.ctr_label_last);
            this.ctr_panel0.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctr_panel0.Location = new System.Drawing.Point(0, 33);
            this.ctr_panel0.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ctr_panel0.Name = "ctr_panel0";
            this.ctr_panel0.Size = new System.Drawing.Size(957, 563);
            this.ctr_panel0.TabIndex = 0;
            this.ctr_panel0.Visible = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(408, 532);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(334, 20);
            this.label2.TabIndex = 8;
            this.label2.Text = "FS development, maintenance and support by";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox2.Image = WelviTro.FsFsdb.Properties.Resources.torledex_logo;
            this.pictureBox2.Location = new System.Drawing.Point(748, 529);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(100, 18);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = WelviTro.FsFsdb.Properties.Resources.norbetra_logo;
            this.pictureBox1.Location = new System.Drawing.Point(16, 25);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(148, 91);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(274, 25);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "Start";
            // 
            // ctr_link_open
            // 
            this.ctr_link_open.AutoSize = true;
            this.ctr_link_open.Location = new System.Drawing.Point(274, 77);
            this.ctr_link_open.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ctr_link_open.Name = "ctr_link_open";
            this.ctr_link_open.Size = new System.Drawing.Size(134, 20);
            this.ctr_link_open.TabIndex = 4;
            this.ctr_link_open.TabStop = true;
            this.ctr_link_open.Text = "Open competition";
            this.ctr_link_open.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctr_link_open_LinkClicked);
            // 
            // ctr_link_new
            // 
            this.ctr_link_new.AutoSize = true;
            this.ctr_link_new.Location = new System.Drawing.Point(274, 49);
            this.ctr_link_new.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ctr_link_new.Name = "ctr_link_new";
            this.ctr_link_new.Size = new System.Drawing.Size(126, 20);
            this.ctr_link_new.TabIndex = 3;
            this.ctr_link_new.TabStop = true;
            this.ctr_link_new.Text = "New competition";
            this.ctr_link_new.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctr_link_new_LinkClicked);
            // 
            // ctr_link_last
            // 
            this.ctr_link_last.AutoSize = true;
            this.ctr_link_last.Location = new System.Drawing.Point(274, 162);
            this.ctr_link_last.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ctr_link_last.Name = "ctr_link_last";
            this.ctr_link_last.Size = new System.Drawing.Size(82, 20);
            this.ctr_link_last.TabIndex = 2;
            this.ctr_link_last.TabStop = true;
            this.ctr_link_last.Text = "last_comp";
            this.ctr_link_last.UseMnemonic = false;
            this.ctr_link_last.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ctr_link_last_LinkClicked);
            // 
            // ctr_label_last
            // 
            this.ctr_label_last.AutoSize = true;
            this.ctr_label_last.Location = new System.Drawing.Point(274, 135);
            this.ctr_label_last.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ctr_label_last.Name = "ctr_label_last";
            this.ctr_label_last.Size = new System.Drawing.Size(126, 20);
            this.ctr_label_last.TabIndex = 1;
            this.ctr_label_last.Text = "Last competition";
            // 
            // ctr_panel1
            // 
            this.ctr_panel1.Controls.Add(this.tabControl);
            this.ctr_panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctr_panel1.Location = new System.Drawing.Point(0, 33);
            this.ctr_panel1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.ctr_panel1.Name = "ctr_panel1";
            this.ctr_panel1.Size = new System.Drawing.Size(957, 563);
            this.ctr_panel1.TabIndex = 0;
            this.ctr_panel1.Visible = false;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageCompetition);
            this.tabControl.Controls.Add(this.tabPageParticipants);
            this.tabControl.Controls.Add(this.tabPageTasks);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(957, 563);
            this.tabControl.TabIndex = 8;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl_Selecting);
            // 
            // tabPageCompetition
            // 
            this.tabPageCompetition.AutoScroll = true;
            this.tabPageCompetition.Controls.Add(this.ctr_UcCompetition);
            this.tabPageCompetition.Location = new System.Drawing.Point(4, 38);
            this.tabPageCompetition.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageCompetition.Name = "tabPageCompetition";
            this.tabPageCompetition.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageCompetition.Size = new System.Drawing.Size(949, 521);
            this.tabPageCompetition.TabIndex = 0;
            this.tabPageCompetition.Text = "Competition";
            // 
            // ctr_UcCompetition
            // 
            this.ctr_UcCompetition.AutoSize = true;
            this.ctr_UcCompetition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctr_UcCompetition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctr_UcCompetition.Location = new System.Drawing.Point(4, 5);
            this.ctr_UcCompetition.Margin = new System.Windows.Forms.Padding(9);
            this.ctr_UcCompetition.MinimumSize = new System.Drawing.Size(584, 319);
            this.ctr_UcCompetition.Name = "ctr_UcCompetition";
            this.ctr_UcCompetition.Size = new System.Drawing.Size(2714, 1497);
            this.ctr_UcCompetition.TabIndex = 0;
            this.ctr_UcCompetition.TaskStateChanged = false;
            // 
            // tabPageParticipants
            // 
            this.tabPageParticipants.Controls.Add(this.ctr_Participants);
            this.tabPageParticipants.Location = new System.Drawing.Point(4, 38);
            this.tabPageParticipants.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageParticipants.Name = "tabPageParticipants";
            this.tabPageParticipants.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageParticipants.Size = new System.Drawing.Size(949, 521);
            this.tabPageParticipants.TabIndex = 1;
            this.tabPageParticipants.Text = "Participants";
            // 
            // tabPageTasks
            // 
            this.tabPageTasks.Controls.Add(this.ctr_UcTasks);
            this.tabPageTasks.Location = new System.Drawing.Point(4, 38);
            this.tabPageTasks.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageTasks.Name = "tabPageTasks";
            this.tabPageTasks.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.tabPageTasks.Size = new System.Drawing.Size(949, 521);
            this.tabPageTasks.TabIndex = 2;
            this.tabPageTasks.Text = "Tasks";
            // 
            // ctr_UcTasks
            // 
            this.ctr_UcTasks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctr_UcTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ctr_UcTasks.Location = new System.Drawing.Point(4, 5);
            this.ctr_UcTasks.Margin = new System.Windows.Forms.Padding(9);
            this.ctr_UcTasks.MinimumSize = new System.Drawing.Size(585, 320);
            this.ctr_UcTasks.Name = "ctr_UcTasks";
            this.ctr_UcTasks.NotInit = true;
            this.ctr_UcTasks.Participants_uptodate = true;
            this.ctr_UcTasks.Size = new System.Drawing.Size(941, 511);
            this.ctr_UcTasks.TabIndex = 2;
            // 
            // FrmXcCompetition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(957, 618);
            this.Controls.Add(this.ctr_panel1);
            this.Controls.Add(this.ctr_panel0);
            this.Controls.Add(this.ctr_StatusBar);
            this.Controls.Add(this.ctr_MainMenu);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(100, 100);
            this.Margin = new System.Windows.Forms.Padding(9);
            this.MinimumSize = new System.Drawing.Size(343, 293);
            this.Name = "FrmXcCompetition";
            this.Tag = "GaltaVo";
            this.Text = "GaltaVo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmXcCompetition_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmXcCompetition_FormClosed);
            this.Load += new System.EventHandler(this.FrmXcCompetition_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmXcCompetition_KeyDown);
            this.ctr_MainMenu.ResumeLayout(false);
            this.ctr_MainMenu.PerformLayout();
            this.ctr_StatusBar.ResumeLayout(false);
            this.ctr_StatusBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ctr_Participants)).EndInit();
            this.ctr_panel0.ResumeLayout(false);
            this.ctr_panel0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ctr_panel1.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageCompetition.ResumeLayout(false);
            this.tabPageCompetition.PerformLayout();
            this.tabPageParticipants.ResumeLayout(false);
            this.tabPageTasks.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
