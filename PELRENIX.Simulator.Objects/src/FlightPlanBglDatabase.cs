using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects;

/// <summary>
/// A BGL database of Scheduled Aircraft flights ("Traffic" layer of BGLs ("AI_Traffic/scheduled/flightschedule_bglcomp.xml"))
/// </summary>
public class FlightPlanBglDatabase : BglDatabase
{

    //Private constants
    #region Private Constants
    /// <summary>
    /// The Unicode Character used as a hypen within the original AI/FS aircraft file titles. 
    /// This unicode character shows up as a black-diamond-question mark.
    /// This needs to be replaced by a "good-hyphen" if it gets used as a filename.
    /// </summary>
    private const char BAD_HYPHEN = '�';

    /// <summary>
    /// The Unicode Character used as a replacement hypen. unicodes 0x2d (short hypen) and 0x2010 (long hypen) are 
    /// not acceptable here as they cause comparison failures (in Unicode, we compare C# string values).
    /// </summary>
    private const char GOOD_HYPHEN = '\u00AD';

    // Values over and above their position in this record type.
    public const byte AIRCRAFT_ID_OFFSET          = 0x08;
    /// <summary>
    /// All four offsets are measured from the start of the operating aircraft record. The leg
    /// records begin at AIRCRAFT_RECORD_SIZE (22).
    /// </summary>
    public const byte AIRCRAFT_REGISTRATION_OFFSET = 0x0C;
    public const byte PERCENT_AI_OFFSET           = 0x14;
    public const byte AIRCRAFT_CODED_DATA_OFFSET  = 0x15;

    /// <summary>
    /// FS9/PF3 and FSX/P3D flight plans have different database structures as we describe below.
    /// For any given offset into this byte array, they also have different associated data fields.
    /// Having all possible data fields in our FLIGHTPLAN_LEG record structure would be wasteful, so we can "decode" different items, at the relevant array offset, for different simulator layouts.
    /// Below are two sets of constants, one to decode FSX and P3D flightplan databases, and a second for FS9 and PF3
    /// </summary>
    #region Flight Plan SQL record data offsets

    #region FSX/P3D Flight Plan SQL Record Constants

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset within each destination record within the flight plan record, 
    /// for the departure time of day in rwo bytes. Read as an unsigned 16-bit (double-byte) integer, relative to 00:00:00.
    /// Hance the value 65,535 represents 18 Hours, 12 Minutes and 15 Seconds.
    /// The unsigned time value, read in 2 bytes, is added to shift the time later in the day.
    /// </summary>    
   //Value 1. Departure time, two bytes; seconds measured since previous midnight.
    private const byte FSX_P3D_DEPARTURE_TIME_OFFSET                    = 0x01;

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset for the number of days to add beyond the next midnight for departure time.
    /// Taking a day repeat value of one implies the aircraft will depart today, two implies departure
    /// tomorrow. hence 3 is the day *after* today (not the third meta-day of four starting today).
    /// The maximum value used in Freemeantime is of 3 for “three*-days” in repeat once per. 
    /// Less common repeats are twice* per, four times* per or seven times* per week.
    /// </summary>
    private const byte FSX_P3D_DEPARTURE_REPEAT_OFFSET                  = 0x03;

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset within the flight plan record, for the arrival time of day.
    /// </summary>
    private const byte FSX_P3D_ARRIVAL_TIME_OFFSET                      = 0x05;

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset within the flight plan record, the number of days to add 
    /// beyond the departure day (equivalent to the repeat rule ".arrDayOfRepeat" in PSS).
    /// </summary>
    private const byte FSX_P3D_ARRIVAL_REPEAT_OFFSET                    = 0x07;

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset to the destination airport, relative to the start of this BGL's database. 
    /// The FSX/P3D traffic destination IDs are four characters.
    /// </summary>
    private const byte FSX_P3D_DESTINATION_OFFSET                       = 0x08;

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset within the flight plan record, for encoded destination data such as cruising altitude, arrival time and flight number offsets.
    /// </summary>
    private const byte FSX_P3D_FLIGHTPLAN_LEG_CODED_OFFSET              = 0x0C;

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset within the flight plan record, to the start of the next departure leg.
    /// </summary>
    private const byte FSX_P3D_FLIGHTPLAN_LEG_RECORD_SIZE               = 0x10; 
    #endregion

    #region FS9.x/PF3 Flight Plan SQL Record Constants

    /// <summary>
    /// FS9.x/PF3 traffic BGLs SQL record structure offset within each destination record within the flight plan record, 
    /// for the departure time of day in rwo bytes. The low 13 bits hold the time of day, the top 3 bits the day repeat.
    /// </summary> 
    private const byte FS9_CODED_DEPARTURE_TIME_OFFSET                  = 0x00;

    /// <summary>
    /// FS9.x/PF3 traffic BGLs SQL record structure offset within each destination record within the flight plan record, 
    /// for the arrival time of day in rwo bytes. The low 13 bits hold the time of day, the top 3 bits the day repeat.
    /// </summary> 
    private const byte FS9_CODED_ARRIVAL_TIME_OFFSET                    = 0x02;

    /// <summary>
    /// FS9.x/PF3 traffic BGLs SQL record structure offset within each destination record within the flight plan record, 
    /// to the destination ID.
    /// </summary> 
    private const byte FS9_DESTINATION_OFFSET                           = 0x04;

