/*
 * Dispatches hotkey commands, resizes and moves controls by the menu strip height, colours the two
 * flight grids, removes closely spaced departures, switches between filter and split views, and
 * records sort choices. Paint events from both grids go to one shared painting routine that reads
 * its colour choices from _liveSettings. The split-view handlers first save the settings of each
 * view that is about to change context into _liveSettings, then refilter, re-sort and copy those
 * settings back. Sort events copy the grid's sort column into the FlightView and then into a sort
 * field kept for each context. _ignoreHiddenSort is read and cleared by HandleSort, so whatever
 * sets it decides which sort event is skipped.
 */
using System;
using System.Drawing;
using System.ServiceModel;
using System.Text;

using System.Data;
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.STB.Wizard;
using System.Xml.Serialization;

namespace PELRENIX.STB.Client
{
  abstract public partial class STBClient : Form
  {
    /// <summary>
    /// Maps a hotkey command to its handler. Handlers that take (sender, EventArgs) get nulls here,
    /// so they must not depend on either argument.
    /// </summary>
    private void InvokeStbCommand(UiCommandNames.HotKeyableCommands command)
    {
      switch (command)
      {
        case UiCommandNames.HotKeyableCommands.APPROACH_NOW: ApproachNow(null, null); break;
        case UiCommandNames.HotKeyableCommands.ARRIVE_NOW: ArriveNow(null, null); break;
        case UiCommandNames.HotKeyableCommands.DELETE_AI: DeleteAI(null, null); break;
        case UiCommandNames.HotKeyableCommands.DEPART_NOW: DepartNow(null, null); break;
        case UiCommandNames.HotKeyableCommands.LISTEN_AI: ListenAI(null, null); break;
        case UiCommandNames.HotKeyableCommands.OBS_AIRPORT: ActivateAirportObserver(null, null); break;
        case UiCommandNames.HotKeyableCommands.OBS_FLYBY: ActivateFlybyObserver(null, null); break;
        case UiCommandNames.HotKeyableCommands.OBS_RUNWAY: ActivateRunwayObserver(null, null); break;
        case UiCommandNames.HotKeyableCommands.OBS_PARKING: ActivateParkingObserver(null, null); break;
        case UiCommandNames.HotKeyableCommands.OBS_ZOOM_IN: RequestObserverZoomIn(); break;
        case UiCommandNames.HotKeyableCommands.OBS_ZOOM_OUT: RequestObserverZoomOut(); break;
        case UiCommandNames.HotKeyableCommands.OBS_SWITCH_SIDES: RequestObserverPositionSwitch(); break;
        case UiCommandNames.HotKeyableCommands.TOGGLE_SLEW: ToggleAISlew(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI: ViewAI(null, null); break;
        // None is a deliberate no-op and is not traced, unlike the default case below.
        case UiCommandNames.HotKeyableCommands.None:  break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_FORWARD: SwitchToAiCam_Forward(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_LEFT_BODY: SwitchToAiCam_LeftBody(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_LEFT_WINDOW: SwitchToAiCam_LeftWindow(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_NOSE: SwitchToAiCam_Nose(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_REAR: SwitchToAiCam_Rear(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_RIGHT_BODY: SwitchToAiCam_RightBody(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_RIGHT_WINDOW: SwitchToAiCam_RightWindow(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_TAIL: SwitchToAiCam_Tail(null, null); break;
        case UiCommandNames.HotKeyableCommands.VIEW_AI_EX_TOP_DOWN: SwitchToAiCam_TopDown(null, null); break;
        // Reached only for enum values that have no case above; it writes a verbose trace and
        // invokes nothing.
        default:
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("InvokeStbCommand: no command specified.");
          break;
      }
    }


    /// <summary>
    /// Moves the control up by the menu strip's current height and keeps its left edge. For
    /// example, a Top of 100 with a 24-pixel strip becomes 76. ShiftControlDown undoes this only if
    /// the strip height has not changed between the two calls.
    /// </summary>
    private void ShiftControlUp(Control theControl)
    {
      Point newPoint = new Point(theControl.Left, theControl.Top - menuStrip1.Size.Height); theControl.Location = newPoint;
    }

    private void ShiftControlDown(Control theControl)
    {
      Point newPoint = new Point(theControl.Left, theControl.Top + menuStrip1.Size.Height); theControl.Location = newPoint;
    }

    /// <summary>
    /// Adds the menu strip's height to the control's height and leaves the width alone.
    /// ReduceControl is the exact inverse for the same strip height.
    /// </summary>
    private void EnlargeControl(Control theControl)
    {
      Size newSize = new Size(theControl.Size.Width, theControl.Size.Height + menuStrip1.Size.Height); theControl.Size = newSize;
    }

    private void ReduceControl(Control theControl)
    {
      Size newSize = new Size(theControl.Size.Width, theControl.Size.Height - menuStrip1.Size.Height); theControl.Size = newSize;
    }

    /// <summary>
    /// Passes the upper grid along so the shared handler looks up rows in the grid that raised the
    /// event.
    /// </summary>
    private void HandleUpperCellPaint(object sender, DataGridViewCellPaintingEventArgs e)
    {
      HandleCellPaintingEvent(upperGrid, e);
    }

    private void HandleLowerCellPaint(object sender, DataGridViewCellPaintingEventArgs e)
    {
      HandleCellPaintingEvent(lowerGrid, e);
    }


    /// <summary>
    /// Works in two stages. First it may recolour the text of whole columns, as chosen by
    /// alternateColourColumn. Then, if context colours are on, it colours the two state columns
    /// from the row's hidden InternalData. It changes only e.CellStyle for this paint and leaves
    /// painting to the grid, so the stored cell styles stay unchanged.
    /// </summary>
    void HandleCellPaintingEvent(DataGridView dataGridView, DataGridViewCellPaintingEventArgs e)
    {
      // A RowIndex of -1 is the column header row; returning here leaves headers unstyled and
      // avoids indexing Rows[-1].
      if (e.RowIndex == -1) return;

      // Sets only the foreground colour. OFF and any value without a case leave the style as it
      // is.
      switch(_liveSettings.alternateColourColumn)
        {
          case StbSettings.ALTERNATE_COLOUR_COLUMN.OFF:
            break;
          case StbSettings.ALTERNATE_COLOUR_COLUMN.AIRPORTS:
            if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            else if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            break;
          case StbSettings.ALTERNATE_COLOUR_COLUMN.FLIGHT_NUMBER:
            if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            break;
          case StbSettings.ALTERNATE_COLOUR_COLUMN.STATES:
            if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            else if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            break;
          case StbSettings.ALTERNATE_COLOUR_COLUMN.TIMES:
            if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            else if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME)
              e.CellStyle.ForeColor = _liveSettings.alternateColumnColour;
            break;
      }

      // Any alternate column colour set above stays in place when context colours are off.
      if (!_liveSettings.enableContextColours)
        return;

      // With context colours on, the state colours below overwrite the foreground from the STATES
      // option for every state that has a case.
      if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION)
      {
        DataGridViewRow row = dataGridView.Rows[e.RowIndex];
        DataGridViewCellCollection cellCollection = row.Cells;
        // The INTERNAL_FLIGHT_DETAILS column holds an InternalData object, and this cast requires
        // every row to carry one there.
        InternalData internalData = (InternalData)cellCollection[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS].Value;

        // Departure states without a case keep whatever style the first stage gave them.
        switch(internalData.normalisedDepartureState)
        {
          case NORMALISED_DEPARTURE_STATE.DEPARTED:
          case NORMALISED_DEPARTURE_STATE.ON_RUNWAY:

            e.CellStyle.ForeColor = _liveSettings.departedTextColours.fore;
            // A transparent fill leaves the grid's default back colour, so only the text colour
            // changes.
            if (!_liveSettings.departedTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.departedTextColours.fill;
            break;
           
          case NORMALISED_DEPARTURE_STATE.DELAYED:
            e.CellStyle.ForeColor = _liveSettings.delayedTextColours.fore;
            if (!_liveSettings.delayedTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.delayedTextColours.fill;
           break;

          // Boarding, closed and taxi all use the boarding colours.
          case NORMALISED_DEPARTURE_STATE.BOARDING:
          case NORMALISED_DEPARTURE_STATE.CLOSED:
          case NORMALISED_DEPARTURE_STATE.TAXI:
            e.CellStyle.ForeColor = _liveSettings.boardingTextColours.fore;
            if (!_liveSettings.boardingTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.boardingTextColours.fill;
            break;

          case NORMALISED_DEPARTURE_STATE.CANCELLED:
            e.CellStyle.ForeColor = _liveSettings.cancelledTextColours.fore;
            if (!_liveSettings.cancelledTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.cancelledTextColours.fill;
           break;
        }
      }
      else if (e.ColumnIndex == (int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION)
      {
        DataGridViewRow row = dataGridView.Rows[e.RowIndex];
        DataGridViewCellCollection cellCollection = row.Cells;
        InternalData internalData = (InternalData)cellCollection[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS].Value;

        // Uses the same pattern for arrivals, with the colour sets picked by the normalised
        // arrival state.
        switch(internalData.normalisedArrivalState)
        {
          case NORMALISED_ARRIVAL_STATE.LANDED:
            e.CellStyle.ForeColor = _liveSettings.arrivedTextColours.fore;
            if (!_liveSettings.arrivedTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.arrivedTextColours.fill;
           break;
          
          case NORMALISED_ARRIVAL_STATE.DELAYED: 
            e.CellStyle.ForeColor = _liveSettings.delayedTextColours.fore;
            if (!_liveSettings.delayedTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.delayedTextColours.fill;
           break;

          case NORMALISED_ARRIVAL_STATE.CANCELLED:
            e.CellStyle.ForeColor = _liveSettings.cancelledTextColours.fore;
            if (!_liveSettings.cancelledTextColours.transparentFill)
               e.CellStyle.BackColor = _liveSettings.cancelledTextColours.fill;
           break;

          // LANDING is listed but left uncoloured, the same as any state without a case.
          case NORMALISED_ARRIVAL_STATE.LANDING:
            break;
        }
      }
    }



    // ################################################################
    //                         event handlers
    // ################################################################
    private void toggleActionBarToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Only shows guidance; it does not toggle anything itself.
      Language.Dialogue("Press the Ctrl key to show or hide the action bar.  All menus on the action bar must be closed first.", Language.MsgSeverity.Info, this);
    }

    /// <summary>
    /// For the selected airport, walks its departures in order of scheduled time. It keeps a
    /// departure and deletes each following one that leaves less than the chosen gap after it. The
    /// user's aircraft is left out, and each deleted flight is marked NOT_IN_SERVICE before
    /// DeleteAI is called.
    /// </summary>
    private void ReduceAiBySchedule(object sender, EventArgs e)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ReduceAiBySchedule");

      // "_ALL" is the all-airports selection, and optimisation only works on one departure
      // airport.
      if (_selectedAirportCode == "_ALL")
      {
        Language.Dialogue("Cannot optimize the departure schedule when 'ALL AIRPORTS' is selected.", Language.MsgSeverity.Error, this);

        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ReduceAiBySchedule");
        return;
      }

      OptimiseAIBySchedule optimiser = new OptimiseAIBySchedule(AirportSelectionControl.Text);
      optimiser.ShowDialog(this);
      // If the dialog is cancelled, nothing is filtered or deleted.
      if (!optimiser.DidClickOk())
        {

        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ReduceAiBySchedule User cancelled.");
        return;
        }

      // apply existing filter but get it to ignore the existing sorting.
      StringBuilder filter = new StringBuilder();
      // Builds a DataTable.Select expression from the enum names, which serve as column names,
      // giving for example "DEPARTURE_AIRPORT_ICAO = '<code>' AND FS_OBJECT_ID >= 1 AND
      // FS_OBJECT_ID <= 2999999999". The range leaves out rows whose object id is 0.
      filter.Append(AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO);
      filter.Append(" = '");
      filter.Append(_selectedAirportCode);
      filter.Append("' AND ");
      filter.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID);
      filter.Append(" >= ");
      filter.Append(1u);
      filter.Append(" AND ");
      filter.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID);
      filter.Append(" <= ");
      filter.Append(2999999999u);
      // Leaves out the user's own aircraft so it can never be picked for deletion.
      if (UserAircraft.simObjectId != null)
      {
        filter.Append(" AND ");
        filter.Append(AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID);
        filter.Append(" <> ");
        filter.Append((uint)UserAircraft.simObjectId);
      }
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReduceAiBySchedule: Filter query is {0}", filter.ToString());
      // Sorts ascending by absolute departure time. The early break in the inner loop is only
      // correct because of this order.
      DataRow[] filteredRows = _aiDataTable.Select(filter.ToString(), AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME.ToString());

      // With fewer than two departures there is no pair to compare, so nothing is deleted.
      if (filteredRows.Length < 2)
      {
        Language.Dialogue(String.Format("Insufficient departing aircraft ({0}) available to perfrom optimization.", filteredRows.Length), Language.MsgSeverity.Warning, this);

        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ReduceAiBySchedule");
        return;
      }
      // The dialog returns minutes and the comparison uses seconds, so a gap of 5 becomes 300.
      uint GAPSECS = optimiser.GetGap() * 60;

      uint deletedTally = 0;
      // compare next flight departure time to the current flight departure time
      for (uint currentFlightIndex = 0; currentFlightIndex < filteredRows.Length; currentFlightIndex++ )
      {
        if (filteredRows[currentFlightIndex] == null) continue;

        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReduceAiBySchedule currentFlightIndex:{0}", currentFlightIndex);

        // Deletes the later departures while they fall within the gap of the reference, and stops
        // at the first one outside it. With a 300-second gap and times 0, 120, 250 and 400, the
        // flights at 120 and 250 are deleted and 400 becomes the next reference.
        for (uint nextFlightIndex = currentFlightIndex+1; nextFlightIndex < filteredRows.Length; nextFlightIndex++)
        {
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReduceAiBySchedule nextFlightIndex:{0}", nextFlightIndex);

          // the cast to a long is crucial otherwise the time wraps.
          long currentDepartingAtSecsPastMidnight = (long)filteredRows[currentFlightIndex][(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
          // the cast to a long is crucial otherwise the time wrap causes bigger gaps.
          long nextDepartingAtSecsPastMidnight = (long)filteredRows[nextFlightIndex][(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
          // Never negative, because the rows are in ascending departure order.
          long gap = nextDepartingAtSecsPastMidnight - currentDepartingAtSecsPastMidnight;
      
          if (gap < GAPSECS)
          {
            // Reads the id before the array slot is set to null further down.
            uint fsObjectID = (uint)filteredRows[nextFlightIndex][(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];

            InternalData internalData = (InternalData)filteredRows[nextFlightIndex][(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // Changes the InternalData object held in the row, before the aircraft is deleted.
            internalData.scheduleType = SCHEDULE_TYPE.NOT_IN_SERVICE;

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
              uint fsObjectID2 = (uint)filteredRows[currentFlightIndex][(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
              TraceLogEx.Write("ReduceAiBySchedule: Deleting next fsObjectID {0} departing at {1} to create gap greater than {2} compared with current fsObjectID {3} departing at {4}", fsObjectID, nextDepartingAtSecsPastMidnight, gap, fsObjectID2, currentDepartingAtSecsPastMidnight);
            }

            // remove it from the filtered rows so it is no longer repeatedly checked.
            filteredRows[nextFlightIndex] = null;

            // Calls the DeleteAI overload that takes an object id, not the event-handler overload
            // used for the hotkey.
            DeleteAI(fsObjectID);
            deletedTally++;
          }
          else
          {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
              uint nextFsObjectID = (uint)filteredRows[nextFlightIndex][(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
              uint currentFsObjectID = (uint)filteredRows[currentFlightIndex][(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
              TraceLogEx.Write("ReduceAiBySchedule: Preserving next fsObjectID {0} departing at {1} with gap {2} compared with current fsObjectID {3} departing at {4}", nextFsObjectID, nextDepartingAtSecsPastMidnight,  gap,  currentFsObjectID, currentDepartingAtSecsPastMidnight);
            }

            // these departures are in order of earliest departing so there is no need to examine the rest
            // provided the starting value was for the earliest departure.
            break;
          }
        }
      } 

      // Reports the sim local time, the number of deletions and the airport text shown in the
      // selector.
      string infoText = string.Format("{0} Deleted {1} departures at {2} for Optimise by Schedule command.", _simLocalTimeHHMM, deletedTally, AirportSelectionControl.Text);
      Language.Dialogue(infoText, Language.MsgSeverity.Info, this);

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ReduceAiBySchedule");
    }


    /// <summary>
    /// Only when the dialog reports a change does it update and save the filter properties. The
    /// views are refiltered only if the custom filter is active at that moment.
    /// </summary>
    private void configureFilterToolStripMenuItem_Click(object sender, EventArgs e)
    {
      CustomFilterDialogue form = new CustomFilterDialogue(_customFilterProperties);
      form.ShowDialog(this);

      if (form.HasChanged())
      {
        _customFilterProperties.Update(form);
        _customFilterProperties.Save();

        // if the filter is active, alter the filter accordingly
        if (ActivateCustomFilterControl.Checked)
        {
          ReapplyFilter();
				}
			}
		}

    /// <summary>
    /// Flips the menu's checked state first, then refilters the visible views.
    /// </summary>
    private void customFilterToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> customFilterToolStripMenuItem_Click.");

      ActivateCustomFilterControl.Checked = !ActivateCustomFilterControl.Checked;
  
      ReapplyFilter();

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< customFilterToolStripMenuItem_Click.");
    }

    /// <summary>
    /// Runs on both check and uncheck, but only the checked state does anything. Settings are saved
    /// only from views whose context is about to change: an upper view showing departures or all
    /// flights, and a lower view showing arrivals. Each view not already in its target context is
    /// then filtered, sorted, given the saved settings and shown the matching columns. Finally the
    /// second panel is shown.
    /// </summary>
    private void SplitAD_CheckedChanged(object sender, EventArgs e)
    {
      if (SplitAD.Checked == true)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SplitAD_CheckedChanged() Arrivals/Departures checked.");

        if (_upperView.listType == VIEW_CONTEXT.DEPARTURES || _upperView.listType == VIEW_CONTEXT.ALL)
          _liveSettings.CopyViewToSettings(_upperView);

        if (_lowerView.listType == VIEW_CONTEXT.ARRIVALS)
          _liveSettings.CopyViewToSettings(_lowerView);

        ShowAirportDetails();
        ApplyColumnHeadingTranslations();

        // Upper becomes arrivals. A view already showing arrivals is left as it is, keeping its
        // current sort and settings.
        if (_upperView.listType != VIEW_CONTEXT.ARRIVALS)
        {
          ApplyDataFilter(_upperView, VIEW_CONTEXT.ARRIVALS);
          SetArrivalsSortOrder(_upperView);
          _liveSettings.CopySettingsToView(_upperView);
          ShowArrivalsColumns(upperGrid);
        }

        if (_lowerView.listType != VIEW_CONTEXT.DEPARTURES)
        {
          ApplyDataFilter(_lowerView, VIEW_CONTEXT.DEPARTURES);
          SetDeparturesSortOrder(_lowerView);
          _liveSettings.CopySettingsToView(_lowerView);
          ShowDeparturesColumns(lowerGrid);
        }


        // Uncollapses the second panel so that both panes are visible in split mode.
        splitContainer1.Panel2Collapsed = false;

        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SplitAD_CheckedChanged()");
    }
  }

    /// <summary>
    /// Mirrors SplitAD_CheckedChanged with the contexts swapped: upper becomes departures and lower
    /// becomes arrivals.
    /// </summary>
    private void SplitDA_CheckedChanged(object sender, EventArgs e)
    {
      if (SplitDA.Checked == true)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SplitDA_CheckedChanged() Departures/Arrivals checked.");

        if (_upperView.listType == VIEW_CONTEXT.ARRIVALS || _upperView.listType == VIEW_CONTEXT.ALL)
          _liveSettings.CopyViewToSettings(_upperView);

        if (_lowerView.listType == VIEW_CONTEXT.DEPARTURES)
          _liveSettings.CopyViewToSettings(_lowerView);

        ShowAirportDetails();
        ApplyColumnHeadingTranslations();

        if (_upperView.listType != VIEW_CONTEXT.DEPARTURES)
        {
          ApplyDataFilter(_upperView, VIEW_CONTEXT.DEPARTURES);
          SetDeparturesSortOrder(_upperView);
          _liveSettings.CopySettingsToView(_upperView);
          ShowDeparturesColumns(upperGrid);
        }

        if (_lowerView.listType != VIEW_CONTEXT.ARRIVALS)
        {
          ApplyDataFilter(_lowerView, VIEW_CONTEXT.ARRIVALS);
          SetArrivalsSortOrder(_lowerView);
          _liveSettings.CopySettingsToView(_lowerView);
          ShowArrivalsColumns(lowerGrid);
        }

        splitContainer1.Panel2Collapsed = false;

        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SplitDA_CheckedChanged()");
      }
    }


		/// <summary>
		/// When everything is listed, only the upper view is refiltered with ALL, because every
		/// later branch also requires !_isEverythingListed. Otherwise the first checked option
		/// among departures, arrivals, split A/D and split D/A decides which views are refiltered.
		/// The single-list modes touch only the upper view.
		/// </summary>
		private void ReapplyFilter()
		{
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ReapplyFilter()");

      if (_isEverythingListed)
        ApplyDataFilter(_upperView, VIEW_CONTEXT.ALL);

      if (DeparturesControl.Checked == true && !_isEverythingListed)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReapplyFilter() Departures checked.");

				ApplyDataFilter(_upperView, VIEW_CONTEXT.DEPARTURES);
			}
			else if (ArrivalsControl.Checked == true && !_isEverythingListed)
			{
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReapplyFilter() Arrivals checked.");

				ApplyDataFilter(_upperView, VIEW_CONTEXT.ARRIVALS);
			}
			else if (SplitAD.Checked == true && !_isEverythingListed)
			{
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReapplyFilter() Arrivals/Departures checked.");

				ApplyDataFilter(_upperView, VIEW_CONTEXT.ARRIVALS);
				ApplyDataFilter(_lowerView, VIEW_CONTEXT.DEPARTURES);
			}
			else if (SplitDA.Checked == true && !_isEverythingListed)
			{
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ReapplyFilter() Departures/Arrivals checked.");

				ApplyDataFilter(_upperView, VIEW_CONTEXT.DEPARTURES);
				ApplyDataFilter(_lowerView, VIEW_CONTEXT.ARRIVALS);
			}

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ReapplyFilter()");
		}


    /// <summary>
    /// Forwards the event to SetUserRunway and ignores the event arguments.
    /// </summary>
    private void HandleAutomaticUserRunway(object sender, EventArgs e)
    {
      SetUserRunway();
    }


    /// <summary>
    /// Both grids' Sorted events come here, each paired with its own FlightView.
    /// </summary>
    private void HandleUpperSorted(object sender, EventArgs e)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleUpperSorted");

      HandleSort(_upperView);

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleUpperSorted");
    }

    private void HandleLowerSorted(object sender, EventArgs e)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleLowerSorted");

      HandleSort(_lowerView);

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleLowerSorted");
    }

    /// <summary>
    /// Copies the grid's current sort into the view and then into the sort field for the view's
    /// context. When _ignoreHiddenSort is set, the next sort event from either grid is skipped and
    /// the flag is cleared, so it works only once.
    /// </summary>
    private void HandleSort(FlightView flights)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> HandleSort() Flights:"+flights.description);
     
      if (_ignoreHiddenSort)
      {
        _ignoreHiddenSort = false;
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSort ignoreHidden.");
        return;
      }
 

      // The sorted column's Name must match an AI_DATA_TABLE_COLUMNS member, ignoring case, or
      // Enum.Parse throws.
      flights.sortColumn = (AI_DATA_TABLE_COLUMNS)Enum.Parse(typeof(AI_DATA_TABLE_COLUMNS), flights.grid.SortedColumn.Name, true);
      flights.sortOrder = flights.grid.SortOrder;

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HandleSort: sorted using column:{0}, direction:{1}", flights.sortColumn, flights.sortOrder);

      SetSortOrder(flights);

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< HandleSort.");
    }

    /// <summary>
    /// The logo column and the two scheduled local-time columns each get a hidden sort column
    /// through SetHiddenSortOrder. Every other column resets hiddenSortColumn to NO_VALUE. The
    /// column and order are then stored per context, so departures, arrivals and all flights each
    /// keep their own last sort.
    /// </summary>
    private void SetSortOrder(FlightView flights)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SetSortOrder Flights:{0}, Column:{1}, Order:{2}", flights.description, flights.sortColumn, flights.sortOrder);

      switch (flights.sortColumn)
      {
        case AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO:
          SetHiddenSortOrder(flights, AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO);
          break;

        case AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME:
          SetHiddenSortOrder(flights, AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME);
          break;

        case AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME:
          SetHiddenSortOrder(flights, AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME);
          break;

        default:
          flights.hiddenSortColumn = AI_DATA_TABLE_COLUMNS.NO_VALUE;
			    break;
      }

      // A listType other than these three leaves all three sort fields unchanged.
      switch (flights.listType)
      {
        case VIEW_CONTEXT.DEPARTURES:
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SetSortOrder() Set departures sort column:{0}, Order:{1}", flights.sortColumn, flights.sortOrder);
          _departuresSort.column = flights.sortColumn;
          _departuresSort.order = flights.sortOrder;
          break;
        case VIEW_CONTEXT.ARRIVALS:
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SetSortOrder() Set arrivals sort column:{0}, Order:{1}", flights.sortColumn, flights.sortOrder);
          _arrivalsSort.column = flights.sortColumn;
          _arrivalsSort.order = flights.sortOrder;
          break;
        case VIEW_CONTEXT.ALL:
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SetSortOrder() Set all flights sort column:{0}, Order:{1}", flights.sortColumn, flights.sortOrder);
          _allSort.column = flights.sortColumn;
          _allSort.order = flights.sortOrder;
          break;
      }

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SetSortOrder()");
    }

    /// <summary>
    /// Shows the column set that matches the view's list type. ALL calls ShowAllFlightsColumns
    /// without a grid argument, and any other list type changes nothing.
    /// </summary>
    public void ConfigureColumns(FlightView flightView)
    {
      switch (flightView.listType)
      {
        case VIEW_CONTEXT.ARRIVALS:
          ShowArrivalsColumns(flightView.grid);
          break;
        case VIEW_CONTEXT.DEPARTURES:
          ShowDeparturesColumns(flightView.grid);
          break;
        case VIEW_CONTEXT.ALL:
          ShowAllFlightsColumns();
          break;
      }
    }
  }
}
