/*
 * Contract for filling a list of content config items, optionally keeping disabled ones.
 */
using System.Collections.Generic;
using System.ServiceModel;

using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    public interface IDefaultSceneryLibrary
    {
        void Read( List<SimContentConfigItem> configItems, bool includeDisabledItems );
    }
}
