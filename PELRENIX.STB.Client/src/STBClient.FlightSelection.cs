/*
 * Handles mouse clicks on the two flight grids, pages the upper grid when scrollbars are off, and
 * turns an AI flight whose simulator object has gone into a board entry under a new ID. Clicks
 * pass through HandleMouseClick, which hit-tests the grid and sends single left clicks to
 * selection and right clicks to a row or header menu; double clicks pick a dialogue from the
 * selected object ID. Previous and Next move the first shown row by the fully visible row count,
 * then UpdatePageSummary rewrites the counter. FlightTerminated runs a chain of guards and, by the
 * flight's arrival or departure state, calls SetFlightEndData, which clears live columns and moves
 * the row to an ID taken from _deadAiCounter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using System.Data;


using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using static PELRENIX.STB.Utilities.FsTime;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;


using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.STB.Client.StbSimConnect;
using System.Text;



namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        #region Flight Selection
        /// <summary>
        /// Forwards the click to HandleMouseClick with _upperView; the lower-grid handler below
        /// does the same with _lowerView, so both grids share one dispatch path.
        /// </summary>
        void HandleUpperMouseClick(object sender, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< HandleUpperMouseClick");
            HandleMouseClick(_upperView, e);
        }

        void HandleLowerMouseClick(object sender, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< HandleLowerMouseClick");
            HandleMouseClick(_lowerView, e);
        }

        void HandleMouseClick(FlightView flights, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleMouseClick()");

            // Hit-tested once up front; RowIndex -1 means a column header and ColumnIndex -1 means
            // the row-header strip or empty space.
            DataGridView.HitTestInfo hit = flights.grid.HitTest(e.X, e.Y);

            // A single left click is handled and returns here, so the hit is only logged for other
            // buttons or click counts.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                HandleSingleLeftClick(flights, hit, e);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleMouseClick() Handled a left click.");
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HandleMouseClick: HitTestInfo " + hit.ToString());// note RowIndex is -1 for headers

            // Right clicks with ColumnIndex -1 fall to the else branch and do nothing, so clicks
            // outside a data column open no menu.
            if (e.Button == MouseButtons.Right && hit.ColumnIndex > -1)
            {
                if (hit.RowIndex > -1)
                    HandleRightClickOnFlight(flights, hit, e);
                else if (hit.RowIndex == -1)// Right click on header
                {
                    // The clicked column is stored in shared state before the header menu opens,
                    // so it is already set while that menu is showing.
                    _selectedColumnIndex = hit.ColumnIndex;
                    HandleRightClickOnHeader(flights, e);
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleMouseClick() Handled a right click.");

            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleMouseClick()");
            }
        }

        void HandleMouseDoubleClick(FlightView flights, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleMouseDoubleClick()");
            // Only a left double click does anything; other buttons just log entry and exit.
            if (e.Button == MouseButtons.Left)
                HandleDoubleLeftClick(flights.grid, e);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleMouseDoubleClick()");
        }

        void HandleRightClickOnHeader(FlightView flights, MouseEventArgs e)//shows the context menu for the header (user whinged about it the context menu for the header was the same as the row)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleRightClickOnHeader()");
            // Picks one of three header menus by the view's list type; a view whose type matches
            // none of them shows no menu.
            if (flights.listType == VIEW_CONTEXT.ARRIVALS)
                _arrHeaderMenu.Show(flights.grid, new Point(e.X, e.Y));
            else if (flights.listType == VIEW_CONTEXT.DEPARTURES)
                _depHeaderMenu.Show(flights.grid, new Point(e.X, e.Y));
            else if (flights.listType == VIEW_CONTEXT.ALL)
                _allHeaderMenu.Show(flights.grid, new Point(e.X, e.Y));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleRightClickOnHeader()");
        }

        void HandleRightClickOnFlight(FlightView flights, DataGridView.HitTestInfo hit, MouseEventArgs e)//Shows the context menu for the flight
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleRightClickOnFlight");

            // The shared selection values are updated from this hit first, so they match the row
            // under the pointer when the menu appears.
            SetSelectedValues(flights.grid, hit);

            //Ensure for mono the row is selected when it is right-clicked
            DataGridViewRow row = flights.grid.Rows[hit.RowIndex];
            if (!row.Selected)
                row.Selected = true;

            Point pt = new Point(e.X, e.Y);
            ShowFlightContextMenu(flights, pt);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleRightClickOnFlight");
        }

        void HandleSingleLeftClick(FlightView flights, DataGridView.HitTestInfo hit, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleSingleLeftClick()");

            // SetSelectedValues is called for every single left click, including ones that hit no
            // row.
            SetSelectedValues(flights.grid, hit);

            if (flights.grid.SelectedRows.Count == 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSingleLeftClick() Nothing selected.");
            }
            else if (flights.deSelectFlight)
            {
                // deSelectFlight works once: it is reset here before the selection is cleared, so
                // a later click keeps its selection unless the flag is set again.
                flights.deSelectFlight = false;
                flights.grid.ClearSelection();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSingleLeftClick() Deselecting row.");
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSingleLeftClick()");
            }
        }

        void HandleDoubleLeftClick(DataGridView dataGridView, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleDoubleLeftClick()");

            DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HandleDoubleLeftClick() Clicked row:{0}, column:{1}", hit.RowIndex, hit.ColumnIndex);
            // RowIndex -1 covers both column headers and empty grid space, so neither opens a
            // dialogue.
            if (hit.RowIndex == -1)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleDoubleLeftClick() Did not click a flight.");
                return;
            }

            // Selection is set before the ID checks below, which read _selectedObjectID.
            SetSelectedValues(dataGridView, hit);


            // The checks run in order: an ID in this range, e.g. 3000000123, goes to flight
            // details before the user-aircraft test is tried; any other ID reaches the user test,
            // then the schedule lookup.
            if (_selectedObjectID >= 3000000000 && _selectedObjectID <= 3999999999)  // simulator-generated AI flights are 3bio-3.999bio
            {
                ViewFlightDetails(null, null);// An AI has been selected.  Invoke the 'Flight Details' dialogue.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleDoubleLeftClick() Shown flight details for AI.");
            }
            else if (_selectedObjectID == UserAircraft.simObjectId.GetValueOrDefault())
            {
                // Reached when the selected ID equals the user aircraft's; with a null user
                // simObjectId, GetValueOrDefault compares against 0.
                ViewFlightDetails(null, null);// The user aircraft has been selected.  Invoke the 'Flight Details' dialogue
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleDoubleLeftClick() Shown flight details for User.");
            }
            else if (GetFlightForSelectedRow() == null)
            {
                // Reached when GetFlightForSelectedRow returns null for the selected row; such a
                // row still opens the Flight Details dialogue.
                ViewFlightDetails(null, null);// An AI has been selected.  Invoke the 'Flight Details' dialogue.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleDoubleLeftClick() Shown flight details for AI.");
            }

            else // only time flights are .Hold etc is if they are in the horizon and we dont have a schedule so they are generally AI's
            {
                ViewAI(null, null);// An AI has been selected.  Invoke the 'Aircraft Details' dialogue. changed invoke of in-range aircraft from 'Flight Details' because users kept missing them
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleDoubleLeftClick() ViewAi.");
            }

        }
        #endregion


        #region Event handlers
        void PreviousButton_Click(object sender, System.EventArgs e)
        {
            // DisplayedRowCount(false) counts only fully visible rows, which is the page size used
            // by both buttons and the page counter.
            int oldCount = upperGrid.DisplayedRowCount(false);

            int newFirstRow = upperGrid.FirstDisplayedScrollingRowIndex;
            // -1 means the grid shows no rows, so there is nothing to page.
            if (newFirstRow == -1) return;
            // Moves back one page and clamps at the top: first row 25 with 10 rows shown gives 15,
            // first row 5 gives -5 and then 0.
            newFirstRow = newFirstRow - oldCount;
            if (newFirstRow < 0) newFirstRow = 0;
            upperGrid.FirstDisplayedScrollingRowIndex = newFirstRow;
            UpdatePageSummary();
        }

        void NextButton_Click(object sender, System.EventArgs e)
        {
            int newFirstRow = upperGrid.FirstDisplayedScrollingRowIndex;
            if (newFirstRow == -1) return;

            int count = upperGrid.DisplayedRowCount(false);

            // Example: 25 flights, 10 rows shown, first row 10 gives 20, still below 25; first row
            // 20 gives 30, so it is pulled back to 25 - 10 = 15, showing the last full page.
            newFirstRow = newFirstRow + count;

            // keep the new first row within the number of rows, otherwise the grid errors
            if (!(newFirstRow < _upperView.list.Count)) newFirstRow = _upperView.list.Count - count;

            upperGrid.FirstDisplayedScrollingRowIndex = newFirstRow;
            // The counter is refreshed after every scroll, since the current page is derived from
            // FirstDisplayedScrollingRowIndex.
            UpdatePageSummary();
        }


        #endregion


        #region Utility functions
        void ConfigureVerticalScroll()
        {
            // Two modes: with scrollbars on, the paging controls are hidden; with them off, both
            // grids lose their scrollbars and the buttons and counter take over.
            if (_liveSettings.areScrollBarsEnabled)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ConfigureVerticalScroll: Scrollbars both");

                upperGrid.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                lowerGrid.ScrollBars = System.Windows.Forms.ScrollBars.Both;
                PageCounter.Visible = false;
                PreviousButton.Visible = false;
                NextButton.Visible = false;
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ConfigureVerticalScroll: Scrollbars none");

                upperGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
                lowerGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
                // Counter visibility also depends on the connection state, so it goes through
                // SetPageCounterVisibility rather than being forced on, and its text is refreshed
                // for the current grid.
                SetPageCounterVisibility();
                UpdatePageSummary();
                PreviousButton.Visible = true;
                NextButton.Visible = true;
            }
        }

        void SetPageCounterVisibility()
        {
            // The counter shows only when _fsConnectionState is nonzero and scrollbars are off; if
            // either condition fails it is hidden.
            if (!(_fsConnectionState == 0) && !(_liveSettings.areScrollBarsEnabled))
                PageCounter.Visible = true;
            else
                PageCounter.Visible = false;

        }

        void UpdatePageSummary()
        {
            int currentPage;
            int totalPages;
            int count = upperGrid.DisplayedRowCount(false);

            // When every row fits on screen, or no row is fully shown, the board is a single page
            // and the division below is skipped.
            if (count == upperGrid.RowCount || count == 0)
            {
                currentPage = 1;
                totalPages = 1;
            }
            else
            {
                // A partial last page counts as a page: 25 flights with 10 rows on screen gives
                // (25 + 9) / 10 = 3 pages, and 20 flights give 2.
                totalPages = ((_upperView.list.Count + count - 1) / count);
                // Page of the first shown row, rounding a partly passed page up: with 10 rows
                // shown, first row 0 gives 9 / 10 + 1 = 1, first row 10 gives 19 / 10 + 1 = 2, and
                // first row 5 also gives 2.
                currentPage = (upperGrid.FirstDisplayedScrollingRowIndex + count - 1) / count + 1;
            }

            // Builds the page word, the current page, the "of" word and the total, separated by
            // spaces; the word order is fixed here and only the words come from the language
            // table.
            StringBuilder sb = new StringBuilder(25);

            sb.Append(Language.GetNLSText(Language.STRING_KEYS.PAGE));
            sb.Append(" ");
            sb.Append(currentPage);
            sb.Append(" ");
            sb.Append(Language.GetNLSText(Language.STRING_KEYS.PAGE_OF));
            sb.Append(" ");
            sb.Append(totalPages);
            PageCounter.Text = sb.ToString();
        }




        /// <summary>
        /// Moves a vanished AI row to a fresh dead-movement ID, writes its end state and returns
        /// that ID. flightContext picks the arrival or departure branch; normalisedState must be a
        /// NORMALISED_ARRIVAL_STATE for arrivals or a NORMALISED_DEPARTURE_STATE for departures, or
        /// the cast below fails.
        /// </summary>
        uint SetFlightEndData(DataRow aiFlight, Aircraft.FLIGHT_CONTEXT flightContext, Enum normalisedState, Language.STRING_KEYS fsState)
        {
            // Post-increment: this call gets the counter's current value and the next call gets
            // one more, so each ended flight receives its own ID.
            uint dynamicArrivalId = _deadAiCounter++;

            // The old simulator ID is read before ChangeObjectId runs and is used below as the key
            // in _terminatedArrivals and as replaces.
            uint simObjectId = (uint)aiFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFlightEndData: Setting the simulator Object ID #{0}# to Dead Movement ID {1}", simObjectId, dynamicArrivalId);

            //ensure values that we may be unable to deal with correctly after the flights replacement due to it being hidden get removed
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.HEADING] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.SPEED] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE] = System.DBNull.Value;
            aiFlight[(int)AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY] = 0;//Lock this one to 0

            // Runs after the live columns are emptied and before InternalData is updated; the old
            // ID stays available in the local simObjectId.
            ChangeObjectId(aiFlight, simObjectId, dynamicArrivalId, true);


            InternalData internalData = (InternalData)aiFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // Records the simulator's absolute time at termination, for both arrivals and
            // departures.
            internalData.terminationTimeA = _simTime.absoluteTime;

            if (flightContext.Equals(Aircraft.FLIGHT_CONTEXT.ARRIVALS))
            {
                internalData.normalisedArrivalState = (NORMALISED_ARRIVAL_STATE)normalisedState;
                // replaces keeps the original simulator ID, linking the dead entry back to the
                // object it stood for.
                internalData.replaces = simObjectId;

                // The state table is indexed by [0, flight type, arrival state]; this branch
                // always uses 0 for the first index.
                string translatedState = _stateTranslations[0, (int)internalData.flightType, (int)internalData.normalisedArrivalState];
                if (_liveSettings.foldToUpperCase)// allows toggling between upper and lower case
                    aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = translatedState.ToUpper();
                else
                    aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = translatedState; // state

                // Removing an earlier entry first keeps one entry per simulator ID and lets the
                // Add below succeed when the same object ends a second arrival; the newest dead ID
                // replaces the old one.
                if (_terminatedArrivals.ContainsKey(simObjectId))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFlightEndData: AI {0} already have a terminated arrival object from a previous arrival.  Removing.", simObjectId);
                    _terminatedArrivals.Remove(simObjectId);
                }
                _terminatedArrivals.Add(simObjectId, dynamicArrivalId);
            }
            else if (flightContext.Equals(Aircraft.FLIGHT_CONTEXT.DEPARTURES))
            {
                NORMALISED_DEPARTURE_STATE nextNormalisedState = (NORMALISED_DEPARTURE_STATE)normalisedState;
                // The branch is chosen by the new state, but the default branch passes
                // internalData.normalisedDepartureState, which still holds the state from before
                // this call because the assignment comes after the switch.
                switch (nextNormalisedState)
                {
                    case NORMALISED_DEPARTURE_STATE.DEPARTED:
                        {   //Now set the departed informaiton for the data row and underlying object.
                            SetDepartedRemark(aiFlight, internalData);
                            break;
                        }

                    case NORMALISED_DEPARTURE_STATE.DEPARTED_FROM_REALITY_BUBBLE:
                        //Special case:  Do nothing - preserve the previous substatus(e.g. "Taxiing (AI)" and show that this flight is removing.
                        internalData.normalisedDepartureState = (NORMALISED_DEPARTURE_STATE)normalisedState;
                        break;

                    default:
                        {
                            SetDepartureRemark(aiFlight, internalData, internalData.normalisedDepartureState);
                            break;
                        }
                }

                // Assigned after the switch for every departure case, so in the reality-bubble
                // case this and the assignment inside the case set the same value.
                internalData.normalisedDepartureState = nextNormalisedState;
            }

            //And finally set ammped through to the system
            internalData.fsState = fsState.ToString();
            // fsState keeps the key name, which is later compared against names such as "rollout".
            // NLS_FS_STATE gets the translated text.
            if (_liveSettings.foldToUpperCase)// allows toggling between upper and lower case
                aiFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = Language.GetNLSText(fsState).ToUpper();
            else
                aiFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = Language.GetNLSText(fsState);



            // Returns the dead ID; the calls in FlightTerminated ignore it.
            return dynamicArrivalId;
        }

        /// <summary>
        /// Decides whether a flight whose simulator object has gone stays on the board as an ended
        /// entry. Returns true only after SetFlightEndData has rewritten the row; false means the
        /// row is not rewritten.
        /// </summary>
        bool FlightTerminated(DataRow aiFlight, uint fsObjectId, InternalData internalData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FlightTerminated: AI #{0}#.", fsObjectId);

            // Checked before the _incompleteAI cleanup, so such a duplicate keeps its entry in
            // that list.
            if (internalData.stbOperatedFlight == STB_OPERATED_TYPE.APPROACH_NOW
                    && internalData.scheduleDuplicateOf > 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: STB operated aircraft duplicated a simulator flight and will delete instead of terminating.");
                return false; //Because until we get a chance to delete the flight...
            }
            // The object is dropped from _incompleteAI whatever the later checks decide.
            if (_incompleteAI.Contains(fsObjectId))
            {
                _incompleteAI.Remove(fsObjectId);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightTerminated: Removing unknown schedule AI #{0}# from list.", fsObjectId);
            }

            // Each guard from here returns false without changing the row: simulator not flying,
            // summary display, no schedule type, return-to-base active, or deleted by the user.
            if (!(_simRunState == SIMULATOR_RUN_STATE.FLYING))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated False: Simulator Not Flying");
                return false;
            }

            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated False: Summary Mode");
                return false;
            }

            if (internalData.scheduleType == SCHEDULE_TYPE.NO_VALUE)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated False: Incomplete flight");
                return false;
            }
            if (!(_rtbMode.Equals(RETURN_TO_BASE.NOT_ACTIVE)))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated False: Return to Base");
                return false;
            }

            if (internalData.deletedByUser)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated False: Deleted by user");
                return false;
            }

            // Arrival states are tested before departure states, so a flight with both set is
            // ended as an arrival. An arrival still on time when its object vanishes gets the
            // went-around message.
            if (internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.ON_TIME))
            {
                SetFlightEndData(aiFlight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.WENT_AROUND_MSG);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: Object ID #{0}# is being treated as a terminated (airbourne) arrival.", fsObjectId);
                return true;
            }

            // fsState here is the value from before this call, since SetFlightEndData overwrites
            // it; a rollout gets DELETED_MSG, any other landed substate gets DELETED_SHORT_MSG.
            if (internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDED))
            {
                if (internalData.fsState.Equals("rollout"))
                    SetFlightEndData(aiFlight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.DELETED_MSG);
                else
                    SetFlightEndData(aiFlight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.DELETED_SHORT_MSG);
                // ARRIVAL_PARKING is cleared only in the taxi-in case, after SetFlightEndData has run.
                aiFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = System.DBNull.Value;//remove any values that we may be unable to deal with correctly after the flights replacement due to it being hidden
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: Object ID #{0}# is being treated as a terminated (taxi-in) arrival", fsObjectId);
                return true;
            }

            if (internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDING))
            {
                // A landing arrival ends with DELETED_MSG whatever its substate.
                SetFlightEndData(aiFlight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.TERMINATED, Language.STRING_KEYS.DELETED_MSG);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: Object ID #{0}# is being treated as a terminated (landing) arrival", fsObjectId);
                return true;
            }

            // A departure lost while on the runway or taxiing is ended as DEPARTED, so
            // SetFlightEndData writes the departed remark for it.
            if (internalData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.ON_RUNWAY) || internalData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.TAXI))
            {
                SetFlightEndData(aiFlight, FLIGHT_CONTEXT.DEPARTURES, NORMALISED_DEPARTURE_STATE.DEPARTED, Language.STRING_KEYS.WENT_AROUND_MSG);
                aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = System.DBNull.Value;           //remove any values that we may be unable to deal with correctly after the flights replacement due to it being hidden
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: Object ID #{0}# is being treated as a terminated (taxi out) departure.", fsObjectId);
                return true;
            }

            // Boarding flights are ended only when removeDeparturesPeriod is positive and the
            // departure airport lies within trafficRadius of the user aircraft.
            if (internalData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.BOARDING) && // if its active and not in rtb
                _liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY &&
                 _rtbMode.Equals(RETURN_TO_BASE.NOT_ACTIVE) &&
                _liveSettings.removeDeparturesPeriod > 0)
            {
                // The DEPARTURE_AIRPORT_ICAO value is looked up as the departure airport.
                Airport depAirport = _cacheManager.airports.Get((string)aiFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO], false);

                // Distance is measured from the departure airport to the user aircraft's current
                // position; a boarding flight at an airport outside the radius falls through to
                // false.
                if (depAirport.GetDistance(_userAircraft.vector.latitude, _userAircraft.vector.longitude) < _config.trafficRadius)
                {
                    // DEPARTED_FROM_REALITY_BUBBLE keeps the earlier departure remark, since
                    // SetFlightEndData only stores the state for it.
                    SetFlightEndData(aiFlight, FLIGHT_CONTEXT.DEPARTURES, NORMALISED_DEPARTURE_STATE.DEPARTED_FROM_REALITY_BUBBLE, Language.STRING_KEYS.OUT_OF_RANGE_MSG);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: Object ID #{0}# has departed the reality bubble and will be deleted from the board later.", fsObjectId);
                    return true;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightTerminated: Not!");
            // Any state not matched above, such as an arrival in another state or a departure
            // other than ON_RUNWAY, TAXI or a qualifying BOARDING, is left unchanged.
            return false;
        }
        #endregion
    }
}
