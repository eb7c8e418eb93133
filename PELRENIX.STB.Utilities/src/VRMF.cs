using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Utility for comparing 4 segment versioning.
    /// 
    /// @Class Vrmf
    /// </summary>
    public static class VRMF
    {

        /// <summary>
        /// Simple tokeniser, splits string into 4 parts using period '.' delimiter.
        /// </summary>
        /// <returns>array of 4 string versions tokens.</returns>
        public static string[] Tokenise(string versionString)
        {
            // Exactly four parts are required, so "1.2.3" throws instead of being padded.
            String[] tokens = versionString.Split('.');
            if (tokens.Length != 4)
                throw new InvalidOperationException(String.Format("Version String {0} has an incorrect number of tokens {1}.", versionString, tokens.Length));
            return tokens;
        }

        /// <summary>
        /// .net supports versioning so this utility function, returns it.
        /// </summary>
        /// <remarks>Returns calling assembly version, not the executable assembly.</remarks>
        /// <returns>Assembly version.</returns>
        public static Version getVersion()
        {
            // Gives the assembly of the direct caller, so the result depends on where it is called
            // from.
            Assembly assembly = Assembly.GetCallingAssembly();
            AssemblyName assemblyName = assembly.GetName();
            return assemblyName.Version;
        }

        /// <summary>
        /// Returns a short 'Vrm' version string as its much more meaningful in the labels etc.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getShortVersion()
        {
            Version vers = Assembly.GetCallingAssembly().GetName().Version;

            // Major.minor.build, dropping the revision.
            string shortVers = vers.ToString(3);
            return shortVers;
        }

    	/// <summary>
        /// Utility method to compare two versions of VRMF convention.
        /// The simple string comparison of 1.5.10.0 > 1.5.9.0 will not work, as string comparison is char by char, so fails 
        /// when one number is 10! This methods compares version strings numerically not as strings.
        /// </summary>
        /// <returns>VersionComparison enum.</returns>
        public static VersionComparison Compare(string versionA, string versionB)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("> VRMF.Compare versionA:{0}, versionB:{1}", versionA, versionB);
            string[] tokensA = Tokenise(versionA);
            string[] tokensB = Tokenise(versionB);

            // Both inputs have four tokens, so the index is valid for tokensB.
            for (int i = 0; i < tokensA.Length; i++)
            {
                UInt16 valueA;
                // Each part is limited to 0-65535; a negative or larger number throws
                // InvalidDataException.
                if (!UInt16.TryParse(tokensA[i], out valueA))
                {
                    string msg = String.Format("VMF.VersionComparison: VersionA String {0} contains a invalid value at position {1}", versionA, i);
                    throw new InvalidDataException(msg);
                }

                UInt16 valueB;
                if (!UInt16.TryParse(tokensB[i], out valueB))
                {
                    string msg = String.Format("VRMF.VersionComparison: VersionB String {0} contains a invalid value at position {1}", versionB, i);
                    throw new InvalidDataException(msg);
                }

                if (valueA > valueB)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("< VRMF.Compare versionA is greater at index:{0}", i);
                    return VersionComparison.AisGreaterThanB;
                }
                else if (valueB > valueA)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("< VRMF.Compare versionB is greater at index:{0}", i);
                    return VersionComparison.BisGreaterThanA;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("< VRMF.Compare versionA is equal to versionB");
            return VersionComparison.AisEqualToB;
        }
    }
}
