/*
 * Keeps the board's clock, flight states and airport counts in step with the simulator. On each
 * periodic signal, FSPeriodicSignal first refreshes the shared time fields in UpdateStbTime, then
 * moves every flight row in _aiDataTable through its departure and arrival states and deletes rows
 * whose hold period has run out. It then makes the cached airport movement counts agree with the
 * live rows and drops expired broker entries. The time checks all compare against
 * _simTime.absoluteTime, so the time update must run before housekeeping. A simulator time-zone
 * change keeps each flight's absolute schedule but rewrites its local-time columns, day-of-week
 * columns and any departed or landed remark for the new offset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Windows.Forms;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using static PELRENIX.STB.Utilities.FsTime;
using PELRENIX.STB.Client;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;
using Microsoft.Win32;
using PELRENIX.STB.Client.Properties;
using static PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : System.Windows.Forms.Form
    {
        #region Departure State High Level Processing

        /// <summary>
        /// Shows a localized box message built from the row's fields, then removes the AI object.
        /// HousekeepFlights calls this for predicted flights whose cancelled hold has expired and
        /// for delayed flights past their delay period. The message is built before DeleteAI, while
        /// the row data is still available.
        /// </summary>
        private void DeleteDelayedFlight(uint fsObjectId, DataRow aiFlight)
        {
            string[] formatVars = FormatFlightMsgVars(aiFlight);
            DisplayBoxMessage(Language.GetNLSText(Language.STRING_KEYS.DELETE_FLIGHT_DELAYED, formatVars));
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DeleteDelayedFlight: Deleting #{0}#", fsObjectId);
            DeleteAI(fsObjectId);
        }

        #endregion

        #region FSInterface inbound

        /// <summary>
        /// Reformats every flight's local schedule for a new simulator offset given in minutes. The
        /// user's own schedule row is handled separately by UpdateUserScheduleTime.
        /// </summary>
        protected void FsTimeZoneChange(ulong currentTimeAbs, int timeZoneMinutes)
        {
            // The message has to be built before the field is overwritten on the next line;
            // otherwise the "from" zone would already show the new value.
            DisplayBoxMessage($"{_simLocalTimeHHMM} Simulator Time Zone changed from {FormatTimeZone(_currentTimeZoneMinutes)} to {FormatTimeZone(timeZoneMinutes)}");
            _currentTimeZoneMinutes = timeZoneMinutes;

            // Select() with no filter returns an array of all rows, so the loop works on a fixed
            // set even while it writes column values.
            DataRow[] flightArray = _aiDataTable.Select();

            foreach (var flight in flightArray) {
                var internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                // The check uses each flight's own stored zone rather than the global one, so a
                // flight already formatted for this offset is skipped.
                if (internalData.scheduleTimeZone == timeZoneMinutes)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsTimeZoneChange(): No timezone change for flight {0}, scheduleTimeZone {1}", FormatFlightDescription(flight),internalData.scheduleTimeZone);
                    continue;
                }

                UpdateFlightScheduleTime(currentTimeAbs, flight, internalData, timeZoneMinutes);   
            }
        }

        /// <summary>
        /// Handles departure and arrival independently. A side whose day-of-week column is DBNull
        /// or ushort.MaxValue has no valid time and keeps its text. For example, with a valid
        /// departure and an arrival day of MaxValue, only the departure columns are rewritten. The
        /// flight's scheduleTimeZone is stamped with the new offset in every case.
        /// </summary>
        private void UpdateFlightScheduleTime(ulong currentTimeAbs, DataRow flight, InternalData internalData, int newTimeZoneMinutes)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> UpdateFlightScheduleTime() Updating flight {0}, current scheduleTimeZone {1}", FormatFlightDescription(flight), internalData.scheduleTimeZone);

            if ((flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] == DBNull.Value) || ((ushort)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] == ushort.MaxValue))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateFlightScheduleTime() Departure time not updated as flight '{0}' does not have a valid value.", FormatFlightDescription(flight));
            }
            else
            {
                UpdateDepartureInTimeZone(currentTimeAbs, flight, internalData, newTimeZoneMinutes);
            }

            if ((flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] == DBNull.Value) || ((ushort)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] == ushort.MaxValue))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateFlightScheduleTime() Arrival time not updated as flight '{0}' does not have a valid value.", FormatFlightDescription(flight));
            }
            else
            {
                UpdateArrivalInTimeZone(currentTimeAbs, flight, internalData, newTimeZoneMinutes);
            }

            // This stamp is what FsTimeZoneChange compares against next time, so this flight is
            // not revisited until the offset changes again, even if both sides were skipped.
            internalData.scheduleTimeZone = newTimeZoneMinutes;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UpdateFlightScheduleTime: Flight {0}, current scheduleTimeZone {1}", FormatFlightDescription(flight), internalData.scheduleTimeZone);
        }

        

        /// <summary>
        /// The absolute arrival time stays as it is. Only the displayed local time and day-of-week
        /// are recomputed for the new offset, with no rounding. A LANDED remark is rebuilt because
        /// it embeds a local time; remarks for other arrival states keep their text.
        /// </summary>
        private void UpdateArrivalInTimeZone(ulong currentTimeAbs, DataRow flight, InternalData internalData, int newTimeZoneMinutes)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> UpdateArrivalInTimeZone() Updating flight {0}, current scheduleTimeZone {1}, timeDifference {2}", FormatFlightDescription(flight), internalData.scheduleTimeZone, newTimeZoneMinutes);

            // The table stores absolute times as long, while StbDateTimeAdapter takes them as
            // ulong.
            long timeAbs = (long)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
            StbDateTimeAdapter arrivalLocalDT = new StbDateTimeAdapter((ulong) timeAbs, newTimeZoneMinutes);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateArrivalInTimeZone: arrivalLocalDT: {0}", arrivalLocalDT);
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalLocalDT.FormatForFlightList(currentTimeAbs, newTimeZoneMinutes, RoundingMethod.None);
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalLocalDT.GetDayOfWeek(RoundingMethod.None);

            switch (internalData.normalisedArrivalState)
            {
                case NORMALISED_ARRIVAL_STATE.LANDED: // We need to reset the landed on yy day formatting because the first time it was displayed it will have used the wrong timezone.
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = MakeLandedAtRemark(currentTimeAbs, internalData);
                    break;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UpdateArrivalInTimeZone() Updated flight {0}", FormatFlightDescription(flight));
        }

        /// <summary>
        /// Mirrors UpdateArrivalInTimeZone for the departure side. It rewrites the local departure
        /// time and day-of-week and rebuilds the remark only when the flight is in DEPARTED.
        /// </summary>
        private void UpdateDepartureInTimeZone(ulong currentTimeAbs, DataRow flight, InternalData internalData, int newTimeZoneMinutes)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> UpdateDepartureInTimeZone() Updating flight {0}, current scheduleTimeZone {1}, newTimeZone {2}", FormatFlightDescription(flight), internalData.scheduleTimeZone, newTimeZoneMinutes);

            long timeAbs = (long)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            StbDateTimeAdapter departureLocalDT = new StbDateTimeAdapter((ulong) timeAbs, newTimeZoneMinutes);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateDepartureInTimeZone: departureLocalDT: {0}", departureLocalDT);
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departureLocalDT.FormatForFlightList(currentTimeAbs, newTimeZoneMinutes, RoundingMethod.None);
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = departureLocalDT.GetDayOfWeek(RoundingMethod.None);

            switch (internalData.normalisedDepartureState)
            {
                case NORMALISED_DEPARTURE_STATE.DEPARTED: // We need to reset the departed on yy day formatting because the first time it was displayed it will have used the wrong timezone.
                    flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = MakeDepartedAtRemark(currentTimeAbs, internalData);
                    break;
            }


            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UpdateDepartureInTimeZone() Updated flight {0}", FormatFlightDescription(flight));
        }

        /// <summary>
        /// Same rewrite as the AI path, applied to the user's own row. It returns early if the user
        /// aircraft has no simulator id, if no row has that key, or if the user's schedule is
        /// already in this zone. Here an absolute time of long.MaxValue, not the day-of-week
        /// column, marks a side with no schedule. Remarks are not rebuilt on this path.
        /// </summary>
        private void UpdateUserScheduleTime(ulong currentAbsTime, int newTimeZoneMinutes)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.UpdateUserScheduleTime() newTimeZone: {0}", newTimeZoneMinutes);

            if (!UserAircraft.simObjectId.HasValue)
            {
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< STBClient.UpdateUserScheduleTime(): SPOT User Flight does not have an object id in the simulator.");
                return;
            }
            // Rows.Find looks the row up by the table's primary key, so the table must have a key
            // that matches the simulator object id.
            DataRow userDataRow = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
            if (userDataRow == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.UpdateUserScheduleTime() Unable to locate user flight record.");
                return;
            }

            // The internal data comes from _userAircraft rather than from the row's
            // INTERNAL_FLIGHT_DETAILS column.
            InternalData userInternalData = _userAircraft.internalData;
            if (userInternalData.scheduleTimeZone == newTimeZoneMinutes)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.UpdateUserScheduleTime() User Schedule Timezone is the same as the new time zone, no changes required.");
                return;
            }

            long arrivalTimeAbs = (long)userDataRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
            if (arrivalTimeAbs != long.MaxValue)
            {
                StbDateTimeAdapter arrivalLocalDT = new StbDateTimeAdapter((ulong)arrivalTimeAbs, newTimeZoneMinutes);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateUserScheduleTime() arrivalLocalDT: {0}", arrivalLocalDT);
                userDataRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalLocalDT.FormatForFlightList(currentAbsTime, newTimeZoneMinutes, RoundingMethod.None);
                userDataRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalLocalDT.GetDayOfWeek(RoundingMethod.None);
            }

            long departureTimeAbs = (long)userDataRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            if (departureTimeAbs != long.MaxValue)
            {
                StbDateTimeAdapter departureLocalDT = new StbDateTimeAdapter((ulong) departureTimeAbs, newTimeZoneMinutes);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateUserdepartureTime() departureLocalDT: {0}", departureLocalDT);
                userDataRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departureLocalDT.FormatForFlightList(currentAbsTime, newTimeZoneMinutes, RoundingMethod.None);
                userDataRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = departureLocalDT.GetDayOfWeek(RoundingMethod.None);
            }

            // This is stamped only after both sides are handled; the early returns above leave the
            // stored zone unchanged.
            userInternalData.scheduleTimeZone = newTimeZoneMinutes;
        }
        #endregion

        /// <summary>
        /// Stores the new time snapshot and refreshes the clock and date labels. It fires the
        /// midnight handling when the local sim day changes, and derives the Zulu day and week
        /// counters that other code reads.
        /// </summary>
        private void UpdateStbTime(ref SIM_TIME nt)
        {
            _simTime = nt;
            // _simLocalTimeHHMM is reused as the time prefix in box messages such as the time-zone
            // and depart-now notices.
            _simLocalTimeHHMM = new WEEK_CLOCK(nt.simDayL, nt.daySecondsL, nt.simDayL).display;
            var localTime = new StbDateTimeAdapter((ulong) nt.absoluteTime, nt.timeZoneOffset);

            BoardTimeNow.Text = localTime.FormatHoursAndMinutes(RoundingMethod.None);
            // In ZULU presentation a "Z" is appended to the formatted time.
            if (_liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) BoardTimeNow.Text = BoardTimeNow.Text + "Z";
            BoardDateNow.Text = localTime.FormatDate(RoundingMethod.None);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateStbTime: SimLocalTime:{0}, nowDT:{1}, BoardTime:{2}, BoardDate:{3}", _simLocalTimeHHMM, localTime, BoardTimeNow.Text, BoardDateNow.Text);

            // The comparison uses the local sim day. _simWeekDayL is updated first, so
            // MidnightCrossed and ReapplyFilter run once per day change.
            if (nt.simDayL != _simWeekDayL)
            {
                _simWeekDayL = nt.simDayL;
                // Midnight crossing
                MidnightCrossed((ulong) nt.absoluteTime);
                ReapplyFilter();
            }

            // The plan day comes from the Zulu day, not the local one, so the counters below are
            // Zulu-based.
            var planDay = ConvertSimDayToPlanDay(nt.simDayZ);

            // Example: daySecondsZ 45000 gives 750 minutes; with plan day 2, the week minutes are
            // 750 + 2 * 1440 = 3630.
            _simAbsZuluDayMinutes = (ushort)(nt.daySecondsZ / 60);
            _simAbsZuluWeekMinutes = _simAbsZuluDayMinutes + (planDay * 24 * 60); //AbsZuluDay (in mins) + number of minutes in a day * plan day number

            // absoluteTime and daySecondsZ share a seconds scale, so subtracting the seconds
            // elapsed today gives the Zulu start of the day. The week start then steps back
            // planDay * 86400 seconds, which is 172800 for plan day 2.
            _simDayStartAbsZuluTime = (nt.absoluteTime - (uint)nt.daySecondsZ);
            _simWeekStartAbsZuluTime = _simDayStartAbsZuluTime - (planDay * 24 * 60 * 60);
        }

        /// <summary>
        /// Simulator start runs one full periodic cycle, so the board is populated at once instead
        /// of waiting for the first tick.
        /// </summary>
        protected void FsTimeSimStart(ref SIM_TIME nt)
        {
            FSPeriodicSignal(ref nt);
        }

        /// <summary>
        /// Runs one cycle per simulator tick. The time is updated first because every later step
        /// compares against _simTime. HousekeepFlights runs before HousekeepAirports so the counts
        /// reflect any rows deleted this tick.
        /// </summary>
        protected void FSPeriodicSignal(ref SIM_TIME nt)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.FSPeriodicSignal: " + nt);
            UpdateStbTime(ref nt);

            // The integrity and association checks run only when verbose tracing is enabled.
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                ReportIntegrity();
                VerifyScheduleAssociations();
            }


            // In auto-follow mode the nearest airport is chosen; otherwise the current selection
            // is refreshed.
            if (_liveSettings.autoFollowAirport) SetUserSelectionToClosestAirport();
            else UpdateUserSelectedAirport(_selectedAirportCode, false, true);

            SetUserFlightControlIndicator();
            DispatchAsyncWorkRequests();
            HousekeepFlights();
            HousekeepAirports();

            // Predictions are refreshed only in PREDICTIONS display mode while the simulator is
            // FLYING.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
            {
                if (_simRunState != StbSimConnect.SIMULATOR_RUN_STATE.FLYING) {}
                else
                {
                    // A refresh value of 0 means no refresh is scheduled. Otherwise it is an
                    // absolute time that must be reached first.
                    if (_predictionTimers.refresh > 0 && _simTime.absoluteTime >= _predictionTimers.refresh)
                    {
                        AddPredictedAiFlights(null, false);
                    }
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.FSPeriodicSignal");
        }

        /// <summary>
        /// Adds one flight to a per-ICAO tally: one departure at its origin and one arrival at its
        /// destination. A DBNull or empty code is ignored. If origin and destination are the same
        /// code, that airport's entry gets both counts.
        /// </summary>
        private void UpdateAirportAiCount(DataRow flight, Dictionary<string, AirportCount> airports)
        {
            if (flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] != DBNull.Value)
            {
                string departureAP = (string) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                if (departureAP != "")
                {
                    AirportCount ac;
                    if (airports.TryGetValue(departureAP, out ac))
                    {
                        ac.departures++;
                    }
                    else
                    {
                        ac = new AirportCount();
                        ac.departures = 1;
                        airports.Add(departureAP, ac);
                    }
                }
            }

            if (flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value)
            {
                string arrivalAP = (string) flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                if (arrivalAP != "")
                {
                    AirportCount ac;
                    if (airports.TryGetValue(arrivalAP, out ac))
                    {
                        ac.arrivals++;
                    }
                    else
                    {
                        ac = new AirportCount();
                        ac.arrivals = 1;
                        airports.Add(arrivalAP, ac);
                    }
                }
            }

        }
        /// <summary>
        /// Rebuilds movement counts from the rows matching _aiFlightQuery and overwrites an
        /// airport's cached counts when either figure differs. Airports with no matching flights
        /// never enter the dictionary, so their cached counts are left as they are.
        /// </summary>
        private void HousekeepAirports()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HousekeepAirports");
            Dictionary<string, AirportCount> airports = new Dictionary<string, AirportCount>();

            var flightArray = _aiDataTable.Select(_aiFlightQuery);

            foreach (var flight in flightArray) UpdateAirportAiCount(flight, airports);

            foreach (var apAC in airports)
            {
                Airport ap = _cacheManager.airports.Get(apAC.Key, true);

                // Both branches make the same reset; they differ only in the trace text. Example:
                // cached 3 arrivals and 2 departures against a tally of 3 and 4 takes the second
                // branch and sets 3 and 4. Counts are narrowed to short.
                if (ap.arrivalsCount != apAC.Value.arrivals)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepAirports SPOT: Arrivals mismatch at {0}, resetting to arrivals {1}, departures {2} based on AI.", ap, apAC.Value.arrivals, apAC.Value.departures);
                    ap.SetMovementCounts((short) apAC.Value.arrivals, (short) apAC.Value.departures);
                }
                else if (ap.departuresCount != apAC.Value.departures)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepAirports SPOT: Departures mismatch at {0}, resetting to arrivals {1}, departures {2} based on AI.", ap, apAC.Value.arrivals, apAC.Value.departures);
                    ap.SetMovementCounts((short)apAC.Value.arrivals, (short)apAC.Value.departures);
                }
            }


            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Housekeep Airports");
        }

        /// <summary>
        /// Asks the simulator to depart a materialised AI at once. An StbUserException is shown in
        /// the message box and traced but not rethrown, so the caller carries on. Exceptions of
        /// other types propagate.
        /// </summary>
        private void DepartNow(uint fsObjectId, DataRow aiFlight)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.DepartNow(3) AI #{0}# departing now.", fsObjectId);
            try
            {
                DepartMaterialisedAiNow(fsObjectId, aiFlight);
            }
            catch (StbUserException sUE)
            {
                string message = string.Format("{0}: Unable to automatically depart flight {1}", _simLocalTimeHHMM, FormatFlightDescription(aiFlight));
                DisplayBoxMessage(message);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DepartNow: {0}\n\n{1}", message, sUE.ToString());
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.DepartNow(3)");
        }

        /// <summary>
        /// Runs the per-tick state machine over a snapshot of all rows. Predicted flights are
        /// handled on their own and skipped. Separation enforcement may take over a flight first.
        /// The departure switch then advances or deletes the flight, and the user aircraft skips
        /// the arrival side. In the arrival switch, only LANDED goes on to stuck-aircraft recovery.
        /// Each continue after a deletion keeps the removed row from further processing.
        /// </summary>
        private void HousekeepFlights()
        {
            bool userFlightControlIsActive = IsUserFlightControlActive();

            var flightArray = _aiDataTable.Select();

            foreach (var flight in flightArray)
            {
                var internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                uint fsObjectId = (uint) flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]; 

                // Predicted flights
                if (fsObjectId >= 3000000000u && fsObjectId <= 3999999999u)
                {
                    // delayedTimeA == 0 means the predicted flight is not yet cancelled. Once
                    // stamped, it starts the deletion countdown in the else branch.
                    if (internalData.delayedTimeA == 0)
                    {
                        string originAirport = (string) flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
                        // A flight leaving the selected airport is timed against its scheduled
                        // departure; any other flight is timed against its scheduled arrival.
                        if (originAirport == _selectedAirportCode)
                        {
                            // Example: scheduled departure 1000 with _config.delayedFlightPeriod
                            // 600 gives cancellation on the first tick after 1600. The comparison
                            // is strict.
                            long cancelTime = (long) flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] + _config.delayedFlightPeriod;
                            if (_simTime.absoluteTime > cancelTime)
                            {
                                internalData.delayedTimeA = _simTime.absoluteTime;
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights() Flight #{0}# going cancelled departure from predicted.", fsObjectId);
                                UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.CANCELLED);
                            }
                        }
                        else
                        {
                            long cancelTime = (long) flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] + _config.delayedFlightPeriod;
                            if (_simTime.absoluteTime > cancelTime)
                            {
                                internalData.delayedTimeA = _simTime.absoluteTime;
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights() Flight #{0}# going cancelled arrival from predicted.", fsObjectId);
                                UpdateArrivalState(flight, ref internalData, NORMALISED_ARRIVAL_STATE.CANCELLED);
                            }
                        }
                    }
                    else
                    {
                        // Example: cancelled at 1601 with terminatedFlightPeriod 300 gives
                        // deletion on the first tick after 1901.
                        long predictedDeleteTime = internalData.delayedTimeA + _liveSettings.terminatedFlightPeriod;
                        if (_simTime.absoluteTime > predictedDeleteTime) DeleteDelayedFlight(fsObjectId, flight);
                    }
                    continue;
                }

                // Does the user want the spot aircraft to respect the approach separation? Are we there ourselves?
                if (userFlightControlIsActive == true && EnforceUserAiSeparation(flight, internalData, fsObjectId)) continue;

                switch (internalData.normalisedDepartureState)
                {
                    // Only flights of schedule type OTHER, or the user aircraft, move from
                    // SCHEDULED to PRE_BOARDING. The test uses preBoardStartTimeA.
                    case NORMALISED_DEPARTURE_STATE.SCHEDULED:

                        if ((internalData.scheduleType == SCHEDULE_TYPE.OTHER) ||
                            (internalData.scheduleType == SCHEDULE_TYPE.OTHER) ||
                            (fsObjectId == UserAircraft.simObjectId))
                        {
                            if (IsPreboarding(internalData.preBoardStartTimeA))
                            {
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights(): Flight #{0}# going to state PRE_BOARDING.", fsObjectId);
                                UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.PRE_BOARDING);
                            }
                        }
                        break;

                    case NORMALISED_DEPARTURE_STATE.PRE_BOARDING:
                        // The same preBoardStartTimeA drives the move to BOARDING, so a change to
                        // it affects both steps.
                        if (IsBoarding(internalData.preBoardStartTimeA))
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Housekeepflights(): Flight #{0}# going to state BOARDING.", fsObjectId);
                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.BOARDING);
                        }
                        break;

                    case NORMALISED_DEPARTURE_STATE.BOARDING:
                        // departureTime is declared in this section but is in scope across the
                        // whole switch block, so the FINAL_CALL section assigns it rather than
                        // declaring it again.
                        long departureTime = (long) flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
                        if (isFinalCall(departureTime, internalData))
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights() Flight #{0}# going FINAL CALL from BOARDING.", fsObjectId);
                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.FINAL_CALL);
                        }

                        break;

                    case NORMALISED_DEPARTURE_STATE.FINAL_CALL:

                        departureTime = (long) flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
                        // The branches are checked in order and only the first that matches runs.
                        // First, a warp-replacement flight with no flight plan past its scheduled
                        // departure is forced out. Otherwise the delay checks below may move the
                        // flight to DELAYED and stamp delayedTimeA.
                        if ((internalData.stbOperatedFlight == STB_OPERATED_TYPE.WARP_REPLACEMENT) && (!internalData.flightPlanLoaded) && (_simTime.absoluteTime > departureTime))
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.HousekeepFlights() STB Scheduled flight #{0}# departing now.", fsObjectId);
                            string[] formatVars = FormatFlightMsgVars(flight);
                            // string[] converts to object[], so the six values fill {0} to {5}.
                            // The array needs at least six elements or Format throws.
                            DisplayBoxMessage(string.Format("{0} STB Operated {1} Flight {2} ({3}) from {4} to {5} is ordered to depart now.", formatVars));
                            try
                            {
                                DepartNow(fsObjectId, flight); // Depart now requests
                            }
                            catch (StbUserException sUE)
                            {
                                // Rethrows with a hint about the settings that turn this feature
                                // off, keeping the original exception as the inner one.
                                throw new StbUserException("Unable to perform Depart Now on STB operated flight due to the following error.  STB operated flights can be disabled by unchecking 'Enforce Approach Separation' and 'Recover Deleted Arrivals' on the Board Control tab in the settings notebook.", sUE);
                            }
                        }
                        else if ((internalData.scheduleType == SCHEDULE_TYPE.OTHER) && IsDelayed(fsObjectId, departureTime, internalData.fsState))
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.HousekeepFlights() Flight #{0}# going DELAYED from FINAL CALL.", fsObjectId);
                            internalData.delayedTimeA = _simTime.absoluteTime;
                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.DELAYED);
                        }
                        else if (fsObjectId == 1 && IsUserDelayed(departureTime, internalData.fsState))
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.HousekeepFlights() Flight #{0}# going DELAYED from FINAL CALL.", fsObjectId);
                            internalData.delayedTimeA = _simTime.absoluteTime;
                            UpdateDepartureState(flight, ref internalData, NORMALISED_DEPARTURE_STATE.DELAYED);
                        }
                        break;

                    case NORMALISED_DEPARTURE_STATE.DELAYED: // Materialised delayed flight

                        // Delayed handling applies only to AI, never to the user aircraft.
                        if (fsObjectId != UserAircraft.simObjectId)
                        {
                            if (_liveSettings.recoverStuckAircraft)
                            {
                                // A flight still in "preflight support" is slewed once, after
                                // departureSlewPeriod past delayedTimeA, and slewAppliedForPre
                                // keeps it from repeating. Example: delayed at 5000 with a period
                                // of 120 slews after 5120.
                                if (internalData.fsState == "preflight support" && (!internalData.slewAppliedForPre))
                                {
                                    long timeDelayed = internalData.delayedTimeA + _config.departureSlewPeriod;

                                    if (_simTime.absoluteTime > timeDelayed)
                                    {
                                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: AI #{0}# is a materialised delayed departure; attempting slew.", fsObjectId);
                                        ToggleSlew(fsObjectId, flight);
                                        internalData.slewAppliedForPre = true;
                                    }
                                }
                                else if (internalData.fsState == "sleep" && (!internalData.flightPlanLoaded) && (_simTime.absoluteTime > (internalData.delayedTimeA + _config.sleepDelayDepartPeriod)))
                                {
                                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: AI #{0}# is a materialised delayed departure; attempting depart now.", fsObjectId);
                                    string[] formatVars = FormatFlightMsgVars(flight);
                                    DisplayBoxMessage(string.Format("{0} Delayed {1} flight {2} ({3}) from {4} to {5} is ordered to depart now.", formatVars));

                                    try
                                    {
                                        DepartNow(fsObjectId, flight);
                                    }
                                    catch (StbUserException sUE)
                                    {
                                        throw new StbUserException(string.Format("Unable to perform Depart Now on delayed departure {0} due to the following error.  This feature can be disabled by unchecking 'Recover Stuck Aircraft' on the Board Control tab in the settings notebook.", fsObjectId), sUE);
                                    }
                                }
                            }

                            // Expiry uses _liveSettings.delayedFlightPeriod, while predicted
                            // flights use _config.delayedFlightPeriod. It is checked whether or
                            // not recovery is enabled.
                            long delayedExpiryTime = internalData.delayedTimeA + _liveSettings.delayedFlightPeriod;
                            if (_simTime.absoluteTime > delayedExpiryTime) DeleteDelayedFlight(fsObjectId, flight);
                        }
                        break;

                    // Protected section starts here, we cannot remove these aircraft using the general departure mechanism.

                    case NORMALISED_DEPARTURE_STATE.DEPARTED:
                        // The flag is checked first, so it is set once after remainsInViewPeriod.
                        // The row stays in the table; only its view flag changes.
                        if (!((bool)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW]) && (fsObjectId != UserAircraft.simObjectId))
                        {
                            ulong currentAge =  (ulong)_simTime.absoluteTime - internalData.departedAtTimeA;

                            if (currentAge > _liveSettings.remainsInViewPeriod)
                            {
                                flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW] = true;
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: Flight #{0}# departed from view.", fsObjectId);
                            }
                        }

                        break;
                    case NORMALISED_DEPARTURE_STATE.DEPARTED_FROM_REALITY_BUBBLE:

                        // Deleted removeDeparturesPeriod after terminationTimeA. The continue
                        // stops arrival processing on the removed row.
                        long removeTime = internalData.terminationTimeA + _liveSettings.removeDeparturesPeriod;
                        if (_simTime.absoluteTime > removeTime)
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlightsw: Deleting expired departure flight #{0}# that had previously left the reality bubble.", fsObjectId);
                            ProcessAIMovementDeletion(fsObjectId, OBJECT_DELETE_REQUESTOR.STB_CLIENT);
                            continue;
                        }
                        break;
                    case NORMALISED_DEPARTURE_STATE.TERMINATED:
                        // Terminated departures follow the same pattern using
                        // terminatedFlightPeriod.
                        long terminationTime = internalData.terminationTimeA + _liveSettings.terminatedFlightPeriod;
                        if (_simTime.absoluteTime > terminationTime)
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlightsw: Deleting expired terminated departure flight #{0}#.", fsObjectId);
                            ProcessAIMovementDeletion(fsObjectId, OBJECT_DELETE_REQUESTOR.STB_CLIENT);
                            continue;
                        }
                        break;
                    case NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE:
                        // terminationTimeA is itself the deadline, with no added period. The
                        // object is deleted through DeleteAI rather than
                        // ProcessAIMovementDeletion.
                        if (_simTime.absoluteTime > internalData.terminationTimeA)
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: Deleting not in service AI #{0}#.", fsObjectId);
                            DeleteAI(fsObjectId);
                            continue;
                        }
                        break;
                }

                // The user aircraft takes part only in the departure-side states above.
                if (fsObjectId == UserAircraft.simObjectId) continue;

                // Only LANDED falls through to the stuck-aircraft check. BAGGAGE_RECLAIM and
                // CANCELLED are deleted after their periods, and every other state ends this
                // flight's turn.
                switch (internalData.normalisedArrivalState)
                {
                    case NORMALISED_ARRIVAL_STATE.BAGGAGE_RECLAIM:
                        // Example: terminationTimeA 7000 with baggageReclaimPeriod 900 gives
                        // deletion after 7900.
                        long removeTime = internalData.terminationTimeA + _liveSettings.baggageReclaimPeriod;
                        if (_simTime.absoluteTime > removeTime)
                        {
                            // Probably missed this airport - delete.
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: Deleting baggage reclaim flight #{0}#.", fsObjectId);
                            ProcessAIMovementDeletion(fsObjectId, OBJECT_DELETE_REQUESTOR.STB_CLIENT);
                        }
                        continue;

                    case NORMALISED_ARRIVAL_STATE.CANCELLED:
                        long terminationTime = internalData.terminationTimeA + _liveSettings.terminatedFlightPeriod;
                        if (_simTime.absoluteTime > terminationTime) // Since this flight is diverted it won't use white tyres.
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: Deleting diverted flight #{0}#.", fsObjectId);
                            ProcessAIMovementDeletion(fsObjectId, OBJECT_DELETE_REQUESTOR.STB_CLIENT);
                        }
                        continue;

                    case NORMALISED_ARRIVAL_STATE.LANDED:
                        break;

                    default:
                        continue;
                }

                
                // Aircraft not parked at their gate.

                if (internalData.fsState.Equals("postflight support") && _liveSettings.recoverStuckAircraft && (fsObjectId != UserAircraft.simObjectId))
                {
                    // A slew is tried once, after arrivalSlewPeriod past postFlightTimeA. On every
                    // other tick the else branch checks arrivalWarpPeriod. Example:
                    // postFlightTimeA 8000 with slew 60 and warp 300 slews after 8060 and warps
                    // after 8300. If the warp period were shorter than the slew period, the warp
                    // would come first.
                    long timePostFlight = internalData.postFlightTimeA + _config.arrivalSlewPeriod;
                    if ((internalData.slewAppliedForPost == false) && (_simTime.absoluteTime > timePostFlight))
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepFlights: AI #{0}# stuck in postflight; attempting slew.", fsObjectId);
                        ToggleSlew(fsObjectId, flight);
                        internalData.slewAppliedForPost = true;
                    }
                    else
                    {
                        long timePostFlight2 = internalData.postFlightTimeA + _config.arrivalWarpPeriod;
                        if (_simTime.absoluteTime > timePostFlight2) WarpToParking(flight, fsObjectId, WARP_TO_PARKING_REASON.STOPPED_RESPONDING);
                    }
                }
            }

            // Broker cleanup runs only when there are associations to check.
            if (_stbAiBroker.Count > 0) HousekeepStbAiBroker();
        }

        /// <summary>
        /// Drops broker associations whose deleteByAbsTime has passed, using a strict comparison.
        /// The keys are collected first and removed after the loop, so the dictionary is never
        /// changed while it is being enumerated. The list is created only when the first expired
        /// entry is found.
        /// </summary>
        private void HousekeepStbAiBroker()
        {
            List<uint> cleanupList = null;

            foreach (var sbfPair in _stbAiBroker)
            {
                if (_simTime.absoluteTime > sbfPair.Value.deleteByAbsTime)
                {
                    if (cleanupList == null) cleanupList = new List<uint>();
                    cleanupList.Add(sbfPair.Key);
                }
            }

            if (cleanupList != null)
            {
                foreach (uint oid in cleanupList)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HousekeepStbAiBroker: Removed expired flight assoication for object {0}", oid);
                    _stbAiBroker.Remove(oid);
                }
            }

        }
    }
}
