using System.CodeDom.Compiler;
using System.ServiceModel;

[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[ServiceContract(Namespace = "http://StbDataTransport", ConfigurationName = "IStbAirportData")]
public interface IStbAirportData
{
    [OperationContract(Action = "http://StbDataTransport/IStbAirportData/GetCacheObject", ReplyAction = "http://StbDataTransport/IStbAirportData/GetCacheObjectResponse")]
    byte[] GetCacheObject(byte cacheType, int offset, int length);

    [OperationContract(Action = "http://StbDataTransport/IStbAirportData/GetAirportIndex", ReplyAction = "http://StbDataTransport/IStbAirportData/GetAirportIndexResponse")]
    byte[] GetAirportIndex();

    [OperationContract(Action = "http://StbDataTransport/IStbAirportData/GetAllFlightPlanSources", ReplyAction = "http://StbDataTransport/IStbAirportData/GetAllFlightPlanSourcesResponse")]
    string[] GetAllFlightPlanSources();
}
