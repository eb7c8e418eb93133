/*
 * Checks and writes STB settings (hotkey, host and port) into UT2's configuration file, through a
 * Ut2ExeConfigFile that is created on first use and then reused. The Set overloads and SetDefaults
 * stage pending values in fields. Deploy validates those values, writes them, and clears them
 * after a successful write, so a Set call must come before each Deploy. When a write or reset
 * throws UnauthorizedAccessException, and the constructor allowed it, DeployExternally hands a
 * configuration string to UacElevated instead. IsDeployable and IsDeployed read the loaded file
 * and check its path and attributes on disk.
 */
using System;
using System.IO;
using PELRENIX.STB.ExeConfigurator;
using PELRENIX.STB.Messages;
using Names = PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.StandaloneExeConfigurator;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Deployer
{
    public class Ut2Deployer : DeployableObjects, IDeployableObjects
    {
        /// <summary>
        /// Fixed by the constructor. It decides whether an access-denied write falls back to
        /// DeployExternally or, in Deploy, ends with an error message.
        /// </summary>
        private bool _elevateWhenUnauthorised;

        /// <summary>
        /// Loaded lazily by whichever getter or operation runs first, so every later call reads the
        /// same instance.
        /// </summary>
        private Ut2ExeConfigFile _ut2ConfigFile = null;
        /// <summary>
        /// These staged values are waiting for Deploy. Null and -1 mean "not set", and Set(null,
        /// null, -1) restores that state after a write.
        /// </summary>
        private string _hotKeyUpdate = null;
        private string _stbHostUpdate = null;
        private int _transmissionPortUpdate = -1;

        public Ut2Deployer(bool elevateWhenUnauthorised)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< UT2Deployer.ctor(): elevateWhenUnauthorised: {0}", elevateWhenUnauthorised.ToString());
            _elevateWhenUnauthorised = elevateWhenUnauthorised;
        }

        /// <summary>
        /// Looks only for the UT2 app-data folder and does not open the configuration file itself.
        /// </summary>
        public static bool IsInstalled()
        {
            string folderPath = FileHelper.GetUt2AppDataFolder();
            bool installed = Directory.Exists(folderPath);
            return installed;

        }

        public string GetHotKey()
        {
            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();
            return _ut2ConfigFile.transmissionHotKey;
        }

        public string GetStbHost()
        {
            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();
            return _ut2ConfigFile.stbHost;
        }

        public string GetTransmissionPort()
        {
            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();
            // The port is held as a number and returned as text, so 31123 becomes "31123".
            return _ut2ConfigFile.transmissionPort.ToString();
        }

        /// <summary>
        /// Return the deployment state of the UT2 configuration file
        /// </summary>
        /// <returns></returns>
        public Tristate IsCorrectVersion()
        {
            // Returns Unknown unconditionally; no version check is made.
            return Tristate.Unknown;
        }

        /// <summary>
        /// Does UT2 contain the correct configuration for use with STB?
        /// </summary>
        /// <returns>true if yes, otherwise false.</returns>
        public bool IsDeployed()
        {
            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            string errorMsg = null;

            // Deployed requires everything IsDeployable checks, and also that the hotkey and menu
            // are not empty strings.
            if (IsDeployable(ref errorMsg))
            {
                // It's a deployable configuration

                //  But has it been modified?
                if (_ut2ConfigFile.transmissionHotKey == "" ||
                    _ut2ConfigFile.transmissionHotKey == "Missing" ||
                    _ut2ConfigFile.transmissionMenu == "" ||
                    _ut2ConfigFile.transmissionMenu == "Missing")
                {
                    return false;
                }
                else
                    return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Is UT2 deployable?
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> Ut2Deployer.isDeployable");

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            // This check runs first because it needs only the loaded values. The path, existence
            // and read-only checks follow, and the first failure sets errorMsg and returns false.
            if (_ut2ConfigFile.transmissionHotKey == "Missing" || _ut2ConfigFile.transmissionMenu == "Missing")
            {
                // It's missing values - Probably a back level version of UT2
                errorMsg = string.Format("Either the UT2 configuration file {0}.config is missing " +
                        "or is from a back level version of UT2.  You must be at V2.08 or later to use with STB.",
                        "UT2Services.exe");

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.isDeployable False, {0}", errorMsg);
                return false;
            }

            string userAppDataPath = Ut2ExeConfigFile.GetPath();
            // A null path stops the check before File.Exists and FileInfo are given it.
            if (userAppDataPath == null)
            {
                errorMsg = string.Format("The installation folder for {0} cannot be found.", Names.FlightSimulator.GetSimulatorName());
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.isDeployable False, {0}", errorMsg);
                return false;
            }

            if (!File.Exists(userAppDataPath))
            {
                errorMsg = string.Format("The UT2 configuration file {0} cannot be found.", userAppDataPath);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.isDeployable False, {0}", errorMsg);
                return false;
            }

            // Is the configuration file read only?
            FileInfo fileInfo = new FileInfo(userAppDataPath);
            // A file that exists but is marked read only counts as not deployable.
            if (fileInfo.IsReadOnly)
            {
                errorMsg = string.Format("The UT2 configuration file {0} is read only.", userAppDataPath);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.isDeployable False, {0}", errorMsg);
                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.isDeployable True.");

            return true;
        }

        /// <summary>
        /// Deploy the configuration file to UT2.
        /// </summary>
        /// <param name="errorMsg">Contains an error message if false is returned. null on sucess.</param>
        /// <returns>false if unable to create the configuration file,
        /// otherwise true.</returns>
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> Ut2Deployer.Deploy()");

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            // The hotkey is trimmed and required, so "  " becomes "" and is rejected. If no Set
            // call came first, the null hotkey fails here.
            if (_hotKeyUpdate != null) _hotKeyUpdate = _hotKeyUpdate.Trim();
            if (_hotKeyUpdate == null || _hotKeyUpdate == "")
            {
                errorMsg = "A value was not specified for the Start Transmission Hotkey.";
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.Deploy() False, {0}", errorMsg);
                return false;
            }

            // A null host passes through to Update as it is. Only a host that trims to empty is
            // rejected.
            if (_stbHostUpdate != null)
            {
                _stbHostUpdate = _stbHostUpdate.Trim();
                if (_stbHostUpdate == null || _stbHostUpdate == "")
                {
                    errorMsg = "A value was not specified for the STB Client Computer Name.";
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.Deploy() False, {0}", errorMsg);
                    return false;
                }
            }

            // Only the -1 "not set" marker is rejected; 0 and other negative ports pass.
            if (_transmissionPortUpdate == -1)
            {
                errorMsg = "A value was not specified for the STB Client Port Number.";
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.Deploy() False, {0}", errorMsg);
                return false;
            }

            // Go Unelevated first
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.Deploy(): Deploying unelevated hotKey:{0}, simHost:{1}, port:{2}", _hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate);

            try
            {
                _ut2ConfigFile.Update(_hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate);

                // Clearing the staged values after a successful write means a second Deploy with
                // no new Set call fails at the hotkey check.
                Set(null, null, -1);
            }
            catch (UnauthorizedAccessException ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.Deploy() Unauthorised exception:\n {0}", ex.ToString());

                // If permitted by client, apply the configuration elevated.
                if (_elevateWhenUnauthorised) DeployExternally(Action.Deploy);
                else
                {
                    errorMsg = string.Format("Access to the UT2 configuration file was denied: {0}", ex.Message);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.Deploy() False, {0}", errorMsg);
                    return false;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.Deploy() True ");

            // Reached after a refused write only when the elevated helper was run.
            return true;
        }

        /// <summary>
        /// Deploys the configuration file to UT2 using elevation.
        /// </summary>
        /// <param name="action"></param>
        private void DeployExternally(Action action)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> Ut2Deployer.DeployExternally(), action={0}", action.ToString());

            switch (action)
            {
                case Action.Deploy:
                    {
                        // Built from the staged fields, which Deploy has already validated before
                        // reaching this branch.
                        string deployString = Helper.BuildUt2DeploymentString(_hotKeyUpdate, _stbHostUpdate, _transmissionPortUpdate);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.DeployExternally() Deployment parameters: {0}", deployString);
                        UacElevated.ApplyConfiguration(deployString);
                        break;
                    }
                case Action.Remove:
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.DeployExternally() Removing.");
                        // Removal needs no staged values, only a fixed flag string.
                        UacElevated.ApplyConfiguration("UT2_Remove=True");
                        break;
                    }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< Ut2Deployer.DeployExternally()");
        }

        /// <summary>
        /// Stores the values exactly as given, with no defaults applied. Called with (null, null,
        /// -1), it marks all three as not set.
        /// </summary>
        public void Set(string sendToStb, string stbHost, int stbPort)
        {
            _hotKeyUpdate = sendToStb;
            _stbHostUpdate = stbHost;
            _transmissionPortUpdate = stbPort;
        }

        /// <summary>
        /// only the hotkey and stbPort are supplied
        /// </summary>
        /// <param name="sendToStb"></param>
        /// <param name="stbPort"></param>
        public void Set(string sendToStb, int stbPort)
        {
            // Defaults go in first, so the host keeps "localhost" while the hotkey and port are
            // overwritten. For example, Set("ctrl+alt+T", 5000) stages host "localhost".
            SetDefaults();

            _hotKeyUpdate = sendToStb;
            _transmissionPortUpdate = stbPort;
        }

        /// <summary>
        /// only stbPc is supplied
        /// </summary>
        /// <param name="stbPc"></param>
        public void Set(string stbPc)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> Ut2Deployer.Set() stbPc: {0}", stbPc);

            // The defaults supply the hotkey; the host and port are replaced below.
            SetDefaults();

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            // The port is carried over from the current UT2 file unless its host is "anymachine".
            // For example, a file with port 40000 and host "anymachine" stages 31123 alongside
            // stbPc.
            int Ut2Port = _ut2ConfigFile.transmissionPort;
            if (_ut2ConfigFile.stbHost == "anymachine")
            {
                // Set STB port to default
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.Set() Ut2 is set to anymachine, setting port to STB default.");
                Ut2Port = 31123;
            }

            _transmissionPortUpdate = Ut2Port;
            _stbHostUpdate = stbPc;
        }

        /// <summary>
        /// Not values supplied so set to standard/default
        /// </summary>
        public void SetDefaults()
        {
            _hotKeyUpdate = "ctrl+shift+S";
            _stbHostUpdate = "localhost";
            _transmissionPortUpdate = 31123;
        }

        /// <summary>
        /// Remove STB configration from UT2
        /// </summary>
        public void Remove()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> Ut2Deployer.Remove()");

            if (_ut2ConfigFile == null) _ut2ConfigFile = new Ut2ExeConfigFile();

            try
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.Remove(): Unelevated.");

                // Reset is attempted unelevated first; an access denial moves to the elevated path
                // below when that is allowed.
                _ut2ConfigFile.Reset();

                Set(null, null, -1);
            }
            catch (UnauthorizedAccessException ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Ut2Deployer.Remove() Unauthorised exception:\n {0}", ex.ToString());

                // If permitted by client, remove the configuration elevated.
                if (_elevateWhenUnauthorised) DeployExternally(Action.Remove);
            }

            // The staged values are cleared whatever the outcome. A refused reset with no
            // elevation leaves the file unchanged and, since the method returns void, reports
            // nothing to the caller.
            Set(null, null, -1);
        }

        public bool requiresElevation()
        {
            // Reports true in all cases, although Deploy and Remove first try to write without
            // elevation.
            return true;
        }

        public bool RemovalMayAffectOthers()
        {
            return false;
        }

        /// <summary>
        /// Is UT2 always removable.
        /// </summary>
        /// <param name="errorMsg"> </param>
        /// <returns></returns>
        public bool isRemovable(ref string errorMsg)
        {
            // Always returns true and leaves errorMsg untouched.
            return true;
        }



        public enum UT2_DEPLOYMENT_STATE
        {
            NO_VALUE = 0,
            UT2_NOT_INSTALLED,
            NOT_DEPLOYED,
            DEPLOYED
        }
    }
}
