/*
 * Declares the flight plan source and flight type enumerations and the registration truncation
 * length for traffic classes; the source type starts as NO_VALUE and is exposed read-only.
 */
using System;

using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
    class Traffic
    {
        public enum FLIGHTPLAN_TYPE : byte
        {
            NO_VALUE = 0,
            TRAFFIC_TOOLS=1,
            TRAFFIC_DATABASE_BUILDER =2,
            BGL=3,
            BGL_NON_TRAFFIC=4,
        }

        protected enum FLIGHT_TYPE
        {
            NO_VALUE,
            IFR,
            VFR
        }

        public FLIGHTPLAN_TYPE FlightPlanType{get{return this.flightPlanType;}}
        
        protected FLIGHTPLAN_TYPE flightPlanType =FLIGHTPLAN_TYPE.NO_VALUE;
        protected const UInt16 FS_AIRCRAFT_REGISTRATION_TRUNCATION_LENGTH=7; //ESP has a very big limit.
    }
}
