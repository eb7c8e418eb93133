using PELRENIX.STB.Client;

namespace PELRENIX.STB.ClientInterface
{
    /// <summary>
    /// Puts the board's View AI camera into the simulator, on this computer or through STB-DS on
    /// the simulator's computer, and gives the command that selects it.
    /// </summary>
    public interface IStbCameraDeployer
    {
        CameraDeployment.State DeployBeforeFsConnected();
        CameraDeployment.State DeployAfterFsConnected();
        string MakeAiCameraCommand();
    }
}
