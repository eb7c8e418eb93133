using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


using Microsoft.Win32;

using PELRENIX.STB.Deployer;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;


namespace PELRENIX.STB.Deployer
{
    /// <summary>
    /// Deployment handler for the MakeRunways utility.
    /// </summary>
    /// <remarks>
    ///	Change history:
    /// - STB 5.0.2220 (February 2022) Add ability for MakeRwys to read Add-on info.
    /// 
    /// </remarks>
    public class MakeRunwayDeployment : IDeployableObjects
    {

        /// <summary>
        /// Null when the simulator installation path could not be found in the constructor; callers
        /// must check before starting the executable.
        /// </summary>
        public string makeRunwaysExeDeployedPath
        {
            get
            {
                return _makeRunwaysExeDeployedPath;
            }
        }


        //
        // Private members
        //
        private static string MAKE_RUNWAYS_EXE_NAME = "MakeRwys.exe";

        /// <summary>
        /// Relative path, so it is resolved against the process's current directory, not the
        /// executable's folder. Both the timestamp check and the copy depend on the working
        /// directory being the application folder.
        /// </summary>
        private static string MAKE_RUNWAYS_SOURCE_PATH = Path.Combine("Utilities", "MakeRunwaysWithAddonSupport");


        /// <summary>
        /// Both fields stay null together when the simulator path is unknown. Every public check
        /// tests one of them before touching the file system.
        /// </summary>
        string _makeRunwaysExeDeployedPath = null;
        string _makeRunwaysDeployedFolder = null;


        #region "Constructor"

        // ----------------------------------------------------------------
        // Constructor
        // ----------------------------------------------------------------

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MakeRunwayDeployment() 
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysDeployer.ctor()");

            FileHelper fileHelper = FileHelper.Instance;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("MakeRunwayDeployment.ctor(): FileHelperFactory vended type: {0}", fileHelper.ToString());
            
            // May return null. In that case the object is still built but stays undeployable, and
            // the null is reported through IsDeployable instead of an exception.
            _makeRunwaysDeployedFolder = fileHelper.GetSimInstallPath();

            if (_makeRunwaysDeployedFolder == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.ctor() Unable to determine {0} installation path.", FlightSimulator.GetSimulatorName());
            }
            else
            {
                // Strips a trailing separator so the folder string passed to the elevated deployer
                // as a quoted argument doesn't end in a backslash, which would escape the closing
                // quote. For example, "C:\Sim\" becomes "C:\Sim".
                _makeRunwaysDeployedFolder = _makeRunwaysDeployedFolder.TrimEnd(Path.DirectorySeparatorChar);
                _makeRunwaysExeDeployedPath = Path.Combine(_makeRunwaysDeployedFolder, MAKE_RUNWAYS_EXE_NAME);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.ctor(): MakeRwys Deployed Folder '{0}', MakeRwys.exe deployed path '{1}.'", _makeRunwaysDeployedFolder, _makeRunwaysExeDeployedPath);
            }
        }

        #endregion

        #region "IDeployableObjects"

        // ================================================================
        // IDeployableObjects
        // ================================================================


        /// <summary>
        /// Deploy Make Runways executable 'MakeRwys.exe' to the simulator installation folder
        /// if this is not already deployed or is out of date. An information dialog is displayed before the operation.
        /// </summary>
        public bool ManagedDeployment(Form parentHandle)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysDeployment.ManagedDeployment()");

            string errorMsg = null;

            // Checked first so a missing simulator path shows its own message instead of surfacing
            // as a failed copy.
            if (!IsDeployable(ref errorMsg))
            {
                string s = "Unable to install the Make Runways utility (MakeRwys.exe) due to the following error:\n\n" + errorMsg;

				Language.Dialogue(s, Language.MsgSeverity.Error, parentHandle);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.ManagedDeployment: {0}",s);

                return false;
            }


