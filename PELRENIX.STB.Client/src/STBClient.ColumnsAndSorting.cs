/*
 * Controls how the flight grids of the STBClient form look, filter and sort, and builds the table
 * row for the user's own aircraft. ShowDeparturesColumns and ShowAllFlightsColumns swap pairs of
 * arrival and departure columns into view and add or strip header prefixes on the upper grid.
 * ApplyDataFilter turns the live settings and the custom filter choices into a RowFilter
 * expression through FilterBuilder. SetHiddenSortOrder handles clicks on the local-time and logo
 * columns: it records a hidden sort column and direction on the FlightView and puts the sort glyph
 * on the clicked column. FsUserDescriptionUpdate takes a simulator description of the user
 * aircraft and builds a fresh row with CreateNewUserFlightRecord. It carries over state from any
 * earlier row with CopyUserFlight, then swaps the rows in _aiDataTable while keeping each view's
 * scroll position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ServiceModel;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Airport;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Airline;
using CONFIGURATION_DATA = PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA;
using static PELRENIX.Simulator.Objects.Flights;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// 
    /// Colums:  0-Scheduled Departure Time, 1-Scheduled Arrival Time, 2-Airline Name, 3-Published Airline Name,
    /// 4-Airline logo, 5-Flight Number, 6-Departure Airport Name, 7-Arrival Airport Name,
    /// 8-Departure status, 9-Arrival status, 10-Departure Gate, 11-Arrival Gate, 12-Departure gate thermometer colour,
    /// 13-Arrival gate thermometer colour, 14-Aircraft ICAO, 15-ATC id, 16-Object Id, 17-Arrival Airport, 
    /// 18-Departure Airport, 19-Absolute Arrival Time, 20-Absolute Departure Time, 21-Departure Step Count, 
    /// 22-Arrival Step Count, 23-FS Flight Status, 24-Flight type, 25-Aircraft Title, 26-Arrival terminal, 27-Arrival belt,
    /// 28-Departure Belt, 29-Arrival delayed, 30-Departure delayed, 31-Arrival Time Label, 32-Departure Time Label,
    /// 33-Internal Data, 34-Notes, 35-Flight Type.
    /// 
    /// The data table contains the data in its 'raw' form (i.e. What the simulator supplies [UK]), which could, 
    /// at present, be a mix of local and Zulu time.
    /// 
    /// When a filter is applied any searching is based solely on the 'raw' data. I.e. any searching for flights
    /// in the Middle East will not find flights if the time zone is pacific.
    /// </summary>
    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// Switches a grid to its departures layout. Each pair is only swapped when at least one of
        /// its two columns is visible, so a pair the user hid entirely stays hidden. When one
        /// column of a pair is visible, the first index is hidden and the second is shown; for
        /// example, 6 and 7 become hidden and visible. Columns 1 and 0 are set at the end with no
        /// such check.
        /// </summary>
        private void ShowDeparturesColumns(DataGridView dataGridView)
        {
            if (dataGridView.Columns[6].Visible || dataGridView.Columns[7].Visible)
            {
                dataGridView.Columns[6].Visible = false;
                dataGridView.Columns[7].Visible = true;
            }
            if (dataGridView.Columns[18].Visible || dataGridView.Columns[17].Visible)
            {
                dataGridView.Columns[18].Visible = false;
                dataGridView.Columns[17].Visible = true;
            }
            // Prefixes exist only on the upper grid, because ShowAllFlightsColumns adds them only
            // to upperGrid. They are stripped here before the departures layout reuses those
            // headers.
            if (dataGridView == _upperView.grid)
            {
                RemoveAllFlightsColPrefix(dataGridView.Columns[9], ARRIVALS_PREFIX);
                RemoveAllFlightsColPrefix(dataGridView.Columns[8], DEPARTURES_PREFIX);
            }
            if (dataGridView.Columns[9].Visible || dataGridView.Columns[8].Visible)
            {
                dataGridView.Columns[9].Visible = false;
                dataGridView.Columns[8].Visible = true;
            }
            if (dataGridView == _upperView.grid)
            {
                RemoveAllFlightsColPrefix(dataGridView.Columns[13], ARRIVALS_PREFIX);
                RemoveAllFlightsColPrefix(dataGridView.Columns[12], DEPARTURES_PREFIX);
            }

            if (dataGridView.Columns[13].Visible || dataGridView.Columns[12].Visible)
            {
                dataGridView.Columns[13].Visible = false;
                dataGridView.Columns[12].Visible = true;
            }
            if (dataGridView == _upperView.grid)
            {
                RemoveAllFlightsColPrefix(dataGridView.Columns[11], ARRIVALS_PREFIX);
                RemoveAllFlightsColPrefix(dataGridView.Columns[10], DEPARTURES_PREFIX);
            }

            if (dataGridView.Columns[11].Visible || dataGridView.Columns[10].Visible)
            {
                dataGridView.Columns[11].Visible = false;
                dataGridView.Columns[10].Visible = true;
            }
            if (dataGridView.Columns[26].Visible || dataGridView.Columns[27].Visible)
            {
                dataGridView.Columns[26].Visible = false;
                dataGridView.Columns[27].Visible = true;
            }
            
            // Column 1 is always hidden and column 0 always shown, even if the user had hidden
            // both.
            dataGridView.Columns[1].Visible = false;
            dataGridView.Columns[0].Visible = true;
        }

        /// <summary>
        /// Prepares the upper grid for the combined arrivals-and-departures view. It labels the
        /// paired status (8/9), thermometer (12/13) and gate (10/11) columns with arrival or
        /// departure prefixes and shows both time columns 0 and 1.
        /// </summary>
        private void ShowAllFlightsColumns()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ShowAllFlightsColumns()");
            // Each call prepends again. Calls must therefore be balanced by
            // RemoveAllFlightsColPrefix, or headers pile up repeated prefixes.
            AddAllFlightsColPrefix(upperGrid.Columns[9], ARRIVALS_PREFIX);
            AddAllFlightsColPrefix(upperGrid.Columns[8], DEPARTURES_PREFIX);
            AddAllFlightsColPrefix(upperGrid.Columns[13], ARRIVALS_PREFIX);
            AddAllFlightsColPrefix(upperGrid.Columns[12], DEPARTURES_PREFIX);
            AddAllFlightsColPrefix(upperGrid.Columns[11], ARRIVALS_PREFIX);
            AddAllFlightsColPrefix(upperGrid.Columns[10], DEPARTURES_PREFIX);

            upperGrid.Columns[1].Visible = true;
            upperGrid.Columns[0].Visible = true;

            // The live settings are copied onto the upper view last, after the headers and time
            // columns have been set.
            _liveSettings.CopySettingsToView(_upperView);
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< ShowAllFlightsColumns()");
        }

        /// <summary>
        /// Plain concatenation with no check for an existing prefix. For example, prefix "A-" and
        /// header "Gate" give "A-Gate", and a second call gives "A-A-Gate".
        /// </summary>
        private void AddAllFlightsColPrefix(DataGridViewColumn column, string prefix)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> AddAllFlightsColPrefix() Column:{0} Prefix:{1}", column.HeaderText, prefix);
            column.HeaderText = prefix + column.HeaderText;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< AddAllFlightsColPrefix() Result:" + column.HeaderText);
        }

        /// <summary>
        /// Strips one leading copy of prefix, and only if the header starts with it; other headers
        /// are left unchanged. "A-A-Gate" becomes "A-Gate", and "Gate" stays "Gate".
        /// </summary>
        private void RemoveAllFlightsColPrefix(DataGridViewColumn column, string prefix)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> RemoveAllFlightsColPrefix() Column:{0} Prefix:{1}", column.HeaderText, prefix);
            // StartsWith here is the culture-sensitive overload, and Substring cuts exactly
            // prefix.Length characters from the front.
            if (column.HeaderText.StartsWith(prefix)) column.HeaderText = column.HeaderText.Substring(prefix.Length);
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< RemoveAllFlightsColPrefix() Result:" + column.HeaderText);
        }

        /// <summary>
        /// Builds the RowFilter for one FlightView from the view type, the selected airport, the
        /// live settings and the custom filter. It then restores the sort glyph for any hidden sort
        /// and refreshes the page summary when needed. A null _selectedAirportCode gives the NoRows
        /// filter whatever the other settings are.
        /// </summary>
        private void ApplyDataFilter(FlightView flights, VIEW_CONTEXT listType)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.ApplyDataFilter()");
            FilterBuilder loopBuilder = null;
            switch (listType)
            {
                case VIEW_CONTEXT.ARRIVALS:
                    // With no airport or "_ALL" selected, no builder is made for arrivals. The
                    // result is an empty FilterBuilder's filter, unless the custom filter adds
                    // conditions.
                    if (_selectedAirportCode != null && _selectedAirportCode != "_ALL")
                    {
                        loopBuilder = new FilterBuilder();
                        loopBuilder.SetFlightContext(STBClient.VIEW_CONTEXT.ARRIVALS, _selectedAirportCode);
                        // In the arrivals and departures branches, "today only" takes precedence
                        // over hiding incomplete flights. When showTodaysDataOnly is set,
                        // hideIncomplete is ignored.
                        if (_liveSettings.showTodaysDataOnly) loopBuilder.ShowTodaysArrivals(_simWeekDayL);
                        else if (_liveSettings.hideIncomplete) loopBuilder.HideIncompleteFlights();
                        if (_liveSettings.hideDuplicates) loopBuilder.HideDuplicates();
                        if (_liveSettings.hideNotInService) loopBuilder.HideNotInServiceAircraft();
                    }
                    // listType is only set for ARRIVALS and DEPARTURES; the ALL and default
                    // branches leave it as it was.
                    flights.listType = STBClient.VIEW_CONTEXT.ARRIVALS;
                    break;
                case VIEW_CONTEXT.DEPARTURES:
                    if (_selectedAirportCode != null && _selectedAirportCode != "_ALL")
                    {
                        loopBuilder = new FilterBuilder();
                        loopBuilder.SetFlightContext(STBClient.VIEW_CONTEXT.DEPARTURES, _selectedAirportCode);
                        if (_liveSettings.showTodaysDataOnly) loopBuilder.ShowTodaysDepartures(_simWeekDayL);
                        else if (_liveSettings.hideIncomplete) loopBuilder.HideIncompleteFlights();
                        if (_liveSettings.hideDepartedDepartures) loopBuilder.HideDepartedDepartures();
                        if (_liveSettings.hideDuplicates) loopBuilder.HideDuplicates();
                        if (_liveSettings.hideNotInService) loopBuilder.HideNotInServiceAircraft();
                    }
                    flights.listType = STBClient.VIEW_CONTEXT.DEPARTURES;
                    break;
                // The ALL view always gets a builder, whatever airport is selected. It applies
                // both today's departures and today's arrivals conditions, and it applies
                // hideIncomplete on its own rather than as an else branch.
                case VIEW_CONTEXT.ALL:
                    loopBuilder = new FilterBuilder();
                    if (_liveSettings.showTodaysDataOnly)
                    {
                        loopBuilder.ShowTodaysDepartures(_simWeekDayL);
                        loopBuilder.ShowTodaysArrivals(_simWeekDayL);
                    }
                    if (_liveSettings.hideIncomplete) loopBuilder.HideIncompleteFlights();
                    if (_liveSettings.hideDepartedDepartures) loopBuilder.HideDepartedDepartures();
                    if (_liveSettings.hideDuplicates) loopBuilder.HideDuplicates();
                    if (_liveSettings.hideNotInService) loopBuilder.HideNotInServiceAircraft();
                    break;
                default:
                    break;
            }
            // Custom conditions are added on top of whatever the switch built. They create a
            // builder if the switch left it null, for example for arrivals with "_ALL" selected.
            if (_selectedAirportCode != null && ActivateCustomFilterControl.Checked)
            {
                if (loopBuilder == null) loopBuilder = new FilterBuilder();
                // The COM1 frequency is cast to int before it is used, which drops any fractional
                // part.
                if (_customFilterProperties.GetSameATCEnabled()) loopBuilder.RestrictByUserRadio((int)_userAircraft.com1Frequency);
                if (_customFilterProperties.GetFlightTypeEnabled()) loopBuilder.RestrictByFlightType(_customFilterProperties.GetFlightTypes());
            }
            // Whatever filter is assigned to RowFilter decides which rows of flights.list the grid
            // shows.
            if (_selectedAirportCode == null) flights.list.RowFilter = FilterBuilder.NoRows();
            else flights.list.RowFilter = (loopBuilder ?? new FilterBuilder()).GetFilter();
            // Hidden sorts run on columns that may not show a glyph, so the glyph is put on the
            // visible column each one stands for. Arrival absolute time maps to column 1,
            // departure absolute time to column 0, and public airline name to column 4.
            if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME)
                flights.grid.Columns[1].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
            else if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME)
                flights.grid.Columns[0].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
            else if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME)
                flights.grid.Columns[4].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("STBClient.ApplyDataFilterData Filter  {0} applied to {1}, yielding {2} flights.",
                    flights.list.RowFilter, flights.description, flights.list.Count);
            // The page summary is only refreshed for the upper view, and only when scroll bars are
            // off, so paging is in use.
            if (flights == _upperView && !_liveSettings.areScrollBarsEnabled) UpdatePageSummary();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< STBClient.ApplyDataFilter.");
        }

        /// <summary>
        /// Maps the grid's SortOrder to the ListSortDirection that DataGridView.Sort takes.
        /// </summary>
        private System.ComponentModel.ListSortDirection ToListSortDirection(SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    return System.ComponentModel.ListSortDirection.Ascending;
                case SortOrder.Descending:
                    return System.ComponentModel.ListSortDirection.Descending;
                // SortOrder.None, and any other value, sorts ascending.
                default:
                    return System.ComponentModel.ListSortDirection.Ascending;
            }
        }

        /// <summary>
        /// Re-sorts the grid by the column and order saved in _arrivalsSort. The column enum value
        /// is used directly as the grid column index.
        /// </summary>
        private void SetArrivalsSortOrder(FlightView flights)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SetArrivalSortOrder() Flights:{0}", flights);
            System.ComponentModel.ListSortDirection arrivalDirection = ToListSortDirection(_arrivalsSort.order);
            flights.grid.Sort(flights.grid.Columns[(int)_arrivalsSort.column], arrivalDirection);
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< SetArrivalSortOrder()");
        }

        /// <summary>
        /// Same as SetArrivalsSortOrder, but uses the column and order saved in _departuresSort.
        /// </summary>
        private void SetDeparturesSortOrder(FlightView flights)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) 
                TraceLogEx.Write("> SetDepartureSortOrder() Flights:{0}", flights);
            System.ComponentModel.ListSortDirection departureDirection = ToListSortDirection(_departuresSort.order);
            flights.grid.Sort(flights.grid.Columns[(int)_departuresSort.column], departureDirection);
            if (TraceLogEx.traceSwitch.TraceVerbose) 
                TraceLogEx.Write("< SetDepartureSortOrder()");
        }

        /// <summary>
        /// Same pattern again, using _allSort for the combined flights view.
        /// </summary>
        private void SetAllFlightsSortOrder(FlightView flights)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SetAllFlightsSortOrder() Flights:{0}", flights);
            System.ComponentModel.ListSortDirection allFlightsDirection = ToListSortDirection(_allSort.order);
            flights.grid.Sort(flights.grid.Columns[(int)_allSort.column], allFlightsDirection);
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< SetAllFlightsSortOrder()");
        }

        /// <summary>
        /// Handles sorting for columns whose shown values do not sort usefully: the local-time
        /// strings and the logo column. Clicking the same column again reverses the direction;
        /// clicking a different one of these columns starts a new hidden sort in the view's current
        /// sortOrder. Any other sortColumn value leaves the view unchanged.
        /// </summary>
        private void SetHiddenSortOrder(FlightView flights, AI_DATA_TABLE_COLUMNS sortColumn)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SetHiddenSortOrder: Flights:{0}, sortColumn:{1}", flights, sortColumn);
            System.ComponentModel.ListSortDirection displayDirection;
            switch (sortColumn)
            {
                case AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME:
                    // Repeat click. For example, with hiddenSortColumn already on arrival absolute
                    // time and hiddenSortOrder Ascending, the order becomes Descending and is
                    // mirrored into sortOrder. If hiddenSortOrder is None, ToggleSortOrder leaves
                    // it None.
                    if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("SetHiddenSortOrder: Toggling sort direction.");
                        ToggleSortOrder(ref flights.hiddenSortOrder);
                        flights.sortOrder = flights.hiddenSortOrder;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write(
                                "SetHiddenSortOrder: Sorting on AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME");
                        // First click. The hidden column switches to the absolute time and takes
                        // on the view's current sortOrder, so the direction does not jump.
                        flights.hiddenSortColumn = AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME;
                        flights.hiddenSortOrder = flights.sortOrder;
                    }
                    // The flag is set before grid.Sort, so it is already set while that sort runs.
                    _ignoreHiddenSort = true;
                    displayDirection = ToListSortDirection(flights.hiddenSortOrder);
                    // The grid sorts on the numeric absolute-time column, while the glyph goes on
                    // the local-time column. A None order still sorts ascending here, but leaves
                    // no glyph.
                    flights.grid.Sort(flights.grid.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME], displayDirection);
                    SetSortGlyph(flights, AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME);
                    break;
                case AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME:
                    if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("SetHiddenSortOrder: Toggling sort direction.");
                        ToggleSortOrder(ref flights.hiddenSortOrder);
                        flights.sortOrder = flights.hiddenSortOrder;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write(
                                "SetHiddenSortOrder: Sorting on AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME");
                        flights.hiddenSortColumn = AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME;
                        flights.hiddenSortOrder = flights.sortOrder;
                    }
                    _ignoreHiddenSort = true;
                    displayDirection = ToListSortDirection(flights.hiddenSortOrder);
                    flights.grid.Sort(flights.grid.Columns[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME], displayDirection);
                    SetSortGlyph(flights, AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME);
                    break;
                // For the logo, PUBLIC_AIRLINE_NAME is recorded as the hidden column.
                // ApplyDataFilter maps it back to column 4 when it restores glyphs.
                case AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO:
                    if (flights.hiddenSortColumn == AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("SetHiddenSortOrder: Toggling sort direction.");
                        ToggleSortOrder(ref flights.hiddenSortOrder);
                        flights.sortOrder = flights.hiddenSortOrder;
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("SetHiddenSortOrder: Sorting on AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME");
                        flights.hiddenSortColumn = AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME;
                        flights.hiddenSortOrder = flights.sortOrder;
                    }
                    _ignoreHiddenSort = true;
                    displayDirection = ToListSortDirection(flights.hiddenSortOrder);
                    // The grid sort here uses the AIRLINE_LOGO column index itself.
                    flights.grid.Sort(flights.grid.Columns[(int)AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO], displayDirection);
                    SetSortGlyph(flights, AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO);
                    break;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< SetHiddenSortOrder");
        }

        /// <summary>
        /// Moves the sort glyph. It clears the glyph on the view's recorded sortColumn and shows
        /// hiddenSortOrder on the given column. If both are the same column, the second assignment
        /// wins.
        /// </summary>
        private void SetSortGlyph(FlightView flights, AI_DATA_TABLE_COLUMNS sortColumn)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> SetSortGlyph: setting sort glyph on " + flights);
            flights.grid.Columns[(int)flights.sortColumn].HeaderCell.SortGlyphDirection = SortOrder.None;
            flights.grid.Columns[(int)sortColumn].HeaderCell.SortGlyphDirection = flights.hiddenSortOrder;
            if (TraceLogEx.traceSwitch.TraceVerbose) 
                TraceLogEx.Write("< SetSortGlyph");
        }

        /// <summary>
        /// Reverses Ascending and Descending in place through the ref argument.
        /// </summary>
        private void ToggleSortOrder(ref SortOrder order)
        {
            switch (order)
            {
                case SortOrder.Ascending:
                    order = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                    order = SortOrder.Ascending;
                    break;
                // None has no opposite, so it is left unchanged.
                default:
                    break;
            }
        }

        Bitmap CreateBitMapFromString(string text)
        {
            Bitmap defaultBitmap = new Bitmap(_liveSettings.airlineLogoWidth, _liveSettings.airlineLogoHeight);
            Graphics imageGraphics = System.Drawing.Graphics.FromImage(defaultBitmap);
            imageGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            imageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            imageGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            imageGraphics.Clear(_config.defaultLogoBackColor);
            SolidBrush logoTextBrush = new System.Drawing.SolidBrush(_config.defaultLogoFontColor);
            float x = 0;
            float y = 0;
            StringFormat drawFormat = new System.Drawing.StringFormat();
            drawFormat.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            drawFormat.LineAlignment = System.Drawing.StringAlignment.Center;
            drawFormat.Alignment = System.Drawing.StringAlignment.Center;
            // NoWrap with EllipsisCharacter trimming keeps long text on one line and ends it with
            // "…" when it does not fit the logo width.
            drawFormat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            float width = _liveSettings.airlineLogoWidth;
            float height = _liveSettings.airlineLogoHeight;
            RectangleF drawRectangle = new RectangleF(x, y, width, height);
            Font drawFont = new System.Drawing.Font(_config.defaultLogoFontFamily, _config.defaultLogoFontSize);
            imageGraphics.DrawString(text, drawFont, logoTextBrush, drawRectangle, drawFormat);
            return defaultBitmap;
        }

        /// <summary>
        /// Returns a random flight number with the given digit count, or 0 for any count other than
        /// 3 or 4.
        /// </summary>
        private ushort generateRandomFlightNumber(ushort digits)
        {
            ushort maxFlightNumberValue = 0;
            switch (digits)
            {
                // Do not allow flight numbers of zero.
                case 3:
                    maxFlightNumberValue = 998;
                    break;
                case 4:
                    maxFlightNumberValue = 9998;
                    break;
                default:
                    return 0;
            }
            // Adding 1 keeps zero out of the result. If generator behaves like
            // System.Random.Next(n), which returns 0 to n-1, then 3 digits give 1 to 998 and 4
            // digits give 1 to 9998.
            return (ushort)(RandomNumbers.generator.Next(maxFlightNumberValue) + 1);
        }

        /// <summary>
        /// Builds the displayed flight code from the flight type. Passenger and cargo flights join
        /// the IATA code and the simulator flight number, so "XY" and "123" give "XY123". Military
        /// and general flights use a fixed localised text and ignore both inputs. Unknown types
        /// return null.
        /// </summary>
        private string FormatFlightCode(FLIGHT_TYPE flightType, string iataCode, string fsFlightNumber)
        {
            string flightCode;
            switch (flightType)
            {
                case FLIGHT_TYPE.PASSENGER:
                    // A null flight number yields null rather than a code made of the IATA code
                    // alone. A null iataCode is still formatted, as an empty string.
                    if (fsFlightNumber == null) return null; // Corrupt/Null flight data is ignored.
                    flightCode = string.Format("{0}{1}", iataCode, fsFlightNumber);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("Creating Passenger flight code {0}.", flightCode);
                    return flightCode;
                case FLIGHT_TYPE.MILITARY:
                    flightCode = Language.GetNLSText(Language.STRING_KEYS.FORGE_MIL_FLIGHT_NUMBER);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("Creating military flight code {0}.", flightCode);
                    return flightCode;
                case FLIGHT_TYPE.CARGO:
                    if (fsFlightNumber == null) return null; // Corrupt/Null flight data is ignored.
                    flightCode = string.Format("{0}{1}", iataCode, fsFlightNumber);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("Creating cargo flight code {0}.", flightCode);
                    return flightCode;
                case FLIGHT_TYPE.GENERAL:
                    flightCode = Language.GetNLSText(Language.STRING_KEYS.FORGE_VFR_FLIGHT_NUMBER);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("Creating VFR flight code {0}.", flightCode);
                    return flightCode;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs when the simulator reports a new description of the user aircraft. It requests more
        /// simulator data, copies performance and flight-plan fields into _userAircraft, and
        /// normalises the airline name and applies user overrides back into the caller's struct
        /// through ref. It then rebuilds the user's row in _aiDataTable.
        /// </summary>
        protected void FsUserDescriptionUpdate(ref UserAircraft.DESCRIPTION aircraftData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> FsUserDescriptionUpdate(): Received {0}", aircraftData);
            // These three requests go out before any table work, and before the check for a
            // missing object id.
            RequestFsFirstUserVector();
            RequestFsTimeForUserSchedule();
            RequestFsFirstUserState();
            _userAircraft.cruiseSpeed = aircraftData.cruiseSpeed;
            _userAircraft.flapsWork = Convert.ToBoolean(aircraftData.flapsWork);
            _userAircraft.gearsWork = Convert.ToBoolean(aircraftData.gearsWork);
            _userAircraft.sim_FlightPlanDepIcao = aircraftData.departureAirport;
            _userAircraft.sim_FlightPlanArrIcao = aircraftData.arrivalAirport;
            string fullName = PELRENIX.Simulator.Objects.Aircraft.FormatType(aircraftData.aircraftMake, aircraftData.aircraftModel);
            // The call sign is normalised from the make, the model, the title and the ATC id. It
            // is written back into aircraftData, so later steps and the caller see the normalised
            // name.
            aircraftData.atcAirlineName = NormaliseCallSign(aircraftData.atcAirlineName, fullName, aircraftData.aircraftTitle, aircraftData.atcId);
            ApplyUserOverrides(ref aircraftData);
            // With no simulator object id there is no key to find or build the row. The method
            // returns after updating _userAircraft, leaving the table unchanged.
            if (!UserAircraft.simObjectId.HasValue)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("< FsUserDescriptionUpdate(): SPOT User Flight does not have an object id in the simulator.");
                return;
            }
            // Rows.Find searches on the table's primary key, here given the user object id.
            DataRow oldUserFlight = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value); // Is there a previous record for the user's flight?
            // No previous row means a different aircraft, so fresh InternalData is created.
            // Otherwise the existing _userAircraft.internalData is reused.
            if (oldUserFlight == null) _userAircraft.internalData = new InternalData();  // The user has changed aircraft. Create a new internal user data object
            DataRow newFlight = CreateNewUserFlightRecord(ref aircraftData, _userAircraft.internalData);
            // Copying after creation lets the previous row's parking, states, departure schedule
            // and internal data object replace the defaults in the new row.
            if (oldUserFlight != null) CopyUserFlight(oldUserFlight, newFlight, _userAircraft.internalData);
            UserDepartureAirportChange(newFlight, aircraftData.departureAirport);
            UserArrivalAirportChange(newFlight, aircraftData.arrivalAirport);
            // Airport menus are only enabled once both the departure and arrival airports are
            // known. Nothing here disables them.
            if (_userAircraft.DepartureAirport != null && _userAircraft.ArrivalAirport != null)
                SetUserAirportMenus(true);
            SetAutoAirportIndicator();
            UpdateAirlineLogoCache(aircraftData.atcAirlineName);
            // User state is reset on the new row before the row is added to the table.
            ResetUserState(newFlight);          // Update the data.
            ScrollManagers scrollManagers = null;
            if (oldUserFlight != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    string debugText = FormatFlightDescription(oldUserFlight);
                    TraceLogEx.Write("FsUserDescriptionUpdate(): Removing user flight: " + debugText);
                }

                // Scroll positions of both views are saved before the old row is removed. They are
                // restored after the new row is added, so the swap does not move the views.
                scrollManagers = new ScrollManagers(new UserScrollManager(_upperView), new UserScrollManager(_lowerView));
                scrollManagers.RecordScrollPosition();
                // The old row is removed before the new one is added, so the table never holds
                // both user rows at once.
                _aiDataTable.Rows.Remove(oldUserFlight);  // Remove the old record
            }
            _aiDataTable.Rows.Add(newFlight);    // Add the new record.
            if (scrollManagers != null) scrollManagers.RecoverScrollPosition();
            // In paging mode the page summary is refreshed after the row count may have changed.
            if (!_liveSettings.areScrollBarsEnabled) UpdatePageSummary();
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                string debugText = FormatFlightDescription(newFlight);
                TraceLogEx.Write("< FsUserDescriptionUpdate() Added User Flight: " + debugText);
            }
        }

        /// <summary>
        /// Create an empty row for the data table containing the user's flight.
        /// </summary>
        /// <param name="aircraftData">The basic aircraft data for the user aircraft.</param>
        /// <param name="intData">The internal data block to be assigned to this user flight.</param>
        /// <returns></returns>
        private DataRow CreateNewUserFlightRecord(ref UserAircraft.DESCRIPTION aircraftData, InternalData intData)
        {
            // The flight type is computed once and used for the FLIGHT_TYPE column, for the
            // localised type and state texts, for the flight code and for intData.
            FLIGHT_TYPE flightType = EvaluateUserFlightType();
            string fullName = PELRENIX.Simulator.Objects.Aircraft.FormatType(aircraftData.aircraftMake, aircraftData.aircraftModel);
            CacheManager cacheMan = CacheManager.Instance;
            // modelOverride is built from the same make and model as fullName. It is passed to
            // GetAirlineData together with the ATC airline name and id to look up the public
            // airline name.
            string modelOverride = PELRENIX.Simulator.Objects.Aircraft.FormatType(aircraftData.aircraftMake, aircraftData.aircraftModel);
            CONFIGURATION_DATA resultsRow = GetAirlineData(aircraftData.atcAirlineName, modelOverride, aircraftData.atcId);
            DataRow newFlight = _aiDataTable.NewRow();
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = aircraftData.arrivalAirport;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = aircraftData.departureAirport;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = aircraftData.atcId;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = flightType;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = UserAircraft.simObjectId.GetValueOrDefault();
            // With foldToUpperCase set, every text column is stored in upper case. Both branches
            // must be kept in step when a column is added.
            if (_liveSettings.foldToUpperCase)
            {
                newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = aircraftData.aircraftTitle.ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = _aircraftDB.OverrideName(fullName).ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = cacheMan.airports.Get(aircraftData.arrivalAirport, true).description.ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = cacheMan.airports.Get(aircraftData.departureAirport, true).description.ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = aircraftData.atcAirlineName.ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = PELRENIX.Simulator.Objects.Aircraft.getNlsFlightType(flightType).ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState("unknown").ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.NO_VALUE, flightType).ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.NO_VALUE, flightType).ToUpper();
                newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = resultsRow.publicAirlineName.ToUpper();
            }
            else
            {
                newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = aircraftData.aircraftTitle;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = _aircraftDB.OverrideName(fullName);
                newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = cacheMan.airports.Get(aircraftData.arrivalAirport, true).description;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = cacheMan.airports.Get(aircraftData.departureAirport, true).description;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = aircraftData.atcAirlineName;
                newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = PELRENIX.Simulator.Objects.Aircraft.getNlsFlightType(flightType);
                newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState("unknown");
                newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.NO_VALUE, flightType);
                newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.NO_VALUE, flightType);
                newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = resultsRow.publicAirlineName;
            }
            // The schedule is not known yet, so local times show "??:??".
            newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = "??:??";
            newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = "??:??";
            // long.MaxValue as the absolute time places the user flight after every real time in
            // an ascending sort on these hidden columns.
            newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = long.MaxValue;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = long.MaxValue;
            // 65535, the largest ushort, marks the day of the week as unknown.
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = (ushort)65535;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = (ushort)65535;
            // The flight code uses the IATA code saved in the application settings for the user,
            // not one taken from the simulator.
            string flightCode = MakeFlightCode(aircraftData.atcAirlineName, flightType, aircraftData.flightNumber, Properties.Settings.Default.User_IataCode);
            newFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode;
            newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = intData;
            // These writes change the InternalData object passed in. In FsUserDescriptionUpdate
            // that object is _userAircraft.internalData, so the user aircraft sees the new values
            // too.
            intData.fsFlightNumber = aircraftData.flightNumber;
            intData.fsAircraftName = fullName;
            intData.flightType = flightType;
            return newFlight; ;
        }

        /// <summary>
        /// Carries state from the previous user row into the new one: parking, the internal data
        /// object, both state descriptions, and the departure schedule. The arrival schedule is not
        /// copied, so it keeps the placeholders set in CreateNewUserFlightRecord.
        /// </summary>
        private void CopyUserFlight(DataRow oldFlight, DataRow newFlight, InternalData intData)
        {
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING];
            // The new row takes the old row's internal data object, replacing the one
            // CreateNewUserFlightRecord stored.
            newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]; // Copy the old internal data
            newFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
            // Departure absolute time, local time and day of the week are copied together, so
            // sorting and display stay consistent.
            newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME];
            newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = oldFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK];
        }

        /// <summary>
        /// Re-evaluates the user flight type and writes it to both intData and the row. It also
        /// refreshes the localised type text, in upper case when foldToUpperCase is set.
        /// </summary>
        private void ConfigureUserFlightType(DataRow userFlight, InternalData intData)
        {
            intData.flightType = EvaluateUserFlightType();
            userFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = intData.flightType;
            if (_liveSettings.foldToUpperCase)
                userFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = PELRENIX.Simulator.Objects.Aircraft.getNlsFlightType(intData.flightType).ToUpper();
            else
                userFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = PELRENIX.Simulator.Objects.Aircraft.getNlsFlightType(intData.flightType);
        }
    }
}
