/*
 * Fills caller-supplied lists of sim object and scenery configs, optionally with disabled items,
 * and reports content errors through the callback.
 */
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    public interface IAddOnsDatabase
    {
        void GetConfigs(List<SimContentConfigItem> simObjectConfigs,
                        List<SimContentConfigItem> sceneryConfigs,
                        bool includeDisabledItems,
                        CompilationManager.StringEventHandler reportContentError);
    }
}
