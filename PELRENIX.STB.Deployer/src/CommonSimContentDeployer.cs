/*
 * Configures an add-on.xml deployment for shared simulator content by overriding three
 * AddOnXmlDeployer hooks. They supply the sample file's relative location, a target folder under
 * the simulator documents add-ons folder, and a rewrite of placeholder path values. The rewritten
 * paths are built from the process's current working directory, so the results depend on what that
 * directory is when nodes are updated.
 */
using System;
using System.IO;
using System.Xml;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Deployer
{
  public class CommonSimContentDeployer : AddOnXmlDeployer
  {
    /// <summary>
    /// 
    /// The add-on.xml file is copied to the Sim Documents\Add-ons\SuperTrafficBoard Common folder.
    /// 
    /// </summary>
    /// <param name="deployerAppType"></param>
    public CommonSimContentDeployer( ApplicationType deployerAppType ) : base( deployerAppType )
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId( ">< CommonSimContentDeployer.ctor DeployerAppType:{0}", deployerAppType );
    }

    /// <summary>
    /// Return path to the sample XML.
    /// 
    /// </summary>
    /// <returns></returns>
    protected override string GetXmlSamplePath()
    {
      return @"Samples\Simulator AddOn\SuperTrafficBoard Common\add-on.xml";
    }

    protected override string GetDeployedXmlPath()
    {
      string commonAddOnFolder = Path.Combine( FileHelper.Instance.GetSimDocumentsAddOnsPath(), @"SuperTrafficBoard Common" );
      // This is a folder path, not the path of the add-on.xml file itself.
      return commonAddOnFolder;
    }

    protected override void UpdatePathNode( XmlNode pathNode )
    {
      // For example, with a working directory of C:\STB, "PluginTag" becomes C:\STB\Sim
      // Plugin\StbSimPlugin.dll.
      switch (pathNode.Value)
      {
        case "AircraftTag":
          string acPath = Path.Combine( Directory.GetCurrentDirectory(), @"Aircraft" );
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "CommonSimContentDeployer.UpdatePathNode() Setting Aircraft path to '{0}'", acPath );
          pathNode.Value = acPath;
          break;

        case "PluginTag":
          string pluginPath = Path.Combine( Directory.GetCurrentDirectory(), @"Sim Plugin\StbSimPlugin.dll" );
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "CommonSimContentDeployer.UpdatePathNode() Setting Plugin path to '{0}'", pluginPath );
          pathNode.Value = pluginPath;
          break;

        default:
          // Any other value lands here, including a null Value. A sample file with an unrecognised
          // tag therefore throws instead of leaving the placeholder in place.
          throw new InvalidOperationException( String.Format( "CommonSimConentDeployer.UpdatePathNode(): Unexpected XML Node: {0}", pathNode.Value ) );
      }
    }
  }
}
