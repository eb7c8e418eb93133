/*
 * Builds the Flight Details dialogue, opens settings tabs and sends manoeuvring commands for
 * whichever AI flight is selected; each handler first looks up the row for _selectedObjectID in
 * _aiDataTable and shows an error dialogue if it is gone. ViewFlightDetails picks populate
 * routines by schedule type, and the BGL path works out previous and next legs by following the
 * prevId and nextId links between flight plans cached per airport. Absolute times in seconds and
 * plan times in minutes-within-a-repeat-period are reconciled by CalcPeriodStart, with a whole
 * period added or subtracted when a leg wraps. Every displayed time comes as a Z value plus an L
 * value shifted by the schedule's time zone in minutes.
 */
using System;
using System.Data;
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;

using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;

namespace PELRENIX.STB.Client
{
	public abstract partial class STBClient : Form
	{
        // ----------------------------------------------------
        // Aircraft Airline Edit Window Code
        // ----------------------------------------------------

        /// <summary>
        /// User has right clicked on the General Details panel and selected 'Airline...' so show the
        /// Airlines tab of the settings dialogue.
        /// </summary>
        private void ConfigureFlight_Airline(object sender, System.EventArgs e)
		{
            // Keyed lookup on the table's primary key; a null result means the selected object's
            // row has left the table since the menu opened, so the handler reports CFG016E with
            // the id and stops before reading any column.
            DataRow flightDr = _aiDataTable.Rows.Find(_selectedObjectID);
            if (flightDr == null) {
                Language.Dialogue(Language.STRING_KEYS.CFG016E, new string[] { _selectedObjectID.ToString() }, Language.MsgSeverity.Error, this);
                return;
            }

            // The ATC_AIRLINE_NAME column holds the key that SettingsDialogue uses to pick the
            // matching Airlines record.
            string airlineIcao = (string) flightDr[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];

            // Hand back to main window to display the Airlines tab of the settings dialogue with the
            // appropriate record highlighted.
            SettingsDialogue(SettingsNotebook.TEXT_TABLES.AIRLINES, airlineIcao);
        }


        /// <summary>
        /// User has right clicked on the General Details panel and selected 'Call Sign...' so show the
        /// Call Signs (overrides) tab of the settings dialogue.
        /// </summary>
        private void ConfigureFlight_Callsign( object sender, System.EventArgs e )
        {
            // Same guard as the other ConfigureFlight handlers: with no row for the selected id,
            // the CFG016E dialogue is shown and nothing else happens.
            DataRow flightDr = _aiDataTable.Rows.Find( _selectedObjectID );
            if ( flightDr == null ) {
                Language.Dialogue(Language.STRING_KEYS.CFG016E, new String[] { _selectedObjectID.ToString() }, Language.MsgSeverity.Error, this);
                return;
            }

            // The AIRCRAFT_TITLE column is read here and passed on as the record key for the Call
            // Signs tab.
            string callSign = (string) flightDr[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];

            // Hand back to main window to display the Call Signs tab of the settings dialogue
            // with the appropriate record highlighted.
            SettingsDialogue( SettingsNotebook.TEXT_TABLES.CALLSIGN_OVERRIDES, callSign );
        }

		/// <summary>
		/// User has right clicked on the General Details panel and selected 'Aircraft Details...' so show
		/// the Aircraft tab of the settings dialogue.
		/// </summary>
        private void ConfigureFlight_Aircraft(object sender, System.EventArgs e)
		{
            // Row must exist before its InternalData can be cast; a missing row gives the CFG016E
            // dialogue instead.
            DataRow flightDr = _aiDataTable.Rows.Find(_selectedObjectID);
            if (flightDr == null) {
                Language.Dialogue(Language.STRING_KEYS.CFG016E, new String[] { _selectedObjectID.ToString() }, Language.MsgSeverity.Error, this);
                return;
            }
            // The InternalData object in INTERNAL_FLIGHT_DETAILS carries fsAircraftName, which
            // serves as the Aircraft tab key.
            InternalData iData = (InternalData) flightDr[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // Hand back to main window to display the Aircraft tab of the settings dialogue
			// with the appropriate record highlighted.
            SettingsDialogue(SettingsNotebook.TEXT_TABLES.AIRCRAFT, iData.fsAircraftName);
		}



		///<summary>
		/// Handler used by Flight Details Window to display info on current/next/prev flights
		///</summary>
        private void ViewFlightDetails(object sender, System.EventArgs e)
        {
            // The flight's row is the single source for every populate call below, so a missing
            // row ends the handler before any form is created.
            DataRow aiDataRow = _aiDataTable.Rows.Find(_selectedObjectID);
            if (aiDataRow == null)
            {
                Language.Dialogue(Language.STRING_KEYS.CFG016E, new String[] { _selectedObjectID.ToString() }, Language.MsgSeverity.Error, this);
                return;
            }

            InternalData flight = (InternalData) aiDataRow[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
            // Only the BGL branch uses this converted id; the UT2 branch passes the raw scheduleId
            // and every other case passes 0.
            uint flightPlanId = FlightPlan.ToFlightPlanId(flight.scheduleId);

            // A new form is created on each call and is filled entirely by the populate methods
            // before ShowDialog.
            FlightDetailsForm flightDetails = new FlightDetailsForm();

            // The plan-based previous and next leg lookups run only for BGL schedules that are not
            // STB operated; STB-operated BGL flights and other types fall to the other branches.
            if ( flight.scheduleType == SCHEDULE_TYPE.BGL
                 &&
                 flight.stbOperatedFlight == STB_OPERATED_TYPE.NOT_STB_OPERATED )
            {
                PopulateAircraftDetails( flightDetails, aiDataRow, flightPlanId );
                PopulateNextBglFlightDetails( flightDetails, aiDataRow, flightPlanId );
                PopulatePreviousFlightDetails( flightDetails, aiDataRow, flightPlanId );
            }
            else if ( flight.scheduleType == SCHEDULE_TYPE.UT2 )
            {
                // UT2 flights get aircraft details keyed by scheduleId directly, while their next
                // and previous routines do not fill in leg data.
                PopulateAircraftDetails( flightDetails, aiDataRow, flight.scheduleId );
                PopulateNextUt2FlightDetails( flightDetails, aiDataRow );
                PopulatePreviousUt2FlightDetails( flightDetails, aiDataRow );
            }
            else
            {
                // Passing 0 as the plan id means the flight plan section is filled only if
                // GetDeparturePlan happens to match that id.
                PopulateAircraftDetails( flightDetails, aiDataRow, 0 );
            }

            // Modal with this window as owner, so the main window is blocked until the details
            // form closes.
            flightDetails.ShowDialog(this);
        }

        /// <summary>
        /// Works out which flight plan the selected aircraft flies after its current leg and the
        /// approximate Z and L departure and arrival times of that leg. Failures do not throw; each
        /// returns a bean built from an error message so the caller can report it. Data flows from
        /// the current row's departure airport plan, via its nextId, to the plan at the arrival
        /// airport, then through period arithmetic.
        /// </summary>
        private NextDepartureFlightBean GetNextDepartureFlight( DataRow currFlight, uint currFlightPlanId )
        {
            InternalData flight = (InternalData)currFlight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
            string currAircraftIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ATC_ID ];

            // Without a departure airport there is no airport cache entry to search for the
            // current leg's plan, so an error bean is returned.
            if ( currFlight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ] == DBNull.Value )
            {
                string errorMsg = String.Format( "No departure airport for AI #{0}#.", _selectedObjectID );
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< GetNextDepartureFlight() {0}", new object[] { errorMsg });
                return new NextDepartureFlightBean( errorMsg );
            }

            string currDepartureIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ];
            
