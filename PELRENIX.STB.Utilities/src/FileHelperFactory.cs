/*
 * Vend chooses a FileHelper from the simulator type that FlightSimulator.GetSimulator reports: the
 * five P3D types each get a new P3dFileHelper, and any other type throws
 * InvalidOperationException. If building the helper throws, RecordVendException writes the
 * exception and its inner exception to a text file in the user's documents folder, and the
 * exception is then rethrown to the caller.
 */
using System;
using System.IO;

using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Utilities
{
    public class FileHelperFactory
    {
        public static FileHelper Vend()
        {
            switch (FlightSimulator.GetSimulator())
            {
                case FlightSimulator.SIMULATOR_TYPE.P3D:
                case FlightSimulator.SIMULATOR_TYPE.P3DV2:
                case FlightSimulator.SIMULATOR_TYPE.P3DV3:
                case FlightSimulator.SIMULATOR_TYPE.P3DV4:
                case FlightSimulator.SIMULATOR_TYPE.P3DV5:
                    try
                    {
                        return new P3dFileHelper();
                    }
                    //Records the exception, including its inner exception, to a file.
                    catch (Exception ex)
                    {
                        RecordVendException(ex);
                        throw ex;
                    }
                default:
                    // The message includes the reported simulator type, so the unsupported value
                    // is visible.
                    throw new InvalidOperationException("FileHelper.Vend(): Unexpected simulator type: " + FlightSimulator.GetSimulator());
            }
        }

        private static void RecordVendException(Exception e)
        {
            string userDocs = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // This StreamWriter constructor overwrites an existing file, so only the latest
            // failure is kept.
            using (StreamWriter sw = new StreamWriter(Path.Combine(userDocs, "StbException.txt")))
            {
                sw.WriteLine(e);
                if (e.InnerException != null)
                    sw.WriteLine(e.InnerException);
                else
                    sw.WriteLine("No Inner Exception");
                
            }
        }
    }
}
