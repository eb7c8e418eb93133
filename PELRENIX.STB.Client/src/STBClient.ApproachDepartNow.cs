/*
 * Runs the Approach Now, Depart Now and Chase AI commands for the AI flight chosen in the flight
 * list, using the shared _selectedObjectID, _replacementObjectID and _aiDataTable. Approach Now
 * and Depart Now for scheduled AI both clone the selected row, mark the clone as an STB-operated
 * duplicate and move its times to the current sim time. Each clone is registered in _stbAiBroker
 * under a request ID from _stbAiRequestIdFactory, then the simulator is asked to create the AI,
 * airborne or parked. When the simulator is remote, HandleNewStbdsAi takes a request ID, finds the
 * created sim object ID and passes both to FsNewAICreatedByStb. Depart Now for a materialised AI
 * instead loads a flight plan into the existing sleeping object, locally or through the remote
 * database.
 */
namespace PELRENIX.STB.Client {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing.Text;
	using System.Windows.Forms;

	using PELRENIX.STB.Messages;
	using PELRENIX.STB.Simulator;
	using PELRENIX.STB.Simulator.Names;
	using PELRENIX.STB.Utilities;
	using static PELRENIX.STB.Utilities.FlightIdRange;
	using static PELRENIX.STB.Utilities.FsTime;
	using PELRENIX.Simulator.Objects;
	using static PELRENIX.Simulator.Objects.Aircraft;
	using static PELRENIX.Simulator.Objects.Flights;
	using Ut2Interface;
	using PELRENIX.Simulator;


	public abstract partial class STBClient : System.Windows.Forms.Form {


		/// <summary>
		/// Handles client creation events initiaed by STB-DS.
		/// </summary>
		/// <param name="requestId">STB/client ID allocated for the request.</param>
		protected void HandleNewStbdsAi(uint requestId)
		{
			// Resolves a remote creation request to the simulator object ID and passes it on; does
			// nothing in local mode.
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write($"> HandleNewStbdsAi() requestId:{requestId}");

			// The guard also protects the cast below, which only succeeds when _ut2Database holds
			// a Ut2RemoteDatabase.
			if ( ! _fsIsRemote)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					TraceLogEx.Write($"< HandleNewStbdsAi() Sim is not remote.");
				}

				return;
			}

			Ut2RemoteDatabase remoteUt2Database = (Ut2RemoteDatabase) _ut2Database;
			uint simObjectId = remoteUt2Database.GetStbDsCreatedAiId(requestId);

			// Zero is the not-found result, so an unknown request ID ends processing without
			// calling FsNewAICreatedByStb.
			if (simObjectId == 0) {
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					TraceLogEx.Write($"< HandleNewStbdsAi() RequestId is not recognised.");
				}

