/*
 * Loads, saves and validates SimConnect client settings and links the simulator computer name and
 * port to Windows Forms text boxes.
 */
using System.Windows.Forms;

namespace PELRENIX.Simulator.Objects
{
    public interface ISimConnectClientConfig
    {
        bool Load();
        bool Save();

        void InitialiseSimComputerWidget(TextBox widget);
        void InitialisePortWidget(TextBox widget);

        void SetSimComputerName(TextBox widget);
        string SetPort(TextBox widget);

        string Validate();
    }
}