    /// <summary>
    /// FS9.x/PF3 traffic BGLs SQL record structure offset within the flight plan record, for encoded destination data 
    /// such as cruising altitude, arrival time, departure and arrival day repeats and flight number offsets.
    /// </summary> 
    private const byte FS9_FLIGHTPLAN_LEG_CODED_OFFSET                  = 0x08;

    /// <summary>
    /// FS9.x/PF3 traffic BGLs SQL record structure offset within the flight plan record, to the start of the next departure leg.
    /// </summary> 
    private const byte FS9_FLIGHTPLAN_LEG_RECORD_SIZE                   = 0x0C;
    #endregion

    #endregion

    /// <summary>
    /// FSX/P3D traffic BGLs SQL record structure offset within the operating aircarft for size, identifier of the aircraft.
    /// </summary> 
    private const byte AIRCRAFT_RECORD_SIZE      = 0x16;

    /// <summary>
    /// A bit-mask, which is ANDed against the most significant in the pair of bytes represening flight number.
    /// Extracts the low order 6 bits of the flight number, held in the upper 6 bits of that byte.
    /// </summary> 
    private const byte FLIGHT_NUMBER_LOW_ORDER_6BIT_MASK = 0b11111100;
    /// <summary>
    /// These masks sit in a byte, so only the low 8 bits of the written literal count. Bit 1 flags
    /// arrival time and bit 0 flags flight number, both in the fourth coded byte.
    /// </summary>
    private const byte USE_ARRIVAL_TIME_MASK             = 0b0000000000000010;
    private const byte USE_FLIGHT_NUMBER_MASK            = 0b0000000000000001;
    /// <summary>
    /// A bit-mask, which is ANDed against the most significant in the pair of bytes represening cruising altitude.
    /// Extracts the two high order 2-bits (16,385..65,535th feet) from the value spread across 2 bytes.
    /// </summary> 
    private const byte ALTITUDE_HIGH_ORDER_2BIT_MASK     = 0b0000000000000011;

    /// <summary>
    /// The terminating sequence within the flight plan database would look like this (in a hex editor).
    /// 
    /// FE 00 00 00 00 00 00 00
    /// {8 bytes}
    /// 
    /// This is -2 on its own (characters 1 and 2), followed by six zeroes
    /// characters (3, 4, 5, and 6), followed by the last two characters 
    /// which are "dropped" off the right hand side.
    /// </summary>
    private const int LAST_FLIGHT_PLAN_MARKER = -2;

    /// <summary>
    /// In PSS, we have two masks, one for repeat periods and the second for whether or not an aircraft is IFR.
    /// </summary>
    public const uint REPEAT_PERIOD_MASK = 0b00000000000000000000000000001111;
    /// <summary>
    /// IFR is bit 4 of the coded aircraft byte, so the masked value is 0 or 16. The struct
    /// constructor turns any non-zero value into true.
    /// </summary>
    public const uint IFR_MASK           = 0b00000000000000000000000000010000;
    #endregion

    //private variables
    #region Private Variables  

    //BGL reader specific private variables
    private TrafficBgl.TRAFFIC_TYPE _trafficType;

    //Documentation
    private string _documentationStem;

    //From the aircraft SQL database
    private AircraftBglDatabase _aircraftBglDb;

    //From scheduled aircraft BGLs
    private AircraftCompiler _aircraftCompiler;

    //List of missing aircraft we don't have config entries in our aircraft.cfg files for.
    private List<string> _missingAircraft = new ();

    //List of airports the flight plans name but that are not in our airport database.
    private List<string> _missingAirports = new ();

    /// <summary>
    /// int.MaxValue stays only until the constructor assigns the real source id.
    /// </summary>
    private int _fpSourceId = int.MaxValue;
    #endregion

    #region Structures and nested classes

    /// <summary>
    /// For documentary and inspection purposes. Meaning we can decode an individual record
    /// and dump it to file for checking its entry in the database is correct.
    /// </summary>
    public struct OPERATING_AIRCRAFT_BGL
    {
        private ushort _aircraftId;
        private string _registration;
        private byte _percentAI;
        private FsScaledTime.REPEAT_PERIOD _repeatPeriod;
        private bool _ifr;
        private uint _flightPlanRecordLength;

        // Above supplied as we wrote to the database. Below derived from what we wrote to the database.

        public ushort         aircraftId           { get { return _aircraftId; } }
        public string         registration         { get { return _registration; } }
        public byte           percentAI            { get { return _percentAI; } }
        public FsScaledTime.REPEAT_PERIOD  RepeatPeriod                { get { return _repeatPeriod; } }
        public bool           isIfr                { get { return _ifr; } }
        public uint           flightPlanRecordLength { get { return _flightPlanRecordLength; } }

        /// <summary>
        /// Construct an instance.
        /// </summary>
        /// <param name="recordLength"></param>
        /// <param name="aircraftId"></param>
        /// <param name="registration"></param>
        /// <param name="percentAI"></param>
        /// <param name="repeatPeriod"></param>
        /// <param name="ifr"></param>
        public OPERATING_AIRCRAFT_BGL(uint recordLength, ushort aircraftId, string registration, byte percentAI, byte repeatPeriod, uint ifr)
        {           
            this._aircraftId          = aircraftId;
            this._registration        = registration;
            this._percentAI           = percentAI;
            this._repeatPeriod        = (FsScaledTime.REPEAT_PERIOD) repeatPeriod;
            this._ifr                 = Convert.ToBoolean(ifr);
            this._flightPlanRecordLength = recordLength;
        }

