/*
 * Keeps the flight board's airport selection, heading and logo in step with the simulator, and
 * tears down run-time state when the simulator connection or the window closes. Airport candidates
 * come from the airport cache and are filtered by IsActiveAirport, which both the selection list
 * and the closest-airport search use. Both paths write into AirportSelectionControl while
 * _ignoreUserAirportChange is set, so the control's own selection handler skips those changes.
 * Incoming next-flight schedules from the simulator are routed by whether they carry a departure
 * airport, then matched against existing schedule rows and associations in _aiDataTable. On form
 * close, the connection is torn down before window, sort and view settings are saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using Ut2Interface;
using PELRENIX.STB.Simulator;
using static PELRENIX.STB.Utilities.FsTime;
using static PELRENIX.STB.Messages.Language;
using static PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Client
{
	/// <summary>
	/// STB Main window
	/// </summary>
	public abstract partial class STBClient : System.Windows.Forms.Form
	{
		/// <summary>
		/// Revises the departure time and remark of a flight after the simulator clock passed midnight.
		/// </summary>
		private void DepartureCrossedMidnight(ulong currentTimeAbs, DataRow flight, InternalData internalData)
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("> StbClient.DepartureCrossedMidnight: Flight {0}", FormatFlightDescription(flight));

			// long.MaxValue marks a flight with no absolute departure time; in that case the
			// displayed local time and weekday are left as they were.
			long departureTimeAbs = (long)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
			if (departureTimeAbs == long.MaxValue)
			{
				if (traceSwitch.TraceVerbose)
					TraceLogEx.Write("StbClient.DepartureCrossedMidnight: No absolute departure time available, schedule departure time is not changed.");
			}
			else
			{
				// The stored local time string and weekday are recomputed against the new current
				// simulator time, so a day prefix added or dropped by the formatter follows the
				// date change.
				StbDateTimeAdapter departureTime = new StbDateTimeAdapter((ulong)departureTimeAbs, _simTime.timeZoneOffset);
				flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departureTime.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None);
				flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = departureTime.GetDayOfWeek(RoundingMethod.None);

				if (traceSwitch.TraceVerbose)
					TraceLogEx.Write("StbClient.DepartureCrossedMidnight: Revised departure local DateTime {0}", departureTime);
			}

			if (internalData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.DEPARTED
				|| internalData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.DEPARTED)
			{
				// The departed remark is built from currentTimeAbs, so it has to be rebuilt when
				// the date rolls over.
				string remark = MakeDepartedAtRemark(currentTimeAbs, internalData);
				if (traceSwitch.TraceVerbose)
				{
					// The old remark is read before it is overwritten, so the trace can show both
					// values.
					string oldRemark = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
					uint stbAiId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
					TraceLogEx.Write("MidnightCrossed: Updating departure remark for flight #{0}# from {1} to {2}.", stbAiId, oldRemark, remark);
				}
				flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = remark;
			}

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("< StbClient.DepartureCrossedMidnight: Flight {0}", FormatFlightDescription(flight));
		}

		/// <summary>
		/// Prefixes a local time with the day name when it falls on a different day than the simulator.
		/// </summary>
		private string UpdateLocalTime(ushort fsDayOfTheWeek, ushort ltDayOfTheWeek, string localTime)
		{
			string result;

			// Strings longer than five characters are taken to carry a day prefix and are cut
			// after the first space, e.g. "Mon 14:05" gives separator 3 and "14:05". Without a
			// space IndexOf returns -1 and Substring(0) keeps the whole string.
			if (localTime.Length > 5)
			{
				int separator = localTime.IndexOf(' ');
				localTime = localTime.Substring(separator + 1);
			}

			// A prefix is only added when the local day differs from the simulator day, e.g. local
			// day 2 against simulator day 1 gives the day name at DayNames[2] followed by "14:05".
			if (ltDayOfTheWeek != fsDayOfTheWeek)
				result = string.Format("{0} {1}", DateTimeFormatters.DayNames[ltDayOfTheWeek], localTime);
			else result = localTime;

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("UpdateLocalTime: Converted time {0} to {1}", localTime, result);

			return result;
		}

		/// <summary>
		/// True if the airport should be offered in the airport selection list.
		/// </summary>
		private bool IsActiveAirport(Airport airport)
		{
			// The user's own departure and arrival airports, and special entries, are accepted
			// before the movement and distance filters run, so they stay listed even when quiet or
			// far away.
			if (_userAircraft.ArrivalAirport != null && airport.Equals(_userAircraft.ArrivalAirport))
				return true;
			if (_userAircraft.DepartureAirport != null && airport.Equals(_userAircraft.DepartureAirport))
				return true;
			if (airport.IsSpecial())
				return true;
			// An airport whose totalFlights is below the threshold is dropped regardless of
			// distance.
			if (airport.totalFlights < _liveSettings.airportMovementThreshold)
				return false;

			double distance = airport.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude);
			// The distance test only applies when airports outside the traffic radius are not to
			// be listed.
			if (!_liveSettings.listAirportsOutsideBubble && distance > _config.trafficRadius)
				return false;

			return true;
		}

		/// <summary>
		/// Makes the given airport the only entry and the selection of the airport selection control.
		/// </summary>
		/// <returns>True if the selected airport changed.</returns>
		private bool UpdateUserSelectedAirport(string selectedAirport, bool disableEventHandler, bool respectFocus)
		{
			// Nothing is replaced while the user is typing, has the list open or, when
			// respectFocus is set, has focus in the control, so a refresh never overwrites what
			// the user is doing.
			if (_airportTyping) return false;
			if (selectedAirport == null) return false;
			if (AirportSelectionControl.DroppedDown) return false;
			if (respectFocus && AirportSelectionControl.Focused) return false;

			Airport airport = _cacheManager.airports.Get(selectedAirport, false);
			string arrivalsText = GetNLSText(STRING_KEYS.ARRIVALS_ABBREVIATION);
			string departuresText = GetNLSText(STRING_KEYS.DEPARTURES_ABBREVIATION);
			// The summary pairs the airport code with the cached airport's text built from the
			// localised arrivals and departures abbreviations.
			AirportSummary summary = new AirportSummary(selectedAirport, airport.ToString(arrivalsText, departuresText));

			// The flag is set only for the Items and SelectedItem changes and is always cleared
			// afterwards, so later real user selections are handled again.
			_ignoreUserAirportChange = disableEventHandler;
			AirportSelectionControl.Items.Clear();
			AirportSelectionControl.Items.Add(summary);
			AirportSelectionControl.SelectedItem = summary;
			_ignoreUserAirportChange = false;

			// When the code differs from the current selection, the commit handler is invoked
			// directly with null arguments so the new airport is processed as a committed
			// selection.
			if (_selectedAirportCode != selectedAirport)
			{
				AirportSelectionControl_SelectionChangeCommitted(null, null);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds the list of airports offered to the user.
		/// </summary>
		private List<AirportSummary> BuildActiveAirportList(bool includeSpecials, bool includeSelected)
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write(">STBClient.BuildActiveAirportList includeSpecials:{0}, includeSelected:{1}", includeSpecials, includeSelected);

			// Returns null, not an empty list, when the cache is empty and specials are excluded;
			// callers have to check for both.
			if (_cacheManager.airports.GetCount() == 0 && !includeSpecials)
			{
				if (traceSwitch.TraceVerbose)
					TraceLogEx.Write("<STBClient.BuildActiveAirportList cacheManager.airports.GetCount() is zero and include specials is false.");
				return null;
			}

			if (includeSpecials)
				_cacheManager.airports.Get("_ALL", true).SetArrivalsCount((short)_statistics.aiCounter.GetValue());

			List<AirportSummary> airportList = new List<AirportSummary>();
			string arrivalsText = GetNLSText(STRING_KEYS.ARRIVALS_ABBREVIATION);
			string departuresText = GetNLSText(STRING_KEYS.DEPARTURES_ABBREVIATION);

			foreach (KeyValuePair<string, Airport> entry in _cacheManager.airports.GetAirports())
			{
				Airport airport = entry.Value;

				// The filters are checked in order: specials when excluded, then the selected
				// airport when excluded, then IsActiveAirport; an airport that passes all three is
				// added.
				if (!includeSpecials && airport.IsSpecial())
				{
					if (traceSwitch.TraceVerbose)
						TraceLogEx.Write("STBClient.BuildActiveAirportList skipping {0} {1} because it is special", entry.Key, entry.Value);
				}
				else if (!includeSelected && airport.icaoCode == _selectedAirportCode)
				{
					if (traceSwitch.TraceVerbose)
						TraceLogEx.Write("STBClient.BuildActiveAirportList skipping {0} {1} because it is already selected", entry.Key, entry.Value);
				}
				else if (!IsActiveAirport(airport))
				{
					if (traceSwitch.TraceVerbose)
						TraceLogEx.Write("STBClient.BuildActiveAirportList skipping {0} {1} because it isn't active", entry.Key, entry.Value);
				}
				else
				{
					AirportSummary summary = new AirportSummary(entry.Key, airport.ToString(arrivalsText, departuresText));
					if (traceSwitch.TraceVerbose)
						TraceLogEx.Write("STBClient.BuildActiveAirportList Adding {0} {1}", entry.Key, entry.Value);
					airportList.Add(summary);
				}
			}

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("<STBClient.BuildActiveAirportList List build, {0} entries", airportList.Count);

			return airportList;
		}

		/// <summary>
		/// Fills the airport selection control with all active airports.
		/// </summary>
		private void PopulateAirportSelectionList()
		{
			List<AirportSummary> airportList = BuildActiveAirportList(true, true);
			// On a null or empty list the existing items are left untouched rather than cleared.
			if (airportList == null || airportList.Count == 0) return;

			// Every item is added with change handling suppressed, and the entry matching
			// _selectedAirportCode is reselected, so rebuilding the list does not look like a user
			// selection.
			_ignoreUserAirportChange = true;
			AirportSelectionControl.Items.Clear();
			foreach (AirportSummary summary in airportList)
			{
				AirportSelectionControl.Items.Add(summary);
				if (_selectedAirportCode != null && _selectedAirportCode == summary.Code)
					AirportSelectionControl.SelectedItem = summary;
			}
			_ignoreUserAirportChange = false;

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("PopulateAirportSelection: Added {0} airports to selection list.", AirportSelectionControl.Items.Count);
		}

		/// <summary>
		/// Selects the active airport closest to the user's aircraft.
		/// </summary>
		private bool SetUserSelectionToClosestAirport()
		{
			// Returns false while the user is typing an airport, without touching the selection.
			if (_airportTyping) return false;

			Airport closestAirport = FindClosestAirportToUser();
			if (closestAirport != null)
			{
				// The board controls are refreshed after the update whether or not the selection
				// changed.
				bool changed = UpdateUserSelectedAirport(closestAirport.icaoCode, false, false);
				RefreshBoardControls();
				return changed;
			}

			// With no active airport found, the selection is cleared and false is returned.
			ClearSelectedAirport();
			return false;
		}

		/// <summary>
		/// Finds the active airport nearest to the user's aircraft.
		/// </summary>
		private Airport FindClosestAirportToUser()
		{
			if (_cacheManager.airports.GetCount() == 0) return null;

			// The "_ALL" arrivals count is refreshed here as well, before the active-airport
			// checks run.
			_cacheManager.airports.Get("_ALL", true).SetArrivalsCount((short)_statistics.aiCounter.GetValue());

			Airport closestAirport = null;
			double closestDistance = double.MaxValue;

			foreach (KeyValuePair<string, Airport> entry in _cacheManager.airports.GetAirports())
			{
				Airport airport = entry.Value;
				if (IsActiveAirport(airport))
				{
					double distance = airport.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude);
					// An airport at distance zero is never chosen. For example, active airports at
					// 12.4 nm and 0 nm give the one at 12.4 nm. With no candidate, null is
					// returned and the trace shows double.MaxValue.
					if (distance < closestDistance && distance > 0d)
					{
						closestDistance = distance;
						closestAirport = airport;
					}
				}
			}

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("FindClosestAirportToUser: Airport {0} is closest at {1} nm.", closestAirport, closestDistance.ToString());

			return closestAirport;
		}

		/// <summary>
		/// The STB simulator plugin reported its encoded version.
		/// </summary>
		protected void STBServerOnline(uint versionData)
		{
			// The flag is set first, so the online test in the next condition depends only on the
			// display mode.
			_STBServerOnline = true;

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("STB Simulator Plugin Encoded Version {0} is available.", versionData);

			if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _STBServerOnline)
				TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.GET_TRAFFIC_SETTINGS_FROM_PLUGIN, 0);

			// The version is packed one byte per part, revision in the lowest byte and the major
			// version in the top byte after three 8-bit shifts; for example 0x01020304 gives
			// 1.2.3.4.
			uint version = versionData;
			byte revision = (byte)(version & 0xFF);
			version >>= 8;
			byte build = (byte)(version & 0xFF);
			version >>= 8;
			byte minor = (byte)(version & 0xFF);
			version >>= 8;

			string[] versionArgs = new string[] { _simLocalTimeHHMM, version.ToString(), minor.ToString(), build.ToString(), revision.ToString() };
			DisplayBoxMessage(GetNLSText(STRING_KEYS.PLUGIN_VERSION_AVAILABLE, versionArgs));

			//--- Plugin version 2.2.0.0 and later can delete AI aircraft
			if (versionData >= 0x02020000)
			{
				_STBServerDeleteAIAvailable = true;
				string[] timeArgs = new string[] { _simLocalTimeHHMM };
				if (_liveSettings.useSTBServerForDeleteAI)
					DisplayBoxMessage(GetNLSText(STRING_KEYS.PLUGIN_DELETE_AI_ENABLED, timeArgs));
				else DisplayBoxMessage(GetNLSText(STRING_KEYS.PLUGIN_DELETE_AI_DISABLED, timeArgs));
			}
		}

		/// <summary>
		/// Shows the logo and heading of the selected airport.
		/// </summary>
		private void ShowAirportDetails()
		{
			// With no airport selected the default logo is shown, and the heading is set to the
			// in-flight text only while the simulator is flying.
			if (_selectedAirportCode == null)
			{
				ShowDefaultAirportLogo();
				if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
					BoardHeaderText.Text = ChangeCase(GetNLSText(STRING_KEYS.IN_FLIGHT));
			}
			else
			{
				ShowAirportLogo();
				ShowAirportHeading();
			}
		}

		/// <summary>
		/// Sets the board heading for the selected airport and view.
		/// </summary>
		private void ShowAirportHeading()
		{
			// The description is looked up before the branch and used by every view heading except
			// the "_ALL" one.
			string[] args = new string[] { _cacheManager.airports.Get(_selectedAirportCode, true).description };

			// The views are tested in this order; if none of the four view controls is checked,
			// the heading keeps its previous text.
			if (_selectedAirportCode == "_ALL")
				BoardHeaderText.Text = ChangeCase("All Flights");
			else if (DeparturesControl.Checked)
				BoardHeaderText.Text = ChangeCase(GetNLSText(STRING_KEYS.DEPARTURES_HEADING, args));
			else if (ArrivalsControl.Checked)
				BoardHeaderText.Text = ChangeCase(GetNLSText(STRING_KEYS.ARRIVALS_HEADING, args));
			else if (SplitDA.Checked)
				BoardHeaderText.Text = ChangeCase("Departures/Arrivals " + args[0]);
			else if (SplitAD.Checked)
				BoardHeaderText.Text = ChangeCase("Arrivals/Departures " + args[0]);
		}

		/// <summary>
		/// Looks for an airport logo in the user's logo folder.
		/// </summary>
		private string SearchForAirportLogoInUserPath(string airportCode, string userLogoPath)
		{
			// Returns null when no image is found or the path cannot be built, so the caller can
			// fall back to the next location.
			string logoFile = null;
			try
			{
				string basePath = Path.Combine(userLogoPath, airportCode);
				// Path.Combine throws ArgumentException for characters not valid in a path; that
				// is reported as a content error instead of being passed on.
				logoFile = FileHelper.FindImageFile(basePath);
			}
			catch (ArgumentException ex)
			{
				string message = string.Format("An error occurred creating the file path using the User Logo Folder '{0}' and Airport '{1}'.  A default logo may be used instead.\n\nFull Details:\n{2}",
					_liveSettings.userLogoPath, airportCode, ex);
				ContentErrorManager.HandleContentError(message, this);
			}
			return logoFile;
		}

		/// <summary>
		/// Looks for an airport logo in the STB logo folder.
		/// </summary>
		private string SearchForAirportLogoInSystemPath(string airportCode)
		{
			string logoFile = null;
			try
			{
				// Also called with shortened codes by ShowAirportLogo, so the same folder holds
				// both airport logos and regional prefix logos.
				string basePath = Path.Combine(DEFAULT_AIRPORT_LOGO_DIRECTORY, airportCode);
				logoFile = FileHelper.FindImageFile(basePath);
			}
			catch (ArgumentException ex)
			{
				string message = string.Format("An error occurred creating the file path using the STB Airport Logo Folder '{0}' and Airport '{1}'.  A default logo may be used instead.\n\nFull Details:\n{2}",
					DEFAULT_AIRPORT_LOGO_DIRECTORY, airportCode, ex);
				ContentErrorManager.HandleContentError(message, this);
			}
			return logoFile;
		}

		/// <summary>
		/// Shows the logo of the selected airport, falling back to regional logos and then the default logo.
		/// </summary>
		private void ShowAirportLogo()
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("> StbClient.ShowAirportLogo() airport:{0}, userLogoPath:{1}", _selectedAirportCode, _liveSettings.userLogoPath);

			// Search order is user folder, then system folder by full code, then by the first two
			// characters, then by the first one; for "EGLL" that is "EGLL", "EG", "E".
			string logoFile = null;
			if (!string.IsNullOrWhiteSpace(_liveSettings.userLogoPath))
				logoFile = SearchForAirportLogoInUserPath(_selectedAirportCode, _liveSettings.userLogoPath);

			if (logoFile == null)
				logoFile = SearchForAirportLogoInSystemPath(_selectedAirportCode);

			if (logoFile == null)
			{
				logoFile = SearchForAirportLogoInSystemPath(_selectedAirportCode.Substring(0, 2));
				if (logoFile == null)
					logoFile = SearchForAirportLogoInSystemPath(_selectedAirportCode.Substring(0, 1));
			}

			if (logoFile != null)
			{
				// The loaded image is resized to the configured logo width and height before being
				// shown.
				Image logo = Image.FromFile(logoFile);
				BoardAirportLogo.Image = LogoHelper.ResizeImage(logo, (int)_liveSettings.airportLogoWidth, (int)_liveSettings.airportLogoHeight);
				BoardAirportLogo.Visible = true;

				if (traceSwitch.TraceVerbose)
					TraceLogEx.Write("< StbClient.ShowAirportLogo() Used Logo {0}", logoFile);
			}
			else
			{
				// Used when none of the four lookups finds a file.
				ShowDefaultAirportLogo();

				if (traceSwitch.TraceVerbose)
					TraceLogEx.Write("< StbClient.ShowAirportLogo() Used default airport Logo");
			}
		}

		/// <summary>
		/// Folds text to upper case if configured.
		/// </summary>
		private string ChangeCase(string text)
		{
			if (_liveSettings.foldToUpperCase) return text.ToUpper();
			return text;
		}

		/// <summary>
		/// Converts an "R,G,B" string into three bytes.
		/// </summary>
		private byte[] ConvertStringToBytes(string colorString)
		{
			// For "255,128,0" this returns {255, 128, 0}. Fewer than three parts throws
			// IndexOutOfRangeException, and a part outside 0 to 255 or not numeric makes
			// Convert.ToByte throw.
			byte[] bytes = new byte[3];
			string[] parts = colorString.Split(',');
			bytes[0] = Convert.ToByte(parts[0]);
			bytes[1] = Convert.ToByte(parts[1]);
			bytes[2] = Convert.ToByte(parts[2]);
			return bytes;
		}

		/// <summary>
		/// Closes the simulator connection and releases all run time data.
		/// </summary>
		private void CloseFSConnection(bool closedbySimulator)
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("> CloseFSConnection() closedBySimulator:" + closedbySimulator.ToString());

			// Return-to-base mode and listen-AI are ended first, while the simulator name and
			// message texts are still available to them.
			if (_rtbMode != 0)
				ReturnToBase(null, null);

			if (_listenObjectID != 0)
			{
				string[] args = new string[] { Simulator.Names.FlightSimulator.GetSimulatorName() };
				ResetListenAI(true, GetNLSText(STRING_KEYS.LISTEN_AI_CONNECTION_CLOSED, args));
			}

			// Active-view AI are deleted and indicators reset before the SimConnect connection is
			// closed.
			DeleteActiveViewAiEx(closedbySimulator);
			SetDefaultIndicatorState();

			//--- Only dispose the connection when the simulator hasn't closed it already
			CloseSimConnect(!closedbySimulator);

			// The user flight is cleared too, since the next connection starts from an empty
			// board.
			ClearRunTimeData(true);
			_simRunState = StbSimConnect.SIMULATOR_RUN_STATE.NO_VALUE;
			_predictedFlightCount = 0;
			_cacheManager.CloseCaches();

			if (_ut2Database != null)
			{
				if (traceSwitch.TraceVerbose)
					TraceLogEx.Write("CloseFSConnection: Closing UT2 Database Agent.");
				_ut2Database.CloseAgent();
				// The reference is cleared after CloseAgent, so a later connection can create a
				// new agent.
				_ut2Database = null;
			}

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("< CloseFSConnection");
		}

		/// <summary>
		/// Clears the flight data collected while connected to the simulator.
		/// </summary>
		private void ClearRunTimeData(bool clearUserFlight)
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("ClearRunTimeData(): clearUserFlight: {0}", clearUserFlight);

			// Only a full clear empties the table, the airline logo cache and the airport cache;
			// otherwise only non-user flights are removed.
			if (clearUserFlight)
			{
				_aiDataTable.Clear();
				_airlineLogoCache.Clear();
				if (_cacheManager.airports != null)
					_cacheManager.airports.ClearCache();
			}
			else ClearNonUserFlights();

			// These collections and counters are reset in both cases, so no schedule association
			// or STB-operated flight survives into the next session.
			_scheduleAssociations.Clear();
			_incompleteAI.Clear();
			_terminatedArrivals.Clear();
			_stbAiBroker.Clear();
			_stbOperatedFlightIDs.Clear();
			_notInService = 0;
			_stbWarpAircraft = 0;
			_stbNowAircraft = 0;
			_arrivalsParking.Clear();
		}

		private void HandleFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (traceSwitch.TraceVerbose) TraceLogEx.Write("HandleFormClosed");
			try
			{
				// The connection is closed with closedBySimulator false, so CloseSimConnect
				// disposes it.
				SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.APPLICATION_CLOSING);
				CloseFSConnection(false);

				Client.Properties.Settings.Default.MyState = WindowState;
				if (WindowState == FormWindowState.Normal)
				{
					// save location and size if the state is normal
					Client.Properties.Settings.Default.MySize = Size;
					Client.Properties.Settings.Default.MyLoc = Location;
				}
				else
				{
					// When minimised or maximised, RestoreBounds holds the normal size and
					// position, so the next launch restores a normal window.
					Client.Properties.Settings.Default.MySize = RestoreBounds.Size;
					Client.Properties.Settings.Default.MyLoc = RestoreBounds.Location;
				}

				Client.Properties.Settings.Default.DeparturesSortColumn = (int)_departuresSort.column;
				Client.Properties.Settings.Default.DeparturesSortOrder = (int)_departuresSort.order;
				Client.Properties.Settings.Default.ArrivalsSortColumn = (int)_arrivalsSort.column;
				Client.Properties.Settings.Default.ArrivalsSortOrder = (int)_arrivalsSort.order;
				Client.Properties.Settings.Default.AllFlightsSortColumn = (int)_allSort.column;
				Client.Properties.Settings.Default.AllFlightsSortOrder = (int)_allSort.order;
				// The current view is saved as a Views value and restored at launch through
				// ApplyGridContext.
				Client.Properties.Settings.Default.GridConfig = GetGridContext();

				Client.Properties.Settings.Default.Save();

				CleanUpFlightPlans();

				// The trace log is closed last so the steps above can still write to it.
				TraceLogEx.Close();
			}
			catch (Exception ex)
			{
				// Any failure during shutdown is wrapped in StbTerminatingException.
				throw new StbTerminatingException("An exception occurred while the form was closing", ex);
			}
		}

		/// <summary>
		/// A bit flag is stored in the client properties to show which grid view to show at launch
		/// </summary>
		/// <returns></returns>
		private int GetGridContext()
		{
			int context;
			// When more than one control is checked, the first in this order wins; none checked
			// saves ALL.
			if (ArrivalsControl.Checked) context = (int)Views.ARRIVALS;
			else if (DeparturesControl.Checked) context = (int)Views.DEPARTURES;
			else if (SplitAD.Checked) context = (int)Views.SPLIT_AD;
			else if (SplitDA.Checked) context = (int)Views.SPLIT_DA;
			else context = (int)Views.ALL;

			return context;
		}

		/// <summary>
		/// Set an indicator for third-party add-ins to work against any arrivals or departures grid shown.
		/// </summary>
		/// <param name="context"></param>
		private void ApplyGridContext(int context)
		{
			switch (context)
			{
				case (int)Views.ARRIVALS:
					ArrivalsControl.Checked = true;
					break;

				case (int)Views.DEPARTURES:
					DeparturesControl.Checked = true;
					break;

				case (int)Views.SPLIT_AD:
					SplitAD.Checked = true;
					break;

				case (int)Views.SPLIT_DA:
					SplitDA.Checked = true;
					break;

				// Any other value, including the one saved for ALL, selects the departures view;
				// ALL cannot share a value with the four cases, as duplicate case labels do not
				// compile.
				default:
					DeparturesControl.Checked = true;
					break;

			}
		}


		/// <summary>
		/// Delete the flight plans created by STB.
		/// </summary>
		void CleanUpFlightPlans()
		{
			this.DisplayBoxMessage("Deleting old STB Flight Plans");
			PELRENIX.Simulator.Objects.FlightPlanner.ClearPlans();
		}

		/// <summary>
		/// onFSNextFlightSchedule received from simulator
		/// </summary>
		protected void FSNextFlightSchedule(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSNextFlightSchedule: Received flight data for new departure, flight #{0}#, data {1}", fsObjectId, aiData);

			// The data request and update subscription are sent before the schedule is processed.
			RequestFsAiData(fsObjectId);	//--- Request prompt update of this aircraft, if it exists

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("FSNextFlightSchedule: Renewing subscription to AI #{0}# updates for P3D simulator.", fsObjectId);

			RequestFsAiUpdates(fsObjectId);

			// Title and airline name are normalised before routing, so both schedule paths see the
			// same text.
			aiData.aircraftTitle = Aircraft.NormaliseString(aiData.aircraftTitle);
			aiData.atcAirlineName = Aircraft.NormaliseString(aiData.atcAirlineName);

			// An empty departure ICAO marks a schedule without BGL airport properties.
			if (aiData.departureIcao == "")
				FSNextNonBglFlightSchedule(fsObjectId, ref aiData);
			else FsNextBglFlightSchedule(fsObjectId, ref aiData);

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSNextFlightSchedule");
		}

		/// <summary>
		/// A new departure which has the departure/arrival airport properties from the STBFlight library.
		/// </summary>
		void FsNextBglFlightSchedule(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
		{
			if (traceSwitch.TraceVerbose) TraceLogEx.Write("> FsNextBglFlightSchedule: AI #{0}#.", fsObjectId);
			Airport departureAirport = _cacheManager.airports.Get(aiData.departureIcao, true);
			// The current schedule is searched at the departure airport; it may be null, in which
			// case a new record is created below.
			FlightSchedule nextScheduledFlight = departureAirport.FindCurrentSchedule(ref aiData, true);

			DataRow flight = null;

			if (nextScheduledFlight != null)
			{
				// The row is looked up by schedule id, and _scheduleAssociations maps schedule ids
				// to the STB AI id of the flight that carries them.
				flight = _aiDataTable.Rows.Find(nextScheduledFlight.id);

				uint predictionStbAiId;
				bool haveScheduleOperationPair = _scheduleAssociations.TryGetValue(nextScheduledFlight.id, out predictionStbAiId);
				// An association means the schedule already belongs to another flight, so a
				// separate record is made for this aircraft rather than reusing the scheduled row.
				if (haveScheduleOperationPair)
				{
					DataRow prediction = CreateFlightRecord(fsObjectId, ref aiData, nextScheduledFlight);
					DataRow opAi = _aiDataTable.Rows.Find(predictionStbAiId);
					InternalData opFlightData = (InternalData)opAi[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
					if (opFlightData.stbOperatedFlight == STB_OPERATED_TYPE.WARP_REPLACEMENT)
					{
						//--- Specific to STB operated Warp flights, these are literally repositioned ie moved to the other airport,
						//--- so we have to tell STB processing that there is a new 'duplicate' aircraft (its the same aircraft, same data values, iow. a cloned flight)

						if (traceSwitch.TraceVerbose)
							TraceLogEx.Write("FsNextBglFlightSchedule: Next departure AI #{0}# is duplicate of STB Warp replacment.", fsObjectId);

						RemissionStbOpFlight(predictionStbAiId, opAi, opFlightData);
						// After remission, the operated flight gives up the schedule (id 0) and
						// records this aircraft as its duplicate, so the schedule is now tied only
						// to the new flight.
						opFlightData.scheduleId = 0;
						opFlightData.scheduleDuplicateOf = fsObjectId;

						AddFlight(fsObjectId, prediction, true);
					}
					else
					{
						AddFlight(fsObjectId, prediction, false);
					}

					if (traceSwitch.TraceVerbose)
						TraceLogEx.Write("< FsNextBglFlightSchdule: SPOT Next departure for AI #{0}# already exists at the departure airport as #{1}#.",
							fsObjectId, predictionStbAiId);

					return;
				}

				if (flight != null)
				{
					// An existing predicted row for this schedule is updated in place with the
					// live aircraft's id and its parking, rather than a second row being added.
					UpdatePredictedBglFlight(flight, ref aiData, (uint)fsObjectId);
					flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = (object)NormalizeParkingData(aiData.parking);
					if (traceSwitch.TraceVerbose) TraceLogEx.Write("< FsNextBglFlightSchdule: Next Departure is predicted.");
					return;
				}
			}

			// Reached when no schedule matched, or when a schedule matched but has neither an
			// association nor a row.
			DataRow predictedFlight = CreateFlightRecord(fsObjectId, ref aiData, nextScheduledFlight);
			AddFlight(fsObjectId, predictedFlight, true);

			if (traceSwitch.TraceVerbose) TraceLogEx.Write("< FsNextBglFlightSchdule: Next Departure is a new flight on the board.");
			return;
		}

		/// <summary>
		/// Register the scene flight.
		/// </summary>
		void FSNextNonBglFlightSchedule(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
		{
			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("> FSNextNonBglFlightSchedule: Object #{0}# at {1} is a non-BGL schedule flightData", fsObjectId, aiData.atIcao);

			// The current airport stands in as the departure, since the schedule carries no
			// departure airport of its own.
			aiData.departureIcao = aiData.atIcao;
			aiData.weekDayL = int.MaxValue;
			// No schedule is passed, so the record is built from the aircraft data alone and added
			// as a new board flight.
			DataRow flight = CreateFlightRecord(fsObjectId, ref aiData, null);
			AddFlight(fsObjectId, flight, false);

			if (traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FSNextNonBglFlightSchedule");
		}
	}
}
