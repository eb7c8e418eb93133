/*
 * Copies every top-level .txt file from the STB V3 client application data folder into the STBv4
 * family application data folder, overwriting same-named files there. The constructor locates the
 * V3 folder and takes a one-time snapshot of its file list. IsDeployable, Deploy and
 * DoDeploymentTargetsAlreadyExist all read that snapshot, so files added afterwards are not seen.
 * Deploy checks IsDeployable first, then copies each file through MigrateFile and stops at the
 * first failure. Removal, deployed-state and version checks are marked obsolete as compile errors.
 */
using PELRENIX.STB.Messages;
using System;
using System.IO;
using static PELRENIX.STB.Utilities.ExceptionHandler;
using PELRENIX.STB.Utilities;
using static PELRENIX.STB.Utilities.FileHelper;
using static PELRENIX.STB.StandaloneExeConfigurator.StbUacConfigurator;

namespace PELRENIX.STB.Deployer
{
	public class StbClientV3toV4SettingsDeployer : IDeployableObjects
	{
		/// <summary>
		/// Snapshot taken in the constructor. It stays null when the V3 folder is missing, and
		/// IsDeployable and DoDeploymentTargetsAlreadyExist treat null as "no source folder".
		/// </summary>
		string[] _settingsFilePaths;
		string _v3AppDataPath;

		public StbClientV3toV4SettingsDeployer()
		{
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.StbClientV3toV4SettingsDeployer.ctor" );

			_v3AppDataPath = FileHelper.GetStbClientV3AppDataPath();

			if ( !Directory.Exists( _v3AppDataPath ) )
			{
				if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< PELRENIX.STB.Deployer.StbClientV3toV4SettingsDeployer.ctor Folder {0} not found.", _v3AppDataPath );
				// Returning here leaves _settingsFilePaths null rather than an empty array.
				return;
			}

			// Only the folder itself is searched, so .txt files in subfolders are never migrated.
			_settingsFilePaths = Directory.GetFiles( _v3AppDataPath, "*.txt", SearchOption.TopDirectoryOnly );

			if ( TraceLogEx.traceSwitch.TraceVerbose )
			{
				foreach ( string file in _settingsFilePaths )
				{
					TraceLogEx.Write( "PELRENIX.STB.Deployer.StbClientV3toV4SettingsDeployer Settings File: {0}", file );
				}
			}

			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< PELRENIX.STB.Deployer.StbClientV3toV4SettingsDeployer.ctor" );
		}

		public bool Deploy( ref string errorMsg )
		{
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.StbClientV3toV4SettingsDeployer.Deploy" );

			// This guard must come first because the foreach below would throw on a null file
			// list.
			if ( !IsDeployable( ref errorMsg ) )
			{
				errorMsg = $"Not Deployable: " + errorMsg;
				if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< StbClientV3toV4SettingsDeployer.Deploy FAILED: {0}", errorMsg );
				return false;
			}

			// There is no rollback. If the third file fails, the first two copies stay in the V4
			// folder, and errorMsg holds only the failing file's message.
			foreach ( string file in _settingsFilePaths )
			{
				Result copyResult = MigrateFile( file );
				if ( copyResult.success )
				{
					if ( TraceLogEx.traceSwitch.TraceInfo ) TraceLogEx.Write( "StbClientV3toV4SettingsDeployer.Deploy: {0}", copyResult.statusMsg );
					continue;
				}
				else
				{
					if ( TraceLogEx.traceSwitch.TraceInfo ) TraceLogEx.Write( "< StbClientV3toV4SettingsDeployer.Deploy FAILED: {0}", copyResult.statusMsg );
					errorMsg = copyResult.statusMsg;
					return false; // get out
				}
			}

			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< StbClientV3toV4SettingsDeployer.Deploy Complete." );
			return true;
		}

		private Result MigrateFile( string sourceFilePath )
		{
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> StbClientV3toV4SettingsDeployer SourceFilePath: {0}", sourceFilePath );

			var fileName = Path.GetFileName( sourceFilePath );
			// The destination keeps the source file name, so each V3 file maps to exactly one V4
			// path.
			var destFilePath = FileHelper.Instance.GetStbFamilyAppDataFilePath( fileName, StbFamilyAppDataFolders.STBv4, true );

			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "StbClientV3toV4SettingsDeployer Copying {0} to {1}", sourceFilePath, destFilePath );

