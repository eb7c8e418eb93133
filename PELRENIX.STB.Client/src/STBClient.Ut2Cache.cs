using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.Simulator.Objects;
using Ut2Interface;
using Ut2SqliteInterface;
using ExternalSharing;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using System.ComponentModel;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : System.Windows.Forms.Form
    {
        // Things internal
        private bool RunConfigWizard()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.RunConfigWizard()");

            WizardManager wizMan = new WizardManager(this);
            // The data source is closed before the wizard opens, so the wizard runs without the
            // board holding it.
            _ds.Close();
            wizMan.Show();
            // This is checked before the outcome, so a restart is flagged even when the wizard
            // failed or was not completed.
            if (wizMan.IsStbRestartRequired())
                SetStbRestartRequired(); // This defines the exit code we use!
            // Are we OK?
            switch (wizMan.GetOutcome())
            {
                case WizardManager.Outcome.Deployed:
                    // Deployed and Failed both return true. Only Deployed marks the run as
                    // successful unconditionally; after a failure, the user's answer in the dialog
                    // decides.
                    _reg.Set(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< STBClient.RunConfigWizard() Configuration Deployed.");
                    return true;
                case WizardManager.Outcome.Failed:
                    ShowWizAgainDlg("Failures occurred during configuration.");
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("< STBClient.RunConfigWizard() Configuration Failed.");
                    return true;
                case WizardManager.Outcome.NotTried:
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("STBClient.RunConfigWizard() Not Tried.");
                    ShowWizAgainDlg("Configuration was not completed.");
                    // Not Tried falls through and returns false, unlike Failed.
                    break;
            }
            
            if (TraceLogEx.traceSwitch.TraceVerbose) 
                TraceLogEx.Write("< STBClient.RunConfigWizard()");
            return false;
        }

        private void ShowWizAgainDlg(string msg)
        {
            DialogResult result = MessageBox.Show(
                this,
                msg + " " +
                "Do you wish to run the configuration wizard again next time SuperTrafficBoard is started?",
                "SuperTrafficBoard",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            // Answering No records the wizard as successful purely to stop it running at the next
            // start; no configuration was deployed. Answering Yes leaves the flag unset.
            if (result == DialogResult.No)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("STBClient.ShowWizRunAgainDlg() Not showing again.");
                _reg.Set(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("STBClient.ShowWizRunAgainDlg() Showing again.");
            }
        }

        private void LoadSettings()
        {
            _liveSettings = new StbSettings();
            // When there is no settings file, defaults are used. Nothing is written here, so the
            // defaults apply only to this session.
            if (_liveSettings.SettingsPathExists)
            {
                _liveSettings.ReadFromTextFile(this);
            }
            else
            {
                _liveSettings.SetDefaults();
            }
        }

        /// <summary>
        /// Populate a structure that defines how the grid appears and the datasource to show in it.
        /// </summary>
        private void ConfigureDataGrids()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> STBClient.ConfigureDataGrids");

            // Both grids bind to views over the one shared table, so one row update shows in both
            // grids.
            DataView defaultUpperView = _upperView.list;
            defaultUpperView.Table = _aiDataTable;
            upperGrid.DataSource = defaultUpperView;
            // Automatic column generation is turned off, so only the grids' predefined columns are
            // shown.
            upperGrid.AutoGenerateColumns = false;

            DataView defaultLowerView = _lowerView.list;
            defaultLowerView.Table = _aiDataTable;
            lowerGrid.DataSource = defaultLowerView;
            lowerGrid.AutoGenerateColumns = false;
            
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< STBClient.ConfigureDataGrids");
        }
        


        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void ConfigureUt2Server()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> ConfigureUt2Server()");

            // The broker's events are wired before the watchdog and the server thread start, so no
            // callback arrives unhandled.
            _broker.STBClient = this;
            _broker.AiDataAvailableEvent += Ut2AiDataAvailable;
            _broker.ReportMessageEvent += ReportMessage;
            _broker.AiDataDroppedEvent += Ut2AiDataDropped;

            _ut2CacheAgent.DoWork += Ut2CacheAgent_DoWork;
            _ut2CacheAgent.RunWorkerCompleted += Ut2CacheAgent_WorkComplete;

            _watchDog.DoWork += watchDog_DoWork;
            _watchDog.RunWorkerCompleted += watchDog_WorkComplete;
            _watchDog.RunWorkerAsync();
            
            _ut2ServiceManager = new Ut2ServiceManager();
            ThreadStart threadDelegate = new ThreadStart(_ut2ServiceManager.Start);
            _ut2ServerThread = new Thread(threadDelegate);
            // A background thread does not keep the process alive when the form closes.
            _ut2ServerThread.IsBackground = true;
            _ut2ServerThread.Name = "STB UT2 Transmission Server";
            _ut2ServerThread.Start();
            
            
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< ConfigureUt2Server()");
        }


        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void watchDog_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sleep is the whole job of the worker. It sets the poll interval of the watchdog
            // loop.
            Thread.Sleep(10000);  // 10 seconds
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void watchDog_WorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("Watchdog_WorkComplete: Exception from background thread: {0}", e.Error);
                // Rethrowing on the UI thread ends the watchdog loop, because RunWorkerAsync below
                // is never reached.
                throw e.Error;
            }

            CommunicationState newComState = _ut2ServiceManager.ReportState();

            // Only report states changes once so as not to swamp the message pane.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("Watchdog reports the UT2 service state is now:{0}, previous:{1}", newComState, _ut2ComState);
            // The state is only recorded while UT2 is enabled. If UT2 was disabled during a
            // change, that change is reported once it is enabled again.
            if (newComState != _ut2ComState && _liveSettings.ut2Enabled)
            {
                string prefix = _simLocalTimeHHMM;
                if (!string.IsNullOrEmpty(prefix)) prefix += " ";
                DisplayBoxMessage(string.Format("{0}Watchdog reports the UT2 service state is now: {1}", prefix, newComState));
                _ut2ComState = newComState;
            }

            // Restarting here makes the watchdog a roughly ten-second polling loop. The worker
            // only sleeps, and all the checking happens on the UI thread in this handler.
            _watchDog.RunWorkerAsync();
        }



        /// <summary>
        /// Does the heavy duty grunt work of getting run time data and schedule data from the UT2 cache 
        /// and the UT2 runtime database.
        /// </summary>
        /// <param name="sender">Mr Worker</param>
        /// <param name="e">What time is it?</param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void Ut2CacheAgent_DoWork(object sender, DoWorkEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.WriteWithThreadIdIndent(
                       "> Ut2CacheAgent_DoWork: Started on thread {2}.  Ut2 Airborne Flight {0}, Ut2 Ground Flights {1}, Weekly Slider {2}, Daily Slider {3}.",
                       _broker.ut2RuntimeData.InAir.Count,
                       _broker.ut2RuntimeData.OnGround.Count,
                       _broker.ut2RuntimeData.WeeklyTrafficDensity,
                       _broker.ut2RuntimeData.DailyTrafficDensity); ;
            }

            // With no database the method returns before reading any flights. The runtime data is
            // not consumed here; it is cleared in the completion handler.
            if (_ut2Database == null)   // This is caused by a wrong path or connection issue, not UT2 being unavailable, which is still fixable
            {
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithUnindent("< Ut2CacheAgent_DoWork: UT2 Database not available, run time data from UT2 discarded.");
               return;
            }

            // Every id UT2 currently reports is collected here, including ids already cached.
            // Cache entries that are missing from this list are removed at the end, so an id
            // skipped by the continue below still keeps its entry.
            List<uint> simUt2ObjectIds = new List<uint>();  // Used in cleanup to remove incompletes that are SPOT.
            foreach (PlaneInfo ut2Plane in _broker.ut2RuntimeData.InAir)
            {
                simUt2ObjectIds.Add(ut2Plane.FSXObjectID);
                // An id that is already cached is never looked up again. Its entry only changes
                // when it leaves the cache through DeCacheExpiredUt2Flights, or when the whole
                // cache is cleared on disconnect.
                if (_ut2Cache.ContainsKey(ut2Plane.FSXObjectID))
                {
                    continue;
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_DoWork: Getting data for UT2 Airborne flightData fsObjectId #{0}#, db id {1} from SQLite.", ut2Plane.FSXObjectID, ut2Plane.DBFlightID);
                Ut2Ai.FlightGroup ut2Data;
                try
                {
                   ut2Data = _ut2Database.GetAirbourneGroup(ut2Plane);
                }
                catch (NullReferenceException ex)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithUnindent("< Ut2CacheAgent_DoWork: UT2 Database not available, run time data from UT2 discarded. {0}", ex.ToString());
                    // Returning here skips DeCacheExpiredUt2Flights, so stale cache entries
                    // survive until a later run completes.
                    return;
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_DoWork: Adding fsObjectId:#{0}# to cache, {1}", ut2Plane.FSXObjectID, ut2Data);
                _ut2Cache.Add(ut2Plane.FSXObjectID,ut2Data);
            }
                 
            foreach (PlaneInfo ut2Plane in _broker.ut2RuntimeData.OnGround)
            {
                simUt2ObjectIds.Add(ut2Plane.FSXObjectID);
                if (_ut2Cache.ContainsKey(ut2Plane.FSXObjectID))
                {
                    continue;
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_DoWork: Received UT2 Ground data for AI #{0}#, dbId {1}, PrevDbId:{2}, NextDbId:{3}", ut2Plane.FSXObjectID, ut2Plane.DBFlightID, ut2Plane.PrevDBFlightID, ut2Plane.NextDBFlightID);
                // Ground flights are looked up by their next database flight id, so the cache
                // holds the departure they are waiting for rather than the flight they just
                // finished. This overwrites DBFlightID on the runtime PlaneInfo itself.
                ut2Plane.DBFlightID = ut2Plane.NextDBFlightID;  // We are asking about the future!
                Ut2Ai.FlightGroup ut2Data;
                try
                {
                   ut2Data = _ut2Database.GetGroundGroup(ut2Plane); 
                }
                catch (NullReferenceException ex)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithUnindent("< Ut2CacheAgent_DoWork: UT2 Database not available, run time data from UT2 discarded. {0}", ex.ToString());
                    return;
                }
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_DoWork: Adding fsObjectId:#{0}# to cache, {1}", ut2Plane.FSXObjectID, ut2Data);
                _ut2Cache.Add(ut2Plane.FSXObjectID, ut2Data);
            }

            DeCacheExpiredUt2Flights(simUt2ObjectIds);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithUnindent("< Ut2CacheAgent_DoWork");
            
        }


        /// <summary>
        /// Removes flight data for UT2 flights that have been killed by UT2
        /// </summary>
        /// <param name="simUt2ObjectIds"></param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void DeCacheExpiredUt2Flights(List<uint> simUt2ObjectIds)
        {
            // We iterate over the cache and remove stuff UT2 has finished with.  We first iterate over the 
            // cache and make a list to remove because we cannot modify the collection while iterating over it.
            List<uint> removeList = new List<uint>();
            // The ids to remove are gathered first, because removing keys from a dictionary while
            // enumerating its Keys throws.
            foreach(uint cacheId in _ut2Cache.Keys)
            {
                // List.Contains is a linear scan, so this loop costs cache size times reported
                // flights.
                if (!simUt2ObjectIds.Contains(cacheId)) 
                    removeList.Add(cacheId);
            }

            foreach (uint id in removeList)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithThreadId("DeCacheExpiredUt2Flights: Removing flightData {0} from STB UT2 cache as it is no longer referenced by ut2", id);
                _ut2Cache.Remove(id);
            }
            
        }


        /// <summary>
        /// Checks the results of the UT2 caching BG caching operation for errors.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void Ut2CacheAgent_WorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("Ut2CacheAgent_WorkComplete: Exception from background thread: {0}", e.Error);
                throw e.Error;
            }

            // The scroll position is recorded before the grids can change, and restored at the end
            // of this handler on every path except the error throw.
            ScrollManagers scrollManagers = new ScrollManagers(new FlightScrollManager(_upperView), new FlightScrollManager(_lowerView));
            scrollManagers.RecordScrollPosition();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: Updating incomplete flightData on the board, threadId {0}.", Thread.CurrentThread.ManagedThreadId);

            List<uint> updatedAi = new List<uint>();
            foreach (uint fsObjectId in _incompleteAI)
            {
                Ut2Ai.FlightGroup ut2AiDeets;
                if (_ut2Cache.TryGetValue(fsObjectId, out ut2AiDeets))
                {
                    if (ut2AiDeets.errorMsg != null)
                    {
                        string msg = string.Format("{0} An error occurred obtaining information from UT2 about simulator Object ID {1}.  Scheduling information may be inaccurate.  The error is: {2}", _simLocalTimeHHMM, fsObjectId, ut2AiDeets.errorMsg);
                        DisplayBoxMessage(msg);
                        ut2AiDeets.ClearErrorMsg();
                    }
                    // Get the flight on the board
                    DataRow incompleteFlightDr = _aiDataTable.Rows.Find(fsObjectId);
                    if (incompleteFlightDr == null)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: SPOT Ut2Flight #{0}# not found on the board.", fsObjectId);
                        continue;
                    }

                    UpdateUt2FlightOnStb(fsObjectId, incompleteFlightDr, ut2AiDeets);
                    // Remove this one from the list
                    updatedAi.Add(fsObjectId); // Delete after processing this list
                    // The entry is set to null rather than removed. The key stays in the cache, so
                    // DoWork still counts the id as cached and does not fetch it again.
                    _ut2Cache[fsObjectId] = null;  // Mark as referenced
                }
                else
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: Flight #{0}# is incomplete and not available from UT2 cache." , fsObjectId);
                }
            }

            // Do it here to avoid modification during iteration of _incompleteAi list.
            foreach (uint ai in updatedAi)
            {
                _incompleteAI.Remove(ai);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: AI #{0}# has a complete schedule.  Removed from incomplete list.", ai);
            }

            // The sliders are compared with the last values stored. Only a change updates the
            // display and, when predicting while flying, re-runs PredictFlights.
            if (_broker.ut2RuntimeData.DailyTrafficDensity != _simTrafficSettings.ut2Daily ||
                _broker.ut2RuntimeData.WeeklyTrafficDensity != _simTrafficSettings.ut2Weekly)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: UT2 Traffic sliders have changed value.");
                _simTrafficSettings.SetUt2Values(_broker.ut2RuntimeData.WeeklyTrafficDensity,_broker.ut2RuntimeData.DailyTrafficDensity);
                DisplayTrafficSettings();
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS &&
                    _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
                    PredictFlights(null);

            }


            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: Marking UT2 Flight Data as consumed.");
            // The broker data is cleared on every successful completion. Without this the next
            // batch would reprocess the same runtime data.
            _broker.Clear();  // Must do this otherwise we get flooded background threads because we block while they run.

            // On disconnect the whole cache is dropped, so reconnecting starts with empty lookups.
            if (_fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED)
            {
                _ut2Cache.Clear();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2CacheAgent_WorkComplete: Cleared UT2Cache as board is now disconnected.");
            }

            scrollManagers.RecoverScrollPosition();
        }


        /// <summary>
        /// Incomplete AI now have UT2 data.  Move their UT2 schedules into the database and refresh the board.
        /// </summary>
        /// <param name="fsObjectId"></param>
        /// <param name="incompleteFlight"></param>
        /// <param name="ut2FlightGroup"></param>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void UpdateUt2FlightOnStb(uint fsObjectId, DataRow incompleteFlight, Ut2Ai.FlightGroup ut2FlightGroup)
        {

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> UpdateUt2FlightOnStb: Updating flight #{0}# from the UT2 cache.",
                                                                                fsObjectId);
            InternalData internalData = (InternalData) incompleteFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

            // Decide what to use from UT2 data.
            PlaneInfo ut2Plane = null;
            if (ut2FlightGroup.IsAsleep) ut2Plane = SelectUt2OnGroundData(fsObjectId, incompleteFlight, internalData, ut2FlightGroup);
            else ut2Plane = SelectUt2AirbourneData(fsObjectId, incompleteFlight, internalData, ut2FlightGroup);
            // Returns null if UT2 has an inconsistent recollection of the world.


            if (ut2Plane == null || ut2Plane.DBFlightID == -1)  // UT2 responded but nothing useful to SPOT.!
            {
                // When UT2 gives nothing usable, the flight is still updated, but no schedule
                // association is created.
                UpdateIncompleteFlight(fsObjectId, incompleteFlight, internalData, ut2Plane);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< UpdateUt2FlightOnStb (UpdateIncompleteFlight)");
                return;
            }


            // Now the main work, using the UT2 data to complete the incomplete flightData.
            Ut2SqliteData.ID_MAP schedIdMap = _ut2Database.GetScheduleIdMap(ut2Plane.DBPath);
            // The physical schedule id is the flight's per-database id offset by the start of that
            // database's id range. For example, a dbId of 12 with a range starting at 5000 gives
            // 5012. The result must not pass the range end, or the flight would match a schedule
            // belonging to another database.
            uint physicalSchedId = (uint)ut2Plane.DBFlightID + schedIdMap.start;

            // This throw is not caught here, so it propagates to whoever called this update. A
            // dbId of -1 never reaches this point, because the branch above returns first.
            if (physicalSchedId > schedIdMap.end) throw new InvalidOperationException(String.Format("UpdateUt2FlightOnStb: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.", ut2Plane.DBFlightID, schedIdMap.start, schedIdMap.end, ut2Plane.DBPath ));
            // This is where we use the globalPersistent UT2 databaseId to match the Schedule Id of Predicted flights,
            // this can be used to make incomplete flights from UT2 into Predicted flights with full scheduling information.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateUt2FlightOnStb: Searching for predicted flight using ut2 dbId {0}, schedule id {1} from database {2}", ut2Plane.DBFlightID, physicalSchedId, ut2Plane.DBPath);

            // The same table lookup is keyed by both sim object ids and schedule ids. A hit here
            // means a predicted row already holds this schedule, and that takes priority over any
            // duplicate handling below.
            DataRow predictedFlight = _aiDataTable.Rows.Find(physicalSchedId);  //There is a unique scheduleId index.
            if (predictedFlight != null) // We've found a corresponding schedule for the incomplete flight.  Lets use it to update the SPOT flight on the board
            {
                UpdatePredictedUt2Flight(fsObjectId, ut2Plane, incompleteFlight, predictedFlight, physicalSchedId);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< UpdateUt2FlightOnStb (UpdatePredictedUt2Flight)");
                return;
            }



            // Another of our super flights is using these scheduling data.  First check we haven't got an unexpected duplicate.
            // Two things will have happened if we get into here.
            // a) FS has despawned a flight and respawned it, loosing that scheduling association between the simFlight and the schedule data (This is a SPOT flight).
            //  - respawn can happen 1) when the sim is unpaused into a slew, 2) when FS decides it has lost the aircraft.
            // b) FS has duplicated a flight and UT2 cannot differentiate the two.
            // We have to get an accurate assessment of the actual scheduling situation using the simulator as a tie breaker.
            // The flightData that was parked will be a unique definition as UT2 will be aiming both flights at the same spot.
            if (_scheduleAssociations.TryGetValue(physicalSchedId, out uint otherObjectId))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateUt2FlightOnStb: AI #{0}# is a duplicate of #{1}# using schedule {2}.", fsObjectId, otherObjectId, physicalSchedId);
                DataRow origDeets = _aiDataTable.Rows.Find(otherObjectId);
                InternalData origSimData = (InternalData)origDeets[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                
                // Looks like a UT2es FS will respawn a terminated flight rather than creating a new one.
                if (otherObjectId >= 4000000000)  // A terminated flight will have one of these ids.  
                {
                    origSimData.initialFsState = internalData.initialFsState;
                    origSimData.fsState = internalData.fsState;
                    origSimData.normalisedArrivalState = internalData.normalisedArrivalState;
                    origSimData.normalisedDepartureState = internalData.normalisedDepartureState;
                    // Take the SPOT flight off the board
                    DecreaseAirportCounts(incompleteFlight);
                    RemoveFlight(fsObjectId, incompleteFlight, internalData);
                    ReactivateDeparture(otherObjectId, fsObjectId, origDeets, origSimData);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UpdateUt2FlightOnStb: Reactivated terminated flight {0}, setting to departure state {1}, arrival state {2}.  Incomplete flight {3} deleted.", otherObjectId, internalData.normalisedDepartureState, internalData.normalisedArrivalState, fsObjectId);
                    return;
                }

                // Is the original AI asleep at the gate?  If so, we must have killed it recently (loosing the scheduling info).  We need to deactivate the original.
                
                if (AtDepartureGate(origSimData.normalisedDepartureState))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateUt2FlightOnStb: Original AI is parked, duplicate is {0},{1}.  Setting original to Not In Service, as UT2 has abandoned it and removing schedule association.", internalData.normalisedDepartureState, internalData.fsState);
                    _scheduleAssociations.Remove(physicalSchedId);
                    SetNotInService(origDeets, origSimData);
                }

                // Is the original AI in the air and flying somewhere? and the Incomplete is parked at a glate, then it must have been respawned parr ordinary, just leave it in the table with its duplicate marker.
                // The parked status may quite properly be replaced by an in air status, and subsequently completed from UT2 data.
                else if (AtDepartureGate(internalData.normalisedDepartureState) && 
                         origSimData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.DEPARTED )
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateUt2FlightOnStb: New AI is parked.  Setting to Not In Service, as UT2 has abandoned it and removing schedule association.");
                    SetNotInService(incompleteFlight, internalData);
                    return;
                }

                // Its a duplicate, add a duplicate marker to the incomplete AI
                //  - The above processing branches lead here, so dont put branch above here without due consideration.  Could be we branch in here
                // on both iterations of update and cause an infinite loop.
                // Here we use the localPersistent, globalTransient FS AI Id.
                else
                {
                    // We'll get problems if we duplicate UT2 flightData
                    internalData.scheduleDuplicateOf = otherObjectId;
                    // Clearing the schedule id together with setting the duplicate marker keeps
                    // this row off the schedule, so it cannot be matched to it again on a later
                    // pass.
                    internalData.scheduleId = 0;
                    UpdateIncompleteFlight(fsObjectId, incompleteFlight, internalData, ut2Plane);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UpdateUt2FlightOnStb: SPOT unexpected duplicate.", origSimData.normalisedDepartureState);
                    return;
                }

            }
            // If it reaches here, the UT2 schedule is not held by any other active sim AI and the current AI has no schedule duplicate mark.
            UpdateIncompleteFlight(fsObjectId, incompleteFlight, internalData, ut2Plane); // Update it as usual (uses flightData in UT2 response)
            // The association is recorded only after the row is updated. A later flight reporting
            // the same schedule then enters the duplicate handling above instead of taking over
            // this schedule.
            CreateScheduleAssociation(physicalSchedId, fsObjectId);
            // This bit is only useful if the flight data disappears, which can happen from time to time.
            // It prevents us re-using the completed schedule for another flight.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< UpdateUt2FlightOnStb");

        }

        



        private bool AtDepartureGate(NORMALISED_DEPARTURE_STATE depState)
        {
            switch(depState)
            {
                // These four states count as at the gate. Any other state, including taxi-out and
                // airborne, returns false.
                case NORMALISED_DEPARTURE_STATE.SCHEDULED:
                case NORMALISED_DEPARTURE_STATE.BOARDING:
                case NORMALISED_DEPARTURE_STATE.CLOSED:
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Each mismatch either throws or is only traced, depending on reportValidationExceptions.
        /// When throwing, the first mismatch stops the remaining checks.
        /// </summary>
        private void VerifyUt2Prediction(uint fsObjectId, DataRow predictedFlight, DataRow completedFlight)
        {
            string prdCs = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            string cmpCs = (string)completedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            if (prdCs != cmpCs)
            {
                string msg = string.Format("Mismatch between Predicted callsign {0} and Completed value {1} for AI #{2}#.", prdCs, cmpCs, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            string prdAl = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
            string cmpAl = (string)completedFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
            if (prdAl != cmpAl)
            {
                string msg = string.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", prdAl, cmpAl, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            string prdFlt = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
            string cmpFlt = (string)completedFlight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER];
            if (prdFlt != cmpFlt)
            {
                string msg = string.Format("Mismatch between Predicted flight number {0} and Completed value {1} for AI #{2}#.", prdFlt, cmpFlt, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            
            // The table has no new-airline, international or route-type columns to compare.
            string prdCol = (string)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
            string cmpCol = (string)completedFlight[25];
            if (prdCol != cmpCol)
            {
                string msg = string.Format("Mismatch between Predicted airline {0} and Completed value {1} for AI #{2}#.", prdCol, cmpCol, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }

            // Times must lie within five minutes either side of the prediction. For a predicted
            // arrival of 36000 s, any value from 35700 to 36300 passes. The message adds back the
            // 300 s to show the original prediction.
            long prdAt = (long)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] - 5 * 60;  // should be one minute, but display logic varies a little, might go to 2
            long prdAt2 = prdAt + 10 * 60;
            long cmpAt = (long)completedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
            if (cmpAt < prdAt || cmpAt > prdAt2)
            {
                string msg = string.Format("Mismatch between Predicted arrival time {0} and Completed value {1} for AI #{2}#.", prdAt + 5 * 60, cmpAt, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            // The departure time uses the same window of plus or minus five minutes.
            long prdDt = (long)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] - 5 * 60; 
            long prdDt2 = prdDt + 10 * 60;
            long cmpDt = (long)completedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            if (cmpDt < prdDt || cmpDt > prdDt2)
            {
                string msg = string.Format("Mismatch between Predicted departure time {0} and Completed value {1} for AI #{2}#.", prdDt + 5 * 60, cmpDt, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            InternalData prdIa = (InternalData)predictedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            InternalData cmpIa = (InternalData)completedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            // The remaining checks compare the internal data objects rather than table columns.
            if (prdIa.flightType != cmpIa.flightType)
            {
                string msg = string.Format("Mismatch between Predicted flight type {0} and Completed value {1} for AI #{2}#.", prdIa.flightType, cmpIa.flightType, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            if (prdIa.prevUT2DbId != cmpIa.prevUT2DbId)
            {
                string msg = string.Format("Mismatch between Predicted flight previous ut2 id {0} and Completed value {1} for AI #{2}#.", prdIa.prevUT2DbId, cmpIa.prevUT2DbId, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            if (prdIa.nextUT2DbId != cmpIa.nextUT2DbId)
            {
                string msg = string.Format("Mismatch between Predicted flight next ut2 id {0} and Completed value {1} for AI #{2}#.", prdIa.nextUT2DbId, cmpIa.nextUT2DbId, fsObjectId);
                if (_config.reportValidationExceptions) throw new ArgumentException(msg);
                
                TraceLogEx.Write("VerifyUt2Prediction: " + msg);
            }
            
        }
    }
}
