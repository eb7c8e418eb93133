/*
 * Lays out and wires part of the traffic board form. The layout methods size each control from the
 * measured width of its label text and place it in pixels. LayoutTop stacks the date, time, header
 * text and logo under the menu strip and returns the top edge of the split container. LayoutBottom
 * builds the bottom band from the lower window edge upward, in columns placed left to right, then
 * moves each column up so all share one top edge, which it returns. The remaining handlers react
 * to the runway, parking, auto-airport and menu commands and to mouse clicks on the two flight
 * grids.
 */
namespace PELRENIX.STB.Client
{
    using PELRENIX.STB.Client;
    using PELRENIX.STB.Deployer;
    using PELRENIX.STB.Messages;
    using PELRENIX.STB.Simulator;
    using PELRENIX.STB.Utilities;
    using static PELRENIX.STB.Client.StbSimConnect;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using System.Windows.Forms;
    using Runway = PELRENIX.Simulator.Objects.Runway;
    using FlightSimulator = PELRENIX.STB.Simulator.Names.FlightSimulator;

    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// Sets which view controls the user may use. When every flight is listed, the arrivals,
        /// departures and both split controls are disabled, and their Visible state is left as it
        /// was. Otherwise arrivals and departures are enabled, and the two split controls are shown
        /// or hidden according to the live scroll-bar setting.
        /// </summary>
        public void ConfigureDataContextCtrls()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("> ConfigureDataContextCtrls()", new object[0]);
            }
            if (this._isEverythingListed)
            {
                this.ArrivalsControl.Enabled = false;
                this.DeparturesControl.Enabled = false;
                this.SplitAD.Enabled = false;
                this.SplitDA.Enabled = false;
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.Write("< ConfigureDataContextCtrls() All flights listed, all controls disabled.", new object[0]);
                }
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.Write("ConfigureDataContextCtrls() airport flights listed, dep/arr controls enabled.", new object[0]);
                }
                this.ArrivalsControl.Enabled = true;
                this.DeparturesControl.Enabled = true;
                // Without scroll bars no split view is offered, so a checked split option must
                // move to a single view. A checked SplitAD becomes arrivals and a checked SplitDA
                // becomes departures. The view the user had chosen survives in its nearest
                // single-list form.
                if (!this._liveSettings.areScrollBarsEnabled)
                {
                    this.SplitAD.Visible = false;
                    this.SplitAD.Enabled = false;
                    this.SplitDA.Visible = false;
                    this.SplitDA.Enabled = false;
                    // Only one of the two split options is moved over. If neither is checked, the
                    // current arrivals or departures choice is kept.
                    if (this.SplitAD.Checked)
                    {
                        this.ArrivalsControl.Checked = true;
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                        {
                            TraceLogEx.Write("ConfigureDataContextCtrls() Scroll bars disabled, changing splitAD to arrivals.", new object[0]);
                        }
                    }
                    else if (this.SplitDA.Checked)
                    {
                        this.DeparturesControl.Checked = true;
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                        {
                            TraceLogEx.Write("ConfigureDataContextCtrls() Scroll bars disabled, changing splitDA to departures.", new object[0]);
                        }
                    }
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                    {
                        TraceLogEx.Write("< ConfigureDataContextCtrls() Scroll bars disabled, split controls disabled.", new object[0]);
                    }
                }
                else
                {
                    this.SplitAD.Visible = true;
                    this.SplitAD.Enabled = true;
                    this.SplitDA.Visible = true;
                    this.SplitDA.Enabled = true;
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                    {
                        TraceLogEx.Write("< ConfigureDataContextCtrls() scroll bars enabled, split controls enabled.", new object[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the runway picker for the user aircraft's departure airport. The picker is preset
        /// to that airport's most active runway, found by its ICAO code. The chosen runway is
        /// applied only when the dialogue reports that OK was pressed.
        /// </summary>
        private void HandleUserSpecifiedRunway(object sender, EventArgs e)
        {
            string mostActiveRunway = this.GetMostActiveRunway(this._userAircraft.DepartureAirport.icaoCode);
            Runway runway = this._userAircraft.DepartureAirport.GetRunway(mostActiveRunway);
            UserRunwayDialogue dialogue = new UserRunwayDialogue(this._userAircraft, runway);
            // The dialogue is shown only when it reports itself valid.
            if (dialogue.isValid)
            {
                dialogue.ShowDialog(this);
            }
            if (dialogue.okPressed)
            {
                // The picker returns a plain object, and this handler casts it to Runway, so the
                // dialogue must hand back that type.
                Runway selectedObject = (Runway) dialogue.GetSelectedObject();
                this.SetUserRunway(selectedObject);
            }
        }

        /// <summary>
        /// Lets the user pick a parking position by name, but only while the aircraft is on the
        /// ground. In the air, a warning is shown and nothing changes. The chosen name is passed to
        /// SetUserGate with a null first argument.
        /// </summary>
        private void HandleUserSpecifiedParking(object sender, EventArgs e)
        {
            if (this._userAircraft.IsOnGround())
            {
                UserParkingDialogue dialogue = new UserParkingDialogue(this._userAircraft);
                if (dialogue.isValid)
                {
                    dialogue.ShowDialog(this);
                }
                if (dialogue.okPressed)
                {
                    string selectedObject = (string) dialogue.GetSelectedObject();
                    this.SetUserGate(null, selectedObject);
                }
            }
            else
            {
                Language.Dialogue("Cannot set nearest parking position while aircraft is airbourne.", Language.MsgSeverity.Warning, this);
            }
        }

        /// <summary>
        /// Assigns a parking position with no user choice by calling the one-argument SetUserGate
        /// overload. As with manual parking, this is refused with a warning while the aircraft is
        /// airborne.
        /// </summary>
        private void HandleUserAutomaticParking(object sender, EventArgs e)
        {
            if (this._userAircraft.IsOnGround())
            {
                this.SetUserGate(null);
            }
            else
            {
                Language.Dialogue("Cannot calculate nearest parking position while aircraft is airbourne.", Language.MsgSeverity.Warning, this);
            }
        }

        /// <summary>
        /// Places the header area directly under the menu strip and returns the Y coordinate where
        /// the split container now starts. Callers can use that value as the top of the flight
        /// grids.
        /// </summary>
        private int LayoutTop()
        {
            Point loc = new Point();
            loc.X = this.menuStrip1.Left;
            loc.Y = this.menuStrip1.Top + this.menuStrip1.Height;

            // Both samples are measured only to reserve room for the longest expected text.
            // Neither is ever displayed.
            Size dateSize = TextRenderer.MeasureText("Mon 29 Jan 2000 ", this.BoardDateNow.Font);
            Size timeSize = TextRenderer.MeasureText("88:88Z", this.BoardTimeNow.Font);
            // The date and time labels are given the same width so they line up as one column. For
            // example, widths of 120 and 70 become 120 and 120.
            if (dateSize.Width < timeSize.Width)
            {
                dateSize.Width = timeSize.Width;
            }
            else
            {
                timeSize.Width = dateSize.Width;
            }
            this.BoardDateNow.Size = dateSize;
            this.BoardTimeNow.Size = timeSize;
            this.BoardDateNow.Location = loc;
            Point timeLoc = new Point(loc.X, loc.Y + dateSize.Height);
            this.BoardTimeNow.Location = timeLoc;

            Size textSize = TextRenderer.MeasureText("Super Traffic Board", this.BoardHeaderText.Font);
            // Only the height of the header text is measured. Its width keeps whatever the control
            // already has.
            textSize.Width = this.BoardHeaderText.Width;
            Point logoLoc = new Point(base.ClientSize.Width - this.BoardAirportLogo.Width, loc.Y);
            this.BoardAirportLogo.Location = logoLoc;
            // The header height starts as the date height plus the time height. A taller header
            // text replaces it. Only when the text is not taller is the logo height compared. For
            // example, with date and time 20 + 20 = 40, text 30 and logo 60, the height becomes
            // 60. With text 50 and logo 60 it becomes 50.
            int max = this.BoardDateNow.Height + this.BoardTimeNow.Height;
            if (textSize.Height > max)
            {
                max = textSize.Height;
            }
            else if (this.BoardAirportLogo.Height > max)
            {
                max = this.BoardAirportLogo.Height;
            }
            textSize.Height = max;
            this.BoardHeaderText.Size = textSize;
           
            // The split container begins just below the tallest header element, at the left edge
            // of the menu strip.
            Point splitLoc = new Point(loc.X, loc.Y + max);
            splitContainer1.Location = splitLoc;
            return splitLoc.Y;
        }

        /// <summary>
        /// Grows a measured text size by a border on every side, so each axis gains twice the
        /// border. For example, 50x20 with a border of 3x2 becomes 56x24.
        /// </summary>
        private void AdjustSizeForBorder(ref Size size, Size border)
        {
            size.Width += border.Width * 2;
            size.Height += border.Height * 2;
        }

        /// <summary>
        /// Gives two sizes the larger of their widths and leaves their heights as they were. For
        /// example, widths 80 and 95 both become 95. When the widths are equal, size1 takes size2's
        /// width, which changes nothing.
        /// </summary>
        private void NormaliseToWidest(ref Size size1, ref Size size2)
        {
            if (size1.Width > size2.Width)
            {
                size2.Width = size1.Width;
            }
            else
            {
                size1.Width = size2.Width;
            }
        }

        /// <summary>
        /// Lays out the bottom band from the lower window edge upward and from left to right. The
        /// columns are, in order: aircraft and COM1 indicators, then controller and auto-airport
        /// indicators with the page counter, then airport selection, then the view radio controls,
        /// then the navigation buttons. The message control fills the remaining width on the right.
        /// Returns the shared top edge of the band.
        /// </summary>
        private int LayoutBottom()
        {
            // Every column stacks upward from this baseline. For example, a client height of 600
            // and a spacer of 10 give 590. A COM1 height of 24 and a margin of 4 then put COM1 at
            // 562, and an aircraft label of the same height at 534.
            int bottomY = base.ClientSize.Height - this.WINDOW_SPACER.Height;
            string aircraftText = Language.GetNLSText(Language.STRING_KEYS.AircraftInUseLabel);
            Size aircraftSize = TextRenderer.MeasureText(aircraftText, this.UserAircraftInUseLabel.Font);
            AdjustSizeForBorder(ref aircraftSize, this.INDICATOR_BORDER);
            string com1Text = Language.GetNLSText(Language.STRING_KEYS.Com1InUseLabel);
            Size com1Size = TextRenderer.MeasureText(com1Text, this.Com1InUseLabel.Font);
            AdjustSizeForBorder(ref com1Size, this.INDICATOR_BORDER);
            NormaliseToWidest(ref aircraftSize, ref com1Size);
            Point com1Loc = new Point(this.WINDOW_SPACER.Width, bottomY - com1Size.Height - this.CONTROL_MARGIN.Height);
            this.Com1InUseLabel.Location = com1Loc;
            this.Com1InUseLabel.Size = com1Size;
            Point aircraftLoc = new Point(this.WINDOW_SPACER.Width, com1Loc.Y - aircraftSize.Height - this.CONTROL_MARGIN.Height);
            this.UserAircraftInUseLabel.Location = aircraftLoc;
            this.UserAircraftInUseLabel.Size = aircraftSize;
            // The next column starts after whichever of the two stacked labels ends further right,
            // plus a margin. Because both were normalised to one width, the two values are equal
            // here.
            int upperRight = aircraftLoc.X + aircraftSize.Width + this.CONTROL_MARGIN.Width;
            int lowerRight = com1Loc.X + com1Size.Width + this.CONTROL_MARGIN.Width;
            int columnX = upperRight;
            if (lowerRight > columnX)
            {
                columnX = lowerRight;
            }

            string autoText = Language.GetNLSText(Language.STRING_KEYS.AutoRadioLabel);
            Size autoSize = TextRenderer.MeasureText(autoText, this.AutoAirportSelectLabel.Font);
            AdjustSizeForBorder(ref autoSize, this.INDICATOR_BORDER);
            string controllerText = Language.GetNLSText(Language.STRING_KEYS.ControllerLabel);
            Size controllerSize = TextRenderer.MeasureText(controllerText, this.UserFlightController.Font);
            AdjustSizeForBorder(ref controllerSize, this.INDICATOR_BORDER);
            NormaliseToWidest(ref autoSize, ref controllerSize);
            Point controllerLoc = new Point(columnX, aircraftLoc.Y);
            this.UserFlightController.Location = controllerLoc;
            this.UserFlightController.Size = controllerSize;
            Point autoLoc = new Point(columnX, com1Loc.Y);
            this.AutoAirportSelectLabel.Location = autoLoc;
            this.AutoAirportSelectLabel.Size = autoSize;
            upperRight = controllerLoc.X + controllerSize.Width + this.CONTROL_MARGIN.Width;
            lowerRight = autoLoc.X + autoSize.Width + this.CONTROL_MARGIN.Width;
            columnX = upperRight;
            if (lowerRight > columnX)
            {
                columnX = lowerRight;
            }

            // The page counter is sized from a fixed sample string so its width does not change as
            // the page numbers change.
            Size pageSize = TextRenderer.MeasureText("8888 of 8888", this.PageCounter.Font);
            AdjustSizeForBorder(ref pageSize, this.INDICATOR_BORDER);
            Point pageLoc = new Point(columnX, autoLoc.Y);
            this.PageCounter.Location = pageLoc;
            this.PageCounter.Size = pageSize;

            // The airport selection control is made at least as wide as the indicator columns
            // above it. It is placed above them, at the left window spacer.
            int spaceWidth = pageLoc.X + pageSize.Width;
            // The sample text comes from the live settings, so changing that sample changes this
            // control's width.
            Size airportSize = TextRenderer.MeasureText(this._liveSettings.airportSample, this.AirportSelectionControl.Font);
            AdjustSizeForBorder(ref airportSize, this.BUTTON_BORDER);
            if (airportSize.Width < spaceWidth)
            {
                airportSize.Width = spaceWidth;
            }
            Point selectionLoc = new Point(this.WINDOW_SPACER.Width, controllerLoc.Y - airportSize.Height - this.GROUP_MARGIN.Height);
            this.AirportSelectionControl.Size = airportSize;
            this.AirportSelectionControl.Location = selectionLoc;

            int viewColumnX = selectionLoc.X + airportSize.Width + this.GROUP_MARGIN.Width;

            // Temporarily clears the arrivals text to read the control's width without its label,
            // then restores the text. That width is added to each measured radio label width
            // below, so the whole control, not just its text, fits.
            string arrivalsText = this.ArrivalsControl.Text;
            this.ArrivalsControl.Text = "";
            int profileNumWidth = this.ArrivalsControl.Size.Width;
            this.ArrivalsControl.Text = arrivalsText;
            string splitDaText = Language.GetNLSText(Language.STRING_KEYS.SplitDA);
            Size DAsize = TextRenderer.MeasureText(splitDaText, this.SplitDA.Font);
            DAsize.Width += profileNumWidth;
            // SplitDA sits on the bottom baseline. SplitAD reuses SplitDA's size and stacks above
            // it, followed by departures and then arrivals, each separated by the control margin.
            int y = (base.ClientSize.Height - this.WINDOW_SPACER.Height) - DAsize.Height;
            Point DAloc = new Point(viewColumnX, y);
            this.SplitDA.Location = DAloc;
            this.SplitDA.Size = DAsize;

            int splitAdTop = (DAloc.Y - this.CONTROL_MARGIN.Height) - DAsize.Height;
            Point ADLoc = new Point(viewColumnX, splitAdTop);
            this.SplitAD.Location = ADLoc;
            this.SplitAD.Size = DAsize;

            string dep = Language.GetNLSText(Language.STRING_KEYS.DEPARTURES);
            Size depSize = TextRenderer.MeasureText(dep, this.DeparturesControl.Font);
            depSize.Width += profileNumWidth;
            int departuresTop = (ADLoc.Y - this.CONTROL_MARGIN.Height) - depSize.Height;
            Point depLoc = new Point(viewColumnX, departuresTop);
            this.DeparturesControl.Location = depLoc;
            this.DeparturesControl.Size = depSize;

            string arr = Language.GetNLSText(Language.STRING_KEYS.ARRIVALS);
            Size arrSize = TextRenderer.MeasureText(arr, this.ArrivalsControl.Font);
            arrSize.Width += profileNumWidth;
            int arrTop = (depLoc.Y - this.CONTROL_MARGIN.Height) - arrSize.Height;
            Point arrLoc = new Point(viewColumnX, arrTop);
            this.ArrivalsControl.Location = arrLoc;
            this.ArrivalsControl.Size = arrSize;

            int splitDaRight = DAloc.X + DAsize.Width;
            int departuresRight = depLoc.X + depSize.Width;
            int arrivalsRight = arrLoc.X + arrSize.Width;
            // The button column starts after the rightmost of three view controls, plus a group
            // margin. SplitAD shares SplitDA's size and X, so it needs no check of its own.
            int buttonColumnX = splitDaRight;
            if (departuresRight > buttonColumnX)
            {
                buttonColumnX = departuresRight;
            }
            if (arrivalsRight > buttonColumnX)
            {
                buttonColumnX = arrivalsRight;
            }
            buttonColumnX += this.GROUP_MARGIN.Width;

            string sNext = Language.GetNLSText(Language.STRING_KEYS.NEXT);
            Size nextSize = TextRenderer.MeasureText(sNext, this.NextButton.Font);
            AdjustSizeForBorder(ref nextSize, this.BUTTON_BORDER);
            string sPrev = Language.GetNLSText(Language.STRING_KEYS.PREVIOUS);
            Size prevSize = TextRenderer.MeasureText(sPrev, this.PreviousButton.Font);
            AdjustSizeForBorder(ref prevSize, this.BUTTON_BORDER);
            string sCon = Language.GetNLSText(Language.STRING_KEYS.CONNECT);
            Size conSize = TextRenderer.MeasureText(sCon, this.ConnectButton.Font);
            AdjustSizeForBorder(ref conSize, this.BUTTON_BORDER);
            // All three buttons get the widest width and tallest height among their measured
            // captions. The result is a uniform column: Next at the bottom, then Previous, then
            // Connect.
            Size buttonSize = nextSize;
            if (prevSize.Width > buttonSize.Width)
            {
                buttonSize.Width = prevSize.Width;
            }
            if (conSize.Width > buttonSize.Width)
            {
                buttonSize.Width = conSize.Width;
            }
            if (prevSize.Height > buttonSize.Height)
            {
                buttonSize.Height = prevSize.Height;
            }
            if (conSize.Height > buttonSize.Height)
            {
                buttonSize.Height = conSize.Height;
            }
            this.PreviousButton.Size = buttonSize;
            this.NextButton.Size = buttonSize;
            this.ConnectButton.Size = buttonSize;
            Point nextLoc = new Point(buttonColumnX, (base.ClientSize.Height - this.WINDOW_SPACER.Height) - buttonSize.Height);
            this.NextButton.Location = nextLoc;
            Point previousLoc = new Point(buttonColumnX, (nextLoc.Y - this.CONTROL_MARGIN.Height) - buttonSize.Height);
            this.PreviousButton.Location = previousLoc;
            Point connectLoc = new Point(buttonColumnX, (previousLoc.Y - this.CONTROL_MARGIN.Height) - buttonSize.Height);
            this.ConnectButton.Location = connectLoc;
            // The band top is the highest, meaning smallest Y, of the three column tops: airport
            // selection, arrivals and Connect. The message control starts one pixel below it.
            int bandTop = this.AirportSelectionControl.Top;
            if (this.ArrivalsControl.Top < bandTop)
            {
                bandTop = this.ArrivalsControl.Top;
            }
            if (this.ConnectButton.Top < bandTop)
            {
                bandTop = this.ConnectButton.Top;
            }
            int messageX = nextLoc.X + buttonSize.Width + this.GROUP_MARGIN.Width;
            Point messageLoc = new Point(messageX, bandTop + 1);
            this.MessageControl.Location = messageLoc;
            // The message control takes the width left between the button column and the right
            // spacer. If the window is too narrow, the width is negative and an error dialogue is
            // shown. The size is still assigned afterwards.
            int width = (base.ClientSize.Width - this.WINDOW_SPACER.Width) - messageX;
            if (width < 0)
            {
                string sMsg = Language.GetNLSText(Language.STRING_KEYS.BadScreenSize);
                Language.Dialogue(sMsg, Language.MsgSeverity.Error, this);
            }
            int height = (base.ClientSize.Height - this.WINDOW_SPACER.Height) - bandTop;
            Size messageSize = new Size(width, height);
            this.MessageControl.Size = messageSize;
            // Each column whose top lies below the band top is moved up as a unit, so the band has
            // a flat top edge. For example, arrivals at 500 with a band top of 480 moves all four
            // view controls up 20.
            if (this.AirportSelectionControl.Top > bandTop)
            {
                int airportShift = this.AirportSelectionControl.Top - bandTop;
                this.AirportSelectionControl.Top -= airportShift;
            }
            if (this.ArrivalsControl.Top > bandTop)
            {
                int viewShift = this.ArrivalsControl.Top - bandTop;
                this.ArrivalsControl.Top -= viewShift;
                this.DeparturesControl.Top -= viewShift;
                this.SplitAD.Top -= viewShift;
                this.SplitDA.Top -= viewShift;
            }
            if (this.ConnectButton.Top > bandTop)
            {
                int buttonShift = this.ConnectButton.Top - bandTop;
                this.ConnectButton.Top -= buttonShift;
                this.PreviousButton.Top -= buttonShift;
                this.NextButton.Top -= buttonShift;
            }
            return bandTop;
        }

        /// <summary>
        /// Toggles automatic airport following. The click has an effect only while the connection
        /// state is SIMULATOR_FLYING and is otherwise ignored. The indicator is updated before the
        /// selection changes. Switching the feature on immediately selects the closest airport
        /// instead of waiting for the next update.
        /// </summary>
        private void AutoAirportSelectLabel_Click(object sender, EventArgs e)
        {
            if (this._fsConnectionState != StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
            {
                return;
            }
            this._liveSettings.autoFollowAirport = !this._liveSettings.autoFollowAirport;
            this.SetAutoAirportIndicator();
            if (this._liveSettings.autoFollowAirport)
            {
                this.SetUserSelectionToClosestAirport();
            }
        }

        /// <summary>
        /// The upper and lower grids share one mouse handler. Each passes its own FlightView so the
        /// selection flags land on the matching view.
        /// </summary>
        private void HandleUpperMouseDown(object sender, MouseEventArgs e)
        {
            HandleMouseDown(this._upperView, e);
        }

        private void HandleLowerMouseDown(object sender, MouseEventArgs e)
        {
            HandleMouseDown(this._lowerView, e);
        }

        /// <summary>
        /// Records a click on a data cell of a flight grid. The hit test returns -1 for headers and
        /// empty space, so those clicks set no flags. Any cell click marks the view as
        /// user-selected.
        /// </summary>
        private void HandleMouseDown(FlightView flightView, MouseEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("> HandleMouseDown() FlightView:{0}, Mouse:{1}, Clicks:{2} ", new object[] { flightView.ToString(), e.Button.ToString(), e.Clicks.ToString() });
            }
            DataGridView.HitTestInfo info = flightView.grid.HitTest(e.X, e.Y);
            if ((info.ColumnIndex > -1) && (info.RowIndex > -1))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    // The FS_OBJECT_ID cell of each row holds the flight's id as a uint. The cast throws if
                    // that cell holds any other type.
                    uint clicked = (uint)flightView.grid.Rows[info.RowIndex].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
                    TraceLogEx.Write("HandleMouseDown() Clicked flight:" + clicked.ToString(), new object[0]);
                }
                flightView.didUserSelectRow = true;
                // A left click on the row that is already selected turns the click into a deselect
                // request. It sets deSelectFlight and clears didUserSelectRow. Rows are matched by
                // the FS_OBJECT_ID value, not by row index, so the match holds even if the grid
                // was re-sorted. Only the first selected row is compared.
                if (e.Button == MouseButtons.Left)
                {
                    if (flightView.grid.SelectedRows.Count > 0)
                    {
                        uint selectedFsId = (uint)flightView.grid.SelectedRows[0].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
                        uint clickedFsId = (uint)flightView.grid.Rows[info.RowIndex].Cells[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                        {
                            TraceLogEx.Write("HandleMouseDown() selectedFsId:{0}, clickedFsId:{1}", new object[] { selectedFsId, clickedFsId });
                        }
                        
                        if (clickedFsId == selectedFsId)
                        {
                            if (TraceLogEx.traceSwitch.TraceVerbose)
                            {
                                TraceLogEx.Write("HandleMouseDown() Clicked row that is already selected.  Requesting deselection.", new object[0]);
                            }
                            flightView.deSelectFlight = true;
                            flightView.didUserSelectRow = false;
                        }
                    }
                }
            }
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("< HandleMouseDown()", new object[0]);
            }
        }

        private void HandleUpperMouseDoubleClick(object sender, MouseEventArgs e)
        {
            HandleMouseDoubleClick(this._upperView, e);
        }

        private void HandleLowerMouseDoubleClick(object sender, MouseEventArgs e)
        {
            HandleMouseDoubleClick(this._lowerView, e);
        }

        /// <summary>
        /// Both scroll handlers forward to HandleScroll only when verbose tracing is on.
        /// HandleScroll itself only writes a trace line, so scrolling changes no state here.
        /// </summary>
        private void upperGrid_Scroll(object sender, ScrollEventArgs e)
        {
            
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                this.HandleScroll(this._upperView, e);
            }
        }

        private void lowerGrid_Scroll(object sender, ScrollEventArgs e)
        {
          
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                this.HandleScroll(this._lowerView, e);
            }
        }

        private void HandleScroll(FlightView view, ScrollEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                string str = string.Format("HandleScroll() View:{0}, OldScr:{1}, NewScr:{2}, ScrType:{3}, ScrDir:{4}", new object[] { view, e.OldValue, e.NewValue, e.Type, e.ScrollOrientation });
                TraceLogEx.Write(str, new object[0]);
            }
        }

        /// <summary>
        /// Runs three self-tests in a fixed order. Each returns null on success or a failure text.
        /// A later test runs only while the earlier ones returned null, so the first failure stops
        /// the chain and is the one reported.
        /// </summary>
        private void runUnitTestsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DisplayBoxMessage("Running Unit Tests.");
            string str = FsCameraDeployer.UnitTest();
            if (str == null)
            {
                str = FileHelper.UnitTest();
            }
            if (str == null)
            {
                str = SimConnectServerDeployer.UnitTest();
            }
            if (str == null)
            {
                MessageBox.Show("All unit test ran successfully");
            }
            else
            {
                MessageBox.Show("Unit test failure:\n" + str);
            }
            this.DisplayBoxMessage("Unit Tests have ended.");
        }

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void showStatisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._statistics.Show();
        }

        /// <summary>
        /// Calls LastIndexOf on a null string, so a NullReferenceException is thrown before the
        /// message box line can run.
        /// </summary>
        private void crashTestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string aMessage = null;
            int index = aMessage.LastIndexOf(" ");
            MessageBox.Show(string.Format("Should crash before here! {0} {1}", aMessage, index));
        }

        /// <summary>
        /// After the trace settings dialogue closes, the vitals are written once if the trace level
        /// now includes Info. A newly raised trace level therefore starts with version and
        /// environment details.
        /// </summary>
        private void traceSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new TraceLogUI().ShowDialog();
            if (TraceLogEx.traceSwitch.TraceInfo)
            {
                this.reportVitals();
            }
        }

        private void makeRunwaysPrerequistiteInformationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new MakeRunwaysPreReqsDlg().ShowDialog();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// Writes version, product, assembly location, both views of the current directory, the
        /// host simulator, the file helper state and the culture settings to the trace log. Only
        /// the first line carries the thread id.
        /// </summary>
        private void reportVitals()
        {
            TraceLogEx.WriteWithThreadId("STB Client Version Data: " + VRMF.getVersion().ToString(), new object[0]);
            TraceLogEx.Write("Product Name {0} running with current directory {1}", new object[] { Application.ProductName, Directory.GetCurrentDirectory() });
            TraceLogEx.Write("GetType says {0}", new object[] { base.GetType().Assembly.Location });
            TraceLogEx.Write("Environment Current Directory says {0}", new object[] { Environment.CurrentDirectory });
            TraceLogEx.Write("Host Simulator: {0}", new object[] { FlightSimulator.GetSimulator().ToString() });
            TraceLogEx.Write("File Helper materialisation: {0}", new object[] { FileHelper.Instance.ToString() });
            TraceLogEx.Write("Culture: {0}, UI Culture: {1}, UI Culture MonthDay: {2}", new object[] { System.Globalization.CultureInfo.CurrentCulture, System.Globalization.CultureInfo.CurrentUICulture, System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.MonthDayPattern });
        }

        /// <summary>
        /// Disposes the form's component container, if any, before the base Form cleanup, and only
        /// when called with disposing set. On the finalizer path, only the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
