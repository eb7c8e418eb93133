/*
 * Shows a fixed-size progress window while an AirportCompiler rebuilds the airports database on a
 * BackgroundWorker thread. The constructor builds the form, then subscribes the form's handlers to
 * the compiler's events and the worker's events. Compile shows the window, refuses to start if
 * MakeRunways is executing or a run is already busy, runs the optional pre-compile action, and
 * then starts the worker. Compiler events can arrive on the worker thread, so each handler
 * re-invokes itself on the UI thread before it touches a control. When the worker finishes,
 * CompilationEnded receives "OK" or the exception message, and the form closes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Objects;
using PELRENIX.STB.Utilities;
using System.IO;

// This class is used to display progress while the airports database is rebuilt.
// It also asynchronously (background thread) invokes the airport
// compiler.  This is necessary to make the UI responsive.

namespace PELRENIX.Simulator.Objects
{
    public sealed class CompilationManager : Form
    {

        /// <summary>
        /// CompilationEnded receives this value when the background run finished without an
        /// exception; otherwise it receives the exception's Message.
        /// </summary>
        public const  string SUCCESS_MESSAGE = "OK";

        public CompilationManager(bool invokedByAssistant, bool traceSchedule) : base()
        {
            // The compiler exists before the constructor's final step subscribes to its events,
            // and both flags are passed to it unchanged.
            _airportCompiler  = new AirportCompiler(invokedByAssistant, traceSchedule);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            //
            // Include the SuperTrafficBoard logo on the form
            //

            if (File.Exists("Logos/SuperTrafficBoard.png"))
                logo.Image = Image.FromFile("Logos/SuperTrafficBoard.png");
            else if(TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("CompilationReporter: Could not find logo {0} in path {1}", "Logos/SuperTrafficBoard.png", System.IO.Directory.GetCurrentDirectory());
           
            //
            //  Set up default progress bar
            //
            progressBar1.Minimum = 1;
            // The bar starts empty at 1 and has no real Maximum until ResetProgress sets one; Step
            // 1 means each ReportProgress(-1) advances it by one, while any other value is set as
            // the absolute position.
            progressBar1.Value   = 1;
            progressBar1.Step    = 1;

            MessageControl.Text = Language.GetNLSText(Language.STRING_KEYS.REBUILDING_AIRPORTS_DATABASE);
            //
            //  Configure Background Worker, a class that can create a seperate thread to do
            // work that needs to happen in the background.
            //
            ConfigureAirportCompileEnvironment();

        }

        /// <summary>
        /// Uses +=, so calling this more than once would subscribe every handler again and run each
        /// one several times per event.
        /// </summary>
        private void ConfigureAirportCompileEnvironment()
        {
            _compileWorker.DoWork += AirportCompiler_DoWork;
            // The worker raises RunWorkerCompleted through the synchronization context of the
            // thread that called RunWorkerAsync, which is the UI thread here, so
            // AirportCompiler_WorkComplete needs no Invoke.
            _compileWorker.WorkerReportsProgress = true;
            _compileWorker.RunWorkerCompleted += AirportCompiler_WorkComplete;

            _airportCompiler.SetProgressMessage += SetProgressMessage;
            _airportCompiler.ReportException    += ReportException;
            _airportCompiler.ReportProgress     += ReportProgress;
            _airportCompiler.ResetProgress      += ResetProgress;
            _airportCompiler.ReportUserMsg      += DisplayMsg;
            _airportCompiler.ReportContentError += ReportContentError;
        }


        public bool IsCompiling()
        {
            return _compileWorker.IsBusy;
        }

        // Starts airport compilation in the background unless the runway tool is executing
        // or a compilation is already in progress

        public bool Compile(Form parentHandle, Action preCompileAction)
        {
            if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("> CompilationManager.Compile()");
            // Shown before the checks so any refusal dialog has this form as owner; on refusal the
            // form is only hidden, not closed.
            Show(parentHandle);                 // will not block

            if (MakeRunways.IsExecuting()) 
            {
                Language.Dialogue(Language.STRING_KEYS.CANNOT_COMPILE_MR_EXECUTING, Language.MsgSeverity.Error, this);
                Hide();
                if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CompilationManager.Compile()");
                return false;
            }
            else
            if (this.IsCompiling())
            {
                Language.Dialogue(Language.STRING_KEYS.CANNOT_REBUILD_ALREADY_REBUILDING, Language.MsgSeverity.Error, this);
                Hide();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CompilationManager.Compile()");
                return false;
            }
            else
            {
                if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CompilationManager.Compile: Running PreCompileAction.");
                // Runs synchronously on the caller's thread and finishes before the worker starts;
                // a null action is skipped.
                if (preCompileAction != null)
                    preCompileAction();
                // Compile the airport files in a secondary thread
                _compileWorker.RunWorkerAsync();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CompilationManager.Compile() Background task started.");
                return true;
            }
        }


        /// <summary>
        /// Runs on a thread-pool thread; an exception thrown by Compile is caught by
        /// BackgroundWorker and arrives as e.Error in AirportCompiler_WorkComplete.
        /// </summary>
        private void AirportCompiler_DoWork(Object  sender, DoWorkEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadIdIndent("> FSObjects.CompilationManager.AirportCompiler_DoWork");

            _airportCompiler.Compile();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithUnindent("< FSObjects.CompilationManager.AirportCompiler_DoWork");
        }

        private void AirportCompiler_WorkComplete(Object  sender, RunWorkerCompletedEventArgs e)
        {
            if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> CompilationManager.WorkComplete() Error:"+e.Error);
            if (e.Error != null)
                CompilationEnded(e.Error.Message); 
            else
                CompilationEnded(SUCCESS_MESSAGE); 
            // CompilationEnded handlers run while the form is still open; a form shown with Show
            // is disposed when closed, so a finished instance cannot start another run.
            Close();
            if(TraceLogEx.traceSwitch.TraceVerbose)TraceLogEx.Write("< CompilationManager.WorkComplete()");
        }


        private void DisplayMsg(string message)
        {
            // Invoke is synchronous, so the worker thread waits here until the user dismisses the
            // dialog.
            if (this.InvokeRequired == true)
                this.Invoke(new StringEventHandler(DisplayMsg), new object[] { message });
            else
            {
                Language.Dialogue(message, Language.MsgSeverity.Info, this);
            }
        }

        /// <summary>
        /// Uses the same marshalling as DisplayMsg, and the worker waits until ContentErrorManager
        /// returns.
        /// </summary>
        private void ReportContentError(string message)
        {
            if (this.InvokeRequired == true)
                this.Invoke(new StringEventHandler(ReportContentError), new object[] { message });
            else
            {
                ContentErrorManager.HandleContentError(message, this);
            }
        }


        // called when the Airport Compiler needs to advertise what its doing to the world

        private void SetProgressMessage(string progressText)
        {
            if (this.InvokeRequired == true)
                this.Invoke(new StringEventHandler(SetProgressMessage), new object[] { progressText });
            else
            {
                if(TraceLogEx.traceSwitch.TraceVerbose)TraceLogEx.Write("SetProgressMessage: {0}", progressText);
                MessageControl.Text = progressText;
                // Repaints immediately so the new text appears even while the UI thread is busy.
                MessageControl.Refresh();
            }
        }

        //  update the progress counter

        private void ReportProgress(int value)
        {
            // Multithread support of UI widget
            if (this.InvokeRequired == true)
                this.Invoke(new IntEventHandler(ReportProgress), new object[] { value });
            else
                if (value == -1)
                    progressBar1.PerformStep();
                else
                    progressBar1.Value = value;
        }

        /// <summary>
        /// Shows an Error-severity dialog on the UI thread; the compiler carries on or stops
        /// according to its own logic once the user dismisses it.
        /// </summary>
        private void ReportException(string msg)
        {
            // Multithread support of UI widget
            if (this.InvokeRequired == true)
                this.Invoke(new StringEventHandler(ReportException), new object[] { msg });
            else
                Language.Dialogue(msg,Language.MsgSeverity.Error, this);
        }

        // reset the progress bar

        private void ResetProgress(int s)
        {
            // Multithread support of UI widget
            if (this.InvokeRequired == true)
                this.Invoke(new IntEventHandler(ResetProgress), new object[] { s });
            else
            {
                // Example: s = 250 gives a range of 1 to 250, and the bar goes back to 1 so that
                // later steps count from the start.
                progressBar1.Maximum = s;
                progressBar1.Value = progressBar1.Minimum;
                Refresh();
            }
        }

        /// <summary>
        /// Disposes the designer container if one exists, then lets Form release its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The logo from resources is replaced in the constructor when the PNG file exists; equal
        /// MinimumSize and MaximumSize, plus no control box, give a fixed window the user cannot
        /// close.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CompilationManager));
            this.MessageControl = new System.Windows.Forms.RichTextBox();
            this.logo = new System.Windows.Forms.PictureBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
            this.SuspendLayout();
            // 
            // MessageControl
            // 
            this.MessageControl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MessageControl.Location = new System.Drawing.Point(129, 12);
            this.MessageControl.Name = "MessageControl";
            this.MessageControl.ReadOnly = true;
            this.MessageControl.Size = new System.Drawing.Size(640, 64);
            this.MessageControl.TabIndex = 0;
            this.MessageControl.Text = "";
            // 
            // logo
            // 
            this.logo.BackColor = System.Drawing.Color.Black;
            this.logo.Image = ((System.Drawing.Image)(resources.GetObject("logo.Image")));
            this.logo.InitialImage = null;
            this.logo.Location = new System.Drawing.Point(12, 12);
            this.logo.Name = "logo";
            this.logo.Size = new System.Drawing.Size(100, 100);
            this.logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.logo.TabIndex = 19;
            this.logo.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(129, 82);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(640, 30);
            this.progressBar1.TabIndex = 20;
            // 
            // CompilationManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(781, 124);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.logo);
            this.Controls.Add(this.MessageControl);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(797, 162);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(797, 162);
            this.Name = "CompilationManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rebuilding Airports Database";
            ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The signatures match the compiler events these handlers subscribe to, and Invoke also
        /// uses them to re-enter a handler on the UI thread.
        /// </summary>
        public delegate void IntEventHandler(int e);
        public delegate void StringEventHandler(string s);

        /// <summary>
        /// Raised on the UI thread once per completed run, before the form closes.
        /// </summary>
        public event StringEventHandler CompilationEnded;

        AirportCompiler          _airportCompiler;
        /// <summary>
        /// A single worker instance, whose IsBusy is what IsCompiling reports to block a second
        /// concurrent run.
        /// </summary>
        BackgroundWorker         _compileWorker   = new BackgroundWorker();

        System.Windows.Forms.PictureBox logo;
        System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ProgressBar progressBar1;
        public System.Windows.Forms.RichTextBox MessageControl;
    }
}
