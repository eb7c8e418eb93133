using PELRENIX.STB.Client;

namespace PELRENIX.STB.SimConnectWrapper
{
    /// <summary>
    /// Request and data definition ids the observer views use, named by what they ask for. Each
    /// is the StbSimConnect id whose reply case reads the data it carries.
    /// </summary>
    internal static class AbstractObserver
    {
        /// <summary>Situation of the user aircraft for placing the flyby observer on it.</summary>
        public const uint OBSERVER_WORLD_COORDINATES_DEFINITION_REQUEST_ID = (uint)StbSimConnect.DATA_REQUESTS.FLYBY_OBSERVE_USER;
        public const int OBSERVER_COORDINATES_HEADING_DEFINITION_REQUEST_ID = (int)StbSimConnect.DATA_DEFINITIONS.FLYBY_OBSERVER_FOR_SIMOBJECT;

        /// <summary>Position and heading of the tracked object for moving the observer to its other side.</summary>
        public const uint FLYBY_OBSERVER_SWITCH_SIDES_REQUEST_ID = (uint)StbSimConnect.DATA_REQUESTS.FLYBY_OBSERVER_SWITCH_SIDES;
        public const int SIMCONNECT_DATA_DEFINITION_COORDINATES_HEADING_DEFINITION_REQUEST_ID = (int)StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING;
    }
}