			try
			{
				// The overwrite flag replaces any existing V4 file of the same name;
				// DoDeploymentTargetsAlreadyExist lets callers detect that beforehand.
				File.Copy( sourceFilePath, destFilePath, true);
			}
			catch ( Exception exception )
			{
				// Any copy exception becomes a failed Result carrying both paths and the formatted
				// exception, so Deploy never sees the exception itself.
				string msg = $"Failed to copy {sourceFilePath} to {destFilePath}\n\nException:\n{ExceptionHandler.FormatException(exception)}";
				if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< StbClientV3toV4SettingsDeployer Copy Failed: {0}", msg );
				return new Result( false, msg );
			}

			var message = $"Copied {sourceFilePath} to {destFilePath}";
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< StbClientV3toV4SettingsDeployer Copy Complete." );
			return new Result( true, message );
		}


		/// <summary>
		/// The error flag makes direct calls on this class fail to compile, but calls through the
		/// interface still run and get Unknown.
		/// </summary>
		[Obsolete( "Interface method cannot be implemented for this class.", true )]
		public DeployableObjects.Tristate IsCorrectVersion()
		{
			return DeployableObjects.Tristate.Unknown;
		}

		public bool IsDeployable( ref string errorMsg )
		{
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.IsDeployable()" );

			if ( _settingsFilePaths == null )
			{
				errorMsg = $"The STB V3 Client Application Data Folder '{_v3AppDataPath}' could not be found.  Perhaps STB V3 for Prepar3D-V3 isn't installed on this computer?";
				if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< PELRENIX.STB.Deployer.IsDeployable() FALSE {0}", errorMsg );
				return false;
			}

			// Returns true on the first listed file that still exists. Files deleted since the
			// constructor ran are skipped here, but Deploy still tries to copy them and then
			// fails.
			foreach ( string file in _settingsFilePaths )
			{
				if ( File.Exists( file ) )
				{
					if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< PELRENIX.STB.Deployer.IsDeployable() TRUE, found {0}", file );
					return true;
				}
			}

			errorMsg = $"No configuration files suitable for migrating where found in the STB V3 Client Application Data Folder: {_v3AppDataPath}";
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< PELRENIX.STB.Deployer.IsDeployable() FALSE {0}", errorMsg );
			return false;
		}

		/// <summary>
		/// Calls through the interface throw NotSupportedException, as Remove does.
		/// </summary>
		[Obsolete("Interface method cannot be implemented for this class.", true)]
		public bool IsDeployed()
		{
			throw new NotSupportedException( "Interface method cannot be implemented for this class." );
		}

		[Obsolete( "Interface method cannot be implemented for this class.", true )]
		public void Remove()
		{
			throw new NotSupportedException( "Interface method cannot be implemented for this class." );
		}

		
		public bool requiresElevation()
		{
			return false;
		}

		/// <summary>
		/// Returns true as soon as any one source file name already exists in the V4 folder,
		/// meaning Deploy would overwrite it. Returns false when the V3 folder was missing or no
		/// names collide.
		/// </summary>
		public bool DoDeploymentTargetsAlreadyExist()
		{
			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.WriteWithThreadId( "> PELRENIX.STB.Deployer.DoDeploymentTargetsAlreadyExist()" );

			if ( _settingsFilePaths == null )
			{
				if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write("< DoDeploymentTargetsAlreadyExist() FALSE, no source settings file folder.");
				return false;
			}

			foreach ( string file in _settingsFilePaths )
			{
				var fileName = Path.GetFileName( file );
				var destFilePath = FileHelper.Instance.GetStbFamilyAppDataFilePath( fileName, StbFamilyAppDataFolders.STBv4, true );

				if ( File.Exists( destFilePath ) )
				{
					if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< DoDeploymentTargetsAlreadyExist() True, target for {0} already exists.", fileName );
					return true;
				}
			}

			if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write("< DoDeploymentTargetsAlreadyExist() FALSE, target files do not exist." );
			return false;
		}

		public bool RemovalMayAffectOthers()
		{
			return false;
		}

		/// <summary>
		/// Always refuses and explains why, consistent with Remove throwing.
		/// </summary>
		public bool isRemovable( ref string errorMsg )
		{
			errorMsg = "Once migrated, settings files cannot be regressed.";
			return false;
		}
	}
}
