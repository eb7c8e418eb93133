using System.ServiceModel;
using System.ServiceModel.Channels;

/// <summary>
/// WCF client of the data server's airport service (IStbAirportData); the Remote* cache agents
/// read the compiled airports, flight plans and parking through it. The endpoint comes from the
/// program's exe.config.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class StbAirportDataClient : System.ServiceModel.ClientBase<IStbAirportData>, IStbAirportData
{
    public StbAirportDataClient()
    {
    }

    public StbAirportDataClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
    {
    }

    public StbAirportDataClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public StbAirportDataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public StbAirportDataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
    {
    }

    public byte[] GetCacheObject(byte cacheType, int offset, int length)
    {
        return base.Channel.GetCacheObject(cacheType, offset, length);
    }

    public byte[] GetAirportIndex()
    {
        return base.Channel.GetAirportIndex();
    }

    public string[] GetAllFlightPlanSources()
    {
        return base.Channel.GetAllFlightPlanSources();
    }
}
