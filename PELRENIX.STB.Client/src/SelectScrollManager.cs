/*
 * Restores the selection after the grid data changes. It searches the rows for the FS_OBJECT_ID
 * recorded earlier, scrolls so that this row sits the same distance from the top as before, and
 * selects it. RecordScrollPosition must run first, since a recorded id of 0 skips the whole
 * restore. The recorded values are not reset afterwards, so a later recover repeats the same
 * restore.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
  public abstract class SelectScrollManager : ScrollManager
  {
	public SelectScrollManager(STBClient.FlightView view) : base(view)
	{
	}

	override public void RecoverScrollPosition()
	{
	  if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SelectScrollManager.RecoverScrollPosition() View:" + _view.ToString());

	  if (_preSelectedId != 0)
	  {
		// The selection is cleared before the search, so if the row is not found, nothing is left
		// selected.
		if (_view.grid.SelectedRows.Count > 0 ) _view.grid.ClearSelection();
		DataGridViewRow foundRow = null;

		foreach (DataGridViewRow row in _view.grid.Rows)
		{
		  // Assumes every row holds a UInt32 in FS_OBJECT_ID, as recorded.
		  if ((UInt32)row.Cells[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value == _preSelectedId)
		  {
			foundRow = row;
			break;
		  }
		}

		if (foundRow == null)
		{
		  if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SelectScrollManager.RecoverScrollPosition() Could not find original row.");
		  return;
		}

		// Calculate desired first row of page. But make sure we aren't setting this out of range.
		int firstRowIndex = foundRow.Index - _preOffsetFromTop;
		if (firstRowIndex < 0)                   firstRowIndex = 0;
		// Clamps the index to the grid, e.g. a found row at index 1 with an offset of 4 gives -3,
		// which becomes 0.
		if (firstRowIndex >= _view.grid.Rows.Count) firstRowIndex = _view.grid.Rows.Count - 1;
		if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SelectScrollManager.RecoverScrollPosition() Rescrolled row {0} using top of page {1}",
		  foundRow, firstRowIndex);

		_view.grid.FirstDisplayedScrollingRowIndex = firstRowIndex;
		// The flag is set before the row is selected, so it already reads true when the selection
		// changes.
		_view.didUserSelectRow = true;
		foundRow.Selected = true;
		if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SelectScrollManager.RecoverScrollPosition()");
	  }
	  else if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SelectScrollManager.RecoverScrollPosition() A row was not selected prior to the data change.");
	}
  }
}
