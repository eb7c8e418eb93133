/*
 * Event handlers for the time, hot-key, logo and flaps controls copy each control's value into the
 * shared _settings object unless _supressEvents is set. Most also show the unsaved-values
 * indicator, and the logo and time handlers mark a simulator reconnect as mandatory.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    public sealed partial class SettingsNotebook : Form
    {
        /// <summary>
        /// While true, every handler below returns early, so controls can be set from code without
        /// writing those values back into _settings.
        /// </summary>
        bool _supressEvents;
        #region Event handling


        private void F11HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                // The selected text is mapped to the command enum through UiCommandNames; hot-key
                // handlers don't show the unsaved indicator.
                _settings.f11HotKeyCommand = UiCommandNames.toEnum(this.F11HotKeyCommandCtrl.Text);
            }
        }

        private void F12HotKeyCommandCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_supressEvents)
            {
                _settings.f12HotKeyCommand = UiCommandNames.toEnum(this.F12HotKeyCommandCtrl.Text);
            }
        }

        private void aigLogosCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Only checking records AIG; unchecking leaves _settings unchanged.
            if (this.aigLogosCtrl.Checked)
            {
                 _settings.aiPackage = StbSettings.AI_PACKAGE.AIG;
                SetUnSavedValuesVisibility(true);
                SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
           }
        }
        private void LocalTimeBtn_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            _settings.simTimePresentation = StbSettings.TIME_PRESENTATION.LOCAL;
            SetUnSavedValuesVisibility(true);
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
        }

        /// <summary>
        /// Sets Zulu presentation, the counterpart of LocalTimeBtn_CheckedChanged.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            _settings.simTimePresentation = StbSettings.TIME_PRESENTATION.ZULU;
            SetUnSavedValuesVisibility(true);
            SetFSReconnectState(TB_ACTION_REQUIRED.RECONNECT_MANDATORY);
        }

        private void enableDepartureFlapsCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (_supressEvents) return;
            // Unlike the time and logo settings, this change requests no reconnect.
            _settings.isDepartureFlapsEnabled = enableDepartureFlapsCtrl.Checked;
            SetUnSavedValuesVisibility(true);
        }
        #endregion

    }
}
