/*
 * Removes AI flights from the board table `_aiDataTable` when the simulator or the client deletes
 * an object, and builds the predicted (scheduled, not yet materialised) flights for the selected
 * airport. ProcessAIMovementDeletion first clears tracking, listening and viewing state. For
 * simulator deletions it then updates counters and tries, in order, approach-control recovery,
 * taxi-in recovery, FlightTerminated and a reset to prediction, before falling through to
 * RemoveFlight. Predicted rows are found and removed by FS_OBJECT_ID range, and
 * `_predictedFlightCount` gates that removal. AddPredictedAiFlights keeps a rolling time window in
 * `_predictionTimers` and checks `_scheduleAssociations` (schedule id to live object id) so a
 * schedule already flying is not added again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

using PELRENIX.Simulator;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;
using static PELRENIX.Simulator.Objects.FlightSchedule;


using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;

using PELRENIX.STB.Utilities;


namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// Entry point for every object deletion. Only a FLIGHT_SIMULATOR requestor goes through
        /// the counter updates and the recovery attempts. Any other requestor skips straight to the
        /// terminated-arrival cleanup and RemoveFlight. Every recovery branch ends in a return, so
        /// a flight that is recovered, or one deleted when the AI counter reaches zero, never
        /// reaches the final RemoveFlight call.
        /// </summary>
        protected void ProcessAIMovementDeletion(uint fsObjectId, STBClient.OBJECT_DELETE_REQUESTOR requestor)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ProcessAIMovementDeletion(): FsObjectID:#{0}#, Requestor:{1}", fsObjectId, requestor);

            DataRow aiFlight;
            InternalData intData;

            // Tracking and listen resets happen before the row lookup, so they also run for
            // objects that have no row on the board.
            if (_trackedObjectID == fsObjectId)
            {
                // Stop tracking aircraft,
                ReturnToBase(null, null);
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.STB_MESSAGE_TRACKED_AI_DELETED, FlightSimulator.GetSimulatorName()));
            }

            if (_listenObjectID == fsObjectId)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: Resetting COM1 Radio as Listen AI Aircraft #{0}# is deleted.", fsObjectId);
                ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.STB_COM1_CALL_VANISHED));
            }

            // When Find returns null, the method returns before any counter change. aiCounter and
            // the warp/now counters are therefore only decremented for objects that have a row.
            aiFlight = _aiDataTable.Rows.Find(fsObjectId);
            // Deleted objects can include containers, and withheld object displays

            if (aiFlight == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: Deletion request received for unknown or hidden AI object: #{0}#", fsObjectId);
                return;
            }

            // The message is built from the row while it still exists, because later steps may
            // remove it.
            if (_viewObjectID == fsObjectId)
            {
                DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.STB_MESSAGE_AI_FLIGHT_DELETED, _simLocalTimeHHMM, (string)aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID], (string)aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER], FlightSimulator.GetSimulatorName()));
            }

            // intData is the InternalData object held in the row's INTERNAL_FLIGHT_DETAILS column.
            // The flags read below (stbOperatedFlight, deletedByFlightControl, deletedByUser,
            // fsState, scheduleType) decide which branch handles the deletion.
            intData = (InternalData)aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion(): {0}", BuildDeleteMsg(aiFlight));

            // Everything up to the closing brace of this block applies only when the simulator
            // itself removed the object.
            if (requestor.Equals(OBJECT_DELETE_REQUESTOR.FLIGHT_SIMULATOR))
            {
                // Reduce the aircraft and optimise traffic count by one.

                _statistics.aiCounter.Decrement();
                // Only WARP_REPLACEMENT and APPROACH_NOW flights have their own counters. Any
                // other operated type leaves both counters unchanged.
                switch (intData.stbOperatedFlight)
                {
                    case STB_OPERATED_TYPE.WARP_REPLACEMENT:
                        _stbWarpAircraft--;
                        break;

                    case STB_OPERATED_TYPE.APPROACH_NOW:
                        _stbNowAircraft--;
                        break;
                }                

                // Check if its one of the flights we couldn't to start with

                if (_incompleteAI.Contains(fsObjectId))
                {
                    _incompleteAI.Remove(fsObjectId);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: Removing unknown schedule AI #{0}# from list", fsObjectId);
                }

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: AI Active Aircraft Count reduced to {0}.", _statistics.aiCounter.GetValue());

                // State updates for the object are cancelled before any branch, so even recovered
                // flights stop receiving simulator updates under this object id.
                CancelFsAiStateUpdates(fsObjectId);

                // `_deletedObjectID` marks the last object removed to optimise traffic. When that
                // object's deletion arrives, the marker is cleared and the airport selection is
                // rebuilt through UpdateUserSelectedAirport.
                if (_deletedObjectID == fsObjectId)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: Detected last optimise traffic deleted AI object #{0}#.  Repopulating combo box.", fsObjectId);
                    _deletedObjectID = 0;
                    UpdateUserSelectedAirport(_selectedAirportCode, true, false);
                }

                // When the counter reaches zero, ClearRunTimeData(false) is called and the method
                // returns. RemoveFlight and DecreaseAirportCounts are not called for this last
                // flight.
                if (_statistics.aiCounter.IsZero())
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: AI Aircraft counter reached 0, removing non user flights");
                    ClearRunTimeData(false);

                    // Final check - see CP-130

                    if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS && _simRunState == StbSimConnect.SIMULATOR_RUN_STATE.STOPPED) RemovePredictedFlights(true, true);

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: AI Aircraft counter reached 0");

                    // No point removing it from the internal data as AI counter reached zero.
                    return;
                }

                // Only NOT_STB_OPERATED flights are handled here. An STB-operated flight with this
                // flag continues into the taxi-in check and the later steps.
                if (intData.deletedByFlightControl)
                {
                    // STB Approach Control has repositioned this aircraft for testing such as opposing runway, or conflicting runway

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: AI object #{0}# was deleted by STB Approach Control, and will be recreated and warped to an arrival gate.", fsObjectId);
                    if (intData.stbOperatedFlight == STB_OPERATED_TYPE.NOT_STB_OPERATED)
                    {
                        DecreaseAirportCounts(aiFlight);

                        // In a non-summary display mode with a known schedule type, the row stays
                        // on the board with a NOT_IN_SERVICE arrival state. In summary mode, or
                        // when scheduleType is NO_VALUE, the row is removed instead.
                        if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY && intData.scheduleType != SCHEDULE_TYPE.NO_VALUE)
                        {
                            SetFlightEndData(aiFlight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE, Language.STRING_KEYS.STB_DEFAULTED_OFFLINE);
                            // staay on the board for detail mode only

                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: STB Approach Control detail mode.  Arrival now baggage reclaim.");
                            return;
                        }
                        else
                        {
                            RemoveFlight(fsObjectId, aiFlight, intData);
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: STB Approach Control summary mode or incomplete flight.  Arrival deleted.");
                            return;
                        }
                    }
                    else
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: STB operated flight warps are deleted but not replaced.");
                }

                // fsState is compared with the exact string "taxi in" (an ordinal, case-sensitive
                // match). The recovery runs only when recoverTaxiInKill is enabled and the user
                // did not delete the flight.
                if (intData.fsState.Equals("taxi in") && _liveSettings.recoverTaxiInKill && !intData.deletedByUser)
                {
                    // The flight simulator killed the flight whilst taxiing in.  Warp to nearest gate and finish the flight.  No incomplete flights
                    // Some 3rd party AI ignore this and have to be removed from the board.  This is ONLY applied to BGL default AI traffic

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: AI object #{0}# was deleted by during taxi-in.  Warping to the gate.", fsObjectId);
                    // Only BGL schedules are recovered. Other schedule types fall through to
                    // FlightTerminated and the later checks.
                    if (intData.scheduleType == SCHEDULE_TYPE.BGL)
                    {
                        DecreaseAirportCounts(aiFlight);
                        if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY)
                        {
                            SetFlightEndData(aiFlight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE, Language.STRING_KEYS.STB_DEFAULTED_OFFLINE);
                            // Detail mode keeps the row, marks it not in service and warps it to
                            // parking. Summary mode warps it and then removes the row. In both
                            // paths DecreaseAirportCounts has already run once, above.
                            WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK);
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: Detail mode, recover taxi in kill.  Arrival baggage claim");
                            return;
                        }
                        else
                        {
                            WarpToParking(aiFlight, fsObjectId, WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK);
                            RemoveFlight(fsObjectId, aiFlight, intData);
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: Summary mode or incomplete flight, recover taxi in kill.  Arrival deleted.");
                            return;
                        }
                    }
                    else
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: Non BGL taxi-in deletions are not replaced.");
                }

                // When FlightTerminated returns true, the row is left as that call handled it, and
                // only the airport counts are decreased here.
                if (FlightTerminated(aiFlight, fsObjectId, intData))
                {
                    // We have terminated this flight.  Nothing more to do here.

                    DecreaseAirportCounts(aiFlight);

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: Flight Terminated.");
                    return;
                }

                // A reset to prediction is only attempted in PREDICTIONS display mode. In every
                // other mode the flight falls through to removal.
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
                {
                    // For example, a departure from the selected airport whose schedule still maps
                    // to this object and whose departure time is later than the sim time is turned
                    // back into a predicted row instead of being removed.
                    if (ResetableToPrediction(fsObjectId, aiFlight, intData))
                    {
                        // Reset the flight to its initial prediction state

                        DecreaseAirportCounts(aiFlight);

                        ResetToPredicted(aiFlight, intData);

                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion: Reset to Predicted");
                        return;
                    }
                }

                // Remove the flight for all the unrecoverable reasons

                DecreaseAirportCounts(aiFlight);

                // And carry on with the deletion process....
            }

            // A NOT_IN_SERVICE row carries, in `replaces`, the key of the entry in
            // `_terminatedArrivals` it stands for. That entry is dropped together with the row.
            if (intData.normalisedArrivalState == NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE && _terminatedArrivals.ContainsKey(intData.replaces))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion: Removing terminated arrival data for #{0}#", intData.replaces);
                _terminatedArrivals.Remove(intData.replaces);
            }

            // Delete the flight from the board

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAIMovementDeletion(): Removing aircraft #{0}# from the board", fsObjectId);
            // The final removal, reached by non-simulator requestors and by simulator deletions
            // that no recovery branch handled.
            RemoveFlight(fsObjectId, aiFlight, intData);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ProcessAIMovementDeletion.");
        }

        /// <summary>
        /// Decides whether a deleted live flight can go back to being a prediction. The checks run
        /// in this order: the schedule type has a usable schedule id, one end of the route is the
        /// selected airport, the schedule association points to this same object, and no relevant
        /// scheduled time is already past. The first failing check returns false.
        /// </summary>
        private bool ResetableToPrediction(uint fsObjectId, DataRow aiFlight, InternalData intData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ResetableToPrediction AI #{0}#, schedule {1}.", fsObjectId, intData.scheduleId);
            // UT2 and BGL are rejected only when scheduleId is 0. NOT_IN_SERVICE and NO_VALUE are
            // always rejected. Any other schedule type passes this switch unchecked.
            switch (intData.scheduleType)
            {
                case SCHEDULE_TYPE.UT2:
                    if (intData.scheduleId == 0)
                    {
                        if (intData.scheduleDuplicateOf != 0)
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset UT2 flight #{0}# as it is a schedule duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf);
                        }
                        else
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: SPOT Cannot reset deleted UT2 flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId);
                        }
                        return false;
                    }
                    break;

                case SCHEDULE_TYPE.BGL:
                    if (intData.scheduleId == 0)
                    {
                        if (intData.scheduleDuplicateOf != 0)
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset BGL flight #{0}# as it is a schedule duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf);
                        }
                        else
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: SPOT Cannot reset deleted BGL flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId);
                        }
                        return false;
                    }
                    break;

                case SCHEDULE_TYPE.NOT_IN_SERVICE:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset deleted Not In Servce flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId);
                    return false;

                case SCHEDULE_TYPE.NO_VALUE:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset deleted incomplete flight #{0}# to a prediction as it does not have a schedule id.", fsObjectId);
                    return false;
            }

            string departureAirport = (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            string arrivalAirport = (string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];

            // Both airports are compared with `_selectedAirportCode` by exact string equality.
            if (departureAirport != _selectedAirportCode && arrivalAirport != _selectedAirportCode)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset flight #{0}# as neither the departure ({1}) nor arrival ({2}) airports are selected.", fsObjectId, departureAirport, arrivalAirport);
                return false;
            }

            UInt32 fAiFlightObjectId = 0;

            // A schedule with no entry in `_scheduleAssociations` has no owning object, so there
            // is nothing to hand back to a prediction.
            if (!_scheduleAssociations.TryGetValue(intData.scheduleId, out fAiFlightObjectId))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: SPOT Cannot reset flight #{0}# as the schedule does not belong to anyone.", fsObjectId);
                return false;
            }

            // The schedule is owned by a different live object. Resetting this row would create a
            // second board entry for the same schedule.
            if (fAiFlightObjectId != fsObjectId)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset flight #{0}# as the schedule belongs to flight #{1}#.", fsObjectId, fAiFlightObjectId);
                return false;
            }

            // If both airports equal the selected airport, both the departure and the arrival time
            // checks apply.
            if (departureAirport == _selectedAirportCode)
            {
                long departureTime = (long)aiFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
                // The comparison is strict: a departure time equal to the current absolute sim
                // time still counts as resetable. For example, with a sim time of 5000, a
                // departure at 4999 returns false and one at 5000 passes.
                if (departureTime < _simTime.absoluteTime)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset deleted departure flight #{0}# to a prediction as it occurs in the past.", fsObjectId);
                    return false;
                }
            }

            if (arrivalAirport == _selectedAirportCode)
            {
                long arrivalTime = (long)aiFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
                if (arrivalTime < _simTime.absoluteTime)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: Cannot reset deleted arrival flight #{0}# to a prediction as it occurs in the past.", fsObjectId);
                    return false;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ResetableToPrediction: True.");
            return true;
        }

        /// <summary>
        /// Turns a live row back into a predicted row in place, without adding a new row. The row
        /// key becomes the schedule id, the display columns are reset to their scheduled state, and
        /// every per-flight field of internalData is cleared.
        /// </summary>
        private void ResetToPredicted(DataRow aiFlight, InternalData internalData)
        {
            uint fsObjectId = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ResetToPredicted, AI #{0}# to schedule id {1}", fsObjectId, internalData.scheduleId);

            // If a row keyed by the schedule id already exists, re-keying this row would clash
            // with it, so this row is removed instead.
            if (_aiDataTable.Rows.Contains(internalData.scheduleId))
            {
                // There's already a flight scheduled for this schedule id, so need to circuit break this prediction.
                // It would be unusual to get to this point as this was deleted by the sim

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ResetToPredicted: Flight #{0}# has schedule plan id {1} that is already a predicted flight.  This flight is deleted.", fsObjectId, internalData.scheduleId);
                RemoveFlight(fsObjectId, aiFlight, internalData);
                return;
            }

            // The association is deleted before the row is re-keyed. After this, a later
            // AddPredictedAiFlights pass no longer finds this schedule mapped to a live object.
            DeleteScheduleAssociation(internalData.scheduleId, fsObjectId);
            // Writing the schedule id into FS_OBJECT_ID is what makes Rows.Contains(scheduleId) in
            // AddPredictedAiFlights see this row as an existing prediction.
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = internalData.scheduleId;

            internalData.fsState = "Scheduled";
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState("Scheduled");
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.SCHEDULED, internalData.flightType);
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.SCHEDULED, internalData.flightType);
            // DBNull.Value empties the distance, parking and runway cells rather than storing
            // zeros or empty strings.
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;

            internalData.arrivalParking = null;
            internalData.arrivalRunway = null;
            // Coordinates are reset to a default WORLD_COORDINATES value. BuildDeleteMsg later
            // measures the user distance from these fields.
            internalData.coordinates = new WORLD_COORDINATES();

            internalData.delayedTimeA = 0L;
            internalData.delayedArrival = false;
            internalData.deletedByFlightControl = false;
            internalData.deletedByUser = false;
            internalData.departedAtTimeA = 0L;
            internalData.departureFlapsDeployed = false;
            internalData.departureRunway = null;
            internalData.flightPlanLoaded = false;
            internalData.fsState = "Scheduled";
            internalData.initialFsState = "Scheduled";
            internalData.landedAtTimeA = 0L;
            internalData.mimimumSeparationChecked = false;
            internalData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.SCHEDULED;
            internalData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.SCHEDULED;
            internalData.postFlightTimeA = 0L;
            internalData.preBoardStartTimeA = long.MaxValue;
            internalData.preFlightTimeA = 0L;
            internalData.replacedBy = 0;
            internalData.replaces = 0;
            internalData.slewActive = false;
            internalData.slewAppliedForPost = false;
            internalData.slewAppliedForPre = false;
            // Resetting the operated type means a later simulator deletion of this row will not
            // decrement `_stbWarpAircraft` or `_stbNowAircraft`.
            internalData.stbOperatedFlight = STB_OPERATED_TYPE.NOT_STB_OPERATED;
            internalData.terminationTimeA = 0L;
        }

        /// <summary>
        /// Builds the one-line description written to the verbose trace in
        /// ProcessAIMovementDeletion. Cell values are appended through
        /// StringBuilder.Append(object), so DBNull cells print as empty text.
        /// </summary>
        private string BuildDeleteMsg(DataRow aiFlight)
        {
            StringBuilder stb = new StringBuilder(256);
            stb.Append("Aircraft:");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]);
            stb.Append(", ");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_ID]);
            stb.Append(", Flight:");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]);
            stb.Append(", ");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]);
            stb.Append(", Route: ");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]);
            stb.Append(" ");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]);
            stb.Append(" -> ");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
            stb.Append(" ");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
            stb.Append(", Distance (origin):");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE]);
            stb.Append(", Distance (destination):");
            stb.Append(aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]);
            stb.Append(", Distance (user):");
            InternalData data = (InternalData)aiFlight[(int)STBClient.AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // The user distance is computed from the user aircraft position and the coordinates
            // last stored in the flight's InternalData.
            stb.Append(PELRENIX.Simulator.Objects.Coordinates.CalculateDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude, data.coordinates.latitude, data.coordinates.longitude));
            stb.Append(", Internal Data:");
            // Append(object) writes InternalData through its ToString.
            stb.Append(data);

            return stb.ToString();
        }

        /// <summary>
        /// Redraws the airport details and then reapplies the board filter, so the filtered view
        /// reflects rows added or removed just before the call.
        /// </summary>
        private void RefreshBoardControls()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> RefreshBoardControls()");
            ShowAirportDetails();
            ReapplyFilter();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< RefreshBoardControls()");
        }

        /// <summary>
        /// Rebuilds all predictions for one airport. A null airport means the call was not caused
        /// by an airport change. In that case "_ALL" clears every prediction and stops, a null code
        /// does nothing, and any other code is resolved from the airport cache.
        /// </summary>
        private void PredictFlights(Airport theAirport)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddPredictedFlights: Initial airport {0}, selectedAirport {1}", theAirport, _selectedAirportCode);

            // If theAirport is null, then we are predicting flights as a result of something other than changing airport, so we need to set it

            if (theAirport == null)
            {
                if (_selectedAirportCode == "_ALL")
                {
                    // We need to remove all predictions that weren't ALL as the airport was changed.

                    RemovePredictedFlights(true, true);
                    return;
                }
                else
                    if (_selectedAirportCode == null) return;

                theAirport = _cacheManager.airports.Get(_selectedAirportCode, false);
            }

            if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
            {
                // While the simulator is flying, the header shows a wait text. Refresh forces it
                // to paint before the slower rebuild starts.
                if (_liveSettings.foldToUpperCase) BoardHeaderText.Text = "UPDATING SCHEDULED FLIGHTS, PLEASE WAIT."; else BoardHeaderText.Text = "Updating Scheduled Flights, please wait.";
                this.Refresh();
            }

            // Scroll positions of both views are recorded before the rows are removed and restored
            // after the new ones are added, so the board keeps its place.
            ScrollManagers scrollManagers = new ScrollManagers(new FlightScrollManager(_upperView), new FlightScrollManager(_lowerView));
            scrollManagers.RecordScrollPosition();

            // RemovePredictedFlights(true, …) disables AirportSelectionControl when it has rows to
            // remove. The control is enabled again at the end of this method.
            RemovePredictedFlights(true, false);

            // Special airports get no new predictions, but their old predictions have still been
            // removed.
            if (!theAirport.IsSpecial()) AddPredictedAiFlights(theAirport, true);

            scrollManagers.RecoverScrollPosition();

            RefreshBoardControls();

            AirportSelectionControl.Enabled = true;
        }

        /// <summary>
        /// Deletes rows whose FS_OBJECT_ID lies in the inclusive range 4000000000 to 4000999999.
        /// The filter text uses the enum member name, so it depends on the table column being named
        /// FS_OBJECT_ID.
        /// </summary>
        private void RemoveTerminatedFlights()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> RemoveTerminatedFlights()");
            string selectClause;
            selectClause = string.Format("{0} >= {1} and {0} <= {2}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, 4000000000u, 4000999999u);
            DataRow[] foundFlight = _aiDataTable.Select(selectClause);

            // Rows are removed from the array returned by Select, not while enumerating Rows, so
            // the collection is never changed during its own enumeration.
            foreach (DataRow flight in foundFlight)
                _aiDataTable.Rows.Remove(flight);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< RemoveTerminatedFlights()");
        }

        /// <summary>
        /// Deletes rows whose FS_OBJECT_ID lies in the inclusive range 3000000000 to 3999999999 and
        /// sets the predicted count to zero.
        /// </summary>
        private void RemovePredictedFlights(bool disableAirportCtrl, bool updatePageSummary)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("RemovePredictedFlights(), current predicted count {0}, disableAirportControl:{1}, updatePageSummary:{2}", _predictedFlightCount, disableAirportCtrl, updatePageSummary);

            // The removal is gated by `_predictedFlightCount`. With a count of 0, nothing is
            // removed and the airport control is not disabled, even if rows exist in that range.
            if (_predictedFlightCount == 0) return;

            if (disableAirportCtrl)
            {
                AirportSelectionControl.Enabled = false;
                AirportSelectionControl.Refresh();
            }

            string condition;
            condition = string.Format("{0} >= {1} and {0} <= {2}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, 3000000000u, 3999999999u);
            DataRow[] foundFlight = _aiDataTable.Select(condition);

            foreach (DataRow flight in foundFlight)
                _aiDataTable.Rows.Remove(flight);

            _predictedFlightCount = 0;

            // The page summary is only recalculated when requested and when paging, rather than
            // scroll bars, is in use.
            if (updatePageSummary && !_liveSettings.areScrollBarsEnabled) UpdatePageSummary();
        }


        /// <summary>
        /// Adds predicted flights for one airport over a time window kept in `_predictionTimers`.
        /// With firstTime set, the window is built from the current sim time. Otherwise it advances
        /// by 15 minutes from where the last window ended.
        /// </summary>
        private void AddPredictedAiFlights(Airport theAirport, Boolean firstTime)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddPredictedFlights: Initial airport {0}, selectedAirport {1}, firstTime {2}.", theAirport, _selectedAirportCode, firstTime);

            // If theAirport is null, then we are predicting flights as a result of something other than changing airport, so we need to set it

            if (theAirport == null)
            {
                if (_selectedAirportCode == null || _selectedAirportCode == "_ALL")
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddPredictedFlights: No Airport Selected");
                    return;
                }

                theAirport = _cacheManager.airports.Get(_selectedAirportCode, false);
            }

            if (firstTime)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.AddPredictedFlights: Simulator Time:" + _simTime.ToString());

                _predictionTimers = new PREDICTED_FLIGHT_TIMERS();

                // For example, with an absoluteTime T and a predictionPeriod of 3600, bglStart =
                // T+1080, bglEnd = T+1080+3599, and refresh = T+900.
                _predictionTimers.bglStart = _simTime.absoluteTime + 1080; // 60 * 18
                // One prediction period worth of bgl predictions
                _predictionTimers.bglEnd = _predictionTimers.bglStart + _liveSettings.predictionPeriod - 1;

                // The current simulator schedule day
                int simDay = FsTime.ConvertSimDayToPlanDay(_simTime.simDayZ);

                // 4 minutes ahead of the current minute, in Ut2 time

                _predictionTimers.ut2Start = (uint)(simDay * 1440 + _simTime.daySecondsZ / 60 + 4);

                // One prediction period worth of Ut2 predictions ahead of the current sim Ut2 time
                _predictionTimers.ut2End = Ut2Time.AddWeekMinutes(_predictionTimers.ut2Start, (_liveSettings.predictionPeriod / 60) - 1);
                // Refresh predictions in 15 mins time

                _predictionTimers.refresh = _simTime.absoluteTime + 900; // 60 * 15
            }
            else
            {
                // Check the rolling window
                _predictionTimers.bglStart = _predictionTimers.bglEnd + 1;
                // Later windows start where the previous one ended, not at the current time. Each
                // window spans 900 seconds for BGL and 15 minutes for UT2, inclusive.
                _predictionTimers.bglEnd = _predictionTimers.bglStart + 900 - 1;
                _predictionTimers.ut2Start = Ut2Time.AddWeekMinutes(_predictionTimers.ut2End, 1);
                _predictionTimers.ut2End = Ut2Time.AddWeekMinutes(_predictionTimers.ut2Start, 14);

                _predictionTimers.refresh += 900;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddPredictedAiFlights: Qualified Airport {0}, timers {1}, SimTrafficSettings {2}", theAirport, _predictionTimers, _simTrafficSettings);

            // TrafficSettings(100) is the default. Simulator airline and general aviation slider
            // values replace it only when the matching honour setting is on.
            PELRENIX.Simulator.Objects.TrafficSettings localTraffic = new TrafficSettings(100);

            // !NB! Duplicate class, and this is done in PopulateControl Airport List.  However the messages are different when slider is set to zero.
            // Reason, as this is done sequentially in one place.

            if (_liveSettings.honourIfrSliders)
            {
                localTraffic.SetAirlineValues(_simTrafficSettings);
            }
            if (_liveSettings.honourVfrSliders)
            {
                localTraffic.SetGAValues(_simTrafficSettings);
            }

            // The sim time, the timers and the traffic settings are all passed by ref into
            // GetPlannedFlights.
            List<BOARD_DATA> predictedFlights = theAirport.GetPlannedFlights(ref _simTime, ref _predictionTimers, ref localTraffic, (int)_liveSettings.arrivalOffsetMinutes);

            // Remote airport names are filled in before the rows are built, and only when a list
            // was returned.
            if (predictedFlights != null)
                AddRemoteAirportNames(predictedFlights);

            // Flights will be null as a result of some assertion that didn't succeed, but didn't contain useful information about what the problem was.

            if (predictedFlights == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddPredictedAiFlights: No flights available from schedule over the requested period.");
                return;
            }

            String flightStatus = TranslateFSState("Scheduled");
            foreach (BOARD_DATA flight in predictedFlights)
            {
                // A row already keyed by this schedule id is skipped. This covers earlier
                // predictions and rows reset by ResetToPredicted.
                if (_aiDataTable.Rows.Contains(flight.scheduleId))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                    {
                        if (flight.flightPlan.remoteAirport == _selectedAirportCode)
                            TraceLogEx.Write("AddPredictedAiFlights: Flight schedule already predicted because the flight arrives at the departure airport: {0}", flight);
                        else
                            TraceLogEx.Write("AddPredictedAiFlights: SPOT Flight schedule already predicted {0}.", flight);
                    }
                }
                else
                {
                    uint fsObjectId;

                    // A predicted row is added only when no live object holds the schedule. The
                    // count increment is what later lets RemovePredictedFlights run.
                    if (!_scheduleAssociations.TryGetValue(flight.scheduleId, out fsObjectId))
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddPredictedAiFlights: AI aircraft not materialised for plan id {0}.  Adding predicted flight.", flight.flightPlan.id);
                        AddPredictedAiFlight(theAirport, flight, flightStatus);
                        _predictedFlightCount++;
                    }
                    else
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                        {
                            // VerifyListedFlight is only called when verbose tracing is on.
                            VerifyListedFlight(fsObjectId, flight);
                        }
                }
            }
        }

        /// <summary>
        /// Sets remoteAirportName on each flight from the airport cache. Descriptions of airports
        /// not yet cached are kept in a dictionary local to this call, so Get runs only once per
        /// uncached airport in the list.
        /// </summary>
        private void AddRemoteAirportNames(List<BOARD_DATA> predictedFlights)
        {
            // BUGFIX D-18602v5.5.2.2.  Cache all the unknown airports and iterate this dictionary to set all airport names
            Dictionary<string, string> unidentifiedAirports = new Dictionary<string, string>();

            foreach (BOARD_DATA flightDetail in predictedFlights)
            {
                // Already cached airports are read straight from the cache on each occurrence.
                if (_cacheManager.airports.IsCached(flightDetail.flightPlan.remoteAirport))
                {
                    Airport remoteAirport = _cacheManager.airports.Get(flightDetail.flightPlan.remoteAirport, false);
                    flightDetail.remoteAirportName = remoteAirport.description;
                }
                else
                {
                    if (unidentifiedAirports.ContainsKey(flightDetail.flightPlan.remoteAirport))
                        flightDetail.remoteAirportName = unidentifiedAirports[flightDetail.flightPlan.remoteAirport];
                    else
                    {
                        // The first occurrence of an uncached airport loads it and stores its
                        // description. Later flights to the same airport read it from the
                        // dictionary.
                        Airport remoteAirport = _cacheManager.airports.Get(flightDetail.flightPlan.remoteAirport, false);
                        unidentifiedAirports.Add(flightDetail.flightPlan.remoteAirport, remoteAirport.description);
                        flightDetail.remoteAirportName = remoteAirport.description;
                    }
                }
            }
        }
    }
}
