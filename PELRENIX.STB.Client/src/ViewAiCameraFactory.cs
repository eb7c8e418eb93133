/*
 * Vends a camera deployer chosen by the result of FileHelper.FindSimConnect.
 */
using PELRENIX.STB.ClientInterface;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
  public class ViewAiCameraFactory
  {
    public static IStbCameraDeployer Vend()
    {
      // Null gives the local deployer; anything else gives the remote one.
      if( FileHelper.FindSimConnect() == null)
      {
        return new LocalViewAiDeployer();
      }
      else
      {
        return new RemoteViewAiDeployer();
      }
    }
  }
}