        public override string ToString()
        {
            return string.Format("OPERATING_AIRCRAFT_BGL: registration:{0}, percentAI:{1}, repeatPeriod:{2}, IFR:{3}, recordLength:{4}, aircraftId:{5}.",
                                  _registration, _percentAI, _repeatPeriod, _ifr, _flightPlanRecordLength, _aircraftId);
        } // End ToString
    }  // End OPERATING_AIRCRAFT_BGL

    /// <summary>
    /// One decoded leg: times, destination and the fields taken from the coded bytes. Layout
    /// differences are resolved before construction.
    /// </summary>
    public struct FLIGHTPLAN_LEG
    {
        private FsScaledTime _departureTime;
        private FsScaledTime _arrivalTime;
        private string _destination;
        private ushort _cruiseAltitude;
        private ushort _flightNumber;
        private bool _useFlightNumber;
        private bool _useArrivalTime;

        public FsScaledTime departureTime { get { return _departureTime; } }
        public FsScaledTime arrivalTime   { get { return _arrivalTime; } }
        public string Destination         { get { return _destination; }}
        public ushort CruiseAltitude      { get { return _cruiseAltitude; } }
        public ushort FlightNumber        { get { return _flightNumber; } } 
        public bool   UseFlightNumber     { get { return _useFlightNumber;} } 
        public bool   UseArrivalTime      { get { return _useArrivalTime; } }

        /// <summary>
        /// Raw times and repeats are passed to FsScaledTime with a flag for the FS9 layout, since
        /// the two formats encode times differently.
        /// </summary>
        public FLIGHTPLAN_LEG(TrafficBgl.TRAFFIC_TYPE trafficType, ushort departureTime, byte departureRepeat, ushort arrivalTime, byte arrivalRepeat, string destination, ushort cruiseAltitude, ushort flightNumber, int useFlightNumber, int useArrivalTime)
        {
            bool isFs9 = trafficType.Equals(TrafficBgl.TRAFFIC_TYPE.FS9);
            this._departureTime = new FsScaledTime(departureRepeat, departureTime, isFs9);
            this._arrivalTime   = new FsScaledTime(arrivalRepeat, arrivalTime, isFs9);
            this._destination   = destination;
            this._cruiseAltitude = cruiseAltitude;
            this._flightNumber   = flightNumber;
            this._useArrivalTime = Convert.ToBoolean(useArrivalTime);
            this._useFlightNumber = Convert.ToBoolean(useFlightNumber);
        }
        public override string ToString()
        {
        
            return string.Format("FLIGHTPLAN_LEG: DepTime:{0}, ArrTime:{1}, Dest:{2}, CruiseAlt:{3}, flightNum:{4}, useFlightNum:{5}, useArrTime:{6}",
                                  _departureTime, _arrivalTime, _destination, _cruiseAltitude, _flightNumber, _useFlightNumber, _useArrivalTime);
        }

    } //End FLIGHTPLAN_LEG

    /// <summary>
    /// The pair of plans built from one leg, held so the plans can be linked in a cycle once all
    /// legs are registered.
    /// </summary>
    private struct FLIGHT_PLANS 
    {
        private FlightPlan _departureFP;
        private FlightPlan _arrivalFP;

        public FlightPlan departureFlightPlan {get {return _departureFP;}}
        public FlightPlan arrivalFlightPlan {get {return _arrivalFP;}}

        public FLIGHT_PLANS(FlightPlan departureFP, FlightPlan arrivalFP)
        {
            _departureFP = departureFP;
            _arrivalFP = arrivalFP;
        }

        public override string ToString()
        {
            return string.Format("Departure Flight Plan:{0}, Arrival Flight Plan:{1}", _departureFP, _arrivalFP);    
        }
    } // FLIGHT_PLANS
    #endregion

    /// <summary>
    /// Construct the database from an already opened SQL record
    /// </summary>
    /// <param name="bglPath"></param>
    /// <param name="bglReader"></param>
    /// <param name="descriptor"></param>
    /// <param name="fpSourceId">The airport-database ID for this BGL file. Each individual bgl gets its own source-id, hence bgl source ids is unique.</param>
    /// <param name="trafficType"></param>
    /// <param name="aircraftDb"></param>
    /// <param name="aircraftCompiler"></param>
    public FlightPlanBglDatabase(string bglPath, BinaryReader bglReader, DESCRIPTOR descriptor, int fpSourceId, TrafficBgl.TRAFFIC_TYPE trafficType, AircraftBglDatabase aircraftDb, AircraftCompiler aircraftCompiler) : base(bglPath, bglReader, descriptor)
    {
        //Store the traffic type within the BGL. Is is FS9/PF3 or FSX+/P3D?
        _trafficType = trafficType;
        // Every report file name is this stem plus a suffix, so reports for different BGLs do not
        // collide.
        _documentationStem = FileHelper.Instance.GetStbFamilyAppDataFilePath(System.IO.Path.GetFileName(_bglPath), FileHelper.StbFamilyAppDataFolders.FlightPlanBgls, false);

        //Needed for translating operating aircraft ids to aircraft titles, and for aircarft details such as cruising airspeed.
        _aircraftCompiler = aircraftCompiler;    
        _aircraftBglDb = aircraftDb;              

        //This is the same for all BGLs in the folder we are reading from.
        //It is an index into two arrays, one holding scenery paths, the second dummy, null entries, for flight plans.
        _fpSourceId = fpSourceId;
    } // End ctor

