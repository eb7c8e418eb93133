// Stand-in for the simulator's managed SimConnect SDK (LockheedMartin.Prepar3D.SimConnect), written from the
// project's calls: the enums, the data structs and the receive classes with the members the client uses.
using System;

namespace LockheedMartin.Prepar3D.SimConnect
{
    /// <summary>
    /// In this stub SECOND has the value 2. The real SDK also defines VISUAL_FRAME and SIM_FRAME
    /// ahead of it, which makes SECOND 4 there.
    /// </summary>
    public enum SIMCONNECT_PERIOD { NEVER, ONCE, SECOND }

    public enum SIMCONNECT_DATA_REQUEST_FLAG { DEFAULT = 0, CHANGED = 1 }

    public enum SIMCONNECT_DATA_SET_FLAG { DEFAULT = 0 }

    public enum SIMCONNECT_EVENT_FLAG { GROUPID_IS_PRIORITY = 1 }

    /// <summary>
    /// This stub has only these two kinds, valued 0 and 1. The real SDK lists USER and ALL first,
    /// so AIRCRAFT is 2 and HELICOPTER is 3 there.
    /// </summary>
    public enum SIMCONNECT_SIMOBJECT_TYPE { AIRCRAFT, HELICOPTER }

    /// <summary>Types of the datums the client defines; each one gives the size of its field in the registered struct.</summary>
    public enum SIMCONNECT_DATATYPE { INT32, INT64, FLOAT32, FLOAT64, STRING8, STRING32, STRING64, STRING128, STRING256 }

    public enum SIMCONNECT_STATE { OFF = 0, ON = 1 }

    /// <summary>
    /// UNRECOGNIZED_ID is 1 in this stub. The real SDK puts NONE, ERROR and SIZE_MISMATCH before
    /// it, so it is 3 there, and casts to uint give different numbers.
    /// </summary>
    public enum SIMCONNECT_EXCEPTION { UNRECOGNIZED_ID = 1, VERSION_MISMATCH = 2 }

    public enum SIMCONNECT_CAMERA_TYPE { TO_ATTACHMENT_POINT }

    public struct SIMCONNECT_DATA_LATLONALT
    {
        public double Latitude;
        public double Longitude;
        public double Altitude;
    }

    public struct SIMCONNECT_DATA_XYZ
    {
        public double x;
        public double y;
        public double z;
    }

    public struct SIMCONNECT_DATA_PBH
    {
        public double Pitch;
        public double Bank;
        public double Heading;
    }

    public struct SIMCONNECT_DATA_OBSERVER
    {
        public float LinearStep;
        public float AngularStep;
        public float FocalLength;
        public int FocusFixed;
        public uint Regime;
        public uint RotateOnTarget;
        public float FieldOfViewH;
        public float FieldOfViewV;
    }

    /// <summary>Base of every message the host sends; dwID tells which kind it is.</summary>
    public class SIMCONNECT_RECV
    {
        public uint dwSize;
        public uint dwVersion;
        public uint dwID;
    }

    public class SIMCONNECT_RECV_EXCEPTION : SIMCONNECT_RECV
    {
        public uint dwException;
        public uint dwSendID;
    }

    public class SIMCONNECT_RECV_OPEN : SIMCONNECT_RECV
    {
        public string szApplicationName;
        public uint dwApplicationVersionMajor;
        public uint dwApplicationVersionMinor;
        public uint dwApplicationBuildMajor;
        public uint dwApplicationBuildMinor;
        public uint dwSimConnectVersionMajor;
        public uint dwSimConnectVersionMinor;
        public uint dwSimConnectBuildMajor;
        public uint dwSimConnectBuildMinor;
    }

    public class SIMCONNECT_RECV_EVENT : SIMCONNECT_RECV
    {
        public uint uEventID;
        public uint dwData;
    }

    public class SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE : SIMCONNECT_RECV_EVENT
    {
        public SIMCONNECT_SIMOBJECT_TYPE eObjType;
    }

    public class SIMCONNECT_RECV_SIMOBJECT_DATA : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public uint dwObjectID;
        public uint dwDefineID;
        public uint dwentrynumber;
        public uint dwoutof;
        /// <summary>One element: the struct registered for dwDefineID, boxed.</summary>
        public object[] dwData;
    }

    public class SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE : SIMCONNECT_RECV_SIMOBJECT_DATA
    {
    }

    public class SIMCONNECT_RECV_ASSIGNED_OBJECT_ID : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public uint dwObjectID;
    }

    public class SIMCONNECT_RECV_SYSTEM_STATE : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public uint dwInteger;
    }

    public class SIMCONNECT_RECV_TRAFFIC_SETTINGS : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public uint uAirlineDensity;
        public uint uGADensity;
        public uint eAirportVehicleDensity;
        public uint uRoadTrafficDensity;
        public uint uLeisureBoatDensity;
        public uint uShipsAndFerriesDensity;
    }

    public class SIMCONNECT_RECV_OBSERVER_DATA : SIMCONNECT_RECV
    {
        public uint dwRequestID;
        public SIMCONNECT_DATA_OBSERVER ObserverData;
    }
}
