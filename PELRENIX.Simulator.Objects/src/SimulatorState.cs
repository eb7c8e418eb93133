/*
 * Tracks whether the simulator is paused and keeps a snapshot of that flag, taken by
 * AssertViewAiPauseState, for later reading through wasPausedBeforeViewAi.
 */
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class SimulatorState
    {
        private bool _isSimPaused;       
        private bool _simPausedBeforeViewAi;

        public void ChangePauseState(uint pauseState)
        {
            // Any nonzero state counts as paused: 0 gives false, while 1 or 5 gives true.
            bool fromNow = (pauseState != 0);

            if (TraceLogEx.traceSwitch.TraceVerbose)
            TraceLogEx.Write(">< SimulatorState.ChangePauseChanged wasSimPausedBefore:{0}, fromSimNow:{1}, normalisedFromSimNow:{2}",
                              this._isSimPaused,pauseState, fromNow);

            this._isSimPaused = fromNow;            
        }

        public bool isPaused()
        {
            return this._isSimPaused;
        }             

        public bool wasPausedBeforeViewAi()
        {
            // This stays false until the first snapshot is taken.
            return _simPausedBeforeViewAi;
        }

        public void AssertViewAiPauseState()
        {

            this._simPausedBeforeViewAi = this._isSimPaused;
        }
    }    
}
