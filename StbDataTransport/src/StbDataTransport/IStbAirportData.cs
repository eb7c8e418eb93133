/*
 * Declares a WCF service contract of three operations; GetCacheObject returns a byte range of a
 * chosen cache type, selected by offset and length.
 */
namespace StbDataTransport
{
    [System.ServiceModel.ServiceContract(Namespace="http://StbDataTransport")]
    public interface IStbAirportData
    {
        [System.ServiceModel.OperationContract]
        byte[] GetCacheObject(byte cacheType, int offset, int length);
        
        [System.ServiceModel.OperationContract]
        byte[] GetAirportIndex();

        [System.ServiceModel.OperationContract]
        string[] GetAllFlightPlanSources();
    }
}
