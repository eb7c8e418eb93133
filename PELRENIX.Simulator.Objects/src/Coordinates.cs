/*
 * Stateless static helpers for navigation on a spherical earth: wrapping bearings into the 0-360
 * range, right-triangle sides and angles, great-circle distance and initial bearing between two
 * points, the destination reached from a start point, heading and distance, tolerance checks
 * between headings, and degrees-minutes-seconds text. Every trigonometric method converts degree
 * inputs to radians with DEGREES_TO_RADIANS_FACTOR, works in radians, then divides by the same
 * factor to return degrees. The destination overloads share one formula and differ only in how the
 * start point and heading are passed and how longitude is wrapped. Overloads marked Obsolete with
 * true cannot be called from compiled code.
 */
using System;

namespace PELRENIX.Simulator.Objects
{
    /**
     * Various functions RE distance, bearing, offset functions etc.
    */
    public sealed class Coordinates
    {
        /// <summary>
        /// The float literals hold these whole numbers exactly, so the stored doubles are 3961 and
        /// 3440. Only the nautical-mile radius is read in this class, as the divisor that turns a
        /// distance into an angle.
        /// </summary>
        public const double EARTH_RADIUS_MILES = 3961.0F;
        public const double EARTH_RADIUS_NAUTICAL_MILES = 3440.0F;
        /// <summary>
        /// Equals pi/180: multiplying degrees by it gives radians and dividing radians by it gives
        /// degrees, so 90 degrees becomes about 1.5708.
        /// </summary>
        public const double DEGREES_TO_RADIANS_FACTOR = 0.017453292519943295;

        /**
           Move the bearing to the right by delta amount
        */
        public static void IncreaseBearing(ref double bearing, uint delta)
        {
            // delta is unsigned, so this overload can only turn clockwise; counter-clockwise moves
            // go through DecreaseBearing.
            bearing += delta;
            // Only one wrap is applied, so the result stays in range only when bearing plus delta
            // is below 720. A value between 359 and 360, such as 359.5, is kept as it is.
            if ( bearing>=360) bearing -= 360;
        }

        public static double IncreaseBearing(double bearingInDegrees, double deltaInDegrees)
        {
            double value = bearingInDegrees + deltaInDegrees;
            // The same single wrap as above: 350 plus 20 gives 10, and 359.5 stays 359.5.
            if ( value>=360) value -= 360;
            return value;
        }

        public static double DecreaseBearing(double bearingInDegrees, double delta)
        {
            double value = bearingInDegrees - delta;
            // One wrap only: 10 minus 20 gives -10, which becomes 350, but a result below -360
            // stays negative.
            if (value<0) value += 360;
            return value;
        }

        /**
           Move the bearing to the left by delta amount
        */
        public static void DecreaseBearing(ref double bearing, uint delta)
        {
            // Same single wrap as the double overload: bearing 5 with delta 10 becomes -5, then
            // 355.
            bearing -= delta;
            if (bearing<0) bearing += 360;
        }

        public static double CalculateHypotenuse(double adjacentLength, double oppositeLength)
        {
            // Pythagoras: sides 3 and 4 give 5, and the sign of either input does not matter
            // because each is squared.
            return Math.Sqrt(adjacentLength*adjacentLength + oppositeLength*oppositeLength);
        }

        public static double CalculateAngleInRAT(double adjacentLength, double oppositeLength)
        {
            // Atan2 takes the opposite side first and uses both signs to pick the quadrant, so the
            // angle lies between -pi and pi; sides 1 and 1 give pi/4, returned below as 45
            // degrees.
            double angle = Math.Atan2(oppositeLength,adjacentLength);
            // Converts radians to degrees with 180/pi rather than the class factor; 180f is exact,
            // so the result is the same.
            return (angle*180f)/System.Math.PI;
        }

