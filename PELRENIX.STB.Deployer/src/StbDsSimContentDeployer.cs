/*
 * Supplies AddOnXmlDeployer overrides for the Data Server add-on. They give the sample add-on.xml
 * location and a target folder under the simulator documents add-ons folder. They also turn the
 * single placeholder tag into the full path of StbDataServer.exe in the current working directory.
 */
using System;
using System.Xml;
using System.IO;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;


namespace PELRENIX.STB.Deployer
{
  public class StbDsSimContentDeployer : AddOnXmlDeployer
  {
    /// <summary>
    /// 
    /// The add-on.xml file is copied to the Sim Documents\Add-ons\SuperTrafficBoard DataServer folder.
    /// 
    /// </summary>
    /// <param name="deployerAppType"></param>
    public StbDsSimContentDeployer( ApplicationType deployerAppType ) : base( deployerAppType )
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId( ">< StbDsSimContentDeployer.ctor DeployerAppType:{0}", deployerAppType );
    }

    /// <summary>
    /// Return path to the sample XML.
    /// 
    /// </summary>
    /// <returns></returns>
    protected override string GetXmlSamplePath()
    {
      return @"Samples\Simulator AddOn\SuperTrafficBoard Data Server\add-on.xml";
    }

    protected override string GetDeployedXmlPath()
    {
      string dataServerAddOnFolder = Path.Combine( FileHelper.Instance.GetSimDocumentsAddOnsPath(), @"SuperTrafficBoard DataServer" );
      return dataServerAddOnFolder;
    }

    protected override void UpdatePathNode( XmlNode pathNode )
    {
      // For example, with a working directory of C:\STB, "STBDataServerExeTag" becomes
      // C:\STB\StbDataServer.exe.
      switch (pathNode.Value)
      {
        case "STBDataServerExeTag":

          string stbDataServerExePath = Path.Combine( Directory.GetCurrentDirectory(), @"StbDataServer.exe" );
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "StbDsSimContentDeployer.UpdatePathNode() Setting STB Data Server exe path to '{0}'", stbDataServerExePath );
          pathNode.Value = stbDataServerExePath;
          break;

        default:
          // Only one tag is recognised. Any other value, null included, throws, so a sample file
          // containing an extra placeholder stops the update.
          throw new InvalidOperationException( String.Format( "StbDsSimContentDeployer.UpdatePathNode(): Unexpected XML Node: {0}", pathNode.Value ) );
      }
    }
  }
}
