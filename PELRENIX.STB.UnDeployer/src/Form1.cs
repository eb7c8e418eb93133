/*
 * Runs the uninstall of one SuperTrafficBoard application inside the form's constructor, showing
 * each outcome in a state label beside a fixed caption. The constructor sets the window title and
 * shows the form. It then warns about running processes and removes, in order, the registry
 * entries, the common simulator content, the autostart content (data server only) and the
 * application data folder. OK is enabled only after all of these have run. Each step catches its
 * own exceptions, marks its label Failed and shows an error dialogue, so one failure does not stop
 * the later steps.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace PELRENIX.STB.UnDeployer;

public partial class Form1 : Form
{
    /// <summary>
    /// Outcome of one step; SetState turns each value into label text and colour.
    /// </summary>
    enum State
    {
        NotInstalled,
        Removed,
        Failed,
        Retained
    }

    /// <summary>
    /// All uninstall work runs here, on the UI thread, before the constructor returns to its
    /// caller.
    /// </summary>
    public Form1(Utilities.ApplicationType stbAppType)
    {
        InitializeComponent();

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose) Messages.TraceLogEx.WriteWithThreadId("> PELRENIX.STB.UnDeployer.Form1 stbAppType:{0}", stbAppType);

        // Only these two values change the title and labels. Any other value keeps the designer
        // title "SuperTrafficBoard UnInstall", and the simulator short name is still appended to
        // it below.
        switch (stbAppType)
        {
            case Utilities.ApplicationType.TrafficBoard:
                Text = "Uninstall SuperTrafficBoard Client for ";
                AppDataLabel.Text = "Application Settings";
                break;

            case Utilities.ApplicationType.StbDataServer:
                Text = "Uninstall SuperTrafficBoard Data Server for ";
                StbDsLabel.Visible = true;
                StbDsLabel2.Visible = true;
                break;
        }
        Text += Simulator.Names.FlightSimulator.GetShortSimulatorName(); 

        // The form is shown before the steps so that the Refresh in SetState can paint each result
        // as it arrives. Without this, nothing would be visible until the constructor finished.
        Show();
        // The warning does not cancel anything: the removal steps run once this call returns,
        // whether or not the listed processes were closed.
        CheckForRunningApps(stbAppType);
        RemoveRegistryEnties(stbAppType);
        RemoveCommonSimContent(stbAppType);

        // Only delete the autostart (not the entire stb-ds sim content)
        if (stbAppType == Utilities.ApplicationType.StbDataServer)
        {
            // StbDsState is set only on this path, so for the client it and its two labels stay
            // hidden.
            RemoveStbDsAutoStart();
        }

        RemoveAppData(stbAppType);
        // The button is disabled in the designer, so the user can close the form with OK only
        // after every step has reported.
        OK_Button.Enabled = true;

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("< PELRENIX.STB.UnDeployer.Form1");
    }


    private void CheckForRunningApps(Utilities.ApplicationType stbAppType)
    {
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("> UnDeployer.CheckForRunningApps()");

        string? pname = null;
        if (stbAppType == Utilities.ApplicationType.TrafficBoard)
            pname = "TrafficBoardFrontEnd";
        else if (stbAppType == Utilities.ApplicationType.StbDataServer)
            pname = "StbDataServer";

        var simProc = Simulator.Names.FlightSimulator.GetSimulatorExe();
        // GetProcessesByName takes a process name without its extension, so a trailing ".exe" is
        // cut off: "Sim.exe" becomes "Sim". The suffix check is case-sensitive.
        if (simProc!.EndsWith(".exe")) 
            simProc = simProc.Substring(0, simProc.Length - 4);

        var ps = Process.GetProcessesByName(pname);
        var sims = Process.GetProcessesByName(simProc!);

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("UnDeployer.CheckForRunningApps() {0}:{1}, {2}:{3}",
                        pname, ps.Length, simProc, sims.Length);

        // If neither the application nor the simulator is running, only a trace line is written
        // and no dialogue appears.
        if ((ps.Length == 0) && (sims.Length == 0))
        {
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write("< UnDeployer.CheckForRunningApps() Nothing running");
        }
        else
        {
            var msg = new StringBuilder();

            msg.AppendLine("The following applications are active, and must be terminated before you continue.  Please close the applications listed below and then press OK to continue the uninstall procedure.");
            msg.AppendLine();
            if (ps.Length != 0)
            {
                if (stbAppType == Utilities.ApplicationType.TrafficBoard)
                    msg.AppendLine("SuperTrafficBoard Client (TrafficBoardFrontEnd.exe)");
                else if (stbAppType == Utilities.ApplicationType.StbDataServer)
                    msg.AppendLine("SuperTrafficBoard Data Server (StbDataServer.exe)");
            }
            if (sims.Length != 0)
            {
                // The dialogue shows the full executable name returned by GetSimulatorExe, not the
                // trimmed process name used for the search.
                msg.Append(Simulator.Names.FlightSimulator.GetSimulatorName());
                msg.Append(" (");
                msg.Append(Simulator.Names.FlightSimulator.GetSimulatorExe());
                msg.AppendLine(")");
            }
            msg.AppendLine();
            msg.AppendLine("If you do not terminate the applications, the uninstaller may leave files behind which you will need to remove manually.");

            Messages.Language.Dialogue(msg.ToString(),
                          Messages.Language.MsgSeverity.Warning, this);
        }
    }


    /// <summary>
    /// The component is checked before and after Remove. If it was not deployed, the step shows Not
    /// Installed and Remove is never called. Failed means the component still reports itself
    /// deployed after Remove returns. Exceptions from IsDeployed or Remove are not caught here;
    /// they reach the caller's catch block.
    /// </summary>
    private void RemoveComponent(Label stateLabel, Deployer.IDeployableObjects component)
    {
        if (!component.IsDeployed())
            SetState(stateLabel, State.NotInstalled);
        else
        {
            component.Remove();
            if (component.IsDeployed())
                SetState(stateLabel, State.Failed);
            else
                SetState(stateLabel, State.Removed);
        }
    }

    private void OK_Button_Click(object sender, EventArgs e) => Close();

    /// <summary>
    /// Removed, Not Installed and Retained all show in dark green, and only Failed shows in red.
    /// Any State value without a case leaves the label unchanged but still repaints.
    /// </summary>
    private void SetState(Label control, State state)
    {
        switch (state)
        {
            case State.Failed:
                control.Text = "Failed";
                control.Visible = true;
                control.ForeColor = Color.Red;
                break;
            case State.NotInstalled:
                control.Text = "Not Installed";
                control.Visible = true;
                control.ForeColor = Color.DarkGreen;
                break;
            case State.Removed:
                control.Text = "Removed";
                control.Visible = true;
                control.ForeColor = Color.DarkGreen;
                break;
            case State.Retained:
                control.Text = "Retained";
                control.Visible = true;
                control.ForeColor = Color.DarkGreen;
                break;
        }
        // The steps run inside the constructor with no message loop between them, so Refresh
        // forces the new text to paint at once.
        Refresh();
    }

    /// <summary>
    /// Closes the trace log when the window closes, after the constructor has finished logging.
    /// </summary>
    private void Form1_FormClosed(object sender, FormClosedEventArgs e) => Messages.TraceLogEx.Close();


    /// <summary>
    /// TrafficBoard selects the STB registry family, and every other value selects STBDS. Only the
    /// ConfigWizardHasRun item is deleted. Removed is shown as soon as Delete returns without
    /// throwing.
    /// </summary>
    private void RemoveRegistryEnties(Utilities.ApplicationType app)
    {
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("> UnDeployer.RemoveRegistryEntries");

        try
        {
            Utilities.StbFamilyRegistry reg;

            if (app == Utilities.ApplicationType.TrafficBoard)
                reg = Utilities.RegistryFactory.Vend(Utilities.RegistryFactory.StbFamilyRegType.STB);
            else
                reg = Utilities.RegistryFactory.Vend(Utilities.RegistryFactory.StbFamilyRegType.STBDS);

            Messages.TraceLogEx.Write("UnDeployer.RemoveRegistryEntries Deleting {0}", reg);
            reg.Delete(Utilities.StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
            SetState(RegistryState, State.Removed);
        }
        catch (Exception ex)
        {
            SetState(RegistryState, State.Failed);
            string dlg =
                string.Format("Unable to remove registry entries due to the following error:\n\n{0}",
                    Utilities.ExceptionHandler.FormatException(ex));
            Messages.Language.ScrollableDialogue(dlg,
                Messages.Language.MsgSeverity.Error, this);
        }

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("< UnDeployer.RemoveRegistryEntries");
    }

    /// <summary>
    /// Building the deployer is inside the try block, so a failure in its constructor is reported
    /// the same way as a failure in removal.
    /// </summary>
    private void RemoveCommonSimContent(Utilities.ApplicationType stbAppType)
    {
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("> UnDeployer.CommonSimContent stbAppType {0}", stbAppType);

        try
        {
            var commonContent = new Deployer.CommonSimContentDeployer(stbAppType);
            RemoveComponent(CommonSimContentState, commonContent);
        }
        catch (Exception ex)
        {
            SetState(CommonSimContentState, State.Failed);
            var dlg = $"Unable to remove the STB Common Simulator Content (Skyline-X Invisible Aircraft and STB Simulator Plugin)"
                + $" due to the following error:\n\n{Utilities.ExceptionHandler.FormatException(ex)}";
            Messages.Language.ScrollableDialogue(dlg, Messages.Language.MsgSeverity.Error, this);
        }

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("< UnDeployer.CommonSimContent");
    }

    private void RemoveAppData(Utilities.ApplicationType app)
    {
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("> UnDeployer.RemoveAppData");

        var fileHelper = Utilities.FileHelper.Instance;
        try
        {
            // A true result shows Removed and false shows Retained. An exception shows Failed and
            // an error dialogue instead.
            bool wasDeleted = fileHelper.DeleteStbRootAppDataFolder(app, this);
            if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
                Messages.TraceLogEx.Write("UnDeployer.RemoveAppData isDeleted:{0}", wasDeleted);
            if (wasDeleted)
                SetState(AppDataState, State.Removed);
            else
                SetState(AppDataState, State.Retained);
        }
        catch (Exception ex)
        {
            SetState(AppDataState, State.Failed);
            var dlg = $"Unable to remove the {app} application data folder due to the following error:\n\n{Utilities.ExceptionHandler.FormatException(ex)}";
            Messages.Language.ScrollableDialogue(dlg, Messages.Language.MsgSeverity.Error, this);
        }
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("< UnDeployer.RemoveAppData isDeleted");
    }


    /// <summary>
    /// The error flag on Obsolete turns any call to this method into a compile error. The
    /// constructor does not call it, so the UT2 labels stay hidden.
    /// </summary>
    [Obsolete("UT2 is not supported", true)]
    private void RemoveUt2()
    {
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("> UnDeployer.RemoveUT2");

        try
        {
            var ut2 = new Deployer.Ut2Deployer(true);
            RemoveComponent(Ut2State, ut2);
        }
        catch (Exception ex)
        {
            SetState(Ut2State, State.Failed);
            var dlg = $"Unable to remove the UT2 Configuration due to the following error:\n\n{Utilities.ExceptionHandler.FormatException(ex)}";
            Messages.Language.ScrollableDialogue(dlg, Messages.Language.MsgSeverity.Error, this);
        }

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("< UnDeployer.RemoveUT2");
    }

    /// <summary>
    /// Removes only the data server's simulator content through RemoveComponent, reporting the
    /// result on StbDsState.
    /// </summary>
    private void RemoveStbDsAutoStart()
    {
        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("> UnDeployer.RemoveStbDsAutoStart");

        try
        {
            var stbDs = new Deployer.StbDsSimContentDeployer(Utilities.ApplicationType.StbDataServer);
            RemoveComponent(StbDsState, stbDs);
        }
        catch (Exception ex)
        {
            SetState(StbDsState, State.Failed);
            var dlg = $"Unable to remove the STBDS simulator content (responsible for starting STB-DS when the"
                    + $" simulator starts) due to the following error:\n\n{Utilities.ExceptionHandler.FormatException(ex)}";
            Messages.Language.ScrollableDialogue(dlg, Messages.Language.MsgSeverity.Error, this);
        }

        if (Messages.TraceLogEx.traceSwitch.TraceVerbose)
            Messages.TraceLogEx.Write("< UnDeployer.RemoveStbDsAutoStart");
    }
}
