using Ut2Interface;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
  public abstract partial class STBClient : Form
  {
    /// <summary>
    /// Update the designated entry with the standardised format of the data.
    /// </summary>
    /// <param name="fsObjectId"></param>
    /// <param name="data"></param>
    void VerifyListedFlight(uint fsObjectId, FlightSchedule.BOARD_DATA data)
    {
      // The table is keyed by simulator object id, so a predicted schedule whose id is not a live
      // object id is not found here and only a trace entry is written.
      DataRow matchingAi = _aiDataTable.Rows.Find(fsObjectId);

      if (matchingAi == null)
      {
        TraceLogEx.Write("VerifyListedFlight: SPOT AI aircraft #{0}# should match board data {1}, but the AI could not be found", fsObjectId, data);
        return;
      }
      TraceLogEx.Write("VListedFlight: AI aircraft #{0}# already materialised for plan id {1}.  Predicted flight is not added.", matchingAi[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.id);

      //+4.3.2.RC6
      Flights.InternalData aiData = matchingAi[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;

      // Aircraft, callsign and flight number mismatches are only logged; the existing row is never
      // changed by this method.
      if (data.flightPlan.aircraftType != aiData.fsAircraftName)
      {
        TraceLogEx.Write("VerifyListedFlight: SPOT Aircraft Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfAircraftName {2}, aiAircraftName {3}", data, matchingAi[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.aircraftType, aiData.fsAircraftName);
      }
      //-4.3.2.RC6
      string spotCallSign = matchingAi[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] as string;
      // The predicted callsign goes through the same normalisation as listed flights, so the
      // comparison is between like forms; the aircraft title is passed as null here.
      string callSign = NormaliseCallSign(data.flightPlan.callsign, data.flightPlan.aircraftType, null, data.tailReg);
      if (callSign != spotCallSign)
      {
        TraceLogEx.Write("VerifyListedFlight: SPOT Callsign Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfCallsign {2}, aiCallSign {3}", data, matchingAi[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.callsign, spotCallSign);
      }
      //+4.3.2.RC5
      if (aiData.fsState != FsState.SLEEP)
      {
        if (data.flightPlan.flightNumber != aiData.fsFlightNumber)
        {
          TraceLogEx.Write("VerifyListedFlight: SPOT FltNum Mismatch between predicted flight schedule {0} and AI Flight #{1}#.  pfFlightNum {2}, aiFlightNum {3}", data, matchingAi[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], data.flightPlan.flightNumber, aiData.fsFlightNumber);
        }
      }
      //-4.3.2.RC5
    }

    /// <summary>
    /// Add a new flight schedule that was not known at the time of the last P3D AI Flight dump.
    /// This function is called by STB when it is reviewing the list of known flights to render.
    /// </summary>
    /// <param name="theAirport"></param>
    /// <param name="data"></param>
    void AddPredictedAiFlight(Airport theAirport, FlightSchedule.BOARD_DATA data, string state)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("> AddPredictedAiFlight: Adding flight {0} for airport {1}", data, theAirport);
      // The row key is shared with live AI object ids, because the new row stores the schedule id
      // in the object id column further down; a schedule already present is left as it is.
      if (_aiDataTable.Rows.Contains(data.scheduleId))
      {
        //
        // Ignore flights that have already been materialised (and were therefore in the board data list).
        // that will be how a current scheduled flight is identified.
        //
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("< AddPredictedAiFlight: SPOT Predicted Flight schedule {0} already exists at airport {1}", data.scheduleId, theAirport);
        return;
      }
      else
      {
        // The row is only filled here and joins the table at the end, once every column and the
        // internal data are set.
        DataRow newFlight = _aiDataTable.NewRow();

        //
        // Setup some defaults that will be overwritten if the board data is in fact a SPOT flight.
        //
        Flights.InternalData iData = new Flights.InternalData();
        newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = iData;

        // The callsign is set only for schedule ids in the spot range; for any other id it stays
        // null through the rest of the method.
        string callSign = null;

        // Ids from 3000000000 to 3499999999 inclusive mark a spot schedule; 3500000000 and above
        // take the default schedule type.
        if ((data.scheduleId >= 3000000000u) &&
            (data.scheduleId <= 3499999999u))
        {
          // if it's a spot flight... set the spot flag
          //
          iData.scheduleType = Flights.SCHEDULE_TYPE.OTHER;
          iData.fsAircraftName = data.flightPlan.aircraftType;
          callSign = NormaliseCallSign(data.flightPlan.callsign, iData.fsAircraftName, data.flightPlan.aircraftTitle, data.tailReg);
        }

        // The aircraft name is assigned again outside the spot branch, so every predicted flight
        // carries the flight plan aircraft type.
        iData.fsAircraftName = data.flightPlan.aircraftType;
        if (iData.fsAircraftName != null)
        {
          // The display model name comes from the aircraft database override for that type, not
          // straight from the flight plan.
          string modelName = _aircraftDB.OverrideName(iData.fsAircraftName);

          if (_liveSettings.foldToUpperCase)
            newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = modelName.ToUpper();
          else
            newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = modelName;
        }

        // Airline data drives the airline name, IATA code and flight type for the row, from the
        // callsign, aircraft name and tail registration.
        Airline.CONFIGURATION_DATA aiData = GetAirlineData(callSign, iData.fsAircraftName, data.tailReg);

        if (_liveSettings.foldToUpperCase)
          newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = aiData.publicAirlineName.ToUpper();
        else
          newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = aiData.publicAirlineName;

        string iataCode = aiData.iataCode;
        string flightNumber = data.flightPlan.flightNumber;
        if (flightNumber != null)
        {
          // A flight number holding a comma carries its own airline code, which replaces the
          // airline IATA code. For example "BA,245" gives IATA code "BA" and flight number "245";
          // anything after a second comma is dropped.
          if (flightNumber.IndexOf(',') >= 0)
          {
            string[] oa = flightNumber.Split(',');

            iataCode = oa[0];
            flightNumber = oa[1];
          }
        }

        // A remote airport name from the board data is used as supplied; only when it is null is
        // it looked up in the airport cache by the flight plan remote airport code.
        string remoteAirportName = data.remoteAirportName;
        if (remoteAirportName == null)
        {
          if (data.isDeparture)
          {
            Airport remote = _cacheManager.airports.Get(data.flightPlan.remoteAirport, false);
            remoteAirportName = remote.description;
          }
          else
          {
            Airport remote = _cacheManager.airports.Get(data.flightPlan.remoteAirport, false);
            remoteAirportName = remote.description;
          }
        }

        // Both times are built with the simulator time zone offset and formatted against the
        // current simulator absolute time, so the board text is relative to simulator time rather
        // than the PC clock.
        StbDateTimeAdapter arrivalTime = new StbDateTimeAdapter((ulong)data.arrivalAbsTime, _simTime.timeZoneOffset);
        string arrivalTimeStr = arrivalTime.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.NearestMinute);
        newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalTime.GetDayOfWeek(RoundingMethod.NearestMinute);
        // The raw absolute times are stored next to the formatted text so rows can still be
        // ordered and compared numerically.
        newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = data.arrivalAbsTime;

        StbDateTimeAdapter departureTime = new StbDateTimeAdapter((ulong)data.departureAbsTime, _simTime.timeZoneOffset);
        string departureTimeStr = departureTime.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.NearestMinute);
        newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = departureTime.GetDayOfWeek(RoundingMethod.NearestMinute);
        newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = data.departureAbsTime;

        string flightCode = FormatFlightCode(aiData.flightType, iataCode, flightNumber);

        // With upper case folding on, the text columns are upper cased; the ICAO codes for the
        // remote airport, and for the board airport on departures, are stored as given.
        if (_liveSettings.foldToUpperCase)
        {
          newFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode.ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = callSign.ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = data.tailReg.ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = data.flightPlan.aircraftTitle.ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = Aircraft.getNlsFlightType(aiData.flightType).ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = state.ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, aiData.flightType).ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, aiData.flightType).ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departureTimeStr.ToUpper();
          newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalTimeStr.ToUpper();

          // A departure (Airport.GetPlannedFlights marks the plans leaving the board airport) has
          // the board airport in the departure columns and the remote airport in the arrival
          // columns; an arrival reverses them.
          if (!data.isDeparture)
          {
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = remoteAirportName.ToUpper();
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = theAirport.icaoCode;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = theAirport.description.ToUpper();
          }
          else
          {
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = theAirport.icaoCode.ToUpper();
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = theAirport.description.ToUpper();
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = remoteAirportName.ToUpper();
          }
        }
        else
        {
          newFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode;
          newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = callSign;
          newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = data.tailReg;
          newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = data.flightPlan.aircraftTitle;
          newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = Aircraft.getNlsFlightType(aiData.flightType);
          newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = state;
          newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED, aiData.flightType);
          newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED, aiData.flightType);
          newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departureTimeStr;
          newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalTimeStr;

          if (!data.isDeparture)
          {
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = remoteAirportName;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = theAirport.icaoCode;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = theAirport.description;
          }
          else
          {
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = theAirport.icaoCode;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = theAirport.description;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = data.flightPlan.remoteAirport;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = remoteAirportName;
          }
        }

        // The flight number kept here is the one after any comma split, so later comparisons with
        // the simulator flight number use that part only.
        iData.fsFlightNumber = flightNumber;
        newFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = data.scheduleId;

        UpdateAirlineLogoCache(callSign);
        iData.scheduleId = data.scheduleId;
        iData.flightPlanId = data.flightPlan.id;
        newFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = aiData.flightType;
        iData.flightType = aiData.flightType;

        // A predicted flight always starts active in both directions with simulator state
        // "Scheduled".
        iData.normalisedArrivalState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
        iData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.SCHEDULED;
        iData.fsState = "Scheduled";
        // The initial state is set as well, since later landing highlights and ground counts
        // compare against it.
        iData.initialFsState = "Scheduled"; // used to highlight landings, and give a count of ground operations
        iData.scheduleTimeZone = _simTime.timeZoneOffset;
        // Adding the row makes it visible to the board; every field has been set before this
        // point.
        _aiDataTable.Rows.Add(newFlight);

        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("< AddPredictedAiFlight: Added {0}, {1}", FormatFlightDescription(newFlight), iData);
      }
    }

    /// <summary>
    /// User Callback (from FsTrafficSliders) for the settings of the various traffic levels.
    /// </summary>
    /// <param name="bglAirline"></param>
    /// <param name="bglGA"></param>
    protected void TrafficSettings_SimCallback(uint bglAirline, uint bglGA)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("SimTrafficSettings_Callback: Received sim traffic settings, was: ", _simTrafficSettings);

      // Nothing happens unless the stored traffic levels actually change, which avoids a display
      // update and a new prediction for repeated identical settings.
      bool changed = _simTrafficSettings.UpdateBglValues(bglAirline, bglGA);

      if (changed)
      {
        DisplayTrafficSettings();

        // Predictions are recalculated only in prediction display mode while the simulator is
        // flying; otherwise the new levels are only displayed.
        if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
          PredictFlights(null);
      }
    }

    protected void TrafficSettings_PluginCallback(uint value)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("FsTrafficSliders: Received sim traffic settings, now:{0}, was:{1}", value, _simTrafficSettings.GetCombinedBglValue());

      // This single combined value updates the same settings as the two part callback above, and
      // follows the same change rule.
      bool changed = _simTrafficSettings.UpdateBglValues(value);

      if (changed)
      {
        DisplayTrafficSettings();

        if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
          PredictFlights(null);
      }
    }


    private void DisplayTrafficSettings()
    {
      // v4.2.13.RC4 - handle simulators with unsupported settings
      ClientConfigFile settings = ClientConfigFile.Instance;

      // The traffic text depends on whether the client configuration supports UT2, so simulators
      // without those settings get a matching display.
      string strDisplayTrafficSettings = string.Format("{0} Simulator Traffic Volumes now {1}",
          _simLocalTimeHHMM,
          _simTrafficSettings.ToDisplayString(settings.isUt2Supported));

      DisplayBoxMessage(strDisplayTrafficSettings);

    }

    /// <summary>
    /// When the simulator is paused, indicate this to the user so that they do not expect to see the STB vector updates.
    /// </summary>
    protected void FsStopped()
    {
      // A repeated stop event is ignored, so the board state changes once per stop.
      if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.STOPPED)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("FsStopped: Received simulator stop event when the simualtor is already stopped.  Ignoring event.");
        return;
      }

      _simRunState = StbSimConnect.SIMULATOR_RUN_STATE.STOPPED;

      // The board moves to stopped only from flying; a stop in any other connection state only
      // records the run state.
      if (_fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("FsStopped: Updating board to reflect (Normalised) Simulator Stopped Event.");
        SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED);
      }
      else
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("FsStopped: Board not updated as the current state is {0}", _fsConnectionState);
      }
    }

    /// <summary>
    /// When the simulator is started (after previously being stopped).  Update the STB Caption bar, and get any additional data that is required at this point (It was not required when initially bind).
    /// </summary>
    protected void FsStarted()
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("> STBClient.FsStarted");

      // The ignore flag suppresses exactly one start event and clears itself, so the next start is
      // handled normally.
      if (_ignoreSimStart)
      {
        _ignoreSimStart = false;
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("< STBClient.FsStarted: Received simulator start event when while ignoreSimStart is set.");
        return;
      }

      // A start while already flying is ignored, so the requests below are not issued twice.
      if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("< STBClient.FsStarted: Received simulator start event when the simualtor is already started.");
        return;
      }
      _simRunState = StbSimConnect.SIMULATOR_RUN_STATE.FLYING;

      SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING);

      // Traffic settings are requested only in prediction mode, where they affect which flights
      // are predicted.
      if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
      {
        this.RequestSimTrafficSettings();
      }
      // While following an AI, the time, user vector, crash detection and airport list requests
      // are skipped.
      if (_followActive)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("< STBClient.FsStarted: Follow AI is active.");
        return;
      }
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("FsStarted: Requesting additional state information.");
      RequestFsTimeSimStart();
      RequestFsUserVectorSimStart();
      RequestFsCrashDetectionState();
      PopulateAirportSelectionList();
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("<  STBClient.FsStarted");
    }

    /// <summary>
    /// If you quit FS without closing STB, this will be called.
    /// </summary>
    protected void FSClosed()
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("> FSClosed: the simulator has exited.");

      // The state is set to disconnected before the connection is closed, so the board shows the
      // exit first.
      SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
      CloseFSConnection(true);
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("< FSClosed");
    }

    /// <summary>
    /// Called when the user moves their location in the simulator.  Any location change
    /// disables the Return To Base function.
    /// </summary>
    protected void FSUserRepositioned()
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("User aircraft position has changed through the simulator GUI dialog.  Disabling Return To Base.");
      // A reposition during a return from Follow AI also ends the follow and clears the tracked
      // object, since the saved position no longer applies.
      if (_rtbMode == STBClient.RETURN_TO_BASE.FROM_FOLLOW_AI)
      {
        ResetFollowAI();
        _trackedObjectID = 0;
      }
      _rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
    }

    /// <summary>
    /// Called as a result of a user vector message from the simulator.
    /// </summary>
    /// <param name="userVector"></param>
    /// <param name="firstTime"></param>
    protected void FsUserVectorUpdate(ref Aircraft.SIMPLE_VECTOR userVector, bool firstTime)
    {
      // If this is the first time I got the user aircraft position, get the rest of the details.
      //
      if (firstTime)
      {
        // On the first vector the rest of the user state is requested, and user vector updates are
        // requested again with true.
        RequestFsFirstUserState();
        RequestFsUserVector(true);
      }
      // The vector is stored before any check below, so position is kept even when the board row
      // cannot be updated.
      _userAircraft.vector = userVector;

      //
      // P3D does not supply arrival airport, so we make assumptions based on proximity.  We can only do this when a user vector is supplied.
      //

      //+4.3.3.RC1
      DataRow userAiDataRow;
      // Without a simulator object id the user row cannot be found, so distances and vector
      // columns are not updated.
      if (!UserAircraft.simObjectId.HasValue)
      {
        if (TraceLogEx.traceSwitch.TraceError)
          TraceLogEx.Write("STBClient.FsUserVectorUpdate(): SPOT User Flight does not have an object id in the simulator.");
        return;
      }
      userAiDataRow = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
      //-4.3.3.RC1
      if (_userAircraft.ArrivalAirport != null)
      {
        //+4.0.2.RC2 - automatically update the arrival distance if the removeAirport match new arrivalAirport information.
        _userAircraft.UpdateArrivalDistance();
        //-4.0.2.RC2
        //+4.3.3.RC1
        if (userAiDataRow != null)
        {
          double arrivalAirportDistance = _userAircraft.ArrivalAirport.CalculateArrivalDistance(_userAircraft.internalData, userVector.latitude, userVector.longitude);
          // A zero distance is not written, so the column keeps its previous value.
          if (arrivalAirportDistance != 0)
            userAiDataRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = Math.Round(arrivalAirportDistance, (int)_liveSettings.distancePrecision, MidpointRounding.AwayFromZero);
        }
        //-4.3.3.RC1
      }

      if (_userAircraft.DepartureAirport != null)
      {
        //+4.0.2.RC2 - automatically update the departure distance if the removeAirport match new departureAirport information.
        _userAircraft.UpdateDepartureDistance();
        //-4.0.2.RC2
        //+4.3.3.RC1
        if (userAiDataRow != null)
        {
          // As with arrivals, a zero departure distance leaves the previous value in place.
          double departureAirportDistance = _userAircraft.DepartureAirport.CalculateDepartureDistance(_userAircraft.internalData, userVector.latitude, userVector.longitude);
          if (departureAirportDistance != 0)
            userAiDataRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE] = Math.Round(departureAirportDistance, (int)_liveSettings.distancePrecision, MidpointRounding.AwayFromZero);
        }
        //-4.3.3.RC1
      }
      //+4.3.3.RC1
      if (userAiDataRow != null)
      {
        userAiDataRow[(int)AI_DATA_TABLE_COLUMNS.HEADING] = userVector.trueHeading;
        // An air speed of Int32.MaxValue is treated as having no value and leaves the column
        // unchanged.
        if (userVector.airSpeed != Int32.MaxValue)
          userAiDataRow[(int)AI_DATA_TABLE_COLUMNS.SPEED] = userVector.airSpeed;
        userAiDataRow[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = userVector.altitude;
      }
      //-4.3.3.RC1
    }

    /// <summary>
    /// A user vector (position of the user aircraft) was received as the side effect of a simulator start event.  (No FS call is outstanding when this event occurs, because the Simulator itself is not yet running).
    /// </summary>
    /// <param name="userVector"></param>
    protected void FsUserVectorSimStart(ref Aircraft.SIMPLE_VECTOR userVector)
    {
      _userAircraft.vector = userVector;
    }

    /// <summary>
    /// Allow selected key presses to pass through to the STB Console for interaction with the user.
    /// It's too hard to maintain focus from Membership Tab to Board (and back).
    /// </summary>
    /// <param name="keystroke"></param>
    /// <returns></returns>
    protected bool IsSimKeyPressForTB(RESERVED_KEY_EVENTS keystroke)
    {
      switch (keystroke)
      {
        case RESERVED_KEY_EVENTS.PREVIOUS:
          if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("STBClient.IsSimKeyPressForTB() STB Page Up Keystroke received from the simulator.");
          PreviousButton.PerformClick();
          return true;
        case RESERVED_KEY_EVENTS.NEXT:
          if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("STBClient.IsSimKeyPressForTB() STB Page Down Keystroke received from the simulator.");
          NextButton.PerformClick();
          return true;
        case RESERVED_KEY_EVENTS.ARRIVALS:
          if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("STBClient.IsSimKeyPressForTB() STB Page Up Arrivals received from the simulator.");
          ArrivalsControl.PerformClick();
          return true;
        case RESERVED_KEY_EVENTS.DEPARTURES:
          if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write("STBClient.IsSimKeyPressForTB() STB Page Up Departures received from the simulator.");
          DeparturesControl.PerformClick();
          return true;
        default:
          // not processed in this case method
          return false;
      }
    }

    /// <summary>
    /// This funciton is called when the STB has bound to the simulator.
    /// </summary>
    /// <param name="reportedSimName"></param>
    /// <param name="simVersion"></param>
    /// <param name="apiVersion"></param>
    protected void FSInterfaceOpened(string reportedSimName, string simVersion, string apiVersion)
    {
      // v4.2.10.RC19 - include the simulator version number
      _fsVersion = string.Format("{0} {1}", reportedSimName, simVersion);
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("FSInterfaceOpened Connected to {0} API:{1}", _fsVersion, apiVersion);

      //+v4.2.13.RC5 - add a verification to ensure the simulators do not get swapped accidentally.
      string truncatedSimName = reportedSimName.Substring(0, 8);
      string truncateStbSimName = FlightSimulator.GetSimConnectSimulatorName().Substring(0, 8);
      // A mismatch throws before the identity message and camera deployment, so neither runs
      // against the wrong simulator.
      if (truncatedSimName != truncateStbSimName)
        throw new StbDisconnectException(
          string.Format("Mismatch between STB configuration and simulator connection.  STB is configured for {0}, but connected to {1}.  Please start the version of STB appropriate to the simulator you wish to use.",
          FlightSimulator.GetFullSimulatorName(),
          reportedSimName));
      //-v4.2.13.RC5

      DisplayBoxMessage("Simulator reports identity as " + _fsVersion);

      // v4.2.10.RC19 - allow the background camera image to be deployed as soon as the simulator is connected (Rather than waiting for available).
      _viewAiCameraDeployer.DeployAfterFsConnected();
    }

    /// <summary>
    /// This function opens the local or remote STB Data Sources to allow access to all channels and models.
    /// Caches must then be opened.
    /// </summary>
    void OpenDataSources()
    {
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("> STBClient.OpenDataSources()");

      if (_useStbDataServer)
      {
        DisplayBoxMessage("Connecting to STB Data Server (STB-DS).");
        this.Refresh();

        _ut2Database = new Ut2RemoteDatabase();


        //+4.2.3.RC5
        Ut2RemoteDatabase ut2Remote = (Ut2RemoteDatabase)_ut2Database;
        // The server version is read and checked before any cache is opened, so an old server
        // stops the connection early.
        string stbdsLevel = ut2Remote.GetStbDsVersion();
        VersionComparison result = VRMF.Compare(REQUIRED_STBDS_LEVEL, stbdsLevel);
        // A lesser comparison result rejects the server with a message naming the required
        // version.
        if (result == VersionComparison.AisGreaterThanB)
          throw new StbDisconnectException(string.Format("STB Data Server is not at the required software level.  STB-DS version {0} is required on the {1} computer.", REQUIRED_STBDS_LEVEL, FlightSimulator.GetSimulatorName()));

        DisplayBoxMessage("Data Server connection successful, server version " + stbdsLevel);
        this.Refresh();
        //-4.2.3.RC5
      }
      else
      {
        DisplayBoxMessage("Connecting to Local STB Data Source.");
        this.Refresh();
        _ut2Database = new Ut2LocalDatabase();

      }

      // Caches are opened only after the database object for the chosen source exists; the remote
      // flag tells the cache manager which source to use.
      _cacheManager.OpenCaches(_useStbDataServer);
      if (!_useStbDataServer)
        DisplayBoxMessage(string.Format("Data Source connection successful, using {0}.", _cacheManager.airports.GetBackingStoreName()));

      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("< STBClient.OpenDataSources()");
    }

    /// <summary>
    /// The indicators come up yellow when the STB starts, because communications are establsihed with the simulator.
    /// This function reverts any yellow lights back to the normal default - inactive.
    /// </summary>
    void SetDefaultIndicatorState()
    {
      SetIndicatorState(this.Com1InUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.COM1_ACTIVATION_MSG));
      SetIndicatorState(this.UserAircraftInUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.ACTIVE_FLIGHT_CONTROLLER));
      SetIndicatorState(this.UserFlightController, false, Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROLLER));
      SetIndicatorState(this.AutoAirportSelectLabel, false, Language.GetNLSText(Language.STRING_KEYS.AUTO_SELECT_AIRPORT_DISABLED));
    }

    /// <summary>
    /// This function controls the activation of slew to a specific item in the simulator.
    /// When slew is switched off, AI updates for the object are requested again.
    /// </summary>
    /// <param name="setSlewOn">Activate slew, true or false</param>
    /// <param name="fsObjectId">FS Object identifier</param>
    /// <param name="flight">if not know, can be null.</param>
    void SetAISlewState(bool setSlewOn, uint fsObjectId, DataRow flight)
    {
      // With no row passed in, the flight is found by object id; if it is gone a warning dialogue
      // is shown and no slew event is sent.
      if (flight == null)
      {
        flight = _aiDataTable.Rows.Find(fsObjectId);
        if (flight == null)
        {
          string[] parms = { fsObjectId.ToString() };
          Language.Dialogue(Language.STRING_KEYS.SLEW_FLAG_SET_BUT_AI_MTD, parms, Language.MsgSeverity.Warning, this);
          return;
        }
      }

      Flights.InternalData internalData = (Flights.InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

      if (setSlewOn)
      {
        this.TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_ON, fsObjectId, 0);
        internalData.slewActive = true;
        // Slew on also sets the state to SLEW, which is the state the board shows while slewing.
        internalData.fsState = FsState.SLEW;
        flight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = Language.GetNLSText(Language.STRING_KEYS.SLEW_FLAG_HAS_BEEN_SET);
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("SetAISlewState: Switching slew on for object #{0}#.", fsObjectId);
      }
      else // turn slew off
      {
        // Slew off clears only the flag; the simulator state is refreshed by asking for AI updates
        // again for the object.
        this.TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_OFF, fsObjectId, 0);
        internalData.slewActive = false;

        this.RequestFsAiUpdates(fsObjectId);
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("SetAISlewState: Switching slew off for object #{0}#.", fsObjectId);
      }
    }

    /// <summary>
    /// This function checks to see if an AI flight has been placed into "landing" state by the simulator.
    /// When that occurs and the AI is close to, heading with and in line with the user aircraft,
    /// the AI flight is warped to parking.
    /// </summary>
    /// <param name="aiFlight">AI flight datarow in the STB internal data table.</param>
    /// <returns>Return true if the aiFlight is warped to stand (otherwise the user aircraft did not conflict).</returns>
    bool EnforceUserAiSeparation(DataRow aiFlight, Flights.InternalData aiInternalData, uint fsObjectId)
    {
      //
      // Act on landing aircraft bound for the user's arrival airport.
      //
      if (aiInternalData.fsState != FsState.LANDING)
        return false;

      // Column 17 must equal the user arrival ICAO code; the user arrival airport is read without
      // a null check, so it must already be set.
      if (!aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Equals(_userAircraft.ArrivalAirport.icaoCode))
        return false;

      //
      // Skip the user aircraft itself.
      //
      if (fsObjectId == UserAircraft.simObjectId.GetValueOrDefault())
        return false;

      //
      // Calculate the current distance from the users aircraft to the AI
      // aircraft.
      //
      double separation = Coordinates.CalculateDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude, aiInternalData.coordinates.latitude, aiInternalData.coordinates.longitude);
      //
      // Is the AI going to pass through user airspace to get to its stand?
      //
      if (separation > _liveSettings.minimumSeparation)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to separation {1}).", fsObjectId, separation);
        return false;
      }
      //
      // Prevent near miss if user and AI heading the same way.
      //
      int aiHeadingTrue = (int)aiFlight[(int)AI_DATA_TABLE_COLUMNS.HEADING];
      // The AI heading must be within 20 degrees of the user heading, meaning both fly the same
      // way.
      if (!Coordinates.CompareHeadings(_userAircraft.vector.trueHeading, aiHeadingTrue, 20))
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to heading variation (user {1}, AI {2}).", fsObjectId, _userAircraft.vector.trueHeading, aiHeadingTrue);
        return false;
      }
      //
      // Is the AI approaches us from front or rear and not from a minor offset
      // (i.e. doesn't arrive almost head on then turn onto the runway track immediately).
      //
      int bearingToAi = (int)Coordinates.CalculateBearing(_userAircraft.vector.latitude, _userAircraft.vector.longitude, aiInternalData.coordinates);
      // The bearing from the user to the AI must also be within 20 degrees of the user heading, so
      // the AI is on the user track and not offset to one side.
      if (!Coordinates.CompareHeadings(_userAircraft.vector.trueHeading, bearingToAi, 20))
      {
        if (TraceLogEx.traceSwitch.TraceVerbose)
          TraceLogEx.Write("EnforceUserAiSeparation: No user separation conflict with #{0}#, due to AI bearing (user {1}, AI {2}, offset {3}).", fsObjectId, _userAircraft.vector.trueHeading, bearingToAi, _userAircraft.vector.trueHeading - bearingToAi);
        return false;
      }
      //
      // Issue the warp command for an AI during a back-on-track manouvre
      //
      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("EnforceUserAiSeparation: Warping AI #{0}# to stand as it conflicts with user aircraft (separation {1} nm)", fsObjectId, separation);
      // Only an AI that passes every check is warped to parking, and true is returned for that
      // case alone.
      WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION_USER);
      return true;
    }

    /// <summary>
    /// This function calculates the user flight to determine if it is operating under STB control.
    /// </summary>
    /// <returns></returns>
    bool IsUserFlightControlActive()
    {
      // User flight control is active only within 10 of the arrival airport, airborne, not
      // slewing, and with approach separation turned on; all four must hold.
      if (
        _userAircraft.DistanceToArrivalAirport < 10
          && _userAircraft.fsState.onGround == 0
          && !_userAircraft.slewActive
          && _liveSettings.enforceApproachSeparation
        )
        return true;
      return false;
    }

    /// <summary>
    /// If the current user flight control state has changed, update the indicator.
    /// </summary>
    void SetUserFlightControlIndicator()
    {
      bool result = IsUserFlightControlActive();
      SetIndicatorState(UserFlightController, result, Language.GetNLSText(Language.STRING_KEYS.USER_FLIGHT_CONTROLLER));
    }

    /// <summary>
    /// This function dispatches any queued slew on or off requests once their cycle count has expired.
    /// </summary>
    void DispatchAsyncWorkRequests()
    {
      for (int ix = 0; ix < _workQueue.Count; ix++)
      {
        WorkItem wi = (WorkItem)_workQueue[ix];

        // Each call counts a work item down once; an item stays queued until its count expires.
        if (wi.decrementCycles())
        {
          //
          // We need to confirm that the AI still exists before a request to update it is required.  This may not be the case
          // where a simconnect item is evicted in simconnect or User issues a reload prior to the request being issued.
          if (_aiDataTable.Rows.Contains(wi.fsObjectId))
          {
            // The object is checked again first, because it may have been removed from the
            // simulator or reloaded after the request was queued.
            switch (wi.action)
            {
              case WorkItem.ACTION.AI_SLEW_ON_OFF:
                DisplayBoxMessage(wi.description);
                SetAISlewState(true, wi.fsObjectId, null);
                // Slew on and slew off are sent 100 milliseconds apart within a single dispatch.
                Thread.Sleep(100);
                SetAISlewState(false, wi.fsObjectId, null);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                  TraceLogEx.Write("DispatchAsyncWorkRequests: Processed slew on/off for AI #{0}# from work queue.", wi.fsObjectId);
                break;
              case WorkItem.ACTION.AI_SLEW_ON:
                DisplayBoxMessage(wi.description);
                SetAISlewState(true, wi.fsObjectId, null);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                  TraceLogEx.Write("DispatchAsyncWorkRequests: Processed slew on for AI #{0}# from work queue.", wi.fsObjectId);
                break;
              case WorkItem.ACTION.AI_SLEW_OFF:
                DisplayBoxMessage(wi.description);
                SetAISlewState(false, wi.fsObjectId, null);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                  TraceLogEx.Write("DispatchAsyncWorkRequests: Renewing subscription to AI #{0}# updates for P3D simulator.", wi.fsObjectId);
                // Slew off is followed by a further request for AI updates to renew the
                // subscription to that object.
                RequestFsAiUpdates(wi.fsObjectId);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                  TraceLogEx.Write("DispatchAsyncWorkRequests: Processed slew off for AI #{0}# from work queue.", wi.fsObjectId);
                break;
              default:
                break;
            }
          }
          else
          {
            if (TraceLogEx.traceSwitch.TraceVerbose)
              TraceLogEx.Write("DispatchAsyncWorkRequests: Work Queue command {0} ignored as the simulator Object #{1}# no longer exists", wi.action, wi.fsObjectId);
          }
          // The item is removed once its count expires, whether it ran or its object had gone, so
          // it is never retried.
          _workQueue.RemoveAt(ix);
        }
      }
    }

    void ToggleSlew(uint fsObjectId, DataRow aiFlight)
    {
      string[] parms = FormatFlightMsgVars(aiFlight);

      string working = Language.GetNLSText(Language.STRING_KEYS._1_LOCATE_FLIGHT_2_BAY_a_b_, parms);
      DisplayBoxMessage(working);

      // Slew is applied at once; the matching slew off is queued rather than sent here.
      SetAISlewState(true, fsObjectId, null);

      // slew is switched off again after two cycles
      _workQueue.Add(new WorkItem(WorkItem.ACTION.AI_SLEW_OFF, 2, fsObjectId, Language.GetNLSText(Language.STRING_KEYS._1___BAY_a_REACHED__RESTORING_CONTROL_OF_BAY_b, parms)));

      if (TraceLogEx.traceSwitch.TraceVerbose)
        TraceLogEx.Write("ToggleSlew: Applied Slew Toggle for AI #{0}#.", fsObjectId);
    }

    /// <summary>
    /// Format the variables required for an slew message.
    /// </summary>
    /// <param name="aiFlight"></param>
    /// <returns></returns>
    string[] FormatFlightMsgVars(DataRow aiFlight)
    {
      string aircraftModel;
      // TB_FLIGHT_NUMBER may be DBNull and then shows "N/A"; the other columns are cast straight to string
      // and must hold strings.
      if (aiFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] != System.DBNull.Value)
        aircraftModel = (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
      else
        aircraftModel = "N/A";

      // The order of these values must match the placeholders in the slew message texts that use
      // them.
      string[] parms = { _simLocalTimeHHMM, (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME], aircraftModel, (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID], (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION], (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] };
      return parms;
    }
  }
}
