/*
 * Keeps the flight board's AI data table and the dictionary of schedule-to-object associations in
 * step as AI aircraft are added, removed, renumbered or warped to parking. AddFlight, RemoveFlight
 * and ChangeObjectId edit rows of _aiDataTable and pass schedule ownership through
 * CreateScheduleAssociation and DeleteScheduleAssociation, which allow one simulator object per
 * schedule id. The two separation checks query the same table for aircraft approaching the same
 * runway and pass a too-close aircraft to WarpToParking. WarpToParking deletes that aircraft and,
 * for BGL flights, queues a parked replacement through the STB AI broker. Helpers estimate
 * preboard time, count arrivals and departures per airport, build flight codes and fill row fields
 * from the state an aircraft is in when first seen.
 */
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using static PELRENIX.STB.Utilities.FlightIdRange;
using static PELRENIX.STB.Utilities.FsTime;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;
using static PELRENIX.Simulator.Objects.Airline;
using CONFIGURATION_DATA = PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA;

using Timer = System.Threading.Timer;


namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// Picks a random preboard time before departure, with a window that grows with the
        /// distance between the two airports. For example, at a distance of 800 (mid haul) with a
        /// preboardPeriod of 600, the offset is drawn from about 1800 to 2700, so a departure at
        /// 100000 preboards at roughly 97300 to 98200.
        /// </summary>
        private long CalcPreboardAbsTime(uint fsObjectId, SCHEDULE_TYPE schedType, long departureAbsTime,
                                         Airport depAirport, Airport arrAirport)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> STBClient.CalcPreboardAbsTime() AI:#{0}#, depTime:{1}, sched:{2}, depAirport:{3}, arrAirport:{4}", fsObjectId, departureAbsTime, schedType, depAirport, arrAirport);

            int preboardOffsetLowerBracket, preboardOffsetUpperBracket;
            // Only this distance is used to pick a bracket. The thresholds 500 and 1500 are
            // compared in whatever unit GetDistance returns.
            Double distance = arrAirport.GetDistance(depAirport.latitude, depAirport.longitude);
            if (distance < 500d) // Considered as short haul
            {
                // Each bracket is a fixed base window shifted by the configured preboard period,
                // so changing the configuration moves all three bands together.
                preboardOffsetLowerBracket = 900 + _config.preboardPeriod;
                preboardOffsetUpperBracket = 1800 + _config.preboardPeriod;
            }
            else if (distance < 1500d)  // Considered as mid haul
            {
                preboardOffsetLowerBracket = 1200 + _config.preboardPeriod;
                preboardOffsetUpperBracket = 2100 + _config.preboardPeriod;
            }
            else // Must be long haul
            {
                preboardOffsetLowerBracket = 1500 + _config.preboardPeriod;
                preboardOffsetUpperBracket = 3000 + _config.preboardPeriod;
            }
            // The offset is subtracted from the departure time, so a larger draw gives an earlier
            // preboard.
            int preboardOffset = RandomNumbers.generator.Next(preboardOffsetLowerBracket, preboardOffsetUpperBracket);
            long preboardAbsTime = departureAbsTime - preboardOffset;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< STBClient.CalcPreboardAbsTime() AI:#{0}, preboard time is:{1}", fsObjectId, preboardAbsTime);

            return preboardAbsTime;
        }

        /// <summary>
        /// Adds a row to the board and, when asked, claims the flight's schedule plan for this
        /// object. If another object already holds the plan, the new flight is marked as its
        /// duplicate.
        /// </summary>
        private void AddFlight(uint fsObjectId, DataRow flight, Boolean createAssociation)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> AddFlight: Adding AI #{0}# to the board.", fsObjectId);

            // Airport counts are raised for every added row, whether or not an association is
            // created.
            IncreaseAirportCounts(flight);
            _aiDataTable.Rows.Add(flight);

            if (createAssociation == false)
            {    
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< AddFlight: createAssociation false.");
            }
            else
            {
                // The schedule details are read from the row's internal-details column, which
                // stores an InternalData object.
                InternalData internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                // A scheduleId of 0 means no schedule plan, so there is nothing to associate.
                if (internalData.scheduleId == 0)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< AddFlight: no schedule plan.");                
                }
                else if (_scheduleAssociations.ContainsKey(internalData.scheduleId))
                {
                    // The first object to claim a schedule keeps it. The newcomer records that
                    // owner's id and gives up its own scheduleId, so it no longer claims the plan
                    // when it is later removed or renumbered.
                    internalData.scheduleDuplicateOf = _scheduleAssociations[internalData.scheduleId];
                    internalData.scheduleId = 0;
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< AddFlight: Schedule {0} is already materialised in AI #{1}# while adding flight #{2}#.  The latter is marked as a schedule duplicate.", 
                                          internalData.scheduleId, internalData.scheduleDuplicateOf, fsObjectId);
                }
                else
                {
                    // First claim on this schedule: the object becomes its owner in
                    // _scheduleAssociations.
                    CreateScheduleAssociation(internalData.scheduleId, fsObjectId);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< AddFlight");                
                }
            }
        }

        /// <summary>
        /// Removes a flight's row from the board while keeping both views' scroll positions,
        /// adjusts the not-in-service count, and releases the schedule association only when this
        /// object really owns it.
        /// </summary>
        private void RemoveFlight(uint fsObjectId, DataRow flight, InternalData intData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoveFlight: Removing flight" +
                                                  " #{0}# from the board.",
                                  fsObjectId);

            // A null row ends the call before any count or association is touched.
            if (flight == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< RemoveFlight: SPOT Null Flight");
                return;
            }

            // The id stays 0 for schedule types other than BGL and UT2, so those flights never
            // release an association.
            uint schedId = 0;
            if (intData.scheduleType == SCHEDULE_TYPE.BGL)
            {
                schedId = intData.scheduleId;
                // The else below pairs with the inner if. It logs the duplicate case only when
                // schedId is 0 and verbose tracing is on.
                if (schedId == 0  && TraceLogEx.traceSwitch.TraceVerbose)
                    if (intData.scheduleDuplicateOf == 0)
                        TraceLogEx.Write("RemoveFlight: SPOT BGL AI #{0}# does not have a schedule plan.", fsObjectId);
                    else 
                        TraceLogEx.Write("RemoveFlight: BGL AI #{0}# does not have a schedule plan because it is a duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf);
            }
            else if (intData.scheduleType == SCHEDULE_TYPE.UT2)
            {
                // A UT2_DB_ID of -1 only suppresses the trace below. schedId is still taken from
                // the internal data.
                int visibility = (int)flight[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID];
                
                schedId = intData.scheduleId;
                if (visibility != -1 && schedId == 0 && TraceLogEx.traceSwitch.TraceVerbose)
                    if (intData.scheduleDuplicateOf == 0)
                        TraceLogEx.Write("RemoveFlight: SPOT UT2 AI #{0}# does not have a schedule plan.", fsObjectId);
                    else
                        TraceLogEx.Write("RemoveFlight: UT2 AI #{0}# does not have a schedule plan because it is a duplicate of #{1}#.", fsObjectId, intData.scheduleDuplicateOf);
            }

            // The scroll positions of the upper and lower views are recorded before the row is
            // removed and restored after. Without this, deleting a row could shift what each view
            // shows.
            ScrollManagers scrollManagers = new ScrollManagers(new DeleteScrollManager(_upperView),
                                                               new DeleteScrollManager(_lowerView));
            scrollManagers.RecordScrollPosition();
            _aiDataTable.Rows.Remove(flight);
            scrollManagers.RecoverScrollPosition();

            // With scroll bars off the board is paged, so the page summary is rebuilt to reflect
            // the smaller row count.
            if (!_liveSettings.areScrollBarsEnabled)
                UpdatePageSummary();

            // Only OTHER flights count as not in service, so only their removal lowers that
            // counter.
            if (intData.scheduleType == SCHEDULE_TYPE.OTHER)
                _notInService--;

            switch (schedId)
            {
                // Flights without a schedule id, including duplicates that gave theirs up in
                // AddFlight, have nothing to release.
                case 0:
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< RemoveFlight: schedId 0, scheduleDuplicateOf #{0}#, no schedule association to remove.", intData.scheduleDuplicateOf);
                    break;
                default:
                    // Object ids from 3,000,000,000 to 3,999,999,999 are traced as predicted
                    // flights and leave the association in place.
                    if (fsObjectId >= 3000000000u && fsObjectId <= 3999999999u)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("< RemoveFlight: predicted, no schedule association to remove.");
                    }
                    else if (intData.scheduleDuplicateOf != 0)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("< RemoveFlight: schedule duplicate of {0}, no schedule association to remove.", intData.scheduleDuplicateOf);
                    }
                    else
                    {
                        // DeleteScheduleAssociation re-checks that this object is the recorded
                        // owner before removing anything.
                        DeleteScheduleAssociation(schedId, fsObjectId);
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("< RemoveFlight.");
                    }
                    break;
            }
        }

        /// <summary>
        /// Renumbers a board row to a new simulator object id and moves its schedule association to
        /// the new id.
        /// </summary>
        private void ChangeObjectId(DataRow flight, uint oldFsObjectId, uint newFsObjectId, Boolean hasScheduleAssociation)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("ChangeObjectId: Changing AI #{0}# to #{1}#.", oldFsObjectId, newFsObjectId);

            if (flight == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ChangeObjectId: SPOT Null Flight");
                return;
            }

            // Writes the new id into the FS_OBJECT_ID column, which is also the key used by
            // Rows.Find elsewhere in this file.
            flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = newFsObjectId;
            InternalData intData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            if (intData.scheduleId == 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ChangeObjectId: #{0}# does not have a schedule plan.", oldFsObjectId);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ChangeObjectId: Updating schedule plan association {0} from AI #{1}# to AI #{2}#", intData.scheduleId, oldFsObjectId, newFsObjectId);
                
                // The old entry must be deleted first. CreateScheduleAssociation never overwrites,
                // so if the old id still held the schedule, the new id would not be recorded. The
                // delete removes the entry only if the old id really owns it.
                if (hasScheduleAssociation)
                    DeleteScheduleAssociation(intData.scheduleId, oldFsObjectId);
                
                CreateScheduleAssociation(intData.scheduleId, newFsObjectId);
            }
        }

        /// <summary>
        /// Records which object owns a schedule plan. If the schedule already has an owner, the
        /// existing entry is kept and the call only traces, so the first claimant always wins.
        /// </summary>
        private void CreateScheduleAssociation(uint schedId, uint fsObjectId)
        {
            if (_scheduleAssociations.ContainsKey(schedId))
            {
                uint aiId = _scheduleAssociations[schedId];
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CreateScheduleAssociation: SPOT Schedule id {0} is already associated with AI #{1}# while tryin to add AI #{2}#, the latter may be a duplicate of the former.", schedId, aiId, fsObjectId);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CreateScheduleAssociation Associating schedule plan {0} to AI #{1}#.", schedId, fsObjectId);

                _scheduleAssociations.Add(schedId, fsObjectId);
            }
        }

        /// <summary>
        /// Releases a schedule plan only when the recorded owner equals the expected object. A
        /// stale or mistaken call leaves another object's ownership untouched, and a missing key is
        /// only traced.
        /// </summary>
        private void DeleteScheduleAssociation(uint schedId, uint expectedFsObjectId)
        {
            if (!_scheduleAssociations.ContainsKey(schedId))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("DeleteScheduleAssociation: SPOT Schedule Plan {0} does not have an AI associated with it.", schedId);
            }
            else
            {
                uint actualFsObjectId = _scheduleAssociations[schedId];
                if (actualFsObjectId != expectedFsObjectId) 
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("DeleteScheduleAssociation: SPOT Schedule plan {0} is associated with #{1}# when it should be associated with #{2}#.  The assoication is not deleted.", schedId, actualFsObjectId, expectedFsObjectId);
                }
                else 
                {
                    _scheduleAssociations.Remove(schedId);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("DeleteScheduleAssociation: Removed association between schedule plan {0} and AI #{1}#.", schedId, expectedFsObjectId);
                }
            }
        }

        /// <summary>
        /// Counts flights arriving at an airport, plus one if the user's aircraft is also bound
        /// there.
        /// </summary>
        private int CalculateArrivalCount(String icao)
        {
            // Builds a DataTable.Select filter such as ARRIVAL_AIRPORT_ICAO='ABCD' AND
            // FS_OBJECT_ID>=1 AND FS_OBJECT_ID<=2999999999.
            StringBuilder expr = new StringBuilder();
            expr.Append(AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO.ToString());
            expr.Append("='");
            expr.Append(icao);
            expr.Append("' AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString());
            expr.Append(">=");
            expr.Append(1u);
            expr.Append(" AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString());
            expr.Append("<=");
            // The upper bound leaves out object id 0 and the 3,000,000,000-and-up range that
            // RemoveFlight traces as predicted flights.
            expr.Append(2999999999u);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("CalculateArrivalCount: Using select statement {0}.", expr);

            DataRow[] flights = _aiDataTable.Select(expr.ToString());

            int count = flights.Length;
            // The user aircraft is not a row in the table, so it is added by hand when its arrival
            // airport matches.
            if (_userAircraft.ArrivalAirport != null && _userAircraft.ArrivalAirport.icaoCode == icao)
                count++;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("CalculateArrivalCount: {0} arrivals at {1}.", count, icao);
            
            return count;
        }

        /// <summary>
        /// Counts flights departing from an airport, using the same object-id range as
        /// CalculateArrivalCount, plus one for the user's aircraft when its departure airport
        /// matches.
        /// </summary>
        private int CalculateDepartureCount(String icao)
        {
            StringBuilder expr = new StringBuilder();
            expr.Append(AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO.ToString());
            expr.Append("='");
            expr.Append(icao);
            expr.Append("' AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString());
            expr.Append(">=");
            expr.Append(1u);
            expr.Append(" AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString());
            expr.Append("<=");
            expr.Append(2999999999u);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("CalculateDepartureCount: Using select statement {0}.", expr);

            DataRow[] flights = _aiDataTable.Select(expr.ToString());

            int count = flights.Length;
            if (_userAircraft.DepartureAirport != null && _userAircraft.DepartureAirport.icaoCode == icao)
                count++;
            
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("CalculateDepartureCount: {0} departures at {1}.", count, icao);
            
            return count;
        }

        /// <summary>
        /// Builds a one-line description of a flight for messages, for example "Airline 123 (B738)
        /// ABCD Name to EFGH Name (Simulator Object ID #42#)". A null row gives "Unknown".
        /// </summary>
        public string FormatFlightDescription(DataRow flight)
        {
            if (flight == null)
                return "Unknown";

            StringBuilder builder = new StringBuilder();
            // StringBuilder.Append(object) calls ToString, so a DBNull column adds an empty string
            // rather than failing.
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]);
            builder.Append(" ");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]);
            builder.Append(" (");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]);
            builder.Append(") ");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]);
            builder.Append(" ");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]);
            builder.Append(" to ");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
            builder.Append(" ");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]);
            builder.Append(" (Simulator Object ID #");
            builder.Append(flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);
            builder.Append("#)");
            return builder.ToString();
        }

        /// <summary>
        /// Checks one approaching flight against every other flight still airborne toward the same
        /// runway and nearer the airport. If any is within the minimum separation, this flight (the
        /// one further out) is warped to parking.
        /// </summary>
        private void EnforceApproachSeparation(DataRow thisFlight, String arrivalICAO, uint fsObjectId, double arrivalDistance)
        {
            Stopwatch stopwatch = null;
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
            }

            // The filter keeps rows for the same airport and runway that have no arrival parking
            // yet and a smaller distance to the airport. The row itself is excluded by its object
            // id.
            StringBuilder expr = new StringBuilder();
            expr.Append(AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO.ToString());
            expr.Append("='");
            expr.Append(arrivalICAO);
            expr.Append("' AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY.ToString());
            expr.Append("='");
            expr.Append(thisFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY]);
            expr.Append("' AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING.ToString());
            expr.Append(" IS NULL AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE.ToString());
            expr.Append("<");
            // The distance is formatted with the invariant culture so the filter always uses a '.'
            // decimal point, whatever the user's locale.
            expr.Append(arrivalDistance.ToString(CultureInfo.InvariantCulture));
            expr.Append(" AND ");
            expr.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString());
            expr.Append("<>");
            expr.Append(fsObjectId);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("EnforceApproachSeparation: Using select statement {0}.", expr);

            DataRow[] flights = _aiDataTable.Select(expr.ToString());

            foreach(DataRow otherFlight in flights) 
            {
                // this is approximate close enough given the bounding box and in-flight check
                double distance = Math.Abs(arrivalDistance - (double)otherFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE]);
                // The gap is the difference between the two distances to the airport. For example,
                // 12.0 and 9.5 give 2.5, which is below a minimum of 3 and triggers the warp.
                if (distance < _liveSettings.minimumSeparation)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("AI objects #{0}# and #{1}# are closer than minimum sepearation {2}nm on approach to {3}  Deleting #{1}#.", 
                                         (uint)otherFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], fsObjectId, distance, arrivalICAO);
                    WarpToParking(thisFlight, fsObjectId, WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION);
                    // One violation is enough. After the warp the flight has been deleted, so the
                    // remaining candidates are not checked.
                    break;
                }
                else if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("AI objects #{0}# and #{1}# have minimum sepearation {2}nm on approach to {3}.", fsObjectId, otherFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], distance, arrivalICAO);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                stopwatch.Stop();
                TraceLogEx.Write("EnforceApproachSeparation: Selected {0} candidates out of {1} total rows in {2} elapsed.", flights.Length, _aiDataTable.Rows.Count, stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Checks an arriving AI against landed aircraft on the same runway, using the arriving
        /// aircraft's reported position and each landed aircraft's stored coordinates. If any is
        /// closer than the minimum separation, the arriving aircraft is warped to parking.
        /// </summary>
        private void EnforceAiApproachSeparation(uint arrivingObjectID, AI_EVENT_DATA_GROUP arrivingFlightdata)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("EnforceApproachSeparation for #{0}#.", arrivingObjectID);

            Stopwatch stopwatch = null;
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
            }


            // The row is found by primary key, which is the simulator object id.
            DataRow arrivingFlight = _aiDataTable.Rows.Find(arrivingObjectID);
            String arrivalAirportICAO = (String)arrivingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            double arrivalDistance =  (double)arrivingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE];

            // Without an assigned runway there is nothing to compare against, so the check ends.
            if (arrivingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] == System.DBNull.Value)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("EnforceApproachSeparation: No runway for arriving aircraft #{0}#.", arrivingObjectID);            
                return;
            }
            String arrivalRunway = (String)arrivingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];

            // Select() with no filter returns every row, so the conditions below are tested in
            // code for each one.
            DataRow[] flights = _aiDataTable.Select();

            foreach(DataRow flight in flights) 
            {
                InternalData fiData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

                // A row with a DBNull runway or airport never equals the arriving flight's
                // strings, so it is skipped.
                if (fiData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDED) && 
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO].Equals(arrivalAirportICAO) &&
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY].Equals(arrivalRunway) &&
                    (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] != arrivingObjectID &&
                    (double)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] < arrivalDistance) 
                {
                    // This is the distance between the two actual positions, unlike the
                    // distance-to-airport difference used in EnforceApproachSeparation.
                    double distance = Coordinates.CalculateDistance(arrivingFlightdata.latitude, arrivingFlightdata.longitude, 
                                                                    fiData.coordinates.latitude, fiData.coordinates.longitude);
                    if (distance < _liveSettings.minimumSeparation)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("AI objects #{0}# and #{1}# and closer than minimum sepearation {2}nm on approach to {3}  Deleting {0}.", 
                                arrivingObjectID, flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], distance, flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
                        WarpToParking(arrivingFlight, arrivingObjectID, WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION);
                        break;
                    }
                    else if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("AI objects #{0}# and #{1}# have minimum sepearation {2}nm on approach to {3}.", 
                            arrivingObjectID, flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], distance, flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                stopwatch.Stop();
                TraceLogEx.Write("EnforceApproachSeparation: {0} elapsed.", stopwatch.Elapsed);
            }
        }

        /// <summary>
        /// Removes an AI from the simulator for the given reason, tells the user, and for BGL
        /// flights queues a replacement parked at the arrival airport. The replacement is tracked
        /// by the STB AI broker.
        /// </summary>
        private void WarpToParking(DataRow flight, uint fsObjectId, WARP_TO_PARKING_REASON reason)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> WarpToParking: Object #{0}# is warped to the gate due to {1}", fsObjectId, reason);

            InternalData intData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // A second warp of a BGL flight is refused with an error dialogue. Other schedule
            // types have no such check.
            if (intData.scheduleType == SCHEDULE_TYPE.BGL && intData.deletedByFlightControl)
            {
                Language.Dialogue(String.Format("Error: Aircraft {0} has already been moved to arrival stand.", fsObjectId), Language.MsgSeverity.Error, this);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< WarpToParking already requested.");
                return;
            }
            
            // The flag is set before the delete so that a repeat request for a BGL flight is
            // caught by the check above.
            intData.deletedByFlightControl = true;
            
            // Each optional column is read only when it is not DBNull. A null is passed on as a
            // missing insertion in the message.
            String callsign = null;
            if (flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] != DBNull.Value)
                callsign = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            String aircraftType = null;
            if (flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] != DBNull.Value)
                aircraftType = (String)flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
            String flightNumber = null;
            if (flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] != DBNull.Value)
                flightNumber = (String)flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
            
            String arrivalAirport = null, arrivalAirportName = null;
            if (flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value)
            {
                arrivalAirport = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                arrivalAirportName = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION];
            }

            // The insertions must stay in this order (local time, callsign, flight number, type,
            // arrival airport name) because the message templates fill them by position.
            String[] insertionsExcludingNonBgl = { _simLocalTimeHHMM, callsign, flightNumber, aircraftType, arrivalAirportName };
            Language.STRING_KEYS nlsReplacementMsg = 0;
            switch (reason)
            {
                case WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION:
                    // Airspace and go-around reasons have separate texts for BGL and other
                    // flights. The other reasons share one text.
                    if (intData.scheduleType == SCHEDULE_TYPE.BGL)
                        nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_AIRSPACE__SKD;
                    else
                        nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_AIRSPACE__NON_SKD;
                    break;
                case WARP_TO_PARKING_REASON.AIRSPACE_VIOLATION_USER:
                    if (intData.scheduleType == SCHEDULE_TYPE.BGL)
                        nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_AIRSPACE_USER__SKD;
                    else
                        nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_AIRSPACE_USER__NON_SKD;
                    break;
                case WARP_TO_PARKING_REASON.TOO_MANY_GO_AROUNDS:
                    if (intData.scheduleType == SCHEDULE_TYPE.BGL)
                        nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_MAX_GO_AROUNDS__SKD;
                    else
                        nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_MAX_GO_AROUNDS__NON_SKD;
                    break;
                case WARP_TO_PARKING_REASON.TAXI_IN_DEADLOCK:
                    nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_TAXI_IN_DEADLOCK;
                    break;
                case WARP_TO_PARKING_REASON.USER_REQUESTED:
                    nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_GROUND_CONTROL_SELECT_GATE;
                    break;
                case WARP_TO_PARKING_REASON.STOPPED_RESPONDING:
                    nlsReplacementMsg = Language.STRING_KEYS.WARP_TO_PARKING_FS9_AI_NOT_RESPONDING;
                    break;
                default:
                    // An unknown reason throws before DeleteAI, so nothing is removed or shown in
                    // that case.
                    throw new InvalidOperationException(String.Format("Unknown Warp type: {0}", reason));
            }

            DisplayBoxMessage(Language.GetNLSText(nlsReplacementMsg, insertionsExcludingNonBgl));

            DeleteAI(fsObjectId);

            // Only BGL flights get a replacement, so the rest stop after the delete.
            if (intData.scheduleType != SCHEDULE_TYPE.BGL)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< WarpToParking(): Non BGL flight #{0}# is not replaced by an STB operated AI.", fsObjectId);
                return;
            }

            // A flight that is itself a replacement is not replaced again, so one flight cannot
            // start a chain of replacements.
            if (intData.stbOperatedFlight != 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< WarpToParking(): STB Operated Flight #{0}# is not replaced by another STB operated AI.", fsObjectId);
                return;
            }
 
            // A null result means no replacement record could be built. The original has already
            // been deleted by this point.
            DataRow replacedFlight = CreateWarpReplacement(fsObjectId, flight, intData);
            if (replacedFlight == null) 
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< WarpToParking: Unable to create replacement flight record.");
                return;
            }

            // The replacement row takes over the deleted object's id until the new parked AI is
            // created.
            replacedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;

            // The StbOperatedFlight is given the current sim time plus 600 seconds.
            StbOperatedFlight stbFlight = new StbOperatedFlight(replacedFlight, _simTime.absoluteTime + 600); // 600s = 10 minutes
            uint stbRequestId = _stbAiRequestIdFactory.Vend();
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("WarpToParking: stbAiRequestIdFactory generated request ID {0} for warped AI flight #{1}#.", stbRequestId, fsObjectId);

            // The broker entry is keyed by the same request id that is passed to CreateFsParkedAi
            // as the enum value, which links the creation request to this replacement record.
            _stbAiBroker.Add(stbRequestId, stbFlight);
            STB_CREATED_AI createId = (STB_CREATED_AI)Enum.ToObject(typeof(STB_CREATED_AI), stbRequestId);


            CreateFsParkedAi(createId, (String)flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE],
                             (String)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID], arrivalAirport);
            
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< WarpToParking");
        }

        /// <summary>
        /// Applies a flight number reported by the simulator to a BGL passenger or cargo flight,
        /// rebuilding the displayed flight code from the airline's IATA code.
        /// </summary>
        protected void FSFlightNumber(uint fsObjectId, String flightNumber)
        {
            // Find flight 
            DataRow flight = _aiDataTable.Rows.Find(fsObjectId);
            InternalData intData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // Assumed scheduled flights. 
            // Only update if TB has not already retrieved the flight number
            // UT2 and STB supplied flight numbers are ignored.
            if (intData.fsFlightNumber != flightNumber && flightNumber != "" && intData.scheduleType == SCHEDULE_TYPE.BGL &&
                (intData.flightType.Equals(FLIGHT_TYPE.PASSENGER) || intData.flightType.Equals(FLIGHT_TYPE.CARGO)))
            {
                // The code is built from the ATC airline name, so the airline database is searched
                // by that name.
                String newFlightNumber = MakeFlightCode((string)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME], intData.flightType, flightNumber);
                flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = (Object)newFlightNumber;
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("FSFlightNumber: SPOT flight number TB:{0}, Sim:{1}, Object:#{2}#", intData.fsFlightNumber, flightNumber, fsObjectId);
                // Storing the raw number makes a later report of the same number fail the
                // inequality test, so the code is rebuilt only when the number actually changes.
                intData.fsFlightNumber = flightNumber;
            }
        }
        private String MakeFlightCode(string airline, FLIGHT_TYPE flightType, string flightNumber)
        {
            return MakeFlightCode(airline, flightType, flightNumber, null);
        }
        /// <summary>
        /// Builds a flight code from an IATA code and a number. The IATA code is taken from the
        /// override if one is given, otherwise from the airline database entry for the airline
        /// name, or left empty when there is no entry. The result is folded to upper case if the
        /// live settings ask for it.
        /// </summary>
        private String MakeFlightCode(string airline, FLIGHT_TYPE flightType, string flightNumber, String iataOverride)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("MakeFlightCode: airline {0}, flightType:{1}, flightNumber:{2}, IATAOverride:{3}",
                                    airline, flightType, flightNumber, iataOverride);

            String iataCode = "";
            if (iataOverride == null)
            {
                CONFIGURATION_DATA data;
                if (_airlineDatabase.TryGetValue(airline, out data))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("MakeFlightCode: AirlineData:{0}", airline);
                    iataCode = data.iataCode;
                }
                else if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("MakeFlightCode: No entry in airline database.");
            }
            else
            {
                iataCode = iataOverride;
            }

            String result;
            if (_liveSettings.foldToUpperCase)
                result = FormatFlightCode(flightType, iataCode, flightNumber).ToUpper();
            else
                result = FormatFlightCode(flightType, iataCode, flightNumber);
            return result;
        }

        /// <summary>
        /// Fills row columns and internal fields from the simulator state an aircraft is in when
        /// first seen. Each state sets only the fields that should already be known by that point.
        /// Any time set here is the current sim time, since the real time of the earlier event is
        /// not available.
        /// </summary>
        private void InterpretIntitialAircraftState(DataRow flight, ref AI_FIXED_DATA_GROUP fsData, InternalData internalData)
        {
            switch (fsData.fsState)
            {
                case "sleep":
                case "flt plan":
                case "clearance":
                case "push back 1":
                case "push back 2":
                    // Before departure the aircraft's current parking spot is written into the
                    // ARRIVAL_PARKING column.
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = NormalizeParkingData(fsData.parking);
                    break;

                case "preflight support":
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = NormalizeParkingData(fsData.parking);
                    internalData.preFlightTimeA = _simTime.absoluteTime;
                    break;

                case "pre taxi out":
                case "startup":
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = NormalizeParkingData(fsData.parking);
                    flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = fsData.runway;
                    // The runway is stored both as text in the row and as a runway object resolved
                    // from the row's departure airport.
                    internalData.departureRunway = GetDepartureRunwayObject(flight, fsData.runway);
                    break;

                case "taxi out":
                case "takeoff 1":
                    flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = fsData.runway;
                    internalData.departureRunway = GetDepartureRunwayObject(flight, fsData.runway);
                    break;

                case "takeoff 2":
                    flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = fsData.runway;
                    internalData.departureRunway = GetDepartureRunwayObject(flight, fsData.runway);
                    // Once airborne or later, the departure time is taken as now. Landed states
                    // also set the landing time, and postflight sets the postflight time.
                    internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
                    break;

                case "enroute":
                case "pattern":
                case "go around":
                    internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
                    break;

                case "landing":
                case "rollout":
                    // Landing and rollout set the arrival runway, but no parking yet.
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = fsData.runway; ;
                    internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
                    internalData.arrivalRunway = GetArrivalRunwayObject(flight, fsData.runway);
                    break;

                case "taxi in":
                case "shutdown":
                    String parking = NormalizeParkingData(fsData.parking);
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = parking; ;
                    // The parking text is stored in the row, and the parking object is resolved
                    // from it.
                    internalData.arrivalParking = GetArrivalParkingObject(flight, parking);
                    internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
                    internalData.landedAtTimeA = (ulong)_simTime.absoluteTime;
                    break;

                case "postflight support":
                    // The parking variable declared in the taxi in case is in scope for the whole
                    // switch block, so it is reused here without a new declaration.
                    parking = NormalizeParkingData(fsData.parking);
                    flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = parking; ;
                    internalData.arrivalParking = GetArrivalParkingObject(flight, parking);
                    internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
                    internalData.landedAtTimeA = (ulong)_simTime.absoluteTime;
                    internalData.postFlightTimeA = _simTime.absoluteTime;
                    break;

                default:
                    // Unlisted states change nothing and are only traced.
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("InterpretInitialAircraftState: SPOT Received Parking data {0} for aircraft #{1}# in state {2}.", fsData.parking, (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID], fsData.fsState);
                    break;
            }
        }
    }
}