            // Installation is handled before the version check because IsCorrectVersion returns
            // Unknown, not No, for a missing file. Without this branch a missing file would be
            // treated as up to date.
            if (!IsDeployed())
            {
                string s = "Installing MakeRunways in " + FlightSimulator.GetFullSimulatorName();
                // The dialog is modal, so copying only starts after the user closes it. Closing it
                // doesn't cancel the install.
                MakeRunwaysAbout dialog = new MakeRunwaysAbout(s);
                dialog.ShowDialog(parentHandle);
                
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ManagedDeployment: {0}", s);
                if (!Deploy(ref errorMsg))
                {
                    s = "Failed to install the Make Runways utility (MakeRwys.exe) due to the error below. If you are unable to resolve the problem, please contact us at \n\n" + HelpHelper.GetSupportForumUrl() + "\n\n for further assistance.\n\n" + errorMsg;
                    Language.Dialogue(s, Language.MsgSeverity.Error, parentHandle);

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.ManagedDeployment: {0}", s);
                    return false;
                }
                else
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.ManagedDeployment: Complete.");
                    return true;
                }
            }
            else if (IsCorrectVersion() == DeployableObjects.Tristate.No)
            {
                string s = "Updating MakeRunways in " + FlightSimulator.GetFullSimulatorName();
                MakeRunwaysAbout dialog = new MakeRunwaysAbout(s);
                dialog.ShowDialog(parentHandle);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ManagedDeployment: {0}", s);
                if (!Deploy(ref errorMsg))
                {
                    s = "Failed to update the Make Runways utility (MakeRwys.exe) due to the following error:\n" + errorMsg;
					Language.Dialogue(s, Language.MsgSeverity.Error, parentHandle);

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.ManagedDeployment: {0}", s);
                    return false;
                }
                
                return true;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.ManagedDeployment() Already deployed and up to date.");
            return true;
        }



        /// <summary>
        /// Test if MakeRunways utility 'MakeRwys.exe' is already deployed into the simulator installation folder.
        /// </summary>
        public bool IsDeployed()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysDeployment.IsDeployed()");

            // Abort if simInstallPath isn't known
            if (_makeRunwaysDeployedFolder == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.IsDeployed() Uunable to obtain a value for the simulator installation path.");
                return false;
            }

            bool result = File.Exists(_makeRunwaysExeDeployedPath);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployment.IsDeployed() FileExists: {0}", result.ToString());
            return result;
        }


        /// <summary> 
        /// Check whether the currently deployed MakeRunways executable is the latest available version. 
        /// </summary>
        /// <remarks>This version check is performed by checking whether:
        /// <list type="bullet">
        /// <item>the file is deployed,</item>
        /// <item>and the source file is newer than the deployed file.</item>
        /// </list>
        /// </remarks>
        /// <returns> Yes if the deployed file is the latest version, No if it is older than the source, Unknown if the deployed path cannot be determined or the file is not deployed</returns>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            // Unknown is also returned when the file is missing, so callers can't tell "not
            // deployed" from "path unknown" by this result alone.
            if (_makeRunwaysExeDeployedPath == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.Unknown, MakeRwys.exe deployment path cannot be determined.");
                return DeployableObjects.Tristate.Unknown;
            }

            // If the file is not deployed, don't bother with the rest of the tests - this ensures install before age checking
            if (!File.Exists(_makeRunwaysExeDeployedPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.Unknown, MakeRwys.exe does not exist.");
                return DeployableObjects.Tristate.Unknown;
            }

            // Test if the deployed file is the latest version by comparing the date/time stamps.
            string sourceFile = Path.Combine(MAKE_RUNWAYS_SOURCE_PATH, MAKE_RUNWAYS_EXE_NAME);
            // If the source file is missing, GetLastWriteTime returns a fixed early date rather
            // than throwing. The source then never compares as newer, and the deployed copy counts
            // as current.
            long sourceTime = File.GetLastWriteTime(sourceFile).Ticks;
            long destTime = File.GetLastWriteTime(_makeRunwaysExeDeployedPath).Ticks;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("MakeRunwaysDeployer.IsCorrectVersion(): Source ticks {0}, dest ticks {1}", sourceTime, destTime);

            // Only a strictly newer source counts as out of date. Equal timestamps, or a deployed
            // copy newer than the source, both return Yes.
            if (sourceTime > destTime)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.No, Deployed Makerwys is old.");
                return DeployableObjects.Tristate.No;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.IsCorrectVersion(): TriState.Yes, Deployed Makerwys is current.");
            return DeployableObjects.Tristate.Yes;

        }


        /// <summary>
        /// Check that MakeRunways utility is deployable
        /// </summary>
        /// <param name="errorMsg">Returns a description if the method fails</param>
        /// <remarks>
        ///	Change history:
        /// - STB 1.0.2202 (March 2014) Add check that FS installation path is valid.
        /// </remarks>
        public bool IsDeployable(ref String errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysDeployer.IsDeployable()");

            if (_makeRunwaysDeployedFolder == null)
            {
                errorMsg = string.Format("The installation folder for {0} could not be determined.", FlightSimulator.GetSimulatorName());
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.IsDeployable() False, {0}", errorMsg);
                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.IsDeployable() True.");
            return true; 
        }



        /// <summary>
        /// Deploy a copy of the MakeRunways files, including 'MakeRwys.exe', into
        /// the simulator installation folder.
        /// </summary>
        /// <remarks>If access is denied, elevated access is requested through a seperate executable.</remarks>
        public bool Deploy(ref String errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.Deploy() ");


            // Abort if we're not deployable.
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.Deploy() Undeployable: {0}", errorMsg);
                return false;
            }


            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("MakeRunway.Deploy() Copying MakeRwys files() from folder '{0}' to folder '{1}'", MAKE_RUNWAYS_SOURCE_PATH, _makeRunwaysDeployedFolder);
            try
            {
                // Copies the whole source folder, not just the executable, so the tool's companion
                // files are deployed with it.
                FileHelper.CopyDirectoryEx(MAKE_RUNWAYS_SOURCE_PATH, _makeRunwaysDeployedFolder, true, true);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.Deploy() Deployed.");
                return true;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Unauthorised exception while deploying MakeRwys.exe.  Attempting elevated external deployment.  Exception is {0}", ex);
                // The outcome of the external deployer is judged only by whether the executable
                // now exists. If DeployExternally set errorMsg, that message is overwritten below.
                DeployExternally(ref errorMsg);
                // Checks existence only, so an old copy left in place after an update attempt also
                // counts as success.
                if (IsDeployed())
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.Deploy: External deployment complete.");
                    return true;
                }
                errorMsg = "The elevated deployment failed for unknown reasons.";
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.Deploy: Failed in external deployment.");
                return false;
            }
            catch (Exception ex)
            {
                errorMsg = ExceptionHandler.FormatException(ex);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.Deploy() Failed: {0}", errorMsg);
                return false;
            }

        }

        /// <summary>
        /// Deploy the executable by spawning another process
        /// </summary>
        private void DeployExternally(ref String errorMsg) 
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysDeployer.DeployExternally()");

            // Each path is wrapped in quotes so folders containing spaces reach the helper process
            // as single arguments.
            string args = String.Format("\"{0}\" \"{1}\"", MAKE_RUNWAYS_SOURCE_PATH, _makeRunwaysDeployedFolder);
            // The helper executable is named without a folder and is looked up relative to this
            // working directory, the application's own folder.
            string workingDir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DeployExternally() workingDir:'{0}', args:{1}", workingDir, args);

            try
            {
                ProcessStartInfo processInfo = new ProcessStartInfo("STB_MakeRunways_Deployer.exe", args);
                processInfo.WorkingDirectory = workingDir;

                // UseShellExecute must be true for "Verb" to take effect.
                processInfo.UseShellExecute = true;
                // "runas" asks Windows for elevation, which shows the UAC prompt. If the user
                // refuses, Process.Start throws, and the catch below records the message.
                processInfo.Verb = "runas";
                processInfo.CreateNoWindow = false;

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DeployExternally() executable:{0}, workingDir:'{1}', args:{2}", processInfo.FileName, workingDir, args);

                Process process = Process.Start(processInfo);
                // Blocks the calling thread, usually the UI thread, until the helper exits, so the
                // existence check in Deploy sees the finished result.
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                errorMsg = ExceptionHandler.FormatException(ex);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.DeployExternally() Error: {0}", errorMsg);
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysDeployer.DeployExternally() Completed Successfully.");

        }


        /// <summary>
        /// This object can't be removed.
        /// </summary>
        public void Remove()
        {
            // Callers are expected to check isRemovable first, since it always reports false for
            // this object.
            throw new NotImplementedException("MakeRunways cannot be removed becuase other add-ons may be dependent upon it.");
        }


        /// <summary>
        /// Test to see whether MakeRunways is executing.
        /// </summary>
        public static bool IsExecuting()
        {
            // Matched by process name without the ".exe" extension, so any process named MakeRwys
            // counts, wherever it was started from.
            Process[] processList = Process.GetProcessesByName("MakeRwys");
            if (processList.Length == 0) return false; else return true;


        }

        public bool requiresElevation()
        {
            return true;
        }

        /// <summary>
        /// Indicates whether the removal of this object may affect other executables.
        /// </summary>
        public bool RemovalMayAffectOthers()
        {
            return true;
        }


        /// <summary>
        /// Determines whether this object can be removed as requested.
        /// </summary>
        public bool isRemovable(ref string errorMsg)
        {
            // Always refuses removal. The message is what the UI displays next to the disabled
            // button.
            errorMsg = "Other add-ons may depend on the Make Runways utility, and removing it may disrupt those applications.";
            return false;
        }

        #endregion
    }
}
