using System;
using System.Text;
using System.Xml.Serialization;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Messages;


// Solve a namespace ambiguity problem by letting the compiler know which Aircraft object we refer to
using Aircraft = PELRENIX.Simulator.Objects.Aircraft;

namespace PELRENIX.Simulator.Objects
{
  /// <summary>
  /// Provides common simulator objects for the flights package
  /// </summary>
  public class Flights
  {
    # region Public Constants

    /// <summary>
    /// Only creation with greater than or equal to animation state are considered for an arrival
    /// </summary>
    public const ushort ARRIVAL_STATE_GROUND_INDEX = 5;

    /// <summary>
    /// If not refreshed within the KEEP_ALIVE_PERIOD then the FS object is deleted
    /// </summary>
    public const byte KEEP_ALIVE_PERIOD        =    5; // 5 seconds

    /// <summary>
    /// Delete FS object once this time has elapsed push completing or warping its associated flight
    /// </summary>
    public const ushort BEFORE_DELETE_PERIOD   = 1800; // 30 minutes

    /// <summary>
    /// Once remaining flight distance falls below this figure slew the FS object
    /// </summary>
    public const ushort BEFORE_SLEW_PERIOD     =  900; // 15 minutes

    /// <summary>
    /// Imposes a minimum staying time for an arrival before it is warped.
    /// </summary>
    public const ushort MIMIMUM_FS_ARRIVAL_TURNAROUND_TIME = 0;

    #endregion

    #region Public Functions

    public
    static
    string
    formatFlightID(
      string depAirport,
      string arrAirport,
      string aircraftReg,
      string callsign,
      string flightNumber,
      string aircraftType
      )
    {
      // Order is callsign first, unlike the three-part overload which starts with the departure
      // airport. Any field containing a comma makes the ID ambiguous.
      return string.Format("{0},{1},{2},{3},{4},{5}",
                           callsign,
                           depAirport,
                           arrAirport,
                           aircraftReg,
                           flightNumber,
                           aircraftType
                          );
    }

    public
    static
    string
    formatFlightID(
      string depAirport,
      string arrAirport,
      string aircraftReg
      )
    {
      return string.Format("{0},{1},{2}",
                           depAirport,
                           arrAirport,
                           aircraftReg
                          );
    }

    /// <summary>
    /// Generalize the plethora of FS states into a succinct, manageable and comparable subset.
    /// </summary>
    /// <param name="fsState">Tracker flight record state as reported by FS</param>
    /// <returns>Generalized state</returns>
    public
    static
    NORMALISED_FLIGHT_STATE
    NormaliseFlightState(string fsState)
    {
      // Matching is exact and case-sensitive. Any unlisted text, including the "unknown" default
      // of fsState, maps to UNKNOWN.
      switch (fsState)
      {
        // Outbound

        case "preflight support" :
        case "flt plan" :
        case "clearance" :
        case "startup" :
        case "push back 1" :
        case "push back 2" :
        case "pre taxi out" :
        case "taxi out" :
        case "takeoff 1" :
        case "takeoff 2" :
          return NORMALISED_FLIGHT_STATE.OUTBOUND;

        // Enroute

        case "pattern" :
        case "enroute" :
          return NORMALISED_FLIGHT_STATE.ENROUTE;

        // Inbound

        case "landing" :
        // A go around counts as inbound because the aircraft is still at the arrival airport.
        case "go around" :
        case "rollout" :
        case "taxi in" :
        case "shutdown" :
        case "postflight support" :
          return NORMALISED_FLIGHT_STATE.INBOUND;

        // Sleeping

        case "sleep" :
          return NORMALISED_FLIGHT_STATE.SLEEP;

        default :
        return NORMALISED_FLIGHT_STATE.UNKNOWN;
      }
    }

    #endregion

    # region Enumerations

    /// <summary>
    /// NO_VALUE is zero so a default-initialised field reads as unset. Values are byte-sized, so
    /// appending members must keep the count under 256.
    /// </summary>
    public enum NORMALISED_ARRIVAL_STATE : byte
    {
      NO_VALUE = 0,
      SCHEDULED,
      DELAYED,
      ON_TIME,
      LANDING,
      LANDED,
      BAGGAGE_RECLAIM,
      TERMINATED,
      NOT_IN_SERVICE,
      CANCELLED
    }

    public enum NORMALISED_DEPARTURE_STATE : byte
    {
      NO_VALUE = 0,
      SCHEDULED,
      WAIT_IN_LOUNGE,
      DELAYED,
      CANCELLED,
      PRE_BOARDING,
      BOARDING,
      FINAL_CALL,
      CLOSED,
      TAXI,
      TERMINATED,
      NOT_IN_SERVICE,
      ON_RUNWAY,
      DEPARTED,
      DEPARTED_FROM_REALITY_BUBBLE
    }

