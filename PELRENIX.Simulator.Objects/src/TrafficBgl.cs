/*
 * Classifies a BGL file as traffic or not and, for traffic files, loads its aircraft and flight
 * plan databases into airports. Calls must run in this order: constructor, then Initialise, then
 * LoadAirportFlightPlan. Initialise opens a BinaryReader, checks the leading signature, reads the
 * table of database descriptors and picks the flight plan database. The later load hands that same
 * reader and those descriptors to an AircraftBglDatabase and then a FlightPlanBglDatabase.
 * Initialise closes the reader on its early returns and missing-database exceptions, and leaves it
 * open after success. Progress and error events from both databases are forwarded through this
 * object's events.
 */
using System;
using System.IO;

using System.Collections.Generic;
using System.Linq;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class TrafficBgl
    {
        private const byte FS9_TRAFFIC_MARKER_OFFSET = 148;   
        /// <summary>
        /// Offset of the database count; the descriptor records follow the four bytes read there.
        /// </summary>
        private const byte DATABASE_COUNT_OFFSET = 168;
        private const byte DATABASE_DESCRIPTIOR_SIZE = 20; // this value is the guesstimated fixed size of an individual data set record
        private const string FILE_EXTENSION = ".BGL";

        public TRAFFIC_TYPE trafficType { get { return this._trafficType; } } //fs9 or fsx+p3d (fs2004)?      
        private BglDatabase.DESCRIPTOR _fpDatabaseDecriptor;
        private BglDatabase.DESCRIPTOR _aircraftDatabaseDescriptor;

        /// <summary>
        /// These three stay NO_VALUE until Initialise classifies the file; _simTrafficType is only
        /// set for FSX_P3D files.
        /// </summary>
        private TRAFFIC_TYPE _trafficType = TRAFFIC_TYPE.NO_VALUE;
        private BGL_TYPE _bglType = BGL_TYPE.NO_VALUE;
        private SIM_TRAFFIC_TYPE _simTrafficType = SIM_TRAFFIC_TYPE.NO_VALUE;
        /// <summary>
        /// Opened by Initialise and shared with both database loaders, which read through this same
        /// reader.
        /// </summary>
        private BinaryReader _br = null;        
        private string _bglPath = null;	
        /// <summary>
        /// Filled once by LoadDatabaseDescriptors; Dictionary.Add throws if a file lists the same
        /// database type twice.
        /// </summary>
        private Dictionary<BglDatabase.TYPES,BglDatabase.DESCRIPTOR> _databaseDescriptors = new Dictionary<BglDatabase.TYPES,BglDatabase.DESCRIPTOR>();        
        private FlightPlanBglDatabase _flightPlanBglDb = null;        
        private AircraftBglDatabase _aircraftBglDb = null;                               

        public event CompilationManager.IntEventHandler ReportProgress;
        public event CompilationManager.StringEventHandler ReportException;

        public event CompilationManager.StringEventHandler SetProgressMessage;
        public event CompilationManager.IntEventHandler ResetProgress;

        public BGL_TYPE BglType { get { return this._bglType; } } //BGL_TYPE_TRAFFIC or BGL_TYPE_DECOYS?
        public SIM_TRAFFIC_TYPE SimTrafficType { get { return this._simTrafficType; } } // Only for fsx, and modules compiled with ESP SDK or later		

        public string FilePath { get { return this._bglPath; } }

        private void donothing(string s){}
        private void donothing(int s) { }
        
        /// <summary>
        /// Subscribes no-op handlers so none of the four events is ever null. LoadAirportFlightPlan
        /// calls Invoke on them directly to forward them, which would throw on a null event.
        /// </summary>
        private void ConfigureLocalEventHandlers()
        {
            this.ReportProgress += new PELRENIX.Simulator.Objects.CompilationManager.IntEventHandler(donothing);
            this.ReportException += new PELRENIX.Simulator.Objects.CompilationManager.StringEventHandler(donothing);
            this.SetProgressMessage += new CompilationManager.StringEventHandler(donothing);
            this.ResetProgress += new CompilationManager.IntEventHandler(donothing);
        }
     
        /// <summary>
        /// Constructor for TrafficBgl. Initialises the file path, and sets class members to default values.
        /// <param name="filePath"></param>
        /// </summary>
        public TrafficBgl(string filePath)
        {
            this.ConfigureLocalEventHandlers();                    
            
            this._bglPath = filePath;                                    
        }               
                        
        /// <summary>
        /// EP-11.
        /// Opens the BGL file at the associated file path, and initiates the decoding process.
        /// </summary>
        public void Initialise()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)                               
                TraceLogEx.Write("TrafficBgl.Analyse(): Opening {0}", this._bglPath);
            
            //Create a Binary Reader on the stream   
            this._br = new BinaryReader(File.OpenRead(this._bglPath));
                    
            // An empty file is marked NOT_BGL and closed without an exception.
            if (this._br.BaseStream.Length == 0)
            {
                this._bglType = BGL_TYPE.NOT_BGL;
                if (TraceLogEx.traceSwitch.TraceVerbose)                                    
                TraceLogEx.Write("TrafficBgl.Analyse(): {0} is zero length.", this._bglPath);                    
                this._br.Close();
                return;
            }                        

            // IsATrafficBgl has already set OTHER_SCENERY when it returns false.
            if (!IsATrafficBgl())
            {
               this._br.Close();
               return;
            }
             
            LoadDatabaseDescriptors();

            // Make sure this is a Traffic Bgl, not aircraft.bgl etc.
            if (this._databaseDescriptors.TryGetValue(BglDatabase.TYPES.FLIGHT_PLANS_FS9, out  this._fpDatabaseDecriptor))
            {
                // A flight plan database of the FS9 type takes precedence; the FSX_P3D type is
                // only looked for when it is absent.
                this._trafficType = TRAFFIC_TYPE.FS9;
            }
            else
            {
                if (this._databaseDescriptors.TryGetValue(BglDatabase.TYPES.FLIGHT_PLANS_FSX_P3D, out  this._fpDatabaseDecriptor))
                    this._trafficType = TRAFFIC_TYPE.FSX_P3D;
                else                
                {
                    this._br.Close();
                    // A file with the traffic signature but neither flight plan type is rejected
                    // after the reader is closed.
                    throw new ArgumentException(String.Format("No Flight Plan Database in {0}.",this._bglPath));                    
                }
            }

            // The vehicles database is also required, because LoadAirportFlightPlan builds the
            // aircraft database from this descriptor.
            if (!this._databaseDescriptors.TryGetValue(BglDatabase.TYPES.VEHICLES, out this._aircraftDatabaseDescriptor))
            {
                this._br.Close();
                throw new ArgumentException(String.Format("No Aircraft Database in {0}.", this._bglPath));                            
            }

            // It's a traffic database
            AnalyseTrafficBglFile();

            if (TraceLogEx.traceSwitch.TraceVerbose)                               
                TraceLogEx.Write("TrafficBgl.Analyse(): {0} is a Traffic Bgl, type:{1}, simTrafficType:{2}", this._bglPath, this._trafficType, this._simTrafficType);                                         
        }

        /// <summary>
        /// Compared byte by byte with the start of the file; every one of its bytes must match.
        /// </summary>
        private static byte[] TRAFFIC_FILE_SIGNATURE = { 0x01, 0x00, 0x56, 0x9D, 0x98, 0x00, 0xAA, 0x62, 0x67, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

        private void AnalyseTrafficBglFile()
        {		
            // FS9 files keep NO_VALUE here. For FSX_P3D, a PORTS database marks the file as BOATS,
            // otherwise as AIRCRAFT.
            if (this._trafficType == TRAFFIC_TYPE.FSX_P3D)			
            {						
                if (this._databaseDescriptors.Keys.Contains(BglDatabase.TYPES.PORTS))
                    this._simTrafficType = SIM_TRAFFIC_TYPE.BOATS;                
                else
                    this._simTrafficType = SIM_TRAFFIC_TYPE.AIRCRAFT;
            }
        }

        /// <summary>
        /// EP-11
        /// Checks the file to see if it begins with a block of bytes corresponding character strings of a traffic bgl file.
        /// </summary>
        private bool IsATrafficBgl()
        {
            // Rewinds first, so the check does not depend on where the reader was left.
            this._br.BaseStream.Seek(0, SeekOrigin.Begin);

            // Reads the header up to the database count offset, though only the signature's
            // leading bytes are compared.
            byte[] verifyBuffer = this._br.ReadBytes(168);

            for (int i = 0; i < TRAFFIC_FILE_SIGNATURE.Length; i++) //Signature is 14 bytes
            {
                if (verifyBuffer[i] != TRAFFIC_FILE_SIGNATURE[i])
                {
                    this._bglType = BGL_TYPE.OTHER_SCENERY;
                    return false;
                }
            }
            this._bglType = BGL_TYPE.TRAFFIC;
            return true;
        }

        private void LoadDatabaseDescriptors()
        {
            this._br.BaseStream.Seek(TrafficBgl.DATABASE_COUNT_OFFSET, SeekOrigin.Begin);

            byte[] buffer = this._br.ReadBytes(4);

            // Only the first of the four bytes is used as the count, so at most 255 descriptors
            // are read.
            byte databaseCount = buffer[0]; 

            // For example, 3 databases need 3 × 20 = 60 bytes.
            int size = databaseCount * TrafficBgl.DATABASE_DESCRIPTIOR_SIZE; 

            buffer = this._br.ReadBytes(size);

            for (int i = 0; i < databaseCount; i++) 
            {
                // Record i starts at i × 20. For i = 2 that is byte 40: index offset at 40, data
                // offset at 44, type at 52 and database number at 56, with bytes 48 to 51 not
                // read.
                int offset = i * TrafficBgl.DATABASE_DESCRIPTIOR_SIZE;
                uint indexOffset = BitConverter.ToUInt32(buffer, offset);
                uint dataOffset = BitConverter.ToUInt32(buffer, offset + 4);
                // BitConverter uses the machine's byte order.
                int typeValue = BitConverter.ToInt32(buffer, offset + 12);
                // Enum.Parse on a numeric string succeeds even for a value with no named member,
                // so unknown database types are stored rather than rejected.
                BglDatabase.TYPES type = (BglDatabase.TYPES)Enum.Parse(typeof(BglDatabase.TYPES), typeValue.ToString());
                uint dbNumber = BitConverter.ToUInt32(buffer, offset + 16);
                this._databaseDescriptors.Add(type, new BglDatabase.DESCRIPTOR(indexOffset, dataOffset, dbNumber));

            }
        }
        public enum BGL_TYPE
        {
            TRAFFIC,
            OTHER_SCENERY,
            NOT_BGL,
            NO_VALUE
        }
        public enum TRAFFIC_TYPE
        {
            FS9,
            FSX_P3D,
            NO_VALUE
        }
        public enum SIM_TRAFFIC_TYPE
        {
            AIRCRAFT,
            BOATS,            
            NO_VALUE
        }

        public void LoadAirportFlightPlan(Dictionary<string, Airport> airports, AircraftCompiler aircraftCompiler)
        {
            // Uses Int32.MaxValue as the source path id when none is given.
            this.LoadAirportFlightPlan(Int32.MaxValue, airports, aircraftCompiler);
        }
                        
        public void LoadAirportFlightPlan(int fpSourcePathId, Dictionary<string, Airport> airports, AircraftCompiler aircraftCompiler)
        {
            // Requires Initialise to have succeeded, because the reader and descriptors come from
            // it; the whole file length is passed to both loaders.
            uint dbLen = (uint)this._br.BaseStream.Length;

            // The aircraft database is loaded first, because the flight plan database is
            // constructed with it.
            this._aircraftBglDb = new AircraftBglDatabase(this._bglPath,this._br,this._aircraftDatabaseDescriptor);

            // Each forwarder wraps Invoke of the event's delegate as it stands now, so handlers
            // added to this object's events after this call are not forwarded.
            this._aircraftBglDb.SetProgressMessage += new Simulator.Objects.CompilationManager.StringEventHandler(this.SetProgressMessage.Invoke);
            this._aircraftBglDb.ReportException += new Simulator.Objects.CompilationManager.StringEventHandler(ReportException.Invoke);        
            this._aircraftBglDb.ReportProgress += new Simulator.Objects.CompilationManager.IntEventHandler(ReportProgress.Invoke);
            this._aircraftBglDb.ResetProgress += new PELRENIX.Simulator.Objects.CompilationManager.IntEventHandler(ResetProgress.Invoke);
            this._aircraftBglDb.LoadDatabase(dbLen, this._databaseDescriptors);           
                      
            this._flightPlanBglDb = new FlightPlanBglDatabase(this._bglPath,this._br,this._fpDatabaseDecriptor,fpSourcePathId,this._trafficType,this._aircraftBglDb,aircraftCompiler);
            this._flightPlanBglDb.SetProgressMessage += new Simulator.Objects.CompilationManager.StringEventHandler(this.SetProgressMessage.Invoke);
            this._flightPlanBglDb.ReportException += new Simulator.Objects.CompilationManager.StringEventHandler(ReportException.Invoke);
            this._flightPlanBglDb.ReportProgress += new Simulator.Objects.CompilationManager.IntEventHandler(ReportProgress.Invoke);
            this._flightPlanBglDb.ResetProgress += new PELRENIX.Simulator.Objects.CompilationManager.IntEventHandler(ResetProgress.Invoke);
            
            this._flightPlanBglDb.LoadDatabase(dbLen, this._databaseDescriptors);
            // Flight plans are added to the airports dictionary only when the database reports
            // useful content; otherwise only a warning is traced.
            if (this._flightPlanBglDb.ContainsUsefulContent())
                this._flightPlanBglDb.AddFlightPlansToAirports(airports);
            else
            {
                if (TraceLogEx.traceSwitch.TraceWarning)
                    TraceLogEx.Write("TrafficBGL.LoadFlghtPlans: BGL {0} does not contain any schedules.", this._bglPath);
            }                        
        }
    }    
}
