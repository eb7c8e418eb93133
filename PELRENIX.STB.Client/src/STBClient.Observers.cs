/*
 * Keeps the client form's in-memory flight table in step with simulator runway and state updates,
 * and drives grid views, logos and AI camera or observer requests from it. Runway changes are
 * written both to the flight's DataRow and to the internal flight object stored in that row. State
 * values are turned into display text through language keys. Airline logos are looked up in a user
 * folder, then an AI package folder, and otherwise drawn from the airline text, then cached as
 * bitmap bytes keyed by airline. View radio handlers save the current grid settings before
 * changing the upper grid's filter, sort and columns. Camera and observer handlers resolve the
 * selected object id, check it with AreViewAiCmdsValid, then ask the simulator for the view.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.ServiceModel;
using System.Windows.Forms;

using Microsoft.Win32;
using System.Data;

using PELRENIX.STB.Messages;
using Language = PELRENIX.STB.Messages.Language;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Client
{
	public abstract partial class STBClient : System.Windows.Forms.Form
	{
		#region -----[SDK Requests & Alerts]------------------------------------------

		/// <summary>
		/// Handles a departure runway report for one simulator object. Nothing changes unless the
		/// reported runway differs from the stored one. The first assignment over a blank value is
		/// silent, and later changes also post a message box line. For example, stored null and
		/// reported "09" only updates the row and model, while stored "09" and reported "27" also
		/// posts a message.
		/// </summary>
		protected void FSDepartureRunway(UInt32 aiObjectID, string runway)
		{
			// Rows.Find searches on the table's primary key and returns null when the flight is no
			// longer listed, so late runway data for a removed flight is only traced.
			DataRow aiRecord = _aiDataTable.Rows.Find(aiObjectID);

			if (aiRecord == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSDepartureRunway SPOT: Received runway data {0} for missing flight #{1}#.", runway, aiObjectID);
			}
			else
			{
				// Retrieve the current activeSimRunway value from the DB
				string currentActiveSimRunway = null;
				object currentActiveSimRunwayRaw = aiRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
				// DBNull means no runway has been stored yet. The local value then stays null, so
				// any non-null reported runway counts as a change.
				if (currentActiveSimRunwayRaw != System.DBNull.Value) 
					currentActiveSimRunway = (string)currentActiveSimRunwayRaw;
    				
					// Populate the strings of object model...
					if (runway != currentActiveSimRunway)
					{
						// Both values are traced before anything is overwritten, so the log keeps
						// the old runway.
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSDepartureRunway: Flight #{0}# has departure new runway value {1} (old value {2}).", aiObjectID, runway, currentActiveSimRunway);
						
						if (!string.IsNullOrEmpty(currentActiveSimRunway))  //if blank always inialisation to blank value from simconnect
						{
							// Issue a message to the Message box                        
							string logMessage = string.Format("{0} Flight {1} has received a change in departure runway.", _simLocalTimeHHMM, FormatFlightDescription(aiRecord));                
							DisplayBoxMessage(logMessage);
							if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AI #{0}# {1}", aiObjectID, logMessage);
						}
						
						// Update the cache   
						aiRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = runway;

						// The internal flight details are kept as an object in their own column.
						// The runway object is resolved from the departure airport in the cache
						// and set on this value.
						PELRENIX.Simulator.Objects.Flights.InternalData internalData = (PELRENIX.Simulator.Objects.Flights.InternalData)aiRecord[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
						// Update the model of the object...
						internalData.departureRunway = GetDepartureRunwayObject(aiRecord, runway);
					}
				
			} // AI object exists in StB            
		} 


		/// <summary>
		/// Reads the departure ICAO code from the row, fetches that airport from the airport cache
		/// and asks it for the runway matching the designator string. The Runway it returns is
		/// passed straight back.
		/// </summary>
		private Runway GetDepartureRunwayObject(DataRow theFlight, string runway)
		{
			string origin = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			Airport aiObjectAirport = _cacheManager.airports.Get(origin, false);
			Runway rw = aiObjectAirport.GetRunway(runway);

			return rw;

		} 

		/// <summary>
		/// Mirrors GetDepartureRunwayObject but reads the arrival airport column. The local named
		/// origin holds the arrival code here.
		/// </summary>
		private Runway GetArrivalRunwayObject(DataRow theFlight, string runway)
		{
			string origin = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			Airport aiObjectAirport = _cacheManager.airports.Get(origin, false);
			Runway rw = aiObjectAirport.GetRunway(runway);

			return rw;
		}
        /*
        *  translate fs state to more user-friendly format
        */
        private string TranslateFSState(string fsState)
        {
            // Starts from the raw simulator text, so a state with no translation key still
            // displays as received.
            string displayValue = fsState;

            // Spaces become underscores to build an enum name. A state such as "Taxi Out" is
            // looked up as FS_STATE_Taxi_Out, and the true argument makes the parse ignore case.
            string fsStateUpper = fsState.Replace(' ', '_');

            try
            {
                // Enum.Parse throws ArgumentException when no STRING_KEYS member has that name.
                // That case is caught below and the raw text is kept.
                Language.STRING_KEYS translateKey = (Language.STRING_KEYS)Enum.Parse(
                    typeof(Language.STRING_KEYS), string.Format("FS_STATE_{0}", fsStateUpper), true);

                if (_liveSettings.foldToUpperCase)
                    displayValue = Language.GetNLSText(translateKey).ToUpper();
                else
                    displayValue = Language.GetNLSText(translateKey);
            }
            catch (ArgumentException ae)
            {
                // A missing translation is only traced at verbose level and is not reported to the
                // user.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(
                    "SPOT: No Translation enum found for the simulator State {0}.  Exception is {1}",
                    fsState, ae);
            }

            // The fold setting is applied to the returned value as well, so an untranslated raw
            // state is also upper-cased when folding is on.
            return  _liveSettings.foldToUpperCase ? displayValue.ToUpper() : displayValue;
        }

        /// <summary>
        /// Stores the new normalised departure state in the caller's internal data, which is passed
        /// by ref so the caller sees the change. It then writes the translated description, which
        /// depends on the flight type, into the departure state column that the grid shows.
        /// </summary>
        private void UpdateDepartureState(DataRow movement,
                 ref Flights.InternalData internalData, Flights.NORMALISED_DEPARTURE_STATE newValue)
		{
			internalData.normalisedDepartureState = newValue;

			// Convert internal state to external state description and update the AI DataTable
			// Display the textual description
			string stateDescription = TranslateDepartureState(newValue, internalData.flightType);                        
			// Writing the column is what refreshes the grid text. Changing only the internal state
			// would leave the displayed description stale.
			movement[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = stateDescription;
			
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Update Object #{0}#: Column {1} Value {2}", movement[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION, stateDescription);
        
		} 

		/// <summary>
		/// Arrival counterpart of UpdateDepartureState. It sets normalisedArrivalState and writes
		/// the translated text to the arrival state description column.
		/// </summary>
		private void UpdateArrivalState(DataRow movement,
                 ref Flights.InternalData internalData, Flights.NORMALISED_ARRIVAL_STATE newValue)
		{
			internalData.normalisedArrivalState = newValue;

			// Convert internal state to external state description and update the AI DataTable

			// Display the textual description
			string stateDescription = TranslateArrivalState(newValue, internalData.flightType);                        
			movement[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = stateDescription;	
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Update Object #{0}#: Column {1} Value {2}", movement[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION, stateDescription);
		} 
		#endregion
	
		/// <summary>
		/// Builds, but does not add, a logo cache row. Column 0 holds the airline key and column 1
		/// holds the logo encoded as BMP bytes. UpdateAirlineLogoCache adds the row to the table.
		/// </summary>
		private System.Data.DataRow CreateNewLogoCacheEntry(string airline)
		{
			DataRow cacheEntry = _airlineLogoCache.NewRow();
			cacheEntry[0] = airline;

			Bitmap paxAirlineLogo = LoadAirlineLogo(airline);
			MemoryStream paxStream = new MemoryStream();
			// Saving as BMP into memory yields a byte array that can be stored directly in a
			// DataTable column.
			paxAirlineLogo.Save(paxStream, System.Drawing.Imaging.ImageFormat.Bmp);

			// Convert Image to byte[]
			paxStream.Position = 0;
			// The position is reset to 0 first because Save leaves the stream at its end. Reading
			// from there would return nothing.
			byte[] paxLogoBinData = new byte[paxStream.Length];
			paxStream.Read(paxLogoBinData, 0, (int)paxStream.Length);            

			cacheEntry[1] = paxLogoBinData;            

			return cacheEntry;
		}

        /// <summary>
        /// Resolves a logo bitmap for an airline. It tries the user logo folder first, then the
        /// configured AI package logo folder, and if neither yields a loadable file it generates a
        /// bitmap from the airline text. The result is resized to the configured logo width and
        /// height only when loaded from a file.
        /// </summary>
        private Bitmap LoadAirlineLogo(string airline)
        {
            string logoFile = null;

            // A '/' would be taken as a folder separator by Path.Combine, so it is replaced.
            // "AB/CD" is searched as file "AB-CD".
            airline = airline.Replace('/', '-');

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.LoadAirlineLogo() airline:{0}, userLogoPath:{1}", airline, _liveSettings.userLogoPath);

            // The user folder is only searched when a non-blank path is configured.
            if (!string.IsNullOrWhiteSpace(_liveSettings.userLogoPath))
            {
                string checkFile = null;
                try
                {
                    // Path.Combine throws ArgumentException for illegal path characters. That is
                    // reported through ContentErrorManager, and logoFile stays null so the package
                    // folder is tried next.
                    checkFile = Path.Combine(_liveSettings.userLogoPath, airline);
                    logoFile = FileHelper.FindImageFile(checkFile);
                }
                catch (ArgumentException ae)
                {
                    string errDesc = string.Format("An error occurred creating the logo file path using " +
                        "User Logo Path '{0}' and Airline '{1}'.  A default logo may be used instead.\n\n" +
                        "Full Details:\n{2}", _liveSettings.userLogoPath, airline, ae);
                    ContentErrorManager.HandleContentError(errDesc, this);
                }
            }

            // If there is no image defined in the user logo path, try the defined folder of the user's AI package.
            if (logoFile == null && !(_liveSettings.aiPackage == StbSettings.AI_PACKAGE.NONE))
            {
                // The package folder is consulted only when the user folder gave no file and an AI
                // package other than NONE is selected.
                string packageLogoFolder = null;
                try
                {
                    // The folder comes from the settings class for the chosen package, and the
                    // same airline-based file search is repeated there.
                    packageLogoFolder = StbSettings.GetLogoFolderPath(_liveSettings.aiPackage);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.LoadAirlineLogo() aiPackage:{0}, packageLogoFolder:{1}", _liveSettings.aiPackage, packageLogoFolder);

                    string checkFile = Path.Combine(packageLogoFolder, airline);
                    logoFile = FileHelper.FindImageFile(checkFile);
                }
                catch (ArgumentException ae)
                {
                    string errDesc = string.Format("An error occurred creating the logo file path using " +
                        "AI Package Logo Path '{0}' and Airline '{1}'.  A default logo may be used instead.\n\n" +
                        "Full Details:\n{2}", packageLogoFolder, airline, ae);
                    ContentErrorManager.HandleContentError(errDesc, this);
                }
            }

            Bitmap logo;

            // We have the jpg or png file name for the necessary image, load it.
            if (logoFile != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.LoadAirlineLogo() Creating Airline Cache record for {0} using image file {1}", airline, logoFile);
                try
                {
                    // Any failure to read or resize the file is caught below. It posts a message
                    // box line, logs an error, and falls back to a generated bitmap so a logo is
                    // always returned.
                    Image airlineLogo = Image.FromFile(logoFile);
                    logo = LogoHelper.ResizeImage(airlineLogo, (int)_liveSettings.airlineLogoWidth, (int)_liveSettings.airlineLogoHeight);
                }
                catch (Exception e1)
                {
                    DisplayBoxMessage(_simLocalTimeHHMM + "*** Unable to load logo '" + logoFile + "' for airline callsign " + airline);
                    if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("Unable to load logo '" + logoFile + "' for airline callsign " + airline + " due to the following error: " + e1);

                    // no image available so generate one
                    logo = CreateBitMapFromString(airline);
                }
            }
            else
            {
                // This branch covers both no configured folders and folders without a matching
                // image.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.LoadAirlineLogo() Creating Airline Cache record for {0} using airline name, no image available.", airline);

                // no image available so generate one
                logo = CreateBitMapFromString(airline);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.LoadAirlineLogo()");

            return logo;
        }


		/// <summary>
		/// Rows.Contains checks the primary key, so an airline already cached is not loaded again.
		/// Each airline gets at most one row.
		/// </summary>
		private void UpdateAirlineLogoCache(string airline)
		{
			if(!_airlineLogoCache.Rows.Contains(airline))
			{
				DataRow newCacheRecord = CreateNewLogoCacheEntry(airline); 
				_airlineLogoCache.Rows.Add(newCacheRecord);
			}
		}

		/// <summary>
		/// Keeps only the text before the first comma of the parking string. For example, "GATE
		/// 12,X" becomes "GATE 12", and input with no comma is returned whole. An empty string
		/// splits into one empty element and returns empty.
		/// </summary>
		private string NormalizeParkingData(string gateData)
		{
			char[] separatorChar = {','};	//,\STD1,\STD2
			string[] gateAndBayData = gateData.Split(separatorChar);
            return  _liveSettings.foldToUpperCase? gateAndBayData[0].ToUpper() : gateAndBayData[0];
		}

		/// <summary>
		/// CheckedChanged fires for the radio button being unchecked as well. The Checked test
		/// restricts the work to the button being selected.
		/// </summary>
		private void ArrivalsControl_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ArrivalsControl.Checked) // not checked if same state is set again
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ArrivalsControl_CheckedChanged() Arrivals checked.");

				// Settings of the view being left are copied out before the filter changes, so its
				// sort and layout can be restored when the user returns to it.
				if (_upperView.listType == VIEW_CONTEXT.DEPARTURES || _upperView.listType == VIEW_CONTEXT.ALL)
					_liveSettings.CopyViewToSettings(_upperView);
				if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
					_liveSettings.CopyViewToSettings(_lowerView);

				// The arrivals view uses only the upper grid. The lower panel is collapsed and the
				// lower view marked unused so later switches do not save it again.
				splitContainer1.Panel2Collapsed = true;
				_lowerView.listType = VIEW_CONTEXT.NO_VALUE;
				ShowAirportDetails();
				ApplyColumnHeadingTranslations();
				// The filter, sort, saved settings and columns are reapplied only when the upper
				// grid is not already showing arrivals.
				if (_upperView.listType != VIEW_CONTEXT.ARRIVALS)
				{
					ApplyDataFilter(_upperView, VIEW_CONTEXT.ARRIVALS);
					SetArrivalsSortOrder(_upperView);    	
					_liveSettings.CopySettingsToView(_upperView);
					ShowArrivalsColumns(upperGrid);
				}

				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ArrivalsControl_CheckedChanged()");
			}
		}

		/// <summary>
		/// Switches the single upper grid to the combined flight list. It saves any arrivals,
		/// departures or lower view settings, applies the ALL filter and records the new list type.
		/// It then removes predicted flights, sorts, scrolls to the top and refreshes headings,
		/// columns and airport details.
		/// </summary>
		private void ShowAllFlights()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowAllFlights.");

			if (_upperView.listType == VIEW_CONTEXT.ARRIVALS || _upperView.listType == VIEW_CONTEXT.DEPARTURES)
				_liveSettings.CopyViewToSettings(_upperView);
			if(_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
				_liveSettings.CopyViewToSettings(_lowerView);

			splitContainer1.Panel2Collapsed = true;
			_lowerView.listType = VIEW_CONTEXT.NO_VALUE;
			ApplyDataFilter(_upperView, VIEW_CONTEXT.ALL);
			// Here the list type is set explicitly after the filter, so later view switches know
			// to save this view's settings.
			_upperView.listType = VIEW_CONTEXT.ALL;

			RemovePredictedFlights(false, false);

			SetAllFlightsSortOrder(_upperView);

		       
			// The row-count test guards the scroll, because a DataGridView rejects a first
			// displayed row index when it has no rows.
			if (_upperView.grid.RowCount > 0)
			   _upperView.grid.FirstDisplayedScrollingRowIndex = 0;

			ApplyColumnHeadingTranslations();
			ShowAllFlightsColumns();
			ShowAirportDetails();

			// The page summary is only needed when scroll bars are off and the grid is shown page
			// by page.
			if(!_liveSettings.areScrollBarsEnabled)
				UpdatePageSummary();

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowAllFlights");
		}

		/// <summary>
		/// Departures counterpart of ArrivalsControl_CheckedChanged. It saves arrivals or
		/// all-flights settings and any lower view, collapses the lower panel, and reconfigures the
		/// upper grid only when it is not already on departures.
		/// </summary>
		private void DeparturesControl_CheckedChanged(object sender, System.EventArgs e)
		{
			if(DeparturesControl.Checked) // not checked if same state is being requested
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> DeparturesControl_CheckedChanged() Departures checked.");

				if (_upperView.listType == VIEW_CONTEXT.ARRIVALS || _upperView.listType == VIEW_CONTEXT.ALL)
					_liveSettings.CopyViewToSettings(_upperView);
		        if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
					_liveSettings.CopyViewToSettings(_lowerView);

				splitContainer1.Panel2Collapsed = true;
				_lowerView.listType = VIEW_CONTEXT.NO_VALUE;
				ShowAirportDetails();
				ApplyColumnHeadingTranslations();
				if(_upperView.listType != VIEW_CONTEXT.DEPARTURES)
				{
					ApplyDataFilter(_upperView, VIEW_CONTEXT.DEPARTURES);
					SetDeparturesSortOrder(_upperView);
					_liveSettings.CopySettingsToView(_upperView);
					ShowDeparturesColumns(upperGrid);
				}

				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< DeparturesControl_CheckedChanged()");
			}
		}

		
		/// <summary>
		/// Has an empty body, so checking this control performs no action here.
		/// </summary>
		private void EverythingControl_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Appends a configure submenu with airline, callsign and aircraft items, followed by a
		/// separator. _followIndex records the separator's index, so with four existing items the
		/// submenu lands at 4, the separator at 5 and _followIndex becomes 5.
		/// </summary>
		private void AddConfigureFlightToMenu()
		{
			MenuItem configureSubMenu = new MenuItem(Language.GetNLSText(Language.STRING_KEYS.AI_CONTEXT_MENU_CONFIG_HEADING));
			configureSubMenu.MenuItems.Add(new MenuItem(Language.GetNLSText(Language.STRING_KEYS.AI_CONTEXT_MENU_CONFIG_AIRLINE), new EventHandler(ConfigureFlight_Airline)));
			configureSubMenu.MenuItems.Add(new MenuItem(Language.GetNLSText(Language.STRING_KEYS.AI_CONTEXT_MENU_CONFIG_CALLSIGN), new EventHandler(ConfigureFlight_Callsign)));
			configureSubMenu.MenuItems.Add(new MenuItem(Language.GetNLSText(Language.STRING_KEYS.AI_CONTEXT_MENU_CONFIG_AIRCRAFT), new EventHandler(ConfigureFlight_Aircraft)));
			_flightContextMenu.MenuItems.Add(configureSubMenu);
			_flightContextMenu.MenuItems.Add("-");
			_followIndex       = (byte) (_flightContextMenu.MenuItems.Count-1);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddConfigureFlightToMenu() last entry added at position " + (_flightContextMenu.MenuItems.Count - 1).ToString());
		}

		/// <summary>
		/// A non-zero replacement id takes precedence over the selection. Selected 42 with
		/// replacement 0 gives 42, and with replacement 57 gives 57.
		/// </summary>
		private uint ResolveSelectedObjectId()
		{
			return (_replacementObjectID == 0) ? _selectedObjectID : _replacementObjectID;
		}
		
		#region ------------[Change View to AI Commands]-------------------------
		/// <summary>
		/// Creates one handler per AI camera view and per observer type and keeps each in a field,
		/// so menu items can be wired to these shared instances.
		/// </summary>
		private void CreateAiCameraEventHandlers()
		{
			//Create the Event Handlers
			_aiViewExForwardEvent = new EventHandler(SwitchToAiCam_Forward);
			_aiViewExRearEvent = new EventHandler(SwitchToAiCam_Rear);
			_aiViewExTopDownEvent = new EventHandler(SwitchToAiCam_TopDown);
			_aiViewExNoseEvent = new EventHandler(SwitchToAiCam_Nose);
			_aiViewExTailEvent = new EventHandler(SwitchToAiCam_Tail);
			_aiViewExLeftWindowEvent = new EventHandler(SwitchToAiCam_LeftWindow);
			_aiViewExRightWindowEvent = new EventHandler(SwitchToAiCam_RightWindow);
			_aiViewExLeftBodyEvent = new EventHandler(SwitchToAiCam_LeftBody);
			_aiViewExRightBodyEvent = new EventHandler(SwitchToAiCam_RightBody);
			_aiObserverEventAirport = new EventHandler(ActivateAirportObserver);
			_aiObserverEventRunway = new EventHandler(ActivateRunwayObserver);
			_aiObserverEventParking = new EventHandler(ActivateParkingObserver);
			_aiObserverEventFlyby = new EventHandler(ActivateFlybyObserver);
		}

		/// <summary>
		/// Common path for every camera menu item. The camera argument is the data request id sent
		/// to the simulator, and the target is the replacement or selected object id.
		/// </summary>
		private void SwitchToAiCam(StbSimConnect.DATA_REQUESTS camera)
		{
			uint targetObjectId = ResolveSelectedObjectId();
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.SwitchToAiCam() targetObjectId: {0}, camera: {1}", targetObjectId, camera.ToString());							

			//Verify the AI Id is not 0 and that the AI object is still valid
			ViewAiCmdStatus commandStatus = AreViewAiCmdsValid(targetObjectId);
			
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.SwitchToAiStatus commandStatus:{0}", commandStatus);

			switch (commandStatus)
			{
				// A not-in-simulator status shows a localized dialogue with the simulator name as
				// its single parameter. A user aircraft status shows a plain error, and neither
				// path sends a request.
				case ViewAiCmdStatus.NotInSimulator:
					string[] parameters = new string[1];
					parameters[0] = FlightSimulator.GetSimulatorName();
					
					Language.Dialogue(Language.STRING_KEYS.SWITCH_TO_AI_CAM_FAILURE, parameters,
						Language.MsgSeverity.Error, this);
					break;

				case ViewAiCmdStatus.UserAircraft:
					Language.Dialogue(string.Format("Cannot switch main display to an AI view (using Camera {0}) when the user aircraft is selected.", camera), Language.MsgSeverity.Error, this);
					break;

				default:

					// The row is looked up only to describe the flight in the message box line
					// that precedes the request.
					DataRow aiRecord = _aiDataTable.Rows.Find(targetObjectId);
					
					DisplayBoxMessage(string.Format("{0} Requesting {1} to switch to the main display to AI View {2} for flight {3}", 
						_simLocalTimeHHMM, FlightSimulator.GetP3dV3SimName(), camera, FormatFlightDescription(aiRecord)));

					// Only this branch issues the camera request, after the status check has
					// passed.
					CreateAiCameraInstance(camera, targetObjectId);
				
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.SwitchToAiCam() AiViewObjectId: #" + targetObjectId.ToString());					
					break;
			}			
		}

		/// <summary>
		/// Each of these handlers maps one menu click to its camera constant and defers all checks
		/// and messaging to SwitchToAiCam.
		/// </summary>
		private void SwitchToAiCam_Forward(object sender, EventArgs e)
		{
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_FRWD);
		}
			
		private void SwitchToAiCam_Rear(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_REAR);
		}

		private void SwitchToAiCam_TopDown(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_TOP);

		}
        
		private void SwitchToAiCam_Nose(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_NOSE);

		}
        
		private void SwitchToAiCam_Tail(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_TAIL);
		}
        
		private void SwitchToAiCam_LeftWindow(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_WIN);

		}
        
		private void SwitchToAiCam_RightWindow(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_WIN);

		}
        
		private void SwitchToAiCam_LeftBody(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_BODY);

		}
        
		private void SwitchToAiCam_RightBody(object sender, EventArgs e)		
		{		
			SwitchToAiCam(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_BODY);
		}

		#endregion

		#region ------------[Configure AI Observers]-----------------------------

		/// <summary>
		/// Determines whether it is appropriate to change to an observer camera at the current time.
		/// </summary>
		/// <param name="targetObjectId">The id of the object to be observed</param>
		/// <param name="observerDescription">A descriptive name for the observer being configured</param>
		/// <returns>true if it is appropriate to switch, false otherwise</returns>
		private bool IsObserverActivateable(uint targetObjectId, string observerDescription)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.IsObserverActivateable() targetObjectId: {0}, camera: {1}", targetObjectId, observerDescription);							

			//Verify the AI Id is not 0
			//Verify that the AI object is still valid
			ViewAiCmdStatus commandStatus = AreViewAiCmdsValid(targetObjectId);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.IsObserverActivateable() commandStatus:{0}", commandStatus);

			// Only the two listed statuses are rejected with a dialogue. Every other status falls
			// through to true.
			switch (commandStatus)
			{
				case ViewAiCmdStatus.NotInSimulator:
					Language.Dialogue(
                        string.Format("Cannot change the main display to the {0} AI observer as the selected flight is not present as an AI object in the simulator.", observerDescription),
                        Language.MsgSeverity.Error, this);
					return false;

				case ViewAiCmdStatus.UserAircraft:
					Language.Dialogue(string.Format("Cannot change the main display to the {0} AI observer when the user aircraft is selected.", observerDescription), Language.MsgSeverity.Error, this);
					return false;
			}
			return true;
		}

		/// <summary>
		/// Activates the airport AI observer for a selected flight, either arrival or departure.
		/// In the unlikely event that both arrival and departure airports are defined, for example
		/// in sim-extended mode where the user has continued a flight into another session, use
		/// the airport closest to the user's current position.
		/// </summary>
		private void ActivateAirportObserver(object sender, EventArgs e)
		{
			// Resolves the target, checks that its row still exists and that an observer is
			// allowed, and then places an airport observer over the chosen airport.
			uint targetObjectId = ResolveSelectedObjectId();
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ActivateAirportObserver() viewObjectId: #{0}#", targetObjectId);

			DataRow aiRecord = _aiDataTable.Rows.Find(targetObjectId);

			if (aiRecord == null)
			{
				string message = string.Format("Cannot change the main display to the Airport AI Observer as the selected flight ({0}) is no longer listed in STB.", FormatFlightDescription(aiRecord));
				Language.Dialogue(message, Language.MsgSeverity.Error, this);
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateAirportObserver() " + message);
			}
			else if (!IsObserverActivateable(targetObjectId, "Airport Center"))
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateAirportObserver() Not Activatable.");
				return;
			}
			else
			{
				// Despite the variable names, these two values are the flight's arrival and
				// departure distance columns.
				object userLatitudeValue = aiRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];
				double userLatitude;
				// A missing arrival or departure distance is treated as 0; the nearer airport is observed.
				if (userLatitudeValue == DBNull.Value) userLatitude = 0;
				else userLatitude = (double)userLatitudeValue;

				object userLongitudeValue = aiRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE];
				double userLongitude;
				if (userLongitudeValue == DBNull.Value) userLongitude = 0;
				else userLongitude = (double)userLongitudeValue;

				string airportCode;
				// Equal distances choose the arrival airport. An arrival distance of 12.0 against
				// a departure distance of 340.5 selects the arrival airport, and 500.0 against 8.0
				// selects the departure airport.
				if(userLatitude <= userLongitude)
				{
					airportCode = (string)aiRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
				}
				else
				{                
					airportCode = (string)aiRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
				}

				Airport targetAirport = _cacheManager.airports.Get(airportCode, true);

				DisplayBoxMessage(string.Format("{0} Requesting {1} to switch the main display to the AI Airport Observer for flight {2}",
					_simLocalTimeHHMM, FlightSimulator.GetP3dV3SimName(), FormatFlightDescription(aiRecord)));

				// The observer is placed at the airport's reference coordinates, raised 400 above
				// the stored airport altitude.
				ConfigureObserverTracking(
					StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_AIRPORT, 
					targetObjectId,
					targetAirport.latitude, 
					targetAirport.longitude,
					targetAirport.altitude + 400,
					true);			

				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateAirportObserver()");
			}
		}

		/// <summary>
		/// Return the airport and runway that the given flight is currently either queued at or on,
		/// depending only on what has been assigned.  If both airport and runway values exist,
		/// the arrival airport will be returned by default.
		/// </summary>
		/// <param name="theFlight">A flight datarow from the STB cache datatable.</param>
		/// <returns>An AirportBean containing Airport ICAO string and runway number.</returns>
		private AirportBean GetCurrentAirportAndRunway(DataRow theFlight)
		{
			// Does not work well in go arounds
		    object currentArrRunwayRaw = theFlight[(int) AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];
            // The arrival runway is checked first, so a flight holding both runways is reported
            // against its arrival airport. Null is returned when neither is set.
            object currentDepRunwayRaw = theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];

		    if (currentArrRunwayRaw != DBNull.Value) //assume arrival runway
            {
                return new AirportBean((string)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO],
                                            (string) currentArrRunwayRaw );
            }
            else if (currentDepRunwayRaw != DBNull.Value) //assume departure runway
            {
                return new AirportBean((string) theFlight[(int) AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO],
                                            (string) currentDepRunwayRaw);
            }
            else return null;
		}


        /// <summary>
        /// Return the airport and parking that the given flight is currently allocated,
        /// depending only on what has been assigned.  If both airport and parking values exist,
        /// the arrival airport will be returned by default.
        /// </summary>
        /// <param name="theFlight">A flight datarow from the STB cache datatable.</param>
        /// <returns>An AirportBean containing Airport ICAO string and parking.</returns>
        private AirportBean GetCurrentAirportAndParking(DataRow theFlight)
        {
            // Same precedence as the runway lookup, using the parking columns: arrival parking
            // first, then departure, else null.
            object currentArrParkingRaw = theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            object currentDepParkingRaw = theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];

            if (currentArrParkingRaw != DBNull.Value) //assume arrival parking
            {
                return new AirportBean((string)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO],
                                            (string)currentArrParkingRaw);
            }
            else if (currentDepParkingRaw != DBNull.Value) //assume departure parking
            {
                return new AirportBean((string)theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO],
                                            (string)currentDepParkingRaw);
            }
            else return null;
        }

		/// <summary>
		/// Activates the runway AI observer for a selected flight, either arrival or departure.
		/// If both arrival and departure runways are defined, the arrival runway is used.
		/// </summary>
		private void ActivateRunwayObserver(object sender, EventArgs e)
		{
			// Runs a chain of guards: the row exists, an observer is allowed, a runway is
			// allocated, and the airport and runway are defined. Each failure shows a dialogue and
			// returns before any request is made.
			uint targetObjectId = ResolveSelectedObjectId();
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ActivateRunwayObserver() viewObjectId: #{0}#", targetObjectId);

			DataRow aiRecord = _aiDataTable.Rows.Find(targetObjectId);

			if (aiRecord == null)
			{
				string message = string.Format("Cannot change the main display to the Runway AI Observer as the selected flight ({0}) is no longer listed in STB.", FormatFlightDescription(aiRecord));
				Language.Dialogue(message, Language.MsgSeverity.Error, this);
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateRunwayObserver() " + message);
			}
			else if (!IsObserverActivateable(targetObjectId, "Runway"))
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateRunwayObserver() Not Activatable.");
				return;
			}
			else
			{
				AirportBean currentAirportRunway = GetCurrentAirportAndRunway(aiRecord);
			   
                if (currentAirportRunway == null)
				{
					string message = string.Format("Cannot change the main display to the Runway AI Observer as the selected flight ({0}) does not have a runway allocated.", FormatFlightDescription(aiRecord));
					Language.Dialogue(message, Language.MsgSeverity.Error, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateRunwayObserver()");
					return;
				}

				// Get the runway airport
				Airport targetAirport = _cacheManager.airports.Get(currentAirportRunway.getAirportIcao(), true);

				// A null airport from the cache means the airport database lacks this ICAO code,
				// so the user is told to recompile it.
				if (targetAirport == null)
				{
					string message = string.Format("Cannot change the main display to the Runway AI Observer for the selected flight ({0}) as STB does not have a definition for airport {1}.  Please recompile the STB airports database.", FormatFlightDescription(aiRecord), currentAirportRunway.getAirportIcao());
					Language.Dialogue(message, Language.MsgSeverity.Error, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateRunwayObserver()");
					return;
				}

				// Get the runway
				Runway targetRunway = targetAirport.GetRunway(currentAirportRunway.getOtherData());

				// A null runway means the airport exists but has no runway matching the stored
				// designator.
				if (targetRunway == null)
				{
					string message = string.Format("Cannot change the main display to the Runway AI Observer for the selected flight ({0}) as STB does not have a definition for runway {1} at airport {2}.  Please recompile the STB airports database.", FormatFlightDescription(aiRecord), currentAirportRunway.getOtherData(), targetAirport.ToDescriptiveString());
					Language.Dialogue(message, Language.MsgSeverity.Error, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateRunwayObserver()");
					return;
				}

				// Place the observer beside the runway, on the side farther from the airport reference point.
				double heading1 = targetRunway.orientation;
				// The two headings are perpendicular to the runway. With an orientation of 120
				// they become 210 and 30, pointing to either side.
				Coordinates.IncreaseBearing(ref heading1, 90);

				double heading2 = targetRunway.orientation;
				Coordinates.DecreaseBearing(ref heading2, 90);

				// Each candidate point lies 0.05 from the runway centre along one perpendicular
				// heading, in the distance unit that CalculateCoordinates uses.
				Aircraft.WORLD_COORDINATES coordinates1 = Coordinates.CalculateCoordinates(targetRunway.centreLatitude, targetRunway.centreLongitude, heading1, 0.05);
				Aircraft.WORLD_COORDINATES coordinates2 = Coordinates.CalculateCoordinates(targetRunway.centreLatitude, targetRunway.centreLongitude, heading2, 0.05);

				// Distances are measured from the airport, so the side farther from the airport
				// can be picked.
				double distance1 = targetAirport.GetDistance(coordinates1);
				double distance2 = targetAirport.GetDistance(coordinates2);

				// The message box line is posted before the request, whichever side is chosen.
				DisplayBoxMessage(string.Format("{0} Requesting {1} to switch the main display to the AI Runway Observer for flight {2}",
					_simLocalTimeHHMM, FlightSimulator.GetP3dV3SimName(), FormatFlightDescription(aiRecord)));

				// Equal distances select the second point. Either way the observer sits 50 above
				// the airport altitude and tracks the target object.
				if (distance1 > distance2)
				{
					ConfigureObserverTracking(
						StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONRUNWAY, 
						targetObjectId,
						coordinates1.latitude, 
						coordinates1.longitude,
						targetAirport.altitude + 50, 
						true);		
				}
				else
				{
					ConfigureObserverTracking(
						StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONRUNWAY, 
						targetObjectId,
						coordinates2.latitude, 
						coordinates2.longitude,
						targetAirport.altitude + 50, 
						true);		
				}
								
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ActivateRunwayObserver()");
			}
		}

		#endregion
	}
}
