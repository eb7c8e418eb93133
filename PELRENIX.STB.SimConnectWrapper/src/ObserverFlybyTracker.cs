/*
 * Places an observer camera beside a tracked sim object so that the object passes it. It works out
 * where the object will be a few seconds ahead and stands off to one side of that path.
 * CalcNextObserverLocation chooses a ground or airborne placement and stores four things: the
 * observer point, the distance at which the pass counts as over, the altitude and the object's
 * state. IsObsRepositionRequired compares each new object position and state against that stored
 * data to decide when CalcNextObserverLocation must run again. SwitchObsPosition mirrors the
 * stored point to the other side and flips a static, persisted side flag that later placements
 * read.
 */
using static PELRENIX.Simulator.Objects.Aircraft;
using PELRENIX.STB.Client;
using PELRENIX.STB.Messages;
using LockheedMartin.Prepar3D.SimConnect;
using PELRENIX.Simulator.Objects;

namespace PELRENIX.STB.SimConnectWrapper
{
    public class ObserverFlybyTracker
    {
        /// <summary>
        /// Feet-to-nautical-miles factor, applied to the lateral speed so the sideways drift can be
        /// added to a span already in nautical miles.
        /// </summary>
        private const double NauticalMilesPerFoot = 0.000164579;

        /// <summary>
        /// Lower bound on the speed used for the takeoff 2 lead distance, so a slow object at that
        /// stage still gets a usable lead: an airspeed of 10 is replaced by 17.
        /// </summary>
        private const double SimTaxiSpeed = 17;

        /// <summary>
        /// Look-ahead time shared by the airborne lead distance, the sideways drift and the
        /// altitude change; with airspeed in knots and the division by 3600, it acts as seconds.
        /// </summary>
        private const double AirbourneTimeToMidpoint = 5;

        /// <summary>
        /// Used with two meanings in the ground branch: as a multiplier of model radius for the
        /// parked and taxiing lead, and as the time factor in the takeoff 2 lead.
        /// </summary>
        private const double GroundTravelFactor = 5;

        /// <summary>
        /// Extra nautical miles added to the ground trigger distance, so the object is slightly
        /// past before a new placement is asked for; the airborne branch adds nothing.
        /// </summary>
        private const double GroundDownstreamDelta = 0.05;

        /// <summary>
        /// Height above ground below which the ground placement rules apply instead of the airborne
        /// ones.
        /// </summary>
        private const double AirAltitudeThreshold = 50;

        /// <summary>
        /// Static, so every tracker instance shares one side; seeded from saved settings and
        /// flipped and saved by SwitchObsPosition.
        /// </summary>
        private static bool _obsToTheRightOfSimObject = Properties.Settings.Default.ObserverToTheRight;

        /// <summary>
        /// Zero until CalcNextObserverLocation runs, so IsObsRepositionRequired first measures from
        /// latitude 0, longitude 0 against a trigger distance of 0.
        /// </summary>
        private WORLD_COORDINATES _obsCoordinates;

        /// <summary>
        /// Kept in metres so SwitchObsPosition can reuse the last altitude unchanged; 0 before any
        /// placement.
        /// </summary>
        private double _obsAltitudeMetres;

        private double _upStreamDistance = 0;

        /// <summary>
        /// Distance from the observer point beyond which IsObsRepositionRequired asks for a new
        /// placement.
        /// </summary>
        private double _downStreamDistance = 0;

        /// <summary>
        /// State seen at the last placement; IsObsRepositionRequired runs its state rules only when
        /// the reported state differs from this.
        /// </summary>
        private string _simObjectState = "";

        /// <summary>
        /// Set once a pre-departure placement is made and never cleared in this class, so a later
        /// change into those states no longer forces a reposition by itself.
        /// </summary>
        private bool _preDepartureStateReceived = false;

        /// <summary>
        /// Set once a takeoff 2 placement is made and never cleared here, so takeoff 2 forces at
        /// most one reposition per instance.
        /// </summary>
        private bool _takeOff2StateReceived = false;