        /**
         * Aircraft.Vincenti return distance in bearing, but not the bearing...
        */
        public static double CalculateDistance(double aLat, double aLong, double bLat, double bLong)
        {
            double xA = aLat*DEGREES_TO_RADIANS_FACTOR;
            double yA = aLong*DEGREES_TO_RADIANS_FACTOR;

            double xB = bLat*DEGREES_TO_RADIANS_FACTOR;
            double yB = bLong*DEGREES_TO_RADIANS_FACTOR;

            // Spherical law of cosines: the cosine of the central angle between the two points,
            // from both latitudes and the longitude difference.
            double cosine = Math.Cos(xA)*Math.Cos(xB)*Math.Cos(yB-yA) + Math.Sin(xA)*Math.Sin(xB);
            // Rounding can push the cosine just past 1 or -1 for identical or opposite points,
            // where Acos would return NaN; clamping keeps the angle between 0 and pi.
            double rads = Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosine)));

            // Scales the central angle by a fixed 3443, not by EARTH_RADIUS_NAUTICAL_MILES, so
            // changing that constant leaves this result unchanged; one degree of arc gives about
            // 60.09.
            return (rads*3443.0);
        }

        /**
         * Calculate the bearing between coordinates.
         * This ignores altitude and is mostly used for flight planning so has a standard accuracy and precision.
        */
        public static double CalculateBearing(Aircraft.WORLD_COORDINATES start, Aircraft.WORLD_COORDINATES end)
        {
            double latStart = start.latitude*DEGREES_TO_RADIANS_FACTOR;
            double longStart = start.longitude*DEGREES_TO_RADIANS_FACTOR;
            double latEnd = end.latitude*DEGREES_TO_RADIANS_FACTOR;
            double longEnd = end.longitude*DEGREES_TO_RADIANS_FACTOR;
            const double TWO_PI = 2.0F*Math.PI;

            // Initial great-circle bearing from start to end, clockwise from north because the
            // east component is Atan2's first argument. From (0,0) to (0,1) the first argument is
            // positive and the second zero, giving pi/2, so 90 degrees.
            double bearing = Math.Atan2(Math.Sin(longEnd-longStart)*Math.Cos(latEnd), Math.Cos(latStart)*Math.Sin(latEnd) - Math.Sin(latStart)*Math.Cos(latEnd)*Math.Cos(longEnd-longStart)) % TWO_PI;

            bearing /= DEGREES_TO_RADIANS_FACTOR;
            // Folds the western half into 180-360: from (0,0) to (0,-1) Atan2 gives -90, stored as
            // 270. Identical points give Atan2(0,0), which is 0.
            if ( bearing<0 ) bearing += 360;
            return bearing;
        }

        /**
         * Calculate the bearing between startLatitude/Longitude and given coordinates
         * Used by the GPS when calculating bearing from previous waypoint to current track and also distance to go from current waypoint to next waypoint.
        */
        public static double CalculateBearing(double startLatitude, double startLongitude, Aircraft.WORLD_COORDINATES end)
        {
            // Same computation as the overload above, with the start given as separate degree
            // values.
            double latStart = startLatitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = startLongitude * DEGREES_TO_RADIANS_FACTOR;
            double latEnd = end.latitude*DEGREES_TO_RADIANS_FACTOR;
            double longEnd = end.longitude*DEGREES_TO_RADIANS_FACTOR;
            const double TWO_PI = 2.0F*Math.PI;

            double bearing = Math.Atan2(Math.Sin(longEnd-longStart)*Math.Cos(latEnd), Math.Cos(latStart)*Math.Sin(latEnd) - Math.Sin(latStart)*Math.Cos(latEnd)*Math.Cos(longEnd-longStart)) % TWO_PI;

            bearing /= DEGREES_TO_RADIANS_FACTOR;
            if ( bearing<0 ) bearing += 360;
            return bearing;
        }

        /**
         * Calculate a set of coordinates that lay on the great circle of the earth for the given start coordinates, bearing and distance.
         * This ignores altitude and is mostly used for flight planning so has a standard accuracy and precision.
         *
         * Issue is that WORLD_COORDINATES are doubles and heading is a float...
        */
        [Obsolete("CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, uint16 heading, float distance) is deprecated, please use CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, double heading, double distance instead.",true)]
        public static Aircraft.WORLD_COORDINATES CalculateCoordinates(ref Aircraft.WORLD_COORDINATES_HEADING startCoordinates, float distance)
        {
            // The Obsolete attribute with true makes any call a compile error; the body uses the
            // same destination formula as the double overload below, with a single remainder in
            // the longitude wrap.
            Aircraft.WORLD_COORDINATES coords = new Aircraft.WORLD_COORDINATES();
            double dist = distance/EARTH_RADIUS_NAUTICAL_MILES;
            double brng = startCoordinates.heading * DEGREES_TO_RADIANS_FACTOR;
            double latStart = startCoordinates.latitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = startCoordinates.longitude * DEGREES_TO_RADIANS_FACTOR;

            double latEnd = Math.Asin(Math.Sin(latStart) * Math.Cos(dist) + Math.Cos(latStart) * Math.Sin(dist) * Math.Cos(brng));
            double longEnd;  
            if ( Math.Cos(latEnd) == 0 ) 
                longEnd = longStart; 
            else 
            {
                longEnd = (longStart + Math.Asin(Math.Sin(brng) * Math.Sin(dist) / Math.Cos(latEnd)) + Math.PI) % (2*Math.PI) - Math.PI; // use mod (%) instead of loop for better performance
            }

            coords.latitude = latEnd  / DEGREES_TO_RADIANS_FACTOR;
            coords.longitude = longEnd  / DEGREES_TO_RADIANS_FACTOR;

            return coords;
        }

        /**
         * Note that the SimConnect heading values are DEGREES clockwise from magnetic north, so north = 0, east = 90, etc.
         *
         * This Issue is that WORLD_COORDINATES are doubles and heading is a float...
         *
        */
        public static Aircraft.WORLD_COORDINATES CalculateCoordinates(ref Aircraft.WORLD_COORDINATES_HEADING startCoordinates, double distance)
        {
            Aircraft.WORLD_COORDINATES coords = new Aircraft.WORLD_COORDINATES();
            // Angular distance in radians: the distance, in the unit of
            // EARTH_RADIUS_NAUTICAL_MILES, divided by that radius, so 60 gives about 0.01744.
            double dist = distance/EARTH_RADIUS_NAUTICAL_MILES;
            // The heading is read as degrees clockwise from north, the same convention
            // CalculateBearing returns.
            double brng = startCoordinates.heading * DEGREES_TO_RADIANS_FACTOR;
            double latStart = startCoordinates.latitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = startCoordinates.longitude * DEGREES_TO_RADIANS_FACTOR;

            // Destination latitude from start latitude, angular distance and bearing: from (0,0)
            // heading 90 over 60, the cosine-of-bearing term is zero, so latEnd stays 0.
            double latEnd = Math.Asin(Math.Sin(latStart) * Math.Cos(dist) + Math.Cos(latStart) * Math.Sin(dist) * Math.Cos(brng));
            double longEnd;  
            // Where the cosine of the destination latitude is zero, as at a pole, the division
            // below would divide by zero, so the start longitude is kept.
            if ( Math.Cos(latEnd) == 0 ) 
                longEnd = longStart; 
            else 
            {
                // Adds the longitude change, then wraps into -pi to pi. C# % keeps the dividend's
                // sign, so 2pi is added and % applied again to make it non-negative before pi is
                // subtracted. Start 179 plus 2 degrees: 181+180=361, %360 gives 1, +360 then %360
                // gives 1, minus 180 gives -179. Start -179 minus 2: -1, then 359, then 179.
                longEnd = ((longStart + Math.Asin(Math.Sin(brng) * Math.Sin(dist) / Math.Cos(latEnd)) + Math.PI) % (2*Math.PI) + 2*Math.PI) % (2*Math.PI) - Math.PI; // use mod (%) instead of loop for better performance
            }

            coords.latitude = latEnd  / DEGREES_TO_RADIANS_FACTOR;
            // Back to degrees; the example above ends near latitude 0, longitude 0.999.
            coords.longitude = longEnd  / DEGREES_TO_RADIANS_FACTOR;

            return coords;
        }

        /// <summary>
        /// Compile-error obsolete overload taking a whole-degree heading; same formula and
        /// single-remainder wrap as the other obsolete forms.
        /// </summary>
        [Obsolete("CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, uint16 heading, float distance) is deprecated, please use CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, double heading, double distance instead.",true)]
        public static Aircraft.WORLD_COORDINATES CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, UInt16 heading, float distance)
        {
            Aircraft.WORLD_COORDINATES coords = new Aircraft.WORLD_COORDINATES();
            double dist = distance/EARTH_RADIUS_NAUTICAL_MILES;
            double brng = heading * DEGREES_TO_RADIANS_FACTOR;
            double latStart = startCoordinates.latitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = startCoordinates.longitude * DEGREES_TO_RADIANS_FACTOR;

            double latEnd = Math.Asin(Math.Sin(latStart) * Math.Cos(dist) + Math.Cos(latStart) * Math.Sin(dist) * Math.Cos(brng));
            double longEnd;  
            if ( Math.Cos(latEnd) == 0 ) 
                longEnd = longStart; 
            else 
            {
                longEnd = (longStart + Math.Asin(Math.Sin(brng) * Math.Sin(dist) / Math.Cos(latEnd)) + Math.PI) % (2*Math.PI) - Math.PI; // use mod (%) instead of loop for better performance
            }

            coords.latitude = latEnd  / DEGREES_TO_RADIANS_FACTOR;
            coords.longitude = longEnd  / DEGREES_TO_RADIANS_FACTOR;

            return coords;
        }

        public static Aircraft.WORLD_COORDINATES CalculateCoordinates(ref Aircraft.WORLD_COORDINATES startCoordinates, double heading, double distance)
        {
            Aircraft.WORLD_COORDINATES coords = new Aircraft.WORLD_COORDINATES();
            double dist = distance/EARTH_RADIUS_NAUTICAL_MILES;
            // Same formula as the overload taking WORLD_COORDINATES_HEADING, with the heading
            // passed separately in degrees, so both give identical results for the same inputs.
            double brng = heading * DEGREES_TO_RADIANS_FACTOR;
            double latStart = startCoordinates.latitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = startCoordinates.longitude * DEGREES_TO_RADIANS_FACTOR;

            double latEnd = Math.Asin(Math.Sin(latStart) * Math.Cos(dist) + Math.Cos(latStart) * Math.Sin(dist) * Math.Cos(brng));
            double longEnd;  
            if ( Math.Cos(latEnd) == 0 ) 
                longEnd = longStart; 
            else 
            {
                longEnd = ((longStart + Math.Asin(Math.Sin(brng) * Math.Sin(dist) / Math.Cos(latEnd)) + Math.PI) % (2*Math.PI) + 2*Math.PI) % (2*Math.PI) - Math.PI; // use mod (%) instead of loop for better performance
            }

            coords.latitude = latEnd  / DEGREES_TO_RADIANS_FACTOR;
            coords.longitude = longEnd  / DEGREES_TO_RADIANS_FACTOR;

            return coords;
        }

        /// <summary>
        /// Compile-error obsolete overload differing from the next one only in its float distance
        /// and single-remainder wrap.
        /// </summary>
        [Obsolete("CalculateCoordinates(double latitude, double longitude, double heading, float distance) is deprecated, please use CalculateCoordinates(double latitude, double longitude, double heading, double distance instead.",true)]
        public static Aircraft.WORLD_COORDINATES CalculateCoordinates(double latitude, double longitude, double heading, float distance)
        {
            Aircraft.WORLD_COORDINATES coords = new Aircraft.WORLD_COORDINATES();
            double dist = distance/EARTH_RADIUS_NAUTICAL_MILES;
            double brng = heading * DEGREES_TO_RADIANS_FACTOR;
            double latStart = latitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = longitude * DEGREES_TO_RADIANS_FACTOR;

            double latEnd = Math.Asin(Math.Sin(latStart) * Math.Cos(dist) + Math.Cos(latStart) * Math.Sin(dist) * Math.Cos(brng));
            double longEnd;  
            if ( Math.Cos(latEnd) == 0 ) 
                longEnd = longStart; 
            else 
            {
                longEnd = (longStart + Math.Asin(Math.Sin(brng) * Math.Sin(dist) / Math.Cos(latEnd)) + Math.PI) % (2*Math.PI) - Math.PI; // use mod (%) instead of loop for better performance
            }

            coords.latitude = latEnd  / DEGREES_TO_RADIANS_FACTOR;
            coords.longitude = longEnd  / DEGREES_TO_RADIANS_FACTOR;

            return coords;
        }

        /// <summary>
        /// Same computation again, with start latitude and longitude as plain degree values.
        /// </summary>
        public static Aircraft.WORLD_COORDINATES CalculateCoordinates(double latitude, double longitude, double heading, double distance)
        {
            Aircraft.WORLD_COORDINATES coords = new Aircraft.WORLD_COORDINATES();
            double dist = distance/EARTH_RADIUS_NAUTICAL_MILES;
            double brng = heading * DEGREES_TO_RADIANS_FACTOR;
            double latStart = latitude * DEGREES_TO_RADIANS_FACTOR;
            double longStart = longitude * DEGREES_TO_RADIANS_FACTOR;

            double latEnd = Math.Asin(Math.Sin(latStart) * Math.Cos(dist) + Math.Cos(latStart) * Math.Sin(dist) * Math.Cos(brng));
            double longEnd;  
            if ( Math.Cos(latEnd) == 0 ) 
                longEnd = longStart; 
            else 
            {
                longEnd = ((longStart + Math.Asin(Math.Sin(brng) * Math.Sin(dist) / Math.Cos(latEnd)) + Math.PI) % (2*Math.PI) + 2*Math.PI) % (2*Math.PI) - Math.PI; // use mod (%) instead of loop for better performance
            }

            coords.latitude = latEnd  / DEGREES_TO_RADIANS_FACTOR;
            coords.longitude = longEnd  / DEGREES_TO_RADIANS_FACTOR;

            return coords;
        }

        public static bool CompareHeadings(double heading1, double heading2, double tolerance)
        {
            // Builds a window of heading1 plus or minus tolerance; the two checks below handle
            // windows that cross north.
            double minHeading = heading1 - tolerance;
            double maxHeading = heading1 + tolerance;

            if ( (heading2>=minHeading) && (heading2<=maxHeading) )
                return true;

            if ( minHeading<0 )
            {
                // Window below zero: heading1 5 with tolerance 10 gives -5, folded to 355, so
                // heading2 358 matches.
                double temp = minHeading+360;
                // Inclusive >=, so exactly minHeading+360 is accepted, as in the direct range check
                // above.
                if (heading2>=temp) return true;
            }

            if ( maxHeading>359 )
            {
                // Window past 359: heading1 355 with tolerance 10 gives 365, folded to 5, so
                // heading2 3 matches.
                double temp = maxHeading-360;
                if (heading2<=temp) return true;
            }

            return false;
        }

        /**
         *  Generate the reciprocal of a heading (180 degrees).
        */
        [Obsolete("CalculateCoordinates(int heading) is deprecated, please use RepcepricateHeading(double heading)",true)]
        public static int ReciprecateHeading(int heading)
        {
            // Compile-error obsolete integer version: 270 becomes 450, then 90.
            heading += 180;
            if ( heading>359) heading -= 360;
            return heading;
        }

        /**
         *  Generate the reciprocal of a heading (180 degrees).
        */
        public static double ReciprecateHeading(double heading)
        {
            // 90 gives 270, and 270 gives 450, folded to 90.
            heading += 180;
            // The wrap uses >=360, so 179.5 becomes 359.5 rather than -0.5. Input must already lie
            // between 0 and 360.
            if ( heading>=360) heading -= 360;
            return heading;
        }

        /**
         * Generate a string containing:
         *     N36° 44' 3",W80° 59' 53"
        */
        public static string ConvertToDMS(double latitude, double longitude)
        {
            System.Text.StringBuilder dms = new System.Text.StringBuilder();

            // The hemisphere letter is chosen from the sign before Abs discards it; exactly 0
            // gives N for latitude and E for longitude.
            if (latitude<0) dms.Append("S");
            else            dms.Append("N");
            latitude = Math.Abs(latitude);

            // Truncation takes whole degrees, the fraction times 60 is minutes, and what remains
            // after whole minutes times 60 is seconds: 36.7342 gives 36, then 44.052 minutes, so
            // 44, then 3.12 seconds.
            UInt16 degreesLatitude = (UInt16)Math.Truncate(latitude);
            dms.Append(degreesLatitude);
            dms.Append("° ");

            double minutesLatitude = (latitude-degreesLatitude)*60.0F;
            UInt16 wholeMinuteLatitude = (UInt16)Math.Truncate(minutesLatitude);
            dms.Append(wholeMinuteLatitude);
            dms.Append("\' ");

            // Convert.ToString uses the current culture, which may write a comma as the decimal
            // separator; Replace forces a dot. Seconds are rounded to two places and trailing
            // zeros are not printed, so 3.10 appears as 3.1.
            string seconds = Convert.ToString(Math.Round((minutesLatitude-wholeMinuteLatitude)*60.0F,2));
            dms.Append(seconds.Replace(',','.'));
            // A comma with no space separates the latitude part from the longitude part.
            dms.Append("\",");

            if (longitude<0) dms.Append("W");
            else             dms.Append("E");
            longitude = Math.Abs(longitude);
            UInt16 degreesLongitude = (UInt16)Math.Truncate(longitude);
            dms.Append(degreesLongitude);
            dms.Append("° ");

            double minutesLongitude = (longitude-degreesLongitude)*60.0F;
            UInt16 wholeMinuteLongitude = (UInt16)Math.Truncate(minutesLongitude);
            dms.Append(wholeMinuteLongitude);
            dms.Append("\' ");

            // Same culture-independent, two-place formatting as the latitude seconds.
            string secondsLongitude = Convert.ToString(Math.Round((minutesLongitude-wholeMinuteLongitude)*60.0F,2));
            dms.Append(secondsLongitude.Replace(',','.'));
            dms.Append("\"");

            return dms.ToString();
        }

    }
}
