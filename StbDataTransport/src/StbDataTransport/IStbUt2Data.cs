/*
 * Declares a second WCF contract in the same namespace as the airport contract. Five operations
 * are marked Obsolete with the error flag set, so any code calling them fails to compile, yet they
 * remain part of the contract. The others report the service version, handle a viewing camera for
 * a simulator object, and create AI flights. CreateAirbourneAi and GetStbDsCreatedAiId share a
 * uint request id, linking a creation request to a later lookup.
 */
namespace StbDataTransport
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Windows.Forms;
    using Ut2SqliteInterface;
    using System.Runtime.Serialization.Formatters.Binary;
    using PELRENIX.Simulator.Objects;

    [ServiceContract(Namespace="http://StbDataTransport")]
    public interface IStbUt2Data
    {
        [OperationContract]
        [Obsolete("Support for UT2 is no longer provided.", true)]
        Ut2DbFlightData GetFlight(string dbName, int dbId);

        [Obsolete("Support for UT2 is no longer provided.", true)]
        [OperationContract]
        Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId);

        [Obsolete("Support for UT2 is no longer provided.", true)]
        [OperationContract]
        Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId);

        [Obsolete("Support for UT2 is no longer provided.", true)]
        [OperationContract]
        List<Ut2DbPredictionData> GetPredictions(string airportICAO, uint startTime, uint endTime, byte dailySlider, byte weeklySlider);

        [Obsolete("Support for UT2 is no longer provided.", true)]
        [OperationContract]
        Dictionary<string, Ut2SqliteData.ID_MAP> GetIdMap();

        [OperationContract]
        string GetStbDsVersion();

        [OperationContract]
        bool ViewAI(uint fsObjectId);

        [OperationContract]
        bool IsViewAiCameraDeployed();

        /// <summary>
        /// WCF sends a ref parameter back to the client in the reply, so the string the service
        /// sets reaches the caller along with the bool result.
        /// </summary>
        [OperationContract]
        bool DeployViewAiCamera(ref string errorMsg);

        [OperationContract]
        bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt);

        [OperationContract]
        bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan);

        [OperationContract]
        uint GetStbDsCreatedAiId(uint requestId);
    }
}
