/*
 * Holds an airport code and its description as a mutable pair that the constructor fills directly;
 * ToString yields only the description, and IsSpecial reports true just when the code equals
 * "_ALL" exactly, case-sensitive.
 */
namespace PELRENIX.STB.Client
{
    public sealed class AirportSummary
    {
        public AirportSummary(string Code, string Description)
        {
            _code = Code;
            _airportDescription = Description;
        }

        private string _code;
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        private string _airportDescription;
        public string AirportDescription
        {
            get { return _airportDescription; }
            set { _airportDescription = value; }
        }

        public bool IsSpecial()
        {
            return Code == "_ALL";
        }

        public override string ToString()
        {
            return _airportDescription;
        }

    }
}
