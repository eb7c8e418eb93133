/*
 * Reconciles the board's AI flight rows in _aiDataTable with UT2 flight plan data (PlaneInfo) for
 * an aircraft in the simulator. The Select methods and MatchUt2FlightPlans choose among the
 * primary, next and previous plans of a Ut2Ai.FlightGroup by comparing the row's departure ICAO
 * with the first comma-separated field of each plan's AirportICAO. UpdateIncompleteFlight then
 * fills an incomplete row from the chosen plan, or hands it to SetNotInService when no plan
 * exists. When a predicted row already exists for the aircraft, UpdatePredictedUt2Flight carries
 * state from the incomplete row into it with CopyFlight, removes the incomplete row and re-keys
 * the predicted row to the simulator object id. The Verify and Copy checks report mismatches by
 * throwing ArgumentException when _config.reportValidationExceptions is set, and otherwise by
 * tracing; rows, InternalData blocks, cached airports, _liveSettings, _simTime and the
 * _notInService counter are the shared state.
 */
using System;
using System.Data;
using System.Windows.Forms;

using PELRENIX.Simulator;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using static PELRENIX.STB.Utilities.FsTime;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Channels;
using System.Net.Configuration;
using System.ServiceModel.Configuration;
using System.Runtime.Remoting;
using Ut2Interface;
using ExternalSharing;
using System.ServiceModel;

namespace PELRENIX.STB.Client
{
     public abstract partial class STBClient
        : Form
    {
        /// <summary>
        /// Update a predicted flight record from AIR-PLANES data and an incomplete flight record
        /// </summary>
        /// <param name="fsObjectId">Flight simulator object id of the aircraft.</param>
        /// <param name="ut2FlightData">flight plan and schedule data for the aircraft</param>
        /// <param name="incompleteFlight">the row in _aiTable of the incomplete flight, may be null.</param>
        /// <param name="predictedFlight">The DataRow in _aiTable of the predictedFlight.  This will be updated.</param>
        /// <param name="planId">schedule id of the predicted flight, for tracing</param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void    UpdatePredictedUt2Flight(uint fsObjectId, PlaneInfo ut2FlightData,
                                                    DataRow incompleteFlight, DataRow predictedFlight, uint planId)
        {
            // Every trace in this method is guarded by the verbose switch, so with tracing off
            // only the state changes below run.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> UpdatePredictdUt2Flight: Updating predicted flight schedule id {0} using AI flight #{1}#.", planId, fsObjectId);

            //
            // 1. Remove the incompleteFlight in the simulator.
            //
            if (incompleteFlight != null)
            {
                // Read before any step that changes the row, because both SetDepartedAtData and
                // RemoveFlight below need this same InternalData object.
                InternalData  incIntData     = (InternalData)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                                                        
                // This whole block is a check that runs only under verbose tracing; it works on a
                // detached copy so the real incomplete row and its InternalData are not changed by
                // the trial update.
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.Write("UpdatePredictedUt2Flight: UT2 db id {0} is predicted.  Deleting incomplete flight #{1}#.," +
                                    " updating predicted flight {2}.",
                                        ut2FlightData.DBFlightID, fsObjectId, planId);

                    // With reportValidationExceptions set, a mismatch found here throws and stops
                    // the whole update before anything in the table has changed.
                    VerifyIncompleteFlight(fsObjectId, incompleteFlight, ut2FlightData);

                                    // clone the incomplete flight row
                    DataRow     copiedRow   =   _aiDataTable.NewRow();
                    // NewRow gives a row that is not added to the table, and cloning the object
                    // array copies only references, so the InternalData held in the copy would
                    // still be the live object.
                    copiedRow.ItemArray     =   (object[])incompleteFlight.ItemArray.Clone();

                    // A separate InternalData clone is stored in the copy; without it
                    // UpdateIncompleteFlight would write scheduleType, ids and times into the real
                    // incomplete flight's data.
                    InternalData   intDataCopy = incIntData.Clone();
                    copiedRow[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = intDataCopy;

                    // The copy is brought up to date from UT2 exactly as a fresh incomplete flight
                    // would be, and VerifyUt2Prediction then receives the predicted row and this
                    // updated copy.
                    UpdateIncompleteFlight(fsObjectId, copiedRow, intDataCopy, ut2FlightData);
                    VerifyUt2Prediction(fsObjectId, predictedFlight, copiedRow);
                }

                // Runs before CopyFlight so that a DELAYED or PRE_BOARDING aircraft is promoted to
                // DEPARTED on the incomplete data first, and CopyFlight then carries that state
                // and the departure state description into the predicted row.
                SetDepartedAtData(fsObjectId, incompleteFlight, incIntData);

                //
                //	copy relevant data from the incompleteFlight to the predicted flight and points the aircraft at this data
                //  This can cause an exception thrown by a _config.reportValidationExceptions exception, or if tracing is on, a log entry
                //  if there is a mismatch between some fields in predictedFlight and incompleteFlight
                //
                CopyFlight(incompleteFlight, predictedFlight);

                // Removal comes last because CopyFlight still reads the incomplete row and its
                // InternalData; the same incIntData read at the top is passed in.
                RemoveFlight(fsObjectId, incompleteFlight, incIntData);
            }

            //
            // 3. update the new predicted flight with the AI object id
            //
            uint    curFSObjId      = (uint)    predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
            // The object id currently stored in the predicted row is passed as the old id and the
            // simulator's fsObjectId as the new one, so the predicted row becomes the row for this
            // aircraft.
            ChangeObjectId(predictedFlight, curFSObjId, fsObjectId, false);

            string  depAirport      = (string)  predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            // The departure and arrival airports are looked up from the predicted row's own ICAO
            // codes, not the incomplete row's, because the preboard time below belongs to the
            // predicted schedule.
            Airport depAirportObj   = _cacheManager.airports.Get(depAirport, false);

            string  arrAirport      = (string)  predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            Airport arrAirportObj    = _cacheManager.airports.Get(arrAirport, false);
            // Scheduled departure is read as an absolute time from the predicted row and is the
            // base for the preboard calculation.
            long    depTime         = (long)    predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            // The InternalData object is held by reference in the row, so assigning to it updates
            // the predicted flight in place.
            InternalData  intData     = (InternalData)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // CopyFlight copies many InternalData members but not preBoardStartTimeA, so without
            // this step the predicted flight would keep whatever preboard time it had before this
            // aircraft was matched to it.
            intData.preBoardStartTimeA  = CalcPreboardAbsTime(  fsObjectId,
                                                                SCHEDULE_TYPE.UT2,
                                                                depTime, 
                                                                depAirportObj, arrAirportObj);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< UpdatePredictedUt2Flight");
        }

