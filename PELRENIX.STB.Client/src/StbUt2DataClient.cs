using System.ServiceModel;
using System.ServiceModel.Channels;
using ExternalSharing;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class StbUt2DataClient : System.ServiceModel.ClientBase<IStbUt2Data>, IStbUt2Data
{
    public StbUt2DataClient()
    {
    }

    public StbUt2DataClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
    {
    }

    public StbUt2DataClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public StbUt2DataClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public StbUt2DataClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
    {
    }

    public string GetStbDsVersion()
    {
        return base.Channel.GetStbDsVersion();
    }

    public bool ViewAI(uint fsObjectId)
    {
        return base.Channel.ViewAI(fsObjectId);
    }

    public bool IsViewAiCameraDeployed()
    {
        return base.Channel.IsViewAiCameraDeployed();
    }

    public bool DeployViewAiCamera(ref string errorMsg)
    {
        return base.Channel.DeployViewAiCamera(ref errorMsg);
    }

    public bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt)
    {
        return base.Channel.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);
    }

    public bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, PELRENIX.Simulator.Objects.FlightPlannerBase plan)
    {
        return base.Channel.CreateAirbourneAi(requestId, title, registration, flightNumber, plan);
    }

    public uint GetStbDsCreatedAiId(uint requestId)
    {
        return base.Channel.GetStbDsCreatedAiId(requestId);
    }
}
