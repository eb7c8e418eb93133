/*
 * Plans a route between a departure airport and an arrival airport and writes it out as an XML
 * .pln flight plan. A planner is built either from two airports or from an airport cache plus an
 * existing FlightPlannerBase whose waypoints, position and cruise altitude it takes over; further
 * waypoints are then appended in order. SetArrivalDistance has to run before SetGlideScopeAltitude
 * and SetUserDistance, because both read distanceToArrival. CreateXmlPlan writes through one
 * XmlTextWriter field shared with its private helpers. Static helpers name plan files after an
 * object id and delete every matching file.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.IO;


using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;

using Aircraft = PELRENIX.Simulator.Objects.Aircraft;

namespace PELRENIX.Simulator.Objects
{
  public class FlightPlanner : FlightPlannerBase
  {
    /// <summary>
    /// File name pattern: {0} takes an object id, so 42 gives "_SuperTrafficBoard.42.pln"; "*" is
    /// used when searching for plans.
    /// </summary>
    private const string FLIGHT_PLAN_PATTERN = "_SuperTrafficBoard.{0}.pln";
    public const uint   REALITY_BUBBLE_RADIUS       = 60; /* nm */
    private const double GLIDE_SLOPE_FACTOR         = 0.03492076949174773; /* tan(2deg) */
    

    // Airports
    private Airport _depAirport   = null;
    private Airport _arrAirport   = null;
    public Airport depAirport { get { return _depAirport; } }
    public Airport arrAirport { get { return _arrAirport; } }

    // Distance
    private double _totalDistance;
    public double totalDistance { get { return _totalDistance; } }
    public double distanceToArrival;
    public double distanceToUser;

    // Xml Plan Creation
    private XmlTextWriter _xmlWriter = null;

    /* Constructors. Default cruisingHeight initialized in base class constructor */
    public FlightPlanner(Airport depAirport, 
                         Airport arrAirport) 
    {
      _depAirport = depAirport;
      _arrAirport = arrAirport;
      
      _depIcao = depAirport.icaoCode;
      _arrIcao = arrAirport.icaoCode;

      // The total is the direct distance between the two airports as returned by
      // Airport.GetDistance. It is computed once here and is not updated when waypoints are added.
      _totalDistance = depAirport.GetDistance(arrAirport.latitude, arrAirport.longitude);
    }

    public FlightPlanner(Airport depAirport,
                         Airport arrAirport, string cruiseAltitude)
    {
      _depAirport = depAirport;
      _arrAirport = arrAirport;

      _depIcao = depAirport.icaoCode;
      _arrIcao = arrAirport.icaoCode;

      this.cruiseAltitude = cruiseAltitude;
      _totalDistance = depAirport.GetDistance(arrAirport.latitude, arrAirport.longitude);
    }

    public FlightPlanner(Airport depAirport, Airport arrAirport,
                         ushort cruiseAltitude)
    {
      _depAirport = depAirport;
      _arrAirport = arrAirport;

      _depIcao = depAirport.icaoCode;
      _arrIcao = arrAirport.icaoCode;

      this.cruiseAltitude = cruiseAltitude.ToString();
      _totalDistance = depAirport.GetDistance(arrAirport.latitude, arrAirport.longitude);
    }

    /// <summary>
    /// Unlike the other constructors, this one leaves _totalDistance at zero and takes position and
    /// cruise altitude from the base planner.
    /// </summary>
    public FlightPlanner(
        AirportCache airportCache, FlightPlannerBase basePlanner)
    {
      _depIcao = basePlanner.departureIcao;
      _arrIcao = basePlanner.arrivalIcao;

      // Both airports are looked up by ICAO code in the cache; ToString and CreateXmlPlan later
      // read from these fields.
      _depAirport = airportCache.Get(_depIcao, true);
      _arrAirport = airportCache.Get(_arrIcao, true);

      // The base planner copies its waypoints into this instance.
      basePlanner.CopyWayPointsToFlightPlanner(this);

      this.position = basePlanner.position;
      this.cruiseAltitude = basePlanner.cruiseAltitude;
    }

    /* Calculates the height of the plane from the distance of it to the destination airport */
    public void SetGlideScopeAltitude()
    {
      // Uses distanceToArrival as last set. With a value of 10 it becomes 60760; multiplied by
      // GLIDE_SLOPE_FACTOR that is about 2121.8, and adding an airport altitude of 500 gives
      // 2621.8, which Math.Round turns into "2622".
      double distance = distanceToArrival * 6076d;
      this.cruiseAltitude = Math.Round(distance * GLIDE_SLOPE_FACTOR + 
                                       arrAirport.altitude).ToString();
    }

    public void SetArrivalDistance(ref Aircraft.WORLD_COORDINATES point)
    {
      // Convert.ToUInt32 rounds to the nearest whole number, with ties going to even, and throws
      // OverflowException outside the uint range. This method therefore stores a whole number in
      // the double field.
      this.distanceToArrival = Convert.ToUInt32(
                               arrAirport.GetDistance(point.latitude, point.longitude));
    }

    public void AddWayPoint(ref WayPoint wayPoint)
    {
      // The list is created on first use. A planner with no waypoints keeps _wayPoints null, and
      // CreateXmlPlan then writes only the two airports.
      if (_wayPoints == null)
        _wayPoints = new List<WayPoint>();

      _wayPoints.Add(wayPoint);
    }

    public void AddWayPoint(WayPoint wayPoint)
    {
      if (_wayPoints == null)
        _wayPoints = new List<WayPoint>();

      _wayPoints.Add(wayPoint);
    }

    public void AddWayPoint(ref Aircraft.WORLD_COORDINATES point)
    {
      // Only latitude and longitude are copied into the new waypoint; route waypoints are later
      // written with a fixed id and type whatever their other fields hold.
      WayPoint wp = new WayPoint();
      wp.latitude = point.latitude;
      wp.longitude = point.longitude;
      AddWayPoint(ref wp);
    }

    /// <summary>
    /// Projects a point from the arrival airport, at distanceToArrival, along the bearing that
    /// Coordinates.CalculateBearing returns for the arrival airport and the departure airport's
    /// coordinates. It then measures from the user's position to that point. The result is cast to
    /// uint, which drops any fraction. SetArrivalDistance must have run first so the projection
    /// uses the current distance.
    /// </summary>
    public void SetUserDistance(ref Aircraft.SIMPLE_VECTOR userVector)
    {
      // Get user -> dest bearing
      Aircraft.WORLD_COORDINATES destPoint = new Aircraft.WORLD_COORDINATES();
      // Despite the name, destPoint holds the departure airport's coordinates.
      destPoint.latitude = this.depAirport.latitude;
      destPoint.longitude = this.depAirport.longitude;

      double userToDestBearing = Coordinates.CalculateBearing(this.arrAirport.latitude, this.arrAirport.longitude, destPoint);

      //Estimate the position of the user at the same real distance from the destination
      Aircraft.WORLD_COORDINATES nearUp = Coordinates.CalculateCoordinates(this.arrAirport.latitude, this.arrAirport.longitude, 
                                                    userToDestBearing, this.distanceToArrival);

      //Compute the real distance from the user real point to the calculated near up point.
      this.distanceToUser = (uint)Coordinates.CalculateDistance(userVector.latitude, userVector.longitude,
                                     nearUp.latitude, nearUp.longitude);
    }

    /// <summary>
    /// Only DirectoryNotFoundException is turned into a StbUserException that names the folder and
    /// the simulator; any other failure from CreateDirectory reaches the caller unchanged. A folder
    /// that already exists is not an error.
    /// </summary>
    public void CreateStbFlightPlanFolder(String folder)
    {
      //Create plans folders if it doesnt exist yet

      try {
        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
          PELRENIX.STB.Messages.TraceLogEx.Write("CreateXmLFlightPlan: Creating folder {0}", folder);

        Directory.CreateDirectory(folder);
      }
      catch (DirectoryNotFoundException exc)
      {
        throw new StbUserException(string.Format("Unable to locate create STB Flight Plan Folder {0}.  " +
                                     "Please verify you '{1} My Documents Folder' value on the commands tab of the Settings Notebook.", 
                                     folder, FlightSimulator.GetSimulatorName()), exc);
      }
    }

    /// <summary>
    /// Creates an XML flight plan
    /// </summary>
    public void CreateXmlPlan(String path)
    {
      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
          PELRENIX.STB.Messages.TraceLogEx.Write("> FlightPlanner.CreateXmlPlan");

      // Create the plans folder if necessary
      String folder = Path.GetDirectoryName(path);

      // The folder is created only when it is missing; CreateStbFlightPlanFolder would also accept
      // one that already exists.
      if (!Directory.Exists(folder))
        CreateStbFlightPlanFolder(folder);

      // get coordinates in DMS
      String depCoords = Coordinates.ConvertToDMS(_depAirport.latitude,
                                                  _depAirport.longitude);

      // Both airport positions are converted once and reused for the LLA header elements and for
      // the airport waypoints.
      String arrCoords = Coordinates.ConvertToDMS(_arrAirport.latitude,
                                                  _arrAirport.longitude);

      // open file for writing

      try {
        // The writer is kept in a field so the private Write helpers append to the same document.
        // An existing file at path is overwritten.
        this._xmlWriter = new XmlTextWriter(path, Encoding.UTF8);
      }
      catch (DirectoryNotFoundException exc)
      {
        throw new StbUserException(string.Format("Unable to locate {1} My Documents Folder while " +
                                     "creating flight plan {0}.  " +
                                     "Please verify you 'Flight Simulator My Documents Folder' " +
                                     "value on the commands tab of the Settings Notebook.", 
                                     path, FlightSimulator.GetSimulatorName()), exc);
      }

      // create flight plan root

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
        PELRENIX.STB.Messages.TraceLogEx.Write("Creating flight plan from {0} to {1} in file {2}", _depAirport.icaoCode, _arrAirport.icaoCode, path);

      // Each nesting level is indented by four spaces.
      _xmlWriter.Formatting = Formatting.Indented;
      _xmlWriter.Indentation = 4;
      _xmlWriter.WriteStartDocument();

      // The preamble opens SimBase.Document and leaves it open, so the flight plan element below
      // is nested inside it.
      WriteXmlPreamble();

      _xmlWriter.WriteStartElement("FlightPlan.FlightPlan");

      // basic document header section

      _xmlWriter.WriteStartElement("Title");
      _xmlWriter.WriteString("TrafficBoard");
      _xmlWriter.WriteEndElement();

      // The plan type is always written as IFR, whatever the flight's own IFR flag says.
      _xmlWriter.WriteStartElement("FPType");
      _xmlWriter.WriteString("IFR");
      _xmlWriter.WriteEndElement();

      // cruiseAltitude is written as the text it holds, such as the value left by
      // SetGlideScopeAltitude or the one passed to a constructor.
      _xmlWriter.WriteStartElement("CruisingAlt");
      _xmlWriter.WriteString(this.cruiseAltitude);
      _xmlWriter.WriteEndElement();

      // departure section

      _xmlWriter.WriteStartElement("DepartureID");
      _xmlWriter.WriteString(_depAirport.icaoCode);
      _xmlWriter.WriteEndElement();

      // Each position is the DMS string followed by the same fixed suffix, and route waypoints use
      // the same format.
      _xmlWriter.WriteStartElement("DepartureLLA");
      _xmlWriter.WriteString(string.Format("{0},+0.000327.00", depCoords));
      _xmlWriter.WriteEndElement();

      // arrival section

      _xmlWriter.WriteStartElement("DestinationID");
      _xmlWriter.WriteString(_arrAirport.icaoCode);
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("DestinationLLA");
      _xmlWriter.WriteString(string.Format("{0},+0.000327.00", arrCoords));
      _xmlWriter.WriteEndElement();

      // Various unknown elements. Fake values used where necessary!
      _xmlWriter.WriteStartElement("Descr");
      _xmlWriter.WriteString(string.Format("{0} to {1}",
                             _depAirport.icaoCode, _arrAirport.icaoCode));
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("DeparturePosition");
      // The same fixed departure position value is written into every plan.
      _xmlWriter.WriteString("33");
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("DepartureName");
      _xmlWriter.WriteString(_depAirport.icaoCode);
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("DestinationName");
      _xmlWriter.WriteString(_arrAirport.icaoCode);
      _xmlWriter.WriteEndElement();

      // Waypoints follow the header elements in route order: the departure airport, then the route
      // waypoints in the order they were added, then the arrival airport.
      WriteApplicationSignature();

      // Depature Airport
      WriteAirportWaypoint(_depAirport.icaoCode, depCoords);

      // Route section
      if (_wayPoints != null)
      {
        foreach (WayPoint route in _wayPoints)
        {
          WriteWaypoint(route);
        }
      }

      // Arrival Airport
      WriteAirportWaypoint(_arrAirport.icaoCode, arrCoords);

      // Complete XML plan
      this._xmlWriter.WriteEndElement();
      // WriteEndDocument closes any element still open, here the SimBase.Document opened by
      // WriteXmlPreamble. Close then flushes and releases the file.
      this._xmlWriter.WriteEndDocument();
      this._xmlWriter.Close();

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
        PELRENIX.STB.Messages.TraceLogEx.Write("< FlightPlanner.CreateXmlPlan");
    }

    /// <summary>
    /// Only the Descr child is closed here; SimBase.Document stays open until CreateXmlPlan ends
    /// the document.
    /// </summary>
    private void WriteXmlPreamble()
    {
      _xmlWriter.WriteStartElement("SimBase.Document");
      _xmlWriter.WriteStartAttribute("Type");
      _xmlWriter.WriteValue("AceXML");
      _xmlWriter.WriteEndAttribute();
      _xmlWriter.WriteStartAttribute("version");
      _xmlWriter.WriteValue("1,0");
      _xmlWriter.WriteEndAttribute();
      _xmlWriter.WriteStartElement("Descr");
      _xmlWriter.WriteString("AceXML Document");
      _xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Writes fixed application version numbers as literals.
    /// </summary>
    private void WriteApplicationSignature()
    {
      _xmlWriter.WriteStartElement("AppVersion");
      
      _xmlWriter.WriteStartElement("AppVersionMajor");
      _xmlWriter.WriteString("10");
      _xmlWriter.WriteEndElement();
      
      _xmlWriter.WriteStartElement("AppVersionBuild");
      _xmlWriter.WriteString("61355");
      _xmlWriter.WriteEndElement();
      
      _xmlWriter.WriteEndElement();
    }

    /// <summary>
    /// Every route waypoint gets the same id, region and ident, STB, and the VOR type, so only
    /// WorldPosition tells them apart.
    /// </summary>
    private void WriteWaypoint(WayPoint wayPoint)
    {
      _xmlWriter.WriteStartElement("ATCWaypoint");
      _xmlWriter.WriteStartAttribute("id");
      _xmlWriter.WriteValue("STB");
      _xmlWriter.WriteEndAttribute();

      _xmlWriter.WriteStartElement("ATCWaypointType");
      _xmlWriter.WriteString("VOR");
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("WorldPosition");
      String wayPointCoords =
        Coordinates.ConvertToDMS(wayPoint.latitude, wayPoint.longitude);

      _xmlWriter.WriteString(string.Format("{0},+0.000327.00", wayPointCoords));
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("ICAO");

      _xmlWriter.WriteStartElement("ICAORegion");
      _xmlWriter.WriteString("STB");
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("ICAOIdent");
      _xmlWriter.WriteString("STB");
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteEndElement(); //icao

      _xmlWriter.WriteEndElement(); //atcwaypoint
    }

    /// <summary>
    /// Airport waypoints use the ICAO code as both id and ident and, unlike route waypoints, write
    /// no ICAORegion.
    /// </summary>
    private void WriteAirportWaypoint(string airport, string coordinates)
    {
      _xmlWriter.WriteStartElement("ATCWaypoint");
      _xmlWriter.WriteStartAttribute("id");
      _xmlWriter.WriteValue(airport);
      _xmlWriter.WriteEndAttribute();

      _xmlWriter.WriteStartElement("ATCWaypointType");
      _xmlWriter.WriteString("Airport");
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("WorldPosition");
      _xmlWriter.WriteString(string.Format("{0},+0.000327.00", coordinates));
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteStartElement("ICAO");

      _xmlWriter.WriteStartElement("ICAOIdent");
      _xmlWriter.WriteString(airport);
      _xmlWriter.WriteEndElement();

      _xmlWriter.WriteEndElement(); //icao

      _xmlWriter.WriteEndElement(); //atcwaypoint
    }

    [Obsolete(@" We no longer support the use of a remote path or a user specified path for STB flight plans. " +
              @"Use FormatFlightPlanPath(uint fsObjectId)")]
    public static string FormatFlightPlanPath(uint fsObjectId, string fsMyDocuments)
    {
      // With a documents folder docs and object id 42 this yields
      // docs\stb\_SuperTrafficBoard.42.pln, joined with a literal backslash.
      string objectFile = string.Format(FLIGHT_PLAN_PATTERN, fsObjectId);
      string stbFolder = FormatFlightPlanFolder(fsMyDocuments);
      string path = string.Format(@"{0}\{1}", stbFolder, objectFile);

      return path;
    }

    [Obsolete(@" We no longer support the use of a remote path or a user specified path for STB flight plans. " +
              @"Use FileHelper fh = FileHelper.Instance; String flightPlanFolder = fh.GetSimDocumentsPath(FLIGHT_PLAN_FOLDER);",
              true)]
    public static string FormatFlightPlanFolder(string fsMyDocuments)
    {
      string path = string.Format(@"{0}\{1}", fsMyDocuments, "stb");
      return path;
    }

    /// <summary>
    /// The pattern filled with the object id is combined with the STB folder from FileHelper, the
    /// same folder that GetPath and ClearPlans use.
    /// </summary>
    public static string FormatFlightPlanPath(uint fsObjectId)
    {
      FileHelper fh = FileHelper.Instance;
      string path = fh.GetSimDocumentsStbPath();
      string objectFile = string.Format(FLIGHT_PLAN_PATTERN, fsObjectId);

      string flightPlanPath = Path.Combine(path, objectFile);

      return flightPlanPath;
    }

    /// <summary>
    /// Returns "_SuperTrafficBoard.*.pln", which ClearPlans passes to Directory.GetFiles so that
    /// files for every object id match.
    /// </summary>
    public static string FormatFlightPlanSearch()
    {
      string path = string.Format(FLIGHT_PLAN_PATTERN, "*");
      return path;
    }

    public override String ToString()
    {
      StringBuilder sb = new StringBuilder();
      sb.Append("DepIcao:"); sb.Append(_depAirport.icaoCode);
      sb.Append(", ArrIcao:"); sb.Append(_arrAirport.icaoCode);
      sb.Append(", Alt:"); sb.Append(this.cruiseAltitude);
      sb.Append(", fpDist:"); sb.Append(_totalDistance);
      sb.Append(", Pos:"); sb.Append(this.position);
      sb.Append(", distArr:"); sb.Append(distanceToArrival);
      sb.Append(", distUser:"); sb.Append(distanceToUser);

      // _wayPoints stays null until a waypoint is added, so the count is left out rather than
      // printed as zero.
      if (_wayPoints != null)
      {
        sb.Append(", wayPoints:"); sb.Append(_wayPoints.Count);
      }
      return sb.ToString();
    }

    /// <summary>
    /// Gets the path to the STB Flight Plan folder
    /// </summary>
    /// <returns></returns>
    public static String GetPath(bool create)
    {
      FileHelper fh = FileHelper.Instance;

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
        PELRENIX.STB.Messages.TraceLogEx.Write("FlightPlanner.GetPath(): FileHelperFactory vended type: " + fh.ToString());

      String flightPlanFolder = fh.GetSimDocumentsStbPath();

      // The folder is created only when create is true and it is missing; with create false the
      // path is returned even if the folder does not exist.
      if (create && !System.IO.Directory.Exists(flightPlanFolder))
      {
        System.IO.DirectoryInfo dirInfo = System.IO.Directory.CreateDirectory(flightPlanFolder);

        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
          PELRENIX.STB.Messages.TraceLogEx.Write("FlightPlanner.GetPath() Created folder " + flightPlanFolder);
      }

      return flightPlanFolder;
    }

    /// <summary>
    /// Get rid of all the plans in tehe plan directory
    /// </summary>
    public static void ClearPlans() {
      // Uses the same folder as FormatFlightPlanPath and GetPath, so it removes plans written to
      // paths built there.
      FileHelper fh = FileHelper.Instance;
      // Get path
      String flightPlanFolder = fh.GetSimDocumentsStbPath();

      // Make sure the directory exists
      if (!Directory.Exists(flightPlanFolder)) {
        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
          PELRENIX.STB.Messages.TraceLogEx.Write("FlightPlanner.ClearPlans: Folder {0} does not exist, nothing to do.", flightPlanFolder);
        // A missing folder means there is nothing to delete, and the folder is not created here.
        return;
      }

      //Get any files in the directory that match the pattern
      string searchPattern = FormatFlightPlanSearch();

      if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
        PELRENIX.STB.Messages.TraceLogEx.Write("FlightPlanner.ClearPlans: Looking for STB flight plans in {0} using pattern {1}", flightPlanFolder, searchPattern);

      // Only files matching the STB pattern are deleted, and other files in the folder are left
      // alone. If File.Delete throws, the exception ends the loop and the remaining files stay.
      foreach (String file in Directory.GetFiles(flightPlanFolder, searchPattern)) {
        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
          PELRENIX.STB.Messages.TraceLogEx.Write("FlightPlanner.ClearPlans: Deleting flight plan {0}", file);

        File.Delete(file);
      }
    }
  }
}
