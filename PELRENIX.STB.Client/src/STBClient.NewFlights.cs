/**
*************************************************************************

 * Module Synopsis: 

 * This module implements the STB Messaging interface in the form
 * of a Windows Form
 *
*************************************************************************
*/

using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.Simulator;
using PELRENIX.Simulator.Objects;

using Utilities = PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : System.Windows.Forms.Form
    {
        #region Interface to FS

        /*****************************************************************
         *FSStbOperatedArrivalGate
         *
         * Invoked to allow the client to action a change of parking
         * gate on the arrival of an STB-Operated Replacement Flight.
         *
         *****************************************************************/
        protected void FsStbOperatedArrivalGate( uint stbFlightId, string parking )
        {
            // Runs when the simulator reports a parking gate for an STB-operated replacement
            // flight. The gate is normalised once and the same value is written to two rows: the
            // replacement's departure parking and, when there is one, the arrival parking of the
            // flight it replaces. Trace output only appears when the verbose trace switch is on.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "> FsStbOperatedArrivalGate:  STB flight #{0}#, departure gate {1}.", stbFlightId, parking );

            // The AI table is keyed by simulator object ID, so the STB flight ID is looked up
            // directly as a primary key. An unknown ID throws instead of being ignored, so the
            // caller must only pass IDs that are already in the table.
            DataRow replacement = _aiDataTable.Rows.Find( stbFlightId );
            if (replacement == null)
                throw new ArgumentException( string.Format( "FsStbOperatedArrivalGate:  Could not located STB AI #{0}#.", stbFlightId ) );

            // Update data for the replacement flight.

            parking = NormalizeParkingData( parking );

            // The normalised gate is stored as the replacement's departure parking. This happens
            // before the display-mode check, so the replacement row is updated in every mode.
            replacement[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = parking; // STBOperatedArrivalGate

            // Now update the GATE data for the operated flight.
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY)
            {
                // In summary display mode, processing stops after the replacement row is updated.
                // The replaced flight's arrival gate is never touched in this mode.
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "< FsStbOperatedArrivalGate: Pilot Mode - no replaced arrival flight.", Array.Empty<object>() );
                return;
            }

            // The internal details object in the row is modified in place. The "replaces" field
            // links the replacement back to the simulator ID of the flight it stands in for.
            var internalData = replacement[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;
            uint operatedFlightId = internalData.replaces;
            // A "replaces" value of zero means the flight stands in for no other flight. It is a
            // normal case, so it returns quietly instead of throwing.
            if (operatedFlightId == 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "< FsStbOperatedArrivalGate: Flight #{0}# is not a replacement for another flight, no previous arrival gate to set.", stbFlightId );
                return;
            }

            // FindReplacedFlight receives both IDs. A null result is treated as a broken link
            // between the two rows and raised as an ArgumentException.
            DataRow operated = FindReplacedFlight( operatedFlightId, stbFlightId );
            if (operated == null)
                throw new ArgumentException( string.Format( "FsStbOperatedArrivalGate: Could not find replaced flight #{0}# data, STB operated AI #{1}#", operatedFlightId, stbFlightId ) );
            // The replaced flight's arrival gate is set to the same normalised gate as the
            // replacement's departure, so both rows show one gate.
            operated[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = parking; // ArrivalGate.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "< FsStbOperatedArrivalGate: replaced flight #{0}# arrivale gate {1}.", operatedFlightId, parking );
        }

        /*****************************************************************
         *FSNewFlightCreated
         *
         * This routine is called whenever we have had a newly 
         * created aircraft put into the FS enviroment
         *
         * Inputs: 
         *           SimObjectID - Object Reference
         *           aircraftData - the flight details of the new aircraft
         *
         *****************************************************************/
        protected void FSNewFlightCreated(uint simObjectId,
                                                 ref PELRENIX.Simulator.Objects.Aircraft.AI_FIXED_DATA_GROUP aiData)
        {
            // Entry point for every AI object the simulator creates. The checks run in a fixed
            // order: the user aircraft, then known STB-operated IDs, then missing schedules, then
            // excluded airports. Only after all of them is the flight counted and subscribed.
            // After that it is either matched to a BGL prediction, used to reactivate a departed
            // flight, or added as a new or duplicate row.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "> FSNewFlightCreated: Received Data for new AI aircraft id:#{0}#, details:{1}", simObjectId, aiData );

            // When the user aircraft's object ID is not yet known, GetValueOrDefault yields 0. The
            // comparison then only matches an object ID of 0.
            if (simObjectId == UserAircraft.simObjectId.GetValueOrDefault())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "< FSNewFlightCreated: Received user aircraft object id {0}, ignoring.", simObjectId );
                return;
            }

            // IDs in this set belong to aircraft injected for STB-operated flights, and they are
            // already tracked elsewhere. Each ID is removed on first sight, so the skip happens
            // once. A later creation with the same ID goes through normal processing.
            if (_stbOperatedFlightIDs.Contains( simObjectId ))
            {
                _stbOperatedFlightIDs.Remove( simObjectId );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "< FSNewFlightCreated: Received STB Operated Flight #{0}#, ignoring. STBOperatedFlightIDs count {1}.", simObjectId, _stbOperatedFlightIDs.Count );
                return;
            }

            /**
             * UT2 does not set currentWeekSchedule so we may have no depatrure airport.
             */
            if (aiData.departureIcao == "")
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "FSNewFlightCreated: Object #{0}# is parked without a schedule (UT2?)", simObjectId );
                // An aircraft with no departure airport is treated as departing from the airport
                // it is currently at. This gives the excluded-airport check and schedule lookup a
                // value to work with.
                aiData.departureIcao = aiData.atIcao;
                // Setting weekDayL to int.MaxValue marks the flight as unschedulable. The schedule
                // and prediction lookup further down is skipped for any flight carrying this
                // value.
                aiData.weekDayL = int.MaxValue;
                _incompleteAI.Add( simObjectId );
            }
            else if (aiData.estArrival == 0 && aiData.estDeparture == 0)
            {
                // UT2 Code: No depature/arrival data means we are enroute without a schedule.
                aiData.weekDayL = int.MaxValue; // treat this as yesterday wont get matched
                // Enroute aircraft with both estimated times at zero are marked like parked ones
                // with no schedule. They are added to the incomplete set and kept out of schedule
                // matching.
                _incompleteAI.Add( simObjectId );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "FSNewFlightCreated: Object #{0}# is enroute without a schedule (UT2?)", simObjectId );
            }

            //Process exluded airports.
            if (string.IsNullOrEmpty( aiData.departureIcao ))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "FSNewFlightCreated: Object #{0}# has null/empty departure airport.  Not subject to excluded airport processing.", simObjectId );
            }
            else
            {
                // A flight leaving an excluded airport returns here. It is therefore never counted
                // in the AI statistics, never subscribed to updates and never added to the table.
                if (_excludedAirports.Contains( aiData.departureIcao ))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write( "< FSNewFlightCreated: Ignoring object #{0}# at excluded airport {1}", simObjectId, aiData.departureIcao );
                    return;
                }
            }

            // Aircraft title can be truncated by ATC data - restore original
            aiData.aircraftTitle = PELRENIX.Simulator.Objects.Aircraft.NormaliseString( aiData.aircraftTitle );
            // The title and airline name are normalised before any row is built.
            // CreateFlightRecord and UpdatePredictedBglFlight both read the restored strings.
            aiData.atcAirlineName = PELRENIX.Simulator.Objects.Aircraft.NormaliseString( aiData.atcAirlineName );

            // The active AI counter only rises for objects that passed every early return above.
            // The user aircraft, STB-operated IDs and excluded airports are never counted.
            _statistics.aiCounter.Increment();
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "FSNewFlightCreated: Simulator ID #{0}#, active AI Aircraft count increased to {1}.", simObjectId, _statistics.aiCounter.GetValue() );

            // Subscribe to updates for this flight.
            SubscribeToAIUpdates( simObjectId );

            // The schedule stays null for flights marked with int.MaxValue.
            // FindScheduleAtSelectedAirport can also set it to a schedule while returning false,
            // when the flight does not touch the selected airport. The association check below
            // sees that case too.
            FlightSchedule aiFlightSched = null;

            // Handle Dpaarture/Arrivals
            if (aiData.weekDayL != int.MaxValue)
            {
                // A prediction is only attempted when a schedule is found at the selected airport.
                // If the prediction row is found, the materialised AI takes it over and no new row
                // is created.
                if (FindScheduleAtSelectedAirport( ref aiData, out aiFlightSched ))
                {
                    if (HandleBglFlightAsPrediction( simObjectId, ref aiData, aiFlightSched ))
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write( "< FSNewFlightCreated:  Updated prediction.", Array.Empty<object>() );
                        // Returning here skips both the reactivation logic and CreateFlightRecord.
                        // The predicted row now carries the new simulator ID instead.
                        return;
                    }
                }
            }
           
            // Zero means the schedule has no associated flight. TryGetValue also leaves the value
            // at 0 when the key is missing, so a failed lookup keeps this meaning.
            var objectIdToCheck = 0u;
            if (aiFlightSched != null)
            {
                // The association maps a schedule ID to the object ID of the flight that already
                // materialised it. Which range that ID falls in decides the branch below.
                if (_scheduleAssociations.TryGetValue( aiFlightSched.id, out objectIdToCheck ))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write( "FSNewFlightCreated: Schedule {0} is already associated with flight #{1}#", aiFlightSched.id, objectIdToCheck );
                }
            }

            /***************************************************************/
            // Code to identify AI objects that are to be reactivated because of
            // the aircraft re-entering the initial area.
            if (objectIdToCheck >= 4000000000u)
            {
                // We are dealing with an STB generate flight that has already departed.
                // Fall through the update of gate assignments.
                DataRow operatedFlight = _aiDataTable.Rows.Find( objectIdToCheck );

                // A missing row for the associated ID is only traced. objectIdToCheck stays
                // nonzero, so the new aircraft is still added further down, as a duplicate.
                if (operatedFlight != null)
                {
                    var intData = operatedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;

                    // Only flights whose departure has ended can be reactivated. Any other state
                    // means two live aircraft share one schedule.
                    switch (intData.normalisedDepartureState)
                    {
                        // These three cases share one body. A departed, terminated or
                        // out-of-bubble departure is brought back as enroute under the newly
                        // created simulator object.
                        case Flights.NORMALISED_DEPARTURE_STATE.DEPARTED:
                        case Flights.NORMALISED_DEPARTURE_STATE.TERMINATED:
                        case Flights.NORMALISED_DEPARTURE_STATE.DEPARTED_FROM_REALITY_BUBBLE:
                            {
                                // Reactivate the flight.
                                intData.initialFsState = "enroute";
                                // The states are reset before ReactivateDeparture runs, because
                                // that method builds the state text and remarks from these fields.
                                intData.fsState = "enroute";
                                intData.normalisedArrivalState = Flights.NORMALISED_ARRIVAL_STATE.SCHEDULED;
                                intData.normalisedDepartureState = Flights.NORMALISED_DEPARTURE_STATE.DEPARTED;
                                // The new simulator ID replaces the old one on the existing row.
                                // The flight keeps its history instead of getting a second record.
                                ReactivateDeparture( objectIdToCheck, simObjectId, operatedFlight, intData );
                                if (TraceLogEx.traceSwitch.TraceVerbose)
                                    TraceLogEx.Write( "< FSNewFlightCreated: Reactivated Departure", Array.Empty<object>() );
                                // Reactivation reuses the old row, so CreateFlightRecord is not
                                // called for this aircraft.
                                return;
                            }
                        // Unexpected states fall out of the switch with objectIdToCheck still set.
                        // The new aircraft is then recorded as a schedule duplicate of the
                        // existing flight.
                        default:
                            if (TraceLogEx.traceSwitch.TraceVerbose)
                                TraceLogEx.Write( "FSNewFlightCreated: SPOT Found an unexpected duplicate for terminated flight #{0}# associated with schedule {1} and new AI #{2}#.", objectIdToCheck, aiFlightSched, simObjectId );
                            break;
                    }
                }
                else
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write( "FSNewFlightCreated: SPOT Could not find flight record for terminated flight simObjectId #{0}# associated with schedule {1} and new AI #{2}#.", objectIdToCheck, aiFlightSched, simObjectId );
                }
            }
            else if (objectIdToCheck >= 1u &&
                        objectIdToCheck <= 2999999999u)
            {
                // This code remissions an active STB operated replacement flight and adds the
                // materialised flight as a duplicate.  Eventually the materialised flight becomes
                // the prediction (BGL created).
                DataRow stbOpFlight = _aiDataTable.Rows.Find( objectIdToCheck );
                // IDs from 1 to 2999999999 are handled as an active STB-operated flight. IDs from
                // 3000000000 to 3999999999 match neither branch and go straight to the duplicate
                // path.
                var intData = stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;

                // Only warp replacements are remissioned. Other STB-operated types keep the
                // association, so the new aircraft is added as a duplicate of them.
                if (intData.stbOperatedFlight == Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT)
                {
                    // Remissioning gives the STB flight a new registration and flight number, and
                    // removes its schedule association. That frees the schedule for the newly
                    // materialised aircraft.
                    RemissionStbOpFlight( objectIdToCheck, stbOpFlight, intData );

                    // The link is reversed here: the existing STB flight now records the new AI as
                    // the one it duplicates.
                    intData.scheduleDuplicateOf = simObjectId;
                    // Clearing this makes the new aircraft go through the primary AddFlight path
                    // below instead of being marked as a duplicate.
                    objectIdToCheck = 0;
                    intData.scheduleId = 0;
                    // An onGround value of zero means airborne. For an airborne aircraft the
                    // estimated departure is moved 600 seconds earlier; for example, an
                    // estDeparture of 3600 becomes 3000.
                    if (aiData.onGround == 0)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write( "FSNewFlightCreated: decrease departure time for stb duplicate #{0}# by 10 minutes.", simObjectId );
                        aiData.estDeparture -= 10 * 60;
                    }
                }
            }
            /***************************************************************/

            // Create a new row to put the aircraft into.
            DataRow flight = CreateFlightRecord( simObjectId, ref aiData, aiFlightSched );

            // Zero means the aircraft has no competing holder of its schedule, either from the
            // start or after a remission. It is added with the flag set to true, unlike the
            // duplicate path below.
            if (objectIdToCheck == 0)
            {
                AddFlight( simObjectId, flight, true );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "< FSNewFlightCreated: Added new flight.", Array.Empty<object>() );
            }
            else
            {
                // A nonzero ID here always came from a successful TryGetValue, so aiFlightSched is
                // set and the dictionary lookup is guaranteed to find the key.
                var addedInternalData = flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;
                addedInternalData.scheduleDuplicateOf = _scheduleAssociations[aiFlightSched.id];
                addedInternalData.scheduleId = 0;
                // The duplicate keeps its own row but has no schedule ID. AddFlight is called with
                // false for this case.
                AddFlight( simObjectId, flight, false );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "< AddFlight: Schedule {0} is already materialised in AI #{1}# while adding flight #{2}#.  The latter is marked as a schedule duplicate.",
                                            aiFlightSched.id, addedInternalData.scheduleDuplicateOf, simObjectId );
            }
        }



        /// <summary>
        /// Makes an existing STB-operated row look like a different flight: the last two
        /// registration characters are randomised, the flight number is raised by 100, and its
        /// schedule association is removed. Each change is pushed to the simulator only when
        /// fsObjectId is nonzero.
        /// </summary>
        private void RemissionStbOpFlight( uint fsObjectId, DataRow flight, Flights.InternalData intData )
        {
            // The ATC ID column holds the registration. It must be a string, or this cast throws.
            var registration = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "> RemissionStbOpFlight: STB AI #{0}#, registration {1}, flight number {2}", fsObjectId, registration, intData.fsFlightNumber );

            // We need to do the following:
            // 1. Recal registraion and flight  numbers.
            // 2. Send to the client.
            // 3. Delete schedule association,

            if (registration.Length > 2)
            {
                // Only the last two characters are randomised. Registrations of two characters or
                // fewer are left unchanged.
                char secondLast = registration[registration.Length - 2];
                // Each character keeps its class. For example "N123" becomes "N1" plus two random
                // digits, and "G-ABCD" keeps "G-AB" and gets two random characters from GetChar.
                secondLast = SpinChar( secondLast );
                var last = registration[registration.Length - 1];
                last = SpinChar( last );
                var sb = new StringBuilder( registration );
                sb[registration.Length - 2] = secondLast;
                sb[registration.Length - 1] = last;
                registration = sb.ToString();
                // The new registration is written to the row first, then sent to the simulator, so
                // both show the same value.
                flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = registration;
                
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "RemissionStbOpFlight: Changed registration to {0}", registration );

                if (fsObjectId != 0)
                    SetFsAiRegistration( fsObjectId, registration );

            }

            // Only purely numeric flight numbers are renumbered. A value such as "12A" fails to
            // parse and keeps both its number and its flight code.
            if (uint.TryParse( intData.fsFlightNumber, out uint fsNumber ))
            {
                var fsAirline = "";
                var fsCode = (string)flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
                // The airline prefix is found with the old number, before it is incremented. For
                // example, code "BA123" with number "123" gives index 2, so the prefix is "BA". If
                // the number is not found, the prefix stays empty.
                var indexOf = fsCode.IndexOf( intData.fsFlightNumber );
                if (indexOf > -1)
                    fsAirline = fsCode.Substring( 0, indexOf );

                // Example: flight number "123" becomes "223", and with prefix "BA" the code is
                // rebuilt by FormatFlightCode for the row's flight type.
                fsNumber += 100;
                intData.fsFlightNumber = fsNumber.ToString();
                
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "RemissionStbOpFlight: Changed flight number to {0}", intData.fsFlightNumber );

                var flightType = (PELRENIX.Simulator.Objects.Aircraft.FLIGHT_TYPE)flight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE];
                flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = FormatFlightCode( flightType, fsAirline, intData.fsFlightNumber );

                if (fsObjectId != 0)
                    SetFsAiFlightNumber( fsObjectId, intData.fsFlightNumber );
            }

            // A scheduleId of zero means no association exists, so there is nothing to delete.
            if (intData.scheduleId != 0)
                DeleteScheduleAssociation( intData.scheduleId, fsObjectId );

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "< RemissionStbOpFlight", Array.Empty<object>() );
        }

        /// <summary>
        /// Returns a random replacement of the same kind: a digit from Next(9) for a digit, a
        /// character from GetChar for a letter. Any other character, such as a hyphen, is returned
        /// unchanged.
        /// </summary>
        private char SpinChar( char value )
        {
            if (char.IsDigit( value ))
            {
                // Next(9) returns an int from 0 to 8. Its first character is the new digit.
                int newDigit = Utilities.RandomNumbers.generator.Next( 9 );
                var asString = newDigit.ToString();
                return asString[0];
            }
            else if (char.IsLetter( value ))
            {
                return Utilities.RandomNumbers.GetChar();
            }

            return value;
        }

        /// <summary>
        /// Attaches the new simulator object to the terminated row. Arrival, deletion and
        /// replacement bookkeeping is cleared, the displayed state and remarks are rebuilt, the
        /// airport counts go up, and the row's object ID is changed from the old ID to the new one.
        /// </summary>
        private void ReactivateDeparture( uint terminatedId, uint fsObjectId, 
                                                DataRow terminatedFlight,
                                                Flights.InternalData intData )
        {
            // Called to move the simulator ID for a terminated flight
            // generated by the departure gui.
            //
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "ReactivateDeparture: Terminated ID {0} reactivated by AI ID #{1}#.", terminatedId, fsObjectId );


            // Reset internal data in the reactivated flight.
            intData.deletedByUser = false;
            // The termination and landing times are reset to zero, which clears their recorded
            // values.
            intData.terminationTimeA = 0L;
            intData.arrivalParking = null;
            intData.arrivalParking = null;
            intData.delayedArrival = false;
            intData.deletedByFlightControl = false;
            intData.deletedByUser = false;
            intData.mimimumSeparationChecked = false;
            intData.landedAtTimeA = 0;
            // The row's links to any replacement flight are cleared in both directions. The
            // reactivated flight stands alone.
            intData.replacedBy = 0;
            intData.replaces = 0;

            // Reset external data for the flight.
            if (_liveSettings.foldToUpperCase)
                terminatedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState( intData.fsState ).ToUpper();
            else
                terminatedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState( intData.fsState );
            // The remarks are rebuilt from the states the caller has just set, so those states
            // must be set before this call.
            SetDepartureRemark( terminatedFlight, intData, intData.normalisedDepartureState );
            SetArrivalRemark( terminatedFlight, intData, intData.normalisedArrivalState );
            // The airport counts are raised again for the reactivated flight.
            IncreaseAirportCounts( terminatedFlight );
            // This is the last step. The row changes from the terminated ID to the new simulator
            // ID after its content is reset.
            ChangeObjectId( terminatedFlight, terminatedId, fsObjectId, true );
        }

        /// <summary>
        /// The predicted row is stored under the schedule's ID as its key. Returns false without
        /// changes when no such row exists, and the caller then creates a normal flight record.
        /// </summary>
        private bool HandleBglFlightAsPrediction( uint fsObjectId, 
                                                     ref PELRENIX.Simulator.Objects.Aircraft.AI_FIXED_DATA_GROUP aiData,
                                                     FlightSchedule aiFlightSched )
        {
            // The materialisedFlight is a prediction made by the BGL.  We will allocate the FS SimulatorID to
            // this flight record and updadet the gate data as needed.
            DataRow predictedFlight = _aiDataTable.Rows.Find( aiFlightSched.id );

            if (predictedFlight == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( "HandleFlightAsPrediction: Cannot find predicted flight row for materialised AI #{0}#.", fsObjectId );
                return false;
            }

            // The materialised aircraft takes over the predicted row: its object ID, title, state
            // and preboard time are updated in place.
            UpdatePredictedBglFlight( predictedFlight, ref aiData, fsObjectId );
            return true;
        }

        /// <summary>
        /// The departure airport is checked first, so a flight that both departs from and arrives
        /// at the selected airport is looked up as a departure. The Boolean passed to
        /// FindCurrentSchedule is true for departure lookups and false for arrival lookups.
        /// </summary>
        private bool FindScheduleAtSelectedAirport( ref PELRENIX.Simulator.Objects.Aircraft.AI_FIXED_DATA_GROUP aiData,
                                                                out FlightSchedule aiFlightSched )
        {
            // Checks whether we have a potential schedule for this flight at the selected airport
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "> StbClient.FindScheduleAtSelectedAirport {0}, Flight: {1}", _selectedAirportCode, aiData.ToString() );

            Airport aiAirport;
            if (aiData.departureIcao == _selectedAirportCode)
            {
                aiAirport = _cacheManager.airports.Get( aiData.departureIcao, true );
                aiFlightSched = aiAirport.FindCurrentSchedule( ref aiData, true );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( string.Format( "< StbClientFindScheduleAtSelectedAirport() Departure Schedule at selected airport {0}: {1} ",
                                                        aiData.departureIcao, aiFlightSched ), Array.Empty<object>() );
                // Returns true only when a schedule was found at the selected airport.
                return (aiFlightSched != null);
            }
            else if (aiData.arrivalIcao == _selectedAirportCode)
            {
                aiAirport = _cacheManager.airports.Get( aiData.arrivalIcao, true );
                aiFlightSched = aiAirport.FindCurrentSchedule( ref aiData, false );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( string.Format( "< StbClient.FindScheduleAtSelectedAirport() Arrival Schedule at selected airport {0}: {1} ",
                                                            aiData.arrivalIcao, aiFlightSched ), Array.Empty<object>() );
                return (aiFlightSched != null);
            }
            else
            {
                // Flights that do not touch the selected airport are still looked up at their
                // departure airport, and the schedule is returned through the out parameter. The
                // result is always false, so no prediction is tried, but the caller can still see
                // schedule associations.
                aiAirport = _cacheManager.airports.Get( aiData.departureIcao, true );
                aiFlightSched = aiAirport.FindCurrentSchedule( ref aiData, true );
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write( string.Format( "< StbClient.FindScheduleAtSelectedAirport() Schedule at other airport {0}: {1} ",
                                                            aiAirport.icaoCode, aiFlightSched ), Array.Empty<object>() );
                return false;
            }
        }

        /// <summary>
        /// Moves the new simulator ID onto a predicted row that had no object yet, starting from 0.
        /// It then copies title, replacement link and FS state from the STB-operated row. The
        /// preboard time is worked out again from that row's scheduled departure and airports.
        /// </summary>
        private void UpdatePredictedStbOpFlight( DataRow predictedFlight,
                                                    DataRow stbOpFlight,
                                                    uint fsObjectId )
        {
            if (TraceLogEx.traceSwitch.TraceVerbose )
                TraceLogEx.Write( "> UpdatePredictedStbOpFlight: Allocating STB Replacement flight #{0}# to predicted flight {1}", fsObjectId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] );

            // The old ID passed is zero, so this expects a prediction that has no simulator
            // object.
            ChangeObjectId( predictedFlight, 0, fsObjectId, false );

            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]; // UserChanged.
            var intData = predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;
            // The predicted row is marked as a warp replacement. FSNewFlightCreated checks this
            // type before remissioning a flight.
            intData.stbOperatedFlight = Flights.STB_OPERATED_TYPE.WARP_REPLACEMENT;

            // STB Operated Replacements come either from Remading a cancelled scheduled flight
            // or a diverted scheduled flight.
            var stbIntData = stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;
            intData.preBoardStartTimeA = stbIntData.preBoardStartTimeA;
            intData.replaces = stbIntData.replaces;

            intData.initialFsState = stbIntData.initialFsState;
            intData.fsState = stbIntData.fsState;

            var depAirport = (string)stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            var departureAirport = _cacheManager.airports.Get( depAirport, false );
            var destAirport = (string)stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            var arrivalAirport = _cacheManager.airports.Get( destAirport, false );
            var depTime = (long)stbOpFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME]; // STD of the removise
            // The value computed here overwrites the one copied a few lines above. The preboard
            // time comes from the STB row's scheduled departure time, using the BGL schedule type.
            intData.preBoardStartTimeA = CalcPreboardAbsTime( fsObjectId, Flights.SCHEDULE_TYPE.BGL, depTime, departureAirport, arrivalAirport );

            IncreaseAirportCounts( predictedFlight );
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "< UpdatePredictedStbOpFlight", Array.Empty<object>() );
        }

        /// <summary>
        /// Fills a BGL-predicted row with the real aircraft's object ID, title, initial state, slew
        /// flag and preboard time, then raises the airport counts.
        /// </summary>
        private void UpdatePredictedBglFlight( DataRow predictedFlight,
                                                ref PELRENIX.Simulator.Objects.Aircraft.AI_FIXED_DATA_GROUP aiData,
                                                uint fsObjectId
                                                )
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write( "UpdatePredictedBglFlight: Allocating AI {0} to predicted flight #{1}#.",
                                   fsObjectId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] );
                // The prediction is only checked when verbose tracing is on. Any validation
                // exception from VerifyBglPrediction can therefore only occur in that mode.
                VerifyBglPrediction( predictedFlight, ref aiData, fsObjectId );
            }

            // The row's current object ID is passed as the old ID, so ChangeObjectId can replace
            // whatever placeholder the prediction held.
            var objectId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
            ChangeObjectId( predictedFlight, objectId, fsObjectId, false );

            // The aircraft title is folded to upper case only when the live setting asks for it,
            // as with the FS state text elsewhere.
            if (_liveSettings.foldToUpperCase)
                predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = aiData.aircraftTitle.ToUpper();
            else
                predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = aiData.aircraftTitle;

            var intData = predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;

            InterpretIntitialAircraftState( predictedFlight, ref aiData, intData );

            intData.slewActive = Convert.ToBoolean( aiData.isSlewActive );

            intData.initialFsState = aiData.fsState;

            var depAirport = _cacheManager.airports.Get( aiData.departureIcao, false );
            var destAirport = _cacheManager.airports.Get( aiData.arrivalIcao, false );
            // The departure is an absolute time plus an offset. For example, absoluteTime 1000000
            // and estDeparture 3600 give 1003600 as the departure used for the preboard
            // calculation.
            var depTime = aiData.absoluteTime + aiData.estDeparture;
            intData.preBoardStartTimeA = CalcPreboardAbsTime( fsObjectId, Flights.SCHEDULE_TYPE.BGL, depTime, depAirport, destAirport );

            IncreaseAirportCounts( predictedFlight );
        }

        /// <summary>
        /// Builds a second flight row from the real aircraft data and compares it field by field
        /// with the predicted row. If reportValidationExceptions is set, the first mismatch throws;
        /// otherwise every mismatch is written to the trace.
        /// </summary>
        private void VerifyBglPrediction( DataRow predictedFlight, ref PELRENIX.Simulator.Objects.Aircraft.AI_FIXED_DATA_GROUP aiData,
                                          uint fsObjectId )
        {
            FlightSchedule aiFlightSched = null;
            // The Boolean result is discarded. Only the schedule it sets is needed, and it may be
            // null.
            FindScheduleAtSelectedAirport( ref aiData, out aiFlightSched );

            // Create a new row to put the aircraft into.
            DataRow newAiRow = CreateFlightRecord( fsObjectId, ref aiData, aiFlightSched );

            var newCallsign = (string)newAiRow[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            var predictedCallsign = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            if (newCallsign != predictedCallsign)
            {
                var message = string.Format( "Mismatch between predicted BGL callsign {0} and actual AI callsign {1} for AI #{2}#.",
                                    predictedCallsign, newCallsign, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            var actualRegistration = (string)newAiRow[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
            var predictedRegistration = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
            if (actualRegistration != predictedRegistration)
            {
                var message = string.Format( "Mismatch between predicted BGL registration {0} and actual AI registration {1} for AI #{2}#.",
                                    predictedRegistration, actualRegistration, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            var actualArrivalIcao = (string)newAiRow[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            var predictedArrivalIcao = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            if (actualArrivalIcao != predictedArrivalIcao)
            {
                var message = string.Format( "Mismatch between predicted BGL Arrival ICAO {0} and actual AI Arrival ICAO {1} for AI #{2}#.",
                                    predictedArrivalIcao, actualArrivalIcao, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            var actualDepartureIcao = (string)newAiRow[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            var predictedDepatureIcao = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            if (actualDepartureIcao != predictedDepatureIcao)
            {
                var message = string.Format( "Mismatch between predicted BGL Departure ICAO {0} and actual AI Departure ICAO {1} for AI #{2}#.",
                                        predictedDepatureIcao, actualDepartureIcao, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            // A time difference of up to 300 either way is accepted. For example, a prediction of
            // 10000 gives the band 9700 to 10300, so 10300 passes and 10301 is reported.
            var lowbandPredictedArrivalTime = (long)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] - 300;
            var highbandPredictedArrivalTime = lowbandPredictedArrivalTime + 600;
            var actualArrivalTime = (long)newAiRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];

            if (actualArrivalTime < lowbandPredictedArrivalTime || actualArrivalTime > highbandPredictedArrivalTime)
            {
                var message = string.Format( "Mismatch between predicted BGL Arrival time {0} actual AI Arrival Time {1} for AI #{2}#.",
                                                lowbandPredictedArrivalTime + 300, actualArrivalTime, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            var lowbandPredictedDepartureTime = (long)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] - 300;
            var highbandPredictedDepartureTime = lowbandPredictedDepartureTime + 600;
            var actualDepartureTime = (long)newAiRow[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            if (actualDepartureTime < lowbandPredictedDepartureTime || actualDepartureTime > highbandPredictedDepartureTime)
            {
                var message = string.Format( "Mismatch between predicted BGL Departure time {0} actual AI Departure Time {1} for AI #{2}#.",
                                                lowbandPredictedDepartureTime + 300, actualDepartureTime, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            var actualNlsAircraftName = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]; // NlsShortAircraftName
            var predictedNlsAircraftName = (string)newAiRow[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
            if (actualNlsAircraftName != predictedNlsAircraftName)
            {
                var message = string.Format( "Mismatch between predicted BGL NLS Aircraft Name {0} actual Aircraft Name {1} for AI #{2}#.",
                                                actualNlsAircraftName, predictedNlsAircraftName, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            var predictedInternalData = predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;
            var actualInternalData = newAiRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] as Flights.InternalData;
            // The flight number, internal aircraft name, flight type and schedule type are
            // compared through the internal details objects, not through table columns.
            if (actualInternalData.fsFlightNumber != predictedInternalData.fsFlightNumber)
            {
                var message = string.Format( "Mismatch between predicted BGL Flight number {0} actual flight number  {1} for AI #{2}#.",
                                                predictedInternalData.fsFlightNumber, actualInternalData.fsFlightNumber, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            if (actualInternalData.fsAircraftName != predictedInternalData.fsAircraftName)
            {
                var message = string.Format( "Mismatch between predicted BGL Internal Aircraft Name {0} actual Aircraft Name {1} for AI #{2}#.",
                                                predictedInternalData.fsAircraftName, actualInternalData.fsAircraftName, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            if (actualInternalData.flightType != predictedInternalData.flightType)
            {
                var message = string.Format( "Mismatch between predicted BGL Flight Type {0} actual Flight Type {1} for AI #{2}#.",
                                                predictedInternalData.flightType, actualInternalData.flightType, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }

            if (actualInternalData.scheduleType != predictedInternalData.scheduleType)
            {
                var message = string.Format( "Mismatch between predicted BGL Schedule Type {0} actual Schedule Type {1} for AI #{2}#.",
                                                predictedInternalData.scheduleType, actualInternalData.scheduleType, fsObjectId );
                if (_config.reportValidationExceptions)
                    throw new ArgumentException( message );
                TraceLogEx.Write( "VerifyBglPrediction: SPOT " + message, Array.Empty<object>() );
            }
        }

        /// <summary>
        /// Every subscription raises the registration counter by one before the simulator is asked
        /// for updates on this object.
        /// </summary>
        private void SubscribeToAIUpdates( uint fsObjectId )
        {
            _aiEventRegistrationCounter++;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "Event registration counter is now {0}", _aiEventRegistrationCounter );
            RequestFsAiUpdates( fsObjectId );
        }


        /// <summary>
        /// Formats a simple vector for trace output. Each value is on its own line. A capacity of
        /// 100 is only the starting size, and the builder grows as needed.
        /// </summary>
        private StringBuilder BuildVectorSimpleMsg( PELRENIX.Simulator.Objects.Aircraft.SIMPLE_VECTOR vector )
        {
            var sb = new StringBuilder( 100 );
            sb.Append( "Simple Aircraft vector:\nAirspeed: " );
            sb.Append( vector.airSpeed );
            sb.Append( "\nLatitude:" );
            sb.Append( vector.latitude );
            sb.Append( "\nLongitude: " );
            sb.Append( vector.longitude );
            sb.Append( "\nHeading: " );
            sb.Append( vector.trueHeading );
            sb.Append( "\nAltitude: " );
            sb.Append( vector.altitude );
            return sb;
        }

        /// <summary>
        /// Holds the same fields as the simple message, plus pitch and bank.
        /// </summary>
        private StringBuilder BuildComplexVectorMsg( PELRENIX.Simulator.Objects.Aircraft.COMPLEX_VECTOR vector )
        {
            var sb = new StringBuilder( 100 );
            sb.Append( "Simple Aircraft vector:\nAirspeed: " );
            sb.Append( vector.airSpeed );
            sb.Append( "\nLatitude:" );
            sb.Append( vector.latitude );
            sb.Append( "\nLongitude: " );
            sb.Append( vector.longitude );
            sb.Append( "\nHeading: " );
            sb.Append( vector.trueHeading );
            sb.Append( "\nAltitude: " );
            sb.Append( vector.altitude );
            sb.Append( "\nPitch: " );
            sb.Append( vector.pitchDegrees );
            sb.Append( "\nBank: " );
            sb.Append( vector.bankAngle );
            return sb;
        }


        /*****************************************************************
         *FSChase_UserVector
         *
         * This routine is the entry point for the chase routings to
         * inform us of where the user aircraft has been relocated to
         *
         * Inputs: 
         *           vector - complex vector details of user aircraft 
         *
         *****************************************************************/
        protected void FSChase_UserVector( ref PELRENIX.Simulator.Objects.Aircraft.COMPLEX_VECTOR vector )
        {
            // The user's current vector is saved for Return To Base before the chase target is
            // asked for its position.
            _rtbVector = vector;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "FSChase_AIVector: Recording user aircraft vector for Return To Base: {0}", BuildComplexVectorMsg( vector ) );

            // A nonzero replacement object ID takes priority over the selected object as the chase
            // target. FSChase_AIVector then handles the resulting AI vector.
            if (_replacementObjectID != 0)
                RequestFsAiChaseVector( _replacementObjectID );
            else
                RequestFsAiChaseVector( _selectedObjectID );
        }

        /*****************************************************************
         *FSChase_AIVector
         *
         * This routine is called whenever an aircraft in the flight
         * has been deleted, it calculates where the user aircraft needs
         * to be moved to. 
         *
         * NOTE: We move the user aircraft towards the computed vector so as to
         * avoid any changes of registration
         *
         * Inputs: 
         *           vector - Simple Vector of where we want the aircraft to be.
         *
         *****************************************************************/
        protected void FSChase_AIVector( ref PELRENIX.Simulator.Objects.Aircraft.SIMPLE_VECTOR vector )
        {
            // Perform the calculations that are need on the output information. 
            double headingWithOffset = vector.trueHeading + _liveSettings.chaseInitialBearing;
            // A single wrap keeps most offset bearings in range. For example, a heading of 300
            // plus a bearing of 90 gives 390, which becomes 30.
            if (headingWithOffset > 359)
                headingWithOffset -= 360;

            // The user position is placed at the chase distance from the AI aircraft, along its
            // heading plus the offset bearing.
            PELRENIX.Simulator.Objects.Aircraft.WORLD_COORDINATES coords =
                PELRENIX.Simulator.Objects.Coordinates.CalculateCoordinates( vector.latitude,
                                                  vector.longitude,
                                                  headingWithOffset,
                                                  _liveSettings.chaseInitialDistance );

            // Fire new position to the message interface.

            // Set the correct altitudes 
            vector.altitude += _liveSettings.chaseAltitudeOffset;

            // Calculate new coordinates
            vector.latitude = coords.latitude;
            // The AI vector is changed in place: altitude gets the chase offset, and latitude and
            // longitude the computed point. The vector is passed by ref, so the caller's copy
            // changes too.
            vector.longitude = coords.longitude;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "FSChase_AIVector: Moving user aircraft to vector {0}", BuildVectorSimpleMsg( vector ) );

            // The adjusted AI vector is sent as the user aircraft's new simple vector, which moves
            // the user next to the chased flight.
            SetFsUserSimpleVector( vector );
        }

        /*****************************************************************
         *FSViewChanged
         *
         * This routine tells us what we are currently viewing
         *
         * Inputs: 
         *           ViewRef - View Reference, 0 between aircraft
         *
         *****************************************************************/
        protected void FSViewChanged( uint viewReference )
        {
            // Any nonzero view reference clears the recorded view object ID. A reference of zero
            // leaves it unchanged.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write( "View has changed to {0}", viewReference );
            if (viewReference != 0)
                _viewObjectID = 0;
        }

        #endregion
    }// Class bracket.
} // End namespace
