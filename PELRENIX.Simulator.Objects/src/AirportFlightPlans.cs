/*
 * Holds the flight plans arriving at and departing from one airport for one aircraft registration.
 * Plans are appended in call order. Both lists are exposed directly, so callers can also change
 * them without going through the Add methods. ToString reports the airport, the registration and
 * the size of each list.
 */
using System.Collections.Generic;

namespace PELRENIX.Simulator.Objects
{
    [System.Serializable]
    public sealed class AirportFlightPlans
    {
        private string _registration = null;
        private string _airportIcao = null;

        private List<FlightPlan> _arrivals = new List<FlightPlan>();
        private List<FlightPlan> _departures = new List<FlightPlan>();

        public AirportFlightPlans(string airportIcao, string registration)
        {
            _registration = registration;
            _airportIcao = airportIcao;
        }

        public List<FlightPlan> Arrivals 
        {
            get { return _arrivals; }
        } 

        public List<FlightPlan> Departures 
        {
            get { return _departures; }
        } 

        public void AddArrival(FlightPlan thePlan)
        {
            _arrivals.Add(thePlan);
        }

        public void AddDeparture(FlightPlan thePlan)
        {
            _departures.Add(thePlan);
        }

        public override string ToString()
        {
            return string.Format("Airport:{0}, Aircraft: {1}, Arrivals:{2}, Departures:{3}", 
                _airportIcao, _registration, _arrivals.Count, _departures.Count);
        }
    }
}
