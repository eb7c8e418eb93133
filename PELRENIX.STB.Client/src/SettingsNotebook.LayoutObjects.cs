/*
 * Sets positions, sizes, captions and event handlers for the settings controls.
 */
namespace PELRENIX.STB.Client {
	partial class SettingsNotebook {
		/// <summary>
		/// Every control field must already be constructed, since this method only assigns
		/// properties and images from the form's resources.
		/// </summary>
		private void InitializeComponentPart3(){
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
			myTrafficXLogosCtrl.Size = new System.Drawing.Size(173, 17);
			myTrafficXLogosCtrl.TabIndex = 74;
			myTrafficXLogosCtrl.TabStop = true;
			myTrafficXLogosCtrl.Text = "Aerosoft/SimMarket MyTrafficX";
			myTrafficXLogosCtrl.UseVisualStyleBackColor = true;
			myTrafficXLogosCtrl.CheckedChanged += new System.EventHandler(this.myTrafficXLogoCtrl_CheckedChanged);
			// 
			// orbxLogosCtrl
			// 
			orbxLogosCtrl.AutoSize = true;
			orbxLogosCtrl.Location = new System.Drawing.Point(6, 111);
			orbxLogosCtrl.Name = "orbxLogosCtrl";
			orbxLogosCtrl.Size = new System.Drawing.Size(224, 17);
			orbxLogosCtrl.TabIndex = 76;
			orbxLogosCtrl.TabStop = true;
			orbxLogosCtrl.Text = "Orbx AI Traffic Australia and New Zealand";
			orbxLogosCtrl.UseVisualStyleBackColor = true;
			orbxLogosCtrl.CheckedChanged += new System.EventHandler(this.orbxLogosCtrl_CheckedChanged);
			// 
			// AirportLogosGroup
			// 
			AirportLogosGroup.Controls.Add(this.AirportLogoWidthLabel);
			AirportLogosGroup.Controls.Add(this.AirportLogoWidthControl);
			AirportLogosGroup.Controls.Add(this.AirportLogoHeightControl);
			AirportLogosGroup.Controls.Add(this.AirportLogoHeightLabel);
			AirportLogosGroup.Controls.Add(this.PixelsLabel4);
			AirportLogosGroup.Controls.Add(this.PixelsLabel3);
			AirportLogosGroup.Location = new System.Drawing.Point(550, 26);
			AirportLogosGroup.Name = "AirportLogosGroup";
			AirportLogosGroup.Size = new System.Drawing.Size(157, 162);
			AirportLogosGroup.TabIndex = 62;
			AirportLogosGroup.TabStop = false;
			AirportLogosGroup.Text = "nlsAirportLogos";
			// 
			// AirportLogoWidthLabel
			// 
			AirportLogoWidthLabel.AutoSize = true;
			AirportLogoWidthLabel.Location = new System.Drawing.Point(6, 31);
			AirportLogoWidthLabel.Name = "AirportLogoWidthLabel";
			AirportLogoWidthLabel.Size = new System.Drawing.Size(48, 13);
			AirportLogoWidthLabel.TabIndex = 52;
			AirportLogoWidthLabel.Text = "nlsWidth";
			// 
			// AirportLogoWidthControl
			// 
			AirportLogoWidthControl.Location = new System.Drawing.Point(9, 47);
			AirportLogoWidthControl.MaxLength = 3;
			AirportLogoWidthControl.Multiline = false;
			AirportLogoWidthControl.Name = "AirportLogoWidthControl";
			AirportLogoWidthControl.Size = new System.Drawing.Size(90, 23);
			AirportLogoWidthControl.TabIndex = 45;
			AirportLogoWidthControl.Text = "";
			// 
			// AirportLogoHeightControl
			// 
			AirportLogoHeightControl.Location = new System.Drawing.Point(9, 113);
			AirportLogoHeightControl.MaxLength = 3;
			AirportLogoHeightControl.Multiline = false;
			AirportLogoHeightControl.Name = "AirportLogoHeightControl";
			AirportLogoHeightControl.Size = new System.Drawing.Size(90, 23);
			AirportLogoHeightControl.TabIndex = 51;
			AirportLogoHeightControl.Text = "";
			// 
			// AirportLogoHeightLabel
			// 
			AirportLogoHeightLabel.AutoSize = true;
			AirportLogoHeightLabel.Location = new System.Drawing.Point(6, 97);
			AirportLogoHeightLabel.Name = "AirportLogoHeightLabel";
			AirportLogoHeightLabel.Size = new System.Drawing.Size(51, 13);
			AirportLogoHeightLabel.TabIndex = 53;
			AirportLogoHeightLabel.Text = "nlsHeight";
			// 
			// PixelsLabel4
			// 
			PixelsLabel4.AutoSize = true;
			PixelsLabel4.Location = new System.Drawing.Point(105, 116);
			PixelsLabel4.Name = "PixelsLabel4";
			PixelsLabel4.Size = new System.Drawing.Size(34, 13);
			PixelsLabel4.TabIndex = 54;
			PixelsLabel4.Text = "Pixels";
			// 
			// PixelsLabel3
			// 
			PixelsLabel3.AutoSize = true;
			PixelsLabel3.Location = new System.Drawing.Point(105, 50);
			PixelsLabel3.Name = "PixelsLabel3";
			PixelsLabel3.Size = new System.Drawing.Size(34, 13);
			PixelsLabel3.TabIndex = 55;
			PixelsLabel3.Text = "Pixels";
			// 
			// UnsavedValuesLabel6
			// 
			UnsavedValuesLabel6.AutoSize = true;
			UnsavedValuesLabel6.Location = new System.Drawing.Point(56, 372);
			UnsavedValuesLabel6.Name = "UnsavedValuesLabel6";
			UnsavedValuesLabel6.Size = new System.Drawing.Size(153, 13);
			UnsavedValuesLabel6.TabIndex = 73;
			UnsavedValuesLabel6.Text = "Changes have not been saved";
			// 
			// UnsavedValuesLogo6
			// 
			UnsavedValuesLogo6.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo6.Image")));
			UnsavedValuesLogo6.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo6.InitialImage")));
			UnsavedValuesLogo6.Location = new System.Drawing.Point(6, 357);
			UnsavedValuesLogo6.Name = "UnsavedValuesLogo6";
			UnsavedValuesLogo6.Size = new System.Drawing.Size(44, 40);
			UnsavedValuesLogo6.TabIndex = 72;
			UnsavedValuesLogo6.TabStop = false;
			// 
			// ReconnectStateLabel6
			// 
			ReconnectStateLabel6.AutoSize = true;
			ReconnectStateLabel6.Location = new System.Drawing.Point(56, 416);
			ReconnectStateLabel6.Name = "ReconnectStateLabel6";
			ReconnectStateLabel6.Size = new System.Drawing.Size(350, 13);
			ReconnectStateLabel6.TabIndex = 71;
			ReconnectStateLabel6.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
			// 
			// ReconnectStateLogo6
			// 
			ReconnectStateLogo6.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo6.Image")));
			ReconnectStateLogo6.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo6.InitialImage")));
			ReconnectStateLogo6.Location = new System.Drawing.Point(6, 403);
			ReconnectStateLogo6.Name = "ReconnectStateLogo6";
			ReconnectStateLogo6.Size = new System.Drawing.Size(44, 40);
			ReconnectStateLogo6.TabIndex = 70;
			ReconnectStateLogo6.TabStop = false;
			// 
			// AirlineLogosGroup
			// 
			AirlineLogosGroup.Controls.Add(this.AirlineLogoWidthLabel);
			AirlineLogosGroup.Controls.Add(this.AirlineLogoWidthControl);
			AirlineLogosGroup.Controls.Add(this.AirlineLogoHeightControl);
			AirlineLogosGroup.Controls.Add(this.AirlineLogoHeightLabel);
			AirlineLogosGroup.Controls.Add(this.PixelsLabel2);
			AirlineLogosGroup.Controls.Add(this.PixelsLabel);
			AirlineLogosGroup.Location = new System.Drawing.Point(336, 26);
			AirlineLogosGroup.Name = "AirlineLogosGroup";
			AirlineLogosGroup.Size = new System.Drawing.Size(157, 162);
			AirlineLogosGroup.TabIndex = 61;
			AirlineLogosGroup.TabStop = false;
			AirlineLogosGroup.Text = "nlsAirlineLogos";
			// 
			// AirlineLogoWidthLabel
			// 
			AirlineLogoWidthLabel.AutoSize = true;
			AirlineLogoWidthLabel.Location = new System.Drawing.Point(6, 31);
			AirlineLogoWidthLabel.Name = "AirlineLogoWidthLabel";
			AirlineLogoWidthLabel.Size = new System.Drawing.Size(48, 13);
			AirlineLogoWidthLabel.TabIndex = 52;
			AirlineLogoWidthLabel.Text = "nlsWidth";
			// 
			// AirlineLogoWidthControl
			// 
			AirlineLogoWidthControl.Location = new System.Drawing.Point(9, 47);
			AirlineLogoWidthControl.MaxLength = 3;
			AirlineLogoWidthControl.Multiline = false;
			AirlineLogoWidthControl.Name = "AirlineLogoWidthControl";
			AirlineLogoWidthControl.Size = new System.Drawing.Size(90, 23);
			AirlineLogoWidthControl.TabIndex = 45;
			AirlineLogoWidthControl.Text = "";
			AirlineLogoWidthControl.TextChanged += new System.EventHandler(this.AirlineLogoWidthControl_TextChanged);
			// 
			// AirlineLogoHeightControl
			// 
			AirlineLogoHeightControl.Location = new System.Drawing.Point(9, 113);
			AirlineLogoHeightControl.MaxLength = 3;
			AirlineLogoHeightControl.Multiline = false;
			AirlineLogoHeightControl.Name = "AirlineLogoHeightControl";
			AirlineLogoHeightControl.Size = new System.Drawing.Size(90, 23);
			AirlineLogoHeightControl.TabIndex = 51;
			AirlineLogoHeightControl.Text = "";
			AirlineLogoHeightControl.TextChanged += new System.EventHandler(this.AirlineLogoHeightControl_TextChanged);
			// 
			// AirlineLogoHeightLabel
			// 
			AirlineLogoHeightLabel.AutoSize = true;
			AirlineLogoHeightLabel.Location = new System.Drawing.Point(6, 97);
			AirlineLogoHeightLabel.Name = "AirlineLogoHeightLabel";
			AirlineLogoHeightLabel.Size = new System.Drawing.Size(51, 13);
			AirlineLogoHeightLabel.TabIndex = 53;
			AirlineLogoHeightLabel.Text = "nlsHeight";
			// 
			// PixelsLabel2
			// 
			PixelsLabel2.AutoSize = true;
			PixelsLabel2.Location = new System.Drawing.Point(105, 116);
			PixelsLabel2.Name = "PixelsLabel2";
			PixelsLabel2.Size = new System.Drawing.Size(34, 13);
			PixelsLabel2.TabIndex = 54;
			PixelsLabel2.Text = "Pixels";
			// 
			// PixelsLabel
			// 
			PixelsLabel.AutoSize = true;
			PixelsLabel.Location = new System.Drawing.Point(105, 50);
			PixelsLabel.Name = "PixelsLabel";
			PixelsLabel.Size = new System.Drawing.Size(34, 13);
			PixelsLabel.TabIndex = 55;
			PixelsLabel.Text = "Pixels";
			// 
			// UserLogosPathLabel
			// 
			UserLogosPathLabel.AutoSize = true;
			UserLogosPathLabel.Location = new System.Drawing.Point(14, 250);
			UserLogosPathLabel.Name = "UserLogosPathLabel";
			UserLogosPathLabel.Size = new System.Drawing.Size(93, 13);
			UserLogosPathLabel.TabIndex = 59;
			UserLogosPathLabel.Text = "User Logos Folder";
			// 
			// UserLogosPathControl
			// 
			UserLogosPathControl.Location = new System.Drawing.Point(17, 266);
			UserLogosPathControl.MaxLength = 256;
			UserLogosPathControl.Multiline = false;
			UserLogosPathControl.Name = "UserLogosPathControl";
			UserLogosPathControl.Size = new System.Drawing.Size(816, 23);
			UserLogosPathControl.TabIndex = 58;
			UserLogosPathControl.Text = "";
			UserLogosPathControl.TextChanged += new System.EventHandler(this.UserLogosPathControl_TextChanged);
			// 
			// UserLogosPathButton
			// 
			UserLogosPathButton.Location = new System.Drawing.Point(839, 264);
			UserLogosPathButton.Name = "UserLogosPathButton";
			UserLogosPathButton.Size = new System.Drawing.Size(93, 23);
			UserLogosPathButton.TabIndex = 57;
			UserLogosPathButton.Text = " Path";
			UserLogosPathButton.UseVisualStyleBackColor = true;
			UserLogosPathButton.Click += new System.EventHandler(this.UserLogoPathButton_Click);
			// 
			// ObjectsTab
			// 
			ObjectsTab.AutoScroll = true;
			ObjectsTab.Controls.Add(this.EditCallsignOverridesChoice);
			ObjectsTab.Controls.Add(this.TextLoadingLabel);
			ObjectsTab.Controls.Add(this.FilterGroup);
			ObjectsTab.Controls.Add(this.LoadDefaultTextButton);
			ObjectsTab.Controls.Add(this.LoadTextButton);
			ObjectsTab.Controls.Add(this.EditDepartureStatesChoice);
			ObjectsTab.Controls.Add(this.EditArrivalStatesChoice);
			ObjectsTab.Controls.Add(this.EditHeadingsChoice);
			ObjectsTab.Controls.Add(this.EditAirportChoice);
			ObjectsTab.Controls.Add(this.EditAircraftChoice);
			ObjectsTab.Controls.Add(this.EditAirlinesChoice);
			ObjectsTab.Controls.Add(this.TextGrid);
			ObjectsTab.Controls.Add(this.UnsavedValuesLabel8);
			ObjectsTab.Controls.Add(this.UnsavedValuesLogo8);
			ObjectsTab.Controls.Add(this.ReconnectStateLabel8);
			ObjectsTab.Controls.Add(this.ReconnectStateLogo8);
			ObjectsTab.Location = new System.Drawing.Point(4, 22);
			ObjectsTab.Name = "ObjectsTab";
			ObjectsTab.Padding = new System.Windows.Forms.Padding(3);
			ObjectsTab.Size = new System.Drawing.Size(938, 462);
			ObjectsTab.TabIndex = 8;
			ObjectsTab.Text = "Objects";
			ObjectsTab.UseVisualStyleBackColor = true;
			// 
			// EditCallsignOverridesChoice
			// 
			EditCallsignOverridesChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditCallsignOverridesChoice.Location = new System.Drawing.Point(804, 54);
			EditCallsignOverridesChoice.Name = "EditCallsignOverridesChoice";
			EditCallsignOverridesChoice.Size = new System.Drawing.Size(134, 17);
			EditCallsignOverridesChoice.TabIndex = 102;
			EditCallsignOverridesChoice.Text = "Edit Callsign Overrides";
			EditCallsignOverridesChoice.UseVisualStyleBackColor = true;
			EditCallsignOverridesChoice.CheckedChanged += new System.EventHandler(this.CallsignOverridesButton_CheckedChanged);
			// 
			// TextLoadingLabel
			// 
			TextLoadingLabel.AutoSize = true;
			TextLoadingLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)) );
			TextLoadingLabel.Location = new System.Drawing.Point(301, 144);
			TextLoadingLabel.Name = "TextLoadingLabel";
			TextLoadingLabel.Size = new System.Drawing.Size(186, 37);
			TextLoadingLabel.TabIndex = 101;
			TextLoadingLabel.Text = "Loading.....";
			TextLoadingLabel.Visible = false;
			// 
			// FilterGroup
			// 
			FilterGroup.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			FilterGroup.Controls.Add(this.FilterColumn1);
			FilterGroup.Controls.Add(this.FilterControl);
			FilterGroup.Controls.Add(this.FilterColumn2);
			FilterGroup.Location = new System.Drawing.Point(804, 251);
			FilterGroup.Name = "FilterGroup";
			FilterGroup.Size = new System.Drawing.Size(124, 100);
			FilterGroup.TabIndex = 100;
			FilterGroup.TabStop = false;
			FilterGroup.Text = "Filter";
			// 
			// FilterColumn1
			// 
			FilterColumn1.AutoSize = true;
			FilterColumn1.Checked = true;
			FilterColumn1.Location = new System.Drawing.Point(6, 19);
			FilterColumn1.Name = "FilterColumn1";
			FilterColumn1.Size = new System.Drawing.Size(88, 17);
			FilterColumn1.TabIndex = 99;
			FilterColumn1.TabStop = true;
			FilterColumn1.Text = "FilterColumn1";
			FilterColumn1.UseVisualStyleBackColor = true;
			FilterColumn1.CheckedChanged += new System.EventHandler(this.FilterColumn1_CheckedChanged);
			// 
			// FilterControl
			// 
			FilterControl.Location = new System.Drawing.Point(6, 65);
			FilterControl.Name = "FilterControl";
			FilterControl.Size = new System.Drawing.Size(108, 20);
			FilterControl.TabIndex = 97;
			FilterControl.TextChanged += new System.EventHandler(this.TextFilterControl_TextChanged);
			// 
			// FilterColumn2
			// 
			FilterColumn2.AutoSize = true;
			FilterColumn2.Location = new System.Drawing.Point(6, 42);
			FilterColumn2.Name = "FilterColumn2";
			FilterColumn2.Size = new System.Drawing.Size(88, 17);
			FilterColumn2.TabIndex = 98;
			FilterColumn2.Text = "FilterColumn2";
			FilterColumn2.UseVisualStyleBackColor = true;
			FilterColumn2.CheckedChanged += new System.EventHandler(this.FilterColumn2_CheckedChanged);
			// 
			// LoadDefaultTextButton
			// 
			LoadDefaultTextButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			LoadDefaultTextButton.Location = new System.Drawing.Point(804, 201);
			LoadDefaultTextButton.Name = "LoadDefaultTextButton";
			LoadDefaultTextButton.Size = new System.Drawing.Size(124, 23);
			LoadDefaultTextButton.TabIndex = 96;
			LoadDefaultTextButton.Text = "Load Default Text";
			LoadDefaultTextButton.UseVisualStyleBackColor = true;
			LoadDefaultTextButton.Click += new System.EventHandler(this.LoadDefaultTextButton_Click);
			// 
			// LoadTextButton
			// 
			LoadTextButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			LoadTextButton.Location = new System.Drawing.Point(804, 168);
			LoadTextButton.Name = "LoadTextButton";
			LoadTextButton.Size = new System.Drawing.Size(124, 23);
			LoadTextButton.TabIndex = 95;
			LoadTextButton.Text = "Load Text From File";
			LoadTextButton.UseVisualStyleBackColor = true;
			LoadTextButton.Click += new System.EventHandler(this.LoadTextButton_Click);
			// 
			// EditDepartureStatesChoice
			// 
			EditDepartureStatesChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditDepartureStatesChoice.Location = new System.Drawing.Point(804, 123);
			EditDepartureStatesChoice.Name = "EditDepartureStatesChoice";
			EditDepartureStatesChoice.Size = new System.Drawing.Size(134, 17);
			EditDepartureStatesChoice.TabIndex = 94;
			EditDepartureStatesChoice.Text = "Edit Departure States";
			EditDepartureStatesChoice.UseVisualStyleBackColor = true;
			EditDepartureStatesChoice.CheckedChanged += new System.EventHandler(this.EditDepartureStatesChoice_CheckedChanged);
			// 
			// EditArrivalStatesChoice
			// 
			EditArrivalStatesChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditArrivalStatesChoice.Location = new System.Drawing.Point(804, 100);
			EditArrivalStatesChoice.Name = "EditArrivalStatesChoice";
			EditArrivalStatesChoice.Size = new System.Drawing.Size(134, 17);
			EditArrivalStatesChoice.TabIndex = 93;
			EditArrivalStatesChoice.Text = "Edit Arrival States";
			EditArrivalStatesChoice.UseVisualStyleBackColor = true;
			EditArrivalStatesChoice.CheckedChanged += new System.EventHandler(this.EditArrivalStatesChoice_CheckedChanged);
			// 
			// EditHeadingsChoice
			// 
			EditHeadingsChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditHeadingsChoice.Location = new System.Drawing.Point(804, 77);
			EditHeadingsChoice.Name = "EditHeadingsChoice";
			EditHeadingsChoice.Size = new System.Drawing.Size(134, 17);
			EditHeadingsChoice.TabIndex = 92;
			EditHeadingsChoice.Text = "Edit Column Headers";
			EditHeadingsChoice.UseVisualStyleBackColor = true;
			EditHeadingsChoice.CheckedChanged += new System.EventHandler(this.EditHeadingsChoice_CheckedChanged);
			// 
			// EditAirportChoice
			// 
			EditAirportChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditAirportChoice.Enabled = false;
			EditAirportChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			EditAirportChoice.Location = new System.Drawing.Point(901, 426);
			EditAirportChoice.Name = "EditAirportChoice";
			EditAirportChoice.Size = new System.Drawing.Size(124, 17);
			EditAirportChoice.TabIndex = 91;
			EditAirportChoice.Text = "Edit Airports";
			EditAirportChoice.UseVisualStyleBackColor = true;
			EditAirportChoice.Visible = false;
			EditAirportChoice.CheckedChanged += new System.EventHandler(this.EditAirportChoice_CheckedChanged);
			// 
			// EditAircraftChoice
			// 
			EditAircraftChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditAircraftChoice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			EditAircraftChoice.Location = new System.Drawing.Point(804, 31);
			EditAircraftChoice.Name = "EditAircraftChoice";
			EditAircraftChoice.Size = new System.Drawing.Size(124, 17);
			EditAircraftChoice.TabIndex = 90;
			EditAircraftChoice.Text = "Edit Aircraft";
			EditAircraftChoice.UseVisualStyleBackColor = true;
			EditAircraftChoice.CheckedChanged += new System.EventHandler(this.EditAircraftChoice_CheckedChanged);
			// 
			// EditAirlinesChoice
			// 
			EditAirlinesChoice.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			EditAirlinesChoice.Location = new System.Drawing.Point(804, 8);
			EditAirlinesChoice.Name = "EditAirlinesChoice";
			EditAirlinesChoice.Size = new System.Drawing.Size(124, 17);
			EditAirlinesChoice.TabIndex = 89;
			EditAirlinesChoice.Text = "Edit Airlines";
			EditAirlinesChoice.UseVisualStyleBackColor = true;
			EditAirlinesChoice.CheckedChanged += new System.EventHandler(this.EditAirlinesChoice_CheckedChanged);
			// 
			// TextGrid
			// 
			TextGrid.AllowUserToOrderColumns = true;
			TextGrid.AllowUserToResizeRows = false;
			TextGrid.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			TextGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			TextGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			TextGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
			TextGrid.EnableHeadersVisualStyles = false;
			TextGrid.Location = new System.Drawing.Point(6, 8);
			TextGrid.MultiSelect = false;
			TextGrid.Name = "TextGrid";
			TextGrid.RowTemplate.Height = 24;
			TextGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			TextGrid.Size = new System.Drawing.Size(792, 409);
			TextGrid.TabIndex = 88;
			TextGrid.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.TextGrid_CellBeginEdit);
			TextGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.TextGrid_CellEndEdit);
			TextGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.TextGrid_ValueChanged);
			TextGrid.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.TextGrid_DataError);
			TextGrid.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.TextGrid_DefaultValuesNeeded);
			TextGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TextGrid_MouseUp);
			// 
			// UnsavedValuesLabel8
			// 
			UnsavedValuesLabel8.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			UnsavedValuesLabel8.AutoSize = true;
			UnsavedValuesLabel8.Location = new System.Drawing.Point(56, 436);
			UnsavedValuesLabel8.Name = "UnsavedValuesLabel8";
			UnsavedValuesLabel8.Size = new System.Drawing.Size(153, 13);
			UnsavedValuesLabel8.TabIndex = 87;
			UnsavedValuesLabel8.Text = "Changes have not been saved";
			// 
			// UnsavedValuesLogo8
			// 
			UnsavedValuesLogo8.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			UnsavedValuesLogo8.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo8.Image")));
			UnsavedValuesLogo8.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo8.InitialImage")));
			UnsavedValuesLogo8.Location = new System.Drawing.Point(6, 420);
			UnsavedValuesLogo8.Name = "UnsavedValuesLogo8";
			UnsavedValuesLogo8.Size = new System.Drawing.Size(44, 40);
			UnsavedValuesLogo8.TabIndex = 86;
			UnsavedValuesLogo8.TabStop = false;
			// 
			// ReconnectStateLabel8
			// 
			ReconnectStateLabel8.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			ReconnectStateLabel8.AutoSize = true;
			ReconnectStateLabel8.Location = new System.Drawing.Point(56, 480);
			ReconnectStateLabel8.Name = "ReconnectStateLabel8";
			ReconnectStateLabel8.Size = new System.Drawing.Size(350, 13);
			ReconnectStateLabel8.TabIndex = 85;
			ReconnectStateLabel8.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
			// 
			// ReconnectStateLogo8
			// 
			ReconnectStateLogo8.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			ReconnectStateLogo8.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo8.Image")));
			ReconnectStateLogo8.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo8.InitialImage")));
			ReconnectStateLogo8.Location = new System.Drawing.Point(6, 467);
			ReconnectStateLogo8.Name = "ReconnectStateLogo8";
			ReconnectStateLogo8.Size = new System.Drawing.Size(44, 40);
			ReconnectStateLogo8.TabIndex = 84;
			ReconnectStateLogo8.TabStop = false;
			// 
			// ColoursTab
			// 
			ColoursTab.AutoScroll = true;
			ColoursTab.Controls.Add(this.AlternateColourGroup);
			ColoursTab.Controls.Add(this.groupBox3);
			ColoursTab.Controls.Add(this.CC_Group);
			ColoursTab.Controls.Add(this.UnsavedValuesLabel4);
			ColoursTab.Controls.Add(this.UnsavedValuesLogo4);
			ColoursTab.Controls.Add(this.ReconnectStateLabel4);
			ColoursTab.Controls.Add(this.ReconnectStateLogo4);
			ColoursTab.Location = new System.Drawing.Point(4, 22);
			ColoursTab.Name = "ColoursTab";
			ColoursTab.Padding = new System.Windows.Forms.Padding(3);
			ColoursTab.Size = new System.Drawing.Size(938, 462);
			ColoursTab.TabIndex = 1;
			ColoursTab.Text = "Colours";
			ColoursTab.UseVisualStyleBackColor = true;
			// 
			// AlternateColourGroup
			// 
			AlternateColourGroup.Controls.Add(this.CAC_ColourButton);
			AlternateColourGroup.Controls.Add(this.CAC_Colour);
			AlternateColourGroup.Controls.Add(this.CAC_Remark);
			AlternateColourGroup.Controls.Add(this.CAC_Code);
			AlternateColourGroup.Controls.Add(this.CAC_Schedule);
			AlternateColourGroup.Controls.Add(this.CAC_Airport);
			AlternateColourGroup.Controls.Add(this.CAC_Off);
			AlternateColourGroup.Location = new System.Drawing.Point(403, 16);
			AlternateColourGroup.Name = "AlternateColourGroup";
			AlternateColourGroup.Size = new System.Drawing.Size(210, 131);
			AlternateColourGroup.TabIndex = 86;
			AlternateColourGroup.TabStop = false;
			AlternateColourGroup.Text = "Column Alternate Color";
			// 
			// CAC_ColourButton
			// 
			CAC_ColourButton.Location = new System.Drawing.Point(125, 78);
			CAC_ColourButton.Name = "CAC_ColourButton";
			CAC_ColourButton.Size = new System.Drawing.Size(75, 23);
			CAC_ColourButton.TabIndex = 48;
			CAC_ColourButton.Text = "Color";
			CAC_ColourButton.UseVisualStyleBackColor = true;
			CAC_ColourButton.Click += new System.EventHandler(this.CAC_ColourButton_Click);
			// 
			// CAC_Colour
			// 
			CAC_Colour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			CAC_Colour.Location = new System.Drawing.Point(125, 41);
			CAC_Colour.Name = "CAC_Colour";
			CAC_Colour.Size = new System.Drawing.Size(75, 23);
			CAC_Colour.TabIndex = 49;
			CAC_Colour.TabStop = false;
			CAC_Colour.Click += new System.EventHandler(this.CAC_Colour_Click);
			// 
			// CAC_Remark
			// 
			CAC_Remark.AutoSize = true;
			CAC_Remark.Location = new System.Drawing.Point(7, 108);
			CAC_Remark.Name = "CAC_Remark";
			CAC_Remark.Size = new System.Drawing.Size(106, 17);
			CAC_Remark.TabIndex = 4;
			CAC_Remark.TabStop = true;
			CAC_Remark.Text = "State Description";
			CAC_Remark.UseVisualStyleBackColor = true;
			CAC_Remark.CheckedChanged += new System.EventHandler(this.CAC_Remark_CheckedChanged);
			// 
			// CAC_Code
			// 
			CAC_Code.AutoSize = true;
			CAC_Code.Location = new System.Drawing.Point(7, 85);
			CAC_Code.Name = "CAC_Code";
			CAC_Code.Size = new System.Drawing.Size(78, 17);
			CAC_Code.TabIndex = 3;
			CAC_Code.TabStop = true;
			CAC_Code.Text = "Flight Code";
			CAC_Code.UseVisualStyleBackColor = true;
			CAC_Code.CheckedChanged += new System.EventHandler(this.CAC_Code_CheckedChanged);
			// 
			// CAC_Schedule
			// 
			CAC_Schedule.AutoSize = true;
			CAC_Schedule.Location = new System.Drawing.Point(7, 64);
			CAC_Schedule.Name = "CAC_Schedule";
			CAC_Schedule.Size = new System.Drawing.Size(101, 17);
			CAC_Schedule.TabIndex = 2;
			CAC_Schedule.TabStop = true;
			CAC_Schedule.Text = "Schedule Times";
			CAC_Schedule.UseVisualStyleBackColor = true;
			CAC_Schedule.CheckedChanged += new System.EventHandler(this.CAC_Schedule_CheckedChanged);
			// 
			// CAC_Airport
			// 
			CAC_Airport.AutoSize = true;
			CAC_Airport.Location = new System.Drawing.Point(7, 41);
			CAC_Airport.Name = "CAC_Airport";
			CAC_Airport.Size = new System.Drawing.Size(91, 17);
			CAC_Airport.TabIndex = 1;
			CAC_Airport.TabStop = true;
			CAC_Airport.Text = "Airport Names";
			CAC_Airport.UseVisualStyleBackColor = true;
			CAC_Airport.CheckedChanged += new System.EventHandler(this.CAC_Airport_CheckedChanged);
			// 
			// CAC_Off
			// 
			CAC_Off.AutoSize = true;
			CAC_Off.Location = new System.Drawing.Point(7, 18);
			CAC_Off.Name = "CAC_Off";
			CAC_Off.Size = new System.Drawing.Size(39, 17);
			CAC_Off.TabIndex = 0;
			CAC_Off.TabStop = true;
			CAC_Off.Text = "Off";
			CAC_Off.UseVisualStyleBackColor = true;
			CAC_Off.CheckedChanged += new System.EventHandler(this.CAC_Off_CheckedChanged);
			// 
			// groupBox3
			// 
			groupBox3.Controls.Add(this.RowTextControlLabel1);
			groupBox3.Controls.Add(this.ColumnHeadingColourSample);
			groupBox3.Controls.Add(this.ColumnHeadingTextControlLabel1);
			groupBox3.Controls.Add(this.FlightsHeadingBackColorSample);
			groupBox3.Controls.Add(this.BoardHeadingTextControlLabel1);
			groupBox3.Controls.Add(this.ColumnHeadingColourButton);
			groupBox3.Controls.Add(this.Row1BackColourLabel);
			groupBox3.Controls.Add(this.ControlsBackColourButton);
			groupBox3.Controls.Add(this.ControlsBackColourLabel);
			groupBox3.Controls.Add(this.RowTextColourButton);
			groupBox3.Controls.Add(this.ControlsBackColourSample);
			groupBox3.Controls.Add(this.FlightsHeadingBackColorButton);
			groupBox3.Controls.Add(this.RowTextColourSample);
			groupBox3.Controls.Add(this.Row2BackColourSample);
			groupBox3.Controls.Add(this.BoardHeadingColourSample);
			groupBox3.Controls.Add(this.Row2BackColourButton);
			groupBox3.Controls.Add(this.Row2BackColourLabel);
			groupBox3.Controls.Add(this.BoardHeadingColourButton);
			groupBox3.Controls.Add(this.Row1BackColourSample);
			groupBox3.Controls.Add(this.FlightsHeadingBackColorLabel);
			groupBox3.Controls.Add(this.BoardBackColourSample);
			groupBox3.Controls.Add(this.Row1BackColourButton);
			groupBox3.Controls.Add(this.BoardBackColorButton);
			groupBox3.Controls.Add(this.BoardBackColourLabel);
			groupBox3.Location = new System.Drawing.Point(24, 16);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(306, 327);
			groupBox3.TabIndex = 84;
			groupBox3.TabStop = false;
			groupBox3.Text = "Flight Display Background Colors";
			// 
			// RowTextControlLabel1
			// 
			RowTextControlLabel1.AutoSize = true;
			RowTextControlLabel1.Location = new System.Drawing.Point(86, 187);
			RowTextControlLabel1.Name = "RowTextControlLabel1";
			RowTextControlLabel1.Size = new System.Drawing.Size(63, 13);
			RowTextControlLabel1.TabIndex = 89;
			RowTextControlLabel1.Text = "Flights Data";
			RowTextControlLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ColumnHeadingColourSample
			// 
			ColumnHeadingColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			ColumnHeadingColourSample.Location = new System.Drawing.Point(154, 103);
			ColumnHeadingColourSample.Name = "ColumnHeadingColourSample";
			ColumnHeadingColourSample.Size = new System.Drawing.Size(60, 23);
			ColumnHeadingColourSample.TabIndex = 92;
			ColumnHeadingColourSample.TabStop = false;
			ColumnHeadingColourSample.Click += new System.EventHandler(this.ColumnHeadingColourSample_Click);
			// 
			// ColumnHeadingTextControlLabel1
			// 
			ColumnHeadingTextControlLabel1.AutoSize = true;
			ColumnHeadingTextControlLabel1.Location = new System.Drawing.Point(63, 108);
			ColumnHeadingTextControlLabel1.Name = "ColumnHeadingTextControlLabel1";
			ColumnHeadingTextControlLabel1.Size = new System.Drawing.Size(85, 13);
			ColumnHeadingTextControlLabel1.TabIndex = 88;
			ColumnHeadingTextControlLabel1.Text = "Flights Headings";
			ColumnHeadingTextControlLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FlightsHeadingBackColorSample
			// 
			FlightsHeadingBackColorSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			FlightsHeadingBackColorSample.Location = new System.Drawing.Point(154, 131);
			FlightsHeadingBackColorSample.Name = "FlightsHeadingBackColorSample";
			FlightsHeadingBackColorSample.Size = new System.Drawing.Size(60, 23);
			FlightsHeadingBackColorSample.TabIndex = 49;
			FlightsHeadingBackColorSample.TabStop = false;
			FlightsHeadingBackColorSample.Click += new System.EventHandler(this.FlightsHeadingBackColorSample_Click);
			// 
			// BoardHeadingTextControlLabel1
			// 
			BoardHeadingTextControlLabel1.AutoSize = true;
			BoardHeadingTextControlLabel1.Location = new System.Drawing.Point(70, 32);
			BoardHeadingTextControlLabel1.Name = "BoardHeadingTextControlLabel1";
			BoardHeadingTextControlLabel1.Size = new System.Drawing.Size(78, 13);
			BoardHeadingTextControlLabel1.TabIndex = 87;
			BoardHeadingTextControlLabel1.Text = "Board Heading";
			BoardHeadingTextControlLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ColumnHeadingColourButton
			// 
			ColumnHeadingColourButton.Location = new System.Drawing.Point(220, 103);
			ColumnHeadingColourButton.Name = "ColumnHeadingColourButton";
			ColumnHeadingColourButton.Size = new System.Drawing.Size(75, 23);
			ColumnHeadingColourButton.TabIndex = 93;
			ColumnHeadingColourButton.Text = "Color";
			ColumnHeadingColourButton.UseVisualStyleBackColor = true;
			ColumnHeadingColourButton.Click += new System.EventHandler(this.ColumnHeadingColourButton_Click);
			// 
			// Row1BackColourLabel
			// 
			Row1BackColourLabel.AutoSize = true;
			Row1BackColourLabel.Location = new System.Drawing.Point(50, 216);
			Row1BackColourLabel.Name = "Row1BackColourLabel";
			Row1BackColourLabel.Size = new System.Drawing.Size(98, 13);
			Row1BackColourLabel.TabIndex = 41;
			Row1BackColourLabel.Text = "Flights Background";
			// 
			// ControlsBackColourButton
			// 
			ControlsBackColourButton.Location = new System.Drawing.Point(220, 282);
			ControlsBackColourButton.Name = "ControlsBackColourButton";
			ControlsBackColourButton.Size = new System.Drawing.Size(75, 23);
			ControlsBackColourButton.TabIndex = 46;
			ControlsBackColourButton.Text = "Color";
			ControlsBackColourButton.UseVisualStyleBackColor = true;
			ControlsBackColourButton.Click += new System.EventHandler(this.ControlsBackColourButton_Click);
			// 
			// ControlsBackColourLabel
			// 
			ControlsBackColourLabel.AutoSize = true;
			ControlsBackColourLabel.Location = new System.Drawing.Point(42, 287);
			ControlsBackColourLabel.Name = "ControlsBackColourLabel";
			ControlsBackColourLabel.Size = new System.Drawing.Size(106, 13);
			ControlsBackColourLabel.TabIndex = 48;
			ControlsBackColourLabel.Text = "Controls Background";
			ControlsBackColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// RowTextColourButton
			// 
			RowTextColourButton.Location = new System.Drawing.Point(220, 182);
			RowTextColourButton.Name = "RowTextColourButton";
			RowTextColourButton.Size = new System.Drawing.Size(75, 23);
			RowTextColourButton.TabIndex = 90;
			RowTextColourButton.Text = "Color";
			RowTextColourButton.UseVisualStyleBackColor = true;
			RowTextColourButton.Click += new System.EventHandler(this.RowTextColourButton_Click);
			// 
			// ControlsBackColourSample
			// 
			ControlsBackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			ControlsBackColourSample.Location = new System.Drawing.Point(154, 282);
			ControlsBackColourSample.Name = "ControlsBackColourSample";
			ControlsBackColourSample.Size = new System.Drawing.Size(60, 23);
			ControlsBackColourSample.TabIndex = 47;
			ControlsBackColourSample.TabStop = false;
			ControlsBackColourSample.Click += new System.EventHandler(this.ControlsBackColourSample_Click);
			// 
			// FlightsHeadingBackColorButton
			// 
			FlightsHeadingBackColorButton.Location = new System.Drawing.Point(220, 132);
			FlightsHeadingBackColorButton.Name = "FlightsHeadingBackColorButton";
			FlightsHeadingBackColorButton.Size = new System.Drawing.Size(75, 23);
			FlightsHeadingBackColorButton.TabIndex = 50;
			FlightsHeadingBackColorButton.Text = "Color";
			FlightsHeadingBackColorButton.UseVisualStyleBackColor = true;
			FlightsHeadingBackColorButton.Click += new System.EventHandler(this.FlightsHeadingBackColorButton_Click);
			// 
			// RowTextColourSample
			// 
			RowTextColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			RowTextColourSample.Location = new System.Drawing.Point(155, 182);
			RowTextColourSample.Name = "RowTextColourSample";
			RowTextColourSample.Size = new System.Drawing.Size(59, 23);
			RowTextColourSample.TabIndex = 91;
			RowTextColourSample.TabStop = false;
			RowTextColourSample.Click += new System.EventHandler(this.RowTextColourSample_Click);
			// 
			// Row2BackColourSample
			// 
			Row2BackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			Row2BackColourSample.Location = new System.Drawing.Point(154, 240);
			Row2BackColourSample.Name = "Row2BackColourSample";
			Row2BackColourSample.Size = new System.Drawing.Size(60, 23);
			Row2BackColourSample.TabIndex = 39;
			Row2BackColourSample.TabStop = false;
			Row2BackColourSample.Click += new System.EventHandler(this.Row2BackColourSample_Click);
			// 
			// BoardHeadingColourSample
			// 
			BoardHeadingColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			BoardHeadingColourSample.Location = new System.Drawing.Point(154, 27);
			BoardHeadingColourSample.Name = "BoardHeadingColourSample";
			BoardHeadingColourSample.Size = new System.Drawing.Size(60, 23);
			BoardHeadingColourSample.TabIndex = 94;
			BoardHeadingColourSample.TabStop = false;
			BoardHeadingColourSample.Click += new System.EventHandler(this.BoardHeadingColourSample_Click);
			// 
			// Row2BackColourButton
			// 
			Row2BackColourButton.Location = new System.Drawing.Point(220, 240);
			Row2BackColourButton.Name = "Row2BackColourButton";
			Row2BackColourButton.Size = new System.Drawing.Size(75, 23);
			Row2BackColourButton.TabIndex = 40;
			Row2BackColourButton.Text = "Color";
			Row2BackColourButton.UseVisualStyleBackColor = true;
			Row2BackColourButton.Click += new System.EventHandler(this.Row2BackColourButton_Click);
			// 
			// Row2BackColourLabel
			// 
			Row2BackColourLabel.AutoSize = true;
			Row2BackColourLabel.Location = new System.Drawing.Point(38, 245);
			Row2BackColourLabel.Name = "Row2BackColourLabel";
			Row2BackColourLabel.Size = new System.Drawing.Size(110, 13);
			Row2BackColourLabel.TabIndex = 42;
			Row2BackColourLabel.Text = "Alternate Background";
			// 
			// BoardHeadingColourButton
			// 
			BoardHeadingColourButton.Location = new System.Drawing.Point(220, 27);
			BoardHeadingColourButton.Name = "BoardHeadingColourButton";
			BoardHeadingColourButton.Size = new System.Drawing.Size(75, 23);
			BoardHeadingColourButton.TabIndex = 95;
			BoardHeadingColourButton.Text = "Color";
			BoardHeadingColourButton.UseVisualStyleBackColor = true;
			BoardHeadingColourButton.Click += new System.EventHandler(this.BoardHeadingColourButton_Click);
			// 
			// Row1BackColourSample
			// 
			Row1BackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			Row1BackColourSample.Location = new System.Drawing.Point(154, 211);
			Row1BackColourSample.Name = "Row1BackColourSample";
			Row1BackColourSample.Size = new System.Drawing.Size(60, 23);
			Row1BackColourSample.TabIndex = 37;
			Row1BackColourSample.TabStop = false;
			Row1BackColourSample.Click += new System.EventHandler(this.Row1BackColourSample_Click);
			// 
			// FlightsHeadingBackColorLabel
			// 
			FlightsHeadingBackColorLabel.AutoSize = true;
			FlightsHeadingBackColorLabel.Location = new System.Drawing.Point(7, 137);
			FlightsHeadingBackColorLabel.Name = "FlightsHeadingBackColorLabel";
			FlightsHeadingBackColorLabel.Size = new System.Drawing.Size(141, 13);
			FlightsHeadingBackColorLabel.TabIndex = 51;
			FlightsHeadingBackColorLabel.Text = "Flights Heading Background";
			FlightsHeadingBackColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// BoardBackColourSample
			// 
			BoardBackColourSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			BoardBackColourSample.Location = new System.Drawing.Point(154, 56);
			BoardBackColourSample.Name = "BoardBackColourSample";
			BoardBackColourSample.Size = new System.Drawing.Size(60, 23);
			BoardBackColourSample.TabIndex = 43;
			BoardBackColourSample.TabStop = false;
			BoardBackColourSample.Click += new System.EventHandler(this.BoardBackColourSample_Click);
			// 
			// Row1BackColourButton
			// 
			Row1BackColourButton.Location = new System.Drawing.Point(220, 211);
			Row1BackColourButton.Name = "Row1BackColourButton";
			Row1BackColourButton.Size = new System.Drawing.Size(75, 23);
			Row1BackColourButton.TabIndex = 38;
			Row1BackColourButton.Text = "Color";
			Row1BackColourButton.UseVisualStyleBackColor = true;
			Row1BackColourButton.Click += new System.EventHandler(this.Row1BackColourButton_Click);
			// 
			// BoardBackColorButton
			// 
			BoardBackColorButton.Location = new System.Drawing.Point(220, 56);
			BoardBackColorButton.Name = "BoardBackColorButton";
			BoardBackColorButton.Size = new System.Drawing.Size(75, 23);
			BoardBackColorButton.TabIndex = 44;
			BoardBackColorButton.Text = "Color";
			BoardBackColorButton.UseVisualStyleBackColor = true;
			BoardBackColorButton.Click += new System.EventHandler(this.BoardBackColorButton_Click);
			// 
			// BoardBackColourLabel
			// 
			BoardBackColourLabel.AutoSize = true;
			BoardBackColourLabel.Location = new System.Drawing.Point(9, 61);
			BoardBackColourLabel.Name = "BoardBackColourLabel";
			BoardBackColourLabel.Size = new System.Drawing.Size(139, 13);
			BoardBackColourLabel.TabIndex = 45;
			BoardBackColourLabel.Text = "Board Heading Background";
			BoardBackColourLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CC_Group
			// 
			CC_Group.Controls.Add(this.CC_CancelledTFill);
			CC_Group.Controls.Add(this.CC_DelayedTFill);
			CC_Group.Controls.Add(this.CC_ArrivedTFill);
			CC_Group.Controls.Add(this.CC_DepartedTFill);
			CC_Group.Controls.Add(this.CC_BoardingTFill);
			CC_Group.Controls.Add(this.CC_CancelledLabel);
			CC_Group.Controls.Add(this.CC_CancelledSample);
			CC_Group.Controls.Add(this.CC_CancelledFillButton);
			CC_Group.Controls.Add(this.CC_CancelledTextButton);
			CC_Group.Controls.Add(this.CC_DelayedLabel);
			CC_Group.Controls.Add(this.CC_DelayedSample);
			CC_Group.Controls.Add(this.CC_DelayedFillButton);
			CC_Group.Controls.Add(this.CC_DelayedTextButton);
			CC_Group.Controls.Add(this.CC_ArrivedLabel);
			CC_Group.Controls.Add(this.CC_ArrivedSample);
			CC_Group.Controls.Add(this.CC_ArrivedFillButton);
			CC_Group.Controls.Add(this.CC_ArrivedTextButton);
			CC_Group.Controls.Add(this.CC_DepartedLabel);
			CC_Group.Controls.Add(this.CC_DepartedSample);
			CC_Group.Controls.Add(this.CC_DepartedFillButton);
			CC_Group.Controls.Add(this.CC_DepartedTextButton);
			CC_Group.Controls.Add(this.CC_BoardingLabel);
			CC_Group.Controls.Add(this.CC_BoardingSample);
			CC_Group.Controls.Add(this.CC_BoardingFillButton);
			CC_Group.Controls.Add(this.CC_BoardingTextButton);
			CC_Group.Controls.Add(this.CC_EnableControl);
			CC_Group.Location = new System.Drawing.Point(691, 16);
			CC_Group.Name = "CC_Group";
			CC_Group.Size = new System.Drawing.Size(230, 427);
			CC_Group.TabIndex = 83;
			CC_Group.TabStop = false;
			CC_Group.Text = "Context Colors";
			// 
			// CC_CancelledTFill
			// 
			CC_CancelledTFill.AutoSize = true;
			CC_CancelledTFill.Location = new System.Drawing.Point(126, 373);
			CC_CancelledTFill.Name = "CC_CancelledTFill";
			CC_CancelledTFill.Size = new System.Drawing.Size(98, 17);
			CC_CancelledTFill.TabIndex = 113;
			CC_CancelledTFill.Text = "Transparent Fill";
			CC_CancelledTFill.UseVisualStyleBackColor = true;
			CC_CancelledTFill.CheckedChanged += new System.EventHandler(this.CC_CancelledTFill_CheckedChanged);
			// 
			// CC_DelayedTFill
			// 
			CC_DelayedTFill.AutoSize = true;
			CC_DelayedTFill.Location = new System.Drawing.Point(126, 286);
			CC_DelayedTFill.Name = "CC_DelayedTFill";
			CC_DelayedTFill.Size = new System.Drawing.Size(98, 17);
			CC_DelayedTFill.TabIndex = 112;
			CC_DelayedTFill.Text = "Transparent Fill";
			CC_DelayedTFill.UseVisualStyleBackColor = true;
			CC_DelayedTFill.CheckedChanged += new System.EventHandler(this.CC_DelayedTFill_CheckedChanged);
			// 
			// CC_ArrivedTFill
			// 
			CC_ArrivedTFill.AutoSize = true;
			CC_ArrivedTFill.Location = new System.Drawing.Point(126, 204);
			CC_ArrivedTFill.Name = "CC_ArrivedTFill";
			CC_ArrivedTFill.Size = new System.Drawing.Size(98, 17);
			CC_ArrivedTFill.TabIndex = 111;
			CC_ArrivedTFill.Text = "Transparent Fill";
			CC_ArrivedTFill.UseVisualStyleBackColor = true;
			CC_ArrivedTFill.CheckedChanged += new System.EventHandler(this.CC_ArrivedTFill_CheckedChanged);
			// 
			// CC_DepartedTFill
			// 
			CC_DepartedTFill.AutoSize = true;
			CC_DepartedTFill.Location = new System.Drawing.Point(126, 125);
			CC_DepartedTFill.Name = "CC_DepartedTFill";
			CC_DepartedTFill.Size = new System.Drawing.Size(98, 17);
			CC_DepartedTFill.TabIndex = 110;
			CC_DepartedTFill.Text = "Transparent Fill";
			CC_DepartedTFill.UseVisualStyleBackColor = true;
			CC_DepartedTFill.CheckedChanged += new System.EventHandler(this.CC_DepartedTFill_CheckedChanged);
			// 
			// CC_BoardingTFill
			// 
			CC_BoardingTFill.AutoSize = true;
			CC_BoardingTFill.Location = new System.Drawing.Point(126, 51);
			CC_BoardingTFill.Name = "CC_BoardingTFill";
			CC_BoardingTFill.Size = new System.Drawing.Size(98, 17);
			CC_BoardingTFill.TabIndex = 109;
			CC_BoardingTFill.Text = "Transparent Fill";
			CC_BoardingTFill.UseVisualStyleBackColor = true;
			CC_BoardingTFill.CheckedChanged += new System.EventHandler(this.CC_BoardingTFill_CheckedChanged);
			// 
			// CC_CancelledLabel
			// 
			CC_CancelledLabel.AutoSize = true;
			CC_CancelledLabel.Location = new System.Drawing.Point(6, 374);
			CC_CancelledLabel.Name = "CC_CancelledLabel";
			CC_CancelledLabel.Size = new System.Drawing.Size(97, 13);
			CC_CancelledLabel.TabIndex = 107;
			CC_CancelledLabel.Text = "Canceled/Diverted";
			// 
			// CC_CancelledSample
			// 
			CC_CancelledSample.BackColor = System.Drawing.Color.Black;
			CC_CancelledSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)) );
			CC_CancelledSample.ForeColor = System.Drawing.Color.Yellow;
			CC_CancelledSample.Location = new System.Drawing.Point(6, 390);
			CC_CancelledSample.Name = "CC_CancelledSample";
			CC_CancelledSample.ReadOnly = true;
			CC_CancelledSample.Size = new System.Drawing.Size(65, 22);
			CC_CancelledSample.TabIndex = 106;
			CC_CancelledSample.Text = "Sample";
			CC_CancelledSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// CC_CancelledFillButton
			// 
			CC_CancelledFillButton.Location = new System.Drawing.Point(153, 390);
			CC_CancelledFillButton.Name = "CC_CancelledFillButton";
			CC_CancelledFillButton.Size = new System.Drawing.Size(70, 23);
			CC_CancelledFillButton.TabIndex = 105;
			CC_CancelledFillButton.Text = "Fill";
			CC_CancelledFillButton.UseVisualStyleBackColor = true;
			CC_CancelledFillButton.Click += new System.EventHandler(this.CC_CancelledFillButton_Click);
			// 
			// CC_CancelledTextButton
			// 
			CC_CancelledTextButton.Location = new System.Drawing.Point(77, 390);
			CC_CancelledTextButton.Name = "CC_CancelledTextButton";
			CC_CancelledTextButton.Size = new System.Drawing.Size(70, 23);
			CC_CancelledTextButton.TabIndex = 104;
			CC_CancelledTextButton.Text = "Text";
			CC_CancelledTextButton.UseVisualStyleBackColor = true;
			CC_CancelledTextButton.Click += new System.EventHandler(this.CC_CancelledTextButton_Click);
			// 
			// CC_DelayedLabel
			// 
			CC_DelayedLabel.AutoSize = true;
			CC_DelayedLabel.Location = new System.Drawing.Point(6, 287);
			CC_DelayedLabel.Name = "CC_DelayedLabel";
			CC_DelayedLabel.Size = new System.Drawing.Size(49, 13);
			CC_DelayedLabel.TabIndex = 99;
			CC_DelayedLabel.Text = "Delayed ";
			// 
			// CC_DelayedSample
			// 
			CC_DelayedSample.BackColor = System.Drawing.Color.Black;
			CC_DelayedSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)) );
			CC_DelayedSample.ForeColor = System.Drawing.Color.Yellow;
			CC_DelayedSample.Location = new System.Drawing.Point(6, 305);
			CC_DelayedSample.Name = "CC_DelayedSample";
			CC_DelayedSample.ReadOnly = true;
			CC_DelayedSample.Size = new System.Drawing.Size(65, 22);
			CC_DelayedSample.TabIndex = 98;
			CC_DelayedSample.Text = "Sample";
			CC_DelayedSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// CC_DelayedFillButton
			// 
			CC_DelayedFillButton.Location = new System.Drawing.Point(153, 305);
			CC_DelayedFillButton.Name = "CC_DelayedFillButton";
			CC_DelayedFillButton.Size = new System.Drawing.Size(70, 23);
			CC_DelayedFillButton.TabIndex = 97;
			CC_DelayedFillButton.Text = "Fill";
			CC_DelayedFillButton.UseVisualStyleBackColor = true;
			CC_DelayedFillButton.Click += new System.EventHandler(this.CC_DelayedFillButton_Click);
			// 
			// CC_DelayedTextButton
			// 
			CC_DelayedTextButton.Location = new System.Drawing.Point(77, 305);
			CC_DelayedTextButton.Name = "CC_DelayedTextButton";
			CC_DelayedTextButton.Size = new System.Drawing.Size(70, 23);
			CC_DelayedTextButton.TabIndex = 96;
			CC_DelayedTextButton.Text = "Text";
			CC_DelayedTextButton.UseVisualStyleBackColor = true;
			CC_DelayedTextButton.Click += new System.EventHandler(this.CC_DelayedTextButton_Click);
			// 
			// CC_ArrivedLabel
			// 
			CC_ArrivedLabel.AutoSize = true;
			CC_ArrivedLabel.Location = new System.Drawing.Point(6, 205);
			CC_ArrivedLabel.Name = "CC_ArrivedLabel";
			CC_ArrivedLabel.Size = new System.Drawing.Size(43, 13);
			CC_ArrivedLabel.TabIndex = 95;
			CC_ArrivedLabel.Text = "Arrived ";
			// 
			// CC_ArrivedSample
			// 
			CC_ArrivedSample.BackColor = System.Drawing.Color.Black;
			CC_ArrivedSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)) );
			CC_ArrivedSample.ForeColor = System.Drawing.Color.Yellow;
			CC_ArrivedSample.Location = new System.Drawing.Point(6, 225);
			CC_ArrivedSample.Name = "CC_ArrivedSample";
			CC_ArrivedSample.ReadOnly = true;
			CC_ArrivedSample.Size = new System.Drawing.Size(65, 22);
			CC_ArrivedSample.TabIndex = 94;
			CC_ArrivedSample.Text = "Sample";
			CC_ArrivedSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// CC_ArrivedFillButton
			// 
			CC_ArrivedFillButton.Location = new System.Drawing.Point(153, 225);
			CC_ArrivedFillButton.Name = "CC_ArrivedFillButton";
			CC_ArrivedFillButton.Size = new System.Drawing.Size(70, 23);
			CC_ArrivedFillButton.TabIndex = 93;
			CC_ArrivedFillButton.Text = "Fill";
			CC_ArrivedFillButton.UseVisualStyleBackColor = true;
			CC_ArrivedFillButton.Click += new System.EventHandler(this.CC_ArrivedFill_Click);
			// 
			// CC_ArrivedTextButton
			// 
			CC_ArrivedTextButton.Location = new System.Drawing.Point(77, 225);
			CC_ArrivedTextButton.Name = "CC_ArrivedTextButton";
			CC_ArrivedTextButton.Size = new System.Drawing.Size(70, 23);
			CC_ArrivedTextButton.TabIndex = 92;
			CC_ArrivedTextButton.Text = "Text";
			CC_ArrivedTextButton.UseVisualStyleBackColor = true;
			CC_ArrivedTextButton.Click += new System.EventHandler(this.CC_ArrivedText_Click);
			// 
			// CC_DepartedLabel
			// 
			CC_DepartedLabel.AutoSize = true;
			CC_DepartedLabel.Location = new System.Drawing.Point(6, 126);
			CC_DepartedLabel.Name = "CC_DepartedLabel";
			CC_DepartedLabel.Size = new System.Drawing.Size(77, 13);
			CC_DepartedLabel.TabIndex = 91;
			CC_DepartedLabel.Text = "Departed Gate";
			// 
			// CC_DepartedSample
			// 
			CC_DepartedSample.BackColor = System.Drawing.Color.Black;
			CC_DepartedSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)) );
			CC_DepartedSample.ForeColor = System.Drawing.Color.Yellow;
			CC_DepartedSample.Location = new System.Drawing.Point(6, 145);
			CC_DepartedSample.Name = "CC_DepartedSample";
			CC_DepartedSample.ReadOnly = true;
			CC_DepartedSample.Size = new System.Drawing.Size(65, 22);
			CC_DepartedSample.TabIndex = 90;
			CC_DepartedSample.Text = "Sample";
			CC_DepartedSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// CC_DepartedFillButton
			// 
			CC_DepartedFillButton.Location = new System.Drawing.Point(153, 145);
			CC_DepartedFillButton.Name = "CC_DepartedFillButton";
			CC_DepartedFillButton.Size = new System.Drawing.Size(70, 23);
			CC_DepartedFillButton.TabIndex = 89;
			CC_DepartedFillButton.Text = "Fill";
			CC_DepartedFillButton.UseVisualStyleBackColor = true;
			CC_DepartedFillButton.Click += new System.EventHandler(this.CC_DepartedFillButton_Click);
			// 
			// CC_DepartedTextButton
			// 
			CC_DepartedTextButton.Location = new System.Drawing.Point(77, 145);
			CC_DepartedTextButton.Name = "CC_DepartedTextButton";
			CC_DepartedTextButton.Size = new System.Drawing.Size(70, 23);
			CC_DepartedTextButton.TabIndex = 88;
			CC_DepartedTextButton.Text = "Text";
			CC_DepartedTextButton.UseVisualStyleBackColor = true;
			CC_DepartedTextButton.Click += new System.EventHandler(this.CC_DepartedTextButton_Click);
			// 
			// CC_BoardingLabel
			// 
			CC_BoardingLabel.AutoSize = true;
			CC_BoardingLabel.Location = new System.Drawing.Point(6, 51);
			CC_BoardingLabel.Name = "CC_BoardingLabel";
			CC_BoardingLabel.Size = new System.Drawing.Size(49, 13);
			CC_BoardingLabel.TabIndex = 87;
			CC_BoardingLabel.Text = "Boarding";
			// 
			// CC_BoardingSample
			// 
			CC_BoardingSample.BackColor = System.Drawing.Color.Black;
			CC_BoardingSample.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0)) );
			CC_BoardingSample.ForeColor = System.Drawing.Color.Yellow;
			CC_BoardingSample.Location = new System.Drawing.Point(6, 70);
			CC_BoardingSample.Name = "CC_BoardingSample";
			CC_BoardingSample.ReadOnly = true;
			CC_BoardingSample.Size = new System.Drawing.Size(65, 22);
			CC_BoardingSample.TabIndex = 86;
			CC_BoardingSample.Text = "Sample";
			CC_BoardingSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// CC_BoardingFillButton
			// 
			CC_BoardingFillButton.Location = new System.Drawing.Point(153, 70);
			CC_BoardingFillButton.Name = "CC_BoardingFillButton";
			CC_BoardingFillButton.Size = new System.Drawing.Size(70, 23);
			CC_BoardingFillButton.TabIndex = 85;
			CC_BoardingFillButton.Text = "Fill";
			CC_BoardingFillButton.UseVisualStyleBackColor = true;
			CC_BoardingFillButton.Click += new System.EventHandler(this.CC_BoardingFillButton_Click);
			// 
			// CC_BoardingTextButton
			// 
			CC_BoardingTextButton.Location = new System.Drawing.Point(77, 70);
			CC_BoardingTextButton.Name = "CC_BoardingTextButton";
			CC_BoardingTextButton.Size = new System.Drawing.Size(70, 23);
			CC_BoardingTextButton.TabIndex = 83;
			CC_BoardingTextButton.Text = "Text";
			CC_BoardingTextButton.UseVisualStyleBackColor = true;
			CC_BoardingTextButton.Click += new System.EventHandler(this.CC_BoardingTextButton_Click);
			// 
			// CC_EnableControl
			// 
			CC_EnableControl.AutoSize = true;
			CC_EnableControl.Location = new System.Drawing.Point(9, 19);
			CC_EnableControl.Name = "CC_EnableControl";
			CC_EnableControl.Size = new System.Drawing.Size(130, 17);
			CC_EnableControl.TabIndex = 81;
			CC_EnableControl.Text = "Enable Context Colors";
			CC_EnableControl.UseVisualStyleBackColor = true;
			CC_EnableControl.CheckedChanged += new System.EventHandler(this.CC_EnableControl_CheckedChanged);
			// 
			// UnsavedValuesLabel4
			// 
			UnsavedValuesLabel4.AutoSize = true;
			UnsavedValuesLabel4.Location = new System.Drawing.Point(56, 372);
			UnsavedValuesLabel4.Name = "UnsavedValuesLabel4";
			UnsavedValuesLabel4.Size = new System.Drawing.Size(153, 13);
			UnsavedValuesLabel4.TabIndex = 71;
			UnsavedValuesLabel4.Text = "Changes have not been saved";
			// 
			// UnsavedValuesLogo4
			// 
			UnsavedValuesLogo4.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo4.Image")));
			UnsavedValuesLogo4.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo4.InitialImage")));
			UnsavedValuesLogo4.Location = new System.Drawing.Point(6, 357);
			UnsavedValuesLogo4.Name = "UnsavedValuesLogo4";
			UnsavedValuesLogo4.Size = new System.Drawing.Size(44, 40);
			UnsavedValuesLogo4.TabIndex = 70;
			UnsavedValuesLogo4.TabStop = false;
			// 
			// ReconnectStateLabel4
			// 
			ReconnectStateLabel4.AutoSize = true;
			ReconnectStateLabel4.Location = new System.Drawing.Point(56, 416);
			ReconnectStateLabel4.Name = "ReconnectStateLabel4";
			ReconnectStateLabel4.Size = new System.Drawing.Size(350, 13);
		}
	}
}