    /// <summary>
    /// Deletes the auto-created documentation files for the current flightplan bgl.
    /// </summary>
    private void DeleteDocumentation()
    {
        // The pattern matches every "<bgl file name>.*.txt" report, which covers all three reports
        // written by this class.
        string delimiter = string.Format("{0}.*.txt", System.IO.Path.GetFileName(_bglPath));
        FileHelper.Instance.DeleteStbFamilyAppDataFiles(delimiter);
    } // End DeleteDocumentation
    
    /// <summary>
    /// Decodes a given flight plan leg (rather confusing terminology!) from the database of airborne operating aircraft, 
    /// </summary>
    /// <param name="index">Database offset in the database BYTE array of the 12/16 byte field to be decoded.</param>
    public FlightPlanBglDatabase.FLIGHTPLAN_LEG DecodeLeg(int index)
    {
        //Offsets of departure and arrive time of day, and repeat day offsets.
        byte   departureRepeat = 0;
        ushort departureTime   = 0;
        byte   arrivalRepeat   = 0;
        ushort arrivalTime     = 0;

        //Offsets of the airport ICAO designator and the actual flightplan leg data
        string destination     = null;
        int    threeByteOffset = 0;
        int    length          = 0;
        
        switch(_trafficType)
        {
            case TrafficBgl.TRAFFIC_TYPE.FSX_P3D:

                //Decode times
                departureTime   = BitConverter.ToUInt16(_database, index + FSX_P3D_DEPARTURE_TIME_OFFSET);
                departureRepeat = _database[index + FSX_P3D_DEPARTURE_REPEAT_OFFSET];
                arrivalTime     = BitConverter.ToUInt16(_database, index + FSX_P3D_ARRIVAL_TIME_OFFSET);
                arrivalRepeat   = _database[index + FSX_P3D_ARRIVAL_REPEAT_OFFSET];   
                
                //Destination AIO
                length   = GetStringLength(index + FSX_P3D_DESTINATION_OFFSET, 4);
                destination = Encoding.UTF8.GetString(_database, index + FSX_P3D_DESTINATION_OFFSET, length);
                
                //Jump to the first flight plan record (16 byte) record
                threeByteOffset = index + FSX_P3D_FLIGHTPLAN_LEG_CODED_OFFSET;
             break;

            case TrafficBgl.TRAFFIC_TYPE.FS9:

                //Decode times
                departureTime   = _database[index + FS9_CODED_DEPARTURE_TIME_OFFSET];            
                // Low byte is bits 0-7 of the time; the high byte's top 3 bits are the day repeat
                // (divided by 32 to bring them down to 0..7), e.g. 0b01100000 gives repeat 3.
                departureRepeat = (byte) ((_database[index + FS9_CODED_DEPARTURE_TIME_OFFSET + 1] & 0b11100000) / 32);
                // The high byte's low 5 bits become bits 8-12 of the 13-bit time, so the time is
                // at most 0x1FFF (8191). E.g. bytes 0x10, 0x23 give repeat 1 and time 0x310 (784).
                departureTime  += (ushort)((_database[index + FS9_CODED_DEPARTURE_TIME_OFFSET + 1] & 0b00011111) * 256);              
                arrivalTime     = _database[index + FS9_CODED_ARRIVAL_TIME_OFFSET];
                // Same 3/13 bit split as the departure word, two bytes further on.
                arrivalRepeat = (byte) ((_database[index + FS9_CODED_ARRIVAL_TIME_OFFSET + 1] & 0b11100000) / 32);
                arrivalTime  += (ushort)((_database[index + FS9_CODED_ARRIVAL_TIME_OFFSET + 1] & 0b00011111) * 256);

                //Destination AIO
                length = GetStringLength(index + FS9_DESTINATION_OFFSET, 4);
                destination = Encoding.UTF8.GetString(_database, index + FS9_DESTINATION_OFFSET, length);
   
                //Jump to the first flight plan record (12 byte) record
                threeByteOffset = index + FS9_FLIGHTPLAN_LEG_CODED_OFFSET;
            break;
      
            default:
                // Only the two known layouts are decoded. Any other traffic type fails here, and
                // also in GetLegSize.
                throw new ArgumentException(string.Format("FlightPlanDatabase.DecodeLeg(): Invalid Traffic Type Value {0} for BGL file {1}.", _trafficType, _bglPath));
        }

        // Decode encoded elements of flight plan database. The four bytes hold a cruising altitude, flight number and
        // whether or not we're to use the flight number or arrival time. 
        ushort cruiseAlt    = (ushort) (_database[threeByteOffset] + ((_database[threeByteOffset + 1] & ALTITUDE_HIGH_ORDER_2BIT_MASK) * 256));
        // Flight number is 14 bits: the top 6 bits of the second coded byte, shifted down by
        // dividing by 4, then the third byte times 64. E.g. bytes 0x0C, 0x02 give 3 + 128 = 131;
        // the largest is 16383.
        ushort flightNumber = (ushort) ((_database[threeByteOffset + 1] & FLIGHT_NUMBER_LOW_ORDER_6BIT_MASK) / 4 + (_database[threeByteOffset + 2] * 64));
        // The fourth coded byte holds two flags. These values are 0 or 1 for the flight number and
        // 0 or 2 for the arrival time, and Convert.ToBoolean treats any non-zero value as true.
        int    useFlightNum =          (_database[threeByteOffset + 3] & USE_FLIGHT_NUMBER_MASK);
        int    useArrivalTime =        (_database[threeByteOffset + 3] & USE_ARRIVAL_TIME_MASK);

        FlightPlanBglDatabase.FLIGHTPLAN_LEG fpl = 
            new FlightPlanBglDatabase.FLIGHTPLAN_LEG(_trafficType,
                departureTime, departureRepeat, 
                arrivalTime, arrivalRepeat, 
                destination, cruiseAlt, flightNumber, useFlightNum, useArrivalTime);

        return fpl;
    } // End DecodeLeg

