/*
 * Connects SimConnect callbacks to the STB client. It declares the time variables the simulator
 * should report, asks for the simulator state, and turns incoming open, quit, exception, system,
 * key and object add/remove messages into calls on the STBClient base and the observer and camera
 * helpers. ConfigureTimeData must run on a live _simconnect before time data can be read into
 * FsTime.SIM_TIME or FsTime.TIME_ZONE_CHANGE. SimConnect_OnRecvEvent sends fixed event IDs to
 * simulator-state handlers and treats any other ID as a keystroke. When an aircraft is removed,
 * any camera or observer view tracking it is torn down before the base deletion runs; that check
 * relies on UserAircraft.simObjectId, which the quit handler clears.
 */
using System;
using System.Text;

using LockheedMartin.Prepar3D.SimConnect;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Client;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.SimConnectWrapper
{
   /// <summary>
   /// Encapsulates the Simconnect.dll and provides an event driven interface 
   /// for reacting to status changes in the simulator.
   /// </summary>

   public sealed partial class SimConnectWrapper_P3D_V5 : STBClient
   {
      #region Simconnect Core

      /// <summary>
      /// Add Sim variables to be requested from Simconnect service running within the Simulator application.
      /// </summary>
      private void ConfigureTimeData ()
      {
         // The trace shows the presentation setting because that setting picks which branch below
         // runs.
         if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("> SimConnectWrapper.ConfigureTimeData: simTimePresentation={0}", _liveSettings.simTimePresentation.ToString ());
         // SimConnect fills a registered struct from a definition's entries in the order they were
         // added. The sequence and data types of the SIM_VARS calls, through the time zone offset,
         // must therefore match FsTime.SIM_TIME field by field. The fifth argument is the epsilon,
         // the change threshold for the value.
         _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU TIME", "seconds", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
         // An INT64 entry, so the struct field at this position must be 64 bits wide.
         _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT64, (float)14, SimConnect.SIMCONNECT_UNUSED);
         // Both branches add five INT32 entries in the same slots: a seconds value, then day of
         // week, day of month, month and year. One struct layout therefore serves either setting,
         // and only whether the values are zulu or local changes.
         if (_liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU)
         {
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU TIME", "seconds", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, (float)0.0, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU DAY OF MONTH", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU MONTH OF YEAR", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU YEAR", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
         }
         else
         {
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "LOCAL TIME", "seconds", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "LOCAL DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, (float)0.0, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "LOCAL DAY OF MONTH", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "LOCAL MONTH OF YEAR", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "LOCAL YEAR", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
         }
         // These last SIM_VARS entries sit after the branch, so they take the same struct
         // positions whichever presentation was chosen.
         _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "ZULU DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
         // The time zone offset is reported in minutes and is the final INT32 entry of SIM_VARS.
         _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.SIM_VARS, "TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32, (float)0, SimConnect.SIMCONNECT_UNUSED);
         // Registration comes after every AddToDataDefinition call for SIM_VARS, so the struct is
         // bound to the complete, ordered list of entries.
         _simconnect.RegisterDataDefineStruct<FsTime.SIM_TIME> (StbSimConnect.DATA_DEFINITIONS.SIM_VARS);
         // TIME_ZONE_CHANGES is a separate definition with only two entries, an INT64 absolute
         // time followed by an INT32 offset, and is bound to its own struct.
         _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.TIME_ZONE_CHANGES, "ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT64, (float)1000000000, SimConnect.SIMCONNECT_UNUSED);
         _simconnect.AddToDataDefinition (StbSimConnect.DATA_DEFINITIONS.TIME_ZONE_CHANGES, "TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32, (float)59, SimConnect.SIMCONNECT_UNUSED);
         _simconnect.RegisterDataDefineStruct<FsTime.TIME_ZONE_CHANGE> (StbSimConnect.DATA_DEFINITIONS.TIME_ZONE_CHANGES);
         if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("< SimConnectWrapper.ConfigureTimeData");
      }

      /// <summary>
      /// Initiates a Simulator State Request.
      /// </summary>
      protected override void RequestSimState ()
      {
         if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnect.RequestSystemState(SIMULATOR_STATE, Sim)");
         // The request only starts the query. The answer arrives later tagged with
         // SIMULATOR_STATE, so nothing is returned here.
         _simconnect.RequestSystemState (StbSimConnect.DATA_REQUESTS.SIMULATOR_STATE, "Sim");
      }

      /// <summary>
      /// Event fired when Simconnect Session is terminated by host.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="data"></param>
      private void SimConnect_OnRecvQuit (SimConnect sender, SIMCONNECT_RECV data)
      {
         // The user aircraft ID is cleared before FSClosed, so anything that runs afterwards sees
         // no user aircraft. GetValueOrDefault on it then yields 0.
         UserAircraft.simObjectId = null;
         FSClosed ();
      }

      /// <summary>
      /// On Receipt of Simconnect exceptions display a message.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="data"></param>
      private void SimConnect_OnRecvException (SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
      {
         // Enum.ToObject wraps the raw dwException. A value with no named member still converts
         // and prints as its number in the trace.
         SIMCONNECT_EXCEPTION eException = (SIMCONNECT_EXCEPTION)System.Enum.ToObject (typeof (SIMCONNECT_EXCEPTION), data.dwException);
         // Only a version mismatch produces a dialogue. Every other exception is written to the
         // trace when verbose tracing is on and is otherwise ignored.
         if (eException == SIMCONNECT_EXCEPTION.VERSION_MISMATCH)
         {
            Language.Dialogue (
               "A connection to Prepar3D failed due to a 'Version Mismatch'.  This usually occurs when trying to connect to a version of Prepar3D older than V4.2.  The STB client only supports Prepare3D V4.2 and later.",
               Language.MsgSeverity.Error,
               this);
         }
         if (TraceLogEx.traceSwitch.TraceVerbose)
         {
            TraceLogEx.Write ("*** SimConnect Exception received: {0} ({1})", eException.ToString (), data.dwException);
            // dwSendID is the send identifier of the SimConnect call that caused the exception. It
            // lets the trace be matched to the request that failed.
            TraceLogEx.Write ("*** SimConnect Exception details: dwID #{0}#, dwSendID {1}", data.dwID, data.dwSendID);
         }
      }

      #endregion
      #region SimConnect Events

      /// <summary>
      /// Event handler for receipt of a system or KeyStroke event.
      /// </summary>
      /// <param name="recEvent"></param>
      private void SimConnect_OnRecvEvent (SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
      {
         // Known events are matched by fixed numeric IDs. dwData carries the event-specific
         // payload, which is passed on unchanged.
         switch (recEvent.uEventID)
         {
            case 20012:
               // dwData is handed over as the new pause state, without interpretation here.
               _simState.ChangePauseState (recEvent.dwData);
               break;
            case 20011:
               FsStopped ();
               break;
            case 20010:
               FsStarted ();
               break;
            case 20014:
               FSUserRepositioned ();
               break;
            case 20020:
               FSViewChanged (recEvent.dwData);
               break;
            case 20024:
               STBServerOnline (recEvent.dwData);   // 0 indicates an offline STB Server, 1 indicates an online STB Server.
               break;
            case StbSimConnect.SC_AIRCRAFT_CREATED:  // StbSrvD responds with the ObjectId of its coexisting AI aircraft.  This AI Aircraft must be deleted.
               HandleNewStbdsAi (recEvent.dwData); // During SimStart, StdSrvD sends its AI Id to the STB Clients. Here it is added to the list
               // of AI Objects that need to be deleted by APXs startup procedure.
               break;
            case 20041:  // TrafficSettings Changed - Radar Range, Light Immobility Filtering, Time Lapsed Clean Up
               TrafficSettings_PluginCallback (recEvent.dwData);
               break;
            default:
               // Any unmatched event ID is treated as a keystroke. Here dwData, not uEventID, is
               // cast to RESERVED_KEY_EVENTS, so the event ID plays no part in choosing the key.
               STBClient.RESERVED_KEY_EVENTS keystroke = (RESERVED_KEY_EVENTS)recEvent.dwData;
               // IsSimKeyPressForTB is tried first, and the first handler that claims the key ends
               // processing. Only when neither claims it is the event traced as unknown.
               if (IsSimKeyPressForTB (keystroke)) return;
               if (IsSimKeyPressForAiViewEx (keystroke)) return;
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.OnRecvEvent: Unknown System Event Received, ID: {0}, dwData:{1}", recEvent.uEventID, recEvent.dwData);
               break;
         }
      }

      /// <summary>
      /// Check to see if the most recently received key press is an ExtView key and change the sim view.
      /// </summary>
      /// <param name="keystroke"></param>
      /// <returns></returns>
      private bool IsSimKeyPressForAiViewEx (STBClient.RESERVED_KEY_EVENTS keystroke)
      {
         // Returns true only for the three observer keys. Each of them issues a request whose
         // reply comes back later through SimConnect.
         switch (keystroke)
         {
            case STBClient.RESERVED_KEY_EVENTS.P3DCAM_TOGGLE_SIDE:
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.IsSimKeyPressForAiViewEx: Received AiViewEx Toggle Side Keystroke.");
               // Rather than switching immediately, this asks for the object position, and the
               // switch waits on the reply.
               RequestObserverPositionSwitch ();
               return true;
            case STBClient.RESERVED_KEY_EVENTS.P3DCAM_ZOOM_IN:
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.IsSimKeyPressForAiViewEx: Received StbObserver Zoom In Keystroke.");
               RequestObserverZoomIn ();
               return true;
            case STBClient.RESERVED_KEY_EVENTS.P3DCAM_ZOOM_OUT:
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.IsSimKeyPressForAiViewEx: Received StbObserver Zoom Out keystroke.");
               RequestObserverZoomOut ();
               return true;
            default:
               return false;
         }
      }
      /// <summary>
      /// Command Simconnect to request the Simobject data be sent to us.
      /// </summary>
      protected override void RequestObserverPositionSwitch ()
      {
         // Delegates to StbObserver with the current session, which must be open for the request
         // to be sent.
         StbObserver.RequestSimObjectPositionForSwitch (_simconnect);
      }

      /// <summary>
      /// Request Camera zoom out.
      /// </summary>
      protected override void RequestObserverZoomOut ()
      {
         // Zoom out and zoom in share RequestActiveObserverData and differ only in the request ID,
         // so the reply can be told apart by its ID.
         StbObserver.RequestActiveObserverData (StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ZOOM_OUT, _simconnect);
      }

      /// <summary>
      /// Request Camera zoom in.
      /// </summary>
      protected override void RequestObserverZoomIn ()
      {
         StbObserver.RequestActiveObserverData (StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ZOOM_IN, _simconnect);
      }

      /// <summary>
      /// Event fired when SimConnect session is started and active.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="data"></param>
      private void SimConnect_OnRecvOpen (SimConnect sender, SIMCONNECT_RECV_OPEN data)
      {
         // The application version is joined with dots as major.minor.buildMajor.buildMinor.
         StringBuilder sbAppVer = new StringBuilder ();
         sbAppVer.Append (data.dwApplicationVersionMajor);
         sbAppVer.Append (".");
         sbAppVer.Append (data.dwApplicationVersionMinor);
         sbAppVer.Append (".");
         sbAppVer.Append (data.dwApplicationBuildMajor);
         sbAppVer.Append (".");
         sbAppVer.Append (data.dwApplicationBuildMinor);

         // The SimConnect version is built the same way from its own four fields.
         StringBuilder sbSimConnectVer = new StringBuilder ();
         sbSimConnectVer.Append (data.dwSimConnectVersionMajor);
         sbSimConnectVer.Append (".");
         sbSimConnectVer.Append (data.dwSimConnectVersionMinor);
         sbSimConnectVer.Append (".");
         sbSimConnectVer.Append (data.dwSimConnectBuildMajor);
         sbSimConnectVer.Append (".");
         sbSimConnectVer.Append (data.dwSimConnectBuildMinor);

         if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper() " + sbSimConnectVer.ToString ());
         // Only the SimConnect version is traced, but the application name and both version
         // strings are passed to the base.
         FSInterfaceOpened (data.szApplicationName, sbAppVer.ToString (), sbSimConnectVer.ToString ());
      }

      /// <summary>
      /// Clears all registered KeyStroke events from the Simulator.
      /// </summary>
      protected override void ClearFsKeyMappings (StbSettings liveSettings)
      {
         // Without a session there is nothing to unmap, so the method does nothing.
         if (_simconnect != null)
         {
            // The KEY_FORWARDING group's state is set to 0 before its individual input events are
            // removed.
            _simconnect.SetInputGroupState (GROUP.KEY_FORWARDING, 0);
            // The three observer keys are read from the _liveSettings field, and a null, empty or
            // whitespace-only key is skipped.
            if (!string.IsNullOrWhiteSpace (_liveSettings.stbObsToggleSideKey)) _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, _liveSettings.stbObsToggleSideKey);
            if (!string.IsNullOrWhiteSpace (_liveSettings.stbObsZoomInKey)) _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, _liveSettings.stbObsZoomInKey);
            if (!string.IsNullOrWhiteSpace (_liveSettings.stbObsZoomOutKey)) _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, _liveSettings.stbObsZoomOutKey);
            // The four navigation keys are read from the liveSettings parameter and are checked
            // only for null or empty.
            if (liveSettings.fsArrivalsKey != null && liveSettings.fsArrivalsKey != "") _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, liveSettings.fsArrivalsKey);
            if (liveSettings.fsDeparturesKey != null && liveSettings.fsDeparturesKey != "") _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, liveSettings.fsDeparturesKey);
            if (liveSettings.fsNextKey != null && liveSettings.fsNextKey != "") _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, liveSettings.fsNextKey);
            if (liveSettings.fsPreviousKey != null && liveSettings.fsPreviousKey != "") _simconnect.RemoveInputEvent (GROUP.KEY_FORWARDING, liveSettings.fsPreviousKey);
         }
      }


      /// <summary>
      /// Receive messages when AI are added or removed from the Simulation
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="recEvent"></param>
      private void OnRecvEventObjectAddRemove (SimConnect sender, SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE recEvent)
      {
         // Additions and removals arrive as separate fixed event IDs on the same handler.
         switch (recEvent.uEventID)
         {
            case 20000:
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.OnRecvEventObjectAddRemove: AI Added, id: #{0}#, objectType:{1} ", recEvent.dwData, recEvent.eObjType);
               // Only aircraft and helicopters are forwarded as new AI; other object types are
               // only traced.
               if (recEvent.eObjType == SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT || recEvent.eObjType == SIMCONNECT_SIMOBJECT_TYPE.HELICOPTER)
                  FSNewAIObjectCreated (recEvent.dwData);
               break;
            case 20001:
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.OnRecvEventObjectAddRemove: AI Removed, id:#{0}#, objectType:{1} ", recEvent.dwData, recEvent.eObjType);
               // The removal is processed only when the ID is in range, is not the user aircraft,
               // and belongs to an aircraft or helicopter. For example, with simObjectId null,
               // GetValueOrDefault gives 0, which the dwData >= 1 test already excludes, so every
               // in-range ID passes the user check.
               if (recEvent.dwData >= 1 && recEvent.dwData <= 2999999999 && recEvent.dwData != UserAircraft.simObjectId.GetValueOrDefault () && (recEvent.eObjType == SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT || recEvent.eObjType == SIMCONNECT_SIMOBJECT_TYPE.HELICOPTER))
               {
                  // Any camera tracking the removed AI is deleted before the base deletion
                  // processing runs for that object.
                  if (AICamera.IsCameraTrackingAi (recEvent.dwData))
                  {
                     if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("OnRecvEventObjectAddRemove() Deleting all camera instances, one of them is looking at the deleted AI.");
                     AICamera.DeleteActiveCamera (_simconnect);
                  }
                  // This check does not depend on the camera check, so a single removal can delete
                  // both a camera and an observer view.
                  if (StbObserver.IsObserverTrackingAi (recEvent.dwData))
                  {
                     if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("OnRecvEventObjectAddRemove() Deleting all camera instances, one of them is looking at the deleted AI.");
                     StbObserver.DeleteActiveObserverAiView (true, _simconnect);
                     // The notice is prefixed with _simLocalTimeHHMM and includes the removed
                     // object's ID.
                     DisplayBoxMessage (_simLocalTimeHHMM + " AI Aircraft (ID:" + recEvent.dwData + ") tracked by the STB observer was deleted. The observer now tracks your aircraft instead.");
                  }

                  // STB Client defined Delete processing (performs for all Plugin Procs and Traffic setting changes)
                  if ((recEvent.eObjType == SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT || recEvent.eObjType == SIMCONNECT_SIMOBJECT_TYPE.HELICOPTER))
                     base.ProcessAIMovementDeletion (recEvent.dwData, OBJECT_DELETE_REQUESTOR.FLIGHT_SIMULATOR);
               }
               break;
            default:
               // Unrecognised IDs are only traced; no state changes.
               if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write ("SimConnectWrapper.OnRecvEventObjectAddRemove: Unrecognised event, fsObjectId:#{0}#, objectType:{1}, event:{2}", recEvent.dwData, recEvent.eObjType, recEvent.uEventID);
               break;
         }
      }

      #endregion
   }

}
