/*
 * Runs the deployed MakeRwys.exe on a background worker and reports the outcome through a string
 * callback. Run first calls the deployer's ManagedDeployment, then checks for a running MakeRwys
 * process, then shows a warning dialog unless it is suppressed. Only when the user proceeds is the
 * callback subscribed and the worker started. DoWork starts the executable, waits for it and
 * throws on a launch failure or a non-zero exit code. WorkComplete then raises the end event with
 * "OK" or the error message and unsubscribes the callback.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;


namespace PELRENIX.STB.Deployer
{
    /// <summary>
    /// Runs MakeRunways, deploying the program if it is not already deployed.
    /// </summary>
    public class MakeRunwaysManager
    {

        /// <summary>
        /// Sent to the end event when MakeRwys.exe exited with code zero; any other string is an
        /// error message.
        /// </summary>
        public const String SUCCESS_MESSAGE = "OK";


        //
        // Private members
        //

        private MakeRunwayDeployment _deployer;

        /// <summary>
        /// A single worker is reused for every run, so calling Run while it is still busy makes
        /// RunWorkerAsync throw.
        /// </summary>
        private BackgroundWorker _worker = new BackgroundWorker();

        /// <summary>
        /// Remembers the handler added for the current run so WorkComplete can remove exactly that
        /// one.
        /// </summary>
        private StringEventHandler _completedCallback;




        public delegate void IntEventHandler(Int32 e);
        public delegate void StringEventHandler(String s);

        /// <summary>
        /// Run adds a handler on each successful launch and removes it once that run completes.
        /// </summary>
        public event StringEventHandler SendMakeRunwaysEndEvent;



        #region "Constructor"

        //
        // Constructor
        //


        /// <summary>
        /// Default constructor.
        /// </summary>
        public MakeRunwaysManager() 
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysManager.ctor()");

            // The deployer fixes the executable path at construction, so DoWork uses the same path
            // for this manager's lifetime.
            _deployer = new MakeRunwayDeployment();

            ConfigureWorkers();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysManager.ctor()");
        }

        public MakeRunwaysManager(int startdelay) : this()
        {
            _startDelay = startdelay;
        }

        #endregion

        #region "Private methods"


        /// <summary>
        /// Milliseconds DoWork sleeps on the worker thread before launching; zero or less means no
        /// delay.
        /// </summary>
        private int _startDelay = 0; // Use for pelrenix_launcher to reduce chance of WriteFile() conflicts

        /// <summary>
        /// Start the MakeRunways process.
        /// </summary>
        public bool Run(System.Windows.Forms.Form parentHandle, Action preLaunchCmd, StringEventHandler completedCallback)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysManager.Run()");

            // A false result has already shown its own error dialog, so the user then sees this
            // more general one as well.
            if (!_deployer.ManagedDeployment(parentHandle))
            {
                string s = "Unable to find or install MakeRwys.exe into " + FlightSimulator.GetFullSimulatorName();
                Language.Dialogue(s, Language.MsgSeverity.Error, parentHandle);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysManager.Run(): Unable to Deploy.");
                return false;
            }

            // Matches any process named MakeRwys, not only ones started by this manager.
            if (MakeRunwayDeployment.IsExecuting())
            {
                Language.Dialogue(Language.STRING_KEYS.mrw_is_running, Language.MsgSeverity.Error, null);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysManager.Run(): Already Running.");
                return false;
            }

            PELRENIX.Simulator.Objects.MakeRunwaysWarning warning = new PELRENIX.Simulator.Objects.MakeRunwaysWarning();
            if (!warning.IsSupressed()) warning.ShowDialog();
            // Proceeds if the warning is suppressed or OK was clicked; otherwise nothing is
            // subscribed or launched.
            if (warning.IsSupressed() || warning.OkClicked)
            {
                // The handler is added before Launch so it is in place before WorkComplete can
                // fire.
                SendMakeRunwaysEndEvent += completedCallback;
                _completedCallback = completedCallback;
                // Runs on the calling thread before the worker starts; may be null.
                preLaunchCmd?.Invoke();
                Launch();
                return true;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysManager.Run()");
            return false;

        }

        private void ConfigureWorkers()
        {
            _worker.DoWork += new DoWorkEventHandler(DoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkComplete);
        }


        //
        // Launch MakeRunways in the background
        //
        private void Launch()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunwaysmanager.Launch()");

            _worker.RunWorkerAsync();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunwaysmanager.Launch()");


        }

        private void DoWork(object sender, DoWorkEventArgs e)
        {
            string makeRunwaysExeFile = _deployer.makeRunwaysExeDeployedPath;
            // A null path means the simulator folder was unknown; this exception reaches
            // WorkComplete through e.Error.
            if (makeRunwaysExeFile == null) throw new StbUserException("Cannot find path to MakeRwys.exe");
            if (_startDelay > 0) Thread.Sleep(_startDelay);
            Process process; 
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(makeRunwaysExeFile);
                psi.WorkingDirectory = Path.GetDirectoryName(makeRunwaysExeFile);
                psi.UseShellExecute = true;
                psi.CreateNoWindow = false;
                // Elevation is requested only when the reported OS version is above 5; Verb takes
                // effect because UseShellExecute is true.
                if (Platform.GetOsVersion() > 5) psi.Verb = "runas";
                process = Process.Start(psi);
                process.WaitForExit();
            }
            catch (Exception ex)
            {
                throw new PELRENIX.STB.Utilities.StbUserException("An exception occurred while attempting to run MakeRwys.exe", ex);
            }
            // For example, exit code 2 gives the message "Return code 2 from MakeRwys.exe", which
            // the end event receives.
            if (process.ExitCode != 0) throw new PELRENIX.STB.Utilities.StbUserException(string.Format("Return code {0} from MakeRwys.exe", process.ExitCode));
        }

        /// <summary>
        /// Called by worker thread when the background process is complete.
        /// </summary>
        private void WorkComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> MakeRunways.WorkComplete() Error: {0}", e.Error);

            if (e.Error == null) SendMakeRunwaysEndEvent?.Invoke(SUCCESS_MESSAGE);
            else SendMakeRunwaysEndEvent?.Invoke(e.Error.Message);
            // Unsubscribing after the invocation means each callback hears only the run it was
            // registered for.
            SendMakeRunwaysEndEvent -= _completedCallback;
            _completedCallback = null;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< MakeRunways.WorkComplete()");
        }

        #endregion



 

    }
}
