/*
 * Opens and configures one SimConnect session for Prepar3D v5 on the shared _simconnect object.
 * ConfigureSimConnect first attaches the reply handlers, then builds the data definitions, maps
 * the client events, subscribes to the system events, creates the AI views, and last sends the
 * first requests. Because of that order, every request at the end names a definition that already
 * exists. Define is the single path for building a definition: it adds each Datum in array order
 * and then binds the struct that replies are marshalled into. For that reason, each datum list and
 * its struct must agree field by field in order, type and size.
 */
using System;

using PELRENIX.STB.Client;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using LockheedMartin.Prepar3D.SimConnect;
using static PELRENIX.Simulator.Objects.Aircraft;

namespace PELRENIX.STB.SimConnectWrapper
{
    public sealed partial class SimConnectWrapper_P3D_V5 : STBClient
    {
        #region SimConnect set-up

        /// <summary>
        /// Simulator system events the wrapper subscribes to; OnRecvEvent and
        /// OnRecvEventObjectAddRemove switch on these ids.
        /// </summary>
        private enum SUBSCRIBED_SYSTEM_EVENTS : uint
        {
            /// <summary>
            /// Each value is a client-chosen id that SimConnect returns in the event reply. It must
            /// differ from the other values here and from the client event ids mapped on this
            /// connection, because the reply handlers switch on it.
            /// </summary>
            OBJECT_ADDED = 20000,
            OBJECT_REMOVED = 20001,
            SIM_START = 20010,
            SIM_STOP = 20011,
            PAUSE = 20012,
            POSITION_CHANGED = 20014,
            VIEW = 20020,
            STB_SERVER_ONLINE = 20024,
            /// <summary>
            /// This id takes its value from StbSimConnect.SC_AIRCRAFT_CREATED, so this enum and
            /// that constant always name the same id. It is mapped to the plugin's named event
            /// below, not subscribed as a system event.
            /// </summary>
            STB_AIRCRAFT_CREATED = StbSimConnect.SC_AIRCRAFT_CREATED,
            /// <summary>
            /// This id is also mapped as a named plugin event in ConfigureSimConnect. It is not
            /// passed to SubscribeToSystemEvent.
            /// </summary>
            TRAFFIC_SETTINGS_CHANGED = 20041
        }

        /// <summary>
        /// One simulation variable of a data definition: name, units and the type it is sent as.
        /// The order of the datums is the field order of the struct the definition is read into.
        /// </summary>
        private struct Datum
        {
            /// <summary>
            /// The simulation variable name. An index suffix such as ":1" or ":0" selects one
            /// instance of an indexed variable.
            /// </summary>
            public string name;
            /// <summary>
            /// The unit SimConnect converts the value into before sending it. The string datums
            /// here pass null, because strings have no unit.
            /// </summary>
            public string units;
            /// <summary>
            /// This wire type fixes the size of the matching struct field. For example, STRING8
            /// needs an 8-byte fixed string, INT32 an int, INT64 a long and FLOAT64 a double.
            /// </summary>
            public SIMCONNECT_DATATYPE type;

            /// <summary>
            /// Stores the three values exactly as given; nothing is checked or normalised.
            /// </summary>
            public Datum(string name, string units, SIMCONNECT_DATATYPE type)
            {
                this.name = name;
                this.units = units;
                this.type = type;
            }
        }

