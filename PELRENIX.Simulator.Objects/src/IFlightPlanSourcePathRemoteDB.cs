/*
 * Fetches every flight plan source path from a remote database.
 */
namespace PELRENIX.Simulator.Objects
{
    public interface IFlightPlanSourcePathRemoteDB
    {
        string[] GetAllFlightPlanSources();
    }
}
