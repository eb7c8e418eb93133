/*
 * Maps flight plan source paths to integer ids, with load and save operations.
 */
using PELRENIX.Simulator.Objects;

namespace PELRENIX.Simulator.Objects
{
    public interface IFlightPlanSourcePathDB
    {
        void Load();
        void Load(RemoteAirportCache airportCache);
        void Save();

        int Add(string sourcePath);
        string Get(int id);
    }
}
