using System;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Class to hold parking lat and longs.
    /// </summary>
    [Serializable]
    public class Parking
    {
        #region -------------------INTERFACE-------------------
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="latitude">Parking latitude.</param>
        /// <param name="longitude">Parking longitude.</param>
        public Parking(string latitude, string longitude)
        {
            // Parsed with Language.fsNFI rather than the current culture, so the data parses the
            // same on every machine. A null string gives 0.0, and text that is not numeric throws
            // FormatException.
            _latitude = Convert.ToDouble(latitude, Language.fsNFI);
            _longitude = Convert.ToDouble(longitude, Language.fsNFI);
        }

        /// <summary>
        /// ToString handler.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        public override string ToString()
        {
            // The values are formatted with the current culture, not fsNFI.
            return string.Format("Parking latitude:{0}, longitude:{1}", _latitude, _longitude);
        }

        /// <summary>
        /// Calculates the distance (miles) between this parking and the specified vector.
        /// </summary>
        /// <param name="vector">The target to calculate the distance to.</param>
        /// <returns>The distance along great circle (miles).</returns>
        public double CalculateDistance(ref Aircraft.SIMPLE_VECTOR vector)
        {
            // This parking is passed as the first point and the vector as the second.
            return Coordinates.CalculateDistance(_latitude, _longitude, vector.latitude, vector.longitude);
        }

        /// <summary>
        /// Calculates the distance (miles) between this parking and the target.
        /// </summary>
        /// <param name="latitude">Target latitude.</param>
        /// <param name="longitude">Target longitude.</param>
        /// <returns>The distance along great circle (miles).</returns>
        public double CalculateDistance(double latitude, double longitude)
        {
            // This parking is passed as the first point and the given coordinates as the second.
            return Coordinates.CalculateDistance(_latitude, _longitude, latitude, longitude);
        }
        #endregion -------------------INTERFACE-------------------

        #region -------------------MEMBERS-------------------
        /// <summary>
        /// Latitude
        /// </summary>
        public double latitude { get { return _latitude; } }

        /// <summary>
        /// Longitude
        /// </summary>
        public double longitude { get { return _longitude; } }
        #endregion // -------------------MEMBERS-------------------
        
        #region --------------------DATA--------------------
        /// <summary>
        /// Latitude
        /// </summary>
        private double _latitude = 0.0;

        /// <summary>
        /// Longitude
        /// </summary>
        private double _longitude = 0.0;
        #endregion //--------------------DATA--------------------
    }
}
