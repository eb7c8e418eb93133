using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PELRENIX.STB.Client
{
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {
        /// <summary>
        /// Finishes the Windows Behaviour group, then lays out the keystroke forwarding group, the
        /// tab control with its pages, and the Fonts, AI Views and Deployment tabs.
        /// </summary>
        void InitializeComponentPart5()
        {
            this.WindowsBehaviourGroup.Controls.Add(this.ScrollBarsControl);
            this.WindowsBehaviourGroup.Location = new System.Drawing.Point(6, 24);
            this.WindowsBehaviourGroup.Name = "WindowsBehaviourGroup";
            this.WindowsBehaviourGroup.Size = new System.Drawing.Size(320, 250);
            this.WindowsBehaviourGroup.TabIndex = 62;
            this.WindowsBehaviourGroup.TabStop = false;
            this.WindowsBehaviourGroup.Text = "Windows Behaviour";
            // 
            // AlwaysOnTopControl
            // 
            this.AlwaysOnTopControl.AutoSize = true;
            this.AlwaysOnTopControl.Location = new System.Drawing.Point(6, 20);
            this.AlwaysOnTopControl.Name = "AlwaysOnTopControl";
            this.AlwaysOnTopControl.Size = new System.Drawing.Size(200, 17);
            this.AlwaysOnTopControl.TabIndex = 201;
            this.AlwaysOnTopControl.Text = "Always on Top";
            this.AlwaysOnTopControl.UseVisualStyleBackColor = true;
            this.AlwaysOnTopControl.CheckedChanged += new System.EventHandler(this.AlwaysOnTopControl_CheckedChanged);
            // 
            // ScrollBarsControl
            // 
            this.ScrollBarsControl.AutoSize = true;
            this.ScrollBarsControl.Location = new System.Drawing.Point(6, 43);
            this.ScrollBarsControl.Name = "ScrollBarsControl";
            this.ScrollBarsControl.Size = new System.Drawing.Size(200, 17);
            this.ScrollBarsControl.TabIndex = 202;
            this.ScrollBarsControl.Text = "Show Scroll Bars";
            this.ScrollBarsControl.UseVisualStyleBackColor = true;
            this.ScrollBarsControl.CheckedChanged += new System.EventHandler(this.ScrollBarsControl_CheckedChanged);
            // 
            // FoldToUpperControl
            // 
            this.FoldToUpperControl.AutoSize = true;
            this.FoldToUpperControl.Location = new System.Drawing.Point(6, 66);
            this.FoldToUpperControl.Name = "FoldToUpperControl";
            this.FoldToUpperControl.Size = new System.Drawing.Size(200, 17);
            this.FoldToUpperControl.TabIndex = 203;
            this.FoldToUpperControl.Text = "Hide menu bar on level change";
            this.FoldToUpperControl.UseVisualStyleBackColor = true;
            this.FoldToUpperControl.CheckedChanged += new System.EventHandler(this.FoldToUpperControl_CheckedChanged);
            // 
            // AutoConnectControl
            // 
            this.AutoConnectControl.AutoSize = true;
            this.AutoConnectControl.Location = new System.Drawing.Point(6, 89);
            this.AutoConnectControl.Name = "AutoConnectControl";
            this.AutoConnectControl.Size = new System.Drawing.Size(200, 17);
            this.AutoConnectControl.TabIndex = 204;
            this.AutoConnectControl.Text = "Connect to the simulator on start-up";
            this.AutoConnectControl.UseVisualStyleBackColor = true;
            this.AutoConnectControl.CheckedChanged += new System.EventHandler(this.AutoConnectControl_CheckedChanged);
            // 
            // AutoLayoutCtrl
            // 
            this.AutoLayoutCtrl.AutoSize = true;
            this.AutoLayoutCtrl.Location = new System.Drawing.Point(6, 112);
            this.AutoLayoutCtrl.Name = "AutoLayoutCtrl";
            this.AutoLayoutCtrl.Size = new System.Drawing.Size(200, 17);
            this.AutoLayoutCtrl.TabIndex = 205;
            this.AutoLayoutCtrl.Text = "Automatic layout";
            this.AutoLayoutCtrl.UseVisualStyleBackColor = true;
            this.AutoLayoutCtrl.CheckedChanged += new System.EventHandler(this.AutoLayoutCtrl_CheckedChanged);
            // 
            // LanguageControlLabel
            // 
            this.LanguageControlLabel.AutoSize = true;
            this.LanguageControlLabel.Location = new System.Drawing.Point(6, 143);
            this.LanguageControlLabel.Name = "LanguageControlLabel";
            this.LanguageControlLabel.Size = new System.Drawing.Size(55, 13);
            this.LanguageControlLabel.TabIndex = 206;
            this.LanguageControlLabel.Text = "Language";
            // 
            // LanguageControl
            // 
            this.LanguageControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LanguageControl.FormattingEnabled = true;
            this.LanguageControl.Location = new System.Drawing.Point(100, 140);
            this.LanguageControl.Name = "LanguageControl";
            this.LanguageControl.Size = new System.Drawing.Size(150, 21);
            this.LanguageControl.TabIndex = 207;
            this.LanguageControl.SelectedIndexChanged += new System.EventHandler(this.LanguageControl_SelectedIndexChanged);
            // 
            // TransparencyLabel
            // 
            this.TransparencyLabel.AutoSize = true;
            this.TransparencyLabel.Location = new System.Drawing.Point(6, 175);
            this.TransparencyLabel.Name = "TransparencyLabel";
            this.TransparencyLabel.Size = new System.Drawing.Size(60, 13);
            this.TransparencyLabel.TabIndex = 208;
            this.TransparencyLabel.Text = "Opacity (%)";
            // 
            // TransparencySlider
            // 
            this.TransparencySlider.LargeChange = 10;
            this.TransparencySlider.Location = new System.Drawing.Point(6, 191);
            this.TransparencySlider.Maximum = 100;
            this.TransparencySlider.Minimum = 10;
            this.TransparencySlider.Name = "TransparencySlider";
            this.TransparencySlider.Size = new System.Drawing.Size(300, 45);
            this.TransparencySlider.SmallChange = 5;
            this.TransparencySlider.TabIndex = 209;
            this.TransparencySlider.TickFrequency = 10;
            this.TransparencySlider.Value = 100;
            this.TransparencySlider.ValueChanged += new System.EventHandler(this.TransparencySlider_ValueChanged);
            // 
            // FSKeystrokeForwardingGroup
            // 
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSPreviousKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSPreviousKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSNextKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSNextKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSArrivalsKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSArrivalsKeyControl);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSDeparturesKeyLabel);
            this.FSKeystrokeForwardingGroup.Controls.Add(this.FSDeparturesKeyControl);
            this.FSKeystrokeForwardingGroup.Location = new System.Drawing.Point(340, 24);
            this.FSKeystrokeForwardingGroup.Name = "FSKeystrokeForwardingGroup";
            this.FSKeystrokeForwardingGroup.Size = new System.Drawing.Size(310, 150);
            this.FSKeystrokeForwardingGroup.TabIndex = 210;
            this.FSKeystrokeForwardingGroup.TabStop = false;
            this.FSKeystrokeForwardingGroup.Text = "Forward Simulator Keystrokes";
            // 
            // FSPreviousKeyLabel
            // 
            this.FSPreviousKeyLabel.AutoSize = true;
            this.FSPreviousKeyLabel.Location = new System.Drawing.Point(6, 27);
            this.FSPreviousKeyLabel.Name = "FSPreviousKeyLabel";
            this.FSPreviousKeyLabel.Size = new System.Drawing.Size(60, 13);
            this.FSPreviousKeyLabel.TabIndex = 211;
            this.FSPreviousKeyLabel.Text = "Previous";
            // 
            // FSPreviousKeyControl
            // 
            this.FSPreviousKeyControl.Location = new System.Drawing.Point(120, 22);
            this.FSPreviousKeyControl.Multiline = false;
            this.FSPreviousKeyControl.Name = "FSPreviousKeyControl";
            this.FSPreviousKeyControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.FSPreviousKeyControl.Size = new System.Drawing.Size(100, 23);
            this.FSPreviousKeyControl.TabIndex = 212;
            this.FSPreviousKeyControl.Text = "";
            this.FSPreviousKeyControl.TextChanged += new System.EventHandler(this.FSPreviousKeyControl_TextChanged);
            // 
            // FSNextKeyLabel
            // 
            this.FSNextKeyLabel.AutoSize = true;
            this.FSNextKeyLabel.Location = new System.Drawing.Point(6, 57);
            this.FSNextKeyLabel.Name = "FSNextKeyLabel";
            this.FSNextKeyLabel.Size = new System.Drawing.Size(60, 13);
            this.FSNextKeyLabel.TabIndex = 213;
            this.FSNextKeyLabel.Text = "Next";
            // 
            // FSNextKeyControl
            // 
            this.FSNextKeyControl.Location = new System.Drawing.Point(120, 52);
            this.FSNextKeyControl.Multiline = false;
            this.FSNextKeyControl.Name = "FSNextKeyControl";
            this.FSNextKeyControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.FSNextKeyControl.Size = new System.Drawing.Size(100, 23);
            this.FSNextKeyControl.TabIndex = 214;
            this.FSNextKeyControl.Text = "";
            this.FSNextKeyControl.TextChanged += new System.EventHandler(this.FSNextKeyControl_TextChanged);
            // 
            // FSArrivalsKeyLabel
            // 
            this.FSArrivalsKeyLabel.AutoSize = true;
            this.FSArrivalsKeyLabel.Location = new System.Drawing.Point(6, 87);
            this.FSArrivalsKeyLabel.Name = "FSArrivalsKeyLabel";
            this.FSArrivalsKeyLabel.Size = new System.Drawing.Size(60, 13);
            this.FSArrivalsKeyLabel.TabIndex = 215;
            this.FSArrivalsKeyLabel.Text = "Arrivals";
            // 
            // FSArrivalsKeyControl
            // 
            this.FSArrivalsKeyControl.Location = new System.Drawing.Point(120, 82);
            this.FSArrivalsKeyControl.Multiline = false;
            this.FSArrivalsKeyControl.Name = "FSArrivalsKeyControl";
            this.FSArrivalsKeyControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.FSArrivalsKeyControl.Size = new System.Drawing.Size(100, 23);
            this.FSArrivalsKeyControl.TabIndex = 216;
            this.FSArrivalsKeyControl.Text = "";
            this.FSArrivalsKeyControl.TextChanged += new System.EventHandler(this.FSArrivalsKeyControl_TextChanged);
            // 
            // FSDeparturesKeyLabel
            // 
            this.FSDeparturesKeyLabel.AutoSize = true;
            this.FSDeparturesKeyLabel.Location = new System.Drawing.Point(6, 117);
            this.FSDeparturesKeyLabel.Name = "FSDeparturesKeyLabel";
            this.FSDeparturesKeyLabel.Size = new System.Drawing.Size(60, 13);
            this.FSDeparturesKeyLabel.TabIndex = 217;
            this.FSDeparturesKeyLabel.Text = "Departures";
            // 
            // FSDeparturesKeyControl
            // 
            this.FSDeparturesKeyControl.Location = new System.Drawing.Point(120, 112);
            this.FSDeparturesKeyControl.Multiline = false;
            this.FSDeparturesKeyControl.Name = "FSDeparturesKeyControl";
            this.FSDeparturesKeyControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.FSDeparturesKeyControl.Size = new System.Drawing.Size(100, 23);
            this.FSDeparturesKeyControl.TabIndex = 218;
            this.FSDeparturesKeyControl.Text = "";
            this.FSDeparturesKeyControl.TextChanged += new System.EventHandler(this.FSDeparturesKeyControl_TextChanged);
            // 
            // SettingsControl
            // 
            this.SettingsControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SettingsControl.Controls.Add(this.StatisticsTab);
            this.SettingsControl.Controls.Add(this.CommandsTab);
            this.SettingsControl.Controls.Add(this.DataInterpretationTab);
            this.SettingsControl.Controls.Add(this.LogosTab);
            this.SettingsControl.Controls.Add(this.ObjectsTab);
            this.SettingsControl.Controls.Add(this.ColoursTab);
            this.SettingsControl.Controls.Add(this.ColumnsTab);
            this.SettingsControl.Controls.Add(this.ControlTab);
            this.SettingsControl.Controls.Add(this.FontsTab);
            this.SettingsControl.Controls.Add(this.AiViewsTab);
            this.SettingsControl.Controls.Add(this.DeploymentTab);
            this.SettingsControl.Location = new System.Drawing.Point(10, 6);
            this.SettingsControl.Name = "SettingsControl";
            this.SettingsControl.SelectedIndex = 0;
            this.SettingsControl.Size = new System.Drawing.Size(946, 488);
            this.SettingsControl.TabIndex = 100;
            // 
            // FontsTab
            // 
            this.FontsTab.AutoScroll = true;
            this.FontsTab.Controls.Add(this.RowTextControlLabel);
            this.FontsTab.Controls.Add(this.RowTextFontControl);
            this.FontsTab.Controls.Add(this.RowTextFontButton);
            this.FontsTab.Controls.Add(this.ColumnHeadingTextControlLabel);
            this.FontsTab.Controls.Add(this.ColumnHeadingFontControl);
            this.FontsTab.Controls.Add(this.ColumnHeadingFontButton);
            this.FontsTab.Controls.Add(this.BoardHeadingTextControlLabel);
            this.FontsTab.Controls.Add(this.BoardHeadingFontControl);
            this.FontsTab.Controls.Add(this.BoardHeadingFontButton);
            this.FontsTab.Controls.Add(this.RadioAndIndicatorsLabel);
            this.FontsTab.Controls.Add(this.RadioAndIndicatorsFontControl);
            this.FontsTab.Controls.Add(this.RadioAndIndicatorsFontButton);
            this.FontsTab.Controls.Add(this.FSDateFontLabel);
            this.FontsTab.Controls.Add(this.FSDateFontCtrl);
            this.FontsTab.Controls.Add(this.FSDateFontButton);
            this.FontsTab.Controls.Add(this.label4);
            this.FontsTab.Controls.Add(this.FSTimeFontCtrl);
            this.FontsTab.Controls.Add(this.FSTimeFontButton);
            this.FontsTab.Controls.Add(this.AirportFontLabel);
            this.FontsTab.Controls.Add(this.AirportFontControl);
            this.FontsTab.Controls.Add(this.AirportFontButton);
            this.FontsTab.Controls.Add(this.label5);
            this.FontsTab.Controls.Add(this.MsgBoxFontCtrl);
            this.FontsTab.Controls.Add(this.MsgBoxFontButton);
            this.FontsTab.Controls.Add(this.AirportSampleLabel);
            this.FontsTab.Controls.Add(this.AirportSampleCtrl);
            this.FontsTab.Controls.Add(this.UnsavedValuesLabel20);
            this.FontsTab.Controls.Add(this.UnsavedValuesLogo20);
            this.FontsTab.Controls.Add(this.ReconnectStateLabel20);
            this.FontsTab.Controls.Add(this.ReconnectStateLogo20);
            this.FontsTab.Location = new System.Drawing.Point(4, 22);
            this.FontsTab.Name = "FontsTab";
            this.FontsTab.Padding = new System.Windows.Forms.Padding(3);
            this.FontsTab.Size = new System.Drawing.Size(938, 462);
            this.FontsTab.TabIndex = 9;
            this.FontsTab.Text = "Fonts";
            this.FontsTab.UseVisualStyleBackColor = true;
            // 
            // RowTextControlLabel
            // 
            this.RowTextControlLabel.AutoSize = true;
            this.RowTextControlLabel.Location = new System.Drawing.Point(6, 28);
            this.RowTextControlLabel.Name = "RowTextControlLabel";
            this.RowTextControlLabel.Size = new System.Drawing.Size(150, 13);
            this.RowTextControlLabel.TabIndex = 219;
            this.RowTextControlLabel.Text = "Row Text";
            // 
            // RowTextFontControl
            // 
            this.RowTextFontControl.Location = new System.Drawing.Point(200, 24);
            this.RowTextFontControl.Multiline = false;
            this.RowTextFontControl.Name = "RowTextFontControl";
            this.RowTextFontControl.ReadOnly = true;
            this.RowTextFontControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.RowTextFontControl.Size = new System.Drawing.Size(400, 23);
            this.RowTextFontControl.TabIndex = 220;
            this.RowTextFontControl.Text = "";
            // 
            // RowTextFontButton
            // 
            this.RowTextFontButton.Location = new System.Drawing.Point(610, 24);
            this.RowTextFontButton.Name = "RowTextFontButton";
            this.RowTextFontButton.Size = new System.Drawing.Size(75, 23);
            this.RowTextFontButton.TabIndex = 221;
            this.RowTextFontButton.Text = "Font";
            this.RowTextFontButton.UseVisualStyleBackColor = true;
            this.RowTextFontButton.Click += new System.EventHandler(this.RowTextFontButton_Click);
            // 
            // ColumnHeadingTextControlLabel
            // 
            this.ColumnHeadingTextControlLabel.AutoSize = true;
            this.ColumnHeadingTextControlLabel.Location = new System.Drawing.Point(6, 60);
            this.ColumnHeadingTextControlLabel.Name = "ColumnHeadingTextControlLabel";
            this.ColumnHeadingTextControlLabel.Size = new System.Drawing.Size(150, 13);
            this.ColumnHeadingTextControlLabel.TabIndex = 222;
            this.ColumnHeadingTextControlLabel.Text = "Column Headings";
            // 
            // ColumnHeadingFontControl
            // 
            this.ColumnHeadingFontControl.Location = new System.Drawing.Point(200, 56);
            this.ColumnHeadingFontControl.Multiline = false;
            this.ColumnHeadingFontControl.Name = "ColumnHeadingFontControl";
            this.ColumnHeadingFontControl.ReadOnly = true;
            this.ColumnHeadingFontControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.ColumnHeadingFontControl.Size = new System.Drawing.Size(400, 23);
            this.ColumnHeadingFontControl.TabIndex = 223;
            this.ColumnHeadingFontControl.Text = "";
            // 
            // ColumnHeadingFontButton
            // 
            this.ColumnHeadingFontButton.Location = new System.Drawing.Point(610, 56);
            this.ColumnHeadingFontButton.Name = "ColumnHeadingFontButton";
            this.ColumnHeadingFontButton.Size = new System.Drawing.Size(75, 23);
            this.ColumnHeadingFontButton.TabIndex = 224;
            this.ColumnHeadingFontButton.Text = "Font";
            this.ColumnHeadingFontButton.UseVisualStyleBackColor = true;
            this.ColumnHeadingFontButton.Click += new System.EventHandler(this.ColumnHeadingFontButton_Click);
            // 
            // BoardHeadingTextControlLabel
            // 
            this.BoardHeadingTextControlLabel.AutoSize = true;
            this.BoardHeadingTextControlLabel.Location = new System.Drawing.Point(6, 92);
            this.BoardHeadingTextControlLabel.Name = "BoardHeadingTextControlLabel";
            this.BoardHeadingTextControlLabel.Size = new System.Drawing.Size(150, 13);
            this.BoardHeadingTextControlLabel.TabIndex = 225;
            this.BoardHeadingTextControlLabel.Text = "Board Heading";
            // 
            // BoardHeadingFontControl
            // 
            this.BoardHeadingFontControl.Location = new System.Drawing.Point(200, 88);
            this.BoardHeadingFontControl.Multiline = false;
            this.BoardHeadingFontControl.Name = "BoardHeadingFontControl";
            this.BoardHeadingFontControl.ReadOnly = true;
            this.BoardHeadingFontControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.BoardHeadingFontControl.Size = new System.Drawing.Size(400, 23);
            this.BoardHeadingFontControl.TabIndex = 226;
            this.BoardHeadingFontControl.Text = "";
            // 
            // BoardHeadingFontButton
            // 
            this.BoardHeadingFontButton.Location = new System.Drawing.Point(610, 88);
            this.BoardHeadingFontButton.Name = "BoardHeadingFontButton";
            this.BoardHeadingFontButton.Size = new System.Drawing.Size(75, 23);
            this.BoardHeadingFontButton.TabIndex = 227;
            this.BoardHeadingFontButton.Text = "Font";
            this.BoardHeadingFontButton.UseVisualStyleBackColor = true;
            this.BoardHeadingFontButton.Click += new System.EventHandler(this.BoardHeadingFontButton_Click);
            // 
            // RadioAndIndicatorsLabel
            // 
            this.RadioAndIndicatorsLabel.AutoSize = true;
            this.RadioAndIndicatorsLabel.Location = new System.Drawing.Point(6, 124);
            this.RadioAndIndicatorsLabel.Name = "RadioAndIndicatorsLabel";
            this.RadioAndIndicatorsLabel.Size = new System.Drawing.Size(150, 13);
            this.RadioAndIndicatorsLabel.TabIndex = 228;
            this.RadioAndIndicatorsLabel.Text = "Radio and Indicators";
            // 
            // RadioAndIndicatorsFontControl
            // 
            this.RadioAndIndicatorsFontControl.Location = new System.Drawing.Point(200, 120);
            this.RadioAndIndicatorsFontControl.Multiline = false;
            this.RadioAndIndicatorsFontControl.Name = "RadioAndIndicatorsFontControl";
            this.RadioAndIndicatorsFontControl.ReadOnly = true;
            this.RadioAndIndicatorsFontControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.RadioAndIndicatorsFontControl.Size = new System.Drawing.Size(400, 23);
            this.RadioAndIndicatorsFontControl.TabIndex = 229;
            this.RadioAndIndicatorsFontControl.Text = "";
            // 
            // RadioAndIndicatorsFontButton
            // 
            this.RadioAndIndicatorsFontButton.Location = new System.Drawing.Point(610, 120);
            this.RadioAndIndicatorsFontButton.Name = "RadioAndIndicatorsFontButton";
            this.RadioAndIndicatorsFontButton.Size = new System.Drawing.Size(75, 23);
            this.RadioAndIndicatorsFontButton.TabIndex = 230;
            this.RadioAndIndicatorsFontButton.Text = "Font";
            this.RadioAndIndicatorsFontButton.UseVisualStyleBackColor = true;
            this.RadioAndIndicatorsFontButton.Click += new System.EventHandler(this.RadioAndIndicatorsFontButton_Click);
            // 
            // FSDateFontLabel
            // 
            this.FSDateFontLabel.AutoSize = true;
            this.FSDateFontLabel.Location = new System.Drawing.Point(6, 156);
            this.FSDateFontLabel.Name = "FSDateFontLabel";
            this.FSDateFontLabel.Size = new System.Drawing.Size(150, 13);
            this.FSDateFontLabel.TabIndex = 231;
            this.FSDateFontLabel.Text = "Simulator Date";
            // 
            // FSDateFontCtrl
            // 
            this.FSDateFontCtrl.Location = new System.Drawing.Point(200, 152);
            this.FSDateFontCtrl.Multiline = false;
            this.FSDateFontCtrl.Name = "FSDateFontCtrl";
            this.FSDateFontCtrl.ReadOnly = true;
            this.FSDateFontCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.FSDateFontCtrl.Size = new System.Drawing.Size(400, 23);
            this.FSDateFontCtrl.TabIndex = 232;
            this.FSDateFontCtrl.Text = "";
            // 
            // FSDateFontButton
            // 
            this.FSDateFontButton.Location = new System.Drawing.Point(610, 152);
            this.FSDateFontButton.Name = "FSDateFontButton";
            this.FSDateFontButton.Size = new System.Drawing.Size(75, 23);
            this.FSDateFontButton.TabIndex = 233;
            this.FSDateFontButton.Text = "Font";
            this.FSDateFontButton.UseVisualStyleBackColor = true;
            this.FSDateFontButton.Click += new System.EventHandler(this.FSDateFontButton_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 188);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(150, 13);
            this.label4.TabIndex = 234;
            this.label4.Text = "Simulator Time";
            // 
            // FSTimeFontCtrl
            // 
            this.FSTimeFontCtrl.Location = new System.Drawing.Point(200, 184);
            this.FSTimeFontCtrl.Multiline = false;
            this.FSTimeFontCtrl.Name = "FSTimeFontCtrl";
            this.FSTimeFontCtrl.ReadOnly = true;
            this.FSTimeFontCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.FSTimeFontCtrl.Size = new System.Drawing.Size(400, 23);
            this.FSTimeFontCtrl.TabIndex = 235;
            this.FSTimeFontCtrl.Text = "";
            // 
            // FSTimeFontButton
            // 
            this.FSTimeFontButton.Location = new System.Drawing.Point(610, 184);
            this.FSTimeFontButton.Name = "FSTimeFontButton";
            this.FSTimeFontButton.Size = new System.Drawing.Size(75, 23);
            this.FSTimeFontButton.TabIndex = 236;
            this.FSTimeFontButton.Text = "Font";
            this.FSTimeFontButton.UseVisualStyleBackColor = true;
            this.FSTimeFontButton.Click += new System.EventHandler(this.FSTimeFontButton_Click);
            // 
            // AirportFontLabel
            // 
            this.AirportFontLabel.AutoSize = true;
            this.AirportFontLabel.Location = new System.Drawing.Point(6, 220);
            this.AirportFontLabel.Name = "AirportFontLabel";
            this.AirportFontLabel.Size = new System.Drawing.Size(150, 13);
            this.AirportFontLabel.TabIndex = 237;
            this.AirportFontLabel.Text = "Airport Selection";
            // 
            // AirportFontControl
            // 
            this.AirportFontControl.Location = new System.Drawing.Point(200, 216);
            this.AirportFontControl.Multiline = false;
            this.AirportFontControl.Name = "AirportFontControl";
            this.AirportFontControl.ReadOnly = true;
            this.AirportFontControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.AirportFontControl.Size = new System.Drawing.Size(400, 23);
            this.AirportFontControl.TabIndex = 238;
            this.AirportFontControl.Text = "";
            // 
            // AirportFontButton
            // 
            this.AirportFontButton.Location = new System.Drawing.Point(610, 216);
            this.AirportFontButton.Name = "AirportFontButton";
            this.AirportFontButton.Size = new System.Drawing.Size(75, 23);
            this.AirportFontButton.TabIndex = 239;
            this.AirportFontButton.Text = "Font";
            this.AirportFontButton.UseVisualStyleBackColor = true;
            this.AirportFontButton.Click += new System.EventHandler(this.AirportFontButton_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 252);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(150, 13);
            this.label5.TabIndex = 240;
            this.label5.Text = "Message Boxes";
            // 
            // MsgBoxFontCtrl
            // 
            this.MsgBoxFontCtrl.Location = new System.Drawing.Point(200, 248);
            this.MsgBoxFontCtrl.Multiline = false;
            this.MsgBoxFontCtrl.Name = "MsgBoxFontCtrl";
            this.MsgBoxFontCtrl.ReadOnly = true;
            this.MsgBoxFontCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.MsgBoxFontCtrl.Size = new System.Drawing.Size(400, 23);
            this.MsgBoxFontCtrl.TabIndex = 241;
            this.MsgBoxFontCtrl.Text = "";
            // 
            // MsgBoxFontButton
            // 
            this.MsgBoxFontButton.Location = new System.Drawing.Point(610, 248);
            this.MsgBoxFontButton.Name = "MsgBoxFontButton";
            this.MsgBoxFontButton.Size = new System.Drawing.Size(75, 23);
            this.MsgBoxFontButton.TabIndex = 242;
            this.MsgBoxFontButton.Text = "Font";
            this.MsgBoxFontButton.UseVisualStyleBackColor = true;
            this.MsgBoxFontButton.Click += new System.EventHandler(this.MsgBoxFontButton_Click);
            // 
            // AirportSampleLabel
            // 
            this.AirportSampleLabel.AutoSize = true;
            this.AirportSampleLabel.Location = new System.Drawing.Point(6, 284);
            this.AirportSampleLabel.Name = "AirportSampleLabel";
            this.AirportSampleLabel.Size = new System.Drawing.Size(150, 13);
            this.AirportSampleLabel.TabIndex = 243;
            this.AirportSampleLabel.Text = "Airport Sample Text";
            // 
            // AirportSampleCtrl
            // 
            this.AirportSampleCtrl.Location = new System.Drawing.Point(200, 280);
            this.AirportSampleCtrl.Multiline = false;
            this.AirportSampleCtrl.Name = "AirportSampleCtrl";
            this.AirportSampleCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.AirportSampleCtrl.Size = new System.Drawing.Size(400, 23);
            this.AirportSampleCtrl.TabIndex = 244;
            this.AirportSampleCtrl.Text = "";
            this.AirportSampleCtrl.TextChanged += new System.EventHandler(this.AirportSampleCtrl_TextChanged);
            // 
            // UnsavedValuesLabel20
            // 
            this.UnsavedValuesLabel20.AutoSize = true;
            this.UnsavedValuesLabel20.Location = new System.Drawing.Point(56, 372);
            this.UnsavedValuesLabel20.Name = "UnsavedValuesLabel20";
            this.UnsavedValuesLabel20.Size = new System.Drawing.Size(153, 13);
            this.UnsavedValuesLabel20.TabIndex = 245;
            this.UnsavedValuesLabel20.Text = "Changes have not been saved";
            this.UnsavedValuesLabel20.Visible = false;
            // 
            // UnsavedValuesLogo20
            // 
            this.UnsavedValuesLogo20.Location = new System.Drawing.Point(6, 357);
            this.UnsavedValuesLogo20.Name = "UnsavedValuesLogo20";
            this.UnsavedValuesLogo20.Size = new System.Drawing.Size(44, 40);
            this.UnsavedValuesLogo20.TabIndex = 246;
            this.UnsavedValuesLogo20.TabStop = false;
            this.UnsavedValuesLogo20.Visible = false;
            // 
            // ReconnectStateLabel20
            // 
            this.ReconnectStateLabel20.AutoSize = true;
            this.ReconnectStateLabel20.Location = new System.Drawing.Point(56, 416);
            this.ReconnectStateLabel20.Name = "ReconnectStateLabel20";
            this.ReconnectStateLabel20.Size = new System.Drawing.Size(350, 13);
            this.ReconnectStateLabel20.TabIndex = 247;
            this.ReconnectStateLabel20.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            this.ReconnectStateLabel20.Visible = false;
            // 
            // ReconnectStateLogo20
            // 
            this.ReconnectStateLogo20.Location = new System.Drawing.Point(6, 403);
            this.ReconnectStateLogo20.Name = "ReconnectStateLogo20";
            this.ReconnectStateLogo20.Size = new System.Drawing.Size(44, 40);
            this.ReconnectStateLogo20.TabIndex = 248;
            this.ReconnectStateLogo20.TabStop = false;
            this.ReconnectStateLogo20.Visible = false;
            // 
            // AiViewsTab
            // 
            this.AiViewsTab.AutoScroll = true;
            this.AiViewsTab.Controls.Add(this.groupBox2);
            this.AiViewsTab.Controls.Add(this.AiViewsSimKeys);
            this.AiViewsTab.Controls.Add(this.groupBox4);
            this.AiViewsTab.Controls.Add(this.RestartFSLabel1);
            this.AiViewsTab.Controls.Add(this.RestartFSIcon1);
            this.AiViewsTab.Controls.Add(this.UnsavedValuesLabel10);
            this.AiViewsTab.Controls.Add(this.UnsavedValuesLogo10);
            this.AiViewsTab.Controls.Add(this.ReconnectStateLabel10);
            this.AiViewsTab.Controls.Add(this.ReconnectStateLogo10);
            this.AiViewsTab.Location = new System.Drawing.Point(4, 22);
            this.AiViewsTab.Name = "AiViewsTab";
            this.AiViewsTab.Padding = new System.Windows.Forms.Padding(3);
            this.AiViewsTab.Size = new System.Drawing.Size(938, 462);
            this.AiViewsTab.TabIndex = 10;
            this.AiViewsTab.Text = "AI Views";
            this.AiViewsTab.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FollowAndShadowViewLabel);
            this.groupBox2.Controls.Add(this.FollowAndShadowViewCtrl);
            this.groupBox2.Controls.Add(this.SwitchOnShadowControl);
            this.groupBox2.Location = new System.Drawing.Point(6, 24);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(430, 100);
            this.groupBox2.TabIndex = 249;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Follow and Shadow AI";
            // 
            // FollowAndShadowViewLabel
            // 
            this.FollowAndShadowViewLabel.AutoSize = true;
            this.FollowAndShadowViewLabel.Location = new System.Drawing.Point(6, 28);
            this.FollowAndShadowViewLabel.Name = "FollowAndShadowViewLabel";
            this.FollowAndShadowViewLabel.Size = new System.Drawing.Size(100, 13);
            this.FollowAndShadowViewLabel.TabIndex = 250;
            this.FollowAndShadowViewLabel.Text = "View to switch to";
            // 
            // FollowAndShadowViewCtrl
            // 
            this.FollowAndShadowViewCtrl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FollowAndShadowViewCtrl.FormattingEnabled = true;
            this.FollowAndShadowViewCtrl.Location = new System.Drawing.Point(150, 25);
            this.FollowAndShadowViewCtrl.Name = "FollowAndShadowViewCtrl";
            this.FollowAndShadowViewCtrl.Size = new System.Drawing.Size(250, 21);
            this.FollowAndShadowViewCtrl.TabIndex = 251;
            this.FollowAndShadowViewCtrl.SelectedIndexChanged += new System.EventHandler(this.FollowAndShadowViewCtrl_SelectedIndexChanged);
            // 
            // SwitchOnShadowControl
            // 
            this.SwitchOnShadowControl.AutoSize = true;
            this.SwitchOnShadowControl.Location = new System.Drawing.Point(6, 60);
            this.SwitchOnShadowControl.Name = "SwitchOnShadowControl";
            this.SwitchOnShadowControl.Size = new System.Drawing.Size(200, 17);
            this.SwitchOnShadowControl.TabIndex = 252;
            this.SwitchOnShadowControl.Text = "Switch view when Shadow AI starts";
            this.SwitchOnShadowControl.UseVisualStyleBackColor = true;
            this.SwitchOnShadowControl.CheckedChanged += new System.EventHandler(this.SwitchOnShadowControl_CheckedChanged);
            // 
            // AiViewsSimKeys
            // 
            this.AiViewsSimKeys.Controls.Add(this.EnableStbObserverCtrl);
            this.AiViewsSimKeys.Controls.Add(this.AiObsZoomInKeyLabel);
            this.AiViewsSimKeys.Controls.Add(this.StbObsZoomInKeyCtrl);
            this.AiViewsSimKeys.Controls.Add(this.AiObsZoomOutKeyLabel);
            this.AiViewsSimKeys.Controls.Add(this.StbObsZoomOutKeyCtrl);
            this.AiViewsSimKeys.Controls.Add(this.StbObsToggleKeyLabel);
            this.AiViewsSimKeys.Controls.Add(this.StbObsToggleKeyCtrl);
            this.AiViewsSimKeys.Location = new System.Drawing.Point(6, 140);
            this.AiViewsSimKeys.Name = "AiViewsSimKeys";
            this.AiViewsSimKeys.Size = new System.Drawing.Size(430, 140);
            this.AiViewsSimKeys.TabIndex = 253;
            this.AiViewsSimKeys.TabStop = false;
            this.AiViewsSimKeys.Text = "STB AI Observer";
            // 
            // EnableStbObserverCtrl
            // 
            this.EnableStbObserverCtrl.AutoSize = true;
            this.EnableStbObserverCtrl.Location = new System.Drawing.Point(6, 20);
            this.EnableStbObserverCtrl.Name = "EnableStbObserverCtrl";
            this.EnableStbObserverCtrl.Size = new System.Drawing.Size(200, 17);
            this.EnableStbObserverCtrl.TabIndex = 254;
            this.EnableStbObserverCtrl.Text = "Enable the STB AI Observer";
            this.EnableStbObserverCtrl.UseVisualStyleBackColor = true;
            this.EnableStbObserverCtrl.CheckedChanged += new System.EventHandler(this.EnableStbObserverCtrl_CheckedChanged);
            // 
            // AiObsZoomInKeyLabel
            // 
            this.AiObsZoomInKeyLabel.AutoSize = true;
            this.AiObsZoomInKeyLabel.Location = new System.Drawing.Point(6, 53);
            this.AiObsZoomInKeyLabel.Name = "AiObsZoomInKeyLabel";
            this.AiObsZoomInKeyLabel.Size = new System.Drawing.Size(100, 13);
            this.AiObsZoomInKeyLabel.TabIndex = 255;
            this.AiObsZoomInKeyLabel.Text = "Zoom In Key";
            // 
            // StbObsZoomInKeyCtrl
            // 
            this.StbObsZoomInKeyCtrl.Location = new System.Drawing.Point(150, 48);
            this.StbObsZoomInKeyCtrl.Multiline = false;
            this.StbObsZoomInKeyCtrl.Name = "StbObsZoomInKeyCtrl";
            this.StbObsZoomInKeyCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.StbObsZoomInKeyCtrl.Size = new System.Drawing.Size(100, 23);
            this.StbObsZoomInKeyCtrl.TabIndex = 256;
            this.StbObsZoomInKeyCtrl.Text = "";
            this.StbObsZoomInKeyCtrl.TextChanged += new System.EventHandler(this.StbObsKeyCtrl_TextChanged);
            // 
            // AiObsZoomOutKeyLabel
            // 
            this.AiObsZoomOutKeyLabel.AutoSize = true;
            this.AiObsZoomOutKeyLabel.Location = new System.Drawing.Point(6, 83);
            this.AiObsZoomOutKeyLabel.Name = "AiObsZoomOutKeyLabel";
            this.AiObsZoomOutKeyLabel.Size = new System.Drawing.Size(100, 13);
            this.AiObsZoomOutKeyLabel.TabIndex = 257;
            this.AiObsZoomOutKeyLabel.Text = "Zoom Out Key";
            // 
            // StbObsZoomOutKeyCtrl
            // 
            this.StbObsZoomOutKeyCtrl.Location = new System.Drawing.Point(150, 78);
            this.StbObsZoomOutKeyCtrl.Multiline = false;
            this.StbObsZoomOutKeyCtrl.Name = "StbObsZoomOutKeyCtrl";
            this.StbObsZoomOutKeyCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.StbObsZoomOutKeyCtrl.Size = new System.Drawing.Size(100, 23);
            this.StbObsZoomOutKeyCtrl.TabIndex = 258;
            this.StbObsZoomOutKeyCtrl.Text = "";
            this.StbObsZoomOutKeyCtrl.TextChanged += new System.EventHandler(this.StbObsKeyCtrl_TextChanged);
            // 
            // StbObsToggleKeyLabel
            // 
            this.StbObsToggleKeyLabel.AutoSize = true;
            this.StbObsToggleKeyLabel.Location = new System.Drawing.Point(6, 113);
            this.StbObsToggleKeyLabel.Name = "StbObsToggleKeyLabel";
            this.StbObsToggleKeyLabel.Size = new System.Drawing.Size(100, 13);
            this.StbObsToggleKeyLabel.TabIndex = 259;
            this.StbObsToggleKeyLabel.Text = "Switch Sides Key";
            // 
            // StbObsToggleKeyCtrl
            // 
            this.StbObsToggleKeyCtrl.Location = new System.Drawing.Point(150, 108);
            this.StbObsToggleKeyCtrl.Multiline = false;
            this.StbObsToggleKeyCtrl.Name = "StbObsToggleKeyCtrl";
            this.StbObsToggleKeyCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.StbObsToggleKeyCtrl.Size = new System.Drawing.Size(100, 23);
            this.StbObsToggleKeyCtrl.TabIndex = 260;
            this.StbObsToggleKeyCtrl.Text = "";
            this.StbObsToggleKeyCtrl.TextChanged += new System.EventHandler(this.StbObsKeyCtrl_TextChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.FlybyClosestDistanceFactorLabel);
            this.groupBox4.Controls.Add(this.FlybyClosestDistanceFactorCtrl);
            this.groupBox4.Controls.Add(this.FlybyGroundAltOffsetLabel);
            this.groupBox4.Controls.Add(this.FlybyGroundAltOffsetCtrl);
            this.groupBox4.Controls.Add(this.FlybyAirAltOffsetLabel);
            this.groupBox4.Controls.Add(this.FlybyAirAltOffsetCtrl);
            this.groupBox4.Location = new System.Drawing.Point(450, 24);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(430, 120);
            this.groupBox4.TabIndex = 261;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Flyby Observer";
            // 
            // FlybyClosestDistanceFactorLabel
            // 
            this.FlybyClosestDistanceFactorLabel.AutoSize = true;
            this.FlybyClosestDistanceFactorLabel.Location = new System.Drawing.Point(6, 27);
            this.FlybyClosestDistanceFactorLabel.Name = "FlybyClosestDistanceFactorLabel";
            this.FlybyClosestDistanceFactorLabel.Size = new System.Drawing.Size(200, 13);
            this.FlybyClosestDistanceFactorLabel.TabIndex = 262;
            this.FlybyClosestDistanceFactorLabel.Text = "Closest Distance Factor (0 - 10)";
            // 
            // FlybyClosestDistanceFactorCtrl
            // 
            this.FlybyClosestDistanceFactorCtrl.DecimalPlaces = 1;
            this.FlybyClosestDistanceFactorCtrl.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.FlybyClosestDistanceFactorCtrl.Location = new System.Drawing.Point(250, 25);
            this.FlybyClosestDistanceFactorCtrl.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.FlybyClosestDistanceFactorCtrl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.FlybyClosestDistanceFactorCtrl.Name = "FlybyClosestDistanceFactorCtrl";
            this.FlybyClosestDistanceFactorCtrl.Size = new System.Drawing.Size(80, 20);
            this.FlybyClosestDistanceFactorCtrl.TabIndex = 263;
            this.FlybyClosestDistanceFactorCtrl.ValueChanged += new System.EventHandler(this.FlybyCtrl_ValueChanged);
            // 
            // FlybyGroundAltOffsetLabel
            // 
            this.FlybyGroundAltOffsetLabel.AutoSize = true;
            this.FlybyGroundAltOffsetLabel.Location = new System.Drawing.Point(6, 57);
            this.FlybyGroundAltOffsetLabel.Name = "FlybyGroundAltOffsetLabel";
            this.FlybyGroundAltOffsetLabel.Size = new System.Drawing.Size(200, 13);
            this.FlybyGroundAltOffsetLabel.TabIndex = 264;
            this.FlybyGroundAltOffsetLabel.Text = "Ground Altitude Offset (0 - 500 ft)";
            // 
            // FlybyGroundAltOffsetCtrl
            // 
            this.FlybyGroundAltOffsetCtrl.DecimalPlaces = 0;
            this.FlybyGroundAltOffsetCtrl.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.FlybyGroundAltOffsetCtrl.Location = new System.Drawing.Point(250, 55);
            this.FlybyGroundAltOffsetCtrl.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.FlybyGroundAltOffsetCtrl.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.FlybyGroundAltOffsetCtrl.Name = "FlybyGroundAltOffsetCtrl";
            this.FlybyGroundAltOffsetCtrl.Size = new System.Drawing.Size(80, 20);
            this.FlybyGroundAltOffsetCtrl.TabIndex = 265;
            this.FlybyGroundAltOffsetCtrl.ValueChanged += new System.EventHandler(this.FlybyCtrl_ValueChanged);
            // 
            // FlybyAirAltOffsetLabel
            // 
            this.FlybyAirAltOffsetLabel.AutoSize = true;
            this.FlybyAirAltOffsetLabel.Location = new System.Drawing.Point(6, 87);
            this.FlybyAirAltOffsetLabel.Name = "FlybyAirAltOffsetLabel";
            this.FlybyAirAltOffsetLabel.Size = new System.Drawing.Size(200, 13);
            this.FlybyAirAltOffsetLabel.TabIndex = 266;
            this.FlybyAirAltOffsetLabel.Text = "Airborne Altitude Offset (-500 - 500 ft)";
            // 
            // FlybyAirAltOffsetCtrl
            // 
            this.FlybyAirAltOffsetCtrl.DecimalPlaces = 0;
            this.FlybyAirAltOffsetCtrl.Increment = new decimal(new int[] { 10, 0, 0, 0 });
            this.FlybyAirAltOffsetCtrl.Location = new System.Drawing.Point(250, 85);
            this.FlybyAirAltOffsetCtrl.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.FlybyAirAltOffsetCtrl.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
            this.FlybyAirAltOffsetCtrl.Name = "FlybyAirAltOffsetCtrl";
            this.FlybyAirAltOffsetCtrl.Size = new System.Drawing.Size(80, 20);
            this.FlybyAirAltOffsetCtrl.TabIndex = 267;
            this.FlybyAirAltOffsetCtrl.ValueChanged += new System.EventHandler(this.FlybyCtrl_ValueChanged);
            // 
            // RestartFSLabel1
            // 
            this.RestartFSLabel1.AutoSize = true;
            this.RestartFSLabel1.Location = new System.Drawing.Point(500, 372);
            this.RestartFSLabel1.Name = "RestartFSLabel1";
            this.RestartFSLabel1.Size = new System.Drawing.Size(260, 13);
            this.RestartFSLabel1.TabIndex = 268;
            this.RestartFSLabel1.Text = "Please restart the simulator to apply your changes.";
            this.RestartFSLabel1.Visible = false;
            // 
            // RestartFSIcon1
            // 
            this.RestartFSIcon1.Location = new System.Drawing.Point(450, 357);
            this.RestartFSIcon1.Name = "RestartFSIcon1";
            this.RestartFSIcon1.Size = new System.Drawing.Size(44, 40);
            this.RestartFSIcon1.TabIndex = 269;
            this.RestartFSIcon1.TabStop = false;
            this.RestartFSIcon1.Visible = false;
            // 
            // UnsavedValuesLabel10
            // 
            this.UnsavedValuesLabel10.AutoSize = true;
            this.UnsavedValuesLabel10.Location = new System.Drawing.Point(56, 372);
            this.UnsavedValuesLabel10.Name = "UnsavedValuesLabel10";
            this.UnsavedValuesLabel10.Size = new System.Drawing.Size(153, 13);
            this.UnsavedValuesLabel10.TabIndex = 270;
            this.UnsavedValuesLabel10.Text = "Changes have not been saved";
            this.UnsavedValuesLabel10.Visible = false;
            // 
            // UnsavedValuesLogo10
            // 
            this.UnsavedValuesLogo10.Location = new System.Drawing.Point(6, 357);
            this.UnsavedValuesLogo10.Name = "UnsavedValuesLogo10";
            this.UnsavedValuesLogo10.Size = new System.Drawing.Size(44, 40);
            this.UnsavedValuesLogo10.TabIndex = 271;
            this.UnsavedValuesLogo10.TabStop = false;
            this.UnsavedValuesLogo10.Visible = false;
            // 
            // ReconnectStateLabel10
            // 
            this.ReconnectStateLabel10.AutoSize = true;
            this.ReconnectStateLabel10.Location = new System.Drawing.Point(56, 416);
            this.ReconnectStateLabel10.Name = "ReconnectStateLabel10";
            this.ReconnectStateLabel10.Size = new System.Drawing.Size(350, 13);
            this.ReconnectStateLabel10.TabIndex = 272;
            this.ReconnectStateLabel10.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            this.ReconnectStateLabel10.Visible = false;
            // 
            // ReconnectStateLogo10
            // 
            this.ReconnectStateLogo10.Location = new System.Drawing.Point(6, 403);
            this.ReconnectStateLogo10.Name = "ReconnectStateLogo10";
            this.ReconnectStateLogo10.Size = new System.Drawing.Size(44, 40);
            this.ReconnectStateLogo10.TabIndex = 273;
            this.ReconnectStateLogo10.TabStop = false;
            this.ReconnectStateLogo10.Visible = false;
            // 
            // DeploymentTab
            // 
            this.DeploymentTab.AutoScroll = true;
            this.DeploymentTab.Controls.Add(this.CommonSimContentGroup);
            this.DeploymentTab.Controls.Add(this.ViewAiGroup);
            this.DeploymentTab.Controls.Add(this.stbdsGroup);
            this.DeploymentTab.Controls.Add(this.ut2Group);
            this.DeploymentTab.Controls.Add(this.RestartFSLabel);
            this.DeploymentTab.Controls.Add(this.RestartFSIcon);
            this.DeploymentTab.Controls.Add(this.UnsavedValuesLabel9);
            this.DeploymentTab.Controls.Add(this.UnsavedValuesLogo9);
            this.DeploymentTab.Controls.Add(this.ReconnectStateLabel9);
            this.DeploymentTab.Controls.Add(this.ReconnectStateLogo9);
            this.DeploymentTab.Location = new System.Drawing.Point(4, 22);
            this.DeploymentTab.Name = "DeploymentTab";
            this.DeploymentTab.Padding = new System.Windows.Forms.Padding(3);
            this.DeploymentTab.Size = new System.Drawing.Size(938, 462);
            this.DeploymentTab.TabIndex = 11;
            this.DeploymentTab.Text = "Deployment";
            this.DeploymentTab.UseVisualStyleBackColor = true;
            this.CommonSimContentGroup.Controls.Add(this.SimContentUndeployableIcon);
            this.CommonSimContentGroup.Controls.Add(this.SimContentUnremovableIcon);
            this.CommonSimContentGroup.Controls.Add(this.SimContentActionButton);
            // 
            // ViewAiGroup
            // 
            this.ViewAiGroup.Controls.Add(this.ViewAiStatusLabel);
            this.ViewAiGroup.Controls.Add(this.ViewAiActionLabel);
            this.ViewAiGroup.Controls.Add(this.ViewAiStatusCtl);
            this.ViewAiGroup.Controls.Add(this.ViewAiActionButton);
            this.ViewAiGroup.Controls.Add(this.ViewAiUndeployableIcon);
            this.ViewAiGroup.Controls.Add(this.ViewAiUnremovableIcon);
            this.ViewAiGroup.Location = new System.Drawing.Point(220, 23);
            this.ViewAiGroup.Name = "ViewAiGroup";
            this.ViewAiGroup.Size = new System.Drawing.Size(193, 86);
            this.ViewAiGroup.TabIndex = 274;
            this.ViewAiGroup.TabStop = false;
            this.ViewAiGroup.Text = "View AI Camera";
            // 
            // ViewAiStatusLabel
            // 
            this.ViewAiStatusLabel.AutoSize = true;
            this.ViewAiStatusLabel.Location = new System.Drawing.Point(7, 22);
            this.ViewAiStatusLabel.Name = "ViewAiStatusLabel";
            this.ViewAiStatusLabel.Size = new System.Drawing.Size(52, 13);
            this.ViewAiStatusLabel.TabIndex = 275;
            this.ViewAiStatusLabel.Text = "Status:";
            this.ViewAiStatusLabel.Font = new System.Drawing.Font("Arial", 10F);
            // 
            // ViewAiActionLabel
            // 
            this.ViewAiActionLabel.AutoSize = true;
            this.ViewAiActionLabel.Location = new System.Drawing.Point(7, 51);
            this.ViewAiActionLabel.Name = "ViewAiActionLabel";
            this.ViewAiActionLabel.Size = new System.Drawing.Size(51, 13);
            this.ViewAiActionLabel.TabIndex = 276;
            this.ViewAiActionLabel.Text = "Action:";
            this.ViewAiActionLabel.Font = new System.Drawing.Font("Arial", 10F);
            // 
            // ViewAiStatusCtl
            // 
            this.ViewAiStatusCtl.AutoSize = true;
            this.ViewAiStatusCtl.Location = new System.Drawing.Point(68, 22);
            this.ViewAiStatusCtl.Name = "ViewAiStatusCtl";
            this.ViewAiStatusCtl.Size = new System.Drawing.Size(90, 13);
            this.ViewAiStatusCtl.TabIndex = 277;
            this.ViewAiStatusCtl.Text = "Unavailable";
            this.ViewAiStatusCtl.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.ViewAiStatusCtl.ForeColor = System.Drawing.Color.Red;
            // 
            // ViewAiActionButton
            // 
            this.ViewAiActionButton.Location = new System.Drawing.Point(68, 48);
            this.ViewAiActionButton.Name = "ViewAiActionButton";
            this.ViewAiActionButton.Size = new System.Drawing.Size(75, 23);
            this.ViewAiActionButton.TabIndex = 278;
            this.ViewAiActionButton.Text = "Action";
            this.ViewAiActionButton.UseVisualStyleBackColor = true;
            this.ViewAiActionButton.Click += new System.EventHandler(this.ViewAiActionButton_Click);
            // 
            // ViewAiUndeployableIcon
            // 
            this.ViewAiUndeployableIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.ViewAiUndeployableIcon.Location = new System.Drawing.Point(162, 19);
            this.ViewAiUndeployableIcon.Name = "ViewAiUndeployableIcon";
            this.ViewAiUndeployableIcon.Size = new System.Drawing.Size(25, 24);
            this.ViewAiUndeployableIcon.TabIndex = 279;
            this.ViewAiUndeployableIcon.TabStop = false;
            this.ViewAiUndeployableIcon.Visible = false;
            this.ViewAiUndeployableIcon.Click += new System.EventHandler(this.ViewAiUndeployableIcon_Click);
            // 
            // ViewAiUnremovableIcon
            // 
            this.ViewAiUnremovableIcon.Image = System.Drawing.SystemIcons.Information.ToBitmap();
            this.ViewAiUnremovableIcon.Location = new System.Drawing.Point(162, 48);
            this.ViewAiUnremovableIcon.Name = "ViewAiUnremovableIcon";
            this.ViewAiUnremovableIcon.Size = new System.Drawing.Size(25, 24);
            this.ViewAiUnremovableIcon.TabIndex = 280;
            this.ViewAiUnremovableIcon.TabStop = false;
            this.ViewAiUnremovableIcon.Visible = false;
            this.ViewAiUnremovableIcon.Click += new System.EventHandler(this.ViewAiUnremovableIcon_Click);
            // 
            // stbdsGroup
            // 
            this.stbdsGroup.Controls.Add(this.SimHostnameLabel);
            this.stbdsGroup.Controls.Add(this.SimHostNameCtrl);
            this.stbdsGroup.Controls.Add(this.LoadSimConnectCfgButton);
            this.stbdsGroup.Controls.Add(this.StbDsPortLabel);
            this.stbdsGroup.Controls.Add(this.StbDsPortControl);
            this.stbdsGroup.Location = new System.Drawing.Point(16, 120);
            this.stbdsGroup.Name = "stbdsGroup";
            this.stbdsGroup.Size = new System.Drawing.Size(397, 95);
            this.stbdsGroup.TabIndex = 281;
            this.stbdsGroup.TabStop = false;
            this.stbdsGroup.Text = "STB Data Server";
            // 
            // SimHostnameLabel
            // 
            this.SimHostnameLabel.AutoSize = true;
            this.SimHostnameLabel.Location = new System.Drawing.Point(7, 27);
            this.SimHostnameLabel.Name = "SimHostnameLabel";
            this.SimHostnameLabel.Size = new System.Drawing.Size(140, 13);
            this.SimHostnameLabel.TabIndex = 282;
            this.SimHostnameLabel.Text = "Simulator Computer Name";
            // 
            // SimHostNameCtrl
            // 
            this.SimHostNameCtrl.Location = new System.Drawing.Point(160, 22);
            this.SimHostNameCtrl.Multiline = false;
            this.SimHostNameCtrl.Name = "SimHostNameCtrl";
            this.SimHostNameCtrl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.SimHostNameCtrl.Size = new System.Drawing.Size(150, 23);
            this.SimHostNameCtrl.TabIndex = 283;
            this.SimHostNameCtrl.Text = "";
            this.SimHostNameCtrl.TextChanged += new System.EventHandler(this.FsxHostnameControl_TextChanged);
            // 
            // LoadSimConnectCfgButton
            // 
            this.LoadSimConnectCfgButton.Location = new System.Drawing.Point(316, 21);
            this.LoadSimConnectCfgButton.Name = "LoadSimConnectCfgButton";
            this.LoadSimConnectCfgButton.Size = new System.Drawing.Size(75, 23);
            this.LoadSimConnectCfgButton.TabIndex = 284;
            this.LoadSimConnectCfgButton.Text = "Load";
            this.LoadSimConnectCfgButton.UseVisualStyleBackColor = true;
            this.LoadSimConnectCfgButton.Click += new System.EventHandler(this.LoadSimConnectCfgButton_Click);
            // 
            // StbDsPortLabel
            // 
            this.StbDsPortLabel.AutoSize = true;
            this.StbDsPortLabel.Location = new System.Drawing.Point(7, 60);
            this.StbDsPortLabel.Name = "StbDsPortLabel";
            this.StbDsPortLabel.Size = new System.Drawing.Size(70, 13);
            this.StbDsPortLabel.TabIndex = 285;
            this.StbDsPortLabel.Text = "STB-DS Port";
            // 
            // StbDsPortControl
            // 
            this.StbDsPortControl.Location = new System.Drawing.Point(160, 55);
            this.StbDsPortControl.MaxLength = 5;
            this.StbDsPortControl.Multiline = false;
            this.StbDsPortControl.Name = "StbDsPortControl";
            this.StbDsPortControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.StbDsPortControl.Size = new System.Drawing.Size(70, 23);
            this.StbDsPortControl.TabIndex = 286;
            this.StbDsPortControl.Text = "";
            this.StbDsPortControl.TextChanged += new System.EventHandler(this.StbDsPortControl_TextChanged);
            // 
            // ut2Group
            // 
            this.ut2Group.Controls.Add(this.EnableUT2Support);
            this.ut2Group.Controls.Add(this.ut2StbPortLabel);
            this.ut2Group.Controls.Add(this.ut2XmitPortControl);
            this.ut2Group.Controls.Add(this.ut2StartKeyLabel);
            this.ut2Group.Controls.Add(this.ut2HotKeyControl);
            this.ut2Group.Controls.Add(this.noUT2Warning);
            this.ut2Group.Controls.Add(this.noUT2Label);
            this.ut2Group.Location = new System.Drawing.Point(430, 23);
            this.ut2Group.Name = "ut2Group";
            this.ut2Group.Size = new System.Drawing.Size(300, 160);
            this.ut2Group.TabIndex = 287;
            this.ut2Group.TabStop = false;
            this.ut2Group.Text = "Ultimate Traffic 2";
            // 
            // EnableUT2Support
            // 
            this.EnableUT2Support.AutoSize = true;
            this.EnableUT2Support.Location = new System.Drawing.Point(7, 22);
            this.EnableUT2Support.Name = "EnableUT2Support";
            this.EnableUT2Support.Size = new System.Drawing.Size(200, 17);
            this.EnableUT2Support.TabIndex = 288;
            this.EnableUT2Support.Text = "Enable UT2 Support";
            this.EnableUT2Support.UseVisualStyleBackColor = true;
            this.EnableUT2Support.CheckedChanged += new System.EventHandler(this.EnableUT2Support_CheckedChanged);
            // 
            // ut2StbPortLabel
            // 
            this.ut2StbPortLabel.AutoSize = true;
            this.ut2StbPortLabel.Location = new System.Drawing.Point(7, 55);
            this.ut2StbPortLabel.Name = "ut2StbPortLabel";
            this.ut2StbPortLabel.Size = new System.Drawing.Size(120, 13);
            this.ut2StbPortLabel.TabIndex = 289;
            this.ut2StbPortLabel.Text = "UT2 Transmission Port";
            // 
            // ut2XmitPortControl
            // 
            this.ut2XmitPortControl.Location = new System.Drawing.Point(160, 50);
            this.ut2XmitPortControl.MaxLength = 5;
            this.ut2XmitPortControl.Multiline = false;
            this.ut2XmitPortControl.Name = "ut2XmitPortControl";
            this.ut2XmitPortControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.ut2XmitPortControl.Size = new System.Drawing.Size(70, 23);
            this.ut2XmitPortControl.TabIndex = 290;
            this.ut2XmitPortControl.Text = "";
            this.ut2XmitPortControl.TextChanged += new System.EventHandler(this.ut2XmitPortControl_TextChanged);
            // 
            // ut2StartKeyLabel
            // 
            this.ut2StartKeyLabel.AutoSize = true;
            this.ut2StartKeyLabel.Location = new System.Drawing.Point(7, 85);
            this.ut2StartKeyLabel.Name = "ut2StartKeyLabel";
            this.ut2StartKeyLabel.Size = new System.Drawing.Size(100, 13);
            this.ut2StartKeyLabel.TabIndex = 291;
            this.ut2StartKeyLabel.Text = "UT2 Start Hotkey";
            // 
            // ut2HotKeyControl
            // 
            this.ut2HotKeyControl.Location = new System.Drawing.Point(160, 80);
            this.ut2HotKeyControl.Multiline = false;
            this.ut2HotKeyControl.Name = "ut2HotKeyControl";
            this.ut2HotKeyControl.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.ut2HotKeyControl.Size = new System.Drawing.Size(120, 23);
            this.ut2HotKeyControl.TabIndex = 292;
            this.ut2HotKeyControl.Text = "";
            this.ut2HotKeyControl.TextChanged += new System.EventHandler(this.ut2HotKeyControl_TextChanged);
            // 
            // noUT2Warning
            // 
            this.noUT2Warning.Location = new System.Drawing.Point(7, 115);
            this.noUT2Warning.Name = "noUT2Warning";
            this.noUT2Warning.Size = new System.Drawing.Size(25, 24);
            this.noUT2Warning.TabIndex = 293;
            this.noUT2Warning.TabStop = false;
            this.noUT2Warning.Visible = false;
            // 
            // noUT2Label
            // 
            this.noUT2Label.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.noUT2Label.Location = new System.Drawing.Point(38, 115);
            this.noUT2Label.Name = "noUT2Label";
            this.noUT2Label.ReadOnly = true;
            this.noUT2Label.Size = new System.Drawing.Size(250, 35);
            this.noUT2Label.TabIndex = 294;
            this.noUT2Label.Text = "STB configuration keys were not found in UT2.  UT2 V2.07 or later is required.";
            this.noUT2Label.Visible = false;
            // 
            // RestartFSLabel
            // 
            this.RestartFSLabel.AutoSize = true;
            this.RestartFSLabel.Location = new System.Drawing.Point(480, 372);
            this.RestartFSLabel.Name = "RestartFSLabel";
            this.RestartFSLabel.Size = new System.Drawing.Size(260, 13);
            this.RestartFSLabel.TabIndex = 295;
            this.RestartFSLabel.Text = "Please restart the simulator to apply your changes.";
            this.RestartFSLabel.Visible = false;
            // 
            // RestartFSIcon
            // 
            this.RestartFSIcon.Location = new System.Drawing.Point(430, 357);
            this.RestartFSIcon.Name = "RestartFSIcon";
            this.RestartFSIcon.Size = new System.Drawing.Size(44, 40);
            this.RestartFSIcon.TabIndex = 296;
            this.RestartFSIcon.TabStop = false;
            this.RestartFSIcon.Visible = false;
            // 
            // UnsavedValuesLabel9
            // 
            this.UnsavedValuesLabel9.AutoSize = true;
            this.UnsavedValuesLabel9.Location = new System.Drawing.Point(56, 372);
            this.UnsavedValuesLabel9.Name = "UnsavedValuesLabel9";
            this.UnsavedValuesLabel9.Size = new System.Drawing.Size(153, 13);
            this.UnsavedValuesLabel9.TabIndex = 297;
            this.UnsavedValuesLabel9.Text = "Changes have not been saved";
            this.UnsavedValuesLabel9.Visible = false;
            // 
            // UnsavedValuesLogo9
            // 
            this.UnsavedValuesLogo9.Location = new System.Drawing.Point(6, 357);
            this.UnsavedValuesLogo9.Name = "UnsavedValuesLogo9";
            this.UnsavedValuesLogo9.Size = new System.Drawing.Size(44, 40);
            this.UnsavedValuesLogo9.TabIndex = 298;
            this.UnsavedValuesLogo9.TabStop = false;
            this.UnsavedValuesLogo9.Visible = false;
            // 
            // ReconnectStateLabel9
            // 
            this.ReconnectStateLabel9.AutoSize = true;
            this.ReconnectStateLabel9.Location = new System.Drawing.Point(56, 416);
            this.ReconnectStateLabel9.Name = "ReconnectStateLabel9";
            this.ReconnectStateLabel9.Size = new System.Drawing.Size(350, 13);
            this.ReconnectStateLabel9.TabIndex = 299;
            this.ReconnectStateLabel9.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            this.ReconnectStateLabel9.Visible = false;
            // 
            // ReconnectStateLogo9
            // 
            this.ReconnectStateLogo9.Location = new System.Drawing.Point(6, 403);
            this.ReconnectStateLogo9.Name = "ReconnectStateLogo9";
            this.ReconnectStateLogo9.Size = new System.Drawing.Size(44, 40);
            this.ReconnectStateLogo9.TabIndex = 300;
            this.ReconnectStateLogo9.TabStop = false;
            this.ReconnectStateLogo9.Visible = false;
            // 
            // aFontDialogue
            // 
            this.aFontDialogue.FontMustExist = true;
            // 
            // aColourDialogue
            // 
            this.aColourDialogue.AnyColor = true;
            this.aColourDialogue.FullOpen = true;
        }
    }
}