				return;
			}

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HandleNewStbdsAi() simObjectId:" + simObjectId);

			// These are the same request IDs that ApproachNow and DepartScheduledAiNow vend and
			// register in _stbAiBroker.
			FsNewAICreatedByStb(requestId, simObjectId);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleNewStbdsAi()");

		}




		/// <summary>
		/// Initiates approach now processing.
		/// </summary>
		private void ApproachNow(object sender, EventArgs e) {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.ApproachNow: Creating additional arrival flight request based on AI #{0}#.", _selectedObjectID);

			// Only the three statuses listed below produce a rejection message; every other
			// status, including the valid one, falls through to default.
			ApproachNowCmdStatus commandStatus = isApproachNowCmdValid(_selectedObjectID);
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.ApproachNow commandStatus:{0}", commandStatus);

			// Check Approach Now is valid.
			switch (commandStatus) {
			case PELRENIX.STB.Client.STBClient.ApproachNowCmdStatus.SimulatorNotFlying:
				Language.Dialogue("The Approach Now command cannot be sent to the simulator as the simulator is not currently active.", Language.MsgSeverity.Warning, this);
				break;

			case PELRENIX.STB.Client.STBClient.ApproachNowCmdStatus.UserAircraft:
				Language.Dialogue("The Approach Now command cannot be applied to the user's aircraft.", Language.MsgSeverity.Warning, this);
				break;

			case PELRENIX.STB.Client.STBClient.ApproachNowCmdStatus.AlreadyInSim:
				Language.Dialogue("The Approach Now command cannot be applied flights where the AI aircraft operating the flight already exisits in the simulator.", Language.MsgSeverity.Warning, this);
				break;

			default:
				// Get selected flight.
				DataRow selectedFlight = _aiDataTable.Rows.Find(_selectedObjectID);
				// The row can disappear between the user's selection and this click, so a missing
				// row ends processing with a warning.
				if (selectedFlight == null) {
					Language.Dialogue("The Approach Now command cannot be sent to the simulator as the selected flight is no longer " +
						"available in STB.", Language.MsgSeverity.Warning, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.ApproachNow");
				}
				else {

					// Check departure icao is not the same as arrival ICAO
					string selectedFlightDepartureIcao = (string)selectedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
					string selectedFlightArrivalIcao = (string)selectedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
					// Equal ICAOs would make orginalDistance zero, and the time ratio computed
					// further down would then divide by zero.
					if (selectedFlightDepartureIcao == selectedFlightArrivalIcao) {
						string departureMatchesArrivalMsg = "Approach Now cannot be used for AI flights scheduled to depart from and arrive at the same airport.  Please use Depart Now instead.";
						Language.Dialogue(departureMatchesArrivalMsg, Language.MsgSeverity.Warning, this);
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.ApproachNow");
					}
					else {
						// The two airports feed both the planner dialogue and the distance used to
						// scale the flight time.
						Airport selectedFlightDepartureAirport = _cacheManager.airports.Get(selectedFlightDepartureIcao, false);
						Airport selectedFlightArrivalAirport = _cacheManager.airports.Get(selectedFlightArrivalIcao, false);

						// Duplicate existing flight, extending arrival time as required within limits.
						DataRow newFlight	 = CloneFlight(selectedFlight);

						// Invoke flight planner dialogue.
						ApproachNowDialogue appNowDialogue = 
							new ApproachNowDialogue(selectedFlightDepartureAirport, selectedFlightArrivalAirport, _userAircraft.vector);


						// ShowDialog is modal and returns only when the dialogue closes; okClicked
						// tells OK apart from cancel, and on cancel the cloned row is simply
						// dropped.
						appNowDialogue.ShowDialog(this);
						if ( ! appNowDialogue.okClicked) {
							if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.ApproachNow: User Cancel on dialogue.");
						}
						else {

							// Update the flight data as it's been created/modified.
							InternalData newFlightData = (InternalData) newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
							// These fields belong to the clone's InternalData, so the selected
							// flight keeps its schedule links while the copy is marked as an
							// Approach Now duplicate of it.
							newFlightData.scheduleId = 0;	// Not associated with any scheduled AI any longer.
							newFlightData.stbOperatedFlight = STB_OPERATED_TYPE.APPROACH_NOW;
							newFlightData.scheduleType = SCHEDULE_TYPE.OTHER;
							newFlightData.scheduleDuplicateOf = _selectedObjectID;
							newFlightData.flightPlanLoaded = true;
							// Both UT2 database links are set to -1 so the duplicate is tied to no
							// previous or next database leg.
							newFlightData.prevUT2DbId = -1;
							newFlightData.nextUT2DbId = -1;

							RemissionStbOpFlight(0, newFlight, newFlightData);

							// Create new AI entry for this activity.
							uint approachNowReqId = _stbAiRequestIdFactory.Vend();
							if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ApproachNow: stbAiRequestIdFactory generated ID:{0} for duplicate based on flight ID:{1}", approachNowReqId, _selectedObjectID);
							// The broker entry wraps the cloned row together with the current sim
							// absolute time plus 600.
							StbOperatedFlight newFlightActive = new StbOperatedFlight(newFlight, _simTime.absoluteTime + 600);
							_stbAiBroker.Add(approachNowReqId, newFlightActive);

							// Calculate updated arrival time based on flight planner flight path distance.
							double orginalDistance = selectedFlightArrivalAirport.GetDistance(selectedFlightDepartureAirport.latitude, selectedFlightDepartureAirport.longitude);
							if (orginalDistance < appNowDialogue.FlightPlanner.distanceToArrival) {
								// The user has chosen a location beyond the airport.  This will result in invalid calculation, typically a negative flight time.
								string outboundMissionMsg =
									"The requested distance from the arrival airport where the Approach Now AI aircraft will be created is larger " +
									"than the total distance in the flight plan.  Please reduce the distance from the airport, noting that it must be at " +
									"least 20nm.  If the flight plan distance is less than 20nm, Approach Now cannot be used for the chosen flight.";
								Language.Dialogue(outboundMissionMsg, Language.MsgSeverity.Info, this);
								if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ApproachNow:");

							}
							else {

								// We have a valid distance.  Setup the request now.

								// Because we're duplicating, we need to add the full flight duration to the arrival time.
								long originalDeparture = (long)newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
								long originalArrival = (long)newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
								// Example: a scheduled departure of 36000 and arrival of 39600
								// give flightTime = 3600 seconds.
								long flightTime = originalArrival - originalDeparture;   // Get original flight duration.
								// Example: orginalDistance 300, distanceToArrival 100 and
								// flightTime 3600 give 100 / 300 * 3600 = 1200 seconds, rounded to
								// an int on the next line.
								double totflight = appNowDialogue.FlightPlanner.distanceToArrival / orginalDistance * flightTime;
								int distanceToArrivalSecs = (int)Math.Round(totflight);

								// Example: with absoluteTime 100000, 1200 seconds and
								// arrivalScheduleOffset 300, the new arrival is 101500.
								long newArrivalAbsoluteTime = (_simTime.absoluteTime + distanceToArrivalSecs + _liveSettings.arrivalScheduleOffset);
								newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = newArrivalAbsoluteTime;
								// The adapter turns the absolute arrival time into local display
								// values using the sim's time zone offset.
								StbDateTimeAdapter arrivalLocalDT = new StbDateTimeAdapter((ulong)newArrivalAbsoluteTime, _simTime.timeZoneOffset);

								if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ArrivalAbs:{0}, timeToArrive:{1}, arrivalLocalDT:{2}",
									originalArrival, newArrivalAbsoluteTime, arrivalLocalDT);
								// The current sim time is passed as the reference for the list
								// text, and no rounding is applied.
								newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalLocalDT.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None); // Update arrival display time
								newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalLocalDT.GetDayOfWeek(RoundingMethod.None);

								// The original duration is subtracted from the new arrival to get
								// the new departure time. Example: 101500 - 3600 = 97900, which is
								// earlier than the current 100000 whenever the scaled time is
								// shorter than the full flight.
								long flightDurationSecs = newArrivalAbsoluteTime - flightTime;
								StbDateTimeAdapter departLocalDT = new StbDateTimeAdapter((ulong)flightDurationSecs, _simTime.timeZoneOffset);
								newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departLocalDT.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None); // Update departure display time
								newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = departLocalDT.GetDayOfWeek(RoundingMethod.None);
								// The departure absolute time is written last, after its display
								// fields, from the same value.
								newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = flightDurationSecs;

								if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ApproachNow: Created Request {0}, flight Record {1}", approachNowReqId, FormatFlightDescription(newFlight));

								// Create the flight in the simulator.

								STB_CREATED_AI stbAiReqId = (STB_CREATED_AI)Enum.ToObject(typeof(STB_CREATED_AI), approachNowReqId);
								string aircraftModel = (string)newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
								string registration = (string)newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
								// Zero is sent when the row has no flight number; a non-numeric
								// value makes Convert.ToInt32 throw FormatException.
								int flightNumber = 0;
								if (!string.IsNullOrEmpty(newFlightData.fsFlightNumber))
									flightNumber = Convert.ToInt32(newFlightData.fsFlightNumber);

								// In remote mode the planner is handed to the remote database. In
								// local mode an XML plan file is written, and the AI is created
								// from that file and the planner's position.
								if (_fsIsRemote) {
									Ut2RemoteDatabase remoteUt2Database = (Ut2RemoteDatabase) _ut2Database;
									FlightPlannerBase flightPlanner = ((FlightPlannerBase)appNowDialogue.FlightPlanner).Clone();
									remoteUt2Database.CreateAirboureAi(
										(uint)stbAiReqId, 
										aircraftModel,
										registration,
										flightNumber,
										flightPlanner);

								} else {
									// The plan file path comes from the selected source flight's
									// object ID, not from the new request ID.
									string flightPlanPath = FlightPlanner.FormatFlightPlanPath(_selectedObjectID);
									appNowDialogue.FlightPlanner.CreateXmlPlan(flightPlanPath);
									this.CreateAirbourneAI(stbAiReqId, aircraftModel, registration, flightNumber,
										flightPlanPath, ((FlightPlannerBase)appNowDialogue.FlightPlanner).position);
								}
								// Confirms the request in the message box, prefixed with the sim
								// local time in HHMM form.
								DisplayBoxMessage(string.Format("{0} Request to Create AI and Approach Now sent to simulator for flight {1}",
									_simLocalTimeHHMM, FormatFlightDescription(newFlight)));

								if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ApproachNow FlightRecord:{0}", newFlight);
							}
						}
					}					
				}
				break;
			}
		}






		/// <summary>
		/// Departs scheduled flight.
		/// </summary>
		/// <param name="departingFlightId">Simulator object ID of the departing flight.</param>
		private void DepartScheduledAiNow(
			uint departingFlightId,
			DataRow originalFlight
		) {
			// Creates a parked duplicate of a scheduled AI at its departure airport, moved so that
			// it departs at the current sim time and keeps its original duration.
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write($"> DepartScheduledAiNow: Creating additional departure flight based on AI #{departingFlightId}#.");

			// These settings change the clone's own InternalData, so the original row keeps its
			// state and schedule links.
			DataRow newFlight	 = CloneFlight(originalFlight);
			InternalData newFlightData = (InternalData)newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
			newFlightData.stbOperatedFlight = STB_OPERATED_TYPE.DEPART_NOW;
			// A new duplicate starts in the "sleep" state, which DepartMaterialisedAiNow also
			// requires before it will load a plan.
			newFlightData.fsState = "sleep";  // Will be replaced with actual state if object actually exists in the sim.
			// Links the clone back to the scheduled flight it copies and detaches it from any
			// schedule and UT2 database legs.
			newFlightData.scheduleDuplicateOf = departingFlightId;
			newFlightData.scheduleId = 0;
			newFlightData.prevUT2DbId = -1;
			newFlightData.nextUT2DbId = -1;

			RemissionStbOpFlight(0, newFlight, newFlightData);

			// Update new flight times.
			// Determine departure airport from route.
			string departureIcao = (string)newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			string arrivalIcao = (string)newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			Airport departureAirport = _cacheManager.airports.Get(departureIcao, false);
			Airport arrivalAirport = _cacheManager.airports.Get(arrivalIcao, false);

			// Work out the actual distance from the centroids.
			double distance = arrivalAirport.GetDistance(departureAirport.latitude, departureAirport.longitude);

			// Update state absolute times to represnt now.
			long orginalDeparturetAbsolute = (long)newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
			long orginalArrivalAbsolute = (long)newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
			// The original duration is kept so the arrival can be moved by the same amount as the
			// departure.
			long orginalFlightDuration = orginalArrivalAbsolute - orginalDeparturetAbsolute;

			// Use the absolute time conversion to display the early departure time.
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = _simTime.absoluteTime;
			StbDateTimeAdapter absDate = new StbDateTimeAdapter((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset);
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = absDate.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None);
			newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = absDate.GetDayOfWeek(RoundingMethod.None);

			// Example: a flight scheduled 36000 to 43200 lasts 7200 seconds; with the current time
			// at 50000 the new arrival is 57200.
			long arrivalAbsoluteTime = _simTime.absoluteTime + orginalFlightDuration;
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = arrivalAbsoluteTime;
			StbDateTimeAdapter arrivalAbsDate = new StbDateTimeAdapter((ulong)arrivalAbsoluteTime, _simTime.timeZoneOffset);
			newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalAbsDate.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None); // Update arrival display time
			newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalAbsDate.GetDayOfWeek(RoundingMethod.None);

			// Create entry for this activity.
			uint stbdsAiReqId = _stbAiRequestIdFactory.Vend();
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DepartScheduledAiNow: stbAiRequestIdFactory generated ID:{0} for duplicate based on flight ID:{1}", stbdsAiReqId, departingFlightId);
			StbOperatedFlight stbOpFlight = new StbOperatedFlight(newFlight, _simTime.absoluteTime + 600);
			_stbAiBroker.Add(stbdsAiReqId, stbOpFlight);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DepartScheduledAiNow: Created Request {0}, flight Record {1}", 
				stbdsAiReqId, FormatFlightDescription(newFlight));

			// Create the flight in the simulator.
			STB_CREATED_AI stbaiReqId = (STB_CREATED_AI)Enum.ToObject(typeof(STB_CREATED_AI), stbdsAiReqId);
			string title = (string)newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
			string registration = (string)newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
			// The AI is created parked at the departure airport by title and registration.
			CreateFsParkedAi(stbaiReqId, title, registration, departureIcao);

			DisplayBoxMessage(string.Format("{0} Request to Create AI and Depart Now sent to simulator for flight {1}",
				_simLocalTimeHHMM, FormatFlightDescription(newFlight)));

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< DepartScheduledAiNow");

		}




		/// <summary>
		/// Extracts the user selected or replacement flight (for STB Managed flights) and passes it
		/// back with the test results in the return data.
		/// </summary>
		/// <param name="departObjectId">Passed by reference and returns the object ID of either the 
		/// user selection or replacement for stb managed flight.</param>
		/// <param name="flight">Passed by reference and returns the DataRow to depart.</param>
		/// <returns>True if all OK, flase if presence of selection or replacemnt cannot be verified.</returns>
		private bool FindDepartNowAi(ref uint departObjectId, ref DataRow flight) {
			// Returns the object to depart, taking the replacement over the selection when one is
			// set, and shows a dialogue in either case where the row is missing.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FindDepartNowAi() _selected:{0}, _replacment:{1}.", _selectedObjectID, _replacementObjectID);

			// Zero in _replacementObjectID means there is no replacement, so the user's own
			// selection is used.
			if (_replacementObjectID == 0) {

				// Flight to depart is the selected object.
				departObjectId = _selectedObjectID;
				// The out values are assigned even on failure, so a caller gets the ID searched
				// for and a null row.
				flight = _aiDataTable.Rows.Find(departObjectId);
				if (flight == null) {
					// STB might have deleted the selected flight since the user right clicked.
					string[] msgVars = {departObjectId.ToString()};
					Language.Dialogue(Language.STRING_KEYS.UD_WARN_STB_DELETED_YOUR_SELECTED_FLT, msgVars, Language.MsgSeverity.Warning, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FindDepartNowAi() Failed, selected flight does not exist.  Perhaps Sim just deleted it?");
					return false;

				} else {
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FindDepartNowAi() Complete, found selected flight " + _selectedObjectID);
					return true;

				}

			} else {

				// Flight to depart is a replacement, since the user's schedule wanted to use this AI for 
				// STB management.
				departObjectId = _replacementObjectID;
				flight = _aiDataTable.Rows.Find(departObjectId);
				if (flight == null) {
					// STB might have deleted the selected flight since the user right clicked.
					string[] msgVars = {departObjectId.ToString()};
					Language.Dialogue(Language.STRING_KEYS.UD_WARN_STB_DELETED_YOUR_SELECTED_FLT, msgVars, Language.MsgSeverity.Warning, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FindDepartNowAi() Failed, replacement flight does not exist.  Perhaps Sim just deleted it?");
					return false;

				} else {
					// Before returning success, tells the user which replacement flight will be
					// used, showing its local departure time, flight number and arrival airport.
					string[] msgVars = {(string)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME], (string)flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER], (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]};
					Language.Dialogue(Language.STRING_KEYS.UD_INFO_USING_REPLACEMENT_AC, msgVars, Language.MsgSeverity.Info, this);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FindDepartNowAi() Complete, found repacelment flight " + _replacementObjectID);
					return true;

				}

			}
		}


		/// <summary>
		/// Builds a plan from the two cached airports and the cruise altitude, writes it to an XML
		/// file named from the object ID, then loads that file into the simulator object. The file
		/// has to be written before the load call.
		/// </summary>
		private void CreateAndLoadAiFlightPlanLocal(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt) {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> CreateAndLoadAiFlightPlanLocal() simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}", simObjectId, departureIcao, arrivalIcao, cruiseAlt);

			Airport departureAirport = this._cacheManager.airports.Get(departureIcao, true);
			Airport arrivalAirport = this._cacheManager.airports.Get(arrivalIcao, true);

			// Create the flight plan xml files for the simulator.
			string filepath = FlightPlanner.FormatFlightPlanPath(simObjectId);
			FlightPlanner fp = new FlightPlanner(departureAirport, arrivalAirport, cruiseAlt);
			fp.CreateXmlPlan(filepath);
			this.LoadFsAiFlightPlan(simObjectId, filepath);

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CreateAndLoadAiFlightPlanLocal()");
		}


		private void CreateAndLoadAiFlightPlanRemote() {
		}

		/// <summary>
		/// Chooses local or remote plan creation from _fsIsRemote; locally a plan file is built on
		/// this machine, while remotely only the IDs, ICAOs and altitude are sent.
		/// </summary>
		private void CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt) {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> TB.createAndLoadAiFlightPlan() simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}", simObjectId, departureIcao, arrivalIcao, cruiseAlt);

			if ( ! this._fsIsRemote) {
				this.CreateAndLoadAiFlightPlanLocal(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CreateAndLoadAiFlightPlan(): Local.");
				return;
			}

			// Send to remote machine.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("TB.CreateAndLoadAiFlightPlan() Sending to STB-DS.");
			Ut2RemoteDatabase remoteUt2Database = (Ut2RemoteDatabase)this._ut2Database;
			remoteUt2Database.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< TB.CreateAndLoadAiFlightPlan() Sent to STB-DS.");
		}


		/// <summary>
		/// Process the designated materialised AI for an early departure.
		/// </summary>
		/// <param name="simObjectId"></param>
		/// <param name="flight"></param>
		private void DepartMaterialisedAiNow(uint simObjectId,	DataRow flight) {
			// Loads a flight plan into an already existing sleeping AI so that it leaves now,
			// instead of creating a new one.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> DepartMaterialisedAiNow() simObjectId:" + simObjectId);

			// Determine departure airport from route.
			string departureIcao = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			string arrivalIcao = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			InternalData flightData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// Any state other than "sleep" counts as already active and is refused with the
			// registration and route; a null fsState would throw NullReferenceException here.
			if ( ! flightData.fsState.Equals("sleep")) {
				string[] msgVars = {simObjectId.ToString(),
									  (string)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID], // Registration
									  departureIcao,
									  arrivalIcao}; 
				Language.Dialogue(Language.STRING_KEYS.DEPART_NOW_ALREADY_ACTIVE, msgVars, Language.MsgSeverity.Warning, this);
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< DepartMaterialisedAiNow() Cannot depart now, AI already active.");
				return;
			}
			// The cruise altitude is looked up by aircraft name and becomes part of the generated
			// flight plan.
			ushort cruiseAlt = this._aircraftDB.GetCruiseAltitude(flightData.fsAircraftName);

			// Sim object ID has to exist for materialised flights, so just use that.
			CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
			// The flag is set as soon as the request is issued; on the remote path that means
			// sent, not confirmed.
			flightData.flightPlanLoaded = true;

			// Set ATC Airline here.
			string cs = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
			// ATC_AIRLINE_NAME holds the callsign that is passed to the simulator's ATC data together with
			// the flight number.
			SetFsAiAtcData(simObjectId, flightData.fsFlightNumber, cs);

			// Reports the request in the message box with the sim local time.
			DisplayBoxMessage(string.Format("{0} Flight {1} requested to Depart Now", _simLocalTimeHHMM, FormatFlightDescription(flight)));

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< DepartMaterialisedAiNow()");

		}


		/// <summary>
		/// Initiates depart now processing.
		/// </summary>
		private void DepartNow(object sender, EventArgs e) {
			// Validates the selection, then sends it to the materialised or scheduled Depart Now
			// path according to the object ID's range.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.DepartNow (via UI Event)");

			DataRow selectedFlight = null;
			InternalData selectedFlightData = null;

			// The row and its InternalData may be null; they are passed as they are to
			// IsDepartNowCmdValid.
			selectedFlight = _aiDataTable.Rows.Find(_selectedObjectID);
			if (selectedFlight != null) selectedFlightData = (InternalData)selectedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			DepartNowCmdStatus commandStatus = IsDepartNowCmdValid(_selectedObjectID, selectedFlight, selectedFlightData);
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.DepartNow Selected flight status:{0}", commandStatus);
			switch (commandStatus) {
				case PELRENIX.STB.Client.STBClient.DepartNowCmdStatus.SimulatorNotFlying:
					Language.Dialogue("The Depart Now command cannot be sent to the simulator as the simulator is not currently active.", Language.MsgSeverity.Warning, this);
					break;
				case PELRENIX.STB.Client.STBClient.DepartNowCmdStatus.UserAircraft:
					Language.Dialogue("The Depart Now command cannot be applied to the user's aircraft.", Language.MsgSeverity.Warning, this);
					break;
				case PELRENIX.STB.Client.STBClient.DepartNowCmdStatus.FlightActive:
					Language.Dialogue("The Depart Now command cannot be sent to the simulator as the selected flight has already departed.", Language.MsgSeverity.Warning, this);
					break;
				case PELRENIX.STB.Client.STBClient.DepartNowCmdStatus.NoArrivalAirport:
					Language.Dialogue("The Depart Now command cannot be sent to the simulator as the selected flight does not have a destination airport.", Language.MsgSeverity.Warning, this);
					break;
				case PELRENIX.STB.Client.STBClient.DepartNowCmdStatus.TooFarAway:
					Language.Dialogue("The Depart Now command cannot be sent to the simulator as the selected flight is too far away from from the user's location.", Language.MsgSeverity.Warning, this);
					break;
				case PELRENIX.STB.Client.STBClient.DepartNowCmdStatus.FlightNotFound:
					Language.Dialogue("The Depart Now command cannot be sent to the simulator as the selected flight does not have a departure associated with it.", Language.MsgSeverity.Warning, this);
					break;

				default:
					// Acceptable flights = materialised AI, scheduled AI, or stb scheduled AI (which are converted to materialsised AI by stb managment).
					if (_selectedObjectID >= EnvironmentConstants.MATERIALISED_AI_FROM &&
						_selectedObjectID <= EnvironmentConstants.MATERIALISED_AI_TO) {
						// Only StbUserException is caught here, and it is rethrown with the flight
						// description and the inner error text in the message.
						try {
							this.DepartMaterialisedAiNow(_selectedObjectID, selectedFlight);
						} catch (StbUserException err) {
							throw new StbUserException($"Unable to perform Depart Now on flight {FormatFlightDescription(selectedFlight)} due to the following error:\n{err}");
						}
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.DepartNow (via UI Event) DepartMaterialisedAiNow.");
					} else if (_selectedObjectID >= EnvironmentConstants.SCHEDULED_AI_FROM &&
						_selectedObjectID <= EnvironmentConstants.SCHEDULED_AI_TO) {
						// IDs in the scheduled range are cloned and created parked, not departed
						// in place.
						this.DepartScheduledAiNow(_selectedObjectID, selectedFlight);
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.DepartNow (via UI Event) DepartScheduleddAiNow.");
					} else {
						// IDs in neither range are refused with an exception, not a dialogue.
						throw new StbUserException($"Unable to perform Depart Now for flight {FormatFlightDescription(selectedFlight)}");
					}
					break;
			}
		}



		/// <summary>
		/// Initiates chase AI processing.
		/// </summary>
		private void ChaseAI(object sender, EventArgs e) {
			// Only the slew state is requested here; FSChase_SlewState takes that state and does
			// the chase checks.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.ChaseAI: Checking user aircraft slew state.");
			RequestFsUserSlewStateForChaseAi();
		}

		/// <summary>
		/// Refuses to chase while slew is on; otherwise validates the target and requests vectors
		/// needed to start the chase.
		/// </summary>
		protected void FSChase_SlewState(bool slewState) {
			string[] msgVars;
			// While the user aircraft is slewing, a warning naming the simulator is shown and
			// nothing else happens.
			if (slewState) {	// Slew is on.
				msgVars = new string[] {FlightSimulator.GetSimulatorName()};
				Language.Dialogue(Language.STRING_KEYS.UD_INFO_CMD_INVALID_SLEW, msgVars, Language.MsgSeverity.Warning, this);
			} else {	// Slew is not on.

				// Check aircraft is valid.
				uint objectId = ResolveSelectedObjectId();
				// The target comes from ResolveSelectedObjectId and must still be in the table and
				// no higher than the materialised AI range.
				DataRow selectedFlight = _aiDataTable.Rows.Find(objectId);
				if (selectedFlight == null || objectId > EnvironmentConstants.MATERIALISED_AI_TO) {
					Language.Dialogue(Language.STRING_KEYS.UD_WARN_STB_DELETED_YOUR_SELECTED_FLT, new string[] { objectId.ToString() }, Language.MsgSeverity.Warning, this);

				} else {
					// Check if the flight came from a non-BGL plan and check if chasing non-BGL flights has been disabled.
					InternalData selectedFlightData = (InternalData)selectedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
					// Flights whose schedule type is not BGL can only be chased when the live
					// setting allows it.
					if (selectedFlightData.scheduleType != SCHEDULE_TYPE.BGL && !_liveSettings.isShadowFollowChaseEnabledForNonBGL) {				
						Language.Dialogue(NON_BGL_CHASE_AI_MSG, Language.MsgSeverity.Warning, this);
					}

					else {

						// Activate the cockpit camera for the chase.
						TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.ACTIVATE_COCKPIT_CAMERA, (uint)0);

						// Update first if return to base is required.
						if (_rtbMode == RETURN_TO_BASE.NOT_ACTIVE) {
							// With no return to base yet recorded, the user aircraft's vector is
							// requested first; otherwise the AI vector is requested directly, with
							// the replacement taking priority over the selection.
							if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.FSChase_SlewState: Obtaining vector for user aircraft for return to base.");
							this.RequestFsUserVectorForChaseAi();
						} else {
							if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.FSChase_SlewState: Return to base already set.  Obtaining AI vector.");
							if (_replacementObjectID != 0)
								this.RequestFsAiChaseVector(_replacementObjectID);
							else 
								this.RequestFsAiChaseVector(_selectedObjectID);
						}

						// The mode is set after the request in both branches, so a later chase
						// from this state requests only the AI vector.
						_rtbMode = RETURN_TO_BASE.FROM_CHASE_AI;
					}

				}
			}
		}




		/// <summary>
		/// Cancels any follow ai vector update.
		/// </summary>
		private void ResetFollowAI() {
			// Cancels periodic vector updates for _trackedObjectID only while a follow is active;
			// clearing the flag makes repeat calls do nothing.
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Cancelling period vector updates for followed aircraft ID #{0}#", _trackedObjectID);
			if (_followActive) {
				this.CancelFsFollowAiUpdates(_trackedObjectID);
				_followActive = false;
			}
		}

	}
}