            // The current leg's plan lives in the departure airport's cached departures, looked up
            // by the aircraft's ATC_ID and the plan id.
            Airport currDepAirport = _cacheManager.airports.Get( currDepartureIcao, false );
            FlightPlan currDepFlightPlan = currDepAirport.GetDeparturePlan( currAircraftIcao, currFlightPlanId );
            // A null plan means the schedule id cannot be matched at that airport; the message
            // carries the schedule id, airport and AI id for the trace log and the user.
            if (currDepFlightPlan == null)
            {
                string errorMsg = String.Format( "Cannot find current departure flight plan from schedule id {0} at airport {1} for AI #{2}#.",
                    flight.scheduleId,
                    currDepAirport.ToString(),
                    _selectedObjectID );

                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< GetNextDepartureFlight() {0}", new object[] { errorMsg });
                return new NextDepartureFlightBean( errorMsg );
            }

            // The next leg departs from where the current leg arrives, so the search moves to the
            // arrival airport and follows currDepFlightPlan.nextId.
            string remoteAirportIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO ];
            Airport remoteAirport = _cacheManager.airports.Get( remoteAirportIcao, false );
            FlightPlan nextDepFlightPlan = remoteAirport.FindNextDeparturePlan( currAircraftIcao, currDepFlightPlan.nextId );
            // A broken nextId link or a missing plan at the remote airport ends the search with an
            // error bean naming the nextId that failed.
            if (nextDepFlightPlan == null)
            {
                string errorMsg = String.Format( "Cannot find next departure flight plan from schedule id {0} at airport {1} for AI #{2}#.",
                    currDepFlightPlan.nextId,
                    remoteAirport.ToString(),
                    _selectedObjectID );

                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< GetNextDepartureFlight() {0}", new object[] { errorMsg });
                return new NextDepartureFlightBean( errorMsg );
            }

