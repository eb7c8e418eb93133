/*
 * Reads add-on config items into a caller's list and reports content errors through a callback.
 */
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    public interface IAddonsConfigFiles
    {
        void Read(List<SimContentConfigItem> addOnItems, bool includeDisabledItems,
                CompilationManager.StringEventHandler reportContentError);
    }
}
