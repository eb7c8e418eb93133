/*
 * Builds the flight grid's right-click menu, enabling or disabling each command and setting its
 * text for the flight the user clicked. SetSelectedValues records the clicked object ID, column
 * and any replacement flight ID in shared fields. ShowFlightContextMenu then reads those fields,
 * looks up the rows in _aiDataTable and calls each Configure method before showing the menu. Most
 * commands follow one pattern: a validity method checks conditions in a fixed order and returns a
 * status for the first one that matches. A Configure method then turns that status into an Enabled
 * flag and a menu label, with the reason appended when the item is disabled.
 */
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using System.Reflection;

namespace PELRENIX.STB.Client
{
  public abstract partial class STBClient : System.Windows.Forms.Form
  {
    /// <summary>
    /// Used for both the not-in-simulator and user-aircraft cases; msg is appended to the View AI
    /// label, so it should begin with its own separator, as in ": User Aircraft".
    /// </summary>
    private void DisableViewAiMenuItems(string msg)
    {
      _flightContextMenu.MenuItems[_viewAIIndex].Enabled = false;
      _flightContextMenu.MenuItems[_viewAIIndex].Text = UiCommandNames.GetViewAiCmdName() + msg;

      // Camera items are disabled whatever the observer setting is, so the default branch of
      // ConfigureViewAiMenus must re-enable them the same way.
      ConfigureP3DCameraMenuItems(false, Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable));

      // Observer items are only touched when the observer feature is on; otherwise they keep
      // whatever state and text they had before.
      if (_liveSettings.enableAIObserver)
      {
        ConfigureAirportObsMenu(false, msg);
        ConfigureRunwayObsMenu(false, msg);
        ConfigureParkingObsMenu(false, msg);
        ConfigureFlybyObsMenu(false, msg);
      }
    }

    private void ConfigureViewAiMenus(UInt32 targetObjectId, System.Data.DataRow targetFlight, PELRENIX.Simulator.Objects.Flights.InternalData internalData)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.ConfigureViewAiMenus FsObjectID:#{0}#", targetObjectId);

      // The status comes from AreViewAiCmdsValid; only NotInSimulator and UserAircraft disable the
      // items, and every other status takes the default branch and enables them.
      ViewAiCmdStatus commandStatus = AreViewAiCmdsValid(targetObjectId);
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ConfigureViewAiMenus commandStatus:{0}", commandStatus);

      switch (commandStatus)
      {
        case ViewAiCmdStatus.NotInSimulator:
          string msg = ": " + Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable);
          DisableViewAiMenuItems(msg);
          
          break;
        case ViewAiCmdStatus.UserAircraft:
          string msg1 = ": User Aircraft";
          DisableViewAiMenuItems(msg1);
          break;
        default:
          _flightContextMenu.MenuItems[_viewAIIndex].Enabled = true;
          _flightContextMenu.MenuItems[_viewAIIndex].Text = UiCommandNames.GetViewAiCmdName();
          // Camera items are re-enabled whatever the observer setting, as DisableViewAiMenuItems
          // disables them whatever it is.
          ConfigureP3DCameraMenuItems(true, null);

