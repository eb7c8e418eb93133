/*
 * Holds a nested enum naming three camera deployment states, including Unknown.
 */
namespace PELRENIX.STB.Client
{
  public class CameraDeployment
  {

    public enum State
    {
      Deployed = 0,
      NotDeployed = 1,
      Unknown = 2,
    }

  }
}
