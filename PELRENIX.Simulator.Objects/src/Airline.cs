/*
 * Declares an Airline class with an empty constructor and a nested CONFIGURATION_DATA struct. The
 * struct holds an airline's public name, IATA and ICAO codes and its flight type.
 */
namespace PELRENIX.Simulator.Objects
{
    public class Airline
    {
        public Airline()
        {
        }

        public struct CONFIGURATION_DATA
        {
            /// <summary>
            /// The fields are set only here and exposed through read-only properties. A
            /// default-constructed value therefore has null strings and the default FLIGHT_TYPE.
            /// </summary>
            public CONFIGURATION_DATA(string publicAirlineName, string iataCode, string icaoCode, Aircraft.FLIGHT_TYPE flightType)
            {
                _publicAirlineName = publicAirlineName;
                _iataCode = iataCode;
                _icaoCode = icaoCode;
                _flightType = flightType;
            }

            private string _publicAirlineName;
            private string _iataCode;
            private string _icaoCode;
            private Aircraft.FLIGHT_TYPE _flightType;

            public string publicAirlineName
            {
                get { return _publicAirlineName; }
            }
            public string iataCode
            {
                get { return _iataCode; }
            }
            public string icaoCode
            {
                get { return _icaoCode; }
            }

            public Aircraft.FLIGHT_TYPE flightType
            {
                get { return _flightType; }
            }

        }   // struct CONFIGURATION_DATA
    }
}