        public ObserverFlybyTracker()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< ObserverFlybyTracker.ctor()");
        }

        /// <summary>
        /// Turns an angle off the object's heading into a bearing, increasing it when the observer
        /// is on the right and decreasing it when on the left.
        /// </summary>
        private double CalculateObsBearingFromSimObject(double simObjectHeading, double obsAngleFromSimObject)
        {
            return (_obsToTheRightOfSimObject ? Coordinates.IncreaseBearing(simObjectHeading, obsAngleFromSimObject) : Coordinates.DecreaseBearing(simObjectHeading, obsAngleFromSimObject));
        }

        /// <summary>
        /// Builds the observer point from the object's position, heading, speeds and state, and
        /// stores the point, the trigger distance, the altitude and the state that the other two
        /// methods read.
        /// </summary>
        public SIMCONNECT_DATA_LATLONALT CalcNextObserverLocation(ref SIMOBJECT_SITUATION_FOR_OBSERVER simObjectSituation, StbSettings liveSettings)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ObserverFlybyTracker.CalcNextObserverLocation() simObjectSituation:{0}", simObjectSituation.ToString());

            // Airspeed replaces the floor only when it is higher, and only the takeoff 2 lead
            // reads this value.
            double simObjectAttainableGroundSpeed = SimTaxiSpeed;

            if (simObjectSituation.airspeed > SimTaxiSpeed)
                simObjectAttainableGroundSpeed = simObjectSituation.airspeed;

            // Sideways stand-off in nautical miles, using 1852 metres per mile: a radius of 20
            // with a factor of 2 gives 40/1852, about 0.0216 NM.
            double spanNM = (simObjectSituation.modelRadius * liveSettings.flybyClosestDistanceFactor / 1852.0);
            double altitudeOffset = 0;
            double altitudeChange, altitudeFt;
            SIMCONNECT_DATA_LATLONALT obsLocation;

