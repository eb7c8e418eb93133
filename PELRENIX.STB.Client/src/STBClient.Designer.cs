namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the board's controls and menu and wires them to their handlers: the header
        /// (airport, logo, date and time, indicators), the view radios and paging buttons, the
        /// two flight grids in a split container, the message box and the load bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.userFlightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.DescribeUserStateMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RecalculateUserStateMI = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.RecalculateUiScheduleMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RecalculateUserRunwayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.automaticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userSpecifiedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RecalculateUserParkingMI = new System.Windows.Forms.ToolStripMenuItem();
            this.automaticToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.userSpecifiedToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aIFlightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optimiseTrafficVolumesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byLocationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byScheduleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byVolumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ActivateCustomFilterControl = new System.Windows.Forms.ToolStripMenuItem();
            this.configureFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.compileAirportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeRunwaysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.rearmFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.showStatisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unitTestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runUnitTestsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crashTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dumpDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleActionBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.UpdaterMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.BoardAirportLogo = new System.Windows.Forms.PictureBox();
            this.AirportSelectionControl = new System.Windows.Forms.ComboBox();
            this.BoardHeaderText = new System.Windows.Forms.Label();
            this.BoardDateNow = new System.Windows.Forms.Label();
            this.BoardTimeNow = new System.Windows.Forms.Label();
            this.ConnectButton = new System.Windows.Forms.Button();
            this.ArrivalsControl = new System.Windows.Forms.RadioButton();
            this.DeparturesControl = new System.Windows.Forms.RadioButton();
            this.SplitAD = new System.Windows.Forms.RadioButton();
            this.SplitDA = new System.Windows.Forms.RadioButton();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.PageCounter = new System.Windows.Forms.Label();
            this.AutoAirportSelectLabel = new System.Windows.Forms.Label();
            this.Com1InUseLabel = new System.Windows.Forms.Label();
            this.UserAircraftInUseLabel = new System.Windows.Forms.Label();
            this.UserFlightController = new System.Windows.Forms.Label();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.upperGrid = new System.Windows.Forms.DataGridView();
            this.lowerGrid = new System.Windows.Forms.DataGridView();
            this.BoardLoadBar = new System.Windows.Forms.ProgressBar();
            this.MessageControl = new System.Windows.Forms.TextBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BoardAirportLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upperGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.userFlightToolStripMenuItem, this.aIFlightsToolStripMenuItem, this.configurationToolStripMenuItem, this.helpToolStripMenuItem });
            this.userFlightToolStripMenuItem.Name = "userFlightToolStripMenuItem";
            this.userFlightToolStripMenuItem.Text = "User Flight";
            this.userFlightToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.configureToolStripMenuItem, this.toolStripSeparator4, this.DescribeUserStateMI, this.RecalculateUserStateMI, this.toolStripSeparator5, this.RecalculateUiScheduleMI, this.RecalculateUserRunwayMI, this.RecalculateUserParkingMI });
            this.configureToolStripMenuItem.Name = "configureToolStripMenuItem";
            this.configureToolStripMenuItem.Text = "Configure...";
            this.configureToolStripMenuItem.Click += new System.EventHandler(this.HandleUserConfigClick);
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.DescribeUserStateMI.Name = "DescribeUserStateMI";
            this.DescribeUserStateMI.Text = "Describe State...";
            this.DescribeUserStateMI.Click += new System.EventHandler(this.DescribeUserFlightStateOnUI);
            this.RecalculateUserStateMI.Name = "RecalculateUserStateMI";
            this.RecalculateUserStateMI.Text = "Recalculate State";
            this.RecalculateUserStateMI.Click += new System.EventHandler(this.ResetUserState);
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.RecalculateUiScheduleMI.Name = "RecalculateUiScheduleMI";
            this.RecalculateUiScheduleMI.Text = "Recalculate Schedule";
            this.RecalculateUiScheduleMI.Click += new System.EventHandler(this.HandleUserScheduleClick);
            this.RecalculateUserRunwayMI.Name = "RecalculateUserRunwayMI";
            this.RecalculateUserRunwayMI.Text = "Runway";
            this.RecalculateUserRunwayMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.automaticToolStripMenuItem, this.userSpecifiedToolStripMenuItem });
            this.automaticToolStripMenuItem.Name = "automaticToolStripMenuItem";
            this.automaticToolStripMenuItem.Text = "Automatic";
            this.automaticToolStripMenuItem.Click += new System.EventHandler(this.HandleAutomaticUserRunway);
            this.userSpecifiedToolStripMenuItem.Name = "userSpecifiedToolStripMenuItem";
            this.userSpecifiedToolStripMenuItem.Text = "User Specified...";
            this.userSpecifiedToolStripMenuItem.Click += new System.EventHandler(this.HandleUserSpecifiedRunway);
            this.RecalculateUserParkingMI.Name = "RecalculateUserParkingMI";
            this.RecalculateUserParkingMI.Text = "Parking";
            this.RecalculateUserParkingMI.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.automaticToolStripMenuItem1, this.userSpecifiedToolStripMenuItem1 });
            this.automaticToolStripMenuItem1.Name = "automaticToolStripMenuItem1";
            this.automaticToolStripMenuItem1.Text = "Automatic";
            this.automaticToolStripMenuItem1.Click += new System.EventHandler(this.HandleUserAutomaticParking);
            this.userSpecifiedToolStripMenuItem1.Name = "userSpecifiedToolStripMenuItem1";
            this.userSpecifiedToolStripMenuItem1.Text = "User Specified...";
            this.userSpecifiedToolStripMenuItem1.Click += new System.EventHandler(this.HandleUserSpecifiedParking);
            this.aIFlightsToolStripMenuItem.Name = "aIFlightsToolStripMenuItem";
            this.aIFlightsToolStripMenuItem.Text = "AI Flights";
            this.aIFlightsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.optimiseTrafficVolumesToolStripMenuItem });
            this.optimiseTrafficVolumesToolStripMenuItem.Name = "optimiseTrafficVolumesToolStripMenuItem";
            this.optimiseTrafficVolumesToolStripMenuItem.Text = "Optimise Traffic";
            this.optimiseTrafficVolumesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.byLocationToolStripMenuItem, this.byScheduleToolStripMenuItem, this.byVolumeToolStripMenuItem });
            this.byLocationToolStripMenuItem.Name = "byLocationToolStripMenuItem";
            this.byLocationToolStripMenuItem.Text = "By Location...";
            this.byLocationToolStripMenuItem.Click += new System.EventHandler(this.byLocationToolStripMenuItem_Click);
            this.byScheduleToolStripMenuItem.Name = "byScheduleToolStripMenuItem";
            this.byScheduleToolStripMenuItem.Text = "By Schedule...";
            this.byScheduleToolStripMenuItem.Click += new System.EventHandler(this.ReduceAiBySchedule);
            this.byVolumeToolStripMenuItem.Name = "byVolumeToolStripMenuItem";
            this.byVolumeToolStripMenuItem.Text = "By Volume...";
            this.byVolumeToolStripMenuItem.Click += new System.EventHandler(this.OptimizeAiVolume);
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            this.configurationToolStripMenuItem.Text = "Configuration";
            this.configurationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.settingsToolStripMenuItem, this.ActivateCustomFilterControl, this.configureFilterToolStripMenuItem, this.toolStripSeparator7, this.compileAirportsToolStripMenuItem, this.makeRunwaysToolStripMenuItem, this.toolStripSeparator2, this.rearmFToolStripMenuItem, this.toolStripSeparator8, this.showStatisticsToolStripMenuItem, this.traceSettingsToolStripMenuItem, this.unitTestsToolStripMenuItem, this.dumpDatabaseToolStripMenuItem, this.toolStripSeparator3, this.exitToolStripMenuItem });
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            this.ActivateCustomFilterControl.Name = "ActivateCustomFilterControl";
            this.ActivateCustomFilterControl.Text = "Custom Filter";
            this.ActivateCustomFilterControl.Click += new System.EventHandler(this.customFilterToolStripMenuItem_Click);
            this.configureFilterToolStripMenuItem.Name = "configureFilterToolStripMenuItem";
            this.configureFilterToolStripMenuItem.Text = "Configure Filter...";
            this.configureFilterToolStripMenuItem.Click += new System.EventHandler(this.configureFilterToolStripMenuItem_Click);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.compileAirportsToolStripMenuItem.Name = "compileAirportsToolStripMenuItem";
            this.compileAirportsToolStripMenuItem.Text = "Compile Airports";
            this.compileAirportsToolStripMenuItem.Click += new System.EventHandler(this.compileAirportsToolStripMenuItem_Click);
            this.makeRunwaysToolStripMenuItem.Name = "makeRunwaysToolStripMenuItem";
            this.makeRunwaysToolStripMenuItem.Text = "Make Runways";
            this.makeRunwaysToolStripMenuItem.Click += new System.EventHandler(this.makeRunwaysToolStripMenuItem_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.rearmFToolStripMenuItem.Name = "rearmFToolStripMenuItem";
            this.rearmFToolStripMenuItem.Text = "Re-arm Configuration Wizard";
            this.rearmFToolStripMenuItem.Click += new System.EventHandler(this.RearmConfigWizard);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.showStatisticsToolStripMenuItem.Name = "showStatisticsToolStripMenuItem";
            this.showStatisticsToolStripMenuItem.Text = "Statistics...";
            this.showStatisticsToolStripMenuItem.Click += new System.EventHandler(this.showStatisticsToolStripMenuItem_Click);
            this.traceSettingsToolStripMenuItem.Name = "traceSettingsToolStripMenuItem";
            this.traceSettingsToolStripMenuItem.Text = "Trace Settings...";
            this.traceSettingsToolStripMenuItem.Click += new System.EventHandler(this.traceSettingsToolStripMenuItem_Click);
            this.unitTestsToolStripMenuItem.Name = "unitTestsToolStripMenuItem";
            this.unitTestsToolStripMenuItem.Text = "Unit Tests";
            this.unitTestsToolStripMenuItem.Visible = false;
            this.unitTestsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.runUnitTestsToolStripMenuItem, this.crashTestToolStripMenuItem });
            this.runUnitTestsToolStripMenuItem.Name = "runUnitTestsToolStripMenuItem";
            this.runUnitTestsToolStripMenuItem.Text = "Run";
            this.runUnitTestsToolStripMenuItem.Click += new System.EventHandler(this.runUnitTestsToolStripMenuItem_Click);
            this.crashTestToolStripMenuItem.Name = "crashTestToolStripMenuItem";
            this.crashTestToolStripMenuItem.Text = "Crash Test";
            this.crashTestToolStripMenuItem.Click += new System.EventHandler(this.crashTestToolStripMenuItem_Click);
            this.dumpDatabaseToolStripMenuItem.Name = "dumpDatabaseToolStripMenuItem";
            this.dumpDatabaseToolStripMenuItem.Text = "Dump Database";
            this.dumpDatabaseToolStripMenuItem.Visible = false;
            this.dumpDatabaseToolStripMenuItem.Click += new System.EventHandler(this.dumpDatabaseToolStripMenuItem_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toggleActionBarToolStripMenuItem, this.toolStripSeparator9, this.userGuideToolStripMenuItem, this.forumToolStripMenuItem, this.toolStripSeparator6, this.UpdaterMenuItem1, this.toolStripSeparator1, this.aboutToolStripMenuItem, this.toolStripSeparator10 });
            this.toggleActionBarToolStripMenuItem.Name = "toggleActionBarToolStripMenuItem";
            this.toggleActionBarToolStripMenuItem.Text = "Toggle Action Bar";
            this.toggleActionBarToolStripMenuItem.Click += new System.EventHandler(this.toggleActionBarToolStripMenuItem_Click);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Text = "User Guide";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            this.forumToolStripMenuItem.Name = "forumToolStripMenuItem";
            this.forumToolStripMenuItem.Text = "Forum";
            this.forumToolStripMenuItem.Click += new System.EventHandler(this.forumToolStripMenuItem_Click);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.UpdaterMenuItem1.Name = "UpdaterMenuItem1";
            this.UpdaterMenuItem1.Text = "Check for Updates";
            this.UpdaterMenuItem1.Click += new System.EventHandler(this.UpdaterMenuItem_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // header: logo, title, date and time (the board's automatic layout puts them under the
            // menu, and the airport list, views, buttons and indicators in the band at the bottom;
            // the anchors keep them there when the window is resized)
            // 
            this.BoardAirportLogo.Location = new System.Drawing.Point(8, 30);
            this.BoardAirportLogo.Name = "BoardAirportLogo";
            this.BoardAirportLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BoardAirportLogo.Size = new System.Drawing.Size(120, 60);
            this.BoardAirportLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.BoardAirportLogo.TabStop = false;
            this.AirportSelectionControl.Location = new System.Drawing.Point(136, 30);
            this.AirportSelectionControl.Name = "AirportSelectionControl";
            this.AirportSelectionControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AirportSelectionControl.Size = new System.Drawing.Size(300, 21);
            this.AirportSelectionControl.TabIndex = 0;
            this.AirportSelectionControl.DropDown += new System.EventHandler(this.AirportSelectionControl_DropDown);
            this.AirportSelectionControl.SelectionChangeCommitted += new System.EventHandler(this.AirportSelectionControl_SelectionChangeCommitted);
            this.AirportSelectionControl.TextUpdate += new System.EventHandler(this.AirportSelectionControl_TextUpdate);
            this.BoardHeaderText.AutoSize = true;
            this.BoardHeaderText.Location = new System.Drawing.Point(136, 58);
            this.BoardHeaderText.Name = "BoardHeaderText";
            this.BoardDateNow.AutoSize = true;
            this.BoardDateNow.Location = new System.Drawing.Point(760, 30);
            this.BoardDateNow.Name = "BoardDateNow";
            this.BoardTimeNow.AutoSize = true;
            this.BoardTimeNow.Location = new System.Drawing.Point(760, 52);
            this.BoardTimeNow.Name = "BoardTimeNow";
            // 
            // connection, views and paging
            // 
            this.ConnectButton.Location = new System.Drawing.Point(8, 96);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ConnectButton.Size = new System.Drawing.Size(90, 23);
            this.ConnectButton.TabIndex = 1;
            this.ConnectButton.Text = "Connect";
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            this.ArrivalsControl.AutoSize = true;
            this.ArrivalsControl.ForeColor = System.Drawing.Color.White;
            this.ArrivalsControl.Location = new System.Drawing.Point(110, 99);
            this.ArrivalsControl.Name = "ArrivalsControl";
            this.ArrivalsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ArrivalsControl.TabIndex = 2;
            this.ArrivalsControl.Text = "Arrivals";
            this.ArrivalsControl.CheckedChanged += new System.EventHandler(this.ArrivalsControl_CheckedChanged);
            this.DeparturesControl.AutoSize = true;
            this.DeparturesControl.ForeColor = System.Drawing.Color.White;
            this.DeparturesControl.Location = new System.Drawing.Point(190, 99);
            this.DeparturesControl.Name = "DeparturesControl";
            this.DeparturesControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeparturesControl.TabIndex = 3;
            this.DeparturesControl.Text = "Departures";
            this.DeparturesControl.CheckedChanged += new System.EventHandler(this.DeparturesControl_CheckedChanged);
            this.SplitAD.AutoSize = true;
            this.SplitAD.ForeColor = System.Drawing.Color.White;
            this.SplitAD.Location = new System.Drawing.Point(285, 99);
            this.SplitAD.Name = "SplitAD";
            this.SplitAD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SplitAD.TabIndex = 4;
            this.SplitAD.Text = "Arr/Dep";
            this.SplitAD.CheckedChanged += new System.EventHandler(this.SplitAD_CheckedChanged);
            this.SplitDA.AutoSize = true;
            this.SplitDA.ForeColor = System.Drawing.Color.White;
            this.SplitDA.Location = new System.Drawing.Point(365, 99);
            this.SplitDA.Name = "SplitDA";
            this.SplitDA.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SplitDA.TabIndex = 5;
            this.SplitDA.Text = "Dep/Arr";
            this.SplitDA.CheckedChanged += new System.EventHandler(this.SplitDA_CheckedChanged);
            this.PreviousButton.Location = new System.Drawing.Point(450, 96);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PreviousButton.Size = new System.Drawing.Size(75, 23);
            this.PreviousButton.TabIndex = 6;
            this.PreviousButton.Text = "Previous";
            this.PreviousButton.Click += new System.EventHandler(this.PreviousButton_Click);
            this.NextButton.Location = new System.Drawing.Point(530, 96);
            this.NextButton.Name = "NextButton";
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.NextButton.Size = new System.Drawing.Size(75, 23);
            this.NextButton.TabIndex = 7;
            this.NextButton.Text = "Next";
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            this.PageCounter.AutoSize = true;
            this.PageCounter.Location = new System.Drawing.Point(612, 101);
            this.PageCounter.Name = "PageCounter";
            this.PageCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // indicators
            // 
            this.AutoAirportSelectLabel.AutoSize = true;
            this.AutoAirportSelectLabel.Location = new System.Drawing.Point(450, 58);
            this.AutoAirportSelectLabel.Name = "AutoAirportSelectLabel";
            this.AutoAirportSelectLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.AutoAirportSelectLabel.Text = "AUTO";
            this.AutoAirportSelectLabel.Click += new System.EventHandler(this.AutoAirportSelectLabel_Click);
            this.Com1InUseLabel.AutoSize = true;
            this.Com1InUseLabel.Location = new System.Drawing.Point(500, 58);
            this.Com1InUseLabel.Name = "Com1InUseLabel";
            this.Com1InUseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Com1InUseLabel.Text = "COM1";
            this.Com1InUseLabel.Click += new System.EventHandler(this.COM1InUseLabel_Click);
            this.UserAircraftInUseLabel.AutoSize = true;
            this.UserAircraftInUseLabel.Location = new System.Drawing.Point(550, 58);
            this.UserAircraftInUseLabel.Name = "UserAircraftInUseLabel";
            this.UserAircraftInUseLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.UserAircraftInUseLabel.Text = "USER";
            this.UserAircraftInUseLabel.Click += new System.EventHandler(this.UserAircraftInUseLabel_Click);
            this.UserFlightController.AutoSize = true;
            this.UserFlightController.Location = new System.Drawing.Point(600, 58);
            this.UserFlightController.Name = "UserFlightController";
            this.UserFlightController.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            // 
            // splitContainer1 with the upper and lower grids
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(8, 126);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(1184, 450);
            this.splitContainer1.SplitterDistance = 225;
            this.splitContainer1.Panel1.Controls.Add(this.upperGrid);
            this.splitContainer1.Panel2.Controls.Add(this.lowerGrid);
            this.upperGrid.AllowUserToAddRows = false;
            this.upperGrid.AllowUserToDeleteRows = false;
            this.upperGrid.ReadOnly = true;
            this.upperGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.upperGrid.MultiSelect = false;
            this.upperGrid.RowHeadersVisible = false;
            this.upperGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.upperGrid.Name = "upperGrid";
            this.upperGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.HandleUpperCellPaint);
            this.upperGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleUpperMouseClick);
            this.upperGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HandleUpperMouseDoubleClick);
            this.upperGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleUpperMouseDown);
            this.upperGrid.SelectionChanged += new System.EventHandler(this.HandleUpperSelectionChange);
            this.upperGrid.Sorted += new System.EventHandler(this.HandleUpperSorted);
            this.upperGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.upperGrid_Scroll);
            // the grids' own columns, one per flight data column of the board's table and in its order
            foreach (System.Windows.Forms.DataGridView grid in new System.Windows.Forms.DataGridView[] { this.upperGrid, this.lowerGrid })
                for (AI_DATA_TABLE_COLUMNS column = 0; column < AI_DATA_TABLE_COLUMNS.SPECIAL_VALUES_START_HERE; column++)
                {
                    System.Windows.Forms.DataGridViewColumn gridColumn = column == AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO ? new System.Windows.Forms.DataGridViewImageColumn()
                        : column is AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW or AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE or AI_DATA_TABLE_COLUMNS.UT2_ORPHAN ? new System.Windows.Forms.DataGridViewCheckBoxColumn()
                        : new System.Windows.Forms.DataGridViewTextBoxColumn();
                    gridColumn.Name = gridColumn.DataPropertyName = gridColumn.HeaderText = column.ToString();
                    grid.Columns.Add(gridColumn);
                }
            this.lowerGrid.AllowUserToAddRows = false;
            this.lowerGrid.AllowUserToDeleteRows = false;
            this.lowerGrid.ReadOnly = true;
            this.lowerGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.lowerGrid.MultiSelect = false;
            this.lowerGrid.RowHeadersVisible = false;
            this.lowerGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lowerGrid.Name = "lowerGrid";
            this.lowerGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.HandleLowerCellPaint);
            this.lowerGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.HandleLowerMouseClick);
            this.lowerGrid.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.HandleLowerMouseDoubleClick);
            this.lowerGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HandleLowerMouseDown);
            this.lowerGrid.SelectionChanged += new System.EventHandler(this.HandleLowerSelectionChange);
            this.lowerGrid.Sorted += new System.EventHandler(this.HandleLowerSorted);
            this.lowerGrid.Scroll += new System.Windows.Forms.ScrollEventHandler(this.lowerGrid_Scroll);
            // 
            // load bar and messages
            // 
            this.BoardLoadBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.BoardLoadBar.Location = new System.Drawing.Point(8, 580);
            this.BoardLoadBar.Name = "BoardLoadBar";
            this.BoardLoadBar.Size = new System.Drawing.Size(1000, 12);
            this.BoardLoadBar.Visible = false;
            this.MessageControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageControl.Location = new System.Drawing.Point(8, 596);
            this.MessageControl.Multiline = true;
            this.MessageControl.Name = "MessageControl";
            this.MessageControl.ReadOnly = true;
            this.MessageControl.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.MessageControl.Size = new System.Drawing.Size(1000, 60);
            this.MessageControl.TabStop = false;
            // 
            // STBClient
            // 
            this.ClientSize = new System.Drawing.Size(1200, 720);
            this.Controls.Add(this.MessageControl);
            this.Controls.Add(this.BoardLoadBar);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.UserFlightController);
            this.Controls.Add(this.UserAircraftInUseLabel);
            this.Controls.Add(this.Com1InUseLabel);
            this.Controls.Add(this.AutoAirportSelectLabel);
            this.Controls.Add(this.PageCounter);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.SplitDA);
            this.Controls.Add(this.SplitAD);
            this.Controls.Add(this.DeparturesControl);
            this.Controls.Add(this.ArrivalsControl);
            this.Controls.Add(this.ConnectButton);
            this.Controls.Add(this.BoardTimeNow);
            this.Controls.Add(this.BoardDateNow);
            this.Controls.Add(this.BoardHeaderText);
            this.Controls.Add(this.AirportSelectionControl);
            this.Controls.Add(this.BoardAirportLogo);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "STBClient";
            this.Load += new System.EventHandler(this.HandleFormLoading);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.HandleFormClosed);
            this.Resize += new System.EventHandler(this.TB_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleKeyPress);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BoardAirportLogo)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.upperGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowerGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
