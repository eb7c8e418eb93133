/*
 * Builds the aircraft list from simulator content folders. CompileAircraft gets the SimObject
 * configuration items from the database and passes each one to SearchSimObjects, which skips
 * non-aircraft folders, expands the path and runs SearchAircraftFolder on every immediate
 * subfolder. A subfolder counts as an aircraft only if it holds a .air file. Its sim.cfg, or else
 * its aircraft.cfg, is stored in _aircraftFile and parsed by SearchAircraftFile, which reads
 * ATC_TYPE and ATC_MODEL from the whole file first, then rewinds and adds one database entry per
 * FLTSIM section. Missing folders, files and keys are written to _problems or reported as content
 * errors rather than thrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator;

namespace PELRENIX.Simulator.Objects
{
	public class FsxStyleAircraftCompiler : AircraftCompiler
	{
		/// <summary>
		/// Path of the configuration file being parsed. SearchAircraftFolder sets it and
		/// SearchAircraftFile reads it, so it must be set before each parse.
		/// </summary>
		private String _aircraftFile;

		#region c_tors

		public FsxStyleAircraftCompiler()
			: base()
		{
		}

		#endregion

		#region Sim Content Compilation


		#region Central Entry Point (2)

		/// <summary>
		/// Items are scanned in the order the database returns them, and an empty list only logs
		/// and returns. The local fileHelper appears only in the trace message; path expansion goes
		/// through _fileHelper in SearchSimObjects.
		/// </summary>
		protected override void CompileAircraft(ISimContentDatabase db)
		{
			FileHelper fileHelper = FileHelper.Instance;

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.WriteWithThreadId("> FsxStyleAircraftComplier.CompileAircraft: FileHelper type: {0}", fileHelper.ToString());

			Base_SetProgressMessage("Loading SimObject Configuration.");

			// Get SimObject configuration
			//
			List<SimContentConfigItem> configItems = db.GetSimObjectConfigs();

			// No ProgressBar - it's not counting anything

			int configCount = configItems.Count;

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FsxStyleAircraftComplier.CompileAircraft: Searching {0} SimObject Configuration Items.", configCount);

			// Search SimObject Folders to build list of aircraft types
			//
			for (int i = 0; i < configCount; i++)
			{
				SearchSimObjects(configItems[i]);
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< FsxStyleAircraftComplier.CompileAircraft");
			return;
		}

		#endregion

		#region 1b.  SimVariant.SimObject Folder



		public void SearchAircraftFolder(String folder)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.WriteWithThreadId("FsxStyleAircraftComplier.SearchAircraftFolder(): Scanning Aircraft Folder {0}.", folder);

			// Only the top level of the folder is searched, and a folder without a .air file is
			// skipped without any error being reported.
			String[] airFilesFound = Directory.GetFiles(folder, "*.air");
			if (airFilesFound.Length == 0)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FsxStyleAircraftComplier.SearchAircraftFolder(): Skipping folder, no .air files found.");
				return;
			}

			// aircraft.cfg is tried only when sim.cfg is absent. If neither exists, the folder is
			// recorded in _problems and reported, then skipped.
			_aircraftFile = String.Format("{0}\\sim.cfg", folder);
			if (File.Exists(_aircraftFile))
			{
				SearchAircraftFile();
			}
			else
			{
				// Microsoft Flight Sim Games use aircraft.cfg
				_aircraftFile = String.Format("{0}\\aircraft.cfg", folder);

				if (File.Exists(_aircraftFile))
				{
					SearchAircraftFile();
				}
				else
				{
					String errMsg = String.Format("Could not find Aircraft Configuration File (either sim.cfg or aircraft.cfg) in folder {0}", folder);
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("FsxStyleAircraftComplier.SearchAircraftFolder(): {0}", errMsg);
					_problems.WriteLine(errMsg);
					Base_ReportContentError(errMsg);
				}
			}
		}

		#endregion

		#region 1c. [SimObject].Folder/sim.cfg

		public void SearchAircraftFile()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FsxStyleAircraftComplier.SearchAircraftFile(): Scanning Aircraft Configuration File {0}.", _aircraftFile);

			StreamReader sr = null;
			try
			{
				SearchAircraftFile(sr);
			}
			finally
			{
				if (sr != null)
					sr.Close();
			}
		}

		/// <summary>
		/// The reader argument is replaced by a new reader opened on _aircraftFile, which this
		/// method closes in its own finally block.
		/// </summary>
		public void SearchAircraftFile(StreamReader sr)
		{
			CollectedAircraftData data = new CollectedAircraftData();
			Boolean bInFltsimSection = false;

			// First, read the ATC_TYPE/ATC_MODEL values, as these aren't always in a [FLTSIM section header
			sr = new StreamReader(_aircraftFile);
			try
			{
				// FindMakeModel reads the whole file and then rewinds it, so the section loop
				// below starts again at the first line. An empty make or model is reported, but
				// parsing goes on.
				FindMakeModel(sr, out data.make, out data.model);
				if (data.make == "")
				{
					String errMsg = String.Format("Could not find aircraft ATC_TYPE in configuration file {0}.", _aircraftFile);
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("FsxStyleAircraftComplier.SearchAircraftFile(): {0}", errMsg);
					_problems.WriteLine(errMsg);
					Base_ReportContentError(errMsg);
				}
				if (data.model == "")
				{
					String errMsg = String.Format("Could not find aircraft ATC_MODEL in configuration file {0}.", _aircraftFile);
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("FsxStyleAircraftComplier.SearchAircraftFile(): {0}", errMsg);
					_problems.WriteLine(errMsg);
					Base_ReportContentError(errMsg);
				}

				String line = sr.ReadLine();
				while (line != null)
				{
					// A FLTSIM header, matched case-insensitively, opens a section, and the next
					// header of any kind or the end of the file closes it and adds its data. For
					// example, [FLTSIM.0], [FLTSIM.1], [GENERAL] adds FLTSIM.0 at the second
					// header and FLTSIM.1 at the third. Lines outside FLTSIM sections still go to
					// HarvestKeywordValueLine, so matching keys found there also land in data.
					if (line.StartsWith("[FLTSIM", true, System.Globalization.CultureInfo.CurrentCulture))
					{
						// Just found FLTSIM header.
						if (bInFltsimSection)
						{
							// Left one FLTSIM header, and now found second.  DB this one, and start a new one.
							AddToDatabase(ref data, _aircraftFile);
							data.ClearOperator();
						}
						// Record that we are now in a FLTSIM Section
						bInFltsimSection = true;
					}
					else if (line.StartsWith("[") && bInFltsimSection)
					{
						// Just been in FLTSIM section, and now found non-FLTSIM header.
						AddToDatabase(ref data, _aircraftFile);
						data.ClearOperator();
						// Record that we are no longer in a FLTSIM Section
						bInFltsimSection = false;
					}
					else
					{
						// Check for SIMOBJECT Keyword/Values
						HarvestKeywordValueLine(line, ref data);
					}

					// Prepare for next cycle
					line = sr.ReadLine();
				}

				// Force DB
				if (bInFltsimSection)
					AddToDatabase(ref data, _aircraftFile);
			}
			finally
			{
				sr.Close();
			}
		}

		/// <summary>
		/// Only lines that split into exactly two parts are used, so 'title=A=B' and lines without
		/// '=' are ignored. The key is trimmed and upper-cased, so 'ui_type = 747 ' sets uiType to
		/// '747'. Unknown keys change nothing, and a repeated key overwrites the earlier value.
		/// </summary>
		private void HarvestKeywordValueLine(String line, ref CollectedAircraftData data)
		{
			String[] argv = line.Split('=');
			if (argv.Length == 2)
			{
				String token = argv[0].Trim().ToUpper();

				switch (token)
				{
					case "TITLE" :
						data.title = argv[1].Trim();
						break;
					case "ATC_AIRLINE":
						data.callsign = argv[1].Trim();
						break;
					case "UI_MANUFACTURER":
						data.uiManufacturer = argv[1].Trim();
						break;
					case "UI_TYPE":
						data.uiType = argv[1].Trim();
						break;
					case "UI_VARIATION" :
						data.uiVariation = argv[1].Trim();
						break;
				}
			}
		}

		/// <summary>
		/// Every line is scanned without stopping early, so the last ATC_TYPE and ATC_MODEL in the
		/// file win. Extra '=' signs are tolerated here: 'atc_type=A=B' yields 'A'. Returns true
		/// only when both values were found.
		/// </summary>
		private Boolean FindMakeModel(StreamReader sr, out String make, out String model)
		{
			make = "";
			model = "";

			String line = sr.ReadLine();
			while (line != null)
			{
				String[] argv = line.Split('=');
				// Split always returns at least one element, so a line with no '=' splits into one
				// element and is skipped.
				if (argv.Length > 1)
				{
					String key = argv[0].Trim().ToUpper();
					switch (key)
					{
						case "ATC_TYPE" :
							make = argv[1].Trim();
							break;
						case "ATC_MODEL" :
							model = argv[1].Trim();
							break;
					}
				}
				line = sr.ReadLine();
			}

			// Rewind to start of file
			sr.BaseStream.Seek(0, SeekOrigin.Begin);
			// Seeking the base stream alone leaves the reader's buffered data in place. Discarding
			// that buffer makes the next ReadLine start again from the first line.
			sr.DiscardBufferedData();

			return (make != "") && (model != "");
		}

		#endregion

		#region 1a.  KnonObjects Folder

		/// <summary>
		/// The skip test is case-sensitive and runs on the configured path before ExpandPath. For
		/// example, a path containing 'Boats' anywhere is skipped, but a path ending in lower-case
		/// 'misc' is scanned.
		/// </summary>
		public void SearchSimObjects(SimContentConfigItem configItem)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.WriteWithThreadId("> FsxStyleAircraftComplier.SearchSimObjects() {0}", configItem);

			string err;
			// Test it's data
			if (!configItem.isValid())
			{
				err = String.Format("Configration item {0} isn't valid: {1}", configItem, "Path must have a value, it cannot be null, empty or white space.");
				Base_ReportContentError(err);
				return;
			}

			String simObjectsFolder = configItem.path;
			// Skip non-aircraft SimObject folders
			if (	simObjectsFolder.Contains("GroundVehicles") ||
					simObjectsFolder.Contains("Boats") ||
					simObjectsFolder.Contains("Animals") ||
					simObjectsFolder.EndsWith("Misc") ||
					simObjectsFolder.EndsWith("Weapons") ||
					simObjectsFolder.EndsWith("Countermeasures"))
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< FsxStyleAircraftComplier.SearchSimObjects(): Skipping SimObject simObjectsFolder {0}.", simObjectsFolder);
				return;
			}

			Base_SetProgressMessage(String.Format("Loading aircraft definitions for addon '{0}' from folder '{1}'", configItem.title, simObjectsFolder));

			// Variables are paths expressed as strings
			simObjectsFolder = _fileHelper.ExpandPath(simObjectsFolder);
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FsxStyleAircraftComplier.SearchSimObjects(): Scanning SimObject simObjectsFolder {0}.", simObjectsFolder);

			if (!Directory.Exists(simObjectsFolder))
			{
				// MSFS 2020 has removed the SimObjects folder from its Official stock/official aircraft.
				string source;
				// The error names its source by the supplier's extension: a supplier ending in
				// .xml is reported as an add-on configuration file, and anything else as the
				// SimObjects library.
				if (configItem.supplier.EndsWith(".xml"))
					source = "Add-on Configuration File";
				else
					source = "SimObjects Library";

				err = String.Format("Aircraft folder '{0}' defined in {1} '{2}' cannot be found.", simObjectsFolder, source, configItem.supplier);
				
				Base_ReportContentError(err);
				return;
			}

			// Progress is reset to the number of subfolders and advanced once per folder, whether
			// or not that folder held an aircraft.
			String[] folders = Directory.GetDirectories(simObjectsFolder);
			Base_ResetProgress(folders.Length);
			// Check each aircraft folder
			//
			foreach (String folder in folders)
			{
				SearchAircraftFolder(folder);
				Base_ReportProgress(-1);
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.WriteWithThreadId("< FsxStyleAircraftComplier.SearchSimObjects() {0}", configItem.path);
		}

		#endregion

		#endregion

	}
}
