using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using PELRENIX.Simulator.Objects;
using StbDataTransport;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The data server tests share the process-wide CacheManager and UiBroker, so they run on
    /// their own.
    /// </summary>
    [CollectionDefinition("DataServer", DisableParallelization = true)]
    public class DataServerCollection { }

    /// <summary>
    /// Hosts the data server's service (StbDataService) on a free loopback port with the binding
    /// of StbDataServer.exe.config, and talks to it over real net.tcp connections.
    /// </summary>
    public sealed class DataServerHost : IDisposable
    {
        public readonly int Port;
        private readonly ServiceHost _host;

        public DataServerHost()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // As StbDataServer.exe.config names them: contracts by configuration name, one
            // binding for both endpoints on the one port.
            NetTcpBinding binding = MakeBinding();
            _host = new EndpointsFromCodeHost();
            _host.AddServiceEndpoint("StbDataTransport.IStbAirportData", binding, Address("AirportService"));
            _host.AddServiceEndpoint("StbDataTransport.IStbUt2Data", binding, Address("Ut2Service"));
            _host.Open();
        }

        /// <summary>
        /// The test assembly's own config may name the service too; only the endpoints added here
        /// are opened.
        /// </summary>
        private sealed class EndpointsFromCodeHost : ServiceHost
        {
            public EndpointsFromCodeHost() : base(typeof(StbDataService))
            {
            }

            protected override void ApplyConfiguration()
            {
            }
        }

        public static NetTcpBinding MakeBinding()
        {
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            return binding;
        }

        public string Address(string service)
        {
            return string.Format("net.tcp://127.0.0.1:{0}/stbdata/{1}", Port, service);
        }

        /// <summary>The client the remote caches use.</summary>
        public StbAirportDataClient AirportClient()
        {
            return new StbAirportDataClient(MakeBinding(), new EndpointAddress(Address("AirportService")));
        }

        public StbDataTransport.IStbUt2Data Ut2Channel()
        {
            return new ChannelFactory<StbDataTransport.IStbUt2Data>(MakeBinding(), new EndpointAddress(Address("Ut2Service"))).CreateChannel();
        }

        public void Dispose()
        {
            _host.Close();
        }
    }

    /// <summary>
    /// A compiled airport database as the program ships it: the Database folder beside the
    /// program, read when no compiled copy exists in the shared application data folder.
    /// </summary>
    public sealed class DataServerDatabase : IDisposable
    {
        private static readonly string[] Files = { "Airports.bin", "Index.bin", "Parking.bin", "FlightPlans.bin" };
        private readonly string _folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database");
        public readonly Cache.BACKING_STORE_INDEX Parking;
        public readonly Cache.BACKING_STORE_INDEX Plan;

        public DataServerDatabase()
        {
            // A compiled copy left by a test host that crashed would be read instead.
            SimObjectsTestSim.DeleteCompiledStores();
            Directory.CreateDirectory(_folder);
            BackingStoreAndIndexAgent airports = new BackingStoreAndIndexAgent(Path.Combine(_folder, Files[0]), Path.Combine(_folder, Files[1]), null, null);
            airports.OpenForWriting(2);
            airports.WriteToBackingStore("EGLL", new Airport("EGLL", "London Heathrow", "51.4775", "-0.461389", "83"));
            airports.WriteToBackingStore("EGCC", new Airport("EGCC", "Manchester", "53.353744", "-2.27495", "257"));
            airports.CloseForWriting();

            BackingStoreAgent parkingStore = new BackingStoreAgent(Path.Combine(_folder, Files[2]));
            parkingStore.OpenForWriting();
            parkingStore.WriteToBackingStore("padding");
            Parking = parkingStore.WriteToBackingStore("GATE 1");
            parkingStore.CloseForWriting();

            BackingStoreAgent planStore = new BackingStoreAgent(Path.Combine(_folder, Files[3]));
            planStore.OpenForWriting();
            Plan = planStore.WriteToBackingStore("BAW123 EGLL-EGCC");
            planStore.CloseForWriting();

            FlightPlanSourcePathCache sources = new FlightPlanSourcePathCache();
            sources.Add(@"C:\Sim\Scenery\World\Scenery\traffic.bgl");
            sources.Save();
        }

        public void Dispose()
        {
            CacheManager.Instance.CloseCaches();
            FlightPlanSourcePathCache.Delete();
            foreach (string file in Files)
                File.Delete(Path.Combine(_folder, file));
        }
    }

    [Collection("DataServer")]
    public class DataServerServiceTests : IClassFixture<DataServerHost>
    {
        private readonly DataServerHost _server;

        public DataServerServiceTests(DataServerHost server)
        {
            _server = server;
        }

        [Fact]
        public void VersionIsTheDataServersLevel()
        {
            string version = _server.Ut2Channel().GetStbDsVersion();
            Assert.Equal(typeof(StbDataService).Assembly.GetName().Version.ToString(), version);
        }

        [Fact]
        public void ClosedCachesAnswerWithOneByteStatusCodes()
        {
            CacheManager.Instance.CloseCaches();
            StbAirportDataClient client = _server.AirportClient();

            Assert.Equal(new byte[] { (byte)CacheManager.LOAD_FAILURES.STBDS_IN_USE }, client.GetAirportIndex());
            Assert.Equal(new[] { "STBDS_IN_USE" }, client.GetAllFlightPlanSources());
            // No store and no compile: a single zero byte for each cache.
            Assert.Equal(new byte[1], client.GetCacheObject((byte)CacheManager.CACHE_TYPE.FACILITY, 0, 10));
            Assert.Equal(new byte[1], client.GetCacheObject((byte)CacheManager.CACHE_TYPE.SCHEDULE, 0, 10));
            Assert.Equal(new byte[1], client.GetCacheObject((byte)CacheManager.CACHE_TYPE.PARKING, 0, 10));
            client.Close();
        }

        [Fact]
        public void UnknownCacheTypeIsAnInvalidRequest()
        {
            StbAirportDataClient client = _server.AirportClient();
            Assert.Equal(new byte[] { (byte)CacheManager.LOAD_FAILURES.UNKNOWN_CACHE }, client.GetCacheObject(7, 0, 10));
            client.Close();
        }

        [Fact]
        public void CreatedAiIdIsHandedOutOnce()
        {
            UiBroker.Instance.AddCreatedAiData(3000000123, 77);
            StbDataTransport.IStbUt2Data channel = _server.Ut2Channel();

            Assert.Equal(77u, channel.GetStbDsCreatedAiId(3000000123));
            Assert.Equal(0u, channel.GetStbDsCreatedAiId(3000000123));
        }

        [Fact]
        public void AiRequestsAreAcceptedWithoutAWindow()
        {
            StbDataTransport.IStbUt2Data channel = _server.Ut2Channel();
            FlightPlannerBase plan = new FlightPlannerBase("EGLL", "EGCC", null, "FL250", 0.5);

            Assert.True(channel.ViewAI(42));
            Assert.True(channel.CreateAndLoadAiFlightPlan(42, "EGLL", "EGCC", 25000));
            Assert.True(channel.CreateAirbourneAi(3000000124, "Boeing 737-800", "G-ABCD", 123, plan));
            // Nothing was created, so there is no id to collect.
            Assert.Equal(0u, channel.GetStbDsCreatedAiId(3000000124));
        }

        [Fact]
        public void CameraStateAndDeployAnswerWithAReason()
        {
            StbDataTransport.IStbUt2Data channel = _server.Ut2Channel();
            string error = null;
            // No camera file: other tests of the run may have left one in the simulator's app data.
            File.Delete(PELRENIX.STB.Utilities.FileHelper.Instance.GetSimAppDataFilePath(PELRENIX.STB.Utilities.FileHelper.SIM_APP_DATA_FILES.CameraConfig));

            bool deployed = channel.IsViewAiCameraDeployed();
            bool result = channel.DeployViewAiCamera(ref error);

            Assert.False(deployed);
            Assert.False(result);
            Assert.False(string.IsNullOrEmpty(error));
        }
    }
}
