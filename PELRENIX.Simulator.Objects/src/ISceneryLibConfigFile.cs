/*
 * Reads scenery library records into a caller's list, optionally including disabled ones.
 */
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    public interface ISceneryLibConfigFile
    {
        void Read(List<SimContentConfigItem> fullSceneryRecords, bool includeDisabledItems);
    }
}
