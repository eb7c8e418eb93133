/*
 * Picks the default-scenery-library reader for the simulator that GetSimulator reports, and
 * returns a new instance on each call.
 */
using System;

namespace PELRENIX.Simulator.Objects
{
	public class DefaultSceneryLibraryFactory
	{
		public static IDefaultSceneryLibrary Vend()
		{
            IDefaultSceneryLibrary library = null;

            // Only P3D maps to a reader; every other value falls to the default case and leaves
            // library null.
            switch ( STB.Simulator.Names.FlightSimulator.GetSimulator() )
            {
                case STB.Simulator.Names.FlightSimulator.SIMULATOR_TYPE.P3D:
                    {
                        library = new P3dDefaultSceneryLibrary();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // A null library means no case matched, so callers get an InvalidOperationException
            // naming the unmatched type rather than a null return.
            if ( library == null ) throw new InvalidOperationException( "PELRENIX.Simulator.Objects.DefaultSceneryLibraryFactory.Vend: Unrecognised Simulator Type " + STB.Simulator.Names.FlightSimulator.GetSimulator() );

            if ( STB.Messages.TraceLogEx.traceSwitch.TraceVerbose ) STB.Messages.TraceLogEx.WriteWithIndent( "PELRENIX.Simulator.Objects.DefaultSceneryLibraryFactory.Vend: Returning " + library.ToString() );

			return library;
        }
	}
}
