using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Wizard;

using LockheedMartin.Prepar3D.SimConnect;

namespace Wizard
{
    /// <summary>
    /// Main user interface for the data server.
    /// Contains 2 panels, the config panel and the
    /// status panel.
    /// </summary>
	public class WizardManager
    {
		#region Definitions

		public enum Outcome
		{
			Deployed,
			Failed,
			NotTried
		}

		private const int steps = 2;		// There are currently 2 panels in use and no NULL to use below.

		private enum Panels
        {
            Configuration,
            Status,
            Null
        }
        #endregion

        #region Attributes

		private WizardConfigurator _configPanel;
		private WizardStatus _statusPanel;
		private IWin32Window _parent;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for user interface.
        /// Instantiates the individual panels.
        /// </summary>
		public WizardManager(IWin32Window parent)
        {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardManager.ctor");

			_configPanel = new WizardConfigurator();
            // The status panel is given the configurator, so both panels are built once and the
            // same instances are shown again on every pass.
            _statusPanel = new WizardStatus(_configPanel);
			_parent = parent;

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardManager.ctor");
        }
        #endregion

        #region Methods
        /// <summary>
        /// The wizard manages the user interface and visibility
        /// of its members. Sets which panel should be visible.
        /// </summary>
		public void Show()
        {
			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> WizardManager.Show");

			List<WizardBase> panels = new List<WizardBase>();

			// Each panel is stored at the index of its Panels value, so Configuration is 0 and
			// Status is 1. The loop's panel counter relies on this order.
			panels.Insert((int)Panels.Configuration, _configPanel);
			panels.Insert((int)Panels.Status, _statusPanel);

			int panel = 0;
			WizardBase userInterface;
			bool result = false;

			// Each pass shows one panel modally and then moves by its LastClick. The loop only
			// exits on Null, Finished or an unrecognised click.
			while (!result)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Displaying Panel Index:" + panel.ToString());

				userInterface = panels[panel];
				userInterface.ShowDialog(_parent);

				switch (userInterface.LastClick)
				{
					// A Null click ends the wizard the same way Finished does, and the panel index
					// is left where it was.
					case WizardBase.ButtonClick.Null:
						result = true;
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Null click, wizard complete.");
						break;
					case WizardBase.ButtonClick.Previous:
						// Nothing clamps the index, so Previous on the first panel gives -1 and
						// Next on the last gives 2. Either would make panels[panel] throw, so it
						// is assumed the panels never offer those buttons there.
						panel--;
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Previous click, navigating back to panelIndex:" + panel.ToString());
						break;
					case WizardBase.ButtonClick.Next:
						panel++;
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Next click, navigating forward to panelIndex:" + panel.ToString());
						break;
					case WizardBase.ButtonClick.Finished:
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Finished Click.");
						result = true;
						break;

					// This should never be hit now, just here for code completion.
					default:
						result = true;
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("WizardManager.Show Could not determine click type.");
						break;
				}
			}

			if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< WizardManager.Show");
		}

		public WizardManager.Outcome GetOutcome()
		{
			// If the status panel was never activated, deployment was not attempted, and its
			// success flag is ignored.
			if (_statusPanel.hasActivatedOnce == false) return WizardManager.Outcome.NotTried;
			else if (_statusPanel.isDeployedSuccessfully) return WizardManager.Outcome.Deployed;
			else return WizardManager.Outcome.Failed;
		}
        #endregion
    }
}
