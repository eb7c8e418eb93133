using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The rules the airport database rests on: how a traffic BGL leg is decoded, how an AI
    /// aircraft is matched to a plan within its repeat period, how bearings and positions wrap,
    /// and how the airport cache index is looked up.
    /// </summary>
    [Collection("SimObjects")]
    public class SimObjectsRuleTests
    {
        public SimObjectsRuleTests()
        {
            UtilitiesTestEnvironment.Init();
        }

        private static FlightPlanBglDatabase.FLIGHTPLAN_LEG DecodeLeg(TrafficBgl.TRAFFIC_TYPE type, byte[] leg)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(leg));
            FlightPlanBglDatabase database = new FlightPlanBglDatabase("rules.bgl", reader, new BglDatabase.DESCRIPTOR(0, 0, 0), 0, type, null, null);
            database.LoadDatabase((uint)leg.Length, new Dictionary<BglDatabase.TYPES, BglDatabase.DESCRIPTOR>());
            return database.DecodeLeg(0);
        }

        [Fact]
        public void LegsDecodeTimesDestinationAltitudeAndFlightNumberFromBothLayouts()
        {
            // FSX/P3D: 16 bytes, period and minutes apart; 10-bit altitude, 14-bit flight number.
            byte[] fsx = SimObjectsTestSim.Leg(1439, 65, "KJFK", 1023, 16383);
            fsx[15] = 0x02;
            FlightPlanBglDatabase.FLIGHTPLAN_LEG leg = DecodeLeg(TrafficBgl.TRAFFIC_TYPE.FSX_P3D, fsx);
            Assert.Equal(FsScaledTime.REPEAT_PERIOD.ONE_DAY, leg.departureTime.RepeatPeriod);
            Assert.Equal(1439, leg.departureTime.ToStbScaleValue());
            Assert.Equal(65, leg.arrivalTime.ToStbScaleValue());
            Assert.Equal("KJFK", leg.Destination);
            Assert.Equal(1023, leg.CruiseAltitude);
            Assert.Equal(16383, leg.FlightNumber);
            Assert.False(leg.UseFlightNumber);
            Assert.True(leg.UseArrivalTime);

            // FS9: 12 bytes, each time word a 3-bit day over a 13-bit minute; 3-letter destination.
            byte[] fs9 = { 0x10, 0x23, 0x9F, 0xC5, (byte)'L', (byte)'A', (byte)'X', 0, 0x2C, 0x0D, 0x02, 0x01 };
            leg = DecodeLeg(TrafficBgl.TRAFFIC_TYPE.FS9, fs9);
            Assert.Equal(FsScaledTime.REPEAT_PERIOD.ONE_WEEK, leg.departureTime.RepeatPeriod);
            Assert.Equal(1 * 1440 + 784, leg.departureTime.ToStbScaleValue());
            Assert.Equal(6 * 1440 + 1439, leg.arrivalTime.ToStbScaleValue());
            Assert.Equal("LAX", leg.Destination);
            Assert.Equal(300, leg.CruiseAltitude);
            Assert.Equal(131, leg.FlightNumber);
            Assert.True(leg.UseFlightNumber);
            Assert.False(leg.UseArrivalTime);
        }

        private static Aircraft.AI_FIXED_DATA_GROUP AiDeparting(int zuluMinutes, int weekDayZ)
        {
            Aircraft.AI_FIXED_DATA_GROUP ai = new Aircraft.AI_FIXED_DATA_GROUP();
            ai.atcID = "G-STBA";
            ai.arrivalIcao = "EGCC";
            ai.aircraftTitle = SimObjectsTestSim.AircraftTitle;
            ai.daySecondsZ = zuluMinutes * 60;
            ai.weekDayZ = weekDayZ;
            return ai;
        }

        private static Airport AirportWithDeparture(FsScaledTime.REPEAT_PERIOD period, int departure)
        {
            Airport airport = new Airport("EGLL");
            FlightPlan plan = new FlightPlan(new StbTime(period, departure, departure + 60), "EGCC", "123",
                                             "TESTJET TJ1", SimObjectsTestSim.AircraftTitle, "TESTAIR", 100, true, 0);
            airport.AddFlightPlan("G-STBA", plan, true);
            return airport;
        }

        [Fact]
        public void AiAircraftMatchesAPlanWithinTwoMinutesOfItsRepeatPeriod()
        {
            // A six-hourly plan at minute 30 of its period is flown at 00:30, 06:30, 12:30 and 18:30.
            Airport sixHourly = AirportWithDeparture(FsScaledTime.REPEAT_PERIOD.SIX_HOURS, 30);
            Aircraft.AI_FIXED_DATA_GROUP ai = AiDeparting(12 * 60 + 32, 3);
            Assert.NotNull(sixHourly.FindCurrentSchedule(ref ai, true));
            ai = AiDeparting(12 * 60 + 33, 3);
            Assert.Null(sixHourly.FindCurrentSchedule(ref ai, true));

            // A daily plan at 23:59 matches an aircraft leaving at 00:00, across midnight.
            Airport daily = AirportWithDeparture(FsScaledTime.REPEAT_PERIOD.ONE_DAY, 1439);
            ai = AiDeparting(0, 3);
            Assert.Equal("123", daily.FindCurrentSchedule(ref ai, true).flightPlan.flightNumber);

            // A weekly plan counts from Monday 00:00z (simulator day 1): Tuesday 10:00 is minute 2040.
            Airport weekly = AirportWithDeparture(FsScaledTime.REPEAT_PERIOD.ONE_WEEK, 1440 + 600);
            ai = AiDeparting(601, 2);
            Assert.NotNull(weekly.FindCurrentSchedule(ref ai, true));
            ai = AiDeparting(601, 3);
            Assert.Null(weekly.FindCurrentSchedule(ref ai, true));
        }

        [Fact]
        public void BearingsHeadingsAndLongitudesWrapIntoOneTurn()
        {
            Assert.Equal(359.5, Coordinates.IncreaseBearing(359, 0.5));
            Assert.Equal(359.5, Coordinates.ReciprecateHeading(179.5));
            // A tolerance reaching back across north accepts the heading at its far end.
            Assert.True(Coordinates.CompareHeadings(5, 355, 10));
            // Ten miles west from just east of the date line lands just west of it.
            Assert.InRange(Coordinates.CalculateCoordinates(0, -179.9, 270, 10.0).longitude, 179, 180);
            Aircraft.WORLD_COORDINATES_HEADING followed = new Aircraft.WORLD_COORDINATES_HEADING { longitude = -179.9, heading = 270 };
            Assert.InRange(Coordinates.CalculateCoordinates(ref followed, 10.0).longitude, 179, 180);
        }

        [Fact]
        public void AirportCacheLooksAirportsUpThroughItsIndex()
        {
            using (new SimObjectsTestSim())
            {
                // Nothing compiled: the cache opens the shipped empty defaults.
                LocalAirportCache cache = new LocalAirportCache();
                Assert.EndsWith(Path.Combine("Data", "Airports.bin"), cache.GetBackingStoreName());
                Assert.False(cache.InBackingStore("EGLL"));

                cache.DeleteBackingStore();             // detaches, as the compiler does before writing
                cache.OpenBackingStoreForWriting();
                cache.WriteToBackingStore("EGCC", new Airport("EGCC", "Manchester", "53.35", "-2.27", "257"));
                cache.WriteToBackingStore("EGLL", new Airport("EGLL", "London Heathrow", "51.47", "-0.46", "83"));
                cache.CloseBackingStoreForWriting(false);
                cache.OpenCache();

                Assert.Equal("London Heathrow", cache.Get("EGLL", false).description);
                Assert.False(cache.IsCached("EGLL"));
                Assert.Same(cache.Get("EGLL", true), cache.Get("EGLL", true));
                Assert.Equal(53.35, cache.Get("EGCC", false).latitude);

                // Codes outside the index give a placeholder named by the code; a blank code the unknown airport.
                Assert.False(cache.InBackingStore("ZZZZ"));
                Assert.Equal("ZZZZ", cache.Get("ZZZZ", true).description);
                Assert.True(cache.IsCached("ZZZZ"));
                Assert.Equal(AirportCache.UNKNOWN_AIRPORT_CODE, cache.Get("", true).description);

                // A user flight from and back to one airport counts there as a departure and an arrival.
                Airport heathrow = cache.Get("EGLL", true);
                cache.ClearNonUserAirports(heathrow, heathrow);
                Assert.Equal(1, heathrow.departuresCount);
                Assert.Equal(1, heathrow.arrivalsCount);

                // With the store detached, a read comes back as the one-byte NO_BACKING_STORE code.
                cache.CloseCache();
                InvalidOperationException detached = Assert.Throws<InvalidOperationException>(() => cache.Get("EGCC", true));
                Assert.Contains("NO_BACKING_STORE", detached.Message);
            }
        }
    }
}