            // Scheduled arrival is an absolute time in seconds; removing arrivalScheduleOffset
            // aligns it with the plan's own arrival minute before the period start is derived. For
            // example, an arrival of 50000 with an offset of 300 gives 49700 for the period
            // calculation.
            long arrivalSimAbsL = (long) currFlight[ (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME ];
            long arrivalSimAbsZ = arrivalSimAbsL - _liveSettings.arrivalScheduleOffset;

            // The period start is found from the current arrival because that is the event nearest
            // in time to the next leg's departure.
            StbDateTimeAdapter arrivalRepeatPeriodStart = CalcPeriodStart( arrivalSimAbsZ, currDepFlightPlan.time.arrivalTime );
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateNextBglFlightDetails() Start of Current Flight Plan Current Period: {0}", new object[] { arrivalRepeatPeriodStart} );
            
            StbDateTimeAdapter nextDepRepeatPeriodStart;
            // Plan times are minutes within the repeat period, so a next departure minute earlier
            // than the current arrival minute means the period wrapped between them.
            if ( nextDepFlightPlan.time.departureTime >= currDepFlightPlan.time.arrivalTime )
            {
                nextDepRepeatPeriodStart = arrivalRepeatPeriodStart;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateNextBglFlightDetails() Next flight departure occurs in the same period as current flight arrival.\ncurrFlightPlan:{0}\nnextFlightPlan:{1}", new object[] { currDepFlightPlan, nextDepFlightPlan } );
            }
            else
            {
                // Wrap case: the next departure lies one whole period later. If the current leg
                // arrives at minute 1380 and the next leg departs at minute 360, then 360 < 1380,
                // so the period start moves forward by SECONDS_IN_PERIOD for the current plan's
                // repeatPeriod before 360 minutes are added.
                nextDepRepeatPeriodStart = arrivalRepeatPeriodStart.AddSeconds( FsScaledTime.SECONDS_IN_PERIOD[(int)currDepFlightPlan.time.repeatPeriod] );
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateNextBglFlightDetails() Next flight departure occurs in the period after current flight arrival.\nprevFlightPlan:{0}\ncurrFlightPlan:{1}", new object[] { currDepFlightPlan, nextDepFlightPlan } );
            }

            // Departure Z time is the period start plus the plan's departure minute; the L time
            // subtracts scheduleTimeZone minutes from it.
            StbDateTimeAdapter nextApproxAbsDepTimeZ = nextDepRepeatPeriodStart.AddMinutes( nextDepFlightPlan.time.departureTime );
            StbDateTimeAdapter nextApproxAbsDepTimeL = nextApproxAbsDepTimeZ.AddMinutes( -flight.scheduleTimeZone );
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateBglNextFlightDetails() Start of Next Flight Departure Period: {0}, next dep Z: {1}, next dep L: {2}", new object[] { nextDepRepeatPeriodStart, nextApproxAbsDepTimeZ, nextApproxAbsDepTimeL } );

            StbDateTimeAdapter nextArrRepeatPeriodStart;
            // A leg whose arrival minute is smaller than its departure minute crosses the period
            // boundary, for example departing at minute 1400 and arriving at minute 100, so its
            // arrival uses the following period.
            if ( nextDepFlightPlan.time.arrivalTime >= nextDepFlightPlan.time.departureTime )
            {
                nextArrRepeatPeriodStart = nextDepRepeatPeriodStart;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateNextBglFlightDetails() Next flight arrival occurs in the same period as the departure.", new object[] { } );
            }
            else
            {
                nextArrRepeatPeriodStart = nextDepRepeatPeriodStart.AddSeconds( FsScaledTime.SECONDS_IN_PERIOD[ (int)currDepFlightPlan.time.repeatPeriod ] );
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateNextBglFlightDetails() Next flight arrival occurs in the next period following the departure.", new object[] { } );
            }

            // The arrival offset removed at the start is added back here, so the next arrival is
            // shown with the same offset as scheduled arrivals in the table.
            StbDateTimeAdapter nextArrAbsTimeZ = nextArrRepeatPeriodStart.AddMinutes( nextDepFlightPlan.time.arrivalTime ).AddSeconds( _liveSettings.arrivalScheduleOffset);
            StbDateTimeAdapter nextArrAbsTimeL = nextArrAbsTimeZ.AddMinutes( -flight.scheduleTimeZone );
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulateNextBglFlightDetails() Start of Next Flight Arrival Period: {0}, next arr Z: {1}, next arr L: {2}", new object[] { nextArrRepeatPeriodStart, nextArrAbsTimeZ, nextArrAbsTimeL } );

            // Success-form constructor; callers test errorMsg to tell a computed result from a
            // failure.
            return new NextDepartureFlightBean( nextDepFlightPlan, nextApproxAbsDepTimeZ, nextApproxAbsDepTimeL, nextArrAbsTimeZ, nextArrAbsTimeL );
        }


        /// <summary>
        /// Fills the next-flight group of the form from GetNextDepartureFlight. A failed lookup is
        /// sent to ContentErrorManager with the underlying message and the group is left unchanged,
        /// including its enabled state.
        /// </summary>
        private void PopulateNextBglFlightDetails( FlightDetailsForm fdPanel, DataRow currFlight, uint currFlightPlanId )
        {
            NextDepartureFlightBean nextFlightData = GetNextDepartureFlight( currFlight, currFlightPlanId );
            if (nextFlightData.errorMsg != null)
            {
                string msg = String.Format( "STB was unable to retrieve details of the next flight for the selected aircraft due to an error.  The error information is as follows:\n{0}", nextFlightData.errorMsg );
                ContentErrorManager.HandleContentError( msg, this );
                return;
            }


            // ATC_ID and the aircraft name from InternalData go with the airline name to
            // GetAirlineData, which supplies the flight type and IATA code for the flight code
            // text.
            string currAircraftIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ATC_ID ];
            InternalData flightData = (InternalData)currFlight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
            
            Airline.CONFIGURATION_DATA airlineData = GetAirlineData( (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME ],
                                                                     flightData.fsAircraftName,
                                                                     currAircraftIcao );
        
            // Planned Flight Code
            fdPanel.NextFlightData.Text = FormatFlightCode( airlineData.flightType, airlineData.iataCode, nextFlightData.flightPlan.flightNumber );
            // With verbose tracing on, the plan id is appended to the flight code shown, e.g. a
            // code followed by " (FlightPlan:42)".
            if (TraceLogEx.traceSwitch.TraceVerbose) fdPanel.NextFlightData.Text = String.Format( "{0} (FlightPlan:{1})", fdPanel.NextFlightData.Text, nextFlightData.flightPlan.id );

            
            // DEPARTURE INFORMATION

