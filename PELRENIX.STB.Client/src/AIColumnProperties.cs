using System;

using System.Runtime.Serialization;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// This is the class that holds the properties of the AI column.
    /// There is one instance of this class for each column.
    /// This class should not contain anything that is proprietary.
    /// </summary>
    [Serializable()]
    public sealed class AIColumnProperties : ISerializable
    {
        #region Constructors

        /// <summary>
        /// Parameterless constructor used when settings are created in code rather than
        /// deserialised. All fields keep their defaults: not visible, width 0, index 0, name null.
        /// </summary>
        public AIColumnProperties() { }

        /// <summary>
        /// The key strings here must match those in GetObjectData exactly. Renaming one breaks
        /// reading settings that were already saved.
        /// </summary>
        public AIColumnProperties(SerializationInfo info, StreamingContext ctxt)
		{
			visible = (bool)info.GetValue("visible", typeof(bool));
			width = (int)info.GetValue("width", typeof(int));
			displayIndex = (int)info.GetValue("displayIndex", typeof(int));
			name = (string)info.GetValue("name", typeof(string));
		}

        /// <summary>
        /// Writes the same four keys that the deserialising constructor reads.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("visible", visible);
            info.AddValue("width", width);
            info.AddValue("displayIndex", displayIndex);
            info.AddValue("name", name);
        }

        #endregion

        public bool visible;
        public int width;
        public int displayIndex;
        public string name;

        public override string ToString()
        {
            return string.Format("{0}: DI={1}, V={2}, W={3}", name, displayIndex, visible, width);
        }

        /// <summary>
        /// Field order here differs from ToString. Example: prefix "X", name "Callsign", visible
        /// true, width 80, index 2 gives "XColumnProperties=Callsign,True,80,2".
        /// </summary>
        public string ToCDL(string prefix)
        {
            return string.Format("{0}ColumnProperties={1},{2},{3},{4}", prefix, name, visible, width, displayIndex);
        }
    } 
}
