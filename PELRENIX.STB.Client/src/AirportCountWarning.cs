/*
 * Warning dialogue for an airport flight count that has gone below zero; whether it is suppressed
 * is read from, and saved to, the application settings.
 */
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Client
{
	public class AirportCountWarning : WarningDialogue
	{
		/// <summary>
		/// The base gets a null message; the text is set later by UpdateMessage.
		/// </summary>
		public AirportCountWarning() : base((string)null)
		{ }

		public override bool IsSupressed()
		{
			return Properties.Settings.Default.AirportCount_SupressWarrning;
		}

		protected override void SaveSettings(bool warningControlState)
		{
			Properties.Settings.Default.AirportCount_SupressWarrning = warningControlState;
			// Saving persists the choice so it still applies after a restart.
			Properties.Settings.Default.Save();
		}

		/// <summary>
		/// Update the next flight and message to show in the dialog
		/// </summary>
		public void UpdateMessage(string direction, string airport, string icao)
		{
			Message.Text = string.Format("The {0} flight count at airport {1} ({2}) has gone below zero.  This typically means something unexpected has occurred in {3}.  Please report this to Contoso Software; click the 'About' action in the Help menu for contact details.", 
				direction, airport, icao, FlightSimulator.GetShortSimulatorName());
		}
	}
}
