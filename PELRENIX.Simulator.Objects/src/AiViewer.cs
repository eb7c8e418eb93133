/*
 * Moves the simulator's camera to one requested AI object. RequestView stores the target id,
 * pauses a running simulator and asks for the object list. The list then arrives one entry per
 * HandleListCallback call, which collects every id except 1 and 2. On the last entry, Show
 * switches to the AI camera, steps it through the sorted list to the target, and resumes the
 * simulator unless it was paused before the request. All commands go through the injected
 * delegates, so between calls this class holds only the list and the target id.
 */
using System;
using System.Collections;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class AiViewer
    {
        private Action _pauseFs;
        private Action _resumeFs;
        private Action _getAiList;
        private Action _activateAiCamera;
        private Action _cycleViewBackwards;
        private Action _cycleViewForward;
        private uint _totalEntries;
        private SimulatorState _simState;
        /// <summary>
        /// Rebuilt when entry 1 arrives and holds only AI ids, never 1 or 2. It stays null until
        /// the first callback, so a list must start at entry 1.
        /// </summary>
        private ArrayList _aiList;
        /// <summary>
        /// Set by RequestView and read when the last list entry triggers Show.
        /// </summary>
        private uint _viewAiFsObjectId;

        public AiViewer(SimulatorState simState, Action pauseCmd, Action resumeCmd,
                Action getAiList, Action activateAiCamera, Action cycleViewBackwards,
                Action cycleViewForward)
        {
            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write(">< AiViewer.ctor()");

            _simState = simState;
            _pauseFs = pauseCmd;
            _resumeFs = resumeCmd;
            _getAiList = getAiList;
            _activateAiCamera = activateAiCamera;
            _cycleViewBackwards = cycleViewBackwards;
            _cycleViewForward = cycleViewForward;            
        }
        public void RequestView(uint fsObjectId)
        {
            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write("> AiViewer.RequestView() fsObjectId:" + fsObjectId.ToString());

            // Called before any pause is sent. Show later asks _simState whether the simulator was
            // paused before this request.
            _simState.AssertViewAiPauseState();
            _viewAiFsObjectId = fsObjectId;

            // A simulator that is already paused is left as it is, and Show resumes only in the
            // opposite case.
            if (!_simState.isPaused())
                _pauseFs();

            _getAiList();
        }
        public void HandleListCallback(uint entry, uint totalEntries, uint fsObjectId)
        {
            // Entries are numbered from 1, so entry 1 starts a new list and entry totalEntries
            // ends it.
            if (entry == 1)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.HandleListCallback() Recevied first AI in view list.");
                CreateNewList(totalEntries);
            }

            // Ids 1 and 2 are user aircraft: they are logged but kept out of the list, so they are
            // never camera targets.
            if (fsObjectId == 1 || fsObjectId == 2)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.HandleListCallback() Recevied user aircrat {0}", fsObjectId);
            }
            else
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.HandleListCallback() Recevied AI {0} Index {1}", fsObjectId, _aiList.Count);
                _aiList.Add(fsObjectId);
            }

            // The last entry moves the camera, whether it is an AI or a user aircraft.
            if (entry == totalEntries)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.HandleListCallback() Recevied last AI in view list.");
                Show();
            }
        }

        private void CreateNewList(uint totalEntries)
        {
            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write(">< AiViewer.CreateNewList() Total Entries:" + totalEntries.ToString());
            _aiList = new ArrayList((int)totalEntries);
            _totalEntries = totalEntries;
        }
        private void Show()
        {
            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write("> AiViewer.Show()");

            _activateAiCamera();
            CycleViewToSelectedAi();

            // Resumes only when the simulator was running before RequestView, so a simulator the
            // user had paused stays paused.
            if (!_simState.wasPausedBeforeViewAi())
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.Show: Simulator was not paused prior to View AI.  Sending resume.");
                _resumeFs();
            }

            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write("< AiViewer.Show()");
        }

        private void CycleViewToSelectedAi()
        {
            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write("> AiViewer.CycleViewToSelectedAi() AI objectId:" + _viewAiFsObjectId.ToString());

            // Sorting makes the step count below follow ascending id order rather than arrival
            // order.
            _aiList.Sort();

            int index = _aiList.IndexOf(_viewAiFsObjectId);

            // If the target is not in the list, including user aircraft ids 1 and 2, the AI camera
            // is left where activation put it.
            if (index < 0)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.CycleViewToSelectedAi() Unable to locate requested AI in list.");
                return;
            }

            // Picks the shorter direction. With 10 entries, index 7 exceeds 5, so the camera steps
            // backwards 10 - 7 = 3 times. Index 5 does not exceed 5, so it steps forwards 5 times,
            // and index 0 takes no steps.
            if (index > _aiList.Count / 2)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.CycleViewToSelectedAi() Counting backwards from end of list size {0}, the required AI is at position {1}", _aiList.Count, index);
                index = _aiList.Count - index;
                CycleCameraBackwards(index);
            }
            else
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.CycleViewToSelectedAi(): Counting forwards from start of list size {0}, required AI index from start: {1}", _aiList.Count, index);
                CycleCameraForwards(index);
            }

            if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                STB.Messages.TraceLogEx.Write("< AiViewerCycleViewToSelectedAi()");
        }

        private void CycleCameraBackwards(int index)
        {
            // Sends one backward command per step, and a count of zero sends nothing.
            for (int i = 0; i < index; i++)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.CycleCameraBackwards: Index " + i.ToString());
                _cycleViewBackwards();
            }
        }
        private void CycleCameraForwards(int index)
        {
            for (int i = 0; i < index; i++)
            {
                if (STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    STB.Messages.TraceLogEx.Write("AiViewer.CycleCameraForwards: Index " + i.ToString());
                _cycleViewForward();
            }
        }
    }
}
