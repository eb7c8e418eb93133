/*
 * Adds a hot key to the AI camera entry of the simulator's global camera configuration file.
 * LoadCfg scans the file into shared state: which of keys 0 to 9 other cameras use, which stanza
 * holds the AI camera, and whether that stanza already has an in-range HotKeySelect. IsDeployable
 * reads that state. Once it passes, Deploy backs up the file, writes a copy with a HotKeySelect
 * line for the first free key inserted into the AI stanza, swaps the copy in, and calls LoadCfg
 * again so the state matches the new file. Every constructor loads the file, so the state is ready
 * before any query.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Deployer
{
    /// <summary>
    /// Implements IDeployableObjects for the camera file; Remove throws and isRemovable always
    /// refuses.
    /// </summary>
    public class FsCameraDeployer : IDeployableObjects
    {
        #region Private members
        /// <summary>
        /// Full path of the camera configuration file; set by Initialise and read by every file
        /// operation.
        /// </summary>
        private string _cameraCfgPath = null;
        /// <summary>
        /// First unused key from 1 to 9 as a digit string, or null when all are taken. LoadCfg
        /// writes it only while the AI camera has no key, and ModifyFsCameraCfg uses it as the
        /// value of the inserted line.
        /// </summary>
        private string _availableHotKey = null;
        /// <summary>
        /// Index taken from the most recent stanza header above the AI camera marker; null when no
        /// marker was found.
        /// </summary>
        private string _aiCameraStanzaIndex = null;
        /// <summary>
        /// One flag per key 0 to 9 for HotKeySelect values used by stanzas other than the AI
        /// camera; its length also sets the accepted key range.
        /// </summary>
        private bool[] _hotKeySelectsUsed = new bool[10];
        /// <summary>
        /// The AI camera's in-range HotKeySelect, or -1 when it has none.
        /// </summary>
        private int _viewAiHotKey = -1;
        /// <summary>
        /// UNDEFINED means the AI stanza has no HotKeySelect line; the other two states tell
        /// whether its value falls in 0 to 9.
        /// </summary>
        private enum ViewAiCameraState { UNDEFINED, DEFINED_AND_INVALID, DEFINED_AND_VALID};
        private ViewAiCameraState _aiCameraState = ViewAiCameraState.UNDEFINED;
        /// <summary>
        /// Owner window for the backup notice; cast to Form when the notice is shown.
        /// </summary>
        private IWin32Window _parentWindow = null;
        #endregion
        #region Constructors
        /// <summary>
        /// Chains to the parameterless constructor, so the default camera file is scanned before
        /// the window is stored.
        /// </summary>
        public FsCameraDeployer(IWin32Window parentWindow) : 
            this()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.ctor() parentWindow {0}", parentWindow);
            _parentWindow = parentWindow;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.ctor()");
        }
        /// <summary>
        /// Uses the simulator's camera configuration path as supplied by FileHelper.
        /// </summary>
        public FsCameraDeployer() 
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.ctor()");
            string cameraPath = FileHelper.Instance.GetSimAppDataFilePath(FileHelper.SIM_APP_DATA_FILES.CameraConfig);
            Initialise(cameraPath);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.ctor()");
        }
        /// <summary>
        /// Through the chain, the default file is scanned first; Initialise then sets cameraPath
        /// and scans again, so the last scan is of cameraPath.
        /// </summary>
        public FsCameraDeployer(string cameraPath, IWin32Window parentWindow) :
            this(parentWindow)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.ctor() cameraPath: {0}", cameraPath);
            Initialise(cameraPath);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.ctor()");
        }
        /// <summary>
        /// Sets the path and scans it at once, so IsDeployed and IsDeployable reflect the file as
        /// soon as construction ends.
        /// </summary>
        private void Initialise(string cameraPath)
        {

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.Initialise() cameraPath: {0}", cameraPath);
            _cameraCfgPath = cameraPath;
            LoadCfg();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.Initialise()");

        }
        #endregion
        #region Implementation of IDeployableObject
        /// <summary>
        /// No version check is made for this object; the answer is always Unknown.
        /// </summary>
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            return DeployableObjects.Tristate.Unknown;
        }
        /// <summary>
        /// True once the AI stanza has any HotKeySelect line, whether in range or not.
        /// </summary>
        public bool IsDeployed()
        {
            return (_aiCameraState != ViewAiCameraState.UNDEFINED);
        }

        /// <summary>
        /// Checks run in a fixed order; the first failure sets errorMsg and returns false, and
        /// errorMsg is left untouched on success. A file whose AI camera already has a key in 0 to
        /// 9 passes, because the last two checks apply only to the UNDEFINED state. Example: no AI
        /// key and keys 1 to 9 used elsewhere leaves _availableHotKey null and fails the third
        /// check.
        /// </summary>
        public bool IsDeployable(ref string errorMsg)
        {
            if (!File.Exists(_cameraCfgPath))
            {
                errorMsg = "Unable to locate the " + FlightSimulator.GetSimulatorName() + " Camera Configuration file: '" + _cameraCfgPath + "'";
                return false;
            }
            if (_aiCameraState == ViewAiCameraState.DEFINED_AND_INVALID)
            {
                errorMsg = "The AI Camera is defined with a HotKeySelect value that is not supported by STB.  The value must be between 0 and 9.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }
            // Tested before the stanza check, so a file with neither a free key nor an AI stanza
            // reports the hot key message.
            if ((_aiCameraState == ViewAiCameraState.UNDEFINED) && (_availableHotKey == null))
            {
                errorMsg = "All available hot keys are already in use: One hot key is required for the STB View AI Camera.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }
            if ((_aiCameraState == ViewAiCameraState.UNDEFINED) && (_aiCameraStanzaIndex == null))
            {
                errorMsg = "The AI Camera Definition cannot be found.  Please review your camera configuration file:\n\n" + _cameraCfgPath;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Leaves the file untouched unless IsDeployable passes; any exception while backing up,
        /// rewriting or rescanning becomes errorMsg and a false result.
        /// </summary>
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.Deploy()");
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.Deploy(): Cannot Deploy, the camera is not deployable.  Error Message: {0}", errorMsg);
                return false;
            }
            try
            {
                ModifyFsCameraCfg();
                // Rescanning after the rewrite moves the state to DEFINED_AND_VALID when the
                // inserted key is in range, so IsDeployed turns true.
                LoadCfg();
            }
            catch (Exception e)
            {
                errorMsg = ExceptionHandler.FormatException(e);
                
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.Deploy() Failed: {0}", errorMsg);
                return false;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.Deploy() Deployed.");
            return true;
        }

        /// <summary>
        /// Always throws; isRemovable reports removal as not possible.
        /// </summary>
        public void Remove()
        {
            throw new NotImplementedException("FsCameraDeployer.Remove() is not implemented.");
        }
        /// <summary>
        /// Scans the file line by line. A stanza header records its index and leaves AI mode, an
        /// AI-camera marker enters AI mode, and HotKeySelect lines are classified by mode. The
        /// AI state, stanza index and used keys are cleared first, so a missing file returns early
        /// with them cleared.
        /// </summary>
        public void LoadCfg()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.LoadCfg: Loading Camera file {0}", _cameraCfgPath);
            _aiCameraStanzaIndex = null;
            Array.Clear(_hotKeySelectsUsed, 0, _hotKeySelectsUsed.Length);
            _viewAiHotKey = -1;
            _aiCameraState = ViewAiCameraState.UNDEFINED;
            if (!File.Exists(_cameraCfgPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSCameraDeployer.LoadCfg: Camera file {0} not found.", _cameraCfgPath);
                return;
            }

            string line = null;
            bool inAiCameraStanza = false;
            string stanzaIndex = null;
            
            // The true argument lets StreamReader pick the encoding from a byte order mark, which
            // matters because ModifyFsCameraCfg writes the file back as UTF-16.
            StreamReader oldFile = new StreamReader(_cameraCfgPath, true);
            while ((line = oldFile.ReadLine()) != null)
            {
                // Each line is classified on its own by CameraCfgItem; context across lines is
                // carried by stanzaIndex and inAiCameraStanza.
                CameraCfgItem camera = new CameraCfgItem(line);
                if (camera.isCameraStanza())
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSCameraDeployer.LoadCfg: Processing {0}", line);
                    // A new header closes any AI stanza, so a HotKeySelect after it counts as
                    // another camera's key.
                    stanzaIndex = camera.GetStanzaIndex();
                    inAiCameraStanza = false;
                    continue;
                }
                if (camera.isAiCamera())
                {
                    inAiCameraStanza = true;
                    // The marker takes the index of the header above it; a marker before any
                    // header records null.
                    _aiCameraStanzaIndex = stanzaIndex;
                    continue;
                }
                int hotKeySelect = -1;
                if (!camera.isHotKeySelect(ref hotKeySelect))
                {
                    continue;
                }
                // Inside the AI stanza the key is taken as the AI camera's own and not marked
                // used, and with several HotKeySelect lines the last one decides the state.
                // Example: value 5 gives DEFINED_AND_VALID with _viewAiHotKey 5, while 12 gives
                // DEFINED_AND_INVALID and leaves _viewAiHotKey at -1.
                if (inAiCameraStanza)
                {
                    if (isHotKeySelectInRange(hotKeySelect))
                    {
                        _aiCameraState = ViewAiCameraState.DEFINED_AND_VALID;
                        _viewAiHotKey = hotKeySelect;
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSCameraDeployer.LoadCfg: Valid AI Camera HotKeySelect: {0}", hotKeySelect);
                    }
                    else 
                    {
                        _aiCameraState = ViewAiCameraState.DEFINED_AND_INVALID;

                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSCameraDeployer.LoadCfg: Invalid AI Camera HotKeySelect: {0}", hotKeySelect);
                    }
                    continue;
                }
                // Keys of other cameras outside 0 to 9 are ignored and block nothing.
                if (isHotKeySelectInRange(hotKeySelect))
                {
                    _hotKeySelectsUsed[hotKeySelect] = true;
                    continue;
                }
            }

            oldFile.Close();

            // A free key is looked for only when the AI camera has none, the only case in which
            // Deploy writes one.
            if (_aiCameraState == ViewAiCameraState.UNDEFINED)
                _availableHotKey = FindAvailableHotKey();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.LoadCfg: Available hotKey:{0}, AI Camera HotKey:{1}", _availableHotKey, _viewAiHotKey);
        }
        /// <summary>
        /// Accepts 0 to 9, the indexes of _hotKeySelectsUsed.
        /// </summary>
        private bool isHotKeySelectInRange(int value)
        {
            if ((value < 0) || (value >= _hotKeySelectsUsed.Length))
                return false;
            return true;
        }
        /// <summary>
        /// Scans from 1, so key 0 is never offered even when unused. Example: keys 1 and 2 used
        /// gives "3"; all of 1 to 9 used gives null.
        /// </summary>
        private string FindAvailableHotKey()
        {
            string available = null;
            for (byte a = 1; a < _hotKeySelectsUsed.Length; a++)
                if (!_hotKeySelectsUsed[a])
                {
                    available = Convert.ToString(a);
                    break;
                }
            return available;
        }
        /// <summary>
        /// The notice naming the backup path is shown before the copy is made. File.Copy without
        /// overwrite throws if a file already exists at that path, which ends Deploy with an error
        /// message before the camera file is changed.
        /// </summary>
        private void BackupCameraCfg()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.BackupCameraCfg()");
            string backup = FileHelper.Instance.MakeConfigFileBackupPath(_cameraCfgPath);

            string msg = string.Format("STB is about to make a change to your {0} global camera configuration file,\n'{1}'\n\nA backup copy of your unmodified file may be found in:\n'{2}'",
                FlightSimulator.GetSimulatorName(), _cameraCfgPath, backup);
            // A null window casts to a null Form; a window that is not a Form makes the cast
            // throw.
            Form form = (Form)_parentWindow;
            PELRENIX.STB.Messages.Language.ScrollableDialogue(msg, PELRENIX.STB.Messages.Language.MsgSeverity.Info, form);
            File.Copy(_cameraCfgPath, backup);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.BackupCameraCfg()");
        }
        /// <summary>
        /// Deletes the original before moving the temporary file into its place; if the move fails,
        /// the backup made by BackupCameraCfg still holds the old contents.
        /// </summary>
        private void ReplaceCameraCfg(string fsCameraTempPath)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.ReplaceCameraCfg()");
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsCameraDeployer.ReplaceCameraCfg(): Deleting camera file {0}", _cameraCfgPath);
            File.Delete(_cameraCfgPath);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsCameraDeployer.ReplaceCameraCfg(): Renaming {0} to {1}", fsCameraTempPath, _cameraCfgPath);
            FileInfo cameraFile = new FileInfo(fsCameraTempPath);
            cameraFile.MoveTo(_cameraCfgPath);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.ReplaceCameraCfg()");
        }
        /// <summary>
        /// Copies the file line by line into a temporary file beside it, inserting one HotKeySelect
        /// line into the AI stanza, then swaps the copy in. It relies on IsDeployable having
        /// confirmed that _aiCameraStanzaIndex and _availableHotKey are set.
        /// </summary>
        private void ModifyFsCameraCfg()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsCameraDeployer.ReplaceCameraCfg()");
            BackupCameraCfg();

            bool inAiCamera = false;

            string line;
            string fsCameraTempPath = _cameraCfgPath + ".stb_tmp";
            StreamReader oldFile = new StreamReader(_cameraCfgPath, true);
            // The copy is written as UTF-16 and overwrites any earlier temporary file at that
            // path.
            StreamWriter newFile = new StreamWriter(fsCameraTempPath, false, Encoding.Unicode);

            while ((line = oldFile.ReadLine()) != null)
            {
                // Each original line is written before it is classified, so the new HotKeySelect
                // line lands just after the line CameraCfgItem reports as the AI stanza's end.
                newFile.WriteLine(line);
                CameraCfgItem camera = new CameraCfgItem(line);
                if (camera.isAiCameraStanza(_aiCameraStanzaIndex))
                    inAiCamera = true;
                // The non-short-circuit & evaluates both sides; clearing the flag after one
                // insertion keeps the ends of later stanzas from getting a line too.
                if (camera.isEndOfStanza() & inAiCamera)
                {
                    newFile.WriteLine(CameraCfgItem.CreateHotKeySelect(_availableHotKey));
                    inAiCamera = false;
                }
            }
            oldFile.Close();
            newFile.Close();
            ReplaceCameraCfg(fsCameraTempPath);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsCameraDeployer.ReplaceCameraCfg(): Set AI Camera Key to value {0}", _availableHotKey);
        }
        /// <summary>
        /// Builds the simulator event name from the AI camera's key; key 5 gives
        /// VIEW_CAMERA_SELECT_5, and before a valid key is found the number is -1.
        /// </summary>
        public string MakeAiCameraCommand()
        {
            string myCommand = string.Format("VIEW_CAMERA_SELECT_{0}", _viewAiHotKey);
            return myCommand;
        }
        /// <summary>
        /// Rewriting the camera file needs no elevated rights for this object.
        /// </summary>
        public bool requiresElevation()
        {
            return false;
        }

        /// <summary>
        /// Runs fixture-based checks and returns null when all pass, otherwise a message naming the
        /// first failing file. Paths are relative to the working directory, and each construction
        /// also scans the default camera file through the constructor chain.
        /// </summary>
        public static string UnitTest()
        {
            string cfgFolder = "..\\..\\..\\..\\..\\DeployableObjects\\DeployableObjects\\Test Files\\";
            string cfgHasKey5 = cfgFolder + @"Cameras.Deployed_1.cfg";
            FsCameraDeployer hasKey = new FsCameraDeployer(cfgHasKey5, null);
            string msg = null;
            hasKey.IsDeployable(ref msg);
            if (msg != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgHasKey5, msg);
            string cfgHasAKey5 = cfgFolder + @"Cameras.Deployed_2.cfg";
            FsCameraDeployer hasAKey = new FsCameraDeployer(cfgHasAKey5, null);
            msg = null;
            hasAKey.IsDeployable(ref msg);
            if (msg != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgHasAKey5, msg);
            string cfgInvalidAi = cfgFolder + @"Cameras.InvalidAi.cfg";
            FsCameraDeployer invalidAi = new FsCameraDeployer(cfgInvalidAi, null);
            msg = null;
            invalidAi.IsDeployable(ref msg);
            if (!msg.StartsWith("The AI Camera is defined with a HotKeySelect value that is not supported by STB.  The value must be between 0 and 9."))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgInvalidAi, msg);
            string cfgInvalidOther = cfgFolder + @"Cameras.InvalidOther.cfg";
            FsCameraDeployer invalidOther = new FsCameraDeployer(cfgInvalidOther, null);
            msg = null;
            invalidOther.IsDeployable(ref msg);
            if (msg != null)
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgInvalidOther, msg);
            string cfgMissingAi = cfgFolder + @"Cameras.missingAi.cfg";
            FsCameraDeployer missingAi = new FsCameraDeployer(cfgMissingAi, null);
            msg = null;
            missingAi.IsDeployable(ref msg);
            if (!msg.StartsWith("The AI Camera Definition cannot be found."))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgMissingAi, msg);
            string cfgNoFreeKey = cfgFolder + @"Cameras.NoFreeKey.cfg";
            FsCameraDeployer noFreeKey = new FsCameraDeployer(cfgNoFreeKey, null);
            msg = null;
            noFreeKey.IsDeployable(ref msg);
            if (!msg.StartsWith("All available hot keys are already in use.  None are available for the AI Camera."))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgNoFreeKey, msg);
            string cfgUnDeployed = cfgFolder + @"Cameras.UnDeployed.cfg";
            FsCameraDeployer unDeployed = new FsCameraDeployer(cfgUnDeployed, null);
            msg = null;
            unDeployed.IsDeployable(ref msg);
            if (msg != null)
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgUnDeployed, msg);
            string cfgSampleUserA = cfgFolder + @"Cameras.SampleUserA.cfg";
            FsCameraDeployer sampleUserA = new FsCameraDeployer(cfgSampleUserA, null);
            msg = null;
            sampleUserA.IsDeployable(ref msg);
            if (msg != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgSampleUserA, msg);
            string cfgSampleUserB = cfgFolder + @"Cameras.SampleUserB.cfg";
            FsCameraDeployer sampleUserB = new FsCameraDeployer(cfgSampleUserB, null);
            msg = null;
            sampleUserB.IsDeployable(ref msg);
            if (!msg.StartsWith("The AI Camera Definition cannot be found.  Please review your camera configuration file"))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgSampleUserB, msg);
            string cfgDoesNotExist = cfgFolder + @"Cameras.DoesNotExist.cfg";
            FsCameraDeployer doesNotExist = new FsCameraDeployer(cfgDoesNotExist, null);
            msg = null;
            doesNotExist.IsDeployable(ref msg);
            if (!msg.StartsWith("Unable to locate the " + FlightSimulator.GetSimulatorName() + " Camera Configuration file:"))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgDoesNotExist, msg);

            string cfgBadPath = @"c:\PathDoesNotExist\DoesNotExist.cfg";
            FsCameraDeployer badPath = new FsCameraDeployer(cfgBadPath, null);
            msg = null;
            badPath.IsDeployable(ref msg);
            if (!msg.StartsWith("Unable to locate the " + FlightSimulator.GetSimulatorName() + " Camera Configuration file:"))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgBadPath, msg);

            string cfgNoAi = cfgFolder + @"Cameras.NoAi.cfg";
            FsCameraDeployer noAi = new FsCameraDeployer(cfgNoAi, null);
            msg = null;
            noAi.IsDeployable(ref msg);
            if (!msg.StartsWith("The AI Camera Definition cannot be found.  Please review your camera configuration file"))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgNoAi, msg);

            string cfgNoQAvailableHotKeys = cfgFolder + @"Cameras.NoHotKeysAvailable.cfg";
            FsCameraDeployer noHotKeyAvilable = new FsCameraDeployer(cfgNoQAvailableHotKeys, null);
            msg = null;
            noHotKeyAvilable.IsDeployable(ref msg);
            if (!msg.StartsWith("All available hot keys are already in use.  None are available for the AI Camera.  Please review your camera configuration file:"))
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgNoQAvailableHotKeys, msg);

            // The last case copies a pristine fixture to a working file, deploys into it, checks
            // again and deletes it, so the fixture itself stays unchanged.
            string cfgFullyDeployedOriginal = cfgFolder + @"Cameras.ToDeploy.Original.cfg";
            string cfgFullyDeployed = cfgFolder + @"Cameras.ToDeploy.cfg";
            File.Delete(cfgFullyDeployed);
            File.Copy(cfgFullyDeployedOriginal, cfgFullyDeployed);
            FsCameraDeployer fullyDeployed = new FsCameraDeployer(cfgFullyDeployed, null);
            msg = null;
            fullyDeployed.IsDeployable(ref msg);
            if (msg != null)
                return string.Format("FsCameraDeployer.UnitTest.  Failed on {0}, unexpected error message\n {1}", cfgFullyDeployed, msg);
            // Runs with a null window, so the backup notice gets a null owner.
            fullyDeployed.Deploy(ref msg);
            if (msg != null)
                return string.Format("FsCameraDeployer.UnitTest.  Failed to deploy on {0}, unexpected error message\n {1}", cfgFullyDeployed, msg);
            fullyDeployed.IsDeployable(ref msg);
            if (msg != "No further action is required, the AI Camera is already configured with HotKeySelect 5")
                return string.Format("FsCameraDeployer.UnitTest.  Failed on post deploy of {0}, unexpected error message\n {1}", cfgFullyDeployed, msg);
            File.Delete(cfgFullyDeployed);
            return null;
        }

        /// <summary>
        /// Reports that removing this object can affect other applications.
        /// </summary>
        public bool RemovalMayAffectOthers()
        {
            return true;
        }
        /// <summary>
        /// Always fails, explaining that the global camera file may be shared by other add-ons.
        /// </summary>
        public bool isRemovable(ref string errorMsg)
        {
            errorMsg = "Other add-ons may depend on the " + FlightSimulator.GetSimulatorName() + " Global Camera Configuration, and changing it may disrupt those applications.";
            return false;
        }
        #endregion
    }
}
