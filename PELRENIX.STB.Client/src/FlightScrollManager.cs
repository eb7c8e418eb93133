/*
 * Records where the first selected row of a FlightView grid sits: its flight id and its distance
 * from the first visible row. The inherited RecoverScrollPosition uses these after a data change
 * to find the row again and restore both the selection and the scroll position.
 */
using System;
using System.Windows.Forms;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
  public class FlightScrollManager : SelectScrollManager
  {
	public FlightScrollManager(STBClient.FlightView view) : base(view)
	{
	  if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("><FlightScrollManager.ctor");
	}

	override public void RecordScrollPosition()
	{
	  if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FlightScrollManager.RecordScrollPosition() View:" + _view.ToString());
	  // With no selection, the values recorded earlier are left unchanged.
	  if (_view.grid.SelectedRows.Count > 0)
	  {
		DataGridViewRow selectedRow = _view.grid.SelectedRows[0];

		// FS_OBJECT_ID holds the UInt32 flight id that RecoverScrollPosition searches for. The cast
		// throws if the cell holds another type.
		_preSelectedId     = (UInt32)selectedRow.Cells[(int)STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value;
		// For example, a selected row at index 12 with row 10 shown first gives an offset of 2.
		_preOffsetFromTop  = selectedRow.Index - _view.grid.FirstDisplayedScrollingRowIndex;
		if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightScrollManager.RecordScrollPosition() Index:{0}, id:{1}, top:{2} offset:{3}",
		  selectedRow.Index, _preSelectedId, _view.grid.FirstDisplayedScrollingRowIndex, _preOffsetFromTop);

	  }
	  if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightManager.RecordScrollPosition() ");
	}
  }
}