          if (_liveSettings.enableAIObserver)
          {
            // Runway and parking observers each need a matching airport location for this flight;
            // when the lookup returns null only that item is disabled, and the airport and flyby
            // observers stay enabled.
            if (GetCurrentAirportAndRunway(targetFlight) != null)
              ConfigureRunwayObsMenu(true, null);
            else
              ConfigureRunwayObsMenu(false, ": No Runway");

            if (GetCurrentAirportAndParking(targetFlight) != null)
              ConfigureParkingObsMenu(true, null);
            else
              ConfigureParkingObsMenu(false, ": No Parking");

            ConfigureAirportObsMenu(true, null);
            ConfigureFlybyObsMenu(true, null);
          }
          break;
      }
    }
    /// <summary>
    /// Treats every menu item strictly between the View AI item and the airport observer item as a
    /// camera item. For example, with _viewAIIndex 5 and _aiObsAirportIndex 9, items 6, 7 and 8
    /// change; if the two indexes are adjacent, nothing changes.
    /// </summary>
    private void ConfigureP3DCameraMenuItems(bool isEnabled, string description)
    {
      for (int menuIndex = _viewAIIndex + 1; menuIndex < _aiObsAirportIndex; menuIndex++)
      {
        _flightContextMenu.MenuItems[menuIndex].Enabled = isEnabled;
      }
    }

    /// <summary>
    /// The ID ranges are checked in order and the first match wins, so IDs from 3000000000 to
    /// 3999999999 and from 4000000000 to 4000999999 are always disabled, even before the user
    /// aircraft test.
    /// </summary>
    private void ConfigureToggleSlewMenu(UInt32 fsObjectId, PELRENIX.Simulator.Objects.Flights.InternalData internalData)
    {
      if (fsObjectId >= 3000000000 && fsObjectId <= 3999999999)
      {
        _flightContextMenu.MenuItems[_slewAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_slewAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_Slew), Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable));
      }
      else if (fsObjectId >= 4000000000 && fsObjectId <= 4000999999)
      {
        _flightContextMenu.MenuItems[_slewAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_slewAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_Slew), Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable));
      }
      else if (fsObjectId == UserAircraft.simObjectId)
      {
        // The user aircraft gets the plain toggle label with no reason appended, unlike the ranges
        // above.
        _flightContextMenu.MenuItems[_slewAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_slewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_ToggleSlew);
      }
      else
      {
        _flightContextMenu.MenuItems[_slewAIIndex].Enabled = true;
        // The label shows the action a click would take: the disable text while slew is active,
        // and the toggle text otherwise.
        if (internalData.slewActive)
          _flightContextMenu.MenuItems[_slewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_ToggleSlew_Disable);
        else
          _flightContextMenu.MenuItems[_slewAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_ToggleSlew);
      }
    }

    /// <summary>
    /// Checks run in order and the first match wins, so the user aircraft is reported before the
    /// pause or missing-row checks. Rows.Contains needs a primary key on _aiDataTable.
    /// </summary>
    private DeleteAiCmdStatus IsDeleteAiCmdValid(UInt32 targetFsObjectId)
    {
      if (targetFsObjectId == UserAircraft.simObjectId)
        return DeleteAiCmdStatus.UserAircraft;
      else if ((_simState.isPaused()) && (!_STBServerDeleteAIAvailable || !_liveSettings.useSTBServerForDeleteAI) && (targetFsObjectId >= 1 && targetFsObjectId <= 2999999999))
        return DeleteAiCmdStatus.SimPausedNoPlugin;
      else if (!_aiDataTable.Rows.Contains(targetFsObjectId))
        return DeleteAiCmdStatus.FlightMissing;
      else
        return DeleteAiCmdStatus.Available;

    }
    private void ConfigureDeleteAiMenu(UInt32 targetFsObjectId)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ConfigureDeleteAiMenu fsObjectId: #{0}#", targetFsObjectId);

      DeleteAiCmdStatus commandStatus = IsDeleteAiCmdValid(targetFsObjectId);
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.ConfigureDeleteAiMenu commandStatus: {0}", commandStatus);

      switch (commandStatus)
      {
        case DeleteAiCmdStatus.UserAircraft:
          _flightContextMenu.MenuItems[_deleteAIIndex].Enabled = false;
          _flightContextMenu.MenuItems[_deleteAIIndex].Text = string.Format("{0}: User Aircraft", UiCommandNames.GetDeleteAiCmdName());
          break;
        case DeleteAiCmdStatus.SimPausedNoPlugin:
          _flightContextMenu.MenuItems[_deleteAIIndex].Enabled = false;
          // Unlike the other cases, this label is built entirely from the localised
          // paused-simulator message, with the simulator's name passed in; the command name is not
          // prefixed.
          _flightContextMenu.MenuItems[_deleteAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.ERROR_SIM_PAUSED, FlightSimulator.GetSimulatorName());
          break;
        case DeleteAiCmdStatus.FlightMissing:
          _flightContextMenu.MenuItems[_deleteAIIndex].Enabled = false;
          _flightContextMenu.MenuItems[_deleteAIIndex].Text = string.Format("{0} Flight Missing", UiCommandNames.GetDeleteAiCmdName());
          break;
        default:
          _flightContextMenu.MenuItems[_deleteAIIndex].Enabled = true;
          _flightContextMenu.MenuItems[_deleteAIIndex].Text = UiCommandNames.GetDeleteAiCmdName();
          break;
      }
    }


    /// <summary>
    /// The order matters. The ID range is checked before intData, and the distance column is read
    /// only once every state check has passed. For example, a BGL flight that has departed and is
    /// cruising 8.5 away returns Available, while the same flight at 12 returns TooFar.
    /// </summary>
    private ArriveNowCmdStatus IsArriveNowCmdValid(UInt32 targetFsObjectId, DataRow targetFlight, PELRENIX.Simulator.Objects.Flights.InternalData intData)
    {
      if (targetFsObjectId == UserAircraft.simObjectId)
        return ArriveNowCmdStatus.UserAircraft;
      else if (targetFsObjectId < 1 || targetFsObjectId > 2999999999)
        return ArriveNowCmdStatus.NotInSimulator;
      else if (intData.normalisedDepartureState != PELRENIX.Simulator.Objects.Flights.NORMALISED_DEPARTURE_STATE.DEPARTED)
        return ArriveNowCmdStatus.NotDeparted;
      else if (intData.scheduleType != PELRENIX.Simulator.Objects.Flights.SCHEDULE_TYPE.BGL)
        return ArriveNowCmdStatus.NotBglTraffic;
      else if (intData.normalisedArrivalState == PELRENIX.Simulator.Objects.Flights.NORMALISED_ARRIVAL_STATE.LANDING
        || intData.normalisedArrivalState == PELRENIX.Simulator.Objects.Flights.NORMALISED_ARRIVAL_STATE.LANDED)
        return ArriveNowCmdStatus.NotArriving;
      else
      {
        // ARRIVAL_DISTANCE must hold a boxed double. The bound is inclusive: 10.0 gives Available and
        // 10.1 gives TooFar.
        double distanceToDescentPoint = (double)(targetFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]);
        if (distanceToDescentPoint > (double)10.0)
          return ArriveNowCmdStatus.TooFar;
        else
          return ArriveNowCmdStatus.Available;
      }


    }
    private void ConfigureArriveNowMenu(UInt32 targetFsObjectId, DataRow targetFlight, PELRENIX.Simulator.Objects.Flights.InternalData targetFlightData)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ConfigureArriveNowMenu fsObjectId: #{0}#", targetFsObjectId);

      ArriveNowCmdStatus commandStatus = IsArriveNowCmdValid(targetFsObjectId, targetFlight, targetFlightData);
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.ConfigureArriveNowMenu commandStatus: {0}", commandStatus);

      // Every non-Available status disables the item; the cases differ only in the reason appended
      // to the warp arrival command name.
      switch (commandStatus)
      {
        case ArriveNowCmdStatus.NotDeparted:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = string.Format("{0}: Not Departed", UiCommandNames.GetWarpArrivalCmdName());
          break;
        case ArriveNowCmdStatus.NotInSimulator:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = string.Format("{0}: {1}", UiCommandNames.GetWarpArrivalCmdName(), Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable));
          break;
        case ArriveNowCmdStatus.UserAircraft:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = string.Format("{0}: User Aircraft", UiCommandNames.GetWarpArrivalCmdName());
          break;
        case ArriveNowCmdStatus.NotBglTraffic:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = string.Format("{0}: {1}", UiCommandNames.GetWarpArrivalCmdName(), Language.GetNLSText(Language.STRING_KEYS.ERROR_NOT_AVAILABLE_NON_BGL));
          break;
        case ArriveNowCmdStatus.NotArriving:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = string.Format("{0}: Not Arriving", UiCommandNames.GetWarpArrivalCmdName());
          break;
        case ArriveNowCmdStatus.TooFar:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = string.Format("{0}: Too Far Away", UiCommandNames.GetWarpArrivalCmdName());
          break;
        default:
          _flightContextMenu.MenuItems[_arriveNowIndex].Enabled = true;
          _flightContextMenu.MenuItems[_arriveNowIndex].Text = UiCommandNames.GetWarpArrivalCmdName();
          break;
      }
    }
    /// <summary>
    /// The user aircraft check comes before the run state check, so the user aircraft shows as such
    /// even when the simulator is stopped.
    /// </summary>
    private ApproachNowCmdStatus isApproachNowCmdValid(UInt32 targetObjectId)
    {
      if (targetObjectId == UserAircraft.simObjectId)
        return ApproachNowCmdStatus.UserAircraft;
      else if (_simRunState != StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
        return ApproachNowCmdStatus.SimulatorNotFlying;
      else if (targetObjectId < 3000000000 || targetObjectId > 3999999999)
        return ApproachNowCmdStatus.AlreadyInSim;
      else return ApproachNowCmdStatus.Available;

    }

    private void ConfigureApproachNowMenu(UInt32 targetObjectId)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ConfigureApproachNowMenu FsObjectID:#{0}#", targetObjectId);

      ApproachNowCmdStatus commandStatus = isApproachNowCmdValid(targetObjectId);
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ConfigureApproachNowMenu commandStatus:{0}", commandStatus);

      switch (commandStatus)
      {
        case ApproachNowCmdStatus.SimulatorNotFlying:
          _flightContextMenu.MenuItems[_approachNowIndex].Enabled = false;
          // These labels are fixed English strings rather than localised text.
          _flightContextMenu.MenuItems[_approachNowIndex].Text = "Approach Now: Simulator Stopped";
          break;
        case ApproachNowCmdStatus.UserAircraft:
          _flightContextMenu.MenuItems[_approachNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_approachNowIndex].Text = "Approach Now:  User Aircraft";
          break;
        case ApproachNowCmdStatus.AlreadyInSim:
          _flightContextMenu.MenuItems[_approachNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_approachNowIndex].Text = "Approach Now: Already in Simulator";
          break;
        default:
          _flightContextMenu.MenuItems[_approachNowIndex].Enabled = true;
          _flightContextMenu.MenuItems[_approachNowIndex].Text = "Approach Now";
          break;
      }
    }

    /// <summary>
    /// The four observer methods share one pattern: message is appended to the base label, and a
    /// null message adds nothing, because string concatenation treats null as empty.
    /// </summary>
    private void ConfigureAirportObsMenu(bool status, string message)
    {
      _flightContextMenu.MenuItems[_aiObsAirportIndex].Enabled = status;
      _flightContextMenu.MenuItems[_aiObsAirportIndex].Text = GetExtendedAiViewUiText(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_AIRPORT) + message;
    }

    private void ConfigureRunwayObsMenu(bool status, string message)
    {
      _flightContextMenu.MenuItems[_aiObsRunwayIndex].Enabled = status;
      _flightContextMenu.MenuItems[_aiObsRunwayIndex].Text = GetExtendedAiViewUiText(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONRUNWAY) + message;
    }

    private void ConfigureParkingObsMenu(bool status, string message)
    {
      _flightContextMenu.MenuItems[_aiObsParkingIndex].Enabled = status;
      _flightContextMenu.MenuItems[_aiObsParkingIndex].Text = GetExtendedAiViewUiText(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONPARKING) + message;
    }
    private void ConfigureFlybyObsMenu(bool status, string message)
    {
      _flightContextMenu.MenuItems[_aiObsFlybyIndex].Enabled = status;
      _flightContextMenu.MenuItems[_aiObsFlybyIndex].Text = GetExtendedAiViewUiText(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_FLYBY) + message;
    }

    /// <summary>
    /// A null row is tested first, before anything dereferences it; because of that order, a
    /// missing flight is reported even for the user aircraft.
    /// </summary>
    private DepartNowCmdStatus IsDepartNowCmdValid(UInt32 targetfsObjectId, DataRow theFlight, PELRENIX.Simulator.Objects.Flights.InternalData internalData)
    {
      if (theFlight == null)
        return DepartNowCmdStatus.FlightNotFound;
      else if (_simRunState != StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
        return DepartNowCmdStatus.SimulatorNotFlying;
      else
      {
        if (targetfsObjectId == UserAircraft.simObjectId)
          return DepartNowCmdStatus.UserAircraft;
        else if (!internalData.fsState.Equals("sleep") && !internalData.fsState.Equals("Scheduled"))
          return DepartNowCmdStatus.FlightActive;
        else if (theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] == System.DBNull.Value)
          return DepartNowCmdStatus.NoArrivalAirport;
        else
        {
          string ArrivalAirportIcao = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
          if (String.IsNullOrEmpty(ArrivalAirportIcao))
            return DepartNowCmdStatus.NoArrivalAirport;
          else
          {

            // The distance limit applies only to IDs from 3000000000 to 3999999999; flights in
            // other ranges skip it and are Available.
            if (targetfsObjectId >= 3000000000 && targetfsObjectId <= 3999999999)
            {
              string airportIcao = (string)theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
              PELRENIX.Simulator.Objects.Airport departureAirport = _cacheManager.airports.Get(airportIcao, false);

              // The distance is measured from the departure airport to the user aircraft's current
              // position. The limit is exclusive: 60.0 passes, while 60.4 fails and is shown as 60
              // because the UInt32 cast drops the fraction.
              double distance = departureAirport.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude);
              if (distance > 60)
              {
                // This branch sets the item's state and text itself before returning;
                // ConfigureDepartNowMenu then sets the TooFarAway text again from the returned
                // status.
                _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
                _flightContextMenu.MenuItems[_departNowIndex].Text = String.Format("{0}: Too far away ({1})nm)", UiCommandNames.GetDepartNowCmdName(), (UInt32)distance);
                return DepartNowCmdStatus.TooFarAway;
              }
            }
            return DepartNowCmdStatus.Available;
          }
        }
      }
    }
    private void ConfigureDepartNowMenu(UInt32 targetFsObjectId, DataRow targetFlight, PELRENIX.Simulator.Objects.Flights.InternalData targetInternalData)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ConfigureDepartNowMenu FsObjectID:#{0}#", targetFsObjectId);

      DepartNowCmdStatus commandStatus = IsDepartNowCmdValid(targetFsObjectId, targetFlight, targetInternalData);
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ConfigureDepartNowMenu commandStatus:{0}", commandStatus);

      // Available takes the default branch and restores the plain command name, so a reason left
      // over from an earlier opening of the menu is cleared.
      switch (commandStatus)
      {
        case DepartNowCmdStatus.SimulatorNotFlying:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: Simulator Stopped", UiCommandNames.GetDepartNowCmdName());
          break;
        case DepartNowCmdStatus.UserAircraft:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: User Aircraft", UiCommandNames.GetDepartNowCmdName());
          break;
        case DepartNowCmdStatus.FlightActive:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: Already Departed", UiCommandNames.GetDepartNowCmdName());
          break;
        case DepartNowCmdStatus.NoArrivalAirport:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: No Destination", UiCommandNames.GetDepartNowCmdName());
          break;
        case DepartNowCmdStatus.TooFarAway:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: Too far away", UiCommandNames.GetDepartNowCmdName());
          break;
        case DepartNowCmdStatus.FlightNotFound:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = false;
          _flightContextMenu.MenuItems[_departNowIndex].Text = string.Format("{0}: Flight Not Found)", UiCommandNames.GetDepartNowCmdName());
          break;
        default:
          _flightContextMenu.MenuItems[_departNowIndex].Enabled = true;
          _flightContextMenu.MenuItems[_departNowIndex].Text = UiCommandNames.GetDepartNowCmdName();
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.ConfigureDepartNowMenu");
          break;
      }
    }

    /// <summary>
    /// An index of zero returns at once and leaves the item exactly as it was.
    /// </summary>
    private void ConfigureShadowAIMenu(UInt32 fsObjectId, PELRENIX.Simulator.Objects.Flights.InternalData internalData)
    {
      if (_shadowAIIndex == 0)
        return;

      // Checks run in order and the first match wins, so the ID range, UT2 and user aircraft tests
      // come before the server, crash detection and return-mode checks.
      if (fsObjectId >= 3000000000 && fsObjectId <= 3999999999)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI), Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable));
      }
      else if (fsObjectId >= 4000000000 && fsObjectId <= 4000999999)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI), Language.GetNLSText(Language.STRING_KEYS.MENU_ToolTip_Unavailable));
      }
      else if (internalData.scheduleType == PELRENIX.Simulator.Objects.Flights.SCHEDULE_TYPE.UT2)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: UT2 Aircraft", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI));
      }
      else if (_selectedObjectID == UserAircraft.simObjectId)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI);
      }
      else if (!_STBServerOnline)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI);
      }
      else if (_crashDetectionEnabled)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI), Language.GetNLSText(Language.STRING_KEYS.DISABLED_CRASH_DETECTION));
      }
      else if (_rtbMode == RETURN_TO_BASE.FROM_FOLLOW_AI || _rtbMode == RETURN_TO_BASE.FROM_CHASE_AI)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI), Language.GetNLSText(Language.STRING_KEYS.GENERAL_ReturnNotPossibleFromThisView));
      }
      else if ((_userAircraft.fsState.onGround == 0) && (_rtbMode != RETURN_TO_BASE.FROM_SHADOW_AI))
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = false;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: {1}", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI), Language.GetNLSText(Language.STRING_KEYS.CAMERA_CannotShadowAirborne));
      }
      else if (internalData.scheduleType != PELRENIX.Simulator.Objects.Flights.SCHEDULE_TYPE.BGL)
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = true;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = string.Format("{0}: (Warning: Non-BGL Flight)", Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI));
      }
      else
      {
        _flightContextMenu.MenuItems[_shadowAIIndex].Enabled = true;
        _flightContextMenu.MenuItems[_shadowAIIndex].Text = Language.GetNLSText(Language.STRING_KEYS.MENU_ShdowAI);
      }

    }



    private void SetSelectedValues(DataGridView dataGridView, DataGridView.HitTestInfo hit)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SetSelectedValues");
      // A negative row or column index leaves the previous selection fields unchanged. Otherwise
      // FS_OBJECT_ID must hold a boxed UInt32, since unboxing any other type throws.
      if (hit.RowIndex < 0 || hit.ColumnIndex < 0)
        return;

      // This is the object the user right clicked on:
      _selectedObjectID = (UInt32)dataGridView.Rows[hit.RowIndex].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
      // The column index is stored alongside the object ID so that later handlers know which cell
      // was clicked.
      _selectedColumnIndex = hit.ColumnIndex;

      // Apparently when the context menu is triggered with the mouse, the datagrid
      // doesn't update it's Current Cell.  This ensures it does...
      dataGridView.CurrentCell = dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex];

      // Is it an AI Replacement Flight?  If so find the flight being replaced. The user will see commands 
      // that apply to both.
      if (_selectedObjectID > 2999999999)
        _replacementObjectID = FindReplacementAircraft(_selectedObjectID);
      else
        _replacementObjectID = 0;

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SetSelectedValues: Selected Flight #{0}#, Replacement Flight #{1}#", _selectedObjectID, _replacementObjectID);

    }


    // This method helps to identify the AI aircraft the user expects to
    // be acting on. For example a user may right click on a just departed
    // aircraft or a flight replacement aircraft - but ideally we want
    // Shadow and Follow to apply to both!
    private DataRow GetFlightForSelectedRow()
    {
      // Returns the replacement's row only when the selected ID is 4000000000 or more, a
      // replacement ID is set and that row exists; otherwise it returns the selected row, or null
      // if neither row is found.
      DataRow flight = null;

      if (_selectedObjectID >= 4000000000 && _replacementObjectID != 0)
      {
        flight = _aiDataTable.Rows.Find(_replacementObjectID);
        if (flight != null)
          return flight;
      }

      flight = _aiDataTable.Rows.Find(_selectedObjectID);
      return flight;
    }

    /// <summary>
    /// Expects SetSelectedValues to have run first, since every lookup here uses the
    /// _selectedObjectID and _replacementObjectID it set.
    /// </summary>
    private void ShowFlightContextMenu(FlightView invokingView, System.Drawing.Point menuLocation)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ShowFlightContextMenu");

      // Find the selected Flight - user may have clicked on a replacement aircraft so we
      // need to track this properly...
      DataRow selectedFlight = _aiDataTable.Rows.Find(_selectedObjectID);

      DataRow sel = null;
      if (selectedFlight == null)
      {
        // In the error parameters, an asterisk marks which of the two IDs had no row: here the
        // selected ID, and below the replacement ID.
        string[] param = { _selectedObjectID.ToString() + "*", _replacementObjectID.ToString() + "" };
        Language.Dialogue(Language.STRING_KEYS.ERROR_INTERNAL_FLIGHT_DATA_OBJECT, param, Language.MsgSeverity.Error, this);
        return;
      }

      // A replacement ID that is set but has no row aborts the menu with an error; it does not
      // fall back to the selected flight.
      if (_replacementObjectID != 0)
      {
        sel = _aiDataTable.Rows.Find(_replacementObjectID);
        if (sel == null)
        {
          string[] param = { _selectedObjectID.ToString() + "", _replacementObjectID.ToString() + "*" };
          Language.Dialogue(Language.STRING_KEYS.ERROR_INTERNAL_FLIGHT_DATA_OBJECT, param, Language.MsgSeverity.Error, this);
          return;
        }
      }

      // INTERNAL_FLIGHT_DETAILS must hold the flight's InternalData. The cast is unchecked and throws on any
      // other type.
      PELRENIX.Simulator.Objects.Flights.InternalData intData = (PELRENIX.Simulator.Objects.Flights.InternalData)(selectedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]);


      // The shadow, chase, follow, listen and view items act on the replacement flight when there
      // is one, so these commands apply to the aircraft the replacement stands for.
      if (sel != null)
      {
        PELRENIX.Simulator.Objects.Flights.InternalData replacementData = (PELRENIX.Simulator.Objects.Flights.InternalData)(sel[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]);
        ConfigureShadowAIMenu(_replacementObjectID, replacementData);
        ConfigureChaseAiMenu(_replacementObjectID, replacementData);
        ConfigureFollowAiMenu(_replacementObjectID, replacementData);
        ConfigureListenAiMenu(_replacementObjectID);
        ConfigureViewAiMenus(_replacementObjectID, sel, replacementData);
      }
      else
      {
        ConfigureShadowAIMenu(_selectedObjectID, intData);
        ConfigureChaseAiMenu(_selectedObjectID, intData);
        ConfigureFollowAiMenu(_selectedObjectID, intData);
        ConfigureListenAiMenu(_selectedObjectID);
        ConfigureViewAiMenus(_selectedObjectID, selectedFlight, intData);

      }
      // The remaining items always use the clicked row and its own data, even when a replacement
      // was found above.
      ConfigureReturnToBaseMenu();
      ConfigureDepartNowMenu(_selectedObjectID, selectedFlight, intData);
      ConfigureApproachNowMenu(_selectedObjectID);
      ConfigureArriveNowMenu(_selectedObjectID, selectedFlight, intData);
      ConfigureDeleteAiMenu(_selectedObjectID);
      ConfigureToggleSlewMenu(_selectedObjectID, intData);

      // The menu opens only after every item has been configured, so no item shows a label from an
      // earlier opening.
      _flightContextMenu.Show(invokingView.grid, menuLocation);
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ShowFlightContextMenu");
    }
  }
}
