/*
 * Builds a throwaway simulator install with SimObjectsTestSim and compiles it with
 * CompilationManager, as the client does. It then checks the result on disk and through
 * CacheManager. Compile serves both tests: it starts the job, waits for CompilationEnded, and
 * returns the message that event delivered. The success test follows one traffic BGL leg through
 * its departure airport, its arrival airport and the source path cache. The failure test removes
 * one input and checks the message and the missing index.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The airport database job: compile a simulator folder with the progress window, then read
    /// an airport, its runways, parking and flight plans back through the caches.
    /// </summary>
    [Collection("SimObjects")]
    public class SimObjectsCompileTests
    {
        /// <summary>Runs a compile with the progress window, as the client does, and gives back what CompilationEnded carried.</summary>
        internal static string Compile()
        {
            // Stays null until the event fires, and the wait loop below runs on that condition
            // alone.
            string ended = null;
            CompilationManager manager = new CompilationManager(false, false);
            manager.CompilationEnded += message => ended = message;
            // True only says the compile started: the failure test also passes this assert. The
            // outcome arrives later through CompilationEnded.
            Assert.True(manager.Compile(null, null));
            // Caps the wait at two minutes. If the event never fires, null is returned, and the
            // caller's assert fails instead of the test hanging.
            DateTime stop = DateTime.UtcNow.AddMinutes(2);
            while (ended == null && DateTime.UtcNow < stop)
            {
                // Processes pending window messages for the progress window while waiting. The
                // Sleep keeps the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return ended;
        }

        [Fact]
        public void CompiledSimulatorFolderReadsBackAnAirportWithRunwaysParkingAndPlans()
        {
            // Dispose restores the registry key, the working folder and the replaced configuration
            // files, even when an assert fails.
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            {
                sim.WriteSimulator();
                Assert.Equal(CompilationManager.SUCCESS_MESSAGE, Compile());

                FileHelper fileHelper = FileHelper.Instance;
                foreach (string store in new[] { "Airports.bin", "Index.bin", "Parking.bin", "FlightPlans.bin" })
                    Assert.True(File.Exists(fileHelper.GetStbFamilyAppDataFilePath(store, FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, true)), store);
                Assert.True(File.Exists(fileHelper.GetStbFamilyAppDataFilePath("MakeModelLookup.bin", FileHelper.StbFamilyAppDataFolders.SPOT, true)));

                CacheManager caches = CacheManager.Instance;
                caches.OpenCaches(false);
                try
                {
                    Airport heathrow = caches.airports.Get("EGLL", true);
                    // The description joins City and ICAOName from runways.xml: London plus
                    // Heathrow, and later Manchester plus Ringway.
                    Assert.Equal("London Heathrow", heathrow.description);
                    Assert.Equal(83, heathrow.altitude);
                    Assert.Equal(2, heathrow.GetAllRunways().Length);
                    Assert.True(heathrow.GetRunway("27R").isClosedToTakeOff);
                    Assert.Equal(51.47, heathrow.GetParking("Gate A 12").latitude, 3);
                    Assert.NotNull(heathrow.GetParking("Ramp 3"));

                    // Plan ids start at 3 000 000 024; the first leg (to EGCC) departs from the
                    // last leg's destination, EGLL, and arrives at EGCC under the same id.
                    FlightPlan departure = heathrow.GetDeparturePlan(SimObjectsTestSim.Registration, 3000000024u);
                    Assert.Equal("EGCC", departure.remoteAirport);
                    Assert.Equal("123", departure.flightNumber);
                    Assert.Equal("TESTJET TJ1", departure.aircraftType);
                    Assert.Equal("TESTAIR", departure.callsign);
                    Assert.Equal(FsScaledTime.REPEAT_PERIOD.ONE_DAY, departure.time.repeatPeriod);
                    // Minutes of the day written by SimObjectsTestSim.Leg(480, 540, ...), that is
                    // 08:00 and 09:00.
                    Assert.Equal(480, departure.time.departureTime);
                    Assert.Equal(540, departure.time.arrivalTime);
                    // The next leg's id is 24 above this one: 3 000 000 024 + 24.
                    Assert.Equal(3000000048u, departure.nextId);

                    Airport manchester = caches.airports.Get("EGCC", true);
                    Assert.Equal("Manchester Ringway", manchester.description);
                    // The arrival's time of 540 equals the departure's, because both are the same
                    // leg seen from each end.
                    FlightPlan arrival = manchester.FindPreviousArrivalPlan(SimObjectsTestSim.Registration, departure.id);
                    Assert.Equal("EGLL", arrival.remoteAirport);
                    Assert.Equal(540, arrival.time.arrivalTime);

                    FlightPlanSourcePathCache sources = new FlightPlanSourcePathCache();
                    sources.Load();
                    Assert.EndsWith("traffic_stbtest.bgl", sources.Get(departure.sourcePathId));
                }
                finally
                {
                    // Closes the caches even after a failed assert, so the next test in the
                    // serialized collection does not find them open.
                    caches.CloseCaches();
                }
            }
        }

        [Fact]
        public void CompileWithoutTheMakeRunwaysAirportFileEndsWithItsPath()
        {
            using (SimObjectsTestSim sim = new SimObjectsTestSim())
            {
                sim.WriteSimulator();
                string airports = Path.Combine(sim.Install, "runways.xml");
                // Deleted after WriteSimulator, so runways.xml is the only missing input.
                File.Delete(airports);

                string ended = Compile();
                Assert.StartsWith("The airports database could not be compiled.", ended);
                Assert.Contains(airports, ended);
                // The constructor deleted the stores beforehand, so a missing Index.bin shows that
                // this failed compile wrote none.
                Assert.False(File.Exists(FileHelper.Instance.GetStbFamilyAppDataFilePath("Index.bin", FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, true)));
            }
        }
    }
}