    /// <summary>
    /// SLEEP is zero, so a default value of this enum reads as sleeping rather than unknown.
    /// </summary>
    public enum NORMALISED_FLIGHT_STATE : byte
    {
      SLEEP = 0,
      INBOUND,
      OUTBOUND,
      ENROUTE,
      UNKNOWN
    }

    public enum SCHEDULE_TYPE : byte
    {
      NO_VALUE = 0,
      BGL,
      UT2,
      OTHER,
      NOT_IN_SERVICE
    }

    public enum STB_OPERATED_TYPE : byte
    {
      NOT_STB_OPERATED = 0,
      WARP_REPLACEMENT,
      DEPART_NOW,
      APPROACH_NOW
    }

    public enum UT2_SCHEDULE_TYPE : byte
    {
      NO_VALUE = 0,
      WEEKLY,
      DAILY
    }

    # endregion

    # region Value Types

    /// <summary>
    /// Used to track predicted arrival and departure times.
    /// </summary>
    public struct PREDICTED_FLIGHT_TIMERS
    {
      /// <summary>
      /// Based on BGL service. Time at which the aircraft appears at the departure airport.
      /// </summary>
      public long bglStart;

      /// <summary>
      /// Based on BGL service. Time at which the aircraft ceases movement at the arrival airport.
      /// </summary>
      public long bglEnd;

      /// <summary>
      /// Based on fixed value. Time at which the aircraft appears at the departure airport to be detected by traffic-board
      /// </summary>
      public long refresh;

      /// <summary>
      /// Based on UT2 weekly schedule
      /// </summary>
      public uint ut2Start;

      /// <summary>
      /// Based on UT2 weekly schedule
      /// </summary>
      public uint ut2End;

      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("bglStart=");        sb.Append(bglStart);
        sb.Append(", bglEnd=");        sb.Append(bglEnd);
        sb.Append(", refresh=");       sb.Append(refresh);
        sb.Append(", ut2WeeklyStart="); sb.Append(ut2Start);
        sb.Append(", ut2WeeklyEnd=");   sb.Append(ut2End);
        return sb.ToString();
      }
    }

    # endregion

    # region Intenral Data Classes

    /// <summary>
    /// Encapsulates all the various internal data data elements in the Flight record.
    /// Part of ongoing process to eliminate Flight/Parked class inheritance.
    /// This class eliminates the need to access Static data members and otherwise confuse
    /// which data is being sent to Flight and Parked.
    ///
    /// Now when moving a Flight to a Parked (slewing) we only need to hand over the
    /// InternalData object.
    ///
    /// When performing forward and reverse propagation we only need to exchange
    /// the required InternalData elements.
    /// </summary>
    public sealed class InternalData
    {
      #region Data Fields

      // Internal runtime fields that aren't from tracker
      // ------------------------------------------------

      public long preFlightTimeA = 0;               // When should this flight/parked appear?
      public long postFlightTimeA = 0;              // When should this flight/parked disappear?
      /// <summary>
      /// MaxValue means boarding has not been scheduled, so a "now &gt;= start" test stays false
      /// until a real time is set.
      /// </summary>
      public long preBoardStartTimeA = long.MaxValue; // When the flight will start boarding.
      public bool slewActive = false;
      public bool slewAppliedForPre = false;
      public bool slewAppliedForPost = false;

      public STB_OPERATED_TYPE stbOperatedFlight = STB_OPERATED_TYPE.NOT_STB_OPERATED;    // Flag to use which mechanism to slew the flight
      public bool mimimumSeparationChecked = false; // Useful for replacements
      public bool delayedArrival = false;           // Used to differentiate between On-Time and Delayed arrivals
      public bool deletedByUser = false;           // Used to identify flights which have been deleted by the user
      public bool deletedByFlightControl = false;           // Used to  identify flights deleted as a result of FlightControl

      public long terminationTimeA = 0;             // This flight is deleted at this time, if slew also set to true, its an aircraft delete.

      public long delayedTimeA = 0;                 //  The time the flight was delayed
      /// <summary>
      /// Zero in replacedBy or replaces means no link. Object ids are therefore assumed never to be
      /// zero.
      /// </summary>
      public uint replacedBy = 0;                   // This flight was replaced by the ObjectId recorded here as the replacement.
      public uint replaces = 0;                     // This flight superceded the ObjectId recorded here.
      public bool flightPlanLoaded = false;         // Supply STB flight plans

      public Aircraft.WORLD_COORDINATES coordinates = new Aircraft.WORLD_COORDINATES();

      // From tracker

      public string fsFlightNumber = null;
      public string fsAircraftName = null;
      public bool departureFlapsDeployed = false;

      public NORMALISED_ARRIVAL_STATE normalisedArrivalState = NORMALISED_ARRIVAL_STATE.NO_VALUE;
      public NORMALISED_DEPARTURE_STATE normalisedDepartureState = NORMALISED_DEPARTURE_STATE.NO_VALUE;
      public string fsState = "unknown";
      public string initialFsState = null;