        /// <summary>
        /// Mark the flight as airborne if it has not departed yet and is in a pre-departure state
        /// </summary>
        /// <param name="fsObjectId">FS OBJECT</param>
        /// <param name="flight"></param>
        /// <param name="intData"></param>
        void    SetDepartedAtData(uint fsObjectId, DataRow flight, InternalData  intData)
        {
            // Promotes a flight to DEPARTED only when it has no departure time yet and is waiting
            // to leave; the row itself is changed only through SetDepartedRemark.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SetDepartedAtData: departed at values for flight #{0}#?", fsObjectId); 

            // A non-zero departedAtTimeA means a departure time has already been recorded, so
            // state and remark are left as they are.
            if ( intData.departedAtTimeA != 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("SetDepartedAtData: < Already departed.");
               
                return;
            }

            // Only DELAYED and PRE_BOARDING count as waiting to leave; any other state, including
            // NOT_IN_SERVICE and DEPARTED itself, returns with nothing changed.
            if (intData.normalisedDepartureState != NORMALISED_DEPARTURE_STATE.DELAYED    &&
                intData.normalisedDepartureState != NORMALISED_DEPARTURE_STATE.PRE_BOARDING )
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("SetDepartedAtData: < Not in departed state ({0}.", intData.normalisedDepartureState);

                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("SetDepartedAtData: Setting departed at values for flight #{0}#", fsObjectId); 

            // departedAtTimeA is left at 0 here, so a second call passes the first test but then
            // returns at the state test, since DEPARTED is neither DELAYED nor PRE_BOARDING.
            intData.normalisedDepartureState =  NORMALISED_DEPARTURE_STATE.DEPARTED;
            // The display remark is written after the state change, so it is derived from the
            // DEPARTED state just set.
            SetDepartedRemark(flight, intData);
        }