            if (simObjectSituation.altAboveGround < AirAltitudeThreshold)
            {
                double simObjectHeading = simObjectSituation.heading;
                double halfDistanceTravelled;

                switch (simObjectSituation.state)
                {
                    case "sleep":
                    case "flt plan":
                    case "clearance":
                    case "preflight support":
                    case "startup":
                    case "push back 1":
                    case "push back 2":
                    case "pre taxi out":
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("ObserverFlybyTracker.CalcNextObserverLocation: SimObject is AI before taxi out stage");

                        _preDepartureStateReceived = true;

                        // Get ownship to backup/reverse out to give some visibiliy
                        simObjectHeading = Coordinates.IncreaseBearing(simObjectSituation.heading, 180);
                        // Lead of (10 + radius × 5) metres, measured along the reversed heading: a
                        // radius of 20 gives 110/1852, about 0.059 NM.
                        halfDistanceTravelled = ((10 + simObjectSituation.modelRadius * GroundTravelFactor) / 1852.0);
                        break;
                    case "takeoff 2":
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("ObserverFlybyTracker.CalcNextObserverLocation: SimObject is AI at TakeOff2 stage");

                        _takeOff2StateReceived = true;
                        // Runway lead is speed × 5 / 3600 × 1.25: a speed of 140 gives about 0.243
                        // NM, and a speed of 10 falls back to 17 and gives about 0.030 NM.
                        halfDistanceTravelled = simObjectAttainableGroundSpeed * GroundTravelFactor / 3600 * 1.25;
                        break;
                    default:
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("ObserverFlybyTracker.CalcNextObserverLocation: SimObject is either user aircraft on ground, " +
                                             "or AI is taxing or Arrived stage");
                        // Same radius-based lead as before departure, but along the actual
                        // heading; "pre taxi out" is handled above yet has no case in
                        // IsObsRepositionRequired, so a change into it uses only the distance
                        // test.
                        halfDistanceTravelled = ((10 + simObjectSituation.modelRadius * GroundTravelFactor) / 1852.0);
                        break;
                }

                // Consider the location of the Obs to be the point where 2x distance from
                // the AI to the ownship would form the hypotenuse of a right angled triangle.
                // The other side of the triangle being the defined CPA seperation distance.
                double angle = Coordinates.CalculateAngleInRAT(halfDistanceTravelled, spanNM);
                double obsBearing = CalculateObsBearingFromSimObject(simObjectHeading, angle);
                _upStreamDistance = Coordinates.CalculateHypotenuse(halfDistanceTravelled, spanNM);
                _obsCoordinates = Coordinates.CalculateCoordinates(simObjectSituation.latitude, simObjectSituation.longitude, obsBearing, _upStreamDistance);
                // An upstream distance of 0.06 NM puts the trigger at 0.11 NM, so on the ground
                // the object travels 0.05 NM further before a new placement.
                _downStreamDistance = _upStreamDistance + GroundDownstreamDelta;

                // Not just using constant because this implementation allows for this
                // to become a function of Obs position or relative movement
                altitudeOffset = liveSettings.flybyGroundAltitudeOffset;

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ObserverFlybyTracker.CalcNextObserverLocation: " +
                                     "SimObject assumed on or near ground. Calculated upstreamDistance:{0}, altitudeOffset:{1}, closestDistance:{2}",
                                     _upStreamDistance, altitudeOffset, spanNM);
            }
            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ObserverFlybyTracker.CalcNextObserverLocation: SimObject is Airbourne.");

                // Sideways drift over the look-ahead: a lateral speed of 10 gives 10 × 5 ×
                // 0.000164579, about 0.0082 NM.
                double lateralSpeedNM = simObjectSituation.lateralSpeed * AirbourneTimeToMidpoint * NauticalMilesPerFoot;

                // The drift widens the span when the observer is on the right and narrows it when
                // on the left, so a large drift on the left can bring the span to zero or below.
                if (_obsToTheRightOfSimObject)
                    spanNM += lateralSpeedNM;
                else
                    spanNM -= lateralSpeedNM;

                // Speed in knots nm/hr
                double distanceTravelled = simObjectSituation.airspeed * AirbourneTimeToMidpoint / 3600;

                // An airspeed of 120 gives a lead of 120 × 5 / 3600, about 0.167 NM, along the
                // current heading.
                double angle = Coordinates.CalculateAngleInRAT(distanceTravelled, spanNM);
                double obsBearing = CalculateObsBearingFromSimObject(simObjectSituation.heading, angle);
                _upStreamDistance = Coordinates.CalculateHypotenuse(distanceTravelled, spanNM);
                _obsCoordinates = Coordinates.CalculateCoordinates(simObjectSituation.latitude, simObjectSituation.longitude, obsBearing, _upStreamDistance);
                _downStreamDistance = _upStreamDistance; // No delay on upwards Airbourne observer switch

                // Not just using constant because this implementation allows for this
                // to become an EWMA function of Vertical speed, pitch and distance
                altitudeOffset = liveSettings.flybyAirbourneAltitudeOffset;
            }

            // Applies in both branches, so vertical speed also moves the observer's height during
            // ground placements.
            altitudeChange = simObjectSituation.verticalSpeed * AirbourneTimeToMidpoint;

            // Worked example: altitude 1000, vertical speed 10 and offset 100 give 1000 + 50 + 100
            // = 1150 ft, stored as 350.52 m.
            altitudeFt = simObjectSituation.altitude + altitudeChange + altitudeOffset;

            // Recording the state here is what lets the state rules in IsObsRepositionRequired
            // fire only on the first report of a new state.
            _simObjectState = simObjectSituation.state;
            _obsAltitudeMetres = altitudeFt * 0.3048;

            obsLocation.Latitude = _obsCoordinates.latitude;
            obsLocation.Longitude = _obsCoordinates.longitude;
            obsLocation.Altitude = _obsAltitudeMetres;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< ObserverFlybyTracker.CalcNextObserverLocation()");

            return obsLocation;
        }

        /// <summary>
        /// Decides whether CalcNextObserverLocation should run again, checking a state change first
        /// and then the object's distance from the stored observer point.
        /// </summary>
        public bool IsObsRepositionRequired(string state, double latitude, double longitude)
        {
            if (state != _simObjectState)
            {
                switch (state)
                {
                    case "sleep":
                    case "flt plan":
                    case "clearance":
                    case "preflight support":
                    case "startup":
                    case "push back 1":
                    case "push back 2":
                        // Forces a reposition only until one pre-departure placement has been
                        // made; after that only the distance test applies.
                        if (!_preDepartureStateReceived)
                            return true;

                        break;
                    case "takeoff 1":
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("ObserverFlybyTracker.IsObsRepositionRequired: Reposition for TakeOff1 state change is disabled.");

                        // The stored state changes only in CalcNextObserverLocation, so every
                        // takeoff 1 report returns false here and skips the distance test, even
                        // after the object has passed.
                        return false;
                    case "takeoff 2":
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("ObserverFlybyTracker.IsObsRepositionRequired: Reposition requested for TakeOff2 state change, state previously received: {0}", _takeOff2StateReceived);

                        // Forces one placement for the takeoff roll; once CalcNextObserverLocation
                        // sets the flag, later takeoff 2 reports fall through to the distance
                        // test.
                        if (!_takeOff2StateReceived)
                            return true;

                        break;
                }
            }

            // Airborne placements set the trigger equal to the placement distance, so the move
            // comes as soon as the object is farther from the observer than it was when placed.
            double distanceTravelled = Coordinates.CalculateDistance(latitude, longitude, _obsCoordinates.latitude, _obsCoordinates.longitude);

            if (distanceTravelled > _downStreamDistance)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("ObserverFlybyTracker.IsObsRepositionRequired: Reposition on the basis of SimObject Travel required.");

                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the observer to its mirror position across the object's heading line, at the same
        /// distance and altitude, then flips the side used by later placements.
        /// </summary>
        public SIMCONNECT_DATA_LATLONALT SwitchObsPosition(ref WORLD_COORDINATES_HEADING simObjectSituation)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> ObserverFlybyTracker.SwitchObsPosition() Observer to the right is {0}", _obsToTheRightOfSimObject);

            double bearing = Coordinates.CalculateBearing(simObjectSituation.latitude, simObjectSituation.longitude, _obsCoordinates);
            // Mirror example: heading 90 with the observer at bearing 120 gives an angle of 30 and
            // a new bearing of 60, the same angle on the opposite side.
            double angle = bearing - simObjectSituation.heading;
            double sObserverBearing = simObjectSituation.heading - angle;
            double distance = Coordinates.CalculateDistance(simObjectSituation.latitude, simObjectSituation.longitude, _obsCoordinates.latitude, _obsCoordinates.longitude);
            WORLD_COORDINATES obsCoords = Coordinates.CalculateCoordinates(simObjectSituation.latitude, simObjectSituation.longitude, sObserverBearing, distance);

            SIMCONNECT_DATA_LATLONALT obsLocation;
            obsLocation.Latitude = obsCoords.latitude;
            obsLocation.Longitude = obsCoords.longitude;
            // Reuses the altitude from the last CalcNextObserverLocation call, so the switch moves
            // the observer only sideways.
            obsLocation.Altitude = _obsAltitudeMetres;

            // Cache settings
            _obsToTheRightOfSimObject = !_obsToTheRightOfSimObject;
            // Saving lets the chosen side outlast a restart, since the static field is seeded from
            // this setting.
            Properties.Settings.Default.ObserverToTheRight = _obsToTheRightOfSimObject;
            Properties.Settings.Default.Save();

            // Updating the stored point keeps the distance test measuring from the new position;
            // the trigger distance stays as it was.
            _obsCoordinates.latitude = obsCoords.latitude;
            _obsCoordinates.longitude = obsCoords.longitude;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< ObserverFlybyTracker.SwitchObsPosition() SimObject heading: {0}, Observer bearing:{1}, Observer Angle: {2}, sObserverBearing:{3}, distance: {4}",
                    simObjectSituation.heading, bearing, angle, sObserverBearing, distance);

            return obsLocation;
        }
    }
}