        /// <summary>
        /// This list backs both AI_FIXED_DATA_GROUP and AI_LIST, and both are read into the
        /// AI_FIXED_DATA_GROUP struct. Any edit here changes both definitions at once, and the
        /// struct's fields must follow the same order. ABSOLUTE TIME is the only INT64 in the list,
        /// so its field must be a long.
        /// </summary>
        private static readonly Datum[] AI_FIXED_DATA_DATUMS =
        {
            new Datum("AI TRAFFIC FROMAIRPORT", null, SIMCONNECT_DATATYPE.STRING8),
            new Datum("AI TRAFFIC TOAIRPORT", null, SIMCONNECT_DATATYPE.STRING8),
            new Datum("AI TRAFFIC STATE", null, SIMCONNECT_DATATYPE.STRING32),
            new Datum("AI TRAFFIC ASSIGNED PARKING", null, SIMCONNECT_DATATYPE.STRING32),
            new Datum("ATC AIRLINE", null, SIMCONNECT_DATATYPE.STRING64),
            new Datum("ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8),
            new Datum("AI TRAFFIC ASSIGNED RUNWAY", null, SIMCONNECT_DATATYPE.STRING8),
            new Datum("ATC TYPE", null, SIMCONNECT_DATATYPE.STRING32),
            new Datum("ATC MODEL", null, SIMCONNECT_DATATYPE.STRING32),
            new Datum("LOCAL TIME", "seconds", SIMCONNECT_DATATYPE.INT32),
            new Datum("LOCAL DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32),
            new Datum("ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT64),
            new Datum("AI TRAFFIC ETA", "seconds", SIMCONNECT_DATATYPE.INT32),
            new Datum("AI TRAFFIC ETD", "seconds", SIMCONNECT_DATATYPE.INT32),
            new Datum("ATC ID", null, SIMCONNECT_DATATYPE.STRING32),
            new Datum("ZULU TIME", "seconds", SIMCONNECT_DATATYPE.INT32),
            new Datum("ZULU DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32),
            new Datum("TITLE", null, SIMCONNECT_DATATYPE.STRING128),
            new Datum("IS SLEW ACTIVE", "bool", SIMCONNECT_DATATYPE.INT32),
            new Datum("SIM ON GROUND", "bool", SIMCONNECT_DATATYPE.INT32),
            new Datum("AI TRAFFIC CURRENT AIRPORT", null, SIMCONNECT_DATATYPE.STRING8),
            new Datum("TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32)
        };

        /// <summary>
        /// This list is shared by COORDINATES_ALTITUDE_HEADING and USER_COORDINATES, and both are
        /// read into WORLD_COORDINATES as two doubles: latitude, then longitude.
        /// </summary>
        private static readonly Datum[] WORLD_COORDINATES_DATUMS =
        {
            new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
            new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64)
        };

        /// <summary>
        /// This list is shared by COORDINATES_ALTITUDE and USER_COORDINATES_ALTITUDE_SPEED.
        /// Altitude in feet and forward body velocity in feet per second are asked for as INT32, so
        /// the struct carries two doubles followed by two ints.
        /// </summary>
        private static readonly Datum[] WORLD_COORDINATES_ALTITUDE_SPEED_DATUMS =
        {
            new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
            new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
            new Datum("PLANE ALTITUDE", "feet", SIMCONNECT_DATATYPE.INT32),
            new Datum("VELOCITY BODY Z", "feet per second", SIMCONNECT_DATATYPE.INT32)
        };

        /// <summary>
        /// COM1 is read as a BCD16 frequency; for example, 118.30 MHz arrives as 0x1830.
        /// FSAI_COM1_FREQUENCY and COM1_ACTIVE_FREQUENCY_STATIC both use this single datum.
        /// </summary>
        private static readonly Datum[] INTEGER_COM1_DATUMS =
        {
            new Datum("COM ACTIVE FREQUENCY:1", "Frequency BCD16", SIMCONNECT_DATATYPE.INT32)
        };

        /// <summary>
        /// Sets up the SimConnect link just opened by MakeFsConnection: wires the reply handlers,
        /// defines every data block the requests and setters use with the struct its replies are
        /// read into, maps the client events and subscribes the system events, creates the AI
        /// cameras and observers, then asks for the simulator state, the user aircraft and the AI
        /// already flying.
        /// </summary>
        /// <param name="aiCameraCommand">The simulator command that selects the View AI camera, or null when it is
        /// deployed remotely.</param>
        protected override void ConfigureSimConnect(string aiCameraCommand)
        {
            // The trace check comes first, so the message is formatted only when verbose tracing
            // is on.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.ConfigureSimConnect: aiCameraCommand={0}", aiCameraCommand);

            // Reply handlers.
            _simconnect.OnRecvOpen += new SimConnectRecvHandler<SIMCONNECT_RECV_OPEN>(SimConnect_OnRecvOpen);
            // The handlers are added with +=, so a second call on the same connection object would
            // attach each one again and run it twice per reply.
            _simconnect.OnRecvQuit += new SimConnectRecvHandler<SIMCONNECT_RECV>(SimConnect_OnRecvQuit);
            _simconnect.OnRecvException += new SimConnectRecvHandler<SIMCONNECT_RECV_EXCEPTION>(SimConnect_OnRecvException);
            _simconnect.OnRecvEvent += new SimConnectRecvHandler<SIMCONNECT_RECV_EVENT>(SimConnect_OnRecvEvent);
            // ObjectAdded and ObjectRemoved replies come through this reply type, which carries
            // the object id and type, not through OnRecvEvent.
            _simconnect.OnRecvEventObjectAddremove += new SimConnectRecvHandler<SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE>(OnRecvEventObjectAddRemove);
            // Replies to RequestDataOnSimObject, including the requests at the end of this method,
            // arrive here carrying their request and definition ids.
            _simconnect.OnRecvSimobjectData += new SimConnectRecvHandler<SIMCONNECT_RECV_SIMOBJECT_DATA>(OnRecvSimobjectData);
            // Replies to requests made by object type arrive here, once for each matching object.
            _simconnect.OnRecvSimobjectDataBytype += new SimConnectRecvHandler<SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE>(OnReceiveSimobjectDataByType);
            // This reply carries the object id the simulator assigned after an AI creation
            // request.
            _simconnect.OnRecvAssignedObjectId += new SimConnectRecvHandler<SIMCONNECT_RECV_ASSIGNED_OBJECT_ID>(OnReceiveAssignedObjectID);
            _simconnect.OnRecvSystemState += new SimConnectRecvHandler<SIMCONNECT_RECV_SYSTEM_STATE>(SimConnect_OnRecvSystemState);
            _simconnect.OnRecvTrafficSettings += new SimConnectRecvHandler<SIMCONNECT_RECV_TRAFFIC_SETTINGS>(SimConnect_OnRecvTrafficSettings);
            _simconnect.OnRecvObserverData += new SimConnectRecvHandler<SIMCONNECT_RECV_OBSERVER_DATA>(SimConnect_OnRecvObserverData);

            // Data definitions. SIM_VARS and TIME_ZONE_CHANGES depend on the time presentation.
            ConfigureTimeData();
            // Runs after ConfigureTimeData and, like it, before any request below that names one
            // of its definitions.
            ConfigureAircraftData();

            // Client events sent to the simulator and to the STB simulator plugin.
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.PAUSE_SET, "PAUSE_SET");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.PAUSE_OFF, "PAUSE_OFF");
            // The client ids AXIS_PAN_SET and AXIS_PAN_DECREASE_SET are bound to the VIEW_MODE and
            // VIEW_MODE_REV events, so transmitting them fires those view events.
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.AXIS_PAN_SET, "VIEW_MODE");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.AXIS_PAN_DECREASE_SET, "VIEW_MODE_REV");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.ACTIVATE_COCKPIT_CAMERA, "VIEW_COCKPIT_FORWARD");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ALTITUDE, "FREEZE_ALTITUDE_SET");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_ATTITUDE, "FREEZE_ATTITUDE_SET");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.FREEZE_COORDINATES, "FREEZE_LATITUDE_LONGITUDE_SET");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_ON, "SLEW_ON");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.SLEW_OFF, "SLEW_OFF");
            // COM_RADIO_SET takes its frequency as the event data in BCD16, the same encoding
            // INTEGER_COM1_DATUMS reads back.
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.SET_COM_RADIO, "COM_RADIO_SET");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.TOGGLE_JETWAY, "TOGGLE_JETWAY");
            // Event names containing a period are custom events, not built-in simulator events.
            // The STB names reach the plugin that listens for them, not the simulator itself.
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.SHADOW_AI_ON, "STB.SHADOW_AI_ON");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.SHADOW_AI_OFF, "STB.SHADOW_AI_OFF");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.STB_SIM_PLUGIN_DELETE_AI, "STB.DELETE_AI");
            _simconnect.MapClientEventToSimEvent(StbSimConnect.SYSTEM_EVENTS.GET_TRAFFIC_SETTINGS_FROM_PLUGIN, "STB.GET_TRAFFIC_SETTINGS");
            // Events the STB simulator plugin raises for the client.
            _simconnect.MapClientEventToSimEvent(SUBSCRIBED_SYSTEM_EVENTS.STB_SERVER_ONLINE, "STB.SERVER_ONLINE");
            // These ids come from SUBSCRIBED_SYSTEM_EVENTS, so the handler that switches on that
            // enum recognises the plugin's events alongside the simulator's own.
            _simconnect.MapClientEventToSimEvent(SUBSCRIBED_SYSTEM_EVENTS.STB_AIRCRAFT_CREATED, "STB.AIRCRAFT_CREATED");
            _simconnect.MapClientEventToSimEvent(SUBSCRIBED_SYSTEM_EVENTS.TRAFFIC_SETTINGS_CHANGED, "STB.TRAFFIC_SETTINGS_CHANGED");
            // The View AI camera's select command, when the camera is deployed on this computer.
            if (!String.IsNullOrEmpty(aiCameraCommand) && TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.ConfigureSimConnect: View AI camera selected with {0}.", aiCameraCommand);

            // The simulator keys set for the board and the observer (the settings dialogue clears and maps them again).
            MapFsKeysToTB();

            // Simulator system events.
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.OBJECT_ADDED, "ObjectAdded");
            // Each subscription ties a simulator system event name to an id. ObjectAdded and
            // ObjectRemoved replies go to OnRecvEventObjectAddRemove, and the others go to
            // SimConnect_OnRecvEvent.
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.OBJECT_REMOVED, "ObjectRemoved");
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.SIM_START, "SimStart");
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.SIM_STOP, "SimStop");
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.PAUSE, "Pause");
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.POSITION_CHANGED, "PositionChanged");
            _simconnect.SubscribeToSystemEvent(SUBSCRIBED_SYSTEM_EVENTS.VIEW, "View");

            // AI cameras and observers in the simulator.
            CreateExtendedAiViewsInSim();

            // Simulator state, the user aircraft's id, its state and slew, the time zone and the
            // once-a-second clock, then the AI already in the simulator.
            RequestSimState();
            // This is a one-time read on the user object. Its reply's object id identifies the
            // user aircraft, and its request id lets OnRecvSimobjectData tell it apart from the
            // update stream on the same definition. The three zeros are origin, interval and
            // limit.
            _simconnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.GET_USER_FS_OBJECT_ID, StbSimConnect.DATA_DEFINITIONS.USER_FS_STATE_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
            // This uses the same USER_FS_STATE_UPDATE definition as the line above under a
            // different request id, so replies must be told apart by request id, not by definition
            // id.
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.USER_STATIC_PARAMETERS, StbSimConnect.DATA_DEFINITIONS.USER_FS_STATE_UPDATE, false);
            // SLEW_ACTIVE reads one INT32 bool into INTEGER_WRAPPER, which several other
            // definitions share.
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.ON_OFF_SLEW_CENTER, StbSimConnect.DATA_DEFINITIONS.SLEW_ACTIVE, false);
            // TIME_ZONE_CHANGES is built in ConfigureTimeData, which must have run before this
            // request.
            RequestDataOnUserObject_Updates(StbSimConnect.DATA_REQUESTS.FS_EXEC_TIMEZONE_CHANGE, StbSimConnect.DATA_DEFINITIONS.TIME_ZONE_CHANGES, true);
            // With SIMCONNECT_PERIOD.SECOND, the user object's SIM_VARS block is sent again every
            // simulated second, which gives the periodic signal.
            _simconnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.PERIODIC_SIGNAL, StbSimConnect.DATA_DEFINITIONS.SIM_VARS, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
            // Asks for the AI already in the simulator. It comes last, after the definitions and
            // event ids it may rely on are in place.
            RequestFsAiList(StbSimConnect.DATA_REQUESTS.ALL_AI_AIRCRAFT_DATA);

            // Closing trace, paired with the opening one so verbose logs show where the set-up
            // ends.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.ConfigureSimConnect");
        }

        /// <summary>
        /// Defines the aircraft data blocks, each with the simulation variables of the struct it is
        /// read into or set from, in field order.
        /// </summary>
        private void ConfigureAircraftData()
        {
            // This block mixes types: the state string first, then the INT32 speed, two FLOAT64
            // coordinates, and the INT32 altitude, heading, BCD16 COM1 and height above ground.
            // AI_EVENT_DATA_GROUP must lay out its fields in exactly this sequence.
            Define<AI_EVENT_DATA_GROUP>(StbSimConnect.DATA_DEFINITIONS.AI_EVENT_DATA_GROUP,
                new Datum("AI TRAFFIC STATE", null, SIMCONNECT_DATATYPE.STRING32),
                new Datum("AIRSPEED TRUE", "knots", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE ALTITUDE", "feet", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE HEADING DEGREES TRUE", "degrees", SIMCONNECT_DATATYPE.INT32),
                new Datum("COM ACTIVE FREQUENCY:1", "Frequency BCD16", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE ALT ABOVE GROUND", "feet", SIMCONNECT_DATATYPE.INT32));
            // Two definitions share one datum list and one struct. Their replies marshal
            // identically and differ only in their definition id.
            Define<AI_FIXED_DATA_GROUP>(StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, AI_FIXED_DATA_DATUMS);
            Define<AI_FIXED_DATA_GROUP>(StbSimConnect.DATA_DEFINITIONS.AI_LIST, AI_FIXED_DATA_DATUMS);
            // TITLE is read here into 32 bytes. AI_FIXED_DATA_DATUMS reads it into 128 and the
            // user description into 64, and each struct's field must match the size asked for.
            Define<StbSimConnect.STRING32_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.USER_AI_VIEW_TITLE,
                new Datum("TITLE", null, SIMCONNECT_DATATYPE.STRING32));

            // The same five datums are written out again for USER_AIRCRAFT_VECTOR_UPDATE with the
            // same struct, so the two lists must be kept identical.
            Define<SIMPLE_VECTOR>(StbSimConnect.DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR,
                new Datum("AIRSPEED INDICATED", "knots", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("INDICATED ALTITUDE", "feet", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE HEADING DEGREES TRUE", "degrees", SIMCONNECT_DATATYPE.FLOAT64));
            // This struct starts like SIMPLE_VECTOR, but here altitude is PLANE ALTITUDE as INT32
            // rather than INDICATED ALTITUDE as FLOAT64. After the coordinates, the two layouts
            // differ.
            Define<COMPLEX_VECTOR>(StbSimConnect.DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR,
                new Datum("AIRSPEED INDICATED", "knots", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE ALTITUDE", "feet", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE HEADING DEGREES TRUE", "radians", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE PITCH DEGREES", "radians", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE BANK DEGREES", "radians", SIMCONNECT_DATATYPE.INT32));
            // One list serves both the AI and the user coordinate-altitude-speed definitions, so
            // both fill a WORLD_COORDINATES_ALTITUDE_SPEED the same way.
            Define<WORLD_COORDINATES_ALTITUDE_SPEED>(StbSimConnect.DATA_DEFINITIONS.COORDINATES_ALTITUDE, WORLD_COORDINATES_ALTITUDE_SPEED_DATUMS);
            Define<WORLD_COORDINATES_ALTITUDE_SPEED>(StbSimConnect.DATA_DEFINITIONS.USER_COORDINATES_ALTITUDE_SPEED, WORLD_COORDINATES_ALTITUDE_SPEED_DATUMS);
            // The deletion request reads only the position the aircraft was last at.
            Define<WORLD_COORDINATES>(StbSimConnect.DATA_DEFINITIONS.COORDINATES_ALTITUDE_HEADING, WORLD_COORDINATES_DATUMS);
            // The user's position is read with the same two-double layout as
            // COORDINATES_ALTITUDE_HEADING.
            Define<WORLD_COORDINATES>(StbSimConnect.DATA_DEFINITIONS.USER_COORDINATES, WORLD_COORDINATES_DATUMS);
            // This block reads the gyro heading, not the true heading used elsewhere, as an INT32
            // after the two FLOAT64 coordinates.
            Define<WORLD_COORDINATES_HEADING>(StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING,
                new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE HEADING DEGREES GYRO", "degrees", SIMCONNECT_DATATYPE.INT32));
            // Every datum here is FLOAT64 except the trailing STRING32. The observer struct
            // therefore holds nine doubles followed by a 32-byte string, in this order.
            Define<SIMOBJECT_SITUATION_FOR_OBSERVER>(StbSimConnect.DATA_DEFINITIONS.FLYBY_OBSERVER_FOR_SIMOBJECT,
                new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("AIRSPEED TRUE", "knots", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("VERTICAL SPEED", "feet per second", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("VELOCITY BODY X", "feet per second", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE ALTITUDE", "feet", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE ALT ABOVE GROUND", "feet", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE HEADING DEGREES TRUE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("WING SPAN", "feet", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("AI TRAFFIC STATE", null, SIMCONNECT_DATATYPE.STRING32));

            // INTEGER_WRAPPER holds a single INT32. A "bool" unit gives 0 or 1, while "number" and
            // BCD16 give the raw value.
            Define<StbSimConnect.INTEGER_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.CRASH_DETECTION,
                new Datum("REALISM CRASH DETECTION", "bool", SIMCONNECT_DATATYPE.INT32));
            Define<StbSimConnect.INTEGER_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.SLEW_ACTIVE,
                new Datum("IS SLEW ACTIVE", "bool", SIMCONNECT_DATATYPE.INT32));
            // The single-string wrappers read one fixed-size string each: 32 bytes for parking,
            // and 8 bytes for runway, flight number and ATC ID.
            Define<StbSimConnect.STRING32_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.PARKING,
                new Datum("AI TRAFFIC ASSIGNED PARKING", null, SIMCONNECT_DATATYPE.STRING32));
            Define<StbSimConnect.STRING8_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.RUNWAY,
                new Datum("AI TRAFFIC ASSIGNED RUNWAY", null, SIMCONNECT_DATATYPE.STRING8));
            Define<StbSimConnect.STRING8_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.FLIGHT_NUMBER,
                new Datum("ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8));
            // ATC ID is 8 bytes here, although AI_FIXED_DATA_DATUMS and the user description read
            // it as STRING32.
            Define<StbSimConnect.STRING8_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.FSAI_ATC_IDENTIFICATION,
                new Datum("ATC ID", null, SIMCONNECT_DATATYPE.STRING8));
            // ATC_HANDLE holds the 8-byte flight number first, then the 64-byte airline.
            Define<StbSimConnect.ATC_HANDLE>(StbSimConnect.DATA_DEFINITIONS.FSAI_ATC_IDENTIFICATION_2,
                new Datum("ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8),
                new Datum("ATC AIRLINE", null, SIMCONNECT_DATATYPE.STRING64));
            // Reads the flaps handle position as an index number into INTEGER_WRAPPER.
            Define<StbSimConnect.INTEGER_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.FSAI_AI_DEPARTURE_FLAPS,
                new Datum("FLAPS HANDLE INDEX", "number", SIMCONNECT_DATATYPE.INT32));
            // Both COM1 definitions use INTEGER_COM1_DATUMS and INTEGER_WRAPPER, so they differ
            // only in their definition id.
            Define<StbSimConnect.INTEGER_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.FSAI_COM1_FREQUENCY, INTEGER_COM1_DATUMS);
            Define<StbSimConnect.INTEGER_WRAPPER>(StbSimConnect.DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC, INTEGER_COM1_DATUMS);

            // Eleven datums: eight strings of mixed sizes, then three INT32 values. DESCRIPTION
            // must match this order and these sizes.
            Define<UserAircraft.DESCRIPTION>(StbSimConnect.DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE,
                new Datum("ATC TYPE", null, SIMCONNECT_DATATYPE.STRING32),
                new Datum("ATC MODEL", null, SIMCONNECT_DATATYPE.STRING32),
                new Datum("TITLE", null, SIMCONNECT_DATATYPE.STRING64),
                new Datum("ATC ID", null, SIMCONNECT_DATATYPE.STRING32),
                new Datum("ATC AIRLINE", null, SIMCONNECT_DATATYPE.STRING64),
                new Datum("ATC FLIGHT NUMBER", null, SIMCONNECT_DATATYPE.STRING8),
                new Datum("GPS FLIGHT PLAN WP FROM", null, SIMCONNECT_DATATYPE.STRING8),
                new Datum("GPS FLIGHT PLAN WP TO", null, SIMCONNECT_DATATYPE.STRING8),
                new Datum("DESIGN SPEED VC", "knots", SIMCONNECT_DATATYPE.INT32),
                new Datum("IS GEAR RETRACTABLE", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("FLAPS AVAILABLE", "bool", SIMCONNECT_DATATYPE.INT32));
            // Same datums and struct as SIMPLE_AIRCRAFT_VECTOR, under the definition id used for
            // the user aircraft.
            Define<SIMPLE_VECTOR>(StbSimConnect.DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE,
                new Datum("AIRSPEED INDICATED", "knots", SIMCONNECT_DATATYPE.INT32),
                new Datum("PLANE LATITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE LONGITUDE", "degrees", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("INDICATED ALTITUDE", "feet", SIMCONNECT_DATATYPE.FLOAT64),
                new Datum("PLANE HEADING DEGREES TRUE", "degrees", SIMCONNECT_DATATYPE.FLOAT64));
            // Thirteen INT32 datums, so FS_STATE is thirteen ints in this order. The suffixes :1
            // to :4 select engines one to four, and EXIT OPEN:0 selects the first exit.
            Define<UserAircraft.FS_STATE>(StbSimConnect.DATA_DEFINITIONS.USER_FS_STATE_UPDATE,
                new Datum("SIM ON GROUND", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("PUSHBACK STATE", "number", SIMCONNECT_DATATYPE.INT32),
                new Datum("EXIT OPEN:0", "percent", SIMCONNECT_DATATYPE.INT32),
                new Datum("LIGHT LANDING", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("BRAKE PARKING POSITION", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("GENERAL ENG COMBUSTION:1", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("GENERAL ENG COMBUSTION:2", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("GENERAL ENG COMBUSTION:3", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("GENERAL ENG COMBUSTION:4", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("AVIONICS MASTER SWITCH", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("GEAR HANDLE POSITION", "bool", SIMCONNECT_DATATYPE.INT32),
                new Datum("FLAPS HANDLE INDEX", "number", SIMCONNECT_DATATYPE.INT32),
                new Datum("CABIN SEATBELTS ALERT SWITCH", "bool", SIMCONNECT_DATATYPE.INT32));
            // The layout is int, int, long, int, because ABSOLUTE TIME is INT64. The same four
            // variables also appear in AI_FIXED_DATA_DATUMS.
            Define<UserAircraft.SCHEDULE_TIME>(StbSimConnect.DATA_DEFINITIONS.USER_SCHEDULE_TIME,
                new Datum("ZULU TIME", "seconds", SIMCONNECT_DATATYPE.INT32),
                new Datum("ZULU DAY OF WEEK", "number", SIMCONNECT_DATATYPE.INT32),
                new Datum("ABSOLUTE TIME", "seconds", SIMCONNECT_DATATYPE.INT64),
                new Datum("TIME ZONE OFFSET", "minutes", SIMCONNECT_DATATYPE.INT32));
        }

        /// <summary>
        /// Adds the datums to the definition in order and registers the struct its data is read
        /// into.
        /// </summary>
        private void Define<T>(StbSimConnect.DATA_DEFINITIONS definition, params Datum[] datums)
        {
            // Array order becomes field order. An epsilon of 0 means any change counts when a
            // request asks only for changes, and SIMCONNECT_UNUSED leaves the datum untagged. With
            // no datums, nothing is added.
            foreach (Datum datum in datums)
                _simconnect.AddToDataDefinition(definition, datum.name, datum.units, datum.type, 0.0f, SimConnect.SIMCONNECT_UNUSED);
            // This binds the managed type that reply data for this definition is marshalled into.
            // Each definition here is defined exactly once, so no datum is appended twice.
            _simconnect.RegisterDataDefineStruct<T>(definition);
        }

        #endregion
    }
}
