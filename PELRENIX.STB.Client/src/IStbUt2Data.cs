using System.ServiceModel;

/// <summary>
/// Client side of the STB Data Server's service contract (StbDataTransport.IStbUt2Data in the data server):
/// the operations that are still supported. Same contract name and namespace, so the messages
/// match the server's.
/// </summary>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[ServiceContract(Namespace = "http://StbDataTransport", ConfigurationName = "IStbUt2Data")]
public interface IStbUt2Data
{
    [OperationContract]
    string GetStbDsVersion();

    [OperationContract]
    bool ViewAI(uint fsObjectId);

    [OperationContract]
    bool IsViewAiCameraDeployed();

    [OperationContract]
    bool DeployViewAiCamera(ref string errorMsg);

    [OperationContract]
    bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt);

    [OperationContract]
    bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, PELRENIX.Simulator.Objects.FlightPlannerBase plan);

    [OperationContract]
    uint GetStbDsCreatedAiId(uint requestId);
}
