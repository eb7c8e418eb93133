/*
 * Event handlers for the settings form that react to user edits by updating the shared _settings
 * object, marking values as unsaved and, for some settings, showing a reconnect or restart notice.
 * Most handlers do nothing while _supressEvents is true, so the form can fill its controls without
 * looking edited. Many text handlers only raise _settings.unSavedValues and do not read the
 * control's value here. SetFSReconnectState holds _reconnectState, which only rises until reset to
 * NO_ACTION, and drives the matching labels. A language change can reload the headings and state
 * tables through StbFileHelper before switching the culture and reapplying translated text with
 * ApplyNLSToForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.Simulator.Objects;

namespace PELRENIX.STB.Client
{
	public sealed partial class SettingsNotebook : System.Windows.Forms.Form
	{
		/// <summary>
		/// Finds the language code by matching the selected display name against
		/// languagesSupported, then taking the entry at the same index in languageCodesSupported.
		/// The two arrays must stay parallel. For example, names {"English","Deutsch"} with codes
		/// {"en","de"} turn "Deutsch" into "de".
		/// </summary>
		private void LanguageControl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				string newLanguageCode = null;
				string newLanguageName = (string) LanguageControl.SelectedItem;
				// The loop has no break, so if a name appears twice the last matching index wins.
				// If nothing matches, newLanguageCode stays null.
				for( int i = 0; i < _settings.languagesSupported.Length; i++ )
				{
					if( newLanguageName.Equals( _settings.languagesSupported[i] ) == true )
						newLanguageCode = _settings.languageCodesSupported[i];
				}
				// When the code is unchanged, no dialog is shown, but the culture is still
				// reapplied and the values are still marked unsaved below.
				if( newLanguageCode != _settings.languageCode )
				{
					// Yes switches the language and reloads the default headings and states, No
					// switches without reloading, and Cancel restores the old selection.
					DialogResult response = MessageBox.Show( Language.GetNLSText(Language.STRING_KEYS.CHANGE_HEADINGS_STATES_QUESTION), VRMF.getShortVersion(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question );
					switch( response )
					{
						case DialogResult.Yes:
							if( TraceLogEx.traceSwitch.TraceVerbose == true )
								TraceLogEx.Write("New language {0} selected, now reloading default headings and states in new language.", newLanguageCode );
						
							// First check that we have tables to read/load the data 
							// into otherwise there is no point in going any 
							// further.
							if( _headingsDataTable == null )
								CreateHeadersTable();
							// Each table is created on first use, so the loaders below always get
							// a non-null table to fill.
							StbFileHelper.LoadColumnHeadings( _headingsDataTable, newLanguageCode );
							if( _arrivalStatesDataTable == null )
								CreateArrivalStatesTable();
							StbFileHelper.LoadStateTranslations( _arrivalStatesDataTable, newLanguageCode, Aircraft.FLIGHT_CONTEXT.ARRIVALS );
							if( _departureStatesDataTable == null )
								CreateDepartureStatesTable();
							StbFileHelper.LoadStateTranslations( _departureStatesDataTable, newLanguageCode, Aircraft.FLIGHT_CONTEXT.DEPARTURES );
						
							// Tell the client that all data in all the tables has
							// changed.
							_headingDataHasChanged = true;
							_arrivalDataHasChanged = true;
							_departureDataHasChanged = true;

							// The fact we are changing the language is assumed to 
							// be sufficient justification for resetting these.
							_settings.language = newLanguageName;
							_settings.languageCode = newLanguageCode;
							break;
						// The language fields are updated here too, so setCulture below uses the
						// new code even though the tables keep their old text.
						case DialogResult.No:
							if( TraceLogEx.traceSwitch.TraceVerbose == true )
								TraceLogEx.Write("New language {0} selected, default headings and states reload in new language declined.", newLanguageCode );
						
							// The fact we are changing the language is still assumed
							// to be sufficient justification for resetting these.
							_settings.language = newLanguageName;
							_settings.languageCode = newLanguageCode;
							break;
						case DialogResult.Cancel:
							if( TraceLogEx.traceSwitch.TraceVerbose == true )
								TraceLogEx.Write("Language change to {0} cancelled.", newLanguageCode );
							// It seems there is no easy solution here, as resetting the SelectedIndex
							// property seems to be the only way to go, this however fires another
							// SelectedIndexChanged event thereby once again displaying the same dialogue,
							// blocking this is the only known solution ! ?. The only alternative seems
							// to be to return now, before changing anything else.
							LanguageControl.SelectedItem = _settings.language;
							// Reassigning SelectedItem above runs this handler again. That nested
							// call finds the current code, so it skips the dialog, but it still
							// reapplies the current culture and sets the unsaved flag.
							return;
					}
				}
				// Set the new language in the Language object, which ensures all
				// subsequently retrieved strings are in the new language.
				Language.setCulture( _settings.languageCode );
				ApplyNLSToForm( );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Copies the checkbox straight into settings. No reconnect is requested.
		/// </summary>
		private void ShowTodaysDataOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.showTodaysDataOnly= ShowTodaysDataOnly.Checked;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Clicking the colour sample behaves exactly like clicking the colour button.
		/// </summary>
		private void ControlsBackColourSample_Click(object sender, System.EventArgs e)
		{
			ControlsBackColourButton_Click(sender, e);
		}
		/// <summary>
		/// The dialog opens on the stored colour. Only OK commits the choice to both the sample and
		/// settings, and a cancelled dialog changes nothing.
		/// </summary>
		private void ControlsBackColourButton_Click(object sender, System.EventArgs e)
		{
			aColourDialogue.Color = _settings.controlsBackColour;
			if( aColourDialogue.ShowDialog( this ).Equals( DialogResult.OK ) )
			{
				ControlsBackColourSample.BackColor = aColourDialogue.Color;
				_settings.controlsBackColour = aColourDialogue.Color;
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Starts browsing at the stored logo path. On OK, setting UserLogosPathControl.Text also
		/// raises its TextChanged handler, which stores the trimmed text again unless events are
		/// suppressed.
		/// </summary>
		private void UserLogoPathButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.SelectedPath = _settings.userLogoPath;
			if( dialog.ShowDialog( this ).Equals( DialogResult.OK) )
			{
				_settings.userLogoPath = dialog.SelectedPath;
				UserLogosPathControl.Text = _settings.userLogoPath;
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_OPTIONAL );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Stores the trimmed path text on every edit, so surrounding spaces are never saved.
		/// </summary>
		private void UserLogosPathControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.userLogoPath = UserLogosPathControl.Text.Trim();
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_OPTIONAL );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Shows both pairs of restart icons and labels. It does not change _reconnectState.
		/// </summary>
		private void SetRestartFSState()
		{
			RestartFSIcon.Visible = true;
			RestartFSLabel.Visible = true;
			RestartFSIcon1.Visible = true;
			RestartFSLabel1.Visible = true;
		}
		/// <summary>
		/// Escalates the reconnect notice. NO_ACTION always hides it and resets the state. Any
		/// other request applies only if its enum value is higher than the current state, so a
		/// request at the same or lower value leaves both the state and the text as they are. For
		/// example, after RECONNECT_MANDATORY, a later RECONNECT_OPTIONAL is ignored. This relies
		/// on TB_ACTION_REQUIRED values being ordered by severity.
		/// </summary>
		public void SetFSReconnectState( TB_ACTION_REQUIRED newState )
		{
			if( newState.Equals( SettingsNotebook.TB_ACTION_REQUIRED.NO_ACTION ) )
			{
				SetFSReconnectVisibility( false );
				_reconnectState = SettingsNotebook.TB_ACTION_REQUIRED.NO_ACTION;
			}
			else
				if( _reconnectState < newState )
			{
				_reconnectState = newState;
				// The reconnect messages are filled with the simulator name, and the restart
				// message with Application.ProductName.
				switch( newState )
				{
					case SettingsNotebook.TB_ACTION_REQUIRED.RECONNECT_OPTIONAL:
						string[] overridenMembers = new string[]{FlightSimulator.GetSimulatorName()};
						SetFSReconnectVisibility( true );
						SetFSReconnectText( Language.STRING_KEYS.RECONNECT_OPTIONAL_MEMBERS, overridenMembers );
						break;
					case SettingsNotebook.TB_ACTION_REQUIRED.RECONNECT_MANDATORY:
						string[] overridenMembers1 = new string[]{FlightSimulator.GetSimulatorName()};
						SetFSReconnectVisibility( true );
						SetFSReconnectText( Language.STRING_KEYS.RECONNECT_MANDATORY_MEMBERS, overridenMembers1 );
						break;
					case SettingsNotebook.TB_ACTION_REQUIRED.RESTART_TB:
						SetFSReconnectVisibility( true );
						string[] overridenMembers2 = new string[]{Application.ProductName};
						SetFSReconnectText( Language.STRING_KEYS.RESTART_TB_MEMBERS, overridenMembers2 );
						break;
				}
			}
		}
		/// <summary>
		/// Shows or hides every unsaved-values label and logo together, so the marker is consistent
		/// wherever it appears.
		/// </summary>
		private void SetUnSavedValuesVisibility(bool visible)
		{
			UnsavedValuesLabel1.Visible = visible;
			UnsavedValuesLabel2.Visible = visible;
			UnsavedValuesLabel4.Visible = visible;
			UnsavedValuesLabel5.Visible = visible;
			UnsavedValuesLabel6.Visible = visible;
			UnsavedValuesLabel7.Visible = visible;
			UnsavedValuesLabel8.Visible = visible;
			UnsavedValuesLabel9.Visible = visible;
			UnsavedValuesLabel10.Visible = visible;
			UnsavedValuesLabel20.Visible = visible;
			UnsavedValuesLogo1.Visible = visible;
			UnsavedValuesLogo2.Visible = visible;
			UnsavedValuesLogo4.Visible = visible;
			UnsavedValuesLogo5.Visible = visible;
			UnsavedValuesLogo6.Visible = visible;
			UnsavedValuesLogo7.Visible = visible;
			UnsavedValuesLogo8.Visible = visible;
			UnsavedValuesLogo9.Visible = visible;
			UnsavedValuesLogo10.Visible = visible;
			UnsavedValuesLogo20.Visible = visible;
		}
		/// <summary>
		/// Same pattern as the unsaved markers, for the reconnect labels and logos.
		/// </summary>
		private void SetFSReconnectVisibility(bool visible)
		{
			ReconnectStateLabel1.Visible = visible;
			ReconnectStateLabel2.Visible = visible;
			ReconnectStateLabel4.Visible = visible;
			ReconnectStateLabel5.Visible = visible;
			ReconnectStateLabel6.Visible = visible;
			ReconnectStateLabel7.Visible = visible;
			ReconnectStateLabel8.Visible = visible;
			ReconnectStateLabel9.Visible = visible;
			ReconnectStateLabel10.Visible = visible;
			ReconnectStateLabel20.Visible = visible;
			ReconnectStateLogo1.Visible = visible;
			ReconnectStateLogo2.Visible = visible;
			ReconnectStateLogo4.Visible = visible;
			ReconnectStateLogo5.Visible = visible;
			ReconnectStateLogo6.Visible = visible;
			ReconnectStateLogo7.Visible = visible;
			ReconnectStateLogo8.Visible = visible;
			ReconnectStateLogo9.Visible = visible;
			ReconnectStateLogo10.Visible = visible;
			ReconnectStateLogo20.Visible = visible;
		}
		/// <summary>
		/// A null vars array selects the plain text lookup, while non-null inserts the values. Only
		/// the labels get the text, and the logos are just shown or hidden elsewhere.
		/// </summary>
		private void SetFSReconnectText(Language.STRING_KEYS key, string[] vars)
		{
			string text;
            if ( vars != null )
                text = Language.GetNLSText(key,vars);
            else
                text = Language.GetNLSText(key);
			ReconnectStateLabel1.Text = text;
			ReconnectStateLabel2.Text = text;
			ReconnectStateLabel4.Text = text;
			ReconnectStateLabel5.Text = text;
			ReconnectStateLabel6.Text = text;
			ReconnectStateLabel7.Text = text;
			ReconnectStateLabel8.Text = text;
			ReconnectStateLabel9.Text = text;
			ReconnectStateLabel10.Text = text;
			ReconnectStateLabel20.Text = text;
		}
		/// <summary>
		/// A schedule offset change raises the notice to a mandatory reconnect.
		/// </summary>
		private void ArrivalScheduleOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_MANDATORY );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
            }
		}
		private void BaggageReclaimPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				// Apparently we do not need to reconnect for the Baggage reclaim period 
				// to take effect, which means we can defr this until the next required 
				// reconnect, i.e. a little less annoying for the user.
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Preboard and boarding period changes ask only for an optional reconnect.
		/// </summary>
		private void PreboardPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_OPTIONAL );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void BoardingPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_OPTIONAL );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// This period, like the remains-in-view and terminated periods below, only marks values
		/// unsaved and requests no reconnect.
		/// </summary>
		private void DelayedDeparturePeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void RemainsInViewPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void TerminatedArrivalPeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void TerminatedDeparturePeriodControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Logo width and height changes both require a mandatory reconnect.
		/// </summary>
		private void AirlineLogoWidthControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_MANDATORY );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void AirlineLogoHeightControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				SetFSReconnectState( TB_ACTION_REQUIRED.RECONNECT_MANDATORY );
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// The four simulator key handlers share this pattern: they mark values unsaved and request
		/// no reconnect.
		/// </summary>
		private void FSPreviousKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				// This doesn't require a reconnect.
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void FSNextKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				// This doesn't require a reconnect.
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}

		}
		private void FSArrivalsKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				// This doesn't require a reconnect.
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void FSDeparturesKeyControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				// This doesn't require a reconnect.
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// Marks values unsaved with no reconnect.
		/// </summary>
		private void AirportMovementThresholdControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				// This doesn't require a reconnect.
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		/// <summary>
		/// The three font handlers do not check _supressEvents, so any text change, including one
		/// made while events are suppressed, marks values unsaved.
		/// </summary>
		private void BoardHeadingFontControl_TextChanged(object sender, System.EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
		}
		private void ColumnHeadingFontControl_TextChanged(object sender, System.EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
		}
		private void RowTextFontControl_TextChanged(object sender, System.EventArgs e)
		{
			_settings.unSavedValues = true;
			SetUnSavedValuesVisibility(true);
		}
		/// <summary>
		/// The latitude, longitude and altitude offset handlers only mark values unsaved and
		/// request no reconnect.
		/// </summary>
		private void LatitudeOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}			
		}
		private void LongitudeOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
		private void AltitudeOffsetControl_TextChanged(object sender, System.EventArgs e)
		{
			if( _supressEvents == false )
			{
				_settings.unSavedValues = true;
				SetUnSavedValuesVisibility(true);
			}
		}
	}
}
