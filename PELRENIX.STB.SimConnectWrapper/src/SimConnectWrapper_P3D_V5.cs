/*
 * Translates the abstract simulator operations of STBClient into Prepar3D SimConnect calls on the
 * shared _simconnect connection. The calls are of three kinds. Data requests on AI or user objects
 * each carry a request id that tags the replies and that, together with the same definition, is
 * repeated with SIMCONNECT_PERIOD.NEVER to stop the stream. Client events are sent to the user
 * aircraft or to one AI object. Structs are written through SetDataOnSimObject, and their field
 * order must match the data definition named in the call. All methods except MapFsKeysToTB write a
 * verbose trace line first, so tracing never changes what is sent.
 */
using System;
using System.Windows.Forms;

using PELRENIX.STB.Client;
using static PELRENIX.STB.Utilities.FlightIdRange;
using PELRENIX.STB.Messages;
using LockheedMartin.Prepar3D.SimConnect;
using static PELRENIX.Simulator.Objects.Aircraft;

namespace PELRENIX.STB.SimConnectWrapper
{
    public sealed partial class SimConnectWrapper_P3D_V5 : STBClient
    {
        /// <summary>
        /// Asks once for the AI_EVENT_DATA_GROUP snapshot of one AI object. CancelFsAiStateUpdates
        /// later rebuilds the same request id from the same object id to stop it.
        /// </summary>
        protected override void RequestFsAiData(uint fsObjectId)
        {
            // The object id itself becomes the request id, so each AI object gets its own id and a
            // reply can be matched back to its object. Enum.ToObject does not require a named
            // member, so object 42 gives request id 42 even when no AI_AIRCRAFT_STATE_UPDATE
            // member has that number.
            AI_AIRCRAFT_STATE_UPDATE dataRequest = (AI_AIRCRAFT_STATE_UPDATE)Enum.ToObject(typeof(AI_AIRCRAFT_STATE_UPDATE), fsObjectId);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("RequestFsAiData(): RequestDataOnSimObject(dataRequest:{0}, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId:#{1}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG,DEFAULT, 0, 0, 0)", dataRequest, fsObjectId);
            // PERIOD.ONCE yields a single reply. The three trailing zeros are origin, interval and
            // limit: no offset, every period, no cap.
            _simconnect.RequestDataOnSimObject(dataRequest, StbSimConnect.DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }


        /// <summary>
        /// Subscribes to the COM1 frequency of an AI object, sampled every second. With the CHANGED
        /// flag, a reply comes only when the value differs from the last one sent.
        /// CancelFsAiCom1Updates stops it by using the same request id, definition and object.
        /// </summary>
        protected override void RequestFsAiCom1Updates(uint fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.COM1_FREQUENCY, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, fsObjectId:#{0}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", fsObjectId);
            _simconnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.SQUAKE_CHANGED, StbSimConnect.DATA_DEFINITIONS.FSAI_COM1_FREQUENCY, fsObjectId, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }


        /// <summary>
        /// Seeds the value with an immediate ONCE request, then subscribes with period SECOND.
        /// interval is passed as the interval argument, which is the number of periods skipped
        /// between sends. With interval 4, an update arrives about every fifth second, and with 0
        /// every second.
        /// </summary>
        private void RequestDataOnSimObject_Periodically(Enum dataRequest, StbSimConnect.DATA_DEFINITIONS dataDefinition, uint fsObjectId, uint interval)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(dataRequest:{0}, dataDefinition:{1}, fsObjectId:#{2}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, {3}, 0)", dataRequest, dataDefinition, fsObjectId, interval);
            _simconnect.RequestDataOnSimObject(dataRequest, dataDefinition, fsObjectId, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
            // Both requests share dataRequest, so the seed reply and the periodic replies reach
            // the same handler and are told apart only by timing.
            _simconnect.RequestDataOnSimObject(dataRequest, dataDefinition, fsObjectId, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, interval, 0);
        }


        /// <summary>
        /// Subscribes the user aircraft (SIMCONNECT_OBJECT_ID_USER) to once-a-second, change-only
        /// updates of one definition. When seedFirstValue is true, a ONCE request with the same
        /// request id goes out first, so the handler receives an initial value before the
        /// change-only stream starts.
        /// </summary>
        private void RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS dataRequest, StbSimConnect.DATA_DEFINITIONS dataDefinition, bool seedFirstValue)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject_Updates(dataRequest:{0}, dataDefinition:{1}, fsObjectId:#{2}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0), seedFirstValue:{3}", dataRequest, dataDefinition, SimConnect.SIMCONNECT_OBJECT_ID_USER, seedFirstValue);
            if (seedFirstValue)
            {
                RequestDataOnUserObject_Once(dataRequest, dataDefinition);
            }
            _simconnect.RequestDataOnSimObject(dataRequest, dataDefinition, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }


        /// <summary>
        /// Sends one immediate request for the user aircraft. It is also the seeding step of
        /// RequestDataOnUserObject_Updates.
        /// </summary>
        private void RequestDataOnUserObject_Once(StbSimConnect.DATA_REQUESTS dataRequest, StbSimConnect.DATA_DEFINITIONS dataDefinition)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject_Once(dataRequest:{0}, dataDefinition:{1}, fsObjectId:#{2}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", dataRequest, dataDefinition, SimConnect.SIMCONNECT_OBJECT_ID_USER);
            _simconnect.RequestDataOnSimObject(dataRequest, dataDefinition, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }


        /// <summary>
        /// Starts the five user-aircraft subscriptions, none of them seeded, so each first value
        /// comes from the periodic change-only request. Request and definition names match
        /// pairwise, except COM_FREQ_485, which reads the FSAI_COM1_FREQUENCY definition from the
        /// user object.
        /// </summary>
        protected override void FsActivateUserSubscriptions()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsActivateUserSubscriptions()");
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.USER_RADIO_FREQUENCY, StbSimConnect.DATA_DEFINITIONS.USER_RADIO_FREQUENCY, false);
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.BEACON_RADIO_SELECTED, StbSimConnect.DATA_DEFINITIONS.BEACON_RADIO_SELECTED, false);
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.COM_FREQ_485, StbSimConnect.DATA_DEFINITIONS.FSAI_COM1_FREQUENCY, false);
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.USER_CHAT_MESSAGE, StbSimConnect.DATA_DEFINITIONS.USER_CHAT_MESSAGE, false);
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.USER_ATC_DATA, StbSimConnect.DATA_DEFINITIONS.USER_ATC_DATA, false);
        }


        /// <summary>
        /// Stops the follow stream for one object by re-sending PERIODIC_FOLLOW_SECONDARY_DATA with
        /// COORDINATES_HEADING and PERIOD.NEVER. The request id, definition and object must match
        /// the ones used to start it, or the original stream keeps running.
        /// </summary>
        protected override void CancelFsFollowAiUpdates(uint fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CancelFsFollowAiUpdates(): RequestDataOnSimObject(DATA_REQUESTS.PERIODIC_FOLLOW_SECONDARY_DATA, StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", fsObjectId);
            _simconnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.PERIODIC_FOLLOW_SECONDARY_DATA, StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING, fsObjectId, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }


        /// <summary>
        /// Rebuilds the per-object request id exactly as RequestFsAiData does. The NEVER request
        /// then targets this object's AI_EVENT_DATA_GROUP request and not another object's.
        /// </summary>
        protected override void CancelFsAiStateUpdates(uint fsObjectId)
        {
            AI_AIRCRAFT_STATE_UPDATE dataRequest = (AI_AIRCRAFT_STATE_UPDATE)Enum.ToObject(typeof(AI_AIRCRAFT_STATE_UPDATE), fsObjectId);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CancelFsFollowAiUpdates(): RequestDataOnSimObject(dataRequest:{0}, StbSimConnect.DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId:#{0}#, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", fsObjectId);
            _simconnect.RequestDataOnSimObject(dataRequest, StbSimConnect.DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }


        /// <summary>
        /// Mirrors RequestFsAiCom1Updates, using the same request id, definition and object with
        /// PERIOD.NEVER, which stops that object's COM1 stream.
        /// </summary>
        protected override void CancelFsAiCom1Updates(uint fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CancelFsAiCom1Updates(): RequestDataOnSimObject(DATA_REQUESTS.COM1_FREQUENCY, StbSimConnect.DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_DYNAMIC, fsObjectId:#{0}#, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", fsObjectId);
            _simconnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.SQUAKE_CHANGED, StbSimConnect.DATA_DEFINITIONS.FSAI_COM1_FREQUENCY, fsObjectId, SIMCONNECT_PERIOD.NEVER, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
        }


        /// <summary>
        /// Pauses the simulator by sending PAUSE_SET with data 1 to the user object. SendFsResume
        /// undoes it with PAUSE_OFF and data 0.
        /// </summary>
        protected override void SendFsPause()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnectWrapper.SendFsPause");
            // GROUPID_IS_PRIORITY makes SimConnect read GROUP.DEFAULT as a priority value instead
            // of as a notification group id.
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, StbSimConnect.SYSTEM_EVENTS.PAUSE_SET, 1, STBClient.GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }


        /// <summary>
        /// Counterpart of SendFsPause. The data value 0 goes with PAUSE_OFF.
        /// </summary>
        protected override void SendFsResume()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnectWrapper.SendFsResume");
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, StbSimConnect.SYSTEM_EVENTS.PAUSE_OFF, 0, STBClient.GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }


        /// <summary>
        /// Sends any system event with one data value to the user aircraft at the DEFAULT priority.
        /// The overload below lets the caller choose the group, which is also read as a priority.
        /// </summary>
        protected override void TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS systemEvent, uint value)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, systemEvent:{0}, data:{1}, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY)", systemEvent, value);
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, systemEvent, value, STBClient.GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }


        /// <summary>
        /// Same as the overload above, except that group is read as a priority because of
        /// GROUPID_IS_PRIORITY.
        /// </summary>
        protected override void TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS systemEvent, STBClient.GROUP group, uint value)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, systemEvent:{0}, data:{1}, group:{2}, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY)", systemEvent, value, group);
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, systemEvent, value, group, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }


        /// <summary>
        /// Same as the user-aircraft overload, but the event is aimed at fsObjectId, so it acts on
        /// that AI aircraft only.
        /// </summary>
        protected override void TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS systemEvent, uint fsObjectId, uint value)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.TransmitClientEvent(Object:#{0}#, systemEvent:{1}, data:{2}, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY)", fsObjectId, systemEvent, value);
            _simconnect.TransmitClientEvent(fsObjectId, systemEvent, value, STBClient.GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }


        /// <summary>
        /// Writes the flight number of an AI object. The string goes into STRING8_WRAPPER because
        /// that struct is what SetDataOnSimObject sends for the FLIGHT_NUMBER definition.
        /// </summary>
        protected override void SetFsAiFlightNumber(uint fsObjectId, string flightNumber)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.SetDataOnSimObject(FLIGHT_NUMBER, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})", fsObjectId, flightNumber);
            StbSimConnect.STRING8_WRAPPER setData = new StbSimConnect.STRING8_WRAPPER
            {
                value = flightNumber
            };
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.FLIGHT_NUMBER, fsObjectId, SIMCONNECT_DATA_SET_FLAG.DEFAULT, setData);
        }


        /// <summary>
        /// Uses the same string wrapper as SetFsAiFlightNumber, but writes through the
        /// FSAI_ATC_IDENTIFICATION definition.
        /// </summary>
        protected override void SetFsAiRegistration(uint fsObjectId, string registration)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.SetDataOnSimObject(REGISTRATION, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})", fsObjectId, registration);
            StbSimConnect.STRING8_WRAPPER setData = new StbSimConnect.STRING8_WRAPPER
            {
                value = registration
            };
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.FSAI_ATC_IDENTIFICATION, fsObjectId, SIMCONNECT_DATA_SET_FLAG.DEFAULT, setData);
        }


        /// <summary>
        /// Sets flight number and call sign in one write through ATC_HANDLE and
        /// FSAI_ATC_IDENTIFICATION_2. ATC_HANDLE's field order must follow that definition, because
        /// the struct is sent as one block in field order.
        /// </summary>
        protected override void SetFsAiAtcData(uint fsObjectId, string flightNumber, string callSign)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.SetDataOnSimObject(FLIGHT_NUMBER, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})", fsObjectId, flightNumber);
            StbSimConnect.ATC_HANDLE setData = new StbSimConnect.ATC_HANDLE
            {
                flightNumber = flightNumber
                ,
                callSign = callSign
            };
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.FSAI_ATC_IDENTIFICATION_2, fsObjectId, SIMCONNECT_DATA_SET_FLAG.DEFAULT, setData);
        }


        /// <summary>
        /// Repositions an AI object instead of removing it: the given latitude and longitude,
        /// altitude fixed at -10000 and airspeed 0, written through the same SIMPLE_AIRCRAFT_VECTOR
        /// definition used for the user aircraft.
        /// </summary>
        protected override void SetFsAiDeleteCoordinates(uint fsObjectId, double latitude, double longitude)
        {
            SIMPLE_VECTOR setData = new SIMPLE_VECTOR
            {
                latitude = latitude
                ,
                longitude = longitude
                ,
                altitude = -10000
                ,
                airSpeed = 0
            };
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFsAiDeleteCoordinates(): SetDataOnSimObject(SIMPLE_AIRCRAFT_VECTOR, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, latitude:{1}, longitude: {2})", fsObjectId, latitude, longitude);
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, fsObjectId, SIMCONNECT_DATA_SET_FLAG.DEFAULT, setData);
        }


        /// <summary>
        /// Writes the flaps position as an int in INTEGER_WRAPPER through FSAI_AI_DEPARTURE_FLAPS.
        /// In an unchecked context, the cast from uint keeps the bits, so a value above
        /// int.MaxValue would arrive negative.
        /// </summary>
        protected override void SetFsAiFlaps(uint fsObjectId, uint flapsPosition)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.SetDataOnSimObject(FLAPS, fsObjectId:#{0}#, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{1})", fsObjectId, flapsPosition);
            StbSimConnect.INTEGER_WRAPPER setData = new StbSimConnect.INTEGER_WRAPPER
            {
                value = (int)flapsPosition
            };
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.FSAI_AI_DEPARTURE_FLAPS, fsObjectId, SIMCONNECT_DATA_SET_FLAG.DEFAULT, setData);
        }


        /// <summary>
        /// Writes a caller-built SIMPLE_VECTOR to the user aircraft unchanged. Its fields must
        /// follow the SIMPLE_AIRCRAFT_VECTOR layout, the same one SetFsAiDeleteCoordinates fills
        /// for AI objects.
        /// </summary>
        protected override void SetFsUserSimpleVector(SIMPLE_VECTOR vector)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFsUserVector(): SetDataOnSimObject(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})", vector);
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, vector);
        }


        /// <summary>
        /// Works like SetFsUserSimpleVector, but uses the COMPLEX_VECTOR struct and the
        /// COMPLEX_AIRCRAFT_VECTOR definition.
        /// </summary>
        protected override void SetFsUserComplexVector(COMPLEX_VECTOR vector)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFsUserComplexVector(): SetDataOnSimObject(DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})", vector);
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, vector);
        }


        /// <summary>
        /// Writes only the position fields of the user aircraft, through USER_COORDINATES.
        /// </summary>
        protected override void SetFsUserCoordinates(WORLD_COORDINATES coordinates)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFsUserCoordinates(): SetDataOnSimObject(DATA_DEFINITIONS.COORDINATES, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})", coordinates);
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.USER_COORDINATES, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, coordinates);
        }


        /// <summary>
        /// Writes position plus altitude and speed for the user aircraft, through
        /// USER_COORDINATES_ALTITUDE_SPEED.
        /// </summary>
        protected override void SetFsUserCoordsAltSpeed(WORLD_COORDINATES_ALTITUDE_SPEED data)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SetFsUserCoordsAltSpeed(): SetDataOnSimObject(DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data:{0})", data);
            _simconnect.SetDataOnSimObject(StbSimConnect.DATA_DEFINITIONS.USER_COORDINATES_ALTITUDE_SPEED, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_DATA_SET_FLAG.DEFAULT, data);
        }


        /// <summary>
        /// Asks for AI_LIST data on every AI aircraft within a 200000 metre radius of the user
        /// aircraft. Replies come as one message per object tagged with dataRequest, so the
        /// caller's choice of id decides where the list is handled.
        /// </summary>
        protected override void RequestFsAiList(StbSimConnect.DATA_REQUESTS dataRequest)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.RequestFsAiList: dataRequest " + dataRequest.ToString());
            _simconnect.RequestDataOnSimObjectType(dataRequest, StbSimConnect.DATA_DEFINITIONS.AI_LIST, 200000, SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);
        }


        /// <summary>
        /// Binds the configured observer keys to client events in the KEY_FORWARDING input group. A blank
        /// or whitespace setting leaves that key unbound.
        /// </summary>
        protected override void MapFsKeysToTB()
        {
            // With no connection, nothing is mapped and the input group is left as it was.
            if (_simconnect != null)
            {
                // isInit records whether any key was bound. The group is switched on only in that
                // case.
                bool isInit = false;
                if (!string.IsNullOrWhiteSpace(_liveSettings.stbObsToggleSideKey))
                {
                    // Pressing the key sends the first event, and releasing it sends
                    // NOT_USED, which no key handler claims. The final false leaves the key unmasked, so the simulator
                    // and other clients still receive it.
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.stbObsToggleSideKey
                                                           , STBClient.RESERVED_KEY_EVENTS.P3DCAM_TOGGLE_SIDE, (uint)STBClient.RESERVED_KEY_EVENTS.P3DCAM_TOGGLE_SIDE
                                                           , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                           , false);
                    isInit = true;
                }
                if (!string.IsNullOrWhiteSpace(_liveSettings.stbObsZoomInKey))
                {
                    // Each mapping passes the event id both as the client event and as its data
                    // value, so a handler can identify the key from either one.
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.stbObsZoomInKey
                                                           , STBClient.RESERVED_KEY_EVENTS.P3DCAM_ZOOM_IN, (uint)STBClient.RESERVED_KEY_EVENTS.P3DCAM_ZOOM_IN
                                                           , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                           , false);
                    isInit = true;
                }
                // Zoom out follows the same press-only pattern as zoom in.
                if (!string.IsNullOrWhiteSpace(_liveSettings.stbObsZoomOutKey))
                {
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.stbObsZoomOutKey
                                                            , STBClient.RESERVED_KEY_EVENTS.P3DCAM_ZOOM_OUT, (uint)STBClient.RESERVED_KEY_EVENTS.P3DCAM_ZOOM_OUT
                                                            , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                            , false);
                    isInit = true;
                }
                if (!string.IsNullOrWhiteSpace(_liveSettings.fsPreviousKey))
                {
                    // Releasing a follow-AI key also sends NOT_USED, so only the key press is
                    // acted on.
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.fsPreviousKey
                                                            , STBClient.RESERVED_KEY_EVENTS.PREVIOUS, (uint)STBClient.RESERVED_KEY_EVENTS.PREVIOUS
                                                            , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                            , false);
                    isInit = true;
                }
                // Next, arrivals and departures use the same press-only pattern as the previous
                // key.
                if (!string.IsNullOrWhiteSpace(_liveSettings.fsNextKey))
                {
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.fsNextKey
                                                            , STBClient.RESERVED_KEY_EVENTS.NEXT, (uint)STBClient.RESERVED_KEY_EVENTS.NEXT
                                                            , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                            , false);
                    isInit = true;
                }
                if (!string.IsNullOrWhiteSpace(_liveSettings.fsArrivalsKey))
                {
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.fsArrivalsKey
                                                             , STBClient.RESERVED_KEY_EVENTS.ARRIVALS, (uint)STBClient.RESERVED_KEY_EVENTS.ARRIVALS
                                                             , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                             , false);
                    isInit = true;
                }
                if (!string.IsNullOrWhiteSpace(_liveSettings.fsDeparturesKey))
                {
                    _simconnect.MapInputEventToClientEvent(STBClient.GROUP.KEY_FORWARDING, _liveSettings.fsDeparturesKey
                                                            , STBClient.RESERVED_KEY_EVENTS.DEPARTURES, (uint)STBClient.RESERVED_KEY_EVENTS.DEPARTURES
                                                            , STBClient.RESERVED_KEY_EVENTS.NOT_USED, (uint)STBClient.RESERVED_KEY_EVENTS.NOT_USED
                                                            , false);
                    isInit = true;
                }
                if (isInit)
                {
                    // SimConnect input groups start off, so without this call none of the mappings
                    // would fire. When no key was configured, the group stays off.
                    _simconnect.SetInputGroupState(STBClient.GROUP.KEY_FORWARDING, (uint)SIMCONNECT_STATE.ON);
                }
            }
        }
    }
}
