/*
 * Holds the tooltip texts for the wizard's deployment options: UT2, the simulator content, the
 * View AI camera and the airport database compile. Three of them embed the simulator name from
 * FlightSimulator.GetSimulatorName(). That call runs once, when the static fields are initialised,
 * so the name is fixed from the class's first use. The class has no state of its own beyond these
 * static strings.
 */
using PELRENIX.STB.Simulator;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Wizard
{
    public class WizardConfiguratorHelper
    {
        /// <summary>
        /// This field and addOnSimContentTT are static but not readonly, so other code can reassign
        /// them. The texts declared readonly or const cannot change.
        /// </summary>
        public static string ut2TT = "Configure Flight1 Ultimate Traffic 2 to talk to STB.  Requires UT2 V2.07 or later." ;

        public static string addOnSimContentTT = string.Format("Installs the STB {0} plugin which provides services such as Delete AI, and an invisible user aircraft useful for Shadow AI.", FlightSimulator.GetSimulatorName());

        public const string addOnSimContentUnDeployableTT = "Click the icon for more information about why the plugin and invisible aircraft are unavailable.";
        public static readonly string viewAiTT = string.Format("Configures a simulator camera so AI aicraft may be selected for viewing in the main {0} display.", FlightSimulator.GetSimulatorName());
        public const string viewAiUnDeployableTT = "Click the icon for more information about why the View AI Camera is unavailable.";
        public static readonly string compileDbTT = string.Format("Compiles the airport database from the {0} facility description files and traffic schedules.  The database contains runway and parking information, and traffic schedules and is used to calculate distances and display predicted flights.", FlightSimulator.GetSimulatorName());
        public const string DbUncompilableTT = "Click the icon for more information about why the Compile Database option is unavailable.";

        public WizardConfiguratorHelper()
        {
        }
    }
}