      public int scheduleTimeZone = 0;
      public ulong departedAtTimeA = 0;
      public ulong landedAtTimeA = 0;

      //Flight Type
      public Aircraft.FLIGHT_TYPE flightType = Aircraft.FLIGHT_TYPE.NO_VALUE;
      public Runway departureRunway = null;
      public Runway arrivalRunway = null;
      public Parking arrivalParking = null;

      public uint scheduleId = 0;
      public uint flightPlanId = 0;

      //UT2
      public int prevUT2DbId = -1;
      public int nextUT2DbId = -1;
      public SCHEDULE_TYPE scheduleType = SCHEDULE_TYPE.NO_VALUE;
      public UT2_SCHEDULE_TYPE ut2ScheduleType = UT2_SCHEDULE_TYPE.NO_VALUE;
      public string ut2Database = null;
      public uint scheduleDuplicateOf = 0;

      #endregion

      /// <summary>
      /// Memberwise clone of InternalData.
      /// </summary>
      /// <returns></returns>
      public InternalData Clone()
      {
        // This instance is discarded. The returned copy comes from MemberwiseClone, so it shares
        // the same Runway and Parking references; coordinates is a struct and is copied.
        InternalData id = new InternalData();

        // Copy everything
        return (InternalData)this.MemberwiseClone();
      }

      public override string ToString()
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("preFlightTimeA=");            sb.Append(this.preFlightTimeA);
        sb.Append(",postFlightTimeA=");          sb.Append(this.postFlightTimeA);
        sb.Append(",preBoardStartTimeA=");       sb.Append(this.preBoardStartTimeA);
        sb.Append(",slewActive=");               sb.Append(this.slewActive);
        sb.Append(",slewAppliedForPre=");        sb.Append(this.slewAppliedForPre);
        sb.Append(",slewAppliedForPost=");       sb.Append(this.slewAppliedForPost);
        sb.Append(",stbOperatedFlight=");        sb.Append(this.stbOperatedFlight);
        sb.Append(",mimimumSeparationChecked="); sb.Append(this.mimimumSeparationChecked);
        sb.Append(",delayedArrival=");           sb.Append(this.delayedArrival);
        sb.Append(",deletedByUser=");            sb.Append(this.deletedByUser);
        // The label says ApproachControl but the value is deletedByFlightControl; log parsers rely
        // on the label.
        sb.Append(",deletedByApproachControl="); sb.Append(this.deletedByFlightControl);
        sb.Append(",terminationTimeA=");         sb.Append(this.terminationTimeA);
        sb.Append(",replacedBy=#");              sb.Append(this.replacedBy); sb.Append("#");
        sb.Append(",replaces=#");                sb.Append(this.replaces);   sb.Append("#");
        sb.Append(",flightPlanLoaded=");         sb.Append(flightPlanLoaded);
        sb.Append(",lattitude=");                sb.Append(this.coordinates.latitude);
        sb.Append(",longitude=");                sb.Append(this.coordinates.longitude);
        sb.Append(",fsFlightNumber=");           sb.Append(this.fsFlightNumber);
        sb.Append(",fsAircraftName=");           sb.Append(this.fsAircraftName);
        sb.Append(",DepartureFlapsDeployed=");   sb.Append(this.departureFlapsDeployed);
        sb.Append(",normalisedArrivalState=");   sb.Append(this.normalisedArrivalState);
        sb.Append(",normalisedDepartureState="); sb.Append(this.normalisedDepartureState);
        sb.Append(",fsState=");                  sb.Append(this.fsState);
        sb.Append(",departedAtTimeA=");          sb.Append(this.departedAtTimeA);
        sb.Append(",scheduleTimeZone=");         sb.Append(this.scheduleTimeZone);
        sb.Append(",landedAtTimeA=");            sb.Append(this.landedAtTimeA);
        sb.Append(",flightType=");               sb.Append(this.flightType);
        sb.Append(",departureRunway=");          sb.Append(this.departureRunway);
        sb.Append(",arrivalRunway=");            sb.Append(this.arrivalRunway);
        sb.Append(",arrivalParking=");           sb.Append(this.arrivalParking);
        sb.Append(",scheduleType=");             sb.Append(this.scheduleType);
        sb.Append(",ut2Database=");              sb.Append(this.ut2Database);
        sb.Append(",flightPlanId=");             sb.Append(this.flightPlanId);
        sb.Append(",scheduleId=");               sb.Append(this.scheduleId);
        sb.Append(",prevUT2DbId=");              sb.Append(this.prevUT2DbId);
        sb.Append(",nextUT2DbId=");              sb.Append(this.nextUT2DbId);
        sb.Append(",ut2ScheduleType=");          sb.Append(this.ut2ScheduleType);
        sb.Append(",scheduleDuplicateOf=");      sb.Append(this.scheduleDuplicateOf);

        return sb.ToString();
      }
    }
    #endregion
  }
}
