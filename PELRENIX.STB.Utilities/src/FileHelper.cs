using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

using PELRENIX.STB.Simulator.Names;

using TraceLogEx = PELRENIX.STB.Messages.TraceLogEx;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Paths of the STB family's own files (per-user application data, shared program data and
    /// documents) plus the simulator-specific half that a derived class supplies (P3dFileHelper).
    /// The instance for the running simulator is vended once by FileHelperFactory.
    ///
    /// Layout of the STB family folders (one root per application and simulator version, the same
    /// names the registry keys use):
    ///   &lt;AppData&gt;\PelroRo\STB\P3DV5\            client (TrafficBoard)
    ///   &lt;AppData&gt;\PelroRo\STB-DS\P3DV5\         data server
    ///   &lt;root&gt;\NLS, Data, Spot, Trace, FlightPlanBgls   subfolders
    ///   &lt;ProgramData&gt;\PelroRo\&lt;app&gt;\P3DV5\Database   compiled airport and schedule data
    /// </summary>
    public abstract class FileHelper
    {
        #region Enums

        /// <summary>
        /// Simulator files under the per-user application data folder of the simulator.
        /// </summary>
        public enum SIM_APP_DATA_FILES { SimulatorConfig, CameraConfig, AddonsConfig };

        /// <summary>
        /// Simulator files under the shared program data folder of the simulator.
        /// </summary>
        public enum SIM_PROG_DATA_FILES { AddonsConfig };

        /// <summary>
        /// The STB family folders, one member per folder on disk.
        /// </summary>
        public enum StbFamilyAppDataFolders
        {
            /// <summary>The running application's root folder itself.</summary>
            NoSubfolders,
            /// <summary>National language data files (airlines, state translations, headings).</summary>
            NlsData,
            /// <summary>Aircraft data.</summary>
            DATA,
            /// <summary>Aircraft make and model look-up.</summary>
            SPOT,
            /// <summary>Compiler trace and error reports.</summary>
            TRACE,
            /// <summary>Reports written per traffic BGL.</summary>
            FlightPlanBgls,
            /// <summary>The compiled airport and schedule database, under the shared program data folder.</summary>
            CommonCompanyApplicationData_CompileReleaseData,
            /// <summary>The V4 client's root folder (the target of the V3 settings migration).</summary>
            STBv4
        };

        #endregion

        #region Constants

        private const string COMPANY_FOLDER = "PelroRo";
        private const string STB_CLIENT_FOLDER = "STB";
        private const string STB_DATA_SERVER_FOLDER = "STB-DS";
        private const string SIMCONNECT_CFG = "SimConnect.cfg";
        private const string NON_TRAFFIC_FILE_LIST = "NonTrafficFiles.txt";
        private const string LAST_RUN_FILE = "LastRun.txt";
        private const string UT2_FOLDER = "UT2";
        private const string UT2_RUNTIME_FILE = "UltimateTraffic2.exe";

        /// <summary>
        /// Image types tried, in this order, by FindImageFile.
        /// </summary>
        private static readonly string[] IMAGE_EXTENSIONS = { ".bmp", ".png", ".jpg", ".gif" };

        #endregion

        #region Fields

        private static FileHelper _instance = null;
        private static readonly object _instanceLock = new object();

        private string _simInstallPath = null;
        private bool _simInstallPathRead = false;

        #endregion

        #region Singleton

        /// <summary>
        /// The helper for the simulator the build targets, vended on first use.
        /// </summary>
        public static FileHelper Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                        _instance = FileHelperFactory.Vend();
                    return _instance;
                }
            }
        }

        #endregion

        #region Simulator specific paths (derived class)

        public abstract string GetSimAppDataFilePath(SIM_APP_DATA_FILES file);
        public abstract string GetSimProgDataFilePath(SIM_PROG_DATA_FILES file);
        public abstract string GetSceneryLibraryConfigFilePath();
        public abstract string GetSimAppDataFolder();
        protected abstract string GetSimInstallPathFromRegistry();
        public abstract string GetSimConfigFilePath();
        public abstract string GetSimDocumentsStbPath();
        public abstract string GetSimDocumentsAddOnsPath();
        public abstract string GetSimDocumentsFilesPath();

        /// <summary>
        /// The install path is read from the registry once; null when the simulator is not
        /// installed (no key or value).
        /// </summary>
        public string GetSimInstallPath()
        {
            if (!_simInstallPathRead)
            {
                _simInstallPath = GetSimInstallPathFromRegistry();
                _simInstallPathRead = true;
            }
            return _simInstallPath;
        }

        public bool IsSimInstalled()
        {
            string path = GetSimInstallPath();
            bool installed = !string.IsNullOrWhiteSpace(path) && Directory.Exists(path);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FileHelper.IsSimInstalled(): {0} ({1})", installed, path);
            return installed;
        }

        /// <summary>
        /// A file in the simulator's install folder (where Make Runways writes r5.csv, g5.csv and
        /// runways.xml); null when the install path is unknown.
        /// </summary>
        public string GetSimFile(string fileName)
        {
            string simPath = GetSimInstallPath();
            if (simPath == null)
                return null;
            return Path.Combine(simPath, fileName);
        }

        /// <summary>
        /// Expands environment variables, and makes a relative path (as the scenery and SimObjects
        /// configuration files hold them) relative to the simulator's install folder.
        /// </summary>
        public string ExpandPath(string path)
        {
            string expanded = Environment.ExpandEnvironmentVariables(path);
            if (!Path.IsPathRooted(expanded))
            {
                string simPath = GetSimInstallPath();
                if (simPath != null)
                    expanded = Path.Combine(simPath, expanded);
            }
            return expanded;
        }

        #endregion

        #region Root paths

        /// <summary>
        /// The per-user application data root, always ending in a separator.
        /// </summary>
        public static string GetAppDataRootPath()
        {
            return AddSeparator(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
        }

        /// <summary>
        /// The machine-wide (shared) application data root.
        /// </summary>
        public static string GetSharedAppDataRootPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        private static string AddSeparator(string path)
        {
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return path;
            return path + Path.DirectorySeparatorChar;
        }

        private static string GetApplicationFolder(ApplicationType app)
        {
            return app == ApplicationType.StbDataServer ? STB_DATA_SERVER_FOLDER : STB_CLIENT_FOLDER;
        }

        /// <summary>
        /// &lt;root&gt;\PelroRo\&lt;STB|STB-DS&gt;\&lt;simulator&gt;, e.g. ...\PelroRo\STB\P3DV5.
        /// </summary>
        private static string GetStbRootAppDataFolder(string root, ApplicationType app, string simulator)
        {
            return Path.Combine(Path.Combine(Path.Combine(root, COMPANY_FOLDER), GetApplicationFolder(app)), simulator);
        }

        private static string GetStbRootAppDataFolder(ApplicationType app)
        {
            return GetStbRootAppDataFolder(GetAppDataRootPath(), app, FlightSimulator.GetSimulator().ToString());
        }

        /// <summary>
        /// The client's folder of STB V3 (the Prepar3D v3 build), the source of the V3 to V4
        /// settings migration.
        /// </summary>
        public static string GetStbClientV3AppDataPath()
        {
            return GetStbRootAppDataFolder(GetAppDataRootPath(), ApplicationType.TrafficBoard, FlightSimulator.SIMULATOR_TYPE.P3DV3.ToString());
        }

        /// <summary>
        /// The client's folder of STB V4 (the Prepar3D v4 build), the source of the V4 to V5
        /// settings migration.
        /// </summary>
        public static string GetStbClientSettingsV4AppDataPath()
        {
            return GetStbRootAppDataFolder(GetAppDataRootPath(), ApplicationType.TrafficBoard, FlightSimulator.SIMULATOR_TYPE.P3DV4.ToString());
        }

        /// <summary>
        /// The UT2 (obsolete) application data folder, ending in a separator.
        /// </summary>
        public static string GetUt2AppDataFolder()
        {
            return AddSeparator(Path.Combine(GetAppDataRootPath(), UT2_FOLDER));
        }

        #endregion

        #region STB family files

        /// <summary>
        /// A file in the running application's root folder.
        /// </summary>
        public string GetStbFamilyAppDataFilePath(string fileName)
        {
            return GetStbFamilyAppDataFilePath(fileName, StbFamilyAppDataFolders.NoSubfolders, false);
        }

        /// <summary>
        /// A file in one of the STB family folders. The folder is created when missing. For reading
        /// (forWrite false), a file that is not yet in the folder but is shipped beside the program
        /// (in a subfolder of the same name, or in the program folder) is read from there instead.
        /// </summary>
        public string GetStbFamilyAppDataFilePath(string fileName, StbFamilyAppDataFolders folder, bool forWrite)
        {
            string folderPath = GetStbFamilyAppDataFolder(folder);
            Directory.CreateDirectory(folderPath);
            string path = Path.Combine(folderPath, fileName);

            if (!forWrite && fileName.IndexOfAny(new char[] { '*', '?' }) < 0 && !File.Exists(path))
            {
                string programFolder = AppDomain.CurrentDomain.BaseDirectory;
                string shipped = Path.Combine(Path.Combine(programFolder, GetSubfolderName(folder) ?? string.Empty), fileName);
                if (File.Exists(shipped))
                    path = shipped;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FileHelper.GetStbFamilyAppDataFilePath({0}, {1}, {2}): {3}", fileName, folder, forWrite, path);
            return path;
        }

        private static string GetSubfolderName(StbFamilyAppDataFolders folder)
        {
            switch (folder)
            {
                case StbFamilyAppDataFolders.NlsData: return "NLS";
                case StbFamilyAppDataFolders.DATA: return "Data";
                case StbFamilyAppDataFolders.SPOT: return "Spot";
                case StbFamilyAppDataFolders.TRACE: return "Trace";
                case StbFamilyAppDataFolders.FlightPlanBgls: return "FlightPlanBgls";
                case StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData: return "Database";
                default: return null;
            }
        }

        private static string GetStbFamilyAppDataFolder(StbFamilyAppDataFolders folder)
        {
            ApplicationType app = StbFamilyAppType.GetAppTypeFromRunTime();
            switch (folder)
            {
                case StbFamilyAppDataFolders.STBv4:
                    return GetStbClientSettingsV4AppDataPath();
                case StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData:
                    return Path.Combine(GetStbRootAppDataFolder(GetSharedAppDataRootPath(), app, FlightSimulator.GetSimulator().ToString()), GetSubfolderName(folder));
                case StbFamilyAppDataFolders.NoSubfolders:
                    return GetStbRootAppDataFolder(app);
                default:
                    return Path.Combine(GetStbRootAppDataFolder(app), GetSubfolderName(folder));
            }
        }

        /// <summary>
        /// Deletes the files matching the pattern in the running application's folders.
        /// </summary>
        public void DeleteStbFamilyAppDataFiles(string searchPattern)
        {
            string root = GetStbRootAppDataFolder(StbFamilyAppType.GetAppTypeFromRunTime());
            if (!Directory.Exists(root))
                return;
            foreach (string file in Directory.GetFiles(root, searchPattern, SearchOption.AllDirectories))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FileHelper.DeleteStbFamilyAppDataFiles(): Deleting {0}", file);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Asks the user, then deletes the application's root folder (settings, NLS data and
        /// reports). Returns false when the user keeps it or there is nothing to delete.
        /// </summary>
        public bool DeleteStbRootAppDataFolder(ApplicationType app, IWin32Window owner)
        {
            string root = GetStbRootAppDataFolder(app);
            if (!Directory.Exists(root))
                return false;

            string question = string.Format("Delete the {0} application data folder '{1}', with its settings and reports?", app, root);
            if (MessageBox.Show(owner, question, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;

            Directory.Delete(root, true);
            return true;
        }

        /// <summary>
        /// The list of BGL files found earlier to hold no traffic, one path per line; empty when
        /// there is none yet.
        /// </summary>
        public List<string> LoadNonTrafficFileList()
        {
            string path = GetStbFamilyAppDataFilePath(NON_TRAFFIC_FILE_LIST, StbFamilyAppDataFolders.NoSubfolders, true);
            List<string> files = new List<string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                    if (!string.IsNullOrWhiteSpace(line))
                        files.Add(line.Trim());
            }
            return files;
        }

        public void SaveNonTrafficFileList(List<string> files)
        {
            string path = GetStbFamilyAppDataFilePath(NON_TRAFFIC_FILE_LIST, StbFamilyAppDataFolders.NoSubfolders, true);
            File.WriteAllLines(path, files.ToArray());
        }

        /// <summary>
        /// Records the program, its version and the time of this start in the application's root
        /// folder.
        /// </summary>
        public void SetLastRunData()
        {
            string path = GetStbFamilyAppDataFilePath(LAST_RUN_FILE, StbFamilyAppDataFolders.NoSubfolders, true);
            File.WriteAllText(path, string.Format("{0} {1} {2:u}{3}", Application.ProductName, Application.ProductVersion, DateTime.Now, Environment.NewLine));
        }

        /// <summary>
        /// A backup name beside the configuration file, stamped with the current time so an
        /// earlier backup is never overwritten, e.g. Cameras.cfg.20240131-101500.bak.
        /// </summary>
        public string MakeConfigFileBackupPath(string configFilePath)
        {
            return string.Format("{0}.{1:yyyyMMdd-HHmmss}.bak", configFilePath, DateTime.Now);
        }

        /// <summary>
        /// A file in the STB folder of the simulator's documents folder; the folder is created
        /// when asked.
        /// </summary>
        public static string GetMyDocumentsStbPath(string fileName, bool createFolder)
        {
            string folder = Instance.GetSimDocumentsStbPath();
            if (createFolder)
                Directory.CreateDirectory(folder);
            return Path.Combine(folder, fileName);
        }

        #endregion

        #region SimConnect configuration

        /// <summary>
        /// The SimConnect.cfg that every SimConnect client of this user reads.
        /// </summary>
        public static string GetGlobalSimConnectPath()
        {
            return Path.Combine(GetAppDataRootPath(), SIMCONNECT_CFG);
        }

        /// <summary>
        /// The SimConnect.cfg in use: the user's, else the older shared one. A file means the
        /// simulator runs on another computer; null means it runs on this one.
        /// </summary>
        public static string FindSimConnect()
        {
            string[] candidates = { GetGlobalSimConnectPath(), Path.Combine(GetSharedAppDataRootPath(), SIMCONNECT_CFG) };
            foreach (string candidate in candidates)
            {
                if (File.Exists(candidate))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FileHelper.FindSimConnect(): Found {0}", candidate);
                    return candidate;
                }
            }
            return null;
        }

        #endregion

        #region UT2 (obsolete)

        public string getUt2SimFile(string fileName)
        {
            string simPath = GetSimInstallPath();
            if (simPath == null)
                return null;
            return Path.Combine(Path.Combine(simPath, UT2_FOLDER), fileName);
        }

        public bool isUt2RuntimeInstalled()
        {
            string runtime = getUt2SimFile(UT2_RUNTIME_FILE);
            return runtime != null && File.Exists(runtime);
        }

        #endregion

        #region General file helpers

        /// <summary>
        /// The first image named basePath plus one of the known extensions, or null. An invalid
        /// path throws ArgumentException.
        /// </summary>
        public static string FindImageFile(string basePath)
        {
            string fullBase = Path.GetFullPath(basePath);
            foreach (string extension in IMAGE_EXTENSIONS)
            {
                string candidate = fullBase + extension;
                if (File.Exists(candidate))
                    return candidate;
            }
            return null;
        }

        /// <summary>
        /// Copies a folder's files (and, when recursive, its subfolders) into another folder,
        /// creating it.
        /// </summary>
        public static void CopyDirectoryEx(string sourceFolder, string targetFolder, bool recursive, bool overwrite)
        {
            Directory.CreateDirectory(targetFolder);
            foreach (string file in Directory.GetFiles(sourceFolder))
                File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)), overwrite);

            if (recursive)
            {
                foreach (string folder in Directory.GetDirectories(sourceFolder))
                    CopyDirectoryEx(folder, Path.Combine(targetFolder, Path.GetFileName(folder)), recursive, overwrite);
            }
        }

        public static byte[] Serialise(object o)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, o);
                return stream.ToArray();
            }
        }

        public static object Deserialise(byte[] bytes)
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                return new BinaryFormatter().Deserialize(stream);
            }
        }

        /// <summary>
        /// Self-test run from the client's unit-test menu: null on success, else the failure.
        /// </summary>
        public static string UnitTest()
        {
            if (!GetAppDataRootPath().EndsWith(Path.DirectorySeparatorChar.ToString()))
                return "FileHelper.UnitTest(): The application data root does not end in a separator.";

            string path = Instance.GetStbFamilyAppDataFilePath("UnitTest.txt", StbFamilyAppDataFolders.TRACE, true);
            if (Path.GetFileName(path) != "UnitTest.txt" || !Directory.Exists(Path.GetDirectoryName(path)))
                return "FileHelper.UnitTest(): Unexpected STB family file path " + path;

            object back = Deserialise(Serialise("UnitTest"));
            if (!"UnitTest".Equals(back))
                return "FileHelper.UnitTest(): Serialise/Deserialise did not give the same value back.";

            return null;
        }

        #endregion

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
