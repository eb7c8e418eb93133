/*
 * Returns lists of sim object configs and scenery configs.
 */
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    public interface ISimContentDatabase
    {
        List<SimContentConfigItem> GetSimObjectConfigs();

        List<SimContentConfigItem> GetSceneryConfigs();
    }
}