    /// <summary>
    /// Decode a given operating aircraft record from its 22-byte, RecordLength, DatabaseRecordId, RegistrationOffset, Cruise-Speed, AI/User, RepeatPeriod, and IFR/VFR fields.
    /// </summary>
    /// <param name="databaseIndex">Offset in this BGL's database for the current operating aircraft record.</param>
    /// <returns></returns>
    private FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL DecodeAircraft(int databaseIndex)
    {
        // Decode each value indivdually. We can decode IFR, repeat periods etc out in an instatiation loop, by self contained methods.
        int registrationOffset = databaseIndex + AIRCRAFT_REGISTRATION_OFFSET;
        int percentAiOffset    = databaseIndex + PERCENT_AI_OFFSET;
        int codedDataOffset    = databaseIndex + AIRCRAFT_CODED_DATA_OFFSET;
        int databaseIdOffset   = databaseIndex + AIRCRAFT_ID_OFFSET;

        // The first four bytes of the aircraft record give the length of the whole record, legs
        // included. The leg loops stop at this length.
        uint   recordLength         = BitConverter.ToUInt32(_database, databaseIndex);
        // At most 7 bytes are read for the registration, taken from a fixed slot 12 bytes into the
        // record.
        int    length               = GetStringLength(registrationOffset, 7);
        string registration         = NormaliseRegistration(Encoding.UTF8.GetString(_database, registrationOffset, length));
        // The repeat period is the low 4 bits of the same byte that carries the IFR flag, giving
        // 0..15. It is used as an index into numberOfRepeatPeriods, so a value at or above
        // REPEAT_PERIOD_SIZE would throw there.
        byte   repeat               = (byte) (_database[codedDataOffset] & REPEAT_PERIOD_MASK);
        uint   instrumentFlightRule =           _database[codedDataOffset] & IFR_MASK;
        ushort databaseId           = BitConverter.ToUInt16(_database, databaseIdOffset);

        //Putting all this data into a single structure allows us to store the underlying database in its entirety, just in case.
        FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL opAc = 
            new FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL(recordLength, databaseId, registration, _database[percentAiOffset], repeat, instrumentFlightRule);
      
        return opAc;
    } // End DecodeAircraft

    /// <summary>
    /// Replaces the unreadable hyphen character in AI aircraft registrations with a soft hyphen, so registrations
    /// compare and store consistently.
    /// </summary>
    /// <param name="registration"></param>
    /// <returns></returns>
    private string NormaliseRegistration(string registration)
    {
        //Make a copy so we don't modify the supplied parameter.
        char [] chars = registration.ToCharArray();
        for(int i = 0; i < chars.Length; i++)
        { 
            // The soft hyphen is used so normalised registrations compare equal as C# strings. The
            // notes on GOOD_HYPHEN explain why 0x2D and 0x2010 are not used.
            if(chars[i] == BAD_HYPHEN) chars[i] = GOOD_HYPHEN;
        }
        return new string(chars);
    } // End NormaliseRegistration()

