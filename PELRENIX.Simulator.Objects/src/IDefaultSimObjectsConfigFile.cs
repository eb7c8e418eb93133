/*
 * Reads default sim object config items into a caller's list and reports content errors through a
 * callback.
 */
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    public interface IDefaultSimObjectsConfigFile
    {
        void Read(List<SimContentConfigItem> configItems, bool includeDisabledItems,
                    CompilationManager.StringEventHandler reportContentError);
    }
}
