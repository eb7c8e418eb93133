/*
 * Loads, creates, validates and saves a SimConnect server config file, checks that it and its
 * folder exist, and manages a global entry.
 */
using System.Windows.Forms;

namespace PELRENIX.Simulator.Objects
{
    public interface ISimConnectServerConfig
    {
        bool FileExists();
        bool FolderExists();
        bool Load(ref string errorMsg);
        bool Save();
        void CreateDefaults();

        void InitialiseSimComputerWidget(Label widget);

        void SetSimComputerName(Label widget);

        string Validate();

        bool ContainsGlobal();
        bool AddGlobal();
    }
}
