/*
 * Sets position, size, tab order, text and change handlers for the hotkey, AI, data-interpretation
 * and logo settings, nesting each control in its group box or tab page.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;


using System.Runtime.InteropServices;
using System.ServiceModel;


#endregion

namespace PELRENIX.STB.Client
{
    #region Public Class PELRENIX.STB.Client.SettingsNotebook

    /// <summary>
    /// The central configuration settings notebook for the STB platform. 
    /// </summary>
    public sealed partial class SettingsNotebook : System.Windows.Forms.Form
    {

        #region InitializeComponent Method

        /// <summary>
        /// Assumes every control field already exists, and loads logo images from the form's
        /// resources by key.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsNotebook));
            this.IsSFCEnabledForNonBglLabel.Location = new System.Drawing.Point(33, 310);
            this.IsSFCEnabledForNonBglLabel.Name = "IsSFCEnabledForNonBglLabel";
            this.IsSFCEnabledForNonBglLabel.Size = new System.Drawing.Size(154, 13);
            this.IsSFCEnabledForNonBglLabel.TabIndex = 88;
            this.IsSFCEnabledForNonBglLabel.Text = "commands for non-BGL flights. ";
            //
            // groupBox5
            //
            this.groupBox5.Controls.Add(this.F2HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F9HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F8HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F10HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F11HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F12HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F7HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F5HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F6HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F3HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F4HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F2HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F3HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F6HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F7HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F8HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F9HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F10HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F12HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F11HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F5HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F1HotKeyCommandLabel);
            this.groupBox5.Controls.Add(this.F4HotKeyCommandCtrl);
            this.groupBox5.Controls.Add(this.F1HotKeyCommandCtrl);
            this.groupBox5.Location = new System.Drawing.Point(690, 20);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(221, 352);
            this.groupBox5.TabIndex = 84;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "HotKey Mappings";
            //
            // F2HotKeyCommandLabel
            //
            this.F2HotKeyCommandLabel.AutoSize = true;
            this.F2HotKeyCommandLabel.Location = new System.Drawing.Point(6, 53);
            this.F2HotKeyCommandLabel.Name = "F2HotKeyCommandLabel";
            this.F2HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F2HotKeyCommandLabel.TabIndex = 113;
            this.F2HotKeyCommandLabel.Text = "F2";
            //
            // F9HotKeyCommandLabel
            //
            this.F9HotKeyCommandLabel.AutoSize = true;
            this.F9HotKeyCommandLabel.Location = new System.Drawing.Point(6, 242);
            this.F9HotKeyCommandLabel.Name = "F9HotKeyCommandLabel";
            this.F9HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F9HotKeyCommandLabel.TabIndex = 112;
            this.F9HotKeyCommandLabel.Text = "F9";
            //
            // F8HotKeyCommandLabel
            //
            this.F8HotKeyCommandLabel.AutoSize = true;
            this.F8HotKeyCommandLabel.Location = new System.Drawing.Point(6, 215);
            this.F8HotKeyCommandLabel.Name = "F8HotKeyCommandLabel";
            this.F8HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F8HotKeyCommandLabel.TabIndex = 111;
            this.F8HotKeyCommandLabel.Text = "F8";
            //
            // F10HotKeyCommandLabel
            //
            this.F10HotKeyCommandLabel.AutoSize = true;
            this.F10HotKeyCommandLabel.Location = new System.Drawing.Point(6, 269);
            this.F10HotKeyCommandLabel.Name = "F10HotKeyCommandLabel";
            this.F10HotKeyCommandLabel.Size = new System.Drawing.Size(25, 13);
            this.F10HotKeyCommandLabel.TabIndex = 110;
            this.F10HotKeyCommandLabel.Text = "F10";
            //
            // F11HotKeyCommandLabel
            //
            this.F11HotKeyCommandLabel.AutoSize = true;
            this.F11HotKeyCommandLabel.Location = new System.Drawing.Point(6, 295);
            this.F11HotKeyCommandLabel.Name = "F11HotKeyCommandLabel";
            this.F11HotKeyCommandLabel.Size = new System.Drawing.Size(25, 13);
            this.F11HotKeyCommandLabel.TabIndex = 109;
            this.F11HotKeyCommandLabel.Text = "F11";
            //
            // F12HotKeyCommandLabel
            //
            this.F12HotKeyCommandLabel.AutoSize = true;
            this.F12HotKeyCommandLabel.Location = new System.Drawing.Point(6, 322);
            this.F12HotKeyCommandLabel.Name = "F12HotKeyCommandLabel";
            this.F12HotKeyCommandLabel.Size = new System.Drawing.Size(25, 13);
            this.F12HotKeyCommandLabel.TabIndex = 108;
            this.F12HotKeyCommandLabel.Text = "F12";
            //
            // F7HotKeyCommandLabel
            //
            this.F7HotKeyCommandLabel.AutoSize = true;
            this.F7HotKeyCommandLabel.Location = new System.Drawing.Point(6, 188);
            this.F7HotKeyCommandLabel.Name = "F7HotKeyCommandLabel";
            this.F7HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F7HotKeyCommandLabel.TabIndex = 106;
            this.F7HotKeyCommandLabel.Text = "F7";
            //
            // F5HotKeyCommandLabel
            //
            this.F5HotKeyCommandLabel.AutoSize = true;
            this.F5HotKeyCommandLabel.Location = new System.Drawing.Point(6, 134);
            this.F5HotKeyCommandLabel.Name = "F5HotKeyCommandLabel";
            this.F5HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F5HotKeyCommandLabel.TabIndex = 105;
            this.F5HotKeyCommandLabel.Text = "F5";
            //
            // F6HotKeyCommandLabel
            //
            this.F6HotKeyCommandLabel.AutoSize = true;
            this.F6HotKeyCommandLabel.Location = new System.Drawing.Point(6, 161);
            this.F6HotKeyCommandLabel.Name = "F6HotKeyCommandLabel";
            this.F6HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F6HotKeyCommandLabel.TabIndex = 104;
            this.F6HotKeyCommandLabel.Text = "F6";
            //
            // F3HotKeyCommandLabel
            //
            this.F3HotKeyCommandLabel.AutoSize = true;
            this.F3HotKeyCommandLabel.Location = new System.Drawing.Point(6, 80);
            this.F3HotKeyCommandLabel.Name = "F3HotKeyCommandLabel";
            this.F3HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F3HotKeyCommandLabel.TabIndex = 103;
            this.F3HotKeyCommandLabel.Text = "F3";
            //
            // F4HotKeyCommandLabel
            //
            this.F4HotKeyCommandLabel.AutoSize = true;
            this.F4HotKeyCommandLabel.Location = new System.Drawing.Point(6, 107);
            this.F4HotKeyCommandLabel.Name = "F4HotKeyCommandLabel";
            this.F4HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F4HotKeyCommandLabel.TabIndex = 102;
            this.F4HotKeyCommandLabel.Text = "F4";
            //
            // F2HotKeyCommandCtrl
            //
            this.F2HotKeyCommandCtrl.FormattingEnabled = true;
            this.F2HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 50);
            this.F2HotKeyCommandCtrl.Name = "F2HotKeyCommandCtrl";
            this.F2HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F2HotKeyCommandCtrl.TabIndex = 101;
            this.F2HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F2HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F3HotKeyCommandCtrl
            //
            this.F3HotKeyCommandCtrl.FormattingEnabled = true;
            this.F3HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 77);
            this.F3HotKeyCommandCtrl.Name = "F3HotKeyCommandCtrl";
            this.F3HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F3HotKeyCommandCtrl.TabIndex = 100;
            this.F3HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F3HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F6HotKeyCommandCtrl
            //
            this.F6HotKeyCommandCtrl.FormattingEnabled = true;
            this.F6HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 158);
            this.F6HotKeyCommandCtrl.Name = "F6HotKeyCommandCtrl";
            this.F6HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F6HotKeyCommandCtrl.TabIndex = 97;
            this.F6HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F6HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F7HotKeyCommandCtrl
            //
            this.F7HotKeyCommandCtrl.FormattingEnabled = true;
            this.F7HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 185);
            this.F7HotKeyCommandCtrl.Name = "F7HotKeyCommandCtrl";
            this.F7HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F7HotKeyCommandCtrl.TabIndex = 96;
            this.F7HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F7HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F8HotKeyCommandCtrl
            //
            this.F8HotKeyCommandCtrl.FormattingEnabled = true;
            this.F8HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 212);
            this.F8HotKeyCommandCtrl.Name = "F8HotKeyCommandCtrl";
            this.F8HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F8HotKeyCommandCtrl.TabIndex = 95;
            this.F8HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F8HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F9HotKeyCommandCtrl
            //
            this.F9HotKeyCommandCtrl.FormattingEnabled = true;
            this.F9HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 239);
            this.F9HotKeyCommandCtrl.Name = "F9HotKeyCommandCtrl";
            this.F9HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F9HotKeyCommandCtrl.TabIndex = 94;
            this.F9HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F9HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F10HotKeyCommandCtrl
            //
            this.F10HotKeyCommandCtrl.FormattingEnabled = true;
            this.F10HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 266);
            this.F10HotKeyCommandCtrl.Name = "F10HotKeyCommandCtrl";
            this.F10HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F10HotKeyCommandCtrl.TabIndex = 93;
            this.F10HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F10HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F12HotKeyCommandCtrl
            //
            this.F12HotKeyCommandCtrl.FormattingEnabled = true;
            this.F12HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 319);
            this.F12HotKeyCommandCtrl.Name = "F12HotKeyCommandCtrl";
            this.F12HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F12HotKeyCommandCtrl.TabIndex = 91;
            this.F12HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F12HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F11HotKeyCommandCtrl
            //
            this.F11HotKeyCommandCtrl.FormattingEnabled = true;
            this.F11HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 292);
            this.F11HotKeyCommandCtrl.Name = "F11HotKeyCommandCtrl";
            this.F11HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F11HotKeyCommandCtrl.TabIndex = 92;
            this.F11HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F11HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F5HotKeyCommandCtrl
            //
            this.F5HotKeyCommandCtrl.FormattingEnabled = true;
            this.F5HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 131);
            this.F5HotKeyCommandCtrl.Name = "F5HotKeyCommandCtrl";
            this.F5HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F5HotKeyCommandCtrl.TabIndex = 98;
            this.F5HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F5HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F1HotKeyCommandLabel
            //
            this.F1HotKeyCommandLabel.AutoSize = true;
            this.F1HotKeyCommandLabel.Location = new System.Drawing.Point(6, 26);
            this.F1HotKeyCommandLabel.Name = "F1HotKeyCommandLabel";
            this.F1HotKeyCommandLabel.Size = new System.Drawing.Size(19, 13);
            this.F1HotKeyCommandLabel.TabIndex = 90;
            this.F1HotKeyCommandLabel.Text = "F1";
            //
            // F4HotKeyCommandCtrl
            //
            this.F4HotKeyCommandCtrl.FormattingEnabled = true;
            this.F4HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 104);
            this.F4HotKeyCommandCtrl.Name = "F4HotKeyCommandCtrl";
            this.F4HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F4HotKeyCommandCtrl.TabIndex = 99;
            this.F4HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.F4HotKeyCommandCtrl_SelectedIndexChanged);
            //
            // F1HotKeyCommandCtrl
            //
            this.F1HotKeyCommandCtrl.FormattingEnabled = true;
            this.F1HotKeyCommandCtrl.Location = new System.Drawing.Point(31, 23);
            this.F1HotKeyCommandCtrl.Name = "F1HotKeyCommandCtrl";
            this.F1HotKeyCommandCtrl.Size = new System.Drawing.Size(184, 21);
            this.F1HotKeyCommandCtrl.TabIndex = 88;
            this.F1HotKeyCommandCtrl.SelectedIndexChanged += new System.EventHandler(this.flybyViewHotKeyCtrl_SelectedIndexChanged);
            //
            // IsSFCEnabledForNonBglCtl
            //
            this.IsSFCEnabledForNonBglCtl.AutoSize = true;
            this.IsSFCEnabledForNonBglCtl.Location = new System.Drawing.Point(15, 290);
            this.IsSFCEnabledForNonBglCtl.Name = "IsSFCEnabledForNonBglCtl";
            this.IsSFCEnabledForNonBglCtl.Size = new System.Drawing.Size(251, 17);
            this.IsSFCEnabledForNonBglCtl.TabIndex = 87;
            this.IsSFCEnabledForNonBglCtl.Text = "Enable the Follow AI, Shadow AI and Chase AI ";
            this.IsSFCEnabledForNonBglCtl.UseVisualStyleBackColor = true;
            this.IsSFCEnabledForNonBglCtl.CheckedChanged += new System.EventHandler(this.IsSFCEnabledForNonBgl_CheckedChanged);
            //
            // departureFlapsGroup
            //
            this.departureFlapsGroup.Controls.Add(this.enableDepartureFlapsCtrl);
            this.departureFlapsGroup.Controls.Add(this.DepartureFlapsLabel);
            this.departureFlapsGroup.Controls.Add(this.DepartureFlapsCtrl);
            this.departureFlapsGroup.Location = new System.Drawing.Point(307, 229);
            this.departureFlapsGroup.Name = "departureFlapsGroup";
            this.departureFlapsGroup.Size = new System.Drawing.Size(291, 94);
            this.departureFlapsGroup.TabIndex = 85;
            this.departureFlapsGroup.TabStop = false;
            this.departureFlapsGroup.Text = "AI Departure Flaps";
            //
            // DepartureFlapsLabel
            //
            this.DepartureFlapsLabel.AutoSize = true;
            this.DepartureFlapsLabel.Location = new System.Drawing.Point(3, 46);
            this.DepartureFlapsLabel.Name = "DepartureFlapsLabel";
            this.DepartureFlapsLabel.Size = new System.Drawing.Size(195, 13);
            this.DepartureFlapsLabel.TabIndex = 50;
            this.DepartureFlapsLabel.Text = "Default Departure Flaps Handle Setting:";
            //
            // DepartureFlapsCtrl
            //
            this.DepartureFlapsCtrl.Location = new System.Drawing.Point(6, 62);
            this.DepartureFlapsCtrl.MaxLength = 10;
            this.DepartureFlapsCtrl.Multiline = false;
            this.DepartureFlapsCtrl.Name = "DepartureFlapsCtrl";
            this.DepartureFlapsCtrl.Size = new System.Drawing.Size(116, 23);
            this.DepartureFlapsCtrl.TabIndex = 50;
            this.DepartureFlapsCtrl.Text = "";
            this.DepartureFlapsCtrl.TextChanged += new System.EventHandler(this.DefaultDepartureFlapsCtrl_TextChanged);
            //
            // disposeSimConnect
            //
            this.disposeSimConnect.AutoSize = true;
            this.disposeSimConnect.Checked = true;
            this.disposeSimConnect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.disposeSimConnect.Location = new System.Drawing.Point(552, 439);
            this.disposeSimConnect.Name = "disposeSimConnect";
            this.disposeSimConnect.Size = new System.Drawing.Size(380, 17);
            this.disposeSimConnect.TabIndex = 86;
            this.disposeSimConnect.Text = "Dispose of the SimConnect Interface after disconnecting from the simulator.";
            this.disposeSimConnect.UseVisualStyleBackColor = true;
            this.disposeSimConnect.Visible = false;
            this.disposeSimConnect.CheckedChanged += new System.EventHandler(this.disposeSimConnect_CheckedChanged);
            //
            // UserAircraftGroup
            //
            this.UserAircraftGroup.Controls.Add(this.FinalCallEventGroup);
            this.UserAircraftGroup.Controls.Add(this.AutoDock);
            this.UserAircraftGroup.Location = new System.Drawing.Point(307, 95);
            this.UserAircraftGroup.Name = "UserAircraftGroup";
            this.UserAircraftGroup.Size = new System.Drawing.Size(291, 119);
            this.UserAircraftGroup.TabIndex = 84;
            this.UserAircraftGroup.TabStop = false;
            this.UserAircraftGroup.Text = "User Aircraft";
            //
            // FinalCallEventGroup
            //
            this.FinalCallEventGroup.Controls.Add(this.SeatBeltFinalCall);
            this.FinalCallEventGroup.Controls.Add(this.AvionicsFinalCall);
            this.FinalCallEventGroup.Location = new System.Drawing.Point(6, 42);
            this.FinalCallEventGroup.Name = "FinalCallEventGroup";
            this.FinalCallEventGroup.Size = new System.Drawing.Size(135, 68);
            this.FinalCallEventGroup.TabIndex = 85;
            this.FinalCallEventGroup.TabStop = false;
            this.FinalCallEventGroup.Text = "Final Call Event";
            //
            // SeatBeltFinalCall
            //
            this.SeatBeltFinalCall.AutoSize = true;
            this.SeatBeltFinalCall.Location = new System.Drawing.Point(6, 42);
            this.SeatBeltFinalCall.Name = "SeatBeltFinalCall";
            this.SeatBeltFinalCall.Size = new System.Drawing.Size(116, 17);
            this.SeatBeltFinalCall.TabIndex = 77;
            this.SeatBeltFinalCall.TabStop = true;
            this.SeatBeltFinalCall.Text = "Seatbelt Switch On";
            this.SeatBeltFinalCall.UseVisualStyleBackColor = true;
            //
            // AvionicsFinalCall
            //
            this.AvionicsFinalCall.AutoSize = true;
            this.AvionicsFinalCall.Location = new System.Drawing.Point(6, 19);
            this.AvionicsFinalCall.Name = "AvionicsFinalCall";
            this.AvionicsFinalCall.Size = new System.Drawing.Size(117, 17);
            this.AvionicsFinalCall.TabIndex = 76;
            this.AvionicsFinalCall.TabStop = true;
            this.AvionicsFinalCall.Text = "Avionics Switch On";
            this.AvionicsFinalCall.UseVisualStyleBackColor = true;
            this.AvionicsFinalCall.CheckedChanged += new System.EventHandler(this.AvionicsFinalCall_CheckedChanged);
            //
            // AutoDock
            //
            this.AutoDock.AutoSize = true;
            this.AutoDock.Checked = true;
            this.AutoDock.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AutoDock.Location = new System.Drawing.Point(6, 19);
            this.AutoDock.Name = "AutoDock";
            this.AutoDock.Size = new System.Drawing.Size(227, 17);
            this.AutoDock.TabIndex = 75;
            this.AutoDock.Text = "Automate Jetway Docking where available";
            this.AutoDock.UseVisualStyleBackColor = true;
            this.AutoDock.CheckedChanged += new System.EventHandler(this.AutoDock_CheckedChanged);
            //
            // FollowAIGroup
            //
            this.FollowAIGroup.Controls.Add(this.FollowAIInitialDistanceLabel);
            this.FollowAIGroup.Controls.Add(this.FollowAIInitialDistanceControl);
            this.FollowAIGroup.Location = new System.Drawing.Point(15, 197);
            this.FollowAIGroup.Name = "FollowAIGroup";
            this.FollowAIGroup.Size = new System.Drawing.Size(163, 83);
            this.FollowAIGroup.TabIndex = 84;
            this.FollowAIGroup.TabStop = false;
            this.FollowAIGroup.Text = "Follow AI";
            //
            // FollowAIInitialDistanceLabel
            //
            this.FollowAIInitialDistanceLabel.AutoSize = true;
            this.FollowAIInitialDistanceLabel.Location = new System.Drawing.Point(6, 26);
            this.FollowAIInitialDistanceLabel.Name = "FollowAIInitialDistanceLabel";
            this.FollowAIInitialDistanceLabel.Size = new System.Drawing.Size(99, 13);
            this.FollowAIInitialDistanceLabel.TabIndex = 50;
            this.FollowAIInitialDistanceLabel.Text = "Initial Distance (nm)";
            //
            // FollowAIInitialDistanceControl
            //
            this.FollowAIInitialDistanceControl.Location = new System.Drawing.Point(9, 42);
            this.FollowAIInitialDistanceControl.MaxLength = 10;
            this.FollowAIInitialDistanceControl.Multiline = false;
            this.FollowAIInitialDistanceControl.Name = "FollowAIInitialDistanceControl";
            this.FollowAIInitialDistanceControl.Size = new System.Drawing.Size(116, 23);
            this.FollowAIInitialDistanceControl.TabIndex = 50;
            this.FollowAIInitialDistanceControl.Text = "";
            this.FollowAIInitialDistanceControl.TextChanged += new System.EventHandler(this.FollowAIInitialDistanceControl_TextChanged);
            //
            // STBServerCommandsGroup
            //
            this.STBServerCommandsGroup.Controls.Add(this.UseSTBServerDeleteAIControl);
            this.STBServerCommandsGroup.Location = new System.Drawing.Point(307, 20);
            this.STBServerCommandsGroup.Name = "STBServerCommandsGroup";
            this.STBServerCommandsGroup.Size = new System.Drawing.Size(291, 57);
            this.STBServerCommandsGroup.TabIndex = 83;
            this.STBServerCommandsGroup.TabStop = false;
            this.STBServerCommandsGroup.Text = "STB Simulator Plugin";
            //
            // UseSTBServerDeleteAIControl
            //
            this.UseSTBServerDeleteAIControl.AutoSize = true;
            this.UseSTBServerDeleteAIControl.Location = new System.Drawing.Point(6, 26);
            this.UseSTBServerDeleteAIControl.Name = "UseSTBServerDeleteAIControl";
            this.UseSTBServerDeleteAIControl.Size = new System.Drawing.Size(242, 17);
            this.UseSTBServerDeleteAIControl.TabIndex = 79;
            this.UseSTBServerDeleteAIControl.Text = "Use STB Simulator Plugin to Delete AI Aircraft";
            this.UseSTBServerDeleteAIControl.UseVisualStyleBackColor = true;
            this.UseSTBServerDeleteAIControl.CheckedChanged += new System.EventHandler(this.UseSTBServerDeleteAIControl_CheckedChanged);
            //
            // UnsavedValuesLabel5
            //
            this.UnsavedValuesLabel5.AutoSize = true;
            this.UnsavedValuesLabel5.Location = new System.Drawing.Point(56, 372);
            this.UnsavedValuesLabel5.Name = "UnsavedValuesLabel5";
            this.UnsavedValuesLabel5.Size = new System.Drawing.Size(153, 13);
            this.UnsavedValuesLabel5.TabIndex = 73;
            this.UnsavedValuesLabel5.Text = "Changes have not been saved";
            //
            // UnsavedValuesLogo5
            //
            this.UnsavedValuesLogo5.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo5.Image")));
            this.UnsavedValuesLogo5.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo5.InitialImage")));
            this.UnsavedValuesLogo5.Location = new System.Drawing.Point(6, 357);
            this.UnsavedValuesLogo5.Name = "UnsavedValuesLogo5";
            this.UnsavedValuesLogo5.Size = new System.Drawing.Size(44, 40);
            this.UnsavedValuesLogo5.TabIndex = 72;
            this.UnsavedValuesLogo5.TabStop = false;
            //
            // ReconnectStateLabel5
            //
            this.ReconnectStateLabel5.AutoSize = true;
            this.ReconnectStateLabel5.Location = new System.Drawing.Point(56, 416);
            this.ReconnectStateLabel5.Name = "ReconnectStateLabel5";
            this.ReconnectStateLabel5.Size = new System.Drawing.Size(350, 13);
            this.ReconnectStateLabel5.TabIndex = 71;
            this.ReconnectStateLabel5.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            //
            // ReconnectStateLogo5
            //
            this.ReconnectStateLogo5.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo5.Image")));
            this.ReconnectStateLogo5.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo5.InitialImage")));
            this.ReconnectStateLogo5.Location = new System.Drawing.Point(6, 403);
            this.ReconnectStateLogo5.Name = "ReconnectStateLogo5";
            this.ReconnectStateLogo5.Size = new System.Drawing.Size(44, 40);
            this.ReconnectStateLogo5.TabIndex = 70;
            this.ReconnectStateLogo5.TabStop = false;
            //
            // ChaseAIGroup
            //
            this.ChaseAIGroup.Controls.Add(this.ChaseInitialDistanceLabel);
            this.ChaseAIGroup.Controls.Add(this.ChaseAltitudeOffsetLabel);
            this.ChaseAIGroup.Controls.Add(this.ChaseInitialDistance);
            this.ChaseAIGroup.Controls.Add(this.ChaseAltitudeOffsetControl);
            this.ChaseAIGroup.Controls.Add(this.ChaseInitialBearing);
            this.ChaseAIGroup.Controls.Add(this.ChaseInitialBearingLabel);
            this.ChaseAIGroup.Location = new System.Drawing.Point(15, 20);
            this.ChaseAIGroup.Name = "ChaseAIGroup";
            this.ChaseAIGroup.Size = new System.Drawing.Size(163, 170);
            this.ChaseAIGroup.TabIndex = 50;
            this.ChaseAIGroup.TabStop = false;
            this.ChaseAIGroup.Text = "Chase AI ";
            //
            // ChaseInitialDistanceLabel
            //
            this.ChaseInitialDistanceLabel.AutoSize = true;
            this.ChaseInitialDistanceLabel.Location = new System.Drawing.Point(6, 26);
            this.ChaseInitialDistanceLabel.Name = "ChaseInitialDistanceLabel";
            this.ChaseInitialDistanceLabel.Size = new System.Drawing.Size(99, 13);
            this.ChaseInitialDistanceLabel.TabIndex = 45;
            this.ChaseInitialDistanceLabel.Text = "Initial Distance (nm)";
            //
            // ChaseAltitudeOffsetLabel
            //
            this.ChaseAltitudeOffsetLabel.AutoSize = true;
            this.ChaseAltitudeOffsetLabel.Location = new System.Drawing.Point(6, 110);
            this.ChaseAltitudeOffsetLabel.Name = "ChaseAltitudeOffsetLabel";
            this.ChaseAltitudeOffsetLabel.Size = new System.Drawing.Size(99, 13);
            this.ChaseAltitudeOffsetLabel.TabIndex = 49;
            this.ChaseAltitudeOffsetLabel.Text = "Height Offset (Feet)";
            //
            // ChaseInitialDistance
            //
            this.ChaseInitialDistance.Location = new System.Drawing.Point(6, 42);
            this.ChaseInitialDistance.MaxLength = 10;
            this.ChaseInitialDistance.Multiline = false;
            this.ChaseInitialDistance.Name = "ChaseInitialDistance";
            this.ChaseInitialDistance.Size = new System.Drawing.Size(116, 23);
            this.ChaseInitialDistance.TabIndex = 44;
            this.ChaseInitialDistance.Text = "";
            this.ChaseInitialDistance.TextChanged += new System.EventHandler(this.LatitudeOffsetControl_TextChanged);
            //
            // ChaseAltitudeOffsetControl
            //
            this.ChaseAltitudeOffsetControl.Location = new System.Drawing.Point(6, 122);
            this.ChaseAltitudeOffsetControl.MaxLength = 5;
            this.ChaseAltitudeOffsetControl.Multiline = false;
            this.ChaseAltitudeOffsetControl.Name = "ChaseAltitudeOffsetControl";
            this.ChaseAltitudeOffsetControl.Size = new System.Drawing.Size(116, 23);
            this.ChaseAltitudeOffsetControl.TabIndex = 48;
            this.ChaseAltitudeOffsetControl.Text = "";
            this.ChaseAltitudeOffsetControl.TextChanged += new System.EventHandler(this.AltitudeOffsetControl_TextChanged);
            //
            // ChaseInitialBearing
            //
            this.ChaseInitialBearing.Location = new System.Drawing.Point(6, 83);
            this.ChaseInitialBearing.MaxLength = 10;
            this.ChaseInitialBearing.Multiline = false;
            this.ChaseInitialBearing.Name = "ChaseInitialBearing";
            this.ChaseInitialBearing.Size = new System.Drawing.Size(116, 23);
            this.ChaseInitialBearing.TabIndex = 46;
            this.ChaseInitialBearing.Text = "";
            this.ChaseInitialBearing.TextChanged += new System.EventHandler(this.LongitudeOffsetControl_TextChanged);
            //
            // ChaseInitialBearingLabel
            //
            this.ChaseInitialBearingLabel.AutoSize = true;
            this.ChaseInitialBearingLabel.Location = new System.Drawing.Point(4, 68);
            this.ChaseInitialBearingLabel.Name = "ChaseInitialBearingLabel";
            this.ChaseInitialBearingLabel.Size = new System.Drawing.Size(119, 13);
            this.ChaseInitialBearingLabel.TabIndex = 47;
            this.ChaseInitialBearingLabel.Text = "Initial Bearing (Degrees)";
            //
            // DataInterpretationTab
            //
            this.DataInterpretationTab.AutoScroll = true;
            this.DataInterpretationTab.Controls.Add(this.groupBox6);
            this.DataInterpretationTab.Controls.Add(this.CommonGroup);
            this.DataInterpretationTab.Controls.Add(this.ut2InterpretationGroup);
            this.DataInterpretationTab.Controls.Add(this.DisplayModeGroup);
            this.DataInterpretationTab.Controls.Add(this.UnsavedValuesLabel2);
            this.DataInterpretationTab.Controls.Add(this.UnsavedValuesLogo2);
            this.DataInterpretationTab.Controls.Add(this.ReconnectStateLabel2);
            this.DataInterpretationTab.Controls.Add(this.ReconnectStateLogo2);
            this.DataInterpretationTab.Controls.Add(this.DeparturesGroup);
            this.DataInterpretationTab.Controls.Add(this.ArrivalsGroup);
            this.DataInterpretationTab.Location = new System.Drawing.Point(4, 22);
            this.DataInterpretationTab.Name = "DataInterpretationTab";
            this.DataInterpretationTab.Padding = new System.Windows.Forms.Padding(3);
            this.DataInterpretationTab.Size = new System.Drawing.Size(938, 462);
            this.DataInterpretationTab.TabIndex = 2;
            this.DataInterpretationTab.Text = "Data Interpretation";
            this.DataInterpretationTab.UseVisualStyleBackColor = true;
            //
            // groupBox6
            //
            this.groupBox6.Controls.Add(this.LocalTimeBtn);
            this.groupBox6.Controls.Add(this.ZuluTimeBtn);
            this.groupBox6.Location = new System.Drawing.Point(18, 256);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(200, 68);
            this.groupBox6.TabIndex = 97;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Simulator Time Presentation";
            //
            // LocalTimeBtn
            //
            this.LocalTimeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LocalTimeBtn.Location = new System.Drawing.Point(6, 16);
            this.LocalTimeBtn.Name = "LocalTimeBtn";
            this.LocalTimeBtn.Size = new System.Drawing.Size(188, 20);
            this.LocalTimeBtn.TabIndex = 93;
            this.LocalTimeBtn.Text = "User Aircraft Local Time Zone";
            this.LocalTimeBtn.UseVisualStyleBackColor = true;
            this.LocalTimeBtn.CheckedChanged += new System.EventHandler(this.LocalTimeBtn_CheckedChanged);
            //
            // ZuluTimeBtn
            //
            this.ZuluTimeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ZuluTimeBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ZuluTimeBtn.Location = new System.Drawing.Point(6, 42);
            this.ZuluTimeBtn.Name = "ZuluTimeBtn";
            this.ZuluTimeBtn.Size = new System.Drawing.Size(239, 17);
            this.ZuluTimeBtn.TabIndex = 94;
            this.ZuluTimeBtn.Text = "Zulu Time (UTC / GMT)";
            this.ZuluTimeBtn.UseVisualStyleBackColor = true;
            this.ZuluTimeBtn.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            //
            // CommonGroup
            //
            this.CommonGroup.Controls.Add(this.label3);
            this.CommonGroup.Controls.Add(this.DistancePrecisionControl);
            this.CommonGroup.Controls.Add(this.label1);
            this.CommonGroup.Controls.Add(this.DistancePrecisionLabel);
            this.CommonGroup.Controls.Add(this.HideIncompleteFlightsControl);
            this.CommonGroup.Controls.Add(this.RemoveDelayedFlightLabel);
            this.CommonGroup.Controls.Add(this.RemoveDelayedFlightControl);
            this.CommonGroup.Controls.Add(this.hideDuplicatesControl);
            this.CommonGroup.Location = new System.Drawing.Point(676, 19);
            this.CommonGroup.Name = "CommonGroup";
            this.CommonGroup.Size = new System.Drawing.Size(254, 203);
            this.CommonGroup.TabIndex = 96;
            this.CommonGroup.TabStop = false;
            this.CommonGroup.Text = "Common";
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Location = new System.Drawing.Point(6, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(157, 13);
            this.label3.TabIndex = 95;
            this.label3.Text = "Future Prediction Period (Hours)";
            //
            // DistancePrecisionControl
            //
            this.DistancePrecisionControl.Location = new System.Drawing.Point(203, 166);
            this.DistancePrecisionControl.MaxLength = 1;
            this.DistancePrecisionControl.Multiline = false;
            this.DistancePrecisionControl.Name = "DistancePrecisionControl";
            this.DistancePrecisionControl.Size = new System.Drawing.Size(42, 23);
            this.DistancePrecisionControl.TabIndex = 50;
            this.DistancePrecisionControl.Text = "";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(58, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 71;
            this.label1.Text = "Minutes";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // DistancePrecisionLabel
            //
            this.DistancePrecisionLabel.AutoSize = true;
            this.DistancePrecisionLabel.Location = new System.Drawing.Point(3, 169);
            this.DistancePrecisionLabel.Name = "DistancePrecisionLabel";
            this.DistancePrecisionLabel.Size = new System.Drawing.Size(150, 13);
            this.DistancePrecisionLabel.TabIndex = 51;
            this.DistancePrecisionLabel.Text = "Distance Calculation Precision";
            //
            // HideIncompleteFlightsControl
            //
            this.HideIncompleteFlightsControl.AutoSize = true;
            this.HideIncompleteFlightsControl.Location = new System.Drawing.Point(6, 139);
            this.HideIncompleteFlightsControl.Name = "HideIncompleteFlightsControl";
            this.HideIncompleteFlightsControl.Size = new System.Drawing.Size(136, 17);
            this.HideIncompleteFlightsControl.TabIndex = 68;
            this.HideIncompleteFlightsControl.Text = "Hide Incomplete Flights";
            this.HideIncompleteFlightsControl.UseVisualStyleBackColor = true;
            this.HideIncompleteFlightsControl.CheckedChanged += new System.EventHandler(this.HideIncompleteFlightsControl_CheckedChanged);
            //
            // RemoveDelayedFlightLabel
            //
            this.RemoveDelayedFlightLabel.AutoSize = true;
            this.RemoveDelayedFlightLabel.Location = new System.Drawing.Point(6, 20);
            this.RemoveDelayedFlightLabel.Name = "RemoveDelayedFlightLabel";
            this.RemoveDelayedFlightLabel.Size = new System.Drawing.Size(218, 13);
            this.RemoveDelayedFlightLabel.TabIndex = 68;
            this.RemoveDelayedFlightLabel.Text = "Remove Delayed and Canceled Flights after:";
            //
            // RemoveDelayedFlightControl
            //
            this.RemoveDelayedFlightControl.Location = new System.Drawing.Point(9, 37);
            this.RemoveDelayedFlightControl.MaxLength = 3;
            this.RemoveDelayedFlightControl.Multiline = false;
            this.RemoveDelayedFlightControl.Name = "RemoveDelayedFlightControl";
            this.RemoveDelayedFlightControl.Size = new System.Drawing.Size(43, 23);
            this.RemoveDelayedFlightControl.TabIndex = 67;
            this.RemoveDelayedFlightControl.Text = "";
            //
            // hideDuplicatesControl
            //
            this.hideDuplicatesControl.AutoSize = true;
            this.hideDuplicatesControl.Location = new System.Drawing.Point(6, 116);
            this.hideDuplicatesControl.Name = "hideDuplicatesControl";
            this.hideDuplicatesControl.Size = new System.Drawing.Size(129, 17);
            this.hideDuplicatesControl.TabIndex = 66;
            this.hideDuplicatesControl.Text = "Hide Duplicate Flights";
            this.hideDuplicatesControl.UseVisualStyleBackColor = true;
            this.hideDuplicatesControl.CheckedChanged += new System.EventHandler(this.hideDuplicatesControl_CheckedChanged);
            //
            // ut2InterpretationGroup
            //
            this.ut2InterpretationGroup.Controls.Add(this.NotInServicePeriodLabel);
            this.ut2InterpretationGroup.Controls.Add(this.MinutesLabel10);
            this.ut2InterpretationGroup.Controls.Add(this.NotInServicePeriodControl);
            this.ut2InterpretationGroup.Controls.Add(this.hideNISAircraftControl);
            this.ut2InterpretationGroup.Location = new System.Drawing.Point(646, 301);
            this.ut2InterpretationGroup.Name = "ut2InterpretationGroup";
            this.ut2InterpretationGroup.Size = new System.Drawing.Size(254, 125);
            this.ut2InterpretationGroup.TabIndex = 95;
            this.ut2InterpretationGroup.TabStop = false;
            this.ut2InterpretationGroup.Text = "Utimate Traffic 2";
            //
            // NotInServicePeriodLabel
            //
            this.NotInServicePeriodLabel.AutoSize = true;
            this.NotInServicePeriodLabel.Location = new System.Drawing.Point(6, 69);
            this.NotInServicePeriodLabel.Name = "NotInServicePeriodLabel";
            this.NotInServicePeriodLabel.Size = new System.Drawing.Size(189, 13);
            this.NotInServicePeriodLabel.TabIndex = 67;
            this.NotInServicePeriodLabel.Text = "Remove \"Not In Service\" Aircraft After";
            //
            // MinutesLabel10
            //
            this.MinutesLabel10.AutoSize = true;
            this.MinutesLabel10.Location = new System.Drawing.Point(57, 89);
            this.MinutesLabel10.Name = "MinutesLabel10";
            this.MinutesLabel10.Size = new System.Drawing.Size(44, 13);
            this.MinutesLabel10.TabIndex = 67;
            this.MinutesLabel10.Text = "Minutes";
            //
            // NotInServicePeriodControl
            //
            this.NotInServicePeriodControl.Location = new System.Drawing.Point(9, 85);
            this.NotInServicePeriodControl.MaxLength = 3;
            this.NotInServicePeriodControl.Multiline = false;
            this.NotInServicePeriodControl.Name = "NotInServicePeriodControl";
            this.NotInServicePeriodControl.Size = new System.Drawing.Size(42, 23);
            this.NotInServicePeriodControl.TabIndex = 67;
            this.NotInServicePeriodControl.Text = "";
            //
            // hideNISAircraftControl
            //
            this.hideNISAircraftControl.AutoSize = true;
            this.hideNISAircraftControl.Location = new System.Drawing.Point(9, 32);
            this.hideNISAircraftControl.Name = "hideNISAircraftControl";
            this.hideNISAircraftControl.Size = new System.Drawing.Size(165, 17);
            this.hideNISAircraftControl.TabIndex = 67;
            this.hideNISAircraftControl.Text = "Hide \"Not In Service\" Aircraft";
            this.hideNISAircraftControl.UseVisualStyleBackColor = true;
            this.hideNISAircraftControl.CheckedChanged += new System.EventHandler(this.hideNISAircraftControl_CheckedChanged);
            //
            // DisplayModeGroup
            //
            this.DisplayModeGroup.Controls.Add(this.HonourVfrSliders);
            this.DisplayModeGroup.Controls.Add(this.HonourIfrSliders);
            this.DisplayModeGroup.Controls.Add(this.PredictionPeriodLabel);
            this.DisplayModeGroup.Controls.Add(this.PredictionPeriodControl);
            this.DisplayModeGroup.Controls.Add(this.PredictionModeButton);
            this.DisplayModeGroup.Controls.Add(this.SummaryModeButton);
            this.DisplayModeGroup.Controls.Add(this.HistoricalModeButton);
            this.DisplayModeGroup.Location = new System.Drawing.Point(18, 19);
            this.DisplayModeGroup.Name = "DisplayModeGroup";
            this.DisplayModeGroup.Size = new System.Drawing.Size(205, 215);
            this.DisplayModeGroup.TabIndex = 94;
            this.DisplayModeGroup.TabStop = false;
            this.DisplayModeGroup.Text = "Level of Detail";
            //
            // HonourVfrSliders
            //
            this.HonourVfrSliders.AutoSize = true;
            this.HonourVfrSliders.Location = new System.Drawing.Point(9, 186);
            this.HonourVfrSliders.Name = "HonourVfrSliders";
            this.HonourVfrSliders.Size = new System.Drawing.Size(182, 17);
            this.HonourVfrSliders.TabIndex = 94;
            this.HonourVfrSliders.Text = "Honour VFR Traffic Slider Values";
            this.HonourVfrSliders.UseVisualStyleBackColor = true;
            this.HonourVfrSliders.CheckedChanged += new System.EventHandler(this.HonourVfrSliders_CheckedChanged);
            //
            // HonourIfrSliders
            //
            this.HonourIfrSliders.AutoSize = true;
            this.HonourIfrSliders.Location = new System.Drawing.Point(9, 162);
            this.HonourIfrSliders.Name = "HonourIfrSliders";
            this.HonourIfrSliders.Size = new System.Drawing.Size(178, 17);
            this.HonourIfrSliders.TabIndex = 69;
            this.HonourIfrSliders.Text = "Honour IFR Traffic Slider Values";
            this.HonourIfrSliders.UseVisualStyleBackColor = true;
            this.HonourIfrSliders.CheckedChanged += new System.EventHandler(this.HonourIfrSliders_CheckedChanged);
            //
            // PredictionPeriodLabel
            //
            this.PredictionPeriodLabel.AutoSize = true;
            this.PredictionPeriodLabel.Enabled = false;
            this.PredictionPeriodLabel.Location = new System.Drawing.Point(6, 101);
            this.PredictionPeriodLabel.Name = "PredictionPeriodLabel";
            this.PredictionPeriodLabel.Size = new System.Drawing.Size(157, 13);
            this.PredictionPeriodLabel.TabIndex = 74;
            this.PredictionPeriodLabel.Text = "Future Prediction Period (Hours)";
            //
            // PredictionPeriodControl
            //
            this.PredictionPeriodControl.Enabled = false;
            this.PredictionPeriodControl.FormattingEnabled = true;
            this.PredictionPeriodControl.Items.AddRange(new object[] {
            "1",
            "2",
            "4",
            "8",
            "12",
            "18"});
            this.PredictionPeriodControl.Location = new System.Drawing.Point(9, 120);
            this.PredictionPeriodControl.Name = "PredictionPeriodControl";
            this.PredictionPeriodControl.Size = new System.Drawing.Size(154, 21);
            this.PredictionPeriodControl.TabIndex = 75;
            this.PredictionPeriodControl.Text = "Select a value";
            this.PredictionPeriodControl.SelectedIndexChanged += new System.EventHandler(this.PredictionPeriodControl_SelectedIndexChanged);
            this.PredictionPeriodControl.TextChanged += new System.EventHandler(this.PredictionPeriodControl_TextChanged);
            //
            // PredictionModeButton
            //
            this.PredictionModeButton.AllowDrop = true;
            this.PredictionModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PredictionModeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PredictionModeButton.Location = new System.Drawing.Point(9, 65);
            this.PredictionModeButton.Name = "PredictionModeButton";
            this.PredictionModeButton.Size = new System.Drawing.Size(84, 17);
            this.PredictionModeButton.TabIndex = 93;
            this.PredictionModeButton.Text = "Prediction";
            this.PredictionModeButton.UseVisualStyleBackColor = true;
            this.PredictionModeButton.CheckedChanged += new System.EventHandler(this.PredictionButton_CheckedChanged);
            //
            // SummaryModeButton
            //
            this.SummaryModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SummaryModeButton.Location = new System.Drawing.Point(9, 19);
            this.SummaryModeButton.Name = "SummaryModeButton";
            this.SummaryModeButton.Size = new System.Drawing.Size(84, 17);
            this.SummaryModeButton.TabIndex = 91;
            this.SummaryModeButton.Text = "Summary ";
            this.SummaryModeButton.UseVisualStyleBackColor = true;
            this.SummaryModeButton.CheckedChanged += new System.EventHandler(this.SummaryModeButton_CheckedChanged);
            //
            // HistoricalModeButton
            //
            this.HistoricalModeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.HistoricalModeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.HistoricalModeButton.Location = new System.Drawing.Point(9, 42);
            this.HistoricalModeButton.Name = "HistoricalModeButton";
            this.HistoricalModeButton.Size = new System.Drawing.Size(84, 17);
            this.HistoricalModeButton.TabIndex = 92;
            this.HistoricalModeButton.Text = "Historical";
            this.HistoricalModeButton.UseVisualStyleBackColor = true;
            this.HistoricalModeButton.CheckedChanged += new System.EventHandler(this.DetailedModeButton_CheckedChanged);
            //
            // UnsavedValuesLabel2
            //
            this.UnsavedValuesLabel2.AutoSize = true;
            this.UnsavedValuesLabel2.Location = new System.Drawing.Point(56, 372);
            this.UnsavedValuesLabel2.Name = "UnsavedValuesLabel2";
            this.UnsavedValuesLabel2.Size = new System.Drawing.Size(153, 13);
            this.UnsavedValuesLabel2.TabIndex = 73;
            this.UnsavedValuesLabel2.Text = "Changes have not been saved";
            //
            // UnsavedValuesLogo2
            //
            this.UnsavedValuesLogo2.Image = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo2.Image")));
            this.UnsavedValuesLogo2.InitialImage = ((System.Drawing.Image)(resources.GetObject("UnsavedValuesLogo2.InitialImage")));
            this.UnsavedValuesLogo2.Location = new System.Drawing.Point(6, 357);
            this.UnsavedValuesLogo2.Name = "UnsavedValuesLogo2";
            this.UnsavedValuesLogo2.Size = new System.Drawing.Size(44, 40);
            this.UnsavedValuesLogo2.TabIndex = 72;
            this.UnsavedValuesLogo2.TabStop = false;
            //
            // ReconnectStateLabel2
            //
            this.ReconnectStateLabel2.AutoSize = true;
            this.ReconnectStateLabel2.Location = new System.Drawing.Point(56, 416);
            this.ReconnectStateLabel2.Name = "ReconnectStateLabel2";
            this.ReconnectStateLabel2.Size = new System.Drawing.Size(350, 13);
            this.ReconnectStateLabel2.TabIndex = 67;
            this.ReconnectStateLabel2.Text = "Please disconnect and reconnect to the simulator to apply your changes.";
            //
            // ReconnectStateLogo2
            //
            this.ReconnectStateLogo2.Image = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo2.Image")));
            this.ReconnectStateLogo2.InitialImage = ((System.Drawing.Image)(resources.GetObject("ReconnectStateLogo2.InitialImage")));
            this.ReconnectStateLogo2.Location = new System.Drawing.Point(6, 403);
            this.ReconnectStateLogo2.Name = "ReconnectStateLogo2";
            this.ReconnectStateLogo2.Size = new System.Drawing.Size(44, 40);
            this.ReconnectStateLogo2.TabIndex = 66;
            this.ReconnectStateLogo2.TabStop = false;
            //
            // DeparturesGroup
            //
            this.DeparturesGroup.Controls.Add(this.DefaultNonBglDepTimesCtrl);
            this.DeparturesGroup.Controls.Add(this.ExtendFinalCallLabel);
            this.DeparturesGroup.Controls.Add(this.ExtendFinalCallCtrl);
            this.DeparturesGroup.Controls.Add(this.DelayClosedFlightControl);
            this.DeparturesGroup.Controls.Add(this.DelayClosedFlightLabel);
            this.DeparturesGroup.Controls.Add(this.MinutesLabel6);
            this.DeparturesGroup.Controls.Add(this.RemoveDeparturesPeriodControl);
            this.DeparturesGroup.Controls.Add(this.RemoveDeparturesPeriodLabel);
            this.DeparturesGroup.Controls.Add(this.HideDepartedDeparturesControl);
            this.DeparturesGroup.Controls.Add(this.RemainsInViewPeriodControl);
            this.DeparturesGroup.Location = new System.Drawing.Point(329, 19);
            this.DeparturesGroup.Name = "DeparturesGroup";
            this.DeparturesGroup.Size = new System.Drawing.Size(251, 179);
            this.DeparturesGroup.TabIndex = 45;
            this.DeparturesGroup.TabStop = false;
            this.DeparturesGroup.Text = "Departures";
            //
            // DefaultNonBglDepTimesCtrl
            //
            this.DefaultNonBglDepTimesCtrl.AutoSize = true;
            this.DefaultNonBglDepTimesCtrl.Location = new System.Drawing.Point(9, 149);
            this.DefaultNonBglDepTimesCtrl.Name = "DefaultNonBglDepTimesCtrl";
            this.DefaultNonBglDepTimesCtrl.Size = new System.Drawing.Size(245, 17);
            this.DefaultNonBglDepTimesCtrl.TabIndex = 73;
            this.DefaultNonBglDepTimesCtrl.Text = "Update Departure Times for Incomplete Flights";
            this.DefaultNonBglDepTimesCtrl.UseVisualStyleBackColor = true;
            this.DefaultNonBglDepTimesCtrl.CheckedChanged += new System.EventHandler(this.DefaultNonBglDepTimes_CheckedChanged);
            //
            // ExtendFinalCallLabel
            //
            this.ExtendFinalCallLabel.AutoSize = true;
            this.ExtendFinalCallLabel.Location = new System.Drawing.Point(6, 33);
            this.ExtendFinalCallLabel.Name = "ExtendFinalCallLabel";
            this.ExtendFinalCallLabel.Size = new System.Drawing.Size(103, 13);
            this.ExtendFinalCallLabel.TabIndex = 72;
            this.ExtendFinalCallLabel.Text = "Extend Final Call for ";
            //
            // ExtendFinalCallCtrl
            //
            this.ExtendFinalCallCtrl.Location = new System.Drawing.Point(194, 30);
            this.ExtendFinalCallCtrl.MaxLength = 3;
            this.ExtendFinalCallCtrl.Multiline = false;
            this.ExtendFinalCallCtrl.Name = "ExtendFinalCallCtrl";
            this.ExtendFinalCallCtrl.Size = new System.Drawing.Size(42, 23);
            this.ExtendFinalCallCtrl.TabIndex = 71;
            this.ExtendFinalCallCtrl.Text = "";
            this.ExtendFinalCallCtrl.TextChanged += new System.EventHandler(this.FinalCallExtendedCtrl_TextChanged);
            //
            // DelayClosedFlightControl
            //
            this.DelayClosedFlightControl.Location = new System.Drawing.Point(194, 58);
            this.DelayClosedFlightControl.MaxLength = 3;
            this.DelayClosedFlightControl.Multiline = false;
            this.DelayClosedFlightControl.Name = "DelayClosedFlightControl";
            this.DelayClosedFlightControl.Size = new System.Drawing.Size(42, 23);
            this.DelayClosedFlightControl.TabIndex = 69;
            this.DelayClosedFlightControl.Text = "";
            this.DelayClosedFlightControl.TextChanged += new System.EventHandler(this.DelayClosedFlightControl_TextChanged);
            //
            // DelayClosedFlightLabel
            //
            this.DelayClosedFlightLabel.AutoSize = true;
            this.DelayClosedFlightLabel.Location = new System.Drawing.Point(6, 61);
            this.DelayClosedFlightLabel.Name = "DelayClosedFlightLabel";
            this.DelayClosedFlightLabel.Size = new System.Drawing.Size(132, 13);
            this.DelayClosedFlightLabel.TabIndex = 70;
            this.DelayClosedFlightLabel.Text = "Delay Prepared Flight after";
            //
            // MinutesLabel6
            //
            this.MinutesLabel6.AutoSize = true;
            this.MinutesLabel6.Location = new System.Drawing.Point(194, 14);
            this.MinutesLabel6.Name = "MinutesLabel6";
            this.MinutesLabel6.Size = new System.Drawing.Size(44, 13);
            this.MinutesLabel6.TabIndex = 50;
            this.MinutesLabel6.Text = "Minutes";
            this.MinutesLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // RemoveDeparturesPeriodControl
            //
            this.RemoveDeparturesPeriodControl.Location = new System.Drawing.Point(194, 87);
            this.RemoveDeparturesPeriodControl.MaxLength = 3;
            this.RemoveDeparturesPeriodControl.Multiline = false;
            this.RemoveDeparturesPeriodControl.Name = "RemoveDeparturesPeriodControl";
            this.RemoveDeparturesPeriodControl.Size = new System.Drawing.Size(42, 23);
            this.RemoveDeparturesPeriodControl.TabIndex = 53;
            this.RemoveDeparturesPeriodControl.Text = "";
            this.RemoveDeparturesPeriodControl.TextChanged += new System.EventHandler(this.RemoveDeparturesPeriodControl_TextChanged);
            //
            // RemoveDeparturesPeriodLabel
            //
            this.RemoveDeparturesPeriodLabel.AutoSize = true;
            this.RemoveDeparturesPeriodLabel.Location = new System.Drawing.Point(6, 90);
            this.RemoveDeparturesPeriodLabel.Name = "RemoveDeparturesPeriodLabel";
            this.RemoveDeparturesPeriodLabel.Size = new System.Drawing.Size(151, 13);
            this.RemoveDeparturesPeriodLabel.TabIndex = 54;
            this.RemoveDeparturesPeriodLabel.Text = "Remove Departed Flights after";
            //
            // HideDepartedDeparturesControl
            //
            this.HideDepartedDeparturesControl.AutoSize = true;
            this.HideDepartedDeparturesControl.Location = new System.Drawing.Point(9, 118);
            this.HideDepartedDeparturesControl.Name = "HideDepartedDeparturesControl";
            this.HideDepartedDeparturesControl.Size = new System.Drawing.Size(153, 17);
            this.HideDepartedDeparturesControl.TabIndex = 31;
            this.HideDepartedDeparturesControl.Text = "Hide Airbourne Flights after";
            this.HideDepartedDeparturesControl.UseVisualStyleBackColor = true;
            this.HideDepartedDeparturesControl.CheckedChanged += new System.EventHandler(this.HideDepartedDeparturesControl_CheckedChanged);
            //
            // RemainsInViewPeriodControl
            //
            this.RemainsInViewPeriodControl.Location = new System.Drawing.Point(194, 116);
            this.RemainsInViewPeriodControl.MaxLength = 3;
            this.RemainsInViewPeriodControl.Multiline = false;
            this.RemainsInViewPeriodControl.Name = "RemainsInViewPeriodControl";
            this.RemainsInViewPeriodControl.Size = new System.Drawing.Size(43, 23);
            this.RemainsInViewPeriodControl.TabIndex = 28;
            this.RemainsInViewPeriodControl.Text = "";
            this.RemainsInViewPeriodControl.TextChanged += new System.EventHandler(this.RemainsInViewPeriodControl_TextChanged);
            //
            // ArrivalsGroup
            //
            this.ArrivalsGroup.Controls.Add(this.DefaultNonBglArrTimesCtrl);
            this.ArrivalsGroup.Controls.Add(this.MinutesLabel3);
            this.ArrivalsGroup.Controls.Add(this.TerminatedArrivalPeriodControl);
            this.ArrivalsGroup.Controls.Add(this.ArrivalScheduleOffsetControl);
            this.ArrivalsGroup.Controls.Add(this.TerminatedArrivalPeriodLabel);
            this.ArrivalsGroup.Controls.Add(this.BaggageReclaimPeriodLabel);
            this.ArrivalsGroup.Controls.Add(this.BaggageReclaimPeriodControl);
            this.ArrivalsGroup.Controls.Add(this.ArrivalScheduleOffsetLabel);
            this.ArrivalsGroup.Location = new System.Drawing.Point(329, 213);
            this.ArrivalsGroup.Name = "ArrivalsGroup";
            this.ArrivalsGroup.Size = new System.Drawing.Size(254, 150);
            this.ArrivalsGroup.TabIndex = 44;
            this.ArrivalsGroup.TabStop = false;
            this.ArrivalsGroup.Text = "Arrivals";
            //
            // DefaultNonBglArrTimesCtrl
            //
            this.DefaultNonBglArrTimesCtrl.AllowDrop = true;
            this.DefaultNonBglArrTimesCtrl.AutoSize = true;
            this.DefaultNonBglArrTimesCtrl.Location = new System.Drawing.Point(9, 124);
            this.DefaultNonBglArrTimesCtrl.Name = "DefaultNonBglArrTimesCtrl";
            this.DefaultNonBglArrTimesCtrl.Size = new System.Drawing.Size(232, 17);
            this.DefaultNonBglArrTimesCtrl.TabIndex = 74;
            this.DefaultNonBglArrTimesCtrl.Text = "Estimate Arrival Times for Incomplete Flights";
            this.DefaultNonBglArrTimesCtrl.UseVisualStyleBackColor = true;
            this.DefaultNonBglArrTimesCtrl.CheckedChanged += new System.EventHandler(this.DefaultNonBglArrTimesCtrl_CheckedChanged);
            //
            // MinutesLabel3
            //
            this.MinutesLabel3.AutoSize = true;
            this.MinutesLabel3.Location = new System.Drawing.Point(200, 13);
            this.MinutesLabel3.Name = "MinutesLabel3";
            this.MinutesLabel3.Size = new System.Drawing.Size(44, 13);
            this.MinutesLabel3.TabIndex = 49;
            this.MinutesLabel3.Text = "Minutes";
            //
            // TerminatedArrivalPeriodControl
            //
            this.TerminatedArrivalPeriodControl.Location = new System.Drawing.Point(199, 88);
            this.TerminatedArrivalPeriodControl.MaxLength = 3;
            this.TerminatedArrivalPeriodControl.Multiline = false;
            this.TerminatedArrivalPeriodControl.Name = "TerminatedArrivalPeriodControl";
            this.TerminatedArrivalPeriodControl.Size = new System.Drawing.Size(42, 23);
            this.TerminatedArrivalPeriodControl.TabIndex = 35;
            this.TerminatedArrivalPeriodControl.Text = "";
            this.TerminatedArrivalPeriodControl.TextChanged += new System.EventHandler(this.TerminatedArrivalPeriodControl_TextChanged);
            //
            // ArrivalScheduleOffsetControl
            //
            this.ArrivalScheduleOffsetControl.Location = new System.Drawing.Point(199, 30);
            this.ArrivalScheduleOffsetControl.MaxLength = 3;
            this.ArrivalScheduleOffsetControl.Multiline = false;
            this.ArrivalScheduleOffsetControl.Name = "ArrivalScheduleOffsetControl";
            this.ArrivalScheduleOffsetControl.Size = new System.Drawing.Size(42, 23);
            this.ArrivalScheduleOffsetControl.TabIndex = 39;
            this.ArrivalScheduleOffsetControl.Text = "";
            this.ArrivalScheduleOffsetControl.TextChanged += new System.EventHandler(this.ArrivalScheduleOffsetControl_TextChanged);
            //
            // TerminatedArrivalPeriodLabel
            //
            this.TerminatedArrivalPeriodLabel.AutoSize = true;
            this.TerminatedArrivalPeriodLabel.Location = new System.Drawing.Point(6, 94);
            this.TerminatedArrivalPeriodLabel.Name = "TerminatedArrivalPeriodLabel";
            this.TerminatedArrivalPeriodLabel.Size = new System.Drawing.Size(151, 13);
            this.TerminatedArrivalPeriodLabel.TabIndex = 36;
            this.TerminatedArrivalPeriodLabel.Text = "Remove Diverted Arrivals after";
            //
            // BaggageReclaimPeriodLabel
            //
            this.BaggageReclaimPeriodLabel.AutoSize = true;
            this.BaggageReclaimPeriodLabel.Location = new System.Drawing.Point(6, 62);
            this.BaggageReclaimPeriodLabel.Name = "BaggageReclaimPeriodLabel";
            this.BaggageReclaimPeriodLabel.Size = new System.Drawing.Size(145, 13);
            this.BaggageReclaimPeriodLabel.TabIndex = 38;
            this.BaggageReclaimPeriodLabel.Text = "Remove Parked Arrivals after";
            //
            // BaggageReclaimPeriodControl
            //
            this.BaggageReclaimPeriodControl.Location = new System.Drawing.Point(199, 59);
            this.BaggageReclaimPeriodControl.MaxLength = 3;
            this.BaggageReclaimPeriodControl.Multiline = false;
            this.BaggageReclaimPeriodControl.Name = "BaggageReclaimPeriodControl";
            this.BaggageReclaimPeriodControl.Size = new System.Drawing.Size(42, 23);
            this.BaggageReclaimPeriodControl.TabIndex = 37;
            this.BaggageReclaimPeriodControl.Text = "";
            this.BaggageReclaimPeriodControl.TextChanged += new System.EventHandler(this.BaggageReclaimPeriodControl_TextChanged);
            //
            // ArrivalScheduleOffsetLabel
            //
            this.ArrivalScheduleOffsetLabel.AutoSize = true;
            this.ArrivalScheduleOffsetLabel.Location = new System.Drawing.Point(6, 33);
            this.ArrivalScheduleOffsetLabel.Name = "ArrivalScheduleOffsetLabel";
            this.ArrivalScheduleOffsetLabel.Size = new System.Drawing.Size(115, 13);
            this.ArrivalScheduleOffsetLabel.TabIndex = 40;
            this.ArrivalScheduleOffsetLabel.Text = "Arrival Schedule Offset";
            //
            // LogosTab
            //
            this.LogosTab.AutoScroll = true;
            this.LogosTab.Controls.Add(this.aiPackageGroup);
            this.LogosTab.Controls.Add(this.AirportLogosGroup);
            this.LogosTab.Controls.Add(this.UnsavedValuesLabel6);
            this.LogosTab.Controls.Add(this.UnsavedValuesLogo6);
            this.LogosTab.Controls.Add(this.ReconnectStateLabel6);
            this.LogosTab.Controls.Add(this.ReconnectStateLogo6);
            this.LogosTab.Controls.Add(this.AirlineLogosGroup);
            this.LogosTab.Controls.Add(this.UserLogosPathLabel);
            this.LogosTab.Controls.Add(this.UserLogosPathControl);
            this.LogosTab.Controls.Add(this.UserLogosPathButton);
            this.LogosTab.Location = new System.Drawing.Point(4, 22);
            this.LogosTab.Name = "LogosTab";
            this.LogosTab.Padding = new System.Windows.Forms.Padding(3);
            this.LogosTab.Size = new System.Drawing.Size(938, 462);
            this.LogosTab.TabIndex = 4;
            this.LogosTab.Text = "Logos";
            this.LogosTab.UseVisualStyleBackColor = true;
            //
            // aiPackageGroup
            //
            this.aiPackageGroup.Controls.Add(this.aigLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.trafficGlobalLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.universalAiLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.noAiLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.ut2AiLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.trafficXLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.myTrafficXLogosCtrl);
            this.aiPackageGroup.Controls.Add(this.orbxLogosCtrl);
            this.aiPackageGroup.Location = new System.Drawing.Point(17, 26);
            this.aiPackageGroup.Name = "aiPackageGroup";
            this.aiPackageGroup.Size = new System.Drawing.Size(264, 211);
            this.aiPackageGroup.TabIndex = 79;
            this.aiPackageGroup.TabStop = false;
            this.aiPackageGroup.Text = "Use default product logos for:";
            //
            // aigLogosCtrl
            //
            this.aigLogosCtrl.AutoSize = true;
            this.aigLogosCtrl.Location = new System.Drawing.Point(6, 42);
            this.aigLogosCtrl.Name = "aigLogosCtrl";
            this.aigLogosCtrl.Size = new System.Drawing.Size(137, 17);
            this.aigLogosCtrl.TabIndex = 82;
            this.aigLogosCtrl.TabStop = true;
            this.aigLogosCtrl.Text = "AIG (Alpha India Group)";
            this.aigLogosCtrl.UseVisualStyleBackColor = true;
            this.aigLogosCtrl.CheckedChanged += new System.EventHandler(this.aigLogosCtrl_CheckedChanged);
            //
            // trafficGlobalLogosCtrl
            //
            this.trafficGlobalLogosCtrl.AutoSize = true;
            this.trafficGlobalLogosCtrl.Location = new System.Drawing.Point(6, 65);
            this.trafficGlobalLogosCtrl.Name = "trafficGlobalLogosCtrl";
            this.trafficGlobalLogosCtrl.Size = new System.Drawing.Size(138, 17);
            this.trafficGlobalLogosCtrl.TabIndex = 81;
            this.trafficGlobalLogosCtrl.TabStop = true;
            this.trafficGlobalLogosCtrl.Text = "Just Flight Traffic Global";
            this.trafficGlobalLogosCtrl.UseVisualStyleBackColor = true;
            this.trafficGlobalLogosCtrl.CheckedChanged += new System.EventHandler(this.trafficGlobalLogosCtrl_CheckedChanged);
            //
            // universalAiLogosCtrl
            //
            this.universalAiLogosCtrl.AutoSize = true;
            this.universalAiLogosCtrl.Location = new System.Drawing.Point(6, 19);
            this.universalAiLogosCtrl.Name = "universalAiLogosCtrl";
            this.universalAiLogosCtrl.Size = new System.Drawing.Size(188, 17);
            this.universalAiLogosCtrl.TabIndex = 80;
            this.universalAiLogosCtrl.TabStop = true;
            this.universalAiLogosCtrl.Text = "UNIVERSAL (Any or all packages)";
            this.universalAiLogosCtrl.UseVisualStyleBackColor = true;
            this.universalAiLogosCtrl.CheckedChanged += new System.EventHandler(this.mtxUt2LogosCtrl_CheckedChanged);
            //
            // noAiLogosCtrl
            //
            this.noAiLogosCtrl.AutoSize = true;
            this.noAiLogosCtrl.Location = new System.Drawing.Point(6, 180);
            this.noAiLogosCtrl.Name = "noAiLogosCtrl";
            this.noAiLogosCtrl.Size = new System.Drawing.Size(51, 17);
            this.noAiLogosCtrl.TabIndex = 79;
            this.noAiLogosCtrl.TabStop = true;
            this.noAiLogosCtrl.Text = "None";
            this.noAiLogosCtrl.UseVisualStyleBackColor = true;
            this.noAiLogosCtrl.CheckedChanged += new System.EventHandler(this.noAiLogosCtrl_CheckedChanged);
            //
            // ut2AiLogosCtrl
            //
            this.ut2AiLogosCtrl.AutoSize = true;
            this.ut2AiLogosCtrl.Location = new System.Drawing.Point(6, 157);
            this.ut2AiLogosCtrl.Name = "ut2AiLogosCtrl";
            this.ut2AiLogosCtrl.Size = new System.Drawing.Size(153, 17);
            this.ut2AiLogosCtrl.TabIndex = 78;
            this.ut2AiLogosCtrl.TabStop = true;
            this.ut2AiLogosCtrl.Text = "Flight1 Ultimate Traffic Live";
            this.ut2AiLogosCtrl.UseVisualStyleBackColor = true;
            this.ut2AiLogosCtrl.CheckedChanged += new System.EventHandler(this.ut2AiLogosCtrl_CheckedChanged);
            //
            // trafficXLogosCtrl
            //
            this.trafficXLogosCtrl.AutoSize = true;
            this.trafficXLogosCtrl.Location = new System.Drawing.Point(6, 88);
            this.trafficXLogosCtrl.Name = "trafficXLogosCtrl";
            this.trafficXLogosCtrl.Size = new System.Drawing.Size(126, 17);
            this.trafficXLogosCtrl.TabIndex = 75;
            this.trafficXLogosCtrl.TabStop = true;
            this.trafficXLogosCtrl.Text = "Just Flight Traffic 360";
            this.trafficXLogosCtrl.UseVisualStyleBackColor = true;
            this.trafficXLogosCtrl.CheckedChanged += new System.EventHandler(this.trafficXLogosCtrl_CheckedChanged);
            //
            // myTrafficXLogosCtrl
            //
            this.myTrafficXLogosCtrl.AutoSize = true;
            this.myTrafficXLogosCtrl.Location = new System.Drawing.Point(6, 134);
            this.myTrafficXLogosCtrl.Name = "myTrafficXLogosCtrl";
        }
            #endregion
    }

    #endregion
}
