/*
 * Keeps the flight grid's scroll position steady across a row deletion. RecordScrollPosition notes
 * the top visible row and, if a row is selected, that row's index and its distance from the top.
 * RecoverScrollPosition relies on those stored values and picks a restore strategy. If a selection
 * is still present, the selected row is put back at the same offset from the top; otherwise the
 * old top row is restored if the view has drifted. _view and _preOffsetFromTop come from the
 * ScrollManager base.
 */
using System;

namespace PELRENIX.STB.Client
{
    public class DeleteScrollManager : ScrollManager
    {
        private const int NO_SELECTION = -1;
        private int _preSelectedFlightIndex = NO_SELECTION;
        private int _preTopOfGrid = 0;

        public DeleteScrollManager( STBClient.FlightView view ) : base(view)
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write( "><DeleteScrollManager.ctor");
        }

        public override void RecordScrollPosition()
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "> DeleteScrollManager.RecordScrollPosition()");

            _preTopOfGrid = _view.grid.FirstDisplayedScrollingRowIndex;

            if (_view.grid.SelectedRows.Count > 0)
            {
                _preSelectedFlightIndex = _view.grid.SelectedRows[0].Index;
                // Example: selected row 12 with row 8 at the top gives an offset of 4.
                _preOffsetFromTop = _view.grid.SelectedRows[0].Index - _view.grid.FirstDisplayedScrollingRowIndex;
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write( "< DeleteScrollManager.RecordScrollPosition() preTopOfGrid:{0}, _preSelFlightIndex:{1}, _preOffset:{2}",
                                           _preTopOfGrid, _preSelectedFlightIndex, _preOffsetFromTop);
        }

        public override void RecoverScrollPosition()
        {
            // Falls back to the top-row strategy when nothing was selected at record time or
            // nothing is selected now.
            if (_preSelectedFlightIndex == NO_SELECTION || _view.grid.SelectedRows.Count == 0)
                RecoverFromUnSelected();
            else
                RecoverFromSelected();
        }

        private void RecoverFromUnSelected( )
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "> DeleteScrollManager.RecoverFromUnSelected()" );

            // A drift of one row is tolerated. With _preTopOfGrid at 40, a current top of 39 or 41
            // is left alone, while a top of 10 triggers a restore.
            if (Math.Abs(_view.grid.FirstDisplayedScrollingRowIndex - _preTopOfGrid) > 1 )
            {
                int nextTopOfGrid = _preTopOfGrid;
                // Clamps to the last row when deletions have shrunk the grid: 40 becomes 29 when
                // 30 rows are left.
                if (nextTopOfGrid > (_view.grid.Rows.Count - 1))
                    nextTopOfGrid = _view.grid.Rows.Count - 1;

                if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    Messages.TraceLogEx.Write( "DeleteScrollManager.RecoverFromUnSelected() Setting top of grid to " + nextTopOfGrid.ToString() );
                _view.grid.FirstDisplayedScrollingRowIndex = nextTopOfGrid;
            }

            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "< DeleteScrollManager.RecoverFromUnSelected()" );
        }

        private void RecoverFromSelected()
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "> DeleteScrollManager.RecoverFromSelected()" );
            // Continuing the record example with offset 4: if the selection is now row 11, the top
            // becomes 7. A selection at row 2 gives -2, which is clamped to 0.
            int top = _view.grid.SelectedRows[0].Index - _preOffsetFromTop;
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "DeleteScrollManager.RecoverFromSelected() Initial top " + top.ToString() );
            if (top < 0)
                top = 0;
            else if (top > _view.grid.Rows.Count - 1)
                top = _view.grid.Rows.Count - 1;
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "DeleteScrollManager.RecoverFromSelected()  Setting top of grid to "+ top.ToString() );
            _view.grid.FirstDisplayedScrollingRowIndex = top;
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.Write( "< DeleteScrollManager.RecoverFromSelected()" );
        }
    }
}
