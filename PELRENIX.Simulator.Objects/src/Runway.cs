using System;

using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// A runway parsed from one tokenised record, holding its start and centre coordinates, its
    /// heading and any closure flags.
    /// </summary>
    [Serializable()]
    public class Runway
    {
        private string _designation;
        private double _startLatitude;
        private double _startLongitude;
        private double _centreLatitude;
        private double _centreLongitude;
        private double _orientation;

        public enum TYPES
        {
            DEPARTURE,
            ARRIVAL,            
        }


        public string designation
        {
            get { return _designation; }
        }

        public double startLatitude
        {
            get { return _startLatitude; }
        }
        public double startLongitude
        {
            get { return _startLongitude; }
        }
        public double centreLatitude
        {
            get { return _centreLatitude; }
        }
        public double centreLongitude
        {
            get { return _centreLongitude; }
        }
        public double orientation
        {
            get { return _orientation; }
        }
        public bool isClosedToTakeOff
        {
            get { return _closedToTakeOff; }
        }
        public bool isClosedToLanding
        {
            get { return _closedToLanding; }
        }
        private bool _closedToTakeOff=false;
        private bool _closedToLanding=false;

        /// <summary>
        /// Tokens are read by position: 1 is the designator with a leading character that is
        /// dropped, 2 and 3 are the start position, 5 is the heading, 10 and 11 are the centre
        /// position, and 13, plus 14 when present, carry closure markers. Fewer than 14 tokens
        /// throws.
        /// </summary>
        public Runway(string[] tokens)
        {            
            this._designation = Runway.DecodeDesignator(tokens[1].Substring(1)); 
            this._startLatitude = Convert.ToDouble(tokens[2], Language.fsNFI);
            this._startLongitude = Convert.ToDouble(tokens[3], Language.fsNFI);
            // Headings are parsed with the simulator's number format, so the decimal separator
            // does not depend on the machine's locale.
            this._orientation = Convert.ToDouble(tokens[5], Language.fsNFI);                                                                         
            this._centreLatitude = Convert.ToDouble(tokens[10], Language.fsNFI);
            this._centreLongitude = Convert.ToDouble(tokens[11], Language.fsNFI);                        

            // Left write convetion requires heading deviation
            if (this._designation.EndsWith("L"))            
                Coordinates.IncreaseBearing(ref this._orientation, 10);            
            else // Assume Right, and apply adjustment                                                  
                if (this._designation.EndsWith("R"))
                    Coordinates.DecreaseBearing(ref this._orientation, 10);            

            // A marker is either CT (closed to take-off) or CL (closed to landing); anything else
            // leaves both flags false.
            if (tokens[13] == "CT")
                this._closedToTakeOff = true;
            else
                if (tokens[13] == "CL")
                    this._closedToLanding = true;

            // Some of the early examples seem to have an extra column 
            if (tokens.Length == 15)
            {
                // The extra fifteenth column can set the second flag, so a runway can end up
                // closed both ways.
                if (tokens[14] == "CT")
                    this._closedToTakeOff = true;
                else
                    if (tokens[14] == "CL")
                        this._closedToLanding = true;                
            }
        }

        public override string ToString()
        {
            return this._designation.ToString();
        }
       
        public double CalculateStartDistance(ref Aircraft.SIMPLE_VECTOR vector)
        {
            return Coordinates.CalculateDistance(this._startLatitude, this._startLongitude, vector.latitude, vector.longitude);
        }

        public double CalculateStartDistance(double latitude, double longitude)
        {
            return Coordinates.CalculateDistance(this._startLatitude, this._startLongitude, latitude, longitude);
        }

        public double CalculateCentreDistance(ref Aircraft.SIMPLE_VECTOR vector)
        {
            return Coordinates.CalculateDistance(this._centreLatitude, this._centreLongitude, vector.latitude, vector.longitude);
        }

        public double CalculateCentreDistance(double latitude, double longitude)
        {
            return Coordinates.CalculateDistance(this._centreLatitude, this._centreLongitude, latitude, longitude);
        }
        
        /// <summary>
        /// The ATC in flight simulator provides runway orientation (nnn) and designation (NN(Q) whereQ can be R Left or right or C Centre) independently. 
        /// This function uses both these numbers to reconstuct the correct runway designator. 
        /// The Runway headings are either truncated to match the orientaio part, of the designator, but can also be rounded up due ot earlier truncating in the FS Ground Controller..
        /// E.g. a heading of 009 can be publihed as either runway 09, or 10. Ergo a runway oriented 103 could be runway 09 if the bearing was orginail in the range [103.5,104.49999....], the magnetic varation to true.
        /// </summary>
        public static string DecodeDesignator(string designator)
        {
            string value;
            string qualifier;
            
            // The designator is one or two value digits followed by one qualifier digit. For
            // example "091" decodes to "9L" and "270" decodes to "27". Any other length throws.
            if (designator.Length == 2)
            {
                value = designator.Substring(0, 1);
                qualifier = designator.Substring(1, 1);
            }
            else
            {
                if (designator.Length==3)
                {
                   value = designator.Substring(0, 2);
                   qualifier = designator.Substring(2, 1);
                }
                else
                throw new ArgumentException(String.Format("DecodeDesignator: Invalid runway designator {0}",designator));
            }

            // These cases are for handing the diffeent string format used ot describer parallel runways. Also covers the previous format used for magnetic north.
            switch (value)
            {                                                                                  
                // Values 37 to 52 stand for compass-direction names rather than numbered headings,
                // and for these the qualifier digit is ignored.
                case "37":
                    return "N-S";                    
                case "38":
                    return "E-W";                    
                case "39": // North west to south east
                    return "NW-SE";                    
                case "40": // South east to north west
                    return "SE-NW";                    
                case "41": // South to North                     
                    return "S-N";                    
                case "42": // West to East                    
                    return "W-E";                    
                case "43": // South west to north east                                        
                    return "SW-NE";                    
                case "44": // North east to south west
                    return "NE-SW";                    
                case "45":
                    return "N";                    
                case "46":
                    return "W";                    
                case "47":
                    return "NW";                    
                case "48":
                    return "SW";                    
                case "49":
                    return "S";                    
                case "50":
                    return "E";                    
                case "51":
                    return "SE";                    
                case "52":
                    return "NE";               
                default:
                    // Only one leading zero is stripped, so "09" becomes "9".
                    if (value[0] == '0')
                        value = value.Substring(1);
                    qualifier = Runway.ConvertQualifier(qualifier);                
                    return String.Format("{0}{1}", value, qualifier);
            }                      
        }

        /// <summary>
        /// Maps the qualifier digit to a suffix. "0" gives null, which String.Format renders as
        /// empty, so there is no suffix. Unknown digits throw.
        /// </summary>
        public static string ConvertQualifier(string qualifier)
        {
            switch (qualifier)
            {
                case "0":
                    return null;
                case "1":
                    return "L";                
                case "2":
                    return "R";
                case "3":
                    return "C";
                case "4":
                    return "W";                    
                default:
                    throw new ArgumentException(String.Format("ConvertQualifier: Invalid runway qualifier {0}.", qualifier));             
            }
        }
    }    
}
