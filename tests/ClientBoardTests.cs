/*
 * Starts the client once per test class, connected to the test simulator, and checks the departure
 * and arrival board through ClientBoardDriver. ConnectedBoard prepares the simulator, writes
 * settings that list every airport with any movement, opens the board, connects and waits for
 * SIMULATOR_FLYING. Its Dispose closes the client first, then puts back the camera file and the
 * environment variables, and disposes the simulator last. Every test shares that one board, so
 * each test first sets the view and airport it needs.
 */
using System;
using System.IO;
using PELRENIX.STB.Client;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The client started through its Main, connected to the SimConnect stand-in, with the test
    /// simulator's compiled airports: one board for the tests of its class.
    /// </summary>
    public sealed class ConnectedBoard : IDisposable
    {
        private readonly SimObjectsTestSim _sim = new SimObjectsTestSim();
        /// <summary>
        /// Read before anything runs, so Dispose can put XDG_DATA_HOME back to this value whatever
        /// was set meanwhile.
        /// </summary>
        private readonly string _dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        internal readonly ClientBoardSession Client;

        public ConnectedBoard()
        {
            ClientBoardSession.MakeSimulator(_sim);
            // Airports with any movement are offered in the list (the default asks for 8).
            StbSettings settings = new StbSettings();
            settings.SetDefaults();
            settings.airportMovementThreshold = 1;
            // Written before the session starts, so the client reads a threshold of 1 at start-up.
            settings.WriteToTextFile();

            // The board's registry sits under the simulator's root.
            Client = new ClientBoardSession(Path.Combine(_sim.Root, "board-registry"), true);
            Assert.True(Client.Driver.WaitForWindow("STBClient"));
            // The same button disconnects when pressed again, as
            // DisconnectEmptiesTheBoardAndConnectFillsItAgain uses it.
            Client.Driver.Press("STBClient", "ConnectButton");
            Assert.Equal("SIMULATOR_FLYING", Client.Driver.WaitForConnectionState("SIMULATOR_FLYING"));
        }

        public void Dispose()
        {
            // The finally makes the cleanup run even if closing the client throws. The client is
            // closed before the files and variables it may still use are taken away.
            try { Client.Dispose(); }
            finally
            {
                File.Delete(ClientBoardSession.CameraFile);
                // Setting the variable to null removes it from the process environment.
                Environment.SetEnvironmentVariable("STB_SIMCONNECT_STATE", null);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
                _sim.Dispose();
            }
        }
    }

    /// <summary>
    /// xUnit does not run the tests of one collection in parallel, so this class and the others in
    /// "SimObjects" never share the simulator's files and variables at the same time.
    /// </summary>
    [Collection("SimObjects")]
    public class ClientBoardTests : IClassFixture<ConnectedBoard>
    {
        private const string Upper = "upperGrid", Lower = "lowerGrid";
        /// <summary>
        /// Each row is compared as these columns' values joined with '|', for example
        /// "123|EGLL|Manchester Ringway|G-STBA".
        /// </summary>
        private static readonly string[] Flight = { "TB_FLIGHT_NUMBER", "DEPARTURE_AIRPORT_ICAO", "ARRIVAL_AIRPORT_DESCRIPTION", "ATC_ID" };
        private static readonly string[] Departures = { "123|EGLL|Manchester Ringway|G-STBA" };
        // The A320 is on its way; the test jet's flight 124 from Manchester is predicted from the
        // compiled schedule. Rows are compared in text order where the board's order does not count.
        private static readonly string[] Arrivals = { "124|EGCC|London Heathrow|G-STBA", "1388|EGCC|London Heathrow|G-EUUA" };
        private readonly ClientBoardDriver _board;

        public ClientBoardTests(ConnectedBoard board)
        {
            _board = board.Client.Driver;
        }

        /// <summary>
        /// Typing alone does not select the airport at once, so this waits until the board reads
        /// the code before any rows are read.
        /// </summary>
        private void ShowAirport(string icao)
        {
            _board.TypeAirport(icao);
            Assert.Equal(icao, _board.WaitForSelectedAirport(icao));
        }

        [Fact]
        public void TypedIcaoCodeListsTheStateFlightsAndTheCompiledScheduleThere()
        {
            Assert.StartsWith("STB Client for ", _board.Title());
            _board.Check("DeparturesControl");
            ShowAirport("EGLL");
            Assert.Equal(Departures, _board.WaitForRows(Upper, false, Departures, Flight));
            _board.Check("ArrivalsControl");
            Assert.Equal(Arrivals, _board.WaitForRows(Upper, false, Arrivals, Flight));
        }

        [Fact]
        public void AirportIsChosenFromTheListOrClosestToTheUserAircraft()
        {
            _board.PickAirport("_ALL");
            Assert.Equal("_ALL", _board.WaitForSelectedAirport("_ALL"));
            Assert.Contains("EGLL", _board.AirportList());
            _board.PickAirport("EGLL");
            Assert.Equal("EGLL", _board.WaitForSelectedAirport("EGLL"));

            _board.PickAirport("_ALL");
            _board.ClickLabel("AutoAirportSelectLabel");
            Assert.Equal("EGLL", _board.WaitForSelectedAirport("EGLL"));
            // The second click turns automatic selection off again, so later tests that pick an
            // airport are not overridden.
            _board.ClickLabel("AutoAirportSelectLabel");
        }

        [Fact]
        public void SplitViewShowsArrivalsOverDeparturesAndAllAirportsListsEveryFlight()
        {
            ShowAirport("EGLL");
            _board.Check("SplitAD");
            Assert.Equal(Arrivals, _board.WaitForRows(Upper, false, Arrivals, Flight));
            Assert.Equal(Departures, _board.WaitForRows(Lower, false, Departures, Flight));
            Assert.True(_board.LowerGridShown());

            // Every airport: the flying AI only, no predictions.
            _board.PickAirport("_ALL");
            string[] all = { "123|EGLL|Manchester Ringway|G-STBA", "1388|EGCC|London Heathrow|G-EUUA" };
            Assert.Equal(all, _board.WaitForRows(Upper, false, all, Flight));
        }

        [Fact]
        public void DisconnectEmptiesTheBoardAndConnectFillsItAgain()
        {
            _board.Check("DeparturesControl");
            ShowAirport("EGLL");
            _board.Press("STBClient", "ConnectButton");
            Assert.Equal("DISCONNECTED", _board.WaitForConnectionState("DISCONNECTED"));
            // With an empty expectation, WaitForRows returns as soon as the grid has emptied.
            Assert.Empty(_board.WaitForRows(Upper, false, new string[0], Flight));

            _board.Press("STBClient", "ConnectButton");
            Assert.Equal("SIMULATOR_FLYING", _board.WaitForConnectionState("SIMULATOR_FLYING"));
            ShowAirport("EGLL");
            Assert.Equal(Departures, _board.WaitForRows(Upper, false, Departures, Flight));
        }

        [Fact]
        public void CustomFilterKeepsTheAirportsFlightsOfTheChosenTypesOnly()
        {
            _board.Check("ArrivalsControl");
            ShowAirport("EGLL");
            // No airline is configured, so every flight counts as a passenger flight.
            _board.UseCustomFilter(true, false, true);
            Assert.Empty(_board.WaitForRows(Upper, false, new string[0], Flight));
            _board.UseCustomFilter(true, true, true);
            Assert.Equal(Arrivals, _board.WaitForRows(Upper, false, Arrivals, Flight));
            _board.UseCustomFilter(false, false, false);
            Assert.Equal(Arrivals, _board.WaitForRows(Upper, false, Arrivals, Flight));
        }

        [Fact]
        public void LocalTimeHeadingSortsOnTheAbsoluteTimeAndASecondClickTurnsItRound()
        {
            _board.Check("ArrivalsControl");
            ShowAirport("EGLL");
            // Sorting on another heading first makes the next click on the time heading a first
            // click, so it sorts ascending whatever order was left from an earlier test.
            _board.SortBy(Upper, "ARRIVAL_STATE_DESCRIPTION", false);
            _board.SortBy(Upper, "SCHEDULED_ARRIVAL_LOCAL_TIME", false);
            // By time, flight 1388 comes before 124. The true argument makes the board's own row
            // order count in the comparison.
            string[] byTime = { Arrivals[1], Arrivals[0] };
            Assert.Equal(byTime, _board.WaitForRows(Upper, true, byTime, Flight));
            // The same heading again, whatever the grid asks for, reverses the order.
            _board.SortBy(Upper, "SCHEDULED_ARRIVAL_LOCAL_TIME", false);
            Assert.Equal(Arrivals, _board.WaitForRows(Upper, true, Arrivals, Flight));
        }

        [Fact]
        public void HiddenColumnComesBackWithTheDefaultColumnsWhileDefaultHiddenOnesStayHidden()
        {
            _board.Check("DeparturesControl");
            ShowAirport("EGLL");
            // Item 0 of the heading menu hides the column under it. Item 1 brings back the default
            // columns, which leaves AIRCRAFT_TITLE hidden.
            _board.HeadingMenu("_depHeaderMenu", 0, Upper, "AIRCRAFT_TYPE");
            Assert.False(_board.WaitForColumnShown(Upper, "AIRCRAFT_TYPE", false));
            _board.HeadingMenu("_depHeaderMenu", 1, Upper, "AIRCRAFT_TYPE");
            Assert.True(_board.WaitForColumnShown(Upper, "AIRCRAFT_TYPE", true));
            Assert.False(_board.ColumnShown(Upper, "AIRCRAFT_TITLE"));
        }
    }
}
