/*
 * Keeps an ordered list of flight plan source paths in which each path's zero-based position is
 * its index, and guards every operation with a DatabaseState. A new instance is Empty. The first
 * Add moves it to WriteOnly, which allows more Adds and Save. Either Load moves it to ReadOnly,
 * which allows Get. Save writes one path per line to a text file in the app data folder, and the
 * parameterless Load reads that file back so that each line's position becomes the same index Add
 * returned, while the other Load takes the list from a RemoteAirportCache instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    public class FlightPlanSourcePathCache : IFlightPlanSourcePathDB, IFlightPlanSourcePathRemoteDB
    {
        /// <summary>
        /// Starts Empty; only Add and the two Load overloads change it, and no method returns it to
        /// Empty.
        /// </summary>
        private DatabaseState _dbState = DatabaseState.Empty;
        /// <summary>
        /// Position in this list is the index handed out by Add and accepted by Get; entries are
        /// never removed or reordered.
        /// </summary>
        private List<string> _sourcePaths = new List<string>();

        #region IFlightPlanSourcePathDB

        /// <summary>
        /// Maps each added path to its index so duplicates can be rejected; it stays null until the
        /// first Add and neither Load fills it.
        /// </summary>
        Dictionary<String, int> _addedSourcePaths;
        /// <summary>
        /// Appends a path and returns its index, so adding "a" then "b" returns 0 then 1; it throws
        /// once the cache has been loaded, or on a repeated path.
        /// </summary>
        public int Add(string sourcePath)
        {
            // Ensure the operation is permissable
            if (_dbState == DatabaseState.ReadOnly)
                throw new InvalidOperationException($"Database state is {_dbState}, must be Empty or WriteOnly to add new members.");
            // The first Add creates the map and switches Empty to WriteOnly; a missing local file
            // leaves Load in Empty state, so adding after such a Load still works.
            if (_addedSourcePaths == null)
            {
                _addedSourcePaths = new Dictionary<string, int>();
                _dbState = DatabaseState.WriteOnly;
            }
            else
            {
                // The list and the map must stay the same size, or the index returned would not
                // match the stored path.
                if (_sourcePaths.Count != _addedSourcePaths.Count())
                    throw new InvalidOperationException($"Mismatch between map sizes.  _sourcePaths has {_sourcePaths.Count} and _addedSourcePaths has {_addedSourcePaths.Count}.  You can only add items if both collections are empty.  Create a new empty instance of the database then add.");
                // The first call needs no duplicate check, since the map has just been created
                // empty.
                if (_addedSourcePaths.ContainsKey(sourcePath))
                    throw new InvalidOperationException($"Source Path {sourcePath} is already present in the collection.  Duplicates are not permitted.");
            }

            // Perform the operation
            int addedItemsIndex = _sourcePaths.Count;   // Perform calcualation before update
            _sourcePaths.Add(sourcePath);
            _addedSourcePaths.Add(sourcePath, addedItemsIndex);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"FlightPlanSourcePathCache.add(): Added Index {addedItemsIndex}, Path {sourcePath}");
            return addedItemsIndex;
        }

        /// <summary>
        /// Returns the path at an index, or null when the index is out of range: with three paths
        /// loaded, Get(3) and Get(-1) both return null. Paths added in this session cannot be read
        /// back here, because Get needs ReadOnly state, which only a Load on an Empty instance
        /// sets.
        /// </summary>
        public string Get(int index)
        {
            // Ensure the operation is permissable
            if (_dbState != DatabaseState.ReadOnly)
                throw new InvalidOperationException($"Database state is {_dbState}, must be ReadOnly for item retreival by index.");

            // The key is simply the index in the _sourcePaths collection
            if (index < 0 || index >= _sourcePaths.Count)
                return null;
            return _sourcePaths[index];
        }
        #endregion

        #region Persistence
        /// <summary>
        /// Reads and writes use the same file name in the app data folder with no subfolder;
        /// forWrite is passed on to FileHelper unchanged.
        /// </summary>
        private static string GetBackingFilePath(bool forWrite)
        {
            FileHelper fileHelper = FileHelper.Instance;
            string outputFilePath = fileHelper.GetStbFamilyAppDataFilePath("FlightPlanSourcePathCache.txt", FileHelper.StbFamilyAppDataFolders.NoSubfolders, forWrite);
            return outputFilePath;
        }

        /// <summary>
        /// Deletes the persisted cache.
        /// </summary>
        public static void Delete()
        {
            // Static and tied to no instance, so a cache that is already loaded keeps its
            // in-memory paths after the file is removed.
            string ecachePath = GetBackingFilePath(true);
            if (File.Exists(ecachePath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightPlanSourcePathCache.Delete(): Deleting {0}", ecachePath);
                File.Delete(ecachePath);
            }
        }

        /// <summary>
        /// Loads from the local cache.
        /// </summary>
        public void Load()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"> FlightPlanSourcePathCache.Load(): Using local cache.");

            // Ensure the operation is permissable
            if (_dbState != DatabaseState.Empty)
                throw new InvalidOperationException($"Database state is {_dbState}, must be Empty for load operations.");

            // Ensure a local cache exists.
            string inputFilePath = GetBackingFilePath(false);
            // A missing file is not an error: the state stays Empty, so the caller may then fill
            // the cache with Add.
            if (!File.Exists(inputFilePath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FlightPlanSourcePathCacher.Load(): Nothing to load, file {0} does not exist.", inputFilePath);
                return;
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FlightPlanSourcePathCache.Load(): Loading from {0}.", inputFilePath);

            // Read the cache file and write to the collection.
            string line;
            using (StreamReader sr = new StreamReader(inputFilePath))
            {
                while ((line = sr.ReadLine()) != null)
                {
                    // Trimming drops leading and trailing spaces from saved paths, and blank lines
                    // become empty entries, which keeps later lines at their indexes.
                    line = line.Trim();
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"FlightPlanSourcePathCache.Load(): Adding Index {_sourcePaths.Count}, Path {line}");
                    _sourcePaths.Add(line);
                }
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"FlightPlanSourcePathCache.Load(): Changing database state from {_dbState} to ReadOnly.");
            _dbState = DatabaseState.ReadOnly;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"< FlightPlanSourcePathCache.Load(): Using local cache.");
        }

        /// <summary>
        /// Loads from the remote cache.
        /// </summary>
        public void Load(RemoteAirportCache airportCache)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"> FlightPlanSourcePathCache.Load(): Using remote cache.");

            // Ensure the operation is permissable
            if (_dbState != DatabaseState.Empty)
                throw new InvalidOperationException($"Database state is {_dbState}, must be Empty for load operations.");

            // Get the data from the remote service and wrap in a List.
            string[] paths = airportCache.GetAllFlightPlanSources();
            // Replaces the list with one built from the remote array, whose order sets the indexes
            // Get will use.
            _sourcePaths = paths.ToList();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"FlightPlanSourcePathCache.Load(): Received {_sourcePaths.Count} paths from remote cache.");

            // Update the database state since we've loaded the database
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"FlightPlanSourcePathCache.Load(): Changing database state from {_dbState} to ReadOnly.");
            _dbState = DatabaseState.ReadOnly;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"< FlightPlanSourcePathCache.Load(): Using remote cache.");
        }

        /// <summary>
        /// Saves to the local cache.
        /// </summary>
        public void Save()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"> FlightPlanSourcePathCache.Save(): Database State is {_dbState}");
            // Saving an Empty cache writes nothing and leaves any existing file in place; a loaded
            // cache cannot be saved back.
            switch (_dbState)
            {
                case DatabaseState.Empty:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"< FlightPlanSourcePathCache.Save(): Nothing to save, database is empty.");
                    break;

                case DatabaseState.ReadOnly:
                    throw new InvalidOperationException($"Database state is {_dbState}, must be WriteOnly for save operations.");

                case DatabaseState.WriteOnly:
                    // Opem the output file for writing
                    string outputFilePath = GetBackingFilePath(true);
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"FlightPlanSourcePathCache.Save(): Saving to {outputFilePath}.");
                    // The false argument overwrites any existing file, so it holds exactly the
                    // paths added in this session, in index order.
                    using (StreamWriter outputFile = new StreamWriter(outputFilePath, false, Encoding.UTF8))
                    {
                        foreach (string sourcePath in _sourcePaths)
                        {
                            outputFile.WriteLine(sourcePath);
                        }
                    }
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write($"< FlightPlanSourcePathCache.Save(): Written {_sourcePaths.Count} entries to {outputFilePath}.");

                    break;
                default:
                    throw new InvalidOperationException($"Unrecognised database state: {_dbState}.");
            }
        }
        #endregion

        #region IFlightPlanSourcePathRemoteDB

        /// <summary>
        /// Gets all the sources paths that were used to acquire the applicable flight plans.
        /// </summary>
        /// <returns>A collection of paths.</returns>
        public string[] GetAllFlightPlanSources()
        {
            // Returns a new array, so callers cannot change the cache through it; there is no
            // state check, and it returns an empty array while Empty.
            return _sourcePaths.ToArray();
        }
        #endregion
    }
}
