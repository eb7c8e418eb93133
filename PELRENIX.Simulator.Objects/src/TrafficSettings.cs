/*
 * Holds two BGL traffic percentages (airline and GA) and two UT2 percentages (weekly and daily),
 * and renders them for display. INVALID_TRAFFIC, one above MAX_TRAFFIC, is the sentinel shown as
 * N/A. Values can be set all at once, or copied in airline or GA pairs from another instance.
 * UpdateBglValues replaces them and reports whether anything changed. GetCombinedBglValue packs
 * the two BGL values into one number.
 */
using System;

using System.Text;

namespace PELRENIX.Simulator.Objects 
{
    
    /// <summary>
    /// Values read from traffic database, e.g. CSID default settings, or written to it, i.e. result of calculations made by STB user initiated changes.
    /// </summary>
    public class TrafficSettings
    {        
        public uint bglAirline {get; private set;}
        public uint bglGA {get; private set; }

        public byte ut2Daily { get; private set; }
        public byte ut2Weekly { get; private set; }

        public const byte INVALID_TRAFFIC = 101;    
        public const UInt32 COMBINED_INVALID_TRAFFIC =  2147483647;
        public const byte MAX_TRAFFIC = 100;
        public const byte MIN_TRAFFIC = 0;
          
        /// <summary>
        /// Gives all four values the same start value, for example INVALID_TRAFFIC to show every
        /// field as N/A.
        /// </summary>
        public TrafficSettings(byte value)
        {
            this.bglAirline = value;

            this.bglGA = value;

            this.ut2Daily = value;

            this.ut2Weekly = value;
        }

        public override string ToString()
        {
            return this.ToDisplayString(true);
        }

        /// <summary>
        /// With airline 50, GA 30, weekly 40 and daily 101 this gives "Airline:50%, GA:30%, UT2
        /// Weekly:40%, UT2 Daily:N/A"; with includeUt2 false it stops at "Airline:50%, GA:30%."
        /// </summary>
        public string ToDisplayString(bool includeUt2)
        {
           StringBuilder sb = new StringBuilder();

           sb.Append("Airline:");
           if (this.bglAirline == TrafficSettings.INVALID_TRAFFIC)           
               sb.Append("N/A, ");           
           else
           {
               sb.Append(this.bglAirline);
               sb.Append("%, ");
           }

           sb.Append("GA:");
           if (this.bglGA == TrafficSettings.INVALID_TRAFFIC)
               sb.Append("N/A, ");
           else
           {
               sb.Append(this.bglGA);
               sb.Append("%");
           }

           if (!includeUt2)
           {
                sb.Append(".");
                return sb.ToString();
           }

           sb.Append(", UT2 Weekly:");
           if (this.ut2Weekly == TrafficSettings.INVALID_TRAFFIC)
               sb.Append("N/A, ");
           else
           {
               sb.Append(this.ut2Weekly);
               sb.Append("%, ");
           }

           sb.Append("UT2 Daily:");
           if (this.ut2Daily == TrafficSettings.INVALID_TRAFFIC)
               sb.Append("N/A");
           else
           {
               sb.Append(this.ut2Daily);
               sb.Append("%.");
           }

           return sb.ToString();
        }
              
       
        /// <summary>
        /// Airline values pair with UT2 weekly, and GA values pair with UT2 daily.
        /// </summary>
        public void SetAirlineValues(TrafficSettings valueSource)
        {
            this.bglAirline = valueSource.bglAirline;
            this.ut2Weekly = valueSource.ut2Weekly;
        }

        public void SetGAValues(TrafficSettings valueSource)
        {
            this.bglGA = valueSource.bglGA;
            this.ut2Daily = valueSource.ut2Daily;            
        }
         
        
        public void SetBglValues(uint airlineValue, uint gaValue)
        {
            this.bglAirline = airlineValue;
            this.bglGA = gaValue;   
        }
                
      
        public void SetUt2Values(int weeklyValue,int dailyValue)
        {
            // Each int is narrowed to a byte; in the default unchecked context 300 becomes 44.
            this.ut2Weekly = (byte)weeklyValue;
            this.ut2Daily = (byte)dailyValue;                                                            
        }          

        public bool UpdateBglValues(UInt32 combinedValue)
        {
            // Splits off the low byte from the remaining upper bits before delegating to the
            // two-value overload; 0x1E32 gives 0x32 (50) and 0x1E (30).
            UInt32 airlineValue = combinedValue & 0x000000ff;
            UInt32 gaValue = combinedValue >> 8;

            return UpdateBglValues(gaValue,airlineValue);                
        }

        public bool UpdateBglValues(UInt32 newAirlineValue, UInt32 newGAValue)
        {
            // Each value is assigned only when it differs, and the result is true if either one
            // changed.
            bool valueChanged=false;            
           
            if (this.bglGA != newGAValue)
            {
                this.bglGA = newGAValue;
                valueChanged = true;
            }

            if (this.bglAirline != newAirlineValue)
            {
                this.bglAirline = newAirlineValue;
                valueChanged = true;
            }

            return valueChanged;                               
        }
           
        // Combines the seperate Airline and GA values into a 2 byte value.
        public uint GetCombinedBglValue()
        {            
            // For airline 50 and GA 30 this gives 50 × 256 + 30 = 12830.
            uint combinedValue = (this.bglAirline*256) + this.bglGA;
            return combinedValue;
        }            
    }
}
