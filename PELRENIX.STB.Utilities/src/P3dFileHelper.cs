/*
 * Resolves Prepar3D file and folder locations by joining FileHelper's root paths with the version
 * token from P3DSimUtilsSingleton. Three folder families are used: the per-user application data
 * folder for Prepar3D.cfg, Cameras.cfg and add-ons.cfg; the shared program data folder for
 * add-ons, scenery and sim-object configs; and the user's Documents folder for the "Files" and
 * "Add-ons" folders. The install path comes from HKEY_LOCAL_MACHINE under the version's 64-bit
 * key. Every method goes through the singleton, so the first call triggers the factory, and that
 * fails for any simulator that is not Prepar3D.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;

using FlightSimulator = PELRENIX.STB.Simulator.Names.FlightSimulator;
using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx; 

namespace PELRENIX.STB.Utilities
{
    public class P3dFileHelper : FileHelper
    {
        /// <summary>
        /// This is a registry value name, not a subkey, and GetSimInstallPathFromRegistry reads it
        /// from the version's install key.
        /// </summary>
        private const string P3D_Install_SubKey = "SetupPath";
        private const string SimManufacturer = "Lockheed Martin";
        private const string SIMULATOR_CONFIG_FILE = "Prepar3D.cfg";
        private const string CAMERA_CONFIG_FILE = "Cameras.cfg";
        private const string ADDONS_CONFIG_FILE = "add-ons.cfg";

        /// <summary>
        /// The folder is worked out before the switch, so an unrecognised enum value still computes
        /// it and then throws.
        /// </summary>
        public override string GetSimAppDataFilePath(SIM_APP_DATA_FILES file)
        {
            string simAppDataFolder = GetSimAppDataFolder();
            switch (file)
            {
                case SIM_APP_DATA_FILES.SimulatorConfig:
                    return Path.Combine(simAppDataFolder, SIMULATOR_CONFIG_FILE);
                case SIM_APP_DATA_FILES.CameraConfig:
                    return Path.Combine(simAppDataFolder, CAMERA_CONFIG_FILE);
                case SIM_APP_DATA_FILES.AddonsConfig:
                    return Path.Combine(simAppDataFolder, ADDONS_CONFIG_FILE);
                default:
                    throw new InvalidOperationException("P3dFileHelper.GetSimAppDataFilePath: unrecognised simulator file " + file);
            }
        }

        public override string GetSimProgDataFilePath(SIM_PROG_DATA_FILES file)
        {            
            string simProgDataFolder = GetSimProgramDataFolder();
            switch (file)
            {
                case SIM_PROG_DATA_FILES.AddonsConfig:
                    return Path.Combine(simProgDataFolder, ADDONS_CONFIG_FILE);
                default:
                    throw new InvalidOperationException("P3dFileHelper.GetSimProgDataFilePath: unrecognised simulator file " + file);
            }
        }

        /// <summary>
        /// For the v4 utilities this gives the shared root, then Lockheed Martin, then Prepar3D V4,
        /// joined by Path.Combine.
        /// </summary>
        private string GetSimProgramDataFolder()
        {
            IP3DSimUtils simVersionUtils = P3DSimUtilsSingleton.Instance;

            string foldername = Path.Combine(FileHelper.GetSharedAppDataRootPath(), SimManufacturer);
            foldername = Path.Combine(foldername, simVersionUtils.GetSimSpecificFileToken());

            return foldername;
        }

        /// <summary>
        /// The folder is built again when NewScenery.cfg is absent. The Scenery.cfg path is
        /// returned without checking that the file exists.
        /// </summary>
        public override string GetSceneryLibraryConfigFilePath()
        {
            // NewScenery.cfg, when present, has priority over the original scenery config file.
            string newSceneryLibraryPath = Path.Combine(GetSimProgramDataFolder(), "NewScenery.cfg");
            if (File.Exists(newSceneryLibraryPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("GetSceneryLibraryConfigFilePath() Returning New Scenery Path: {0}", newSceneryLibraryPath);

                return newSceneryLibraryPath;
            }
            else
            {
                string sceneryLibraryPath = Path.Combine(GetSimProgramDataFolder(), "Scenery.cfg");
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("GetSceneryLibraryConfigFilePath() Returning Scenery Path: {0}", sceneryLibraryPath);

                return sceneryLibraryPath;
            }
        }

        public string GetSimObjectsCfgPath()
        {
            string path = Path.Combine(GetSimProgramDataFolder(), "simobjects.cfg");
            return path;
        }

        /// <summary>
        /// This uses string.Format with no separator after the root, unlike the Path.Combine
        /// methods, so the root must already end in a backslash. For example, a root of X\ with
        /// token Prepar3D V5 gives X\Lockheed Martin\Prepar3D V5.
        /// </summary>
        public override string GetSimAppDataFolder()
        {
            IP3DSimUtils simVer = P3DSimUtilsSingleton.Instance;
            string simAppDataFolder = string.Format(@"{0}Lockheed Martin\{1}",
                                                     FileHelper.GetAppDataRootPath(),
                                                     simVer.GetSimSpecificFileToken());
            return simAppDataFolder;
        }

        /// <summary>
        /// Only the 64-bit key is tried; Get32BitInstallPathKey is never consulted here. The method
        /// returns null when either the key or the SetupPath value is missing.
        /// </summary>
        protected override string GetSimInstallPathFromRegistry()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> P3DFileHelper.GetSimInstallPathFromRegistry()");

            IP3DSimUtils simVer = P3DSimUtilsSingleton.Instance;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("P3DFileHelper.GetSimInstallPathFromRegistry(): Trying {0}", simVer.Get64BitInstallPathKey());

            string localMachSetupPath = null;
            RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(simVer.Get64BitInstallPathKey());
            if (localMachineKey != null)
                localMachSetupPath = StbFamilyRegistry.GetRegistryValue(localMachineKey, P3D_Install_SubKey);

            if (localMachSetupPath == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3DFileHelper.GetSimInstallPathFromRegistry(): Unable to obtain a path from the registry.  Returning null.");                
                return null;
            }

            // GetRegistryValue has already stripped NUL characters; this also removes leading and
            // trailing whitespace.
            localMachSetupPath = localMachSetupPath.Trim();

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< P3dFileHelper.GetSimInstallPathFromRegistry(): Returning path {0}.", localMachSetupPath);

            return localMachSetupPath;
        }

        /// <summary>
        /// Gives the same result as GetSimAppDataFilePath(SIM_APP_DATA_FILES.SimulatorConfig).
        /// </summary>
        public override string GetSimConfigFilePath()
        {
            string simAppDataFolder = GetSimAppDataFolder();
            string configFile = Path.Combine(simAppDataFolder, SIMULATOR_CONFIG_FILE);
            return configFile;
        }

        /// <summary>
        /// Puts an STB folder inside the Documents "Files" folder built by
        /// GetSimDocumentsFilesPath.
        /// </summary>
        public override string GetSimDocumentsStbPath()
        {            
            string docsFilesFolderPath = GetSimDocumentsFilesPath();
            string stbFolder = Path.Combine(docsFilesFolderPath, "STB");
            return stbFolder;
        }

        public override string GetSimDocumentsAddOnsPath()
        {
            IP3DSimUtils simVer = P3DSimUtilsSingleton.Instance;
            // SpecialFolder.Personal is the user's Documents folder. For example, token Prepar3D
            // V4 gives Documents\Prepar3D V4 Add-ons.
            string rootDocsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string addOnFolder = Path.Combine(rootDocsPath, simVer.GetSimSpecificFileToken() + " Add-ons");
            return addOnFolder;
        }

        public override string GetSimDocumentsFilesPath()
        {                        
            IP3DSimUtils simVer = P3DSimUtilsSingleton.Instance;
            string rootDocsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string simFilesFolder = Path.Combine(rootDocsPath, simVer.GetSimSpecificFileToken() + " Files");
            return simFilesFolder;
        }
    }
}
