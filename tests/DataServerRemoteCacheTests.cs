/*
 * Checks that the client's remote caches fetch an airport, its flight-plan source paths, and a
 * parking and a flight-plan record from a running data server. The test fills a config with the
 * hosted server's address, creates a domain whose configuration file is that config, and calls
 * RemoteCacheProbe.Read there. Read opens the caches in remote mode and rebuilds each record's
 * backing-store index from offsets and lengths that the test passes in from its database.
 */
using System;
using System.IO;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// Runs the client's remote caches (PELRENIX.Simulator.Objects' Remote* agents over StbAirportDataClient) in an
    /// application domain of their own, whose config names the data server on 127.0.0.1 the way
    /// TrafficBoardFrontEnd.exe.config does.
    /// </summary>
    public class RemoteCacheProbe : MarshalByRefObject
    {
        public string[] Read(string icao, int parkingOffset, int parkingLength, int planOffset, int planLength)
        {
            CacheManager cacheManager = CacheManager.Instance;
            // The true argument selects remote caches. The cast to RemoteAirportCache below
            // depends on that choice.
            cacheManager.OpenCaches(true);
            try
            {
                Airport airport = cacheManager.airports.Get(icao, false);

                FlightPlanSourcePathCache sources = new FlightPlanSourcePathCache();
                sources.Load((RemoteAirportCache)cacheManager.airports);

                // The offsets and lengths come from the test domain's database, so the same
                // records are asked for remotely.
                Cache.BACKING_STORE_INDEX parkingIndex = new Cache.BACKING_STORE_INDEX(parkingOffset, parkingLength);
                Cache.BACKING_STORE_INDEX planIndex = new Cache.BACKING_STORE_INDEX(planOffset, planLength);
                string parking = (string)FileHelper.Deserialise(cacheManager.parking.GetSerialisedObject(ref parkingIndex));
                string plan = (string)FileHelper.Deserialise(cacheManager.flightPlans.GetSerialisedObject(ref planIndex));

                return new[] { airport.description, string.Join("|", sources.GetAllFlightPlanSources()), parking, plan };
            }
            finally
            {
                // Runs even when a read throws, so the domain can be unloaded with its caches
                // shut.
                cacheManager.CloseCaches();
            }
        }
    }

    /// <summary>
    /// A single DataServerHost fixture serves every test in the class.
    /// </summary>
    [Collection("DataServer")]
    public class DataServerRemoteCacheTests : IClassFixture<DataServerHost>
    {
        private const string ClientConfig =
@"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <system.serviceModel>
    <bindings>
      <netTcpBinding>
        <binding name=""StbDataBinding"" maxReceivedMessageSize=""2147483647"" maxBufferSize=""2147483647"">
          <readerQuotas maxArrayLength=""2147483647"" maxStringContentLength=""2147483647"" />
          <security mode=""None"" />
        </binding>
      </netTcpBinding>
    </bindings>
    <client>
      <endpoint name=""AirportService"" address=""{0}"" binding=""netTcpBinding"" bindingConfiguration=""StbDataBinding"" contract=""IStbAirportData"" />
    </client>
  </system.serviceModel>
</configuration>";

        private readonly DataServerHost _server;

        public DataServerRemoteCacheTests(DataServerHost server)
        {
            _server = server;
        }

        [Fact]
        public void RemoteCachesReadTheDataServersAirportDatabase()
        {
            using (DataServerDatabase database = new DataServerDatabase())
            {
                // false opens local caches in the test's own domain, apart from the probe's remote
                // ones.
                CacheManager.Instance.OpenCaches(false);

                string config = Path.GetTempFileName();
                // The config has only the {0} placeholder and no other braces, so string.Format
                // only inserts the endpoint address.
                File.WriteAllText(config, string.Format(ClientConfig, _server.Address("AirportService")));
                AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
                // The probe's domain reads its WCF client endpoint from the temporary config
                // rather than from the test runner's own config.
                AppDomain client = AppDomain.CreateDomain("STB client", null, setup);
                try
                {
                    RemoteCacheProbe probe = (RemoteCacheProbe)client.CreateInstanceAndUnwrap(typeof(RemoteCacheProbe).Assembly.FullName, typeof(RemoteCacheProbe).FullName);
                    string[] read = probe.Read("EGLL", database.Parking.Offset, database.Parking.Length, database.Plan.Offset, database.Plan.Length);

                    Assert.Equal(new[] { "London Heathrow", @"C:\Sim\Scenery\World\Scenery\traffic.bgl", "GATE 1", "BAW123 EGLL-EGCC" }, read);
                }
                finally
                {
                    // The domain is unloaded and the temporary config deleted even when the probe
                    // or an assertion fails.
                    AppDomain.Unload(client);
                    File.Delete(config);
                }
            }
        }
    }
}
