using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Deployer
{
  /// <summary>
  /// A keyword and value item parsed from a line in a camera cfg text file.
  /// </summary>
  internal class CameraCfgItem
  {
    private const int KEYWORD_INDEX = 0;
    private const int VALUE_INDEX = 1;

    private const string CAMERA_DEFINITION_STANZA = "[CameraDefinition.";
    private const string HOT_KEY_SELECT_KEY = "HotKeySelect";
    private const string END_OF_CAMERA_KEY = "CycleHidden";


    private string _keyword;
    private string _value;

    /// <summary>
    /// Parse a line in a cfg text file into the required keyword and value components.
    /// </summary>
    /// <param name="line"></param>
    public CameraCfgItem( string line )
    {
      // Splitting on every '=' means a value that itself contains '=' yields more than two parts
      // and is handled like a line with no value. For example, "Title=A=B" gives three parts.
      string[] keyValue = line.Split( '=' );

      // Any line without exactly one '=' keeps the whole untrimmed line as the keyword and leaves
      // _value null. Stanza headers such as "[CameraDefinition.1]" always take this path.
      if (keyValue.Length != 2)
      {
        // probably a blank line in the keyword=value pair....
        // nothing more to do here...
        _keyword = line;
      }
      else
      {
        // Trim any spaces off the beginning and end of the text.
        _keyword = keyValue[ KEYWORD_INDEX ].Trim();
        _value = keyValue[ VALUE_INDEX ].Trim();
      }
    }

    /// <summary>
    /// Returns true if the current item is the start of a camera definition.
    /// </summary>
    /// <returns></returns>
    public bool isCameraStanza()
    {
      // In P3D, camera definitions take the form:
      //
      // [CameraDefinition.1]
      // Title=IDS_CAMERA_VIRTUCOCKPIT
      // Guid={8E6A96A4-FDE5-11D4-9A38-005004834FCD}
      // Origin.X=0
      // Origin.Y=3.5
      // Origin.Z=-3.5
      // Heading=0
      // Pitch=0
      // Bank=0
      // FOV=45
      // Category=8
      // Type=1
      //
      // NOTE:
      // The STB AI Camera has a Guid of:
      // Guid = { 75A8357E-AB58-4294-9416-90C73FAFDD90 }
      // which we need to detect (see isAiCamera() method).

      return _keyword.StartsWith( CAMERA_DEFINITION_STANZA );
    }

    /// <summary>
    /// Determine if the current line is the HotKeySelect value for the current camera.  It it is, return
    /// the value.
    /// </summary>
    /// <param name="hotKeySelectValue"></param>
    /// <returns></returns>
    public bool isHotKeySelect( ref int hotKeySelectValue )
    {
      // HotKeySelect=0
      if (!_keyword.Equals( HOT_KEY_SELECT_KEY ))
        return false;

      // Convert.ToInt32 throws FormatException for a non-numeric value and returns 0 when _value
      // is null, so "HotKeySelect=" with nothing after it still parses.
      hotKeySelectValue = Convert.ToInt32( _value );
      return true;
    }

    /// <summary>
    /// Determine if the current camera definition is the STB AI camera.
    /// </summary>
    /// <returns></returns>
    public bool isAiCamera()
    {
      // This is an exact, case-sensitive match on the trimmed value, including the braces, so a
      // Guid written in lower case is not recognised.
      return (_keyword == "Guid" && _value == "{75A8357E-AB58-4294-9416-90C73FAFDD90}");
    }

    /// <summary>
    /// Return the index of the camera definition stanza in the the cfg file.
    /// Caller should check isCameraStanza() first.
    /// </summary>
    /// <returns>string containing the camera definition stanza index.  eg ".11" etc.</returns>
    public string GetStanzaIndex()
    {
      if (!isCameraStanza())
        return null;

      // grab everything from "." onwards...
      int index = _keyword.IndexOf( "." );
      // The result starts at the first '.' and includes it. "[CameraDefinition.11]" gives ".11]",
      // because the closing bracket is kept too.
      return _keyword.Substring( index );
    }

    /// <summary>
    /// Determine if the current camera item is the STB AI camera definition at the ending in stanzaIndex.
    /// </summary>
    /// <param name="aiCameraStanzaIndex">The index of the STB AI camera definition.
    /// Caller should get this by calling GetStanzaIndex() see above, on the same line where isAiCamera()
    /// returned true.</param>
    /// <returns>true if the current camera definition stanza is the STB AI definition</returns>
    public bool isAiCameraStanza( string aiCameraStanzaIndex )
    {
      // EndsWith works here only because GetStanzaIndex keeps the trailing ']'. Compare ".1]" with
      // ".11]": the first does not match the second, but a bare ".1" would match ".11".
      return (isCameraStanza() && _keyword.EndsWith( aiCameraStanzaIndex ));
    }

    /// <summary>
    /// Determine if we are at the end of the camera definition group of settings.
    /// </summary>
    /// <returns></returns>
    public bool isEndOfStanza()
    {
      // The CycleHidden key is treated as the last line of a camera definition. A stanza that has
      // no CycleHidden line never reports its end.
      return _keyword.StartsWith( END_OF_CAMERA_KEY );
    }

    /// <summary>
    /// Create a HotKeySelect line for a cfg text file.
    /// </summary>
    /// <param name="hotKeySelect"></param>
    public static string CreateHotKeySelect( string hotKeySelect )
    {
      // The value is written exactly as given, with no spaces around '='. This matches the trimmed
      // form the parser reads back.
      string line = string.Format("{0}={1}", HOT_KEY_SELECT_KEY, hotKeySelect);
      return line;
    }
  }

  /// <summary>
  /// Class to migrate STB Client settings from V4 to V5.
  /// Settings are copied from the STB V4 application data folder to the V5 application data folder.
  /// 
  /// </summary>
  public class StbClientV4toV5SettingsDeployer : IDeployableObjects
  {
    /// <summary>
    /// This stays null when the V4 folder is missing. IsDeployable and
    /// DoDeploymentTargetsAlreadyExist use the null to tell "no folder" apart from "no files".
    /// </summary>
    private string[] _settingsFilePaths;
    private string _v4AppDataPath;

    /// <summary>
    /// Create the deployer object.  You can call this object entirely from within this module.
    /// There is no need to involve any button presses or any other externally-initiated actions.
    /// 
    /// After creation, call IsDeployable() to confirm that migration can proceed (i.e. to find the
    /// V4 application data folder); then call Deploy() to start the migration process.
    /// Each file found in the V4 folder will be copied to the V5
    /// application data folder.
    /// </summary>
    public StbClientV4toV5SettingsDeployer()
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.StbClientV4toV5SettingsDeployer.ctor" );

      // The folder is scanned only once, here in the constructor. Files added or removed
      // afterwards are not seen by Deploy.
      _v4AppDataPath = FileHelper.GetStbClientSettingsV4AppDataPath();
      if (!Directory.Exists( _v4AppDataPath ))
      {
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< PELRENIX.STB.Deployer.StbClientV4toV5SettingsDeployer.ctor Folder {0} not found.", _v4AppDataPath );
        return;
      }

      // By default, we are going to use all the files in the STB v4 app data folder, and
      // copy them to the STB v5 settings folder.
      _settingsFilePaths = Directory.GetFiles( _v4AppDataPath, "*.txt", SearchOption.TopDirectoryOnly );
      if (TraceLogEx.traceSwitch.TraceVerbose)
      {
        foreach (string path in _settingsFilePaths)
        {
          TraceLogEx.Write( "PELRENIX.STB.Deployer.StbClientV4toV5SettingsDeployer Settings File: {0}", path );
        }
      }
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< PELRENIX.STB.Deployer.StbClientV4toV5SettingsDeployer.ctor" );
    }

    /// <summary>
    /// Copy the STB V4 settings files in the V4 application data folder to the STB V5
    /// application data folder.
    /// </summary>
    /// <param name="errorMsg"></param>
    /// <returns></returns>
    public bool Deploy( ref string errorMsg )
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.StbClientV4toV5SettingsDeployer.Deploy" );

      // Deploy checks again here, so callers that skip IsDeployable still cannot dereference a
      // null _settingsFilePaths.
      if (!IsDeployable( ref errorMsg ))
      {
        errorMsg = "Not Deployable: " + errorMsg;
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< StbClientV5toV5SettingsDeployer.Deploy FAILED: {0}", errorMsg );
        return false;
      }

      // Copying stops at the first failure. Files copied before it stay in the V5 folder, and the
      // rest are not attempted.
      foreach (string settingsFilePath in _settingsFilePaths)
      {
        Result result = MigrateFile( settingsFilePath );
        if (result.success)
        {
          if (TraceLogEx.traceSwitch.TraceInfo) TraceLogEx.Write( "StbClientV4toV5SettingsDeployer.Deploy: {0}", result.statusMsg );
        }
        else
        {
          if (TraceLogEx.traceSwitch.TraceInfo) TraceLogEx.Write( "< StbClientV4toV5SettingsDeployer.Deploy FAILED: {0}", result.statusMsg );
          errorMsg = result.statusMsg;
          return false;
        }
      }
      // If we get here, all copies were successful...
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< StbClientV4toV5SettingsDeployer.Deploy Complete." );
      return true;
    }

    private Result MigrateFile( string sourceFilePath )
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "> StbClientV4toV5SettingsDeployer SourceFilePath: {0}", sourceFilePath );

      string filename = Path.GetFileName( sourceFilePath );
      // The target name is the same as the source file name. Whether the V5 folder is created
      // depends on the true argument given to FileHelper.
      string targetFilePath = FileHelper.Instance.GetStbFamilyAppDataFilePath( filename, FileHelper.StbFamilyAppDataFolders.NoSubfolders, true );

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "StbClientV4toV5SettingsDeployer Copying {0} to {1}", sourceFilePath, targetFilePath );
      try
      {
        // The copy overwrites an existing V5 file with the same name. Callers can check
        // DoDeploymentTargetsAlreadyExist first if existing settings must be kept.
        File.Copy( sourceFilePath, targetFilePath, true );
      }
      catch (Exception ex)
      {
        string statusMsg = String.Format( "Failed to copy {0} to {1}\n\nException:\n{2}",
                                           sourceFilePath,
                                           targetFilePath,
                                           ExceptionHandler.FormatException(ex)
                                        );
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< StbClientV4toV5SettingsDeployer Copy Failed: {0}", statusMsg );
        return new Result( false, statusMsg );
      }

      string successMsg = String.Format( "Copied {0} to {1}", sourceFilePath, targetFilePath );
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< StbClientV4toV5SettingsDeployer Copy Complete." );

      return new Result( true, successMsg );

    }

    #region IDeployableObjects Members

    /// <summary>
    /// Passing true to Obsolete makes any compile-time call through this class an error. Calls made
    /// through the interface still compile.
    /// </summary>
    [Obsolete( "Interface method cannot be implemented for this class.", true )]
    public DeployableObjects.Tristate IsCorrectVersion()
    {
      return DeployableObjects.Tristate.Unknown;
    }

    private const string APP_DATA_NOT_FOUND = "The STB V4 Client Application Data Folder '{0}' could not be found.  Perhaps STB V4 for Prepar3D-V4 isn't installed on this computer?";
      
    public bool IsDeployable( ref string errorMsg )
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.IsDeployable()" );

      // A null list means the constructor did not find the V4 folder.
      if (_settingsFilePaths == null)
      {
        errorMsg = String.Format( APP_DATA_NOT_FOUND, _v4AppDataPath );
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< PELRENIX.STB.Deployer.IsDeployable() FALSE {0}", errorMsg );
        return false;
      }

      // check that at least one settings file appears in the V4 app data path...
      foreach (string settingsFilePath in _settingsFilePaths)
      {
        // The paths came from a directory listing, but a file may have been removed since the
        // constructor ran. One file that still exists is enough to proceed.
        if (File.Exists( settingsFilePath ))
        {
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< PELRENIX.STB.Deployer.IsDeployable() TRUE, found {0}", settingsFilePath );
          return true;
        }
      }
      errorMsg = String.Format( "No configuration files suitable for migrating where found in the STB V4 Client Application Data Folder: {0}", _v4AppDataPath );
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< PELRENIX.STB.Deployer.IsDeployable() FALSE {0}", errorMsg );
      return false;
    }

    [Obsolete( "Interface method cannot be implemented for this class.", true )]
    public bool IsDeployed()
    {
      throw new NotSupportedException( "Interface method cannot be implemented for this class." );
    }

    [Obsolete( "Interface method cannot be implemented for this class.", true )]
    public void Remove()
    {
      throw new NotSupportedException( "Interface method cannot be implemented for this class." );
    }

    /// <summary>
    /// Whether the class requires elevation due to it operating with Windows system files
    /// only accessible when the application is running with Administrator privilege.
    /// </summary>
    /// <returns></returns>
    public bool requiresElevation()
    {
      return false;
    }

    public bool DoDeploymentTargetsAlreadyExist()
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.DoDeploymentTargetsAlreadyExist()" );

      // With no source folder there is nothing that could be overwritten.
      if (_settingsFilePaths == null)
      {
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< DoDeploymentTargetsAlreadyExist() FALSE, no source settings file folder." );
        return false;
      }
      foreach (string settingsFilePath in _settingsFilePaths)
      {
        string filename = Path.GetFileName( settingsFilePath );
        string targetFilePath = FileHelper.Instance.GetStbFamilyAppDataFilePath( filename, FileHelper.StbFamilyAppDataFolders.NoSubfolders, true );
        // A single matching file in the V5 folder is enough to report true. This returns true even
        // if the other targets are missing.
        if (File.Exists( targetFilePath ))
        {
          if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< DoDeploymentTargetsAlreadyExist() True, target for {0} already exists.", filename );
          return true;
        }
      }
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write( "< DoDeploymentTargetsAlreadyExist() FALSE, target files do not exist." );
      return false;
    }

    public bool RemovalMayAffectOthers()
    {
      return false;
    }

    #endregion

    public bool isRemovable( ref string errorMsg )
    {
      // The copy keeps no record of what it replaced, so there is nothing to restore.
      errorMsg = "Once migrated, settings files cannot be regressed.";
      return false;
    }
  }
}
