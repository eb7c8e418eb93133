using System;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// One random number generator for the whole process, so values drawn in quick succession
    /// differ.
    /// </summary>
    public static class RandomNumbers
    {
        public static readonly Random generator = new Random();

        /// <summary>
        /// A random upper-case letter A to Z.
        /// </summary>
        public static char GetChar()
        {
            return (char)('A' + generator.Next(26));
        }
    }
}
