using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Represents a scenery.cfg file for the Prepar3D series of simulators from Lockheed Martin.
    /// </summary>
    public class P3dSceneryLibConfigFile : SimContentConfigFile, ISceneryLibConfigFile
    {
        // Private event for reporting content errors (typically at the user interface level).
        private CompilationManager.StringEventHandler _reportContentError;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="reportContentError">Event delegate for reporting content errors (typically at the user interface level).</param>
        public P3dSceneryLibConfigFile(CompilationManager.StringEventHandler reportContentError)
        {
            _reportContentError = reportContentError;
        }

        /// <summary>
        /// Identify if a config file line is the start of a group in the applicable file.
        /// </summary>
        /// <param name="line">Line to test</param>
        /// <returns>StartOfUsableGroup if the line starts with '[',
        /// NotAGroupDelimiter if not a group indicator</returns>
        public override GroupDelimiterType IsStartOfGroup(string line)
        {
            // Every bracketed line counts as a usable group, so this reader never reports an
            // unusable group.
            if (line.StartsWith("["))
                return GroupDelimiterType.StartOfUsableGroup;
            else
                return GroupDelimiterType.NotAGroupDelimiter;
        }

        /// <summary>
        /// Identify if a config file line is the start of a full scenery record.
        /// </summary>
        /// <param name="line">A line in the applicable config file.</param>
        /// <returns>True if line is a full scenery record, otherwise false.</returns>
        private bool IsStartOfFullSceneryRecord(string line)
        {
            // Only Area groups become scenery records; they are matched case-insensitively, so
            // "[area.001]" counts too.
            if (line.StartsWith("[Area.", StringComparison.OrdinalIgnoreCase))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Gets the path keyword as used in the [Area...] groups of a scenery.cfg file ("LOCAL")
        /// </summary>
        /// <returns>The path keyword as used in the [Area...] groups of a scenery.cfg file ("LOCAL")</returns>
        public override string GetPathKeyword()
        {
            return "LOCAL";
        }


        /// <summary>
        /// Gets the path to the scenery library configuration file.
        /// </summary>
        /// <returns>Full path to the scenery library configuration file.</returns>
        public override string GetConfigFilePath()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3dSceneryLibConfigFile.GetConfigFilePath");
            FileHelper fileHelper = FileHelper.Instance;
            // This cast throws unless the shared helper instance is the Prepar3D variant.
            P3dFileHelper p3dFileHelper = (P3dFileHelper)fileHelper;
            string configFilePath = p3dFileHelper.GetSceneryLibraryConfigFilePath();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("< PELRENIX.Simulator.Objects.P3dSceneryLibConfigFile.GetConfigFilePath {0}", configFilePath);
            return configFilePath;
        }


        /// <summary>
        /// Returns the class name
        /// </summary>
        /// <returns>"PELRENIX.Simulator.Objects.P3dSceneryLibConfigFile"</returns>
        public override string ToString()
        {
            return "PELRENIX.Simulator.Objects.P3dSceneryLibConfigFile";
        }

        /// <summary>
        /// Reads the applicable config file and appends SimContentConfigItem(s) to the passed collection.
        /// </summary>
        /// <param name="configItems">The collection to which SimContentConfigItem(s) are to be appended.</param>
        /// <param name="includeDisabledItems">True to include disabled items, otherwise false to include only enabled items</param>
        public void Read(List<SimContentConfigItem> configItems, bool includeDisabledItems)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3dSceneryLibConfigFile.Read()");
            StreamReader sr = null;
            string line = null;
            SimContentConfigItem sceneryLibraryRecord = null;

            // Determine the simulator app data path
            string configFilePath = GetConfigFilePath();

            // Any failure, including a content error thrown by the reporting callback, is rethrown
            // as InvalidDataException carrying the current line and the partial record.
            try
            {
                // Open the config file
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("P3dSceneryLibConfigFile.Read: Opening {0}", configFilePath);
                sr = new StreamReader(configFilePath);

                // Scan the config file reading all lines
                line = sr.ReadLine();
                while (line != null)
                {
                    // Don't process empty lines
                    line = line.Trim();
                    // Lines are trimmed first, so lines holding only whitespace are skipped and
                    // indented headers are still recognised.
                    if (line != "")
                    {
                        switch (IsStartOfGroup(line))
                        {
                            case GroupDelimiterType.StartofUnusableGroup:
                                // This case should not happen in a scenery.cfg file, but we'll include the case for completeness sake.
                                throw new InvalidOperationException("Encountered Start of usable group for line '" + line + "' in file " + configFilePath);

                            case GroupDelimiterType.StartOfUsableGroup:
                                // Since a new group is starting, finish the prior record if one is in process.
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("P3dSceneryLibConfigFile.Read: StartOfGroup {0}", line);
                                // A new group header closes the current record, because a record
                                // is made of the lines between its own header and the next one.
                                if (sceneryLibraryRecord != null)
                                {
                                    AddToCollection(configItems, sceneryLibraryRecord, includeDisabledItems);
                                    sceneryLibraryRecord = null;
                                }

                                // Check if the new section is indeed what we're looking for.
                                if (IsStartOfFullSceneryRecord(line))
                                {
                                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("P3dSceneryLibConfigFile.Read: StartOfFullSceneryRecord {0}", line);
                                    sceneryLibraryRecord = new SimContentConfigItem(configFilePath);
                                    sceneryLibraryRecord.entry = line;
                                }
                                break;

                            case GroupDelimiterType.NotAGroupDelimiter:
                                // Key-value lines outside an Area group, such as a General
                                // section, are ignored.
                                if (sceneryLibraryRecord != null)
                                {
                                    // If we're collecting a scenery library record then append the line
                                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("P3dSceneryLibConfigFile.Read: FullSceneryRecord Line {0}", line);
                                    BuildSceneryLibRecord(line, sceneryLibraryRecord);
                                }
                                else if (TraceLogEx.traceSwitch.TraceVerbose)
                                {
                                    TraceLogEx.Write("P3dSceneryLibConfigFile.Read: OtherRecord Line {0}", line);
                                }
                                break;

                            default:
                                throw new InvalidOperationException("Group Delimiter Status is unknown at line '" + line + "' in file " + configFilePath);
                        }
                    }
                    line = sr.ReadLine();
                }
                // The last record has no following header to close it, so it is added here at end
                // of file.
                if (sceneryLibraryRecord != null)
                {
                    // If we're collecting a scenery library record when we get to the end of the file, then save it.
                    AddToCollection(configItems, sceneryLibraryRecord, includeDisabledItems);
                }
            }
            catch (Exception e)
            {
                string contextMsg = BuildContextMsg(e, line, configFilePath, sceneryLibraryRecord);
                throw new InvalidDataException(contextMsg, e);

            }
            finally
            {
                // Closing the reader in finally releases the file handle even when the method
                // throws.
                if (sr != null)
                    sr.Close();
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("< PELRENIX.Simulator.Objects.P3dSceneryLibConfigFile.Read()");
        }

        /// <summary>
        /// Constructs a string for context-specific error reporting
        /// </summary>
        /// <param name="e">exception that ocurred</param>
        /// <param name="line">line being processed when the exception occurred.</param>
        /// <param name="configFilePath">Path the scenery library configuration file associated with the exception.</param>
        /// <param name="sceneryLibraryRecord">Partially-built sceneryLibraryRecord at the time of the error.</param>
        /// <returns>A message that will elaborate the name of the object that caused the error.</returns>
        private string BuildContextMsg(Exception e, string line, string configFilePath, SimContentConfigItem sceneryLibraryRecord)
        {
            StringBuilder msg = new StringBuilder();
            msg.Append("PELRENIX.STB.SimObjects.SimConfigConfigFile.Read(): An error occurred during Prepar3D Scenery Library Configuration file processing");

            // Set the file-specific context message
            if (line != null)
            {
                msg.Append(", line '");
                msg.Append(line);
                msg.Append("' in file '");
                msg.Append(configFilePath);
                msg.Append("'.  ");
            }
            else
                msg.Append(".  ");

            // Set the record-specific context message
            if (sceneryLibraryRecord != null)
            {
                msg.Append("The information collected at the time of the error is '");
                msg.Append(sceneryLibraryRecord);
                msg.Append("'.  ");
            }
            return msg.ToString();
        }

        /// <summary>
        /// Utility method for building Scenery Library Records by examining line input and adding the appropriate elements
        /// to an existing Scenery Library Record.
        /// </summary>
        /// <param name="line">Line of text to analyze and process</param>
        /// <param name="fullSceneryLibRecord">Scenery Library Record to which the current record will be appended</param>
        private void BuildSceneryLibRecord(string line, SimContentConfigItem fullSceneryLibRecord)
        {
            // Split the line into its constituent parts
            string[] lineParts = line.Split(new char[] { '=' });
            // Lines with no '=' or with more than one are reported and skipped instead of
            // throwing, so "a=b=c" is rejected.
            if (lineParts.Length != 2)
            {
                // Report the malformed line as a content error
                string badKeyValueMessage = string.Format("Unable to analyze line '{0}' as it is not in 'keyword=value' format.  The error occurred in Scenery Library '{1}'", line, fullSceneryLibRecord.supplier);
                // The message uses supplier, which is not set in this file and may be null at this
                // point.
                _reportContentError.Invoke(badKeyValueMessage);
            }
            else
            {
                // Only the key is uppercased and it is not trimmed, so "Title = x" gives "TITLE "
                // and the line is ignored.
                string keyword = lineParts[0].ToUpper();
                switch (keyword)
                {
                    case "TITLE":
                        fullSceneryLibRecord.title = lineParts[1].Trim();
                        break;

                    case "ACTIVE":
                        // bool.Parse accepts only "true" or "false" in any case, without
                        // surrounding spaces; any other value throws and stops the whole read.
                        fullSceneryLibRecord.enabled = bool.Parse(lineParts[1]);
                        break;

                    default:
                        if (keyword == GetPathKeyword())
                            fullSceneryLibRecord.path = lineParts[1].Trim().Trim('\"').Trim();
                        break;
                }
            }
        }
    }
}
