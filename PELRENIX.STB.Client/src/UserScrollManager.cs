/*
 * Records where the user aircraft's row sits in a flight grid. RecordScrollPosition overrides the
 * base version and stores the aircraft's sim object id and the row's offset from the first visible
 * row. Both values go in fields inherited from SelectScrollManager. Nothing is recorded unless a
 * row is selected and the user aircraft has an id.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace PELRENIX.STB.Client
{
    public class UserScrollManager : SelectScrollManager
    {
        public UserScrollManager(STBClient.FlightView view)
            : base(view)
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write("><SelectScrollManager.ctor");
        }

        public override void RecordScrollPosition()
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write("> UserScrollManager.RecordScrollPosition() View:" + _view.ToString());
            // With no selection, or with no user aircraft id (checked next), the method returns
            // without touching the stored values, so any earlier recording stays.
            if (_view.grid.SelectedRows.Count == 0)
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    Messages.TraceLogEx.Write("< UserScrollManager.RecordScrollPosition() Not selected.");
                return;
            }

            if (!UserAircraft.simObjectId.HasValue)
            {
                if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    Messages.TraceLogEx.Write("< UserScrollManager.RecordScrollPosition() SPOT User Aircraft does not have a SimObjectId.");
                return;
            }

            foreach (DataGridViewRow row in _view.grid.Rows)
            {
                // A row counts only if it carries the user aircraft's id and is selected; a
                // selected row for another aircraft records nothing.
                if ((uint) row.Cells[(int) STBClient.AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].Value == UserAircraft.simObjectId.Value &&
                    row.Selected)
                {
                    _preSelectedId = UserAircraft.simObjectId.Value;
                    // The offset is relative to the visible window: row 12 shown with row 8 at the
                    // top gives 4.
                    _preOffsetFromTop = row.Index - _view.grid.FirstDisplayedScrollingRowIndex;

                    if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                        Messages.TraceLogEx.Write("UserScrollManager.RecordScrollPosition() Index:{0}, id:{1}, top:{2} offset:{3}", row.Index, _preSelectedId,
                            _view.grid.FirstDisplayedScrollingRowIndex, _preOffsetFromTop);
                    break;
                }
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write("< UserScrollManager.RecordScrollPosition() ");
        }

    }
}
