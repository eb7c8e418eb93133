/*
 * Runs a setup wizard as a loop of modal dialogs. It builds mode, connection, configuration and
 * status panels once, shows one at a time, and moves an index forward or back depending on which
 * button the shown panel reports. When the mode panel reports a local simulation, the connection
 * panel is skipped both in navigation and in the step count shown in titles. After Show returns,
 * the status panel's flags tell callers whether a restart is needed and whether a deployment was
 * tried and succeeded.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
    public class WizardManager
	{
		/// <summary>
		/// Step totals shown in panel titles: local runs mode, configuration and status; remote
		/// adds the connection step.
		/// </summary>
		private const int localSimSteps = 3;
		private const int remoteSimSteps = 4;

		private WizardModeSelector _modePanel;
		private WizardConfigurator _configPanel;
        private WizardStatus _statusPanel;
        private WizardRemoteConnection _remoteConPanel;
		private IWin32Window _parent;

        /// <summary>
        /// Values double as list indices in Show; Null is never inserted into the list.
        /// </summary>
        public enum Panels { ModeSelector, Connection, Configuration, Status, Null };

        public enum Outcome
        {
            Deployed,
            Failed,
            NotTried
        }


		public WizardManager(IWin32Window parent)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)  TraceLogEx.Write("> WizardManager.ctor");

			this._modePanel = new WizardModeSelector();
			// Later panels get references to earlier ones so they can read the choices made there,
			// so construction must follow this order.
			this._configPanel = new WizardConfigurator(this._modePanel);
            this._remoteConPanel = new WizardRemoteConnection();
            this._statusPanel = new WizardStatus(this._configPanel, this._modePanel, this._remoteConPanel);
            this._parent = parent;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardManager.ctor");
		}
		public void Show()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)  TraceLogEx.Write("> WizardManager.Show");
            
            List<PELRENIX.STB.Wizard.WizardBase> wizardPanels = new List<PELRENIX.STB.Wizard.WizardBase>();

            // Inserting at each index in ascending order behaves like Add; inserting out of order
            // would throw, since Insert requires index <= Count.
            wizardPanels.Insert((int) Panels.ModeSelector, this._modePanel);
            wizardPanels.Insert((int) Panels.Connection, this._remoteConPanel);
            wizardPanels.Insert((int) Panels.Configuration, this._configPanel);
            wizardPanels.Insert((int) Panels.Status, this._statusPanel);

            int currentPanelIndex = 0;
            int previousPanelIndex = -1;

            PELRENIX.STB.Wizard.WizardBase currentPanel;

            bool wizardEnded = false;
            while (wizardEnded == false)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show CurrentPanelIndex:{0}, previousPanelIndex:{1}", currentPanelIndex, previousPanelIndex);

                // "Display" index handles ui stuff, we want to hit all the panels.
                int panelDisplayIndex = currentPanelIndex + 1;
                // For local mode, panels after Connection shift down one step. Example:
                // Configuration (index 2) shows step 2 of 3 locally, or step 3 of 4 remotely.
                if (this._modePanel.UserSelectedLocalSim() == true && currentPanelIndex > (int)Panels.Connection)
                {
                    panelDisplayIndex = panelDisplayIndex - 1;
                }

                int totalPanels;

                // Hide connection panel if its local
                if (this._modePanel.UserSelectedLocalSim() == true)
                {
                    totalPanels = localSimSteps;
                }
                else
                {
                    totalPanels = remoteSimSteps;
                }
            

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show panelDisplayIndex:{0}, totalPanels:{1}", panelDisplayIndex, totalPanels);
                
                

                currentPanel = wizardPanels[currentPanelIndex];

                currentPanel.SetTitle(panelDisplayIndex, totalPanels);

                // The previous index (-1 on the first pass) lets the panel know which panel it was
                // reached from.
                currentPanel.ShowDialog(this._parent, previousPanelIndex);

                // This is recorded before the index changes, so the next panel shown receives the
                // panel just left.
                previousPanelIndex = currentPanelIndex;


                // A panel closed without a recognised button ends the wizard, just like Finished.
                switch (currentPanel.LastClick)
                {
                    case PELRENIX.STB.Wizard.WizardBase.ButtonClick.Null:
                        wizardEnded = true;
			            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Null click, wizard complete.");
                        break;
                    case PELRENIX.STB.Wizard.WizardBase.ButtonClick.Previous:
                        currentPanelIndex -= 1;
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Previous click, navigating back to currentPanelIndex:" + currentPanelIndex);
                        // Going back from Configuration in local mode skips Connection and lands
                        // on the mode selector (index 0).
                        if (currentPanelIndex == (int)Panels.Connection && this._modePanel.UserSelectedLocalSim() == true)
                        {
                            currentPanelIndex -= 1;
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Skipping connect panel due to local config, navigating back to currentPanelIndex:" + currentPanelIndex);
                        }
                        break;
                    case PELRENIX.STB.Wizard.WizardBase.ButtonClick.Next:
                        currentPanelIndex += 1;
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Next click, navigating forward to currentPanelIndex:" + currentPanelIndex);
                        // Going forward from the mode selector in local mode jumps straight to
                        // Configuration (index 2).
                        if (currentPanelIndex == (int)Panels.Connection && this._modePanel.UserSelectedLocalSim() == true)
                        {
                            currentPanelIndex += 1;
                            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Skipping connect panel due to local config, navigating forward to currentPanelIndex:" + currentPanelIndex);
                        }
                        break;
                    case PELRENIX.STB.Wizard.WizardBase.ButtonClick.Finished: // handles cancel and next to final.
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Finished Click.");
                        wizardEnded = true;
                        break;
                    default:
                        wizardEnded = true;
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Could not determine click type.");
                        break;
                }

            }

			if (TraceLogEx.traceSwitch.TraceVerbose)  TraceLogEx.Write("< WizardManager.Show");
		}

        public bool IsStbRestartRequired()
        {
            // Reads the status panel's flag directly, so it only means something after Show has
            // run.
            return this._statusPanel.restartRequired;
        }


        public Outcome GetOutcome()
        {
            // Activation is checked first; the deployed flag is only consulted once the status
            // panel has activated at least once.
            if (this._statusPanel.hasActivatedOnce == false)
                return Outcome.NotTried;

            if (this._statusPanel.isDeployedSuccessfully == true)
                return Outcome.Deployed;
            

            // hasActivated == true, isDeployed == false;
            return Outcome.Failed;
        }



	}
}