    /// <summary>
    /// Writes a text document listing every operating aircraft in this BGL with its flight plan legs and summary counts.
    /// </summary>
    public void DocumentFlightPlans()
    {
        TraceLogEx.Write("FlightPlanDatabase.DocumentFlightPlans(): Processing {0}, traffic type {1}, traffic type {2}, Source Path Id {3}.", _bglPath, _trafficType, _trafficType, _fpSourceId);
        uint [] numberOfRepeatPeriods = new uint [(int)FsScaledTime.REPEAT_PERIOD.REPEAT_PERIOD_SIZE];

        Dictionary<string, ushort> unique = new();
        uint aircraftProcessed = 0;
        uint aircraftMissing = 0;
        uint duplicateRegistrations = 0;

        if(_recordOffsets == null) ExtractIndexes();

        string documentName = $"{_documentationStem}.FlightPlans.txt";
        // The writer is closed only at the end of the method with no finally block, so an
        // exception in decoding leaves the file open.
        TextWriter documentClass = new StreamWriter(documentName, false, Encoding.UTF8);

        //Step through the aircraft in this database
        foreach(uint aircraftOffset in _recordOffsets.Values)
        {                        
            // The record offsets are positions in the file, and _database starts at
            // _databaseStart, so the difference gives the index into _database.
            int offset = (int)(aircraftOffset - _databaseStart);
            OPERATING_AIRCRAFT_BGL data = DecodeAircraft(offset);
            string aircraftIfr = DecodeFlightType(data.isIfr);
            
            //Map the aircraft database id to its aircraft title listed in aircraft.cfg file
            string operatingAircraftTitle = _aircraftBglDb.GetAircraftName(data.aircraftId);
            AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg;
            if(operatingAircraftTitle == null || !_aircraftCompiler.GetAircraft(operatingAircraftTitle, out aircraftCfg))
            {
                aircraftCfg = new AircraftCompiler.SCHEDULE_AIRCRAFT_DATA("Unknown", "Unknown");
                aircraftMissing++;
            }

            documentClass.WriteLine($"{ operatingAircraftTitle} ({ aircraftCfg}),{ data.registration},{ data.percentAI},{ data.RepeatPeriod},{ aircraftIfr}");
            documentClass.WriteLine("{");
            aircraftProcessed++;

            numberOfRepeatPeriods [(int)data.RepeatPeriod]++;

            // Registrations are counted after hyphen normalisation, so registrations that differ
            // only by that character count as duplicates.
            if(unique.ContainsKey(data.registration))
            {
                unique[data.registration]++;
                duplicateRegistrations++;
            }
            else
                unique.Add(data.registration, 1);

            //Step-through each destination within this aircraft's operating routine.
            int startOffset = offset + AIRCRAFT_RECORD_SIZE;
            // Legs fill the record from byte 22 to recordLength, at 12 bytes (FS9) or 16 bytes
            // (FSX/P3D) each. E.g. a length of 70 with FSX/P3D gives 3 legs at offsets 22, 38 and
            // 54. A length that leaves a partial leg still decodes one more leg.
            int stopOffset  = (int) (offset + data.flightPlanRecordLength);
            ushort size     = GetLegSize();
            for(int destinationOffset = startOffset; destinationOffset < stopOffset; destinationOffset += size)
            {
                FLIGHTPLAN_LEG leg = DecodeLeg(destinationOffset);
                documentClass.WriteLine($"\tDep {leg.departureTime.ToDisplay( )}Z ({leg.departureTime}), Dest {leg.Destination}, Alt {leg.CruiseAltitude}, Flight #{leg.FlightNumber}, Arr {leg.arrivalTime.ToDisplay( )}Z ({leg.arrivalTime})");

            } // end for(all flight plan legs)
            documentClass.WriteLine("}");
        } // End foreach(aircraft in database)

        foreach(FsScaledTime.REPEAT_PERIOD r in Enum.GetValues(typeof(FsScaledTime.REPEAT_PERIOD)))
        {
            // REPEAT_PERIOD_SIZE is only the array length, not a real period, so it is left out of
            // the counts.
            if(r != FsScaledTime.REPEAT_PERIOD.REPEAT_PERIOD_SIZE)
                documentClass.WriteLine($"\nRepeat Period {r}, number of aircraft {numberOfRepeatPeriods [(int)r]}.");
        }

        foreach(string s in unique.Keys)
        {
            documentClass.WriteLine($"{s}:{unique [s]}");
        }
        documentClass.WriteLine($"Duplicate Registrations {duplicateRegistrations} out of a total of {aircraftProcessed} aircraft");
        documentClass.WriteLine($"Aircraft skipped as they were not found in {FlightSimulator.GetSimulatorName( )} SimObjects: {aircraftMissing}");

        documentClass.WriteLine($"Flight Plan Source Path ID: {_fpSourceId}");
        documentClass.Close();
    }  // End DocumentFlightPlans

    /// <summary>
    /// Maps the flight-type to its displayable value (we use IFR here and store as bool in the database, but its VFR in the UI).
    /// </summary>
    /// <param name="ifr"></param>
    /// <returns></returns>
    private string DecodeFlightType(bool ifr)
    {
        string ifrTxt;
        if(ifr)
            ifrTxt = "IFR";
        else
            ifrTxt = "VFR";

        return ifrTxt;
    }

    /// <summary>
    /// Calculates the long-word offset into the BGL database's contents, to the next potential destination.
    /// </summary>
    /// <returns></returns>
    private ushort GetLegSize()
    {
        ushort bytes = 0;
        switch(_trafficType)
        {
            case TrafficBgl.TRAFFIC_TYPE.FS9:
                bytes = FS9_FLIGHTPLAN_LEG_RECORD_SIZE;
                break;
            case TrafficBgl.TRAFFIC_TYPE.FSX_P3D:
                bytes = FSX_P3D_FLIGHTPLAN_LEG_RECORD_SIZE;
                break;
            default:
                throw new ArgumentException(string.Format("Invalid Traffic Type Value {0} for BGL file {1}.", _trafficType, _bglPath));
        }
        return bytes;
    }

