/*
 * Holds one scheduled flight leg: its time, remote airport, flight number, aircraft type, title
 * and callsign, plus an AI percentage and an IFR flag taken from BGL data and a source path id.
 * The four constructors fill different subsets of these fields and leave the rest at their field
 * defaults. Plans are linked through the settable nextId and prevId values. The id is set only by
 * AllocateId, either from FlightPlanCounter or from an explicit value. ToFlightPlanId maps a
 * schedule id onto a plan id.
 */
using System;
using System.Text;

using Aircraft = PELRENIX.Simulator.Objects.Aircraft;
using PELRENIX.STB.Utilities;

namespace PELRENIX.Simulator.Objects
{
  [Serializable]
  public sealed class FlightPlan
  {
    private String _remoteAirport    = null;
    private String _flightNumber     = null;
    private String _aircraftType     = null;
    private String _aircraftTitle    = null;  //fp.title in database
    private String _callsign         = null;
    private StbTime _time            = null;
    /// <summary>
    /// Stays int.MaxValue unless one of the two constructors that take a sourcePathId argument is
    /// used.
    /// </summary>
    private int _sourcePathId        = int.MaxValue;

    /// <summary>
    /// Zero until AllocateId runs, because no constructor sets it; an instance made by Clone
    /// therefore also starts at zero.
    /// </summary>
    private uint _id = 0;
    private uint _nextId = 0;
    private uint _prevId = 0;

    /// <summary>
    /// Stays at 100 under the constructors that take neither BGL data nor a slider value; the
    /// others set it from percentAI or from the slider argument.
    /// </summary>
    private uint _slider = 100;
    private bool _isIfr = true;

    public StbTime time { get { return _time; } }
    public String remoteAirport { get { return _remoteAirport; } }
    public String flightNumber { get { return _flightNumber; } }
    public String aircraftType { get { return _aircraftType; } }
    public String aircraftTitle { get { return _aircraftTitle; } }
    public String callsign { get { return _callsign; } }
    public uint id { get { return _id; } }
    public uint nextId { get { return _nextId; } set { _nextId = value; } }
    public uint prevId { get { return _prevId; } set { _prevId = value; } }

    public uint slider { get { return _slider; } }
    public bool isIfr { get { return _isIfr; } }
    public int sourcePathId { get { return _sourcePathId; } }

    public FlightPlan(StbTime time, 
                      String remoteAirport, 
                      String flightNumber,
                      AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg,
                      ref FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL aircraftBglData)
    {
      _time = time;
      _remoteAirport = remoteAirport;
      _flightNumber = flightNumber;

      _aircraftType = aircraftCfg.type;
      _callsign = aircraftCfg.callSign;

      _slider = aircraftBglData.percentAI;
      _isIfr = aircraftBglData.isIfr;
    }

    // Reduce
    public FlightPlan(StbTime time, 
                      String remoteAirport, 
                      String flightNumber)
    {
      // Aircraft type, title and callsign stay null, slider stays 100, isIfr stays true and
      // sourcePathId stays int.MaxValue.
      _time = time;
      _remoteAirport = remoteAirport;
      _flightNumber = flightNumber;
    }

    public FlightPlan(FsScaledTime departureTime,
                      FsScaledTime arrivalTime,
                      String remoteAirport, 
                      ushort flightNumber,
                      String aircraftTitle,
                      ref AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg,
                      ref FlightPlanBglDatabase.OPERATING_AIRCRAFT_BGL aircraftBglData,
                      int sourcePathId)
    {
      // Both scaled times are folded into one StbTime, and the numeric flight number is stored as
      // its decimal text, so 123 becomes "123".
      _time = new StbTime(departureTime, arrivalTime);
      _remoteAirport = remoteAirport;
      _flightNumber = flightNumber.ToString();

      _aircraftType = aircraftCfg.type;
      _aircraftTitle = aircraftTitle;
      _callsign = aircraftCfg.callSign;
      
      _slider = aircraftBglData.percentAI;
      _isIfr = aircraftBglData.isIfr;
      _sourcePathId = sourcePathId;
    }

    public FlightPlan(StbTime time, 
                      String remoteAirport, 
                      String flightNumber,
                      String aircraftType,
                      String aircraftTitle,
                      String callsign,
                      uint slider,
                      bool isIfr,
                      int sourcePathId)
    {
      _time = time;
      _remoteAirport = remoteAirport;
      _flightNumber = flightNumber;

      _aircraftType = aircraftType;
      _aircraftTitle = aircraftTitle;
      _callsign = callsign;

      _slider = slider;
      _isIfr = isIfr;
      _sourcePathId = sourcePathId;
    }

    public FlightPlan()
    {
      _time = null;
      _remoteAirport = null;
      // The flight number starts as an empty string while the other text fields stay null, so
      // calling Clone on an instance built here throws when it reaches the null remote airport.
      _flightNumber = "";
      _aircraftType = null;
      _callsign = null;
    }

    public override string ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("ID:"); sb.Append(this._id);
      sb.Append(", Time:"); sb.Append(this._time);
      sb.Append(", RemoteAirport:"); sb.Append(this.remoteAirport);
      sb.Append(", FLT#:"); sb.Append(this._flightNumber);
      sb.Append(", Callsign:"); sb.Append(this._callsign);
      sb.Append(", Aircraft:"); sb.Append(this._aircraftType);
      return sb.ToString();
    }

    // Use to get a handle to an independent instance.
    // In particular, should be used to without effecting the Aircraft list's _id property.
    public FlightPlan Clone()
    {
      AircraftCompiler.SCHEDULE_AIRCRAFT_DATA aircraftCfg = 
        new AircraftCompiler.SCHEDULE_AIRCRAFT_DATA(this._aircraftType, this._callsign);

      // Only the title is null-checked; remote airport, flight number, aircraft type and callsign
      // must be non-null or the Clone calls below throw.
      String title = null;
      if (this._aircraftTitle != null)
      {
        title = (string)this._aircraftTitle.Clone();
      }

      // The copy gets the same StbTime reference. The id, nextId and prevId are not passed on, so
      // all three start at zero in the copy.
      FlightPlan rtn = new FlightPlan(this._time, 
                                      (string)this._remoteAirport.Clone(),
                                      (string) this._flightNumber.Clone(), 
                                      (string) this._aircraftType.Clone(), 
                                      title,
                                      (string)this.callsign.Clone(), 
                                      this._slider, 
                                      this._isIfr, 
                                      this._sourcePathId);

      return rtn;
    }

    /// <summary>
    /// Generate the next STB flight plan id
    /// </summary>
    public void AllocateId()
    {
      // Replaces any existing id with the value returned by FlightPlanCounter.GetIncrement.
      _id = FlightPlanCounter.GetIncrement();
    }

    /// <summary>
    /// We may have to use a specific ID
    /// </summary>
    /// <param name="id"></param>
    public void AllocateId(uint id)
    {
      // Sets the id directly and leaves FlightPlanCounter untouched.
      _id = id;
    }

    /// <summary>
    /// Convert a schedule id to a plan id
    /// </summary>
    /// <param name="scheduleId"></param>
    /// <returns></returns>
    public static uint ToFlightPlanId(uint scheduleId)
    {
      // Rounds a schedule id down to a multiple of 24, counted from 3000000000. For 3000000050 the
      // offset is 50, the remainder is 2 and the result is 3000000048. An id of 3000000048 maps to
      // itself.
      uint offset = (scheduleId - 3000000000u);
      uint offsetRemainder = offset % 24u;
      uint floorId = scheduleId - offsetRemainder;
      return floorId;
    }

  }
}
