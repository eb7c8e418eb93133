using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Win32;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// The simulator tests change process-wide state (registry, working folder, caches), so they run
    /// alone, after the parallel tests.
    /// </summary>
    [CollectionDefinition("SimObjects", DisableParallelization = true)]
    public class SimObjectsCollection { }

    /// <summary>
    /// A small simulator install made for the tests: MakeRunways output, one aircraft, the scenery
    /// library and an add-on whose scenery folder holds a traffic BGL. The files go where the
    /// FileHelper rules look: the install path from the registry, the simulator's AppData (under the
    /// temp XDG folder) and ProgramData (Mono: /usr/share, restored on Dispose).
    /// </summary>
    internal sealed class SimObjectsTestSim : IDisposable
    {
        public const string AircraftTitle = "STB Test Jet";
        public const string Registration = "G-STBA";

        public readonly string Root;
        public readonly string Install;
        private readonly Dictionary<string, byte[]> _replaced = new Dictionary<string, byte[]>();
        private readonly string _oldCurrentDirectory = Environment.CurrentDirectory;

        public SimObjectsTestSim()
        {
            UtilitiesTestEnvironment.Init();
            // One folder per run: FileHelper reads the install path from the registry only once.
            Root = Path.Combine(UtilitiesTestEnvironment.Root, "sim");
            Install = Path.Combine(Root, "P3D") + Path.DirectorySeparatorChar;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Lockheed Martin\Prepar3D v5"))
                key.SetValue("SetupPath", Install);
            Assert.Equal(Install, FileHelper.Instance.GetSimInstallPath());
            // The program runs from its own folder, where the default caches (Data/*.bin) are shipped.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            DeleteCompiledStores();
        }

        /// <summary>The compiled stores live in ProgramData (Mono: /usr/share); none is left behind.</summary>
        internal static void DeleteCompiledStores()
        {
            foreach (string store in new[] { "Airports.bin", "Index.bin", "Parking.bin", "FlightPlans.bin" })
                File.Delete(FileHelper.Instance.GetStbFamilyAppDataFilePath(store, FileHelper.StbFamilyAppDataFolders.CommonCompanyApplicationData_CompileReleaseData, true));
        }

        public void WriteSimulator()
        {
            Write(Path.Combine(Install, "runways.xml"),
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>",
                "<data>",
                "<ICAO id=\"EGLL\"><ICAOName>Heathrow</ICAOName><City>London</City><Longitude>-0.461389</Longitude><Latitude>51.477500</Latitude><Altitude>83.00</Altitude>",
                "<Runway id=\"09L\"><Len>12799</Len><Hdg>89.67</Hdg></Runway></ICAO>",
                "<ICAO id=\"EGCC\"><ICAOName>Ringway</ICAOName><City>Manchester</City><Longitude>-2.274950</Longitude><Latitude>53.353744</Latitude><Altitude>257</Altitude></ICAO>",
                "</data>");
            Write(Path.Combine(Install, "r5.csv"),
                "EGCC,0230,53.3477,-2.2955,256,231.8,10000,0,150,53.3537,-2.2749,0,0,",
                "EGLL,0091,51.4775,-0.4850,83,89.6,12799,0,164,51.4775,-0.4614,0,0,",
                "EGLL,0272,51.4647,-0.4340,83,269.7,12008,0,164,51.4647,-0.4590,0,0,CT");
            Write(Path.Combine(Install, "g5.csv"),
                "EGCC,Park,1,53.3601,-2.2721,20,90,RAMP_GA_SMALL",
                "EGLL,A,12,51.4700,-0.4543,36,270,GATE_HEAVY",
                "EGLL,Park,3,51.4710,-0.4550,20,180,RAMP_GA_SMALL",
                "End of file");

            string aircraft = Path.Combine(Install, "SimObjects", "Airplanes", "TestJet");
            Write(Path.Combine(aircraft, "testjet.air"), "flight model");
            Write(Path.Combine(aircraft, "aircraft.cfg"),
                "[fltsim.0]", "title=" + AircraftTitle, "atc_airline=TESTAIR", "ui_type=Test Jet",
                "[General]", "atc_type", "atc_type=TESTJET", "atc_model=TJ1");    // a key with no value is passed over

            // scenery.cfg names the stock world scenery: a folder with only non-traffic BGLs.
            Write(Path.Combine(Install, "Scenery", "World", "scenery", "terrain.bgl"), new string('x', 200));
            string progData = Path.Combine(FileHelper.GetSharedAppDataRootPath(), "Lockheed Martin", "Prepar3D V5");
            Replace(Path.Combine(progData, "Scenery.cfg"),
                "[General]", "Title=Prepar3D World Scenery", "",
                "[Area.001]", "Title=Default Terrain", @"Local=Scenery\World", "Layer=1", "Active=TRUE", "Required=TRUE");
            Replace(Path.Combine(progData, "simobjects.cfg"),
                "[Entry.0]", "Title=Airplanes", @"Path=SimObjects\Airplanes", "Active=true", "Required=false");

            // add-ons.cfg (AppData) points at an add-on whose add-on.xml names its scenery.
            string addon = Path.Combine(Root, "Addons", "STB Test Traffic");
            Write(FileHelper.Instance.GetSimAppDataFilePath(FileHelper.SIM_APP_DATA_FILES.AddonsConfig),
                "[Package.0]", "PATH=" + addon, "TITLE=STB Test Traffic", "ACTIVE=true", "REQUIRED=false");
            Write(Path.Combine(addon, "Add-on.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>",
                "<SimBase.Document Type=\"AddOnXml\" version=\"4,0\" id=\"add-on\">",
                "  <AddOn.Name>STB Test Traffic</AddOn.Name>",
                "  <AddOn.Component><Category>Scenery</Category><Path>Scenery</Path></AddOn.Component>",
                "</SimBase.Document>");
            Directory.CreateDirectory(Path.Combine(addon, "Scenery"));
            File.WriteAllBytes(Path.Combine(addon, "Scenery", "traffic_stbtest.bgl"), TrafficBgl(
                AircraftTitle, Registration,
                Leg(480, 540, "EGCC", 350, 123),
                Leg(600, 660, "EGLL", 350, 124)));
        }

        /// <summary>One FSX/P3D leg: daily repeat period, minutes of the day, destination, cruise altitude and flight number.</summary>
        public static byte[] Leg(ushort departure, ushort arrival, string destination, ushort altitude, ushort flightNumber)
        {
            byte[] leg = new byte[16];
            BitConverter.GetBytes(departure).CopyTo(leg, 1);
            leg[3] = (byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY;
            BitConverter.GetBytes(arrival).CopyTo(leg, 5);
            leg[7] = (byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY;
            Encoding.ASCII.GetBytes(destination).CopyTo(leg, 8);
            leg[12] = (byte)(altitude & 0xFF);
            leg[13] = (byte)((altitude >> 8 & 0x03) | (flightNumber & 0x3F) << 2);
            leg[14] = (byte)(flightNumber >> 6);
            leg[15] = 0x03;     // use the flight number and the arrival time
            return leg;
        }

        /// <summary>
        /// A traffic BGL as TrafficBgl reads it: the signature, two database descriptors (type at +12,
        /// file offset at +16) from byte 172, then the aircraft database (one title) and the flight
        /// plan database (one IFR aircraft with the given legs), each an index of (sequence, offset)
        /// pairs followed by its records.
        /// </summary>
        public static byte[] TrafficBgl(string title, string registration, params byte[][] legs)
        {
            const int aircraftDb = 212;
            byte[] name = Encoding.ASCII.GetBytes(title + "\0");
            int fpDb = aircraftDb + 8 + 10 + name.Length;
            int record = 22 + 16 * legs.Length;
            byte[] bgl = new byte[fpDb + 8 + record];

            new byte[] { 0x01, 0x00, 0x56, 0x9D, 0x98, 0x00, 0xAA, 0x62, 0x67, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }.CopyTo(bgl, 0);
            bgl[168] = 2;
            BitConverter.GetBytes(5).CopyTo(bgl, 172 + 12);                 // flight plans (FSX/P3D)
            BitConverter.GetBytes(fpDb).CopyTo(bgl, 172 + 16);
            BitConverter.GetBytes(2).CopyTo(bgl, 192 + 12);                 // vehicles
            BitConverter.GetBytes(aircraftDb).CopyTo(bgl, 192 + 16);

            BitConverter.GetBytes(1).CopyTo(bgl, aircraftDb);
            BitConverter.GetBytes(aircraftDb + 8).CopyTo(bgl, aircraftDb + 4);
            BitConverter.GetBytes((ushort)(10 + name.Length)).CopyTo(bgl, aircraftDb + 8);
            BitConverter.GetBytes((ushort)1).CopyTo(bgl, aircraftDb + 12);
            BitConverter.GetBytes((ushort)name.Length).CopyTo(bgl, aircraftDb + 16);
            name.CopyTo(bgl, aircraftDb + 18);

            int plan = fpDb + 8;
            BitConverter.GetBytes(0).CopyTo(bgl, fpDb);
            BitConverter.GetBytes(plan).CopyTo(bgl, fpDb + 4);
            BitConverter.GetBytes(record).CopyTo(bgl, plan);
            BitConverter.GetBytes((ushort)1).CopyTo(bgl, plan + 8);
            Encoding.ASCII.GetBytes(registration).CopyTo(bgl, plan + 12);
            bgl[plan + 20] = 100;                                           // percent AI
            bgl[plan + 21] = 0x10 | (byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY;  // IFR, daily
            for (int i = 0; i < legs.Length; i++)
                legs[i].CopyTo(bgl, plan + 22 + 16 * i);
            return bgl;
        }

        private static void Write(string path, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        /// <summary>Writes a file outside the temp folder, keeping what was there to put back on Dispose.</summary>
        private void Replace(string path, params string[] lines)
        {
            if (!_replaced.ContainsKey(path))
                _replaced[path] = File.Exists(path) ? File.ReadAllBytes(path) : null;
            Write(path, lines);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldCurrentDirectory;
            DeleteCompiledStores();
            // Make Runways deployed into the simulator by a wizard is installed again by the next test's run.
            File.Delete(Path.Combine(Install, "MakeRwys.exe"));
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Lockheed Martin\Prepar3D v5", false);
            foreach (KeyValuePair<string, byte[]> file in _replaced)
            {
                if (file.Value == null) File.Delete(file.Key);
                else File.WriteAllBytes(file.Key, file.Value);
            }
        }
    }
}