            // Get the departure airport name from the config db.
            string airportIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO ];
            // The next leg's departure airport is the current leg's arrival airport, so the
            // current row's ARRIVAL_AIRPORT_ICAO is reused here.
            Airport depAirport = _cacheManager.airports.Get( airportIcao, false );

            // Display details in the panel.
            string depAirportDesc = String.Format("{0} ({1})", depAirport.description.Trim(), depAirport.icaoCode );
            // Airport text is the trimmed description followed by the ICAO code in brackets.
            fdPanel.ConfigureNextDeparture( nextFlightData.departureTimeZ,
                                            nextFlightData.departureTimeL,
                                            depAirportDesc );


            // ARRIVAL INFORMATION
            string arrAirportIcao = nextFlightData.flightPlan.remoteAirport;
            // The next leg's destination comes from the plan's remoteAirport, not from the row,
            // because the row only describes the current leg.
            Airport arrAirport = _cacheManager.airports.Get( arrAirportIcao, false );
            string arrAirportDesc = String.Format( "{0} ({1})", arrAirport.description.Trim(), arrAirport.icaoCode );

            // Display details in the panel.
            fdPanel.ConfigureNextArrival( nextFlightData.arrivalTimeZ,
                                          nextFlightData.arrivalTimeL,
                                          arrAirportDesc );


            // Make the data visible in the panel.
            fdPanel.SetNextFlightGroupEnabledState(true);
        }


        /// <summary>
        /// Returns the start of the repeat period that contains an event, given the event's
        /// absolute time in seconds and its time within the plan in minutes. The minutes are scaled
        /// by 60 and subtracted, then SetToMidnight is applied to the result. For example, an event
        /// at 200000 seconds with a plan time of 600 minutes gives 200000 - 36000 = 164000 seconds
        /// before SetToMidnight.
        /// </summary>
        private StbDateTimeAdapter CalcPeriodStart( long aiSimEventAbsTime, long flightPlanEventAbsTime )
        {
            long flightPlanRepeatPeriodStart = aiSimEventAbsTime - (flightPlanEventAbsTime * 60);
            
            StbDateTimeAdapter currRepeatPeriod = new StbDateTimeAdapter( (ulong) flightPlanRepeatPeriodStart, InitialiserUnits.Seconds );
            currRepeatPeriod.SetToMidnight();

            return currRepeatPeriod;
        }


        /// <summary>
        /// For UT2 flights the next-flight group is only enabled; no plan chain is followed, so its
        /// fields keep the form's initial contents.
        /// </summary>
        private void PopulateNextUt2FlightDetails( FlightDetailsForm fdPanel, DataRow flight )
        {
            fdPanel.SetNextFlightGroupEnabledState( true );
        }


        private void PopulatePreviousUt2FlightDetails( FlightDetailsForm fdPanel, DataRow flight )
        {
        }

        /// <summary>
        /// Fills the previous-flight group by stepping back from the current leg: the current
        /// departure plan's prevId leads to the arrival plan that brought the aircraft to its
        /// current departure airport. Unlike the next-flight path, failures are only traced and the
        /// group stays disabled, with no dialogue to the user.
        /// </summary>
        private void PopulatePreviousFlightDetails( FlightDetailsForm fdPanel, DataRow currFlight, uint currflightPlanId )
        {
            InternalData flight = (InternalData)currFlight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
            string currAircraftIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ATC_ID ];

            // With no departure airport, neither the current plan nor the previous arrival can be
            // found, so the method returns and leaves the group disabled.
            if ( currFlight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ] == DBNull.Value )
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("PopulatePreviousFlightDetails: No departure airport for AI #{0}#.", new object[] { _selectedObjectID } );
                return;
            }

            string currDepartureIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ];

            Airport depAirport = _cacheManager.airports.Get( currDepartureIcao, false );
            // Same plan lookup as the next-flight path: the aircraft's ATC_ID and the plan id,
            // searched at the current departure airport.
            FlightPlan depFlightPlan = depAirport.GetDeparturePlan( currAircraftIcao, currflightPlanId );
            if (depFlightPlan == null)
            {
                if (TraceLogEx.traceSwitch.TraceWarning) TraceLogEx.Write("< PopulatePreviousFlightDetails: Cannot find current departure flight plan from schedule id {0} at airport {1} for AI #{2}#.", new object[] { flight.scheduleId, depAirport, _selectedObjectID });
                return;
            }

            // The previous leg arrived at the airport this aircraft is departing from, so its
            // arrival plan is searched for at the same airport using prevId.
            FlightPlan arrFlightPlan = depAirport.FindPreviousArrivalPlan( currAircraftIcao, depFlightPlan.prevId );
            if (arrFlightPlan == null)
            {   
                if (TraceLogEx.traceSwitch.TraceWarning) TraceLogEx.Write("< PopulatePreviousFlightDetails: Cannot find previous arrival plan from flight plan id {0} at airport {1} for AI #{2}#.", new object[] { depFlightPlan.prevId, depAirport, _selectedObjectID });
                return;
            }

            // The current departure's absolute time anchors the period calculation; unlike the
            // arrival path, no schedule offset is removed first.
            long currDepartureAbsL = (long) currFlight[ (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME ];

            StbDateTimeAdapter currDepartureRepeatPeriodStart = CalcPeriodStart( currDepartureAbsL, depFlightPlan.time.departureTime );
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatPreviousFlightDetails() Start of Current Flight Plan Current Period: {0}", new object[] { currDepartureRepeatPeriodStart } );
            
            StbDateTimeAdapter arrRepeatPeriodStart;
            // If the previous leg's arrival minute is later than the current departure minute, the
            // arrival belongs to the period before.
            if ( depFlightPlan.time.departureTime >= arrFlightPlan.time.arrivalTime )
            {
                arrRepeatPeriodStart = currDepartureRepeatPeriodStart;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatePrevFlightDetails() Previous flight departure occurs in the same period as current flight departure.\nprevFlightPlan:{0}\ncurrFlightPlan:{1}", new object[] { arrFlightPlan, depFlightPlan } );
            }
            else
            {
                // Wrap case: the period start moves back by one period, e.g. a previous arrival at
                // minute 1300 before a current departure at minute 200 uses the prior period.
                arrRepeatPeriodStart = currDepartureRepeatPeriodStart.AddSeconds( -FsScaledTime.SECONDS_IN_PERIOD[(int)depFlightPlan.time.repeatPeriod] );
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatePrevFlightDetails() Previous flight arrives in the period before the current flight departurel.\nprevFlightPlan:{0}\ncurrFlightPlan:{1}", new object[] { arrFlightPlan, depFlightPlan } );
            }

            // arrivalScheduleOffset is added to the previous arrival in the same way as for the
            // next arrival, keeping both displays consistent.
            StbDateTimeAdapter prevArrAbsTimeZ = arrRepeatPeriodStart.AddMinutes( arrFlightPlan.time.arrivalTime ).AddSeconds( _liveSettings.arrivalScheduleOffset );
            StbDateTimeAdapter prevArrAbsTimeL = prevArrAbsTimeZ.AddMinutes( -flight.scheduleTimeZone );
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatePrevFlightDetails() Start of Previous Flight Arrival Period: {0}, prev arr Z: {1}, prev arr L: {2}", new object[] { arrRepeatPeriodStart, prevArrAbsTimeZ, prevArrAbsTimeL } );

            StbDateTimeAdapter prevDepRepeatPeriodStart;
            // A previous leg departing at a later minute than it arrives crossed the period
            // boundary, e.g. departing at minute 1380 and arriving at minute 120, so its departure
            // lies one period before its arrival.
            if ( arrFlightPlan.time.departureTime <= arrFlightPlan.time.arrivalTime )
            {
                prevDepRepeatPeriodStart = arrRepeatPeriodStart;
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatePrevFlightDetails() Previous flight departure occurs in the same period as the arrival.", new object[] { } );
            }
            else
            {
                // Period length comes from the current departure plan's repeatPeriod.
                prevDepRepeatPeriodStart = arrRepeatPeriodStart.AddSeconds( -FsScaledTime.SECONDS_IN_PERIOD[ (int)depFlightPlan.time.repeatPeriod ] );
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatePrevFlightDetails() Previous flight departure occurs in the previous period before the arrival.", new object[] { } );
            }

            // Previous departure time is the derived period start plus the previous plan's
            // departure minute, with L again offset by scheduleTimeZone minutes.
            StbDateTimeAdapter prevApproxAbsDepTimeZ = prevDepRepeatPeriodStart.AddMinutes( arrFlightPlan.time.departureTime );
            StbDateTimeAdapter prevApproxAbsDepTimeL = prevApproxAbsDepTimeZ.AddMinutes( -flight.scheduleTimeZone );
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "PopulatePrevFlightDetails() Start of Previous Flight Departure Period: {0}, prev dep Z: {1}, prev arr L: {2}", new object[] { prevDepRepeatPeriodStart, prevApproxAbsDepTimeZ, prevApproxAbsDepTimeL } );

            
            // Planned flight record
            string airlineIcao = (string) currFlight[ (int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME ];
            // Airline data for the flight code comes from the current row, so the previous leg's
            // code uses the current airline's flight type and IATA code.
            Airline.CONFIGURATION_DATA airlineData = GetAirlineData( airlineIcao,
                                                                     flight.fsAircraftName,
                                                                     currAircraftIcao );

            fdPanel.PreviousFlightData.Text = FormatFlightCode( airlineData.flightType, airlineData.iataCode, arrFlightPlan.flightNumber );
            // Verbose tracing appends the previous plan's id to the displayed code.
            if (TraceLogEx.traceSwitch.TraceVerbose) fdPanel.PreviousFlightData.Text = String.Format( "{0} (FlightPlan:{1})", fdPanel.PreviousFlightData.Text, arrFlightPlan.id );

            // Arrival Airport (dep is where this AI is with location information).
            Airport arrAirport = depAirport;

            string arrAirportIcao;

            // The previous arrival airport is the current departure airport already fetched, so no
            // second cache lookup is needed.
            string arrAirportDesc = String.Format( "{0} ({1})", arrAirport.description.Trim(), arrAirport.icaoCode );
            // Display details in the panel.
            fdPanel.ConfigurePreviousArrival( prevArrAbsTimeZ,
                                              prevArrAbsTimeL,
                                              arrAirportDesc );


            // Departure Airport
            arrAirportIcao = arrFlightPlan.remoteAirport;   // Departed from where currently based.
            // The previous arrival plan's remoteAirport is where that leg started, so it is the
            // airport shown for the previous departure.
            Airport depAirport2 = _cacheManager.airports.Get( arrAirportIcao, false );

            string prevDepAirportDesc = String.Format( "{0} ({1})", depAirport2.description.Trim(), depAirport2.icaoCode );
            // Display details in the panel.
            fdPanel.ConfigurePreviousDeparture( prevApproxAbsDepTimeZ,
                                                prevApproxAbsDepTimeL,
                                                prevDepAirportDesc );

            // Make data visible.
            fdPanel.SetPreviousFlightGroupEnabledState(true);
		}


        // ------------------------------------------------
        // Populate Aircraft, Current Flight and User Panels
        // ------------------------------------------------
        private void PopulateAircraftDetails( FlightDetailsForm fdPanel, DataRow flight, uint flightPlanId )
        {
            // Fills the aircraft, airline, current-flight and flight-plan sections of the form
            // from one table row. flightPlanId is only used to find the departure plan and for
            // verbose trace text. Columns that hold DBNull or sentinel values are shown as "N/A",
            // "Unknown", "Unavailable" or as null times.
            string icao = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME ];
            string registration = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ATC_ID ];

            // An empty registration shows just the aircraft type; otherwise the ATC_ID is added in
            // brackets after the type.
            if ( registration == "" )
                fdPanel.AircraftData.Text = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE ];
            else
                fdPanel.AircraftData.Text = String.Format("{0} ({1})", flight[ (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE ], flight[ (int)AI_DATA_TABLE_COLUMNS.ATC_ID ] );

            if ( flight[ (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE ] == DBNull.Value )
                fdPanel.AircraftTitleData.Text = "N/A";
            else
                fdPanel.AircraftTitleData.Text = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE ];

            // Column index 3 is read directly rather than through the column enum; when it is null
            // the airline shows "N/A", otherwise its value is followed by the ATC_AIRLINE_NAME
            // value in brackets.
            if ( flight[ 3 ] == DBNull.Value )
                fdPanel.AirlineData.Text = "N/A";
            else
                fdPanel.AirlineData.Text = String.Format("{0} ({1})", flight[ 3 ], (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME ] );

            // A DBNull flight number leaves the field as the form created it, while an empty
            // string is shown as "N/A".
            if (flight[ (int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER ] != DBNull.Value)
            {
                // Later verbose tracing may append schedule ids to this same text.
                fdPanel.FlightData.Text = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER ];
                if (fdPanel.FlightData.Text == "") fdPanel.FlightData.Text = "N/A";
            }        

            InternalData iData = (InternalData) flight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
            // The indicator is only ever made visible here; for non-STB flights the form's initial
            // visibility is kept.
            if ( iData.stbOperatedFlight != STB_OPERATED_TYPE.NOT_STB_OPERATED ) fdPanel.StbOpFlight.Visible = true;

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                // BGL rows show both the converted plan id and the schedule id, while UT2 rows
                // show the passed id and the UT2_DB_ID column.
                if ( iData.scheduleType == SCHEDULE_TYPE.BGL )
                    fdPanel.FlightData.Text = String.Format("{0} (FlightPlan:{1}, Schedule:{2})", fdPanel.FlightData.Text, flightPlanId, iData.scheduleId );
                else if ( iData.scheduleType == SCHEDULE_TYPE.UT2 )
                    fdPanel.FlightData.Text = String.Format("{0} (sID:{1}, ut2ID:{2})", fdPanel.FlightData.Text, flightPlanId, flight[ (int)AI_DATA_TABLE_COLUMNS.UT2_DB_ID ] );
            }

            // Get the departure airport name and time from the config db, if available.
            string depAirportIcao = null;
            if (flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ] != DBNull.Value)
                depAirportIcao = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ];
            
            StbDateTimeAdapter depSimTimeL = null;
            StbDateTimeAdapter depSimTimeZ = null;

            // long.MaxValue is the table's marker for no scheduled time; in that case both time
            // values stay null and are passed to the form as null.
            long eventTime = (long) flight[ (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME ];
            if ( eventTime != long.MaxValue )
            {
                depSimTimeZ = new StbDateTimeAdapter( (ulong) eventTime, InitialiserUnits.Seconds );
                // L time is Z minus scheduleTimeZone minutes, e.g. a scheduleTimeZone of -120
                // moves the L time two hours later than Z.
                depSimTimeL = depSimTimeZ.AddMinutes( -iData.scheduleTimeZone );
            }

            // Without both a description and an ICAO code the departure is labelled "Unknown",
            // though any scheduled times are still shown.
            if ( flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION ] == DBNull.Value || depAirportIcao == null )
            {
                fdPanel.ConfigureCurrentDeparture( depSimTimeZ,
                                                   depSimTimeL,
                                                   "Unknown" );
            }
            else
            {
                string depAirportName = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION ];
                // Text reads as the trimmed airport name, the ICAO code in brackets, then the
                // parking value, all separated by spaces.
                string depAirport = string.Format("{0} ({1}) {2}", depAirportName.Trim(), depAirportIcao, flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING ] );
                fdPanel.ConfigureCurrentDeparture( depSimTimeZ,
                                                   depSimTimeL,
                                                   depAirport );
            }


            // Get the arrival airport name and time from the config db, if available.
            StbDateTimeAdapter arrSimTimeL = null;
            StbDateTimeAdapter arrSimTimeZ = null;

            // The same long.MaxValue marker check applies to the arrival time.
            eventTime = (long) flight[ (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME ];
            if ( eventTime != long.MaxValue )
            {
                arrSimTimeZ = new StbDateTimeAdapter( (ulong) eventTime, InitialiserUnits.Seconds );
                arrSimTimeL = arrSimTimeZ.AddMinutes( -iData.scheduleTimeZone );
            }

            // Arrival needs both the description and the ICAO columns, the same rule as departure.
            if ( flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION ] == DBNull.Value || flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO ] == DBNull.Value )
            {
                fdPanel.ConfigureCurrentArrival( arrSimTimeZ,
                                                 arrSimTimeL,
                                                 "Unknown" );
            }
            else
            {
                string arrAirportName = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION ];
                string arrAirportIcao = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO ];
                string arrAirport = string.Format("{0} ({1}) {2}", arrAirportName.Trim(), arrAirportIcao, flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING ] );
                fdPanel.ConfigureCurrentArrival( arrSimTimeZ,
                                                 arrSimTimeL,
                                                 arrAirport );
            }


            // Logo is loaded by the ATC_AIRLINE_NAME value read at the start of the method.
            fdPanel.airlineLogo.Image = LoadAirlineLogo( icao );


            // FLIGHT PLAN DATA

            Airport departureAirport = _cacheManager.airports.Get( depAirportIcao, false );
            string aircraftType = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ATC_ID ];
            // Plan lookup is keyed by ATC_ID and the plan id passed in; when no plan matches, the
            // three plan fields show "Unavailable".
            FlightPlan flightPlan = departureAirport.GetDeparturePlan(aircraftType, flightPlanId);
            if (flightPlan != null)
            {
                // _fpSourceCache maps the plan's sourcePathId to the text shown as the schedule
                // file.
                fdPanel.ScheduleFileCtrl.Text = _fpSourceCache.Get(flightPlan.sourcePathId);
                System.Globalization.TextInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo;
                // The enum name has underscores turned into spaces, is lowercased, then
                // title-cased with the current culture, so a name like SOME_NAME is shown as "Some
                // Name".
                fdPanel.RepeatPeriod.Text = culture.ToTitleCase(flightPlan.time.repeatPeriod.ToString().Replace('_', ' ').ToLower());
                string flightType = (flightPlan.isIfr == true) ? "IFR" : "VFR";
                // Shows the slider value as a percentage followed by the rule type, e.g. "75%,
                // IFR".
                fdPanel.SliderData.Text = String.Format("{0}%, {1}", flightPlan.slider, flightType);
            }
            else
            {
                fdPanel.SliderData.Text = "Unavailable";
                fdPanel.RepeatPeriod.Text = "Unavailable";
                fdPanel.ScheduleFileCtrl.Text = "Unavailable";
            }

            // scheduleTimeZone is in minutes and its sign is the reverse of the shown offset: -120
            // gives "Zulu +2h", 300 gives "Zulu -5h". Integer division drops part-hours, so -90
            // gives "Zulu +1h".
            if ( iData.scheduleTimeZone == 0 ) fdPanel.TimeZone.Text = "Zulu";
            else if ( iData.scheduleTimeZone < 0 ) fdPanel.TimeZone.Text = String.Format("Zulu +{0}h", -iData.scheduleTimeZone / 60 );
            else fdPanel.TimeZone.Text = String.Format("Zulu -{0}h", iData.scheduleTimeZone / 60 );
        }


        /// <summary>
        /// Shows the flight identified by _replacementObjectID in the form's next-flight and
        /// current-flight fields; if that id has no row the form is left unchanged.
        /// </summary>
        private void PopulateTerminatedDetails( FlightDetailsForm fdPanel )
        {
            DataRow flight = _aiDataTable.Rows.Find(_replacementObjectID);
            if (flight != null)
            {
                fdPanel.SetNextFlightGroupEnabledState(true);
                // The flight number is cast directly to string, with no DBNull or empty check as
                // in PopulateAircraftDetails.
                fdPanel.NextFlightData.Text = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER ];
                InternalData iData = (InternalData) flight[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
                
                // Departure Information
                long eventTime = (long) flight[ (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME ];
                // Both times are built straight from the stored seconds, with no long.MaxValue
                // check, and L is offset by the schedule time zone as elsewhere.
                StbDateTimeAdapter currentltimeZ = new StbDateTimeAdapter( (ulong) eventTime, InitialiserUnits.Seconds );
                StbDateTimeAdapter currentltimeL = currentltimeZ.AddMinutes( -iData.scheduleTimeZone );

                // Unknown airports use the same rule as the current-flight section: description
                // and ICAO must both be present.
                if ( flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION ] == DBNull.Value || flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ] == DBNull.Value )
                {
                    fdPanel.ConfigureCurrentDeparture( currentltimeZ,
                                                       currentltimeL,
                                                       "Unknown" );
                }
                else
                {
                    string depAirportName = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION ];
                    string depAirportIcao = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO ];
                    string depAirport = string.Format("{0} ({1}) {2}", depAirportName.Trim(), depAirportIcao, flight[ (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING ] );
                    fdPanel.ConfigureCurrentDeparture( currentltimeZ,
                                                       currentltimeL,
                                                       depAirport );
                }


                // Arrival info - Will need to wait for schedule refresh to get next route.
                long newAiEventTime = (long) flight[ (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME ];
                // Arrival times come from the replacement row's scheduled arrival column,
                // converted the same way as the departure.
                StbDateTimeAdapter nextltimeZ = new StbDateTimeAdapter( (ulong) newAiEventTime, InitialiserUnits.Seconds );
                StbDateTimeAdapter nextltimeL = nextltimeZ.AddMinutes( -iData.scheduleTimeZone );

                if ( flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION ] == DBNull.Value || flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO ] == DBNull.Value )
                {
                    fdPanel.ConfigureCurrentArrival( nextltimeZ,
                                                     nextltimeL,
                                                     "Unknown" );
                }
                else
                {
                    string arrAirportName = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION ];
                    string arrAirportIcao = (string) flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO ];
                    string arrAirport = string.Format("{0} ({1}) {2}", arrAirportName.Trim(), arrAirportIcao, flight[ (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING ] );
                    fdPanel.ConfigureCurrentArrival( nextltimeZ,
                                                     nextltimeL,
                                                     arrAirport );
                }
            }
        }

        // ------------------------------------------------
        // AI Flight Context Menu Manoevering Control
        // ------------------------------------------------
        /// <summary>
        /// Send arrive now request to the simulator.
        /// </summary>
        private void ArriveNow(object sender, System.EventArgs e)
        {
            // Sends an arrive-now request only after the row exists and IsArriveNowCmdValid gives
            // a status not rejected by the switch below.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.ArriveNow() FsObjectId: #{0}#", new object[] { _selectedObjectID } );

            DataRow flightDr = _aiDataTable.Rows.Find( _selectedObjectID );
            // A missing row gives CFG038E with the object id and the simulator name, a different
            // message key from the ConfigureFlight handlers.
            if ( flightDr == null ) {
                string[] params0 = new string[] { _selectedObjectID.ToString(), FlightSimulator.GetSimulatorName() };
                Language.Dialogue( Language.STRING_KEYS.CFG038E, params0, Language.MsgSeverity.Error, this );
                return;
            }

            InternalData flightData = (InternalData)flightDr[ (int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS ];
            // The validity check receives the id, the row and its InternalData; each rejecting
            // status shows its own dialogue and returns before any request is sent.
            ArriveNowCmdStatus commandStatus = IsArriveNowCmdValid( _selectedObjectID, flightDr, flightData );
		    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("STBClient.ArriveNow commandStatus: {0}", new object[] { commandStatus } );
            switch ( commandStatus )
            {
                case ArriveNowCmdStatus.NotDeparted:        Language.Dialogue("Cannot send the Arrive Now command to the simulator as the selected flight has not departed its current airport.", Language.MsgSeverity.Error, this); return;
                case ArriveNowCmdStatus.NotInSimulator:     Language.Dialogue("Cannot send the Arrive Now command to the simulator as the selected flight is not present as an AI object in the simulator.", Language.MsgSeverity.Error, this); return;
                case ArriveNowCmdStatus.UserAircraft:       Language.Dialogue("Cannot use the Arrive Now command for the User Aircraft.", Language.MsgSeverity.Error, this); return;
                case ArriveNowCmdStatus.NotBglTraffic:      Language.Dialogue("Cannot send the Arrive Now command to the simulator as the selected flight was created externally (to the simulator).", Language.MsgSeverity.Error, this); return;
                case ArriveNowCmdStatus.NotArriving:        Language.Dialogue(Language.STRING_KEYS.CFG051E, Language.MsgSeverity.Error, this); return;
                // The distance in the message text is fixed at 10 nautical miles by this format
                // call, not taken from the check.
                case ArriveNowCmdStatus.TooFar:             Language.Dialogue(String.Format("Cannot send arrive now command to the simulator as the selected flight is too far away from its destination airport.  The flight must be at {0} nautical miles or less.", 10 ), Language.MsgSeverity.Error, this ); return;
            }

		    // Any status not matched by a case falls through to here, and the request is tagged
		    // USER_REQUESTED.
		    WarpToParking(flightDr, _selectedObjectID, WARP_TO_PARKING_REASON.USER_REQUESTED);
		}

        /// <summary>
        /// Toggle Lock on display of flight associated with Com1 tuning changes
        /// </summary>
        private void LockCom1(object sender, System.EventArgs e)
        {
            // Clears any COM1 listen target: if an object is being followed, its COM1 updates are
            // cancelled and _listenObjectID reset to 0, then the indicator is switched off. A zero
            // id skips the cancel step but still resets the indicator.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> LockCom1", new object[] { });
            if (_listenObjectID != 0)
            {
                CancelFsAiCom1Updates(_listenObjectID);
                _listenObjectID = 0;
            }
            SetIndicatorState(Com1InUseLabel, false, Language.GetNLSText(Language.STRING_KEYS.CMN_COM1_CPT));
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< LockCom1", new object[] { });
        }


		/// <summary>
		/// Toggle slew mode on the selected AI aircraft.
		/// </summary>
		private void ToggleAISlew(object sender, System.EventArgs e)
		{
            // The resolved id is checked against 0 and an upper bound before the table lookup;
            // outside that range the CFG059E dialogue is shown with the selected id and simulator
            // name.
            uint fsAiObjectId = ResolveSelectedObjectId();
            if (fsAiObjectId==0 || fsAiObjectId > 2999999999u)
            {
                Language.Dialogue(Language.STRING_KEYS.CFG059E, new String[] { _selectedObjectID.ToString(), FlightSimulator.GetSimulatorName() }, Language.MsgSeverity.Error, this);
                return;
            }

            // The table lookup still uses _selectedObjectID, not the resolved id.
            DataRow flightDr = _aiDataTable.Rows.Find(_selectedObjectID);
            if (flightDr == null)
            {
                Language.Dialogue(Language.STRING_KEYS.CFG016E, new String[] { _selectedObjectID.ToString() }, Language.MsgSeverity.Error, this);
                return;
            }
            InternalData iData = (InternalData) flightDr[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // Current slewActive decides the new state, so each call flips slew on or off for the
            // selected aircraft.
            if (!iData.slewActive) SetAISlewState(true, _selectedObjectID, flightDr);
            else SetAISlewState(false, _selectedObjectID, flightDr);
		}
    }
}
