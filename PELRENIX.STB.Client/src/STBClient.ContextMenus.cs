/*
 * Builds the flight list's right-click menus and handles several of their commands, along with
 * restoring window settings at load and deleting AI traffic in bulk. CreateContextMenus first
 * makes the three column-header menus, then fills _flightContextMenu group by group in a fixed
 * order. Right after each Add, the position of the new item is stored in an index field, so every
 * stored index depends on that order and on which optional items were added. The observer handlers
 * find the selected flight in _aiDataTable and check a chain of conditions, warning and returning
 * at the first failure; if all pass, they post a status message and send a SimConnect request.
 * OptimizeTraffic scans the same table for flights to delete and deletes them only after the user
 * confirms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;


using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Client.Properties;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using System.Linq;
using static PELRENIX.STB.Messages.Language;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        #region FLIGHT CONTEXT MENU ITEMS

        /// <summary>
        /// Runs five checks in order: the flight is still in the table, an observer can be
        /// activated for it, it has an airport and parking, STB knows that airport, and the airport
        /// knows that parking. The first failed check ends the method; if all pass, the simulator
        /// is asked to place the parking observer at the parking spot.
        /// </summary>
        void ActivateParkingObserver(object sender, EventArgs e)
        {
            // This one id serves as the primary key for the table lookup and as the object the
            // observer camera will watch.
            uint observeSimObjectIdUsingParking = ResolveSelectedObjectId();

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> STBClient.ActivateParkingObserver() viewObjectId: #{0}#", observeSimObjectIdUsingParking );

            //cannot proceed if we aren't monitoring the selected flight
            DataRow rowOfsimObjectIdObserved = _aiDataTable.Rows.Find(observeSimObjectIdUsingParking);
            // Rows.Find returns null when no row has this primary key, so a flight that has left
            // the table stops here with a warning.
            if (rowOfsimObjectIdObserved == null)
            {
                string sMesg = string.Format("Cannot change the main display to the Parking AI Observer as the selected flight ({0}) is no longer listed in STB.", FormatFlightDescription(rowOfsimObjectIdObserved));
                Language.Dialogue(sMesg, Language.MsgSeverity.Warning, this);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateParkingObserver() " + sMesg);
                return;
            }

            //stop where we do not have a full set of vectors or if element legs are missing.
            if (!this.IsObserverActivateable(observeSimObjectIdUsingParking, "Parking"))
            {
                // Only a trace is written on this exit; no dialogue is shown by this method.
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateParkingObserver() Not Activatable.");
                return;
            }

            //Get the airport and parking name for this flight - cannot proceed if we don't have this information
            AirportBean currentAirportBean = GetCurrentAirportAndParking(rowOfsimObjectIdObserved);
            // A null result is treated as the flight having no parking allocated, as the warning
            // says.
            if (currentAirportBean == null)
            {
                string sMesg = string.Format("Cannot change the main display to the Parking AI Observer as the selected flight ({0}) does not have parking allocated.", FormatFlightDescription(rowOfsimObjectIdObserved));
                Language.Dialogue(sMesg, Language.MsgSeverity.Warning, this);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateParkingObserver()");
                return;
            }

            //stop where the airport does not exist in STB.
            Airport currentAirport = _cacheManager.airports.Get(currentAirportBean.getAirportIcao(), true);
            // The ICAO code from the bean is looked up with true as the second argument; null
            // means STB has no definition for that airport.
            if (currentAirport == null)
            {
                String sMesg = string.Format("Cannot change the main display to the Parking AI Observer for the selected flight ({0}) as STB does not have a definition for airport {1}.  Please recompile the STB airports database.", FormatFlightDescription(rowOfsimObjectIdObserved), currentAirportBean.getAirportIcao());
                PELRENIX.STB.Messages.Language.Dialogue(sMesg, PELRENIX.STB.Messages.Language.MsgSeverity.Warning, this);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateParkingObserver()");
                return;
            }

            //stop where the parking does not exist on our airport database.
            Parking parking = currentAirport.GetParking(currentAirportBean.getOtherData());
            // The parking is found by the bean's other data, which the message below reports as
            // the parking position.
            if (parking == null)
            {
                string sMesg = string.Format("Cannot change the main display to the Runway AI Observer for the selected flight ({0}) as STB does not have a definition for parking position {1} at airport {2}. Please recompile the STB airports database."
                    , FormatFlightDescription(rowOfsimObjectIdObserved)
                    , currentAirportBean.getOtherData()
                    , currentAirport.ToDescriptiveString());
                PELRENIX.STB.Messages.Language.Dialogue(sMesg, PELRENIX.STB.Messages.Language.MsgSeverity.Warning, this);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateParkingObserver()");
                return;
            }

            // The status message begins with the simulator local time held in _simLocalTimeHHMM.
            DisplayBoxMessage(string.Format("{0} Requesting {1} to switch the main display to the AI Parking Observer for flight {2}",
            _simLocalTimeHHMM, FlightSimulator.GetP3dV3SimName(), FormatFlightDescription(rowOfsimObjectIdObserved)));
            // The observer goes to the parking's latitude and longitude at the airport altitude
            // plus 500; for example, an airport altitude of 120 gives 620.
            ConfigureObserverTracking(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONPARKING, observeSimObjectIdUsingParking
                                , parking.latitude, parking.longitude, currentAirport.altitude + 500, true);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< STBClient.ActivateParkingObserver()");
        }

        /// <summary>
        /// Runs the same first two checks as the parking observer but needs no airport or parking
        /// data. If they pass, it requests the flight's vectors tagged FLYBY_ACTIVATE_OBSERVER, and
        /// no camera position is set within this method.
        /// </summary>
        void ActivateFlybyObserver(object sender, EventArgs e)
        {
            uint observeSimObjectIdUsingFlyby = ResolveSelectedObjectId();

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> STBClient.ActivateFlybyObserver() viewObjectId: #{0}#", observeSimObjectIdUsingFlyby );

            //cannot proceed if we aren't monitoring the selected flight
            DataRow rowOfsimObjectIdObserved = _aiDataTable.Rows.Find(observeSimObjectIdUsingFlyby);
            if (rowOfsimObjectIdObserved == null)
            {
                string sMesg = string.Format("Cannot change the main display to the Flyby AI Observer as the selected flight ({0}) is no longer listed in STB.", FormatFlightDescription(rowOfsimObjectIdObserved));
                Language.Dialogue(sMesg, Language.MsgSeverity.Warning, this);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateFlybyObserver() " + sMesg);
                return;
            }

            //stop where we do not have a full set of vectors or if element legs are missing.
            if (!this.IsObserverActivateable(observeSimObjectIdUsingFlyby, "Flyby"))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< STBClient.ActivateFlybyObserver() Not Activatable.");
                return;
            }

            DisplayBoxMessage(string.Format("{0} Requesting {1} to switch the main display to the AI Flyby Observer for flight {2}",
                _simLocalTimeHHMM, FlightSimulator.GetP3dV3SimName(), FormatFlightDescription(rowOfsimObjectIdObserved)));

            // The method ends after sending this request.
            RequestAiVectorsForFlyby(observeSimObjectIdUsingFlyby, StbSimConnect.DATA_REQUESTS.FLYBY_ACTIVATE_OBSERVER);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< STBClient.ActivateFlybyObserver()");
        }

        /// <summary>
        /// Adds one item only when GetExtendedAiViewUiText returns text for the request. A null
        /// text leaves the menu unchanged, so a caller that then reads Count - 1 gets the index of
        /// the item added before.
        /// </summary>
        private void AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS dataRequest, EventHandler eh)
        {
            String sCamText = GetExtendedAiViewUiText(dataRequest);
            if (sCamText != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("STBClient.AddCamerasToMenu() Adding camera {0} at menu index {1}.",
                        sCamText, _flightContextMenu.MenuItems.Count - 1);

                _flightContextMenu.MenuItems.Add(sCamText, eh);
            }
        }
        /// <summary>
        /// Adds View AI, the nine camera views, the four observers (when enableAIObserver is set,
        /// after a separator), and the flight data command framed by separators. The index fields
        /// set here record where those items landed.
        /// </summary>
        private void AddViewsToMenu()
        {
            _flightContextMenu.MenuItems.Add(UiCommandNames.GetViewAiCmdName(), new EventHandler(ViewAI));
            // The index is stored as a byte, so it holds the true position only while the menu has
            // at most 256 items.
            _viewAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddViewsToMenu() _viewAIIndex is " + _viewAIIndex);

            // Each camera item is added only if it has UI text, so between zero and nine items can
            // result from these calls.
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_FRWD, _aiViewExForwardEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_REAR, _aiViewExRearEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_TOP, _aiViewExTopDownEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_NOSE, _aiViewExNoseEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_TAIL, _aiViewExTailEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_WIN, _aiViewExLeftWindowEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_WIN, _aiViewExRightWindowEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_BODY, _aiViewExLeftBodyEvent);
            AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_BODY, _aiViewExRightBodyEvent);

            //Optional Observers
            if (_liveSettings.enableAIObserver)
            {
                // A "-" caption adds a separator line to a WinForms menu.
                _flightContextMenu.MenuItems.Add("-");
                AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_AIRPORT, _aiObserverEventAirport);
                // The observer indices are stored as int, unlike the byte indices elsewhere. If
                // the airport observer had no text, this is the index of the separator or of the
                // previous item.
                _aiObsAirportIndex = _flightContextMenu.MenuItems.Count - 1;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddViewsToMenu() _aiObsRunwayIndex is " + _aiObsRunwayIndex);
                AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONRUNWAY, _aiObserverEventRunway);
                _aiObsRunwayIndex = _flightContextMenu.MenuItems.Count - 1;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddViewsToMenu() _aiObsRunwayIndex is " + _aiObsRunwayIndex);
                AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONPARKING, _aiObserverEventParking);
                _aiObsParkingIndex = _flightContextMenu.MenuItems.Count - 1;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddViewsToMenu() _aiObsParkingIndex is " + _aiObsParkingIndex);
                AddAiCamerasToMenu(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_FLYBY, _aiObserverEventFlyby);
                _aiObsFlybyIndex = _flightContextMenu.MenuItems.Count - 1;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddViewsToMenu() _aiObsFlybyIndex is " + _aiObsFlybyIndex);
            }

            // Records the index of the last item added so far. With observers enabled that is the
            // last observer item; otherwise it is the last camera item, or View AI if no camera
            // was added.
            _returnToCockpitIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddListenAiToMenu() returnToCockpitIndex is " + _returnToCockpitIndex);

            _flightContextMenu.MenuItems.Add("-");
            // The flight data command sits between two separators, closing off the views group.
            _flightContextMenu.MenuItems.Add(UiCommandNames.GetViewFlightDataCmdName(), new EventHandler(ViewFlightDetails));
            _flightContextMenu.MenuItems.Add("-");
        }
        /// <summary>
        /// Adds the shadow, follow, chase and return commands with localized captions. Each index
        /// is read right after its Add, so it is that item's own position.
        /// </summary>
        void AddAIUserAircraftCommandsToMenu()
        {

            // The caption comes from GetNLSText, so it follows the active language.
            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_SHADOWAI), new EventHandler(ShadowAI));
            _shadowAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAIUserAircraftCommandsToMenu() shadowAIIndex is " + _shadowAIIndex);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_FOLLOWAI), new EventHandler(FollowAI));
            _followIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAIUserAircraftCommandsToMenu() followIndex is " + _followIndex);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_CHASEAI), new EventHandler(ChaseAI));
            _chaseIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAIUserAircraftCommandsToMenu() chaseIndex is " + _chaseIndex);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_RETURNAI), new EventHandler(ReturnToBase));
            _returnToBaseIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAIUserAircraftCommandsToMenu() returnToBaseIndex is " + _returnToBaseIndex);

            // The trailing separator divides this group from the radio commands added next.
            _flightContextMenu.MenuItems.Add("-");
        }
        /// <summary>
        /// Adds the listen, lock COM1 and radio reset commands, then a separator before the
        /// interactive commands.
        /// </summary>
        void AddListenAiToMenu()
        {
            // The listen caption comes from UiCommandNames, while the two radio captions below
            // come from GetNLSText.
            _flightContextMenu.MenuItems.Add(UiCommandNames.GetListenAiCmdName(), new EventHandler(ListenAI));
            _listenToAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddListenAiToMenu() listToAIIndex is " + _listenToAIIndex);

             _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_RADIO_LOCKCOM1), new EventHandler(LockCom1));
            _lockCom1Index = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddListenAiToMenu() lockCom1Index is " + _lockCom1Index);
             _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_RADIO_RESET), new EventHandler(ResetListenAI));
            _aiRadioOffIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddListenAiToMenu() aiRadioOffIndex is " + _aiRadioOffIndex);

            this._flightContextMenu.MenuItems.Add("-");


        }
        /// <summary>
        /// Adds the five commands that act on the flight itself. This group has no trailing
        /// separator because it is the last one CreateContextMenus adds.
        /// </summary>
        void AddAiInteractivesToMenu()
        {
            _flightContextMenu.MenuItems.Add(UiCommandNames.GetDepartNowCmdName(), new EventHandler(DepartNow));
            _departNowIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAiInteractivesToMenu() departNowIndex is " + _departNowIndex);

            // This caption is fixed text rather than coming from UiCommandNames or GetNLSText.
            // "Arrive Now" runs ApproachNow, while the warp arrival item below runs ArriveNow.
            _flightContextMenu.MenuItems.Add("Arrive Now", new EventHandler(ApproachNow));
            _approachNowIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAiInteractivesToMenu() approachNowIndex is " + _approachNowIndex);

            _flightContextMenu.MenuItems.Add(UiCommandNames.GetWarpArrivalCmdName(), new EventHandler(ArriveNow));
            _arriveNowIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAiInteractivesToMenu() arriveNowIndex is " + _arriveNowIndex);

            _flightContextMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.GLOB_SLEW_TOGGLE), new EventHandler(ToggleAISlew));
            _slewAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAiInteractivesToMenu() slewAIIndex is " + _slewAIIndex);

            // Delete is the last item of the flight menu, so _deleteAIIndex equals the final Count
            // - 1.
            _flightContextMenu.MenuItems.Add(UiCommandNames.GetDeleteAiCmdName(), new EventHandler(DeleteAI));
            _deleteAIIndex = (byte)(_flightContextMenu.MenuItems.Count - 1);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddAiInteractivesToMenu() deleteAiIndex is " + _deleteAIIndex);
        }
        void AddColumnCommandsToMenu()
        {
        }

        #endregion

        #region CONTEXT MENU ROUTINES
        /// <summary>
        /// The header menus are built first and do not depend on the flight menu. The flight menu's
        /// groups must keep this call order, since each stored index comes from the item count at
        /// the moment of adding; reordering the calls shifts every index.
        /// </summary>
        private void CreateContextMenus()
        {
            CreateHeaderContextMenu();

            // A fresh ContextMenu starts empty, so the index fields recorded below count from
            // zero.
            _flightContextMenu = new ContextMenu();
            AddConfigureFlightToMenu();
            AddViewsToMenu();
            AddAIUserAircraftCommandsToMenu();
            AddListenAiToMenu();
            AddAiInteractivesToMenu();
        }

        /// <summary>
        /// Builds one header menu per grid (departures, arrivals, all flights). Each has a
        /// hide-column and a show-default-columns item wired to that grid's own handlers.
        /// </summary>
        private void CreateHeaderContextMenu()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> CreateHeaderContextMenu()");

            _depHeaderMenu = new ContextMenu();
            _depHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.HIDE_COLUMN), new EventHandler(HideDepColumn));
            _depHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.SHOW_DEFAULT_COLUMNS), new EventHandler(ResetDepColumns));

            _arrHeaderMenu = new ContextMenu();
            _arrHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.HIDE_COLUMN), new EventHandler(HideArrColumn));
            _arrHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.SHOW_DEFAULT_COLUMNS), new EventHandler(ResetArrColumns));

            _allHeaderMenu = new ContextMenu();
            _allHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.HIDE_COLUMN), new EventHandler(HideAllFlightsColumn));
            _allHeaderMenu.MenuItems.Add(Language.GetNLSText(STRING_KEYS.SHOW_DEFAULT_COLUMNS), new EventHandler(ResetAllFlightsColumns));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CreateHeaderContextMenu()");
        }

        /// <summary>
        /// Takes the caption from _columnHeadingText, keyed by the enum member's name. The item's
        /// Name is set to that same name, which ties the item to its column.
        /// </summary>
        private MenuItem CreateMenuItem(AI_DATA_TABLE_COLUMNS columnEnum, EventHandler handler)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> CreateMenuItem() column: " + columnEnum);
            // The value is cast to string, so _columnHeadingText must hold string captions under
            // these keys.
            String caption = (string)_columnHeadingText[columnEnum.ToString()];

            MenuItem item = new MenuItem(caption, handler);
            item.Name = columnEnum.ToString();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CreateMenuItem() Created caption: " + caption);
            return item;
        }

        /// <summary>
        /// Restores window size, location, state and the three grids' sort settings from
        /// Settings.Default, then applies the grid configuration. gridConfig starts at 2, so
        /// ApplyGridContext still gets a value if reading the settings fails.
        /// </summary>
        private void HandleFormLoading(object sender, System.EventArgs e)
        {
            int gridConfig = 2;

            // Only NullReferenceException is caught. Settings read before the throw keep their
            // restored values, later ones keep what the form already had, and any other exception
            // is not caught here.
            try
            {
                this.Size = Settings.Default.MySize;
                this.Location = Settings.Default.MyLoc;
                this.WindowState = Settings.Default.MyState;

                // The stored numbers are cast straight to enums; a C# enum cast does not check the
                // range, so an out-of-range number becomes an undefined member.
                _departuresSort.column = (AI_DATA_TABLE_COLUMNS)Settings.Default.DeparturesSortColumn;
                _departuresSort.order = (SortOrder)Settings.Default.DeparturesSortOrder;
                _arrivalsSort.column = (AI_DATA_TABLE_COLUMNS)Settings.Default.ArrivalsSortColumn;
                _arrivalsSort.order = (SortOrder)Settings.Default.ArrivalsSortOrder;
                _allSort.column = (AI_DATA_TABLE_COLUMNS)Settings.Default.AllFlightsSortColumn;
                _allSort.order = (SortOrder)Settings.Default.AllFlightsSortOrder;
                gridConfig = Settings.Default.GridConfig;

                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.Write("HandleFormLoading() Departures sort column:{0}, order:{1}",  _departuresSort.column, _departuresSort.order);
                    TraceLogEx.Write("HandleFormLoading() Arrivals sort column:{0}, order:{1}",  _arrivalsSort.column, _arrivalsSort.order);
                    TraceLogEx.Write("HandleFormLoading() All Flights sort column:{0}, order:{1}",  _allSort.column, _allSort.order);
                }
            }
            catch (NullReferenceException nre)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("Exception received from loading windows properties: {0}", nre);
            }

            //Configure the grids
            ApplyGridContext(gridConfig);
        }

        

        #endregion

        #region SIMCONNECT AI MANIPULATION

        /// <summary>
        /// Follows the replacedBy links stored in each flight's InternalData. It returns 0 when the
        /// flight is not in the table or has no replacement. A replacement id below 2999999999 ends
        /// the walk and is returned; an id at or above it is looked up in turn. The loop makes at
        /// most ten lookups, as gb runs from 1 to 10.
        /// </summary>
        private uint FindReplacementAircraft(uint fsObjectId)
        {
            byte gb = 1;
            uint replacementObjectId = 0;

            while (!(gb > 10))
            {
                // On the first pass this is the given flight; on later passes it is the
                // replacement id carried over from the previous pass.
                DataRow rowOfDeparting = _aiDataTable.Rows.Find(fsObjectId);

                // A missing row ends the walk with 0, even if earlier links in the chain were
                // followed.
                if (rowOfDeparting == null)
                {
                    replacementObjectId = 0;
                    break;
                }

                InternalData rowOfInternalData = (InternalData)rowOfDeparting[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                replacementObjectId = rowOfInternalData.replacedBy;

                // A replacedBy of 0 means no replacement, and 0 is returned.
                if (replacementObjectId == 0)
                {
                    break;
                }
                else if (replacementObjectId < 2999999999)
                {
                    break;
                }
                else
                {
                    // For example, a flight replaced by 3000000005, which is itself replaced by
                    // 42, takes two passes and returns 42.
                    gb++;
                    fsObjectId = replacementObjectId;
                }
            }

            if (gb == 10)
                replacementObjectId = 0;

            return replacementObjectId;
        }

        //Flights will only be deleted at this airport if it is within the specified time period
        private void OptimizeTraffic(ushort localDepartureLimit, ushort remoteDepartureLimit, OptimiseAIByLocation aDialogue)
        {
            // Sorts flights into four groups: local parked, local taxiing, remote parked and
            // remote taxiing. Each group is used only if its checkbox is ticked. Flights are
            // collected first, the counts are shown for confirmation, and only an OK deletes them,
            // one by one through DeleteAI.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("OptimiseTraffic: LocalDepart {0}, LocalTaxi {1}, RemotePark {2}, RemoteTaxi {3}",
                    aDialogue.DeleteLocalParkedAI, aDialogue.DeleteLocalTaxis, aDialogue.DeleteRemoteParkedAi, aDialogue.DeleteRemoteTaxiAi);

            // These counts feed the confirmation and completion messages. Each flight adds to at
            // most one of them, since the conditions below are mutually exclusive.
            ushort localDeleteCountDesired = 0, remoteDeleteCountDesired = 0;

            List<uint> deleteObjectIds = new List<uint>();
            // An airport must be selected, because its Code defines which flights count as local.
            AirportSummary airport = (AirportSummary)AirportSelectionControl.SelectedItem;
            String selAirportCode = airport.Code;

            //stop if the sim is on pause
            if (_simState.isPaused() && (!_STBServerDeleteAIAvailable || !_liveSettings.useSTBServerForDeleteAI))
            {
                // Reached when the simulator is paused and deletion cannot go through STBServer,
                // either because the server reports it unavailable or because the setting is off.
                // When both are true, a paused simulator does not block the operation.
                Language.Dialogue(Language.STRING_KEYS.DTMA_UNPAUSE_OPTIMISE, new String[] { FlightSimulator.GetSimulatorName() }, Language.MsgSeverity.Warning, this);
                return;
            }

            //Prepare a list of excluded airports
            List<string> excludedAirports = new List<string>();
            // Only checked airports are excluded, and the exclusion is tested only against the
            // departure airport of remote candidates.
            foreach (AirportSummary a in aDialogue.ExcludedAirportList.CheckedItems)
            {
                excludedAirports.Add(a.Code);
            }

            //Build a list of flight candidates in their various states, but only those which fitted the time settings
            foreach (DataRow rw in _aiDataTable.Rows)
            {
                InternalData ird = (InternalData)rw[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                uint flightObjectId = (uint)rw[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                // The user aircraft is never a candidate. GetValueOrDefault gives 0 when there is
                // no user object id.
                if (flightObjectId == UserAircraft.simObjectId.GetValueOrDefault())
                    continue;

                String departureAirport = (string)rw[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                String arrivalAirport = (string)rw[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

                // Local parked: departs from the selected airport, its state lies strictly between
                // NO_VALUE and TAXI, and its scheduled departure is later than now plus the limit
                // in units of 60. For example, absoluteTime 10000 with a limit of 30 requires a
                // departure later than 11800.
                if (aDialogue.DeleteLocalParkedAI.Checked && departureAirport == selAirportCode && ird.normalisedDepartureState > NORMALISED_DEPARTURE_STATE.NO_VALUE && ird.normalisedDepartureState < NORMALISED_DEPARTURE_STATE.TAXI && (long)rw[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] > (_simTime.absoluteTime + (localDepartureLimit * 60)))
                {
                    deleteObjectIds.Add(flightObjectId);
                    localDeleteCountDesired++;
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("OptimizeTraffic: Parked local flight candidate: #{0}# from {1} to {2}.", flightObjectId, departureAirport, arrivalAirport);
                }
                else if (aDialogue.DeleteLocalTaxis.Checked && departureAirport == selAirportCode && (ird.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.TAXI) || ird.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDED)))
                {
                    // Local taxiing: departs from the selected airport and is either taxiing out
                    // or in the LANDED arrival state. No time limit applies.
                    deleteObjectIds.Add(flightObjectId);
                    localDeleteCountDesired++;
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("OptimiseTraffic: Taxiing local flight candidate: #{0}# from {1} to {2}.", flightObjectId, departureAirport, arrivalAirport);
                }
                else
                {
                    // Remote parked: neither endpoint is the selected airport and the departure is
                    // not excluded. Its state is below TAXI (which also admits NO_VALUE, unlike
                    // the local test), and its departure is later than now plus the remote limit
                    // times 60.
                    if (aDialogue.DeleteRemoteParkedAi.Checked && departureAirport != selAirportCode && arrivalAirport != selAirportCode && !excludedAirports.Contains(departureAirport) && ird.normalisedDepartureState < NORMALISED_DEPARTURE_STATE.TAXI  && (long)rw[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] > (_simTime.absoluteTime + (remoteDepartureLimit * 60)))
                    {
                        deleteObjectIds.Add(flightObjectId);
                        remoteDeleteCountDesired++;
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("OptimiseTraffic: Remote ground flight candidate: #{0}# from {1} to {2}.", flightObjectId, departureAirport, arrivalAirport);
                    }
                    // This is a separate if, but the state tests (below TAXI versus equal to TAXI)
                    // cannot both hold, so a remote flight is added at most once.
                    if (aDialogue.DeleteRemoteTaxiAi.Checked && departureAirport != selAirportCode && arrivalAirport != selAirportCode && !excludedAirports.Contains(departureAirport) && ird.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.TAXI)
                    {
                        deleteObjectIds.Add(flightObjectId);
                        remoteDeleteCountDesired++;
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("OptimiseTraffic: Remote airbourne candidate: #{0}# from {1} to {2}.", flightObjectId, departureAirport, arrivalAirport);
                    }

                }
            }

            // The same parameters (airport description, local count, remote count) fill both the
            // confirmation and the completion messages.
            String[] parms = new String[] { _cacheManager.airports.Get(selAirportCode, false).description, localDeleteCountDesired.ToString(), remoteDeleteCountDesired.ToString() };

            // The full candidate list is built before asking; Cancel discards it and nothing is
            // deleted.
            DialogResult d = MessageBox.Show(Language.GetNLSText(Language.STRING_KEYS.DLTMA_READY_TO_DELETE, parms),
                Application.ProductName, MessageBoxButtons.OKCancel);

            if (d == DialogResult.OK)
            {
                //One action for all - delete flight, tell the server that it has been deleted and remove from form
                foreach (uint objectId in deleteObjectIds)
                    this.DeleteAI(objectId);

                //Reset view back to cockpit and send feedback message saying operation completed
                ReturnToCockpitView(null, null);
                // This runs only after all deletions and the switch back to the cockpit view.
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.DLTMA_DELETED, parms));
            }
        }




        #endregion

        /// <summary>
        /// Returns a new row of _aiDataTable filled with the source's values; the row is not added
        /// to the table. ItemArray.Clone copies only the references, so the InternalData is cloned
        /// separately. Changes made through the copy's InternalData therefore do not reach the
        /// source row.
        /// </summary>
        private DataRow CloneFlight(DataRow source)
        {
            DataRow destination = _aiDataTable.NewRow();
            destination.ItemArray = (object[]) source.ItemArray.Clone();
            InternalData sourceInternalData = (InternalData)source[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            InternalData destinationInternalData = sourceInternalData.Clone();
            destination[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = destinationInternalData;
            return destination;
        }

        /// <summary>
        /// Shows a new DivertNow form modally. ShowDialog blocks until that dialog closes, and the
        /// method then returns.
        /// </summary>
        public void DivertNow(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> DivertNow: Rerouting AI {0} to a new destination.", _selectedObjectID );

            DivertNow dn = new DivertNow();
            dn.ShowDialog();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< DivertNow" );
        }

    }
}
