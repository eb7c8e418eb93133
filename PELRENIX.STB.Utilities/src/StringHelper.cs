using System;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Utility class to help with strings
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// Splits a name value pair based on delimiter char '='.
        /// </summary>
        /// <returns>First index= name, second = value</returns>
        public static string[] SplitOnEquals(string data)
        {
            int position = data.IndexOf('=');
            // Returns null when there is no '=' and also when it comes first, so an empty name is
            // never returned.
            if (position < 1)
                return null;

            string[] nameValue = new string[2];
            nameValue[0] = data.Substring(0, position).Trim();
            // Only the first '=' splits the text, so the value may itself contain '='.
            nameValue[1] = data.Substring(position + 1).Trim();
            return nameValue;
        }
    }
}