    /// <summary>
    /// Step through the database decoding each aircraft record. Construct FlightPlan objects, 
    /// and register these against individual aircraft.Add them to a list within each Airport object.
    /// </summary>
    public void AddFlightPlansToAirports(Dictionary<string, Airport> airports)
    {
        //Clear folder of previous processing results.
        DeleteDocumentation();

        // The verbose report runs before the main pass and may call ExtractIndexes itself, so the
        // check below then rebuilds nothing.
        if(TraceLogEx.traceSwitch.TraceVerbose) DocumentFlightPlans();

        // Rebuild the record list if we closed the database.
        if(_recordOffsets == null) ExtractIndexes();
             
        // Step-through records
        Base_ResetProgress(_recordOffsets.Count);

        foreach(uint aircraftOffset in _recordOffsets.Values)
        {                        
            Base_ReportProgress(-1);
                
            //Decode operating aircraft record into .bgl pack file offset and database(_array/FILE) offset
            int             offset = (int)(aircraftOffset - _databaseStart);
            OPERATING_AIRCRAFT_BGL aircraftBglData = DecodeAircraft(offset);       
            if(TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("FlightPlanBglDatabase.AddFlightPlans to airports. Processing aircraft {0}", aircraftBglData.ToString());

            //Map the aircraft database id to its aircraft title listed in aircraft.cfg file
            string operatingAircraftTitle = _aircraftBglDb.GetAircraftName(aircraftBglData.aircraftId);
            AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg;

            // Aircraft with no title or no aircraft.cfg entry are skipped entirely, so none of
            // their legs reach any airport. A null title is also stored in the missing list and
            // written as an empty line.
            if(operatingAircraftTitle == null || !_aircraftCompiler.GetAircraft(operatingAircraftTitle, out aircraftCfg))
            {
                if(TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("FlightPlanDatabase.AddFlightPlansToAirports(): Ignoring flight plan at offset {0} as operating aircraft {1} (bgl id #{2}) cannot be found in {3}", aircraftOffset, operatingAircraftTitle, aircraftBglData.aircraftId, FlightSimulator.GetSimulatorName( ));
                // The list check stops repeats, so each title appears once in the report.
                if(!_missingAircraft.Contains(operatingAircraftTitle)) _missingAircraft.Add(operatingAircraftTitle);
                continue;
            }           

            string aircraftIfr = DecodeFlightType(aircraftBglData.isIfr);

            //Work-out the (repeated) set of departure destinations the aircraft will visit.
            int startOffset = offset + AIRCRAFT_RECORD_SIZE;
            // A record length no greater than 22 gives no legs. The flightPlansInABgl[0] access
            // below then throws.
            int stopOffset  = (int) (offset + aircraftBglData.flightPlanRecordLength);
            ushort size     = GetLegSize();
            List<FlightPlanBglDatabase.FLIGHTPLAN_LEG> flightPlansInABgl = new ();
            for(int destinationOffset = startOffset; destinationOffset < stopOffset; destinationOffset += size)
            {
                // Retrieve the offset of the airport where this aircraft will map its flight plan.
                FlightPlanBglDatabase.FLIGHTPLAN_LEG decodedLeg = DecodeLeg(destinationOffset);

                //Used when resolving arrival/departure legs.
                flightPlansInABgl.Add(decodedLeg);
            } //End for(list of flight plan legs)

            // Step-through the list of flight plans, mapping them (arrival and sepearte departure) and their
            // other location dependent data (arrival/departure times, IFR etc.) to each successive flight plan, so
            // each based aircraft knows its arrival time at its new destination, and new departure time at the next destination.

            List<FLIGHT_PLANS> flightPlans = new ();
            // The first leg takes the last leg as its departure, so the schedule is treated as a
            // cycle. A single leg pairs with itself and departs from its own destination.
            FLIGHT_PLANS flightPlan = RegisterAirportFlightPlan(flightPlansInABgl [0], flightPlansInABgl [flightPlansInABgl.Count - 1], airports, operatingAircraftTitle, ref aircraftCfg, ref aircraftBglData);
            flightPlans.Add(flightPlan);
            for(int leg = 1; leg < flightPlansInABgl.Count; leg++)
            {
                // Each later leg departs from the destination of the leg before it.
                flightPlan = RegisterAirportFlightPlan(flightPlansInABgl [leg], flightPlansInABgl [(leg - 1)], airports, operatingAircraftTitle, ref aircraftCfg, ref aircraftBglData);               
                flightPlans.Add(flightPlan);
            }

            //Record back/flight-forward relationships.
            for(int leg = 0; leg < flightPlans.Count; leg ++)
            {
                // Arrival of last leg pairs with  departure of first leg
                //Arrive - set to TRUE
                uint nextLeg = 0;   
                int next = leg + 1;
                int prev = leg - 1;
                if(next == flightPlans.Count) next = 0;
                if(prev < 0) prev = (flightPlans.Count - 1);
                if(flightPlans[next].departureFlightPlan != null) nextLeg = flightPlans[next].departureFlightPlan.id;

                if(flightPlans [leg].arrivalFlightPlan != null)   flightPlans [leg].arrivalFlightPlan.nextId = nextLeg;
                if(flightPlans [leg].departureFlightPlan != null) flightPlans [leg].departureFlightPlan.nextId = nextLeg;            

                // Departure of first leg pairs with cyclic arrival leg.
                //Departures - set to FALSE
                uint prevLeg = 0;                 
                if(flightPlans[prev].departureFlightPlan != null) prevLeg = flightPlans[prev].departureFlightPlan.id;
                if(flightPlans[leg].arrivalFlightPlan != null)    flightPlans[leg].arrivalFlightPlan.prevId = prevLeg; 
                if(flightPlans[leg].departureFlightPlan != null)  flightPlans[leg].departureFlightPlan.prevId = prevLeg;    
            }
        } //End foreach(aircraft in database)

        if(_missingAircraft.Count > 0) WriteMissingAircraft();
        if(_missingAirports.Count() > 0) WriteMissingAirports();
    } // End AddFlightPlans

    /// <summary>
    /// Creates the flight plans we store within the airport database.
    /// </summary>
    /// <param name="currentLeg"></param>
    /// <param name="previousLeg"></param>
    /// <param name="airports"></param>
    /// <param name="aircraftTitle"></param>
    /// <param name="aircraftCfg"></param>
    /// <param name="aircraftBglData"></param>
    /// <returns></returns>
    private FlightPlanBglDatabase.FLIGHT_PLANS RegisterAirportFlightPlan(FlightPlanBglDatabase.FLIGHTPLAN_LEG currentLeg, FlightPlanBglDatabase.FLIGHTPLAN_LEG previousLeg, Dictionary<string, Airport> airports, string aircraftTitle, ref AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg, ref FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL aircraftBglData)
    {
        //Departure identifier
        string departureAirport = previousLeg.Destination;

        //Do we have the arriving airport in our airport database? Most airports will be there, but we find that some entirely acceptable flight plans do not map to known airports.
        if(!airports.ContainsKey(currentLeg.Destination))
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightPlanBglDatabase.RegisterAirportFlightPlan(): arrival airport unknown in flight plan {0}", currentLeg);
            // An unknown destination is added as an empty Airport, so the TryGetValue calls below
            // succeed. It is also listed for the missing airports report. Because the airport is
            // added, each code is listed only once.
            _missingAirports.Add(currentLeg.Destination);
            Airport newAirport = new Airport(currentLeg.Destination);
            airports.Add(currentLeg.Destination, newAirport);
        }

        //Do we have the departure airport in our airport database? Most airports will be there, but we find that some entirely acceptable flight plans do not map to known airports.
        if(!airports.ContainsKey(previousLeg.Destination))
        { 
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightPlanBglDatabase.RegisterAirportFlightPlan(): departure airport unknown in flight plan {0}", previousLeg);
            // If both legs name the same unknown airport, the first block has already added it, so
            // this block skips it and the Add cannot throw a duplicate key error.
            _missingAirports.Add(previousLeg.Destination);
            Airport newAirport = new Airport(previousLeg.Destination);
            airports.Add(previousLeg.Destination, newAirport);
        } 

        //Register the flight plan to the arriving airport against the departing airport
        FlightPlan arrivalFlightPlan = new FlightPlan(currentLeg.departureTime, currentLeg.arrivalTime, currentLeg.Destination, currentLeg.FlightNumber, 
                                                      aircraftTitle, ref aircraftCfg, ref aircraftBglData, _fpSourceId);
        
        arrivalFlightPlan.AllocateId();
        
        Airport anAirport;
        // The plan headed for currentLeg's destination is attached to the departure airport with
        // flag true. The other plan is attached to the destination with flag false.
        if(airports.TryGetValue(departureAirport, out anAirport))
            anAirport.AddFlightPlan(aircraftBglData.registration, arrivalFlightPlan, true);
        else
            if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("RegisterAirportFlightPlan: Departure Airport {0} not known in {3} , aircraft {1}, flight plan {2}", anAirport, aircraftBglData.registration, arrivalFlightPlan, FlightSimulator.GetSimulatorName( ));
        
        //Register the flight plan from the departing airport against the arriving airport
        string ourAirport = currentLeg.Destination;
        FlightPlan departureFlightPlan = new FlightPlan(currentLeg.departureTime, currentLeg.arrivalTime, departureAirport, currentLeg.FlightNumber,
                                                        aircraftTitle, ref aircraftCfg, ref aircraftBglData, _fpSourceId);
        
        // The second plan's id is allocated from the first plan's id, so the arrival plan must be
        // created first.
        departureFlightPlan.AllocateId(arrivalFlightPlan.id);        
        
        if(airports.TryGetValue(ourAirport, out anAirport))
            anAirport.AddFlightPlan(aircraftBglData.registration, departureFlightPlan, false);
        else
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("RegisterAirportFlightPlan: Arrival Airport {0} not known in {3}, aircraft {1}, flight plan {2}", anAirport, aircraftBglData.registration, departureFlightPlan, FlightSimulator.GetSimulatorName());

        // The constructor parameter names are the opposite way round to these arguments.
        // departureFlightPlan in the result is the plan registered at the departure airport, and
        // arrivalFlightPlan is the one registered at the arriving airport. The linking loop
        // depends on this ordering.
        return new FLIGHT_PLANS(arrivalFlightPlan, departureFlightPlan);
    } // End RegisterAirportFlightPlan

    /// <summary>
    /// Creates a file giving a list of aircraft during processing that were not known at the time.
    /// </summary>
    private void WriteMissingAircraft( )
    {
        string documentName = $"{_documentationStem}.MissingAircraft.txt";
        TextWriter documentClass = null;
        try
        {
            documentClass = new StreamWriter(documentName, false, Encoding.UTF8);
            // A finally block closes the file even if a write fails part way.
            foreach(string aircraft in _missingAircraft) documentClass.WriteLine(aircraft);
        }
        finally
        {
            if(documentClass != null) documentClass.Close( );
        }
    } // End WriteMissingAircraft

    /// <summary>
    /// Creates a file giving a list of airports during processing that were not known at the time.
    /// </summary>
    private void WriteMissingAirports() 
    {
        string documentName = $"{_documentationStem}.MissingAirports.txt";
        TextWriter documentClass = null;
        try
        {
            documentClass = new StreamWriter(documentName, false, Encoding.UTF8);
            foreach(string airport in _missingAirports) documentClass.WriteLine(airport); 
        }
        finally
        {
            if(documentClass != null) documentClass.Close();
        }          
    } // End WriteMissingAirports
} //End Class
