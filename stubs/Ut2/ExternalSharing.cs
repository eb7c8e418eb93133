// Stand-in for the third-party UT2 add-on's shared-data types (namespace ExternalSharing):
// only the members the client's obsolete UT2 code names, so that code compiles. UT2 support
// is no longer provided and nothing calls this code.
using System.Collections.Generic;
using System.ServiceModel;

namespace ExternalSharing
{
    /// <summary>Stand-in: one UT2 AI aircraft and its schedule entry.</summary>
    public class PlaneInfo
    {
        public uint FSXObjectID;
        public int DBFlightID;
        public int PrevDBFlightID;
        public int NextDBFlightID;
        public string DBPath;
        public bool? IsWeekly;
        public string AirportICAO;
        public string PublicFlightNumber;
        public string PublicCarrierName;
        public string TailNumber;
        public string AircraftTypeName;
        public int DepTime;
        public int ArrTime;
    }

    /// <summary>Stand-in: one batch of UT2 live traffic.</summary>
    public class UT2ExternalData
    {
        public int DailyTrafficDensity;
        public int WeeklyTrafficDensity;
        public List<PlaneInfo> InAir = new List<PlaneInfo>();
        public List<PlaneInfo> OnGround = new List<PlaneInfo>();
    }

    /// <summary>Stand-in: the service UT2 calls with each batch.</summary>
    [ServiceContract]
    public interface IUT2Data
    {
        [OperationContract]
        void TransferData(UT2ExternalData data);
    }
}