        /// <summary>
        /// Select the appropriate flight for an  flight in AIR-PLANES
        /// </summary>
        /// <param name="incompleteFlight">incomplete flight data row</param>
        /// <param name="ut2FlightGroup"></param>
        /// <param name="intData"></param>
        /// <returns>appropriate air plane</returns>
        /// <param name="fsObjectId">For tracing</param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        PlaneInfo   SelectUt2AirbourneData(uint fsObjectId, DataRow incompleteFlight,
                                                InternalData intData,
                                                Ut2Ai.FlightGroup ut2FlightGroup)
        {
            // Chooses the UT2 plan for an aircraft that UT2 reports as airborne; a null result
            // means no plan matched and the row is listed as unknown.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SelectUt2AirbourneData: FsObjectId #{0}#, ut2FlightGroup: {1}.", fsObjectId, ut2FlightGroup);

            // The simulator's departure airport is the only key used to match a plan, in this
            // method and in MatchUt2FlightPlans.
            string  depAirport = (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];

            // An aircraft still asleep in the simulator while UT2 has it flying is either stuck at
            // its origin or already at its next origin; only the exact string "sleep" takes this
            // branch.
            if (intData.fsState == "sleep")
            {
                // AirportICAO holds departure and arrival as a comma pair, departure first; for
                // "EGLL,KJFK" parts[0] is "EGLL", which is what the row's departure ICAO is
                // compared with.
                string[]    parts = ut2FlightGroup.primaryFlightData.AirportICAO.Split(new char[] {','});
                // A match with the primary plan's origin means the aircraft never left, so the
                // primary plan is still the one to show.
                if (depAirport == parts[0])
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Departure has failed to leave, using primary flightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.primaryFlightData));

                    return ut2FlightGroup.primaryFlightData;
                }
                        
                // With no next plan the early-arrival case cannot be matched, and null is returned
                // at once without the warning dialog below.
                if (ut2FlightGroup.nextFlightData == null)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Arrival has landed early, and next flight is not in service.", fsObjectId);

                    return null;
                }

                // A match with the next plan's origin means the aircraft has already landed there
                // ahead of UT2's timing and is waiting for that next flight.
                parts = ut2FlightGroup.nextFlightData.AirportICAO.Split(new char[] {','});
                if (depAirport == parts[0])
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< SelectUt2AirbourneData: Flight #{0}# is asleep in the simulator and active in UT2.  Arrival has landed early, using next flightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.nextFlightData));

                    return ut2FlightGroup.nextFlightData;
                }

                // The dialog only warns; control then falls through to MatchUt2FlightPlans, which
                // tests primary again and then the previous plan, so a sleeping aircraft can still
                // end up on its previous plan.
                Language.Dialogue(string.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\nSelectUt2AirbourneData() 1\nFlight is asleep in the simulator and active in UT2, and the UT2 flight plan departure airport does not match the simulator.\nThe aircraft state is {1}.\nthe simulator departure airport is {2}\n UT2 Plan Collection is {3}.", fsObjectId, intData.fsState, depAirport, ut2FlightGroup), Language.MsgSeverity.Warning, this);
            }

            // For an aircraft awake in the simulator only the primary and previous plans are
            // tried; the next plan is not considered here.
            PlaneInfo   selectedPlaneInfo  = MatchUt2FlightPlans(fsObjectId, depAirport, ut2FlightGroup);
            // The warning is shown each time no plan matches, and the null is still returned to
            // the caller.
            if (selectedPlaneInfo == null)
                Language.Dialogue(string.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\nSelectUt2AirbourneData() 2\nAircraft State {1}\nDeparture Airport {2}\nPlan collection {3}.", fsObjectId, intData.fsState, depAirport, ut2FlightGroup), Language.MsgSeverity.Warning, this);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< SelectUt2AirbourneData: Flight #{0}# is active in the simulator and UT2.  Using FlightPlan: {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(selectedPlaneInfo));

            return selectedPlaneInfo;
        }

        /// <summary>
        /// Select the appropriate flight for an AI in New AIR-PLANES which is on the ground.
        /// </summary>
        /// <param name="incompleteFlight">incomplete flight data row</param>
        /// <param name="ut2FlightGroup"></param>
        /// <param name="intData"></param>
        /// <returns>appropriate air plane</returns>
        /// <param name="fsObjectId">For tracing</param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        PlaneInfo   SelectUt2OnGroundData(uint fsObjectId, DataRow incompleteFlight,
                                                InternalData intData,
                                                Ut2Ai.FlightGroup ut2FlightGroup)
        {
            // Chooses the UT2 plan for an aircraft that UT2 reports as on the ground.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SelectUt2OnGroundData: FsObjectId #{0}#, ut2FlightGroup: {1}.", fsObjectId, ut2FlightGroup);

            // A sleeping aircraft takes the primary plan without any airport comparison, because
            // both the simulator and UT2 agree it is parked.
            if (intData.fsState == "sleep")
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< SelectUt2OnGroundData: Flight #{0}# is asleep in both the simulator and UT2.  Using primary flight data {1}", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightGroup.primaryFlightData));

                return ut2FlightGroup.primaryFlightData;
            }

            // For an active aircraft the departure airport decides between the primary and
            // previous plans.
            string  depAirport = (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];

            // A null result from the matcher is reported by dialog and then returned unchanged.
            PlaneInfo   selectedPlaneInfo  = MatchUt2FlightPlans(fsObjectId, depAirport, ut2FlightGroup);
            if (selectedPlaneInfo == null)
                Language.Dialogue(string.Format("Unable to determine the flight schedule for AI #{0}#, it will be listed as '???'.  Details are:\nSelectUt2OnGroundData()\nAircraft State {1}\nDeparture Airport {2}\nPlan collection {3}.", fsObjectId, intData.fsState, depAirport, ut2FlightGroup), Language.MsgSeverity.Warning, this);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< SelectUt2OnGroundData: Flight #{0}# is active in the simulator and on ground in UT2.  Using FlightPlan {1}.", fsObjectId, Ut2Ai.PlaneInfoToString(selectedPlaneInfo));

            return selectedPlaneInfo;
        }

        /// <summary>
        /// Determine which flight plan is the most applicable
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="depAirport"></param>
        /// <param name="ut2FlightGroup"></param>
        /// <returns></returns>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        PlaneInfo MatchUt2FlightPlans(uint fsObjectId, string depAirport, Ut2Ai.FlightGroup ut2FlightGroup)
        {
                        // Tries the primary plan and then the previous plan, matching the row's
                        // departure ICAO against each plan's first AirportICAO field; the next
                        // plan is never tried here.
                        if (TraceLogEx.traceSwitch.TraceVerbose) 
                    TraceLogEx.Write("> MatchUt2FlightPlans: Flight #{0}#.", fsObjectId);

            // primaryFlightData is dereferenced without a null test, so the group must always
            // carry a primary plan.
            string[]    parts = ut2FlightGroup.primaryFlightData.AirportICAO.Split(new char[] {','});
            if (depAirport == parts[0])
            {
                            if (TraceLogEx.traceSwitch.TraceVerbose) 
                        TraceLogEx.Write("< MatchUt2FlightPlans: Using primary flight plan {0} for flight #{1}# as departure airports match.", ut2FlightGroup.primaryFlightData.DBFlightID, fsObjectId);

                // A primary match wins even when the previous plan shares the same origin.
                return ut2FlightGroup.primaryFlightData;            
            }
            
            // A group with no previous plan can only match on the primary, so a failed primary
            // test ends the search with null.
            if (ut2FlightGroup.previousFlightData == null)
            {
                            if (TraceLogEx.traceSwitch.TraceVerbose) 
                        TraceLogEx.Write("< MatchUt2FlightPlans: Could not match a flight plan for flight #{0}# as previous flight info is null.", fsObjectId);
                
                return null;            
            }

            // A match here means the aircraft is still at the origin of the flight UT2 has already
            // moved past.
            parts = ut2FlightGroup.previousFlightData.AirportICAO.Split(new char[] {','});
            if (depAirport == parts[0])
            {
                            if (TraceLogEx.traceSwitch.TraceVerbose) 
                        TraceLogEx.Write("< MatchUt2FlightPlans: Using previous flight plan {0} for flight #{1}# as departure airports match.", ut2FlightGroup.previousFlightData.DBFlightID, fsObjectId);

                return ut2FlightGroup.previousFlightData;            
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)  
                TraceLogEx.Write("< MatchUt2FlightPlans: Could not match a flight plan for flight #{0}# on the basis of departure airports.", fsObjectId);
     
            // No plan shares the simulator's departure airport; the callers turn this null into a
            // warning dialog.
            return null;
        }

        ///
        /// <summary>
        /// Update an incomplete flight using the data from the New-Air-Planes DLL
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="incompleteFlight">row in the aiTable</param>
        /// <param name="intData"></param>
        /// <param name="ut2FlightData">Data from UT2</param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void
        UpdateIncompleteFlight(uint fsObjectId, DataRow incompleteFlight,
                               InternalData intData, PlaneInfo ut2FlightData)
        {
            // Under verbose tracing the row is checked against UT2 before it is changed; when
            // called from UpdatePredictedUt2Flight this is the second such check on the same data.
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("> UpdateIncompleteFlight: Updating incomplete flight #{0}# from the UT2 data {1}", fsObjectId, Ut2Ai.PlaneInfoToString(ut2FlightData));
                VerifyIncompleteFlight(fsObjectId, incompleteFlight, ut2FlightData);
            }

            // Set before the null test, but SetNotInService overwrites it with NOT_IN_SERVICE, so
            // UT2 remains the schedule type only when a plan exists.
            intData.scheduleType = SCHEDULE_TYPE.UT2;

            // A null plan and a DBFlightID of -1 are treated the same: the aircraft has no UT2
            // schedule and is taken out of service.
            if (ut2FlightData == null || ut2FlightData.DBFlightID == -1)    // UT2 has no schedule for this aircraft
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("UpdateIncompleteFlight: UT2 does not have a schedule for this AI #{0}#. Setting Not In Service.", fsObjectId);

                SetNotInService(incompleteFlight, intData);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< UpdateIncompleteFlight Not In Service.");

                return;
            }

            //
            // UT2 has a schedule for this aircraft
            //
            intData.prevUT2DbId             =   ut2FlightData.PrevDBFlightID;
            // The previous and next database ids link this flight to its neighbours in the UT2
            // schedule; SetNotInService resets both to -1.
            intData.nextUT2DbId             =   ut2FlightData.NextDBFlightID;
            // The database path is kept with the flight data so it is known which UT2 database the
            // ids refer to.
            intData.ut2Database             =   ut2FlightData.DBPath;

            // The same IsWeekly flag later chooses between the weekly and daily time setters, so
            // the stored schedule type and the way times are computed always agree.
            if ((bool)ut2FlightData.IsWeekly)
                intData.ut2ScheduleType     =   UT2_SCHEDULE_TYPE.WEEKLY;
            else
                intData.ut2ScheduleType     =   UT2_SCHEDULE_TYPE.DAILY;

            //
            // update the arrival airport 
            //
            string  arrAirportICAO  = (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            // Assigned in both branches below and used after them for the preboard calculation.
            Airport arrAirport;
            // An empty arrival ICAO means the simulator did not provide one, so the second
            // AirportICAO field is taken; for "EGLL,KJFK" the arrival becomes "KJFK".
            if (arrAirportICAO == "")                        // UT2 given this information
            {
                string[]    parts   = ut2FlightData.AirportICAO.Split(new char[]{','});
                // Index 1 requires AirportICAO to contain a comma; a value with no comma throws
                // IndexOutOfRangeException here.
                arrAirportICAO      = parts[1];

                incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = arrAirportICAO;  
                // The cache lookup returns the Airport object whose description fills the display
                // column below.
                arrAirport          = _cacheManager.airports.Get(arrAirportICAO, true);

                // The description's case follows the same live setting used for other display
                // text, such as the not-in-service labels.
                if (_liveSettings.foldToUpperCase)
                    incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]    = arrAirport.description.ToUpper();
                else
                    incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]    = arrAirport.description;

                // Counted only when the arrival is filled in here, so a row whose arrival was
                // already known does not add a second arrival to that airport.
                arrAirport.IncreaseArrivalsCount();
                
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("UpdateIncompleteFlight: Updated arrival airport {0} for flight #{1}#.",
                                parts[1], fsObjectId);
            }
            else
                arrAirport = _cacheManager.airports.Get(arrAirportICAO, true);

            //
            // update the flight code
            //
            if (intData.flightType == FLIGHT_TYPE.PASSENGER ||
                intData.flightType == FLIGHT_TYPE.CARGO)
            {
                // PublicFlightNumber is a comma pair of carrier code and number; for "XX,123"
                // components[0] is "XX" and components[1] is "123". Flight types other than
                // passenger and cargo keep their existing flight code.
                string[]    components = ut2FlightData.PublicFlightNumber.Split(',');

                // Only the number part is stored in fsFlightNumber, which is the value
                // VerifyIncompleteFlight later compares with parts[1].
                intData.fsFlightNumber  = components[1];
                // The displayed code is built from both parts by FormatFlightCode according to the
                // flight type.
                incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]  = FormatFlightCode(intData.flightType, components[0], components[1]);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("UpdateIncompleteFlight: Updated flight number {0} for flight #{1}#.",
                                    incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER], fsObjectId);
            }

            //
            // update the departure and arrival times, depending on whether it's a daily or weekly schedule
            //
            if ((bool)ut2FlightData.IsWeekly)
                SetUt2WeeklyTimes(fsObjectId, ut2FlightData, incompleteFlight, intData);
            else
                SetUt2DailyTimes(fsObjectId, ut2FlightData, incompleteFlight, intData);

            //
            // set the UT2 flight id as there is a schedule assigned in UT2
            //
            incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID] = ut2FlightData.DBFlightID; 

            //
            // check for departed at values for departure on ground aircraft
            //
            SetDepartedAtData(fsObjectId, incompleteFlight, intData);

            //
            // calculate the preboard absolute time (when to start moving loads and pax near deptime)
            //
            string  depAirport      = (string)      incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            // Departure airport is looked up from the row, which already holds it; only the
            // arrival may have been filled in above.
            Airport depAirportObj   = _cacheManager.airports.Get(depAirport, true);

            // Read after the weekly or daily time setter has run, so the preboard time and the
            // sleeping-state interpretation use the scheduled departure from the UT2 plan.
            long    depTime         = (long)    incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            // The preboard time is computed from this row's own departure time and its two
            // airports, so it follows any change made to the arrival airport above.
            intData.preBoardStartTimeA = CalcPreboardAbsTime(fsObjectId,
                                                             SCHEDULE_TYPE.UT2,
                                                             depTime,
                                                             depAirportObj,
                                                             arrAirport);

            // SetDepartedAtData has already run at this point, so a sleeping flight that was
            // DELAYED or PRE_BOARDING is already DEPARTED before its sleeping departure state is
            // worked out here.
            if (intData.fsState == "sleep")
            {
                // The state is worked out from the scheduled departure time because a sleeping
                // aircraft gives no movement to judge by.
                NORMALISED_DEPARTURE_STATE  departureState = InterpretSleepingDeparture(fsObjectId, intData, depTime);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("UpdateIncompeteFlight: setting departure state {0} on sleeping AI #{1}#.",
                                    departureState, fsObjectId);

                // The interpreted state is applied to the row's remark through SetDepartureRemark
                // after all schedule fields are set.
                SetDepartureRemark(incompleteFlight, intData, departureState);
            }

            // The final trace shows the departure time and the preboard time so the two can be
            // compared in the log.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< UpdateIncompleteFlight depTime:{0}, preBoard:{1}", depTime, intData.preBoardStartTimeA);
        }

        /// <summary>
        /// Verify that incomplete flight matches UT2
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="existingFlight">in prediced table</param>
        /// <param name="ut2FlightData">data from UT2 database that corresponds to the predicted flight.</param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        void    VerifyIncompleteFlight(uint fsObjectId, DataRow existingFlight, PlaneInfo ut2FlightData)
        {
            // Flights with no UT2 schedule are skipped; this trace is written even when verbose
            // tracing is off.
            if (ut2FlightData == null || ut2FlightData.DBFlightID == -1)    // UT2 has no schedule for this aircraft
            {
                TraceLogEx.Write("VIncompleteFlight: Ignoring flight #{0}# without schedule (ut2 db id -1) will not be checked.", fsObjectId);
                return;
            }

            // fsFlightNumber in this InternalData is the value the flight number check below
            // compares against.
            InternalData     intData    =   (InternalData)existingFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // A flight number without exactly one comma is only traced; the checks that follow
            // still run.
            string[]    parts       = ut2FlightData.PublicFlightNumber.Split(new char[] {','});
            if (parts.Length != 2)
                TraceLogEx.Write("VerifyIncompleteFlight: SPOT Invalid flight number in {0} for AI {1}", Ut2Ai.PlaneInfoToString(ut2FlightData), fsObjectId);

            // An empty fsFlightNumber means no number has been set yet, so there is nothing to
            // compare; only a differing non-empty number is a mismatch.
            if (!string.IsNullOrEmpty(intData.fsFlightNumber) &&
                  intData.fsFlightNumber != parts[1])
            {
                // Each check builds one message and either throws or traces it; when throwing, the
                // first mismatch ends the method and later fields are not checked.
                string  message = string.Format("Mismatch between Incomplete Flight Number {0} and UT2 Runtime value {1} for AI #{2}#.",
                                                    intData.fsFlightNumber, parts[1], fsObjectId);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else
                    TraceLogEx.Write("VerifyIncompleteFlight: " + message);                  
            }

            // The row's callsign is compared with the upper-cased UT2 carrier name, so a
            // mixed-case value stored in the row counts as a mismatch; an empty carrier name skips
            // the check.
            string  currentCallsign = (string)existingFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            if (ut2FlightData.PublicCarrierName != ""               &&
                currentCallsign != ut2FlightData.PublicCarrierName.ToUpper()) 
            {
                string  message = string.Format("Mismatch between Incomplete Flight Callsign {0} and UT2 Runtime value {1} for AI #{2}#.",
                                                     currentCallsign, ut2FlightData.PublicCarrierName, fsObjectId);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else
                    TraceLogEx.Write("VerifyIncompleteFlight: " + message);                  

            }

            // The same departure,arrival pair layout used when matching plans is used here; index
            // 0 is departure and index 1 is arrival.
            string[]    airports    = ut2FlightData.AirportICAO.Split(new char[] {','});
            string  existingArrAirport = (string)existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            // An empty arrival is allowed because UpdateIncompleteFlight fills it from UT2; only a
            // different non-empty code is reported.
            if (existingArrAirport != "" && existingArrAirport != airports[1])
            {
                string  message = string.Format("Mismatch between incomplete arrival airport {0} and ut2 runtime value {1} for AI #{2}#",
                                                existingArrAirport, airports[1], fsObjectId);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else
                    TraceLogEx.Write("VerifyIncompleteFlight: " + message);
            }

            string  existingDepAirport = (string)existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            // The departure check follows the same rule: an empty departure is not compared.
            if (existingDepAirport != "" && existingDepAirport != airports[0])
            {
                string  message = string.Format("Mismatch between incomplete departure airport {0} and ut2 runtime value {1} for AI #{2}#",
                                                  existingDepAirport, airports[0], fsObjectId);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else
                    TraceLogEx.Write("VerifyIncompleteFlight: " + message);
            }

            // Registration has no empty-value exception and is compared exactly, including case.
            string  existingReg = (string)existingFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
            if (existingReg != ut2FlightData.TailNumber)
            {
                string  message = string.Format("Mismatch between incomplete registration {0} and ut2 runtime value {1} for AI #{2}#",
                                  existingReg, ut2FlightData.TailNumber, fsObjectId);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else
                    TraceLogEx.Write("VerifyIncompleteFlight: " + message);
            }

            // The aircraft title is the only field here compared with both sides upper-cased, so
            // titles that differ only in case pass.
            string  existingTitle = (string)existingFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
            if (existingTitle.ToUpper() != ut2FlightData.AircraftTypeName.ToUpper())
            {
                 string     message = string.Format("Mismatch between incomplete aircraft title {0} and ut2 runtime value {1} for AI #{2}#",
                                     existingTitle, ut2FlightData.AircraftTypeName, fsObjectId);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(message);
                else
                    TraceLogEx.Write("VerifyIncompleteFlight: SPOT " + message);
            }
        }

        /// <summary>
        /// Set the flight to "Not in Service"
        /// </summary>
        /// <param name="existingFlight">row in the aiTable to be updated</param>
        /// <param name="intData"> Internal inc flight data already exists</param>

        private void    SetNotInService(DataRow existingFlight, InternalData intData)
        {
            // Display labels follow the fold-to-upper-case setting, matching how airport
            // descriptions are written in UpdateIncompleteFlight.
            if (_liveSettings.foldToUpperCase)
            {
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION]                           = "NOT IN SERVICE";
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION]                           = "NOT IN SERVICE";
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]                           = "NOT IN SERVICE";
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]         = "NOT IN SERVICE";
            }
            else
            {
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION]                           = "Not in Service";
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION]                           = "Not in Service";
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]                           = "Not in Service";
                existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]         = "Not in Service";
            }

            // Times and the flight code are set to "N/A" text because there is no schedule to
            // show.
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME]                           = "N/A";
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME]                           = "N/A";
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]                           = "N/A";    

            // The orphan flag marks a row with no UT2 schedule.
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.UT2_ORPHAN]          = true;

            // The arrival side is treated as landed and the departure side as not in service, so
            // the aircraft is neither arriving nor departing.
            intData.normalisedArrivalState              = NORMALISED_ARRIVAL_STATE.LANDED;
            intData.normalisedDepartureState            = NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE;
            // Forcing "sleep" makes the Select methods treat the aircraft as asleep if they are
            // asked about it again.
            intData.fsState                             = "sleep";
            // Termination is scheduled a fixed period after the current simulator time; with
            // absoluteTime 1000 and notInServicePeriod 300 it becomes 1300, in the same units as
            // absoluteTime.
            intData.terminationTimeA                    = _simTime.absoluteTime + _liveSettings.notInServicePeriod;

            // UInt16.MaxValue is used as a no-day sentinel for both day-of-week columns.
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK]        = UInt16.MaxValue;
                    
            // The row is marked as not a duplicate whatever it held before.
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE]             = false;
        
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK]        = UInt16.MaxValue;
                    
            // Int64.MaxValue for both absolute times puts them later than any real time value, so
            // no time-based step reaches them.
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME]  = Int64.MaxValue;
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME]  = Int64.MaxValue;

            // The row's UT2 id of -1 is the same no-schedule value that UpdateIncompleteFlight and
            // VerifyIncompleteFlight test for.
            existingFlight[(int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID]       = -1;
            intData.nextUT2DbId                         = -1;
            // preBoardStartTimeA is also pushed to Int64.MaxValue so that boarding never starts
            // for this aircraft.
            intData.preBoardStartTimeA                  = Int64.MaxValue;
            intData.prevUT2DbId                         = -1;
            intData.fsFlightNumber                      = "N/A";
            intData.scheduleType                        = SCHEDULE_TYPE.NOT_IN_SERVICE;
            // A scheduleId of 0 means no schedule.
            intData.scheduleId                          = 0;            // None

            // The counter goes up on every call, including repeat calls for the same row.
            ++_notInService;
        }

        /// <summary>
        /// Copies the data that the user may have used to distinguish an incomplete flights from other aircraft
        /// in the simulator.  Some items are compared for consistency and mis-matches reported.
        /// </summary>
        /// <param name="incompleteFlight"></param>
        /// <param name="predictedFlight"></param>
        void CopyFlight(DataRow incompleteFlight, DataRow predictedFlight)
        {
            // These fields are copied unconditionally because the prediction cannot know them.
            // (The board's table has no nose gear adjustment or sequence columns to copy.)
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            // These copies happen before any check below, so a check that throws leaves the
            // predicted row with parking, runway and arrival state already replaced.
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY];
            // The arrival state text is copied as display text; the matching InternalData state is
            // copied at the end of the method.
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION]                      = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];

            // Title, type, airline, ATC id, flight type, NLS flight type and public airline name
            // are compared, not copied, so the predicted row keeps its own values even when
            // tracing reports a mismatch.
            if ((string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] != (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE])
            {
                uint        predObjId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId  = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg       = string.Format("AIRCRAFT_TITLE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: " + msg);
            }

            // A DBNull aircraft type in the prediction is only traced and skips the type
            // comparison; the else-if is reached only when the predicted value is present.
            if (predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] == DBNull.Value)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    uint  objId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                    TraceLogEx.Write("CopyFlight: Predicted Aircraft type is NULL for prediction {0}", objId);
                }
            }
            else if ((string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] != (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE])
            {
                uint        predObjId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId  = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg       = string.Format("AIRCRAFT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: " + msg);
            }

            if ((string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] != (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME])
            {
                uint        predObjId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId  = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg       = string.Format("ATC_AIRLINE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: " + msg);
            }

            if ((string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] != (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID])
            {
                uint        predObjId   = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId    = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg         = string.Format("ATC_ID mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID]);
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: " + msg);
            }

            // These fields describe what the simulator has observed about the aircraft, which the
            // prediction cannot know, so they are taken from the incomplete row.
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTED_FROM_VIEW];

            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY];
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION]                      = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];

            // FLIGHT_TYPE is compared as the enum value stored in the row, not as text.
            if ((FLIGHT_TYPE)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] != (FLIGHT_TYPE)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE])
            {
                uint        predObjId   = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId    = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg         = string.Format("FLIGHT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE]);
                
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: SPOT " + msg);
            }

            // Heading, state text and speed are live simulator values and are copied between the
            // checks without comparison.
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.HEADING]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.HEADING];

            if ((string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] != (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE])
            {
                uint        predObjId   = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId    = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg         = string.Format("NLS_FLIGHT_TYPE mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE]);
                
                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: SPOT " + msg);
            }

            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE];

            if ((string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] != (string)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME])
            {
                uint        predObjId = (uint)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                uint        incObjId  = (uint)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

                string      msg       = string.Format("PUBLIC_AIRLINE_NAME mismatch between incomplete flight {0},{1} and predicted flight {2},{3}.",
                                                         incObjId, incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME], predObjId, predictedFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME]);

                if (_config.reportValidationExceptions)
                    throw new ArgumentException(msg);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("CopyFlight: " + msg);
            }

            // Speed is the last row column copied; the rest of the method copies InternalData
            // members.
            predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SPEED]                     = incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.SPEED];

            // Both InternalData objects are read from their rows; the predicted object is updated
            // member by member, so the row keeps its own InternalData instance.
            InternalData    predIntData = (InternalData)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            InternalData    incIntData  = (InternalData)incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            //
            // copy the members of the internal data block
            //

            predIntData.arrivalParking      = incIntData.arrivalParking;
            // Only the members listed here are copied; schedule fields such as scheduleType,
            // flightType, fsFlightNumber, the UT2 ids and preBoardStartTimeA stay as the
            // prediction set them.
            predIntData.arrivalRunway       = incIntData.arrivalRunway;
            predIntData.coordinates         = incIntData.coordinates;
            predIntData.delayedArrival      = incIntData.delayedArrival;
            predIntData.departedAtTimeA     = incIntData.departedAtTimeA;
            predIntData.departureFlapsDeployed=incIntData.departureFlapsDeployed;
            predIntData.departureRunway     = incIntData.departureRunway;
            predIntData.fsState             = incIntData.fsState;
            predIntData.initialFsState      = incIntData.initialFsState;
            predIntData.landedAtTimeA       = incIntData.landedAtTimeA;
            predIntData.mimimumSeparationChecked=incIntData.mimimumSeparationChecked;
            predIntData.normalisedArrivalState  =incIntData.normalisedArrivalState;
            predIntData.normalisedDepartureState=incIntData.normalisedDepartureState;
            predIntData.postFlightTimeA     = incIntData.postFlightTimeA;
            predIntData.preFlightTimeA      = incIntData.preFlightTimeA;
            predIntData.replacedBy          = incIntData.replacedBy;
            predIntData.replaces            = incIntData.replaces;
            predIntData.scheduleTimeZone    = incIntData.scheduleTimeZone;
            predIntData.slewActive          = incIntData.slewActive;
            predIntData.slewAppliedForPost  = incIntData.slewAppliedForPost;
            predIntData.slewAppliedForPre   = incIntData.slewAppliedForPre;
            // terminationTimeA is copied as well, so a termination time already set on the
            // incomplete flight carries over to the predicted flight.
            predIntData.terminationTimeA    = incIntData.terminationTimeA;
        }

        /// <summary>
        /// Set times from data from weekly schedules
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="ut2FlightData">data set for this aircraft in the UT2 schedule database</param>
        /// <param name="existingFlight">flight type row in ai table</param>
        /// <param name="intData">Internal data for this flight</param>
        void    SetUt2WeeklyTimes(uint fsObjectId, PlaneInfo ut2FlightData,
                                        DataRow existingFlight, InternalData intData)
        {
        }

        /// <summary>
        /// Set times from data from daily schedules.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="ut2FlightData">data in the UT2 schedule database set for this FS.</param>
        /// <param name="existingFlight">flight type row in ai table</param>
        /// <param name="intData">Internal data set for this flight</param>
        void    SetUt2DailyTimes(uint fsObjectId, PlaneInfo ut2FlightData, DataRow existingFlight,
                                                InternalData intData)
        {
        }
    }
    }
