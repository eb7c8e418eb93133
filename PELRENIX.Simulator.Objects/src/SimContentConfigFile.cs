using System;
using System.IO;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using System.Text;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Implement common aspects of the simulator's simobjects.cfg and add-ons.cfg
    /// configuration files.
    /// </summary>
    /// <see cref="P3dDefaultSimObjectsConfigFile.IsStartOfGroup"/>
    /// <see cref="P3dAddonsConfigFileAbstraction.IsStartOfGroup"/>
    public abstract class SimContentConfigFile
    {
        /// <summary>
        ///  Is this simObject.cfg or add-ons.cfg file telling us that what follows
        ///  is a group of key/value pairs to populate a SimContentConfigItem
        ///  </summary>
        public abstract SimContentConfigFile.GroupDelimiterType IsStartOfGroup(string line);

        /// <summary>
        /// Report the name (and path?) for the configuration file being itterrated
        /// </summary>
        public abstract string GetConfigFilePath();

        /// <summary>
        /// Report the keyword indicating the keywork that owns the line with path information
        /// </summary>
        public abstract string GetPathKeyword();

        /// <summary>
        /// Read and tokenize the supported simulators .cfg file for vehicle and scenery proper names and file paths.
        /// </summary>
        /// <see cref="SimContentConfigFile.IsStartOfGroup(String)"/>
        /// <see cref="SimContentConfigFile.GetConfigFilePath()"/>
        /// <see cref="SimContentConfigFile.GetPathKeyword()"/>
        public void Read(System.Collections.Generic.List<SimContentConfigItem> configItems, bool includeDisabledItems,
                         CompilationManager.StringEventHandler reportContentError)
        {
            // Reads a .cfg file line by line as sections of key=value lines. Each usable section
            // becomes one item, added when the next section starts or when the file ends.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.STB.SimObjects.SimContentConfigFile.Read()");

            StreamReader file = null;
            String line = null;
            SimContentConfigItem configItem = null;

            var filePath = GetConfigFilePath();
            var pathKeyword = GetPathKeyword();
            try
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("SimContentConfigFile.Read: Opening {0}, Path Keyword:{1}", filePath, pathKeyword);
                // Uses the reader's default UTF-8 detection; a missing file throws and is wrapped
                // below.
                file = new StreamReader(filePath);
                line = file.ReadLine();
                while (line != null)
                {
                    line = line.Trim();
                    // Blank lines change no state, so a section continues across them.
                    if (line != "")
                    {
                        SimContentConfigFile.GroupDelimiterType startOfGroupType = IsStartOfGroup(line);
                        switch (startOfGroupType)
                        {
                            case SimContentConfigFile.GroupDelimiterType.StartOfUsableGroup:
                                // Create a new SimContentConfigItem for with this section of simulator simObject.cfg file.
                                if (configItem != null)
                                {
                                    // Closes the open section before a new one starts.
                                    AddToCollection(configItems, configItem, includeDisabledItems);
                                }
                                if (startOfGroupType == GroupDelimiterType.StartOfUsableGroup)
                                {
                                    configItem = new SimContentConfigItem(filePath);
                                    // The raw header, such as "[package.path]", is kept as the
                                    // entry name.
                                    configItem.entry = line;
                                }
                                break;

                            case SimContentConfigFile.GroupDelimiterType.StartofUnusableGroup:
                                // Hit the start of an invalid group - store whatever we have processed up till now
                                // and skip the lines of this group.

                                if (configItem != null)
                                {
                                    AddToCollection(configItems, configItem, includeDisabledItems);
                                }
                                // Lines after an unusable header are ignored until the next usable
                                // one.
                                configItem = null;
                                break;

                            case SimContentConfigFile.GroupDelimiterType.NotAGroupDelimiter:
                                // Test for a key=value pair - if we aren't inside of a capture box,
                                // then skip over this line.  Otherwise, capture this line and parse
                                // the pieces looking for the Path key.
                                if (configItem != null)
                                {
                                    // A null result means the line has no key=value form.
                                    var pieces = PELRENIX.STB.Utilities.StringHelper.SplitOnEquals(line);
                                    if (pieces == null)
                                    {
                                        string mesg = FormatContentErrorMsg(line, filePath);
                                        reportContentError(mesg);
                                        // The whole current section is dropped, and the lines
                                        // after it are skipped until the next header.
                                        configItem = null;
                                    }
                                    else
                                    {
                                        UpdateConfigItem(pieces, configItem, pathKeyword);
                                    }
                                }
                                else if (TraceLogEx.traceSwitch.TraceVerbose)
                                    TraceLogEx.Write("SimContentConfigFile.Read: Skipping {0} as it is not part of a valid section.", line);
                                break;

                            default:
                                // Reached only if the enum gains a value; it is wrapped by the
                                // catch below.
                                throw new InvalidOperationException("Group Delimiter Status is unknown at line '" + line + "' in file " + filePath);
                        }
                    }

                    line = file.ReadLine();
                }

                // The last section has no following header, so it is added here.
                if (configItem != null)
                {
                    AddToCollection(configItems, configItem, includeDisabledItems);
                }

            }
            catch (Exception e)
            {
                string msg = FormatConfigFileException(line, configItem, filePath);
                // Every failure, bool.Parse included, becomes InvalidDataException carrying the
                // line and the partial item. Items already added stay in the list.
                throw new InvalidDataException(msg, e);
            }
            finally
            {
                // Runs even when rethrowing, so the file handle is always released.
                if (file != null)
                    file.Close();
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("< PELRENIX.STB.SimObjects.SimContentConfigFile.Read()");
        }

        private void UpdateConfigItem(string[] tokens, SimContentConfigItem configItem, string pathKeyword)
        {
            // Keys are matched without case; values are kept as written.
            var tokenEx = tokens[0].ToUpper();
            switch (tokenEx)
            {
                case "TITLE":
                    // Quotes are not stripped from the title, only from the path.
                    configItem.title = tokens[1];
                    break;

                case "ACTIVE":
                    // Accepts only "true" or "false" in any case; anything else throws and aborts
                    // the whole file.
                    configItem.enabled = bool.Parse(tokens[1]);
                    break;

                default:
                    if (tokenEx == pathKeyword)
                        configItem.path = tokens[1].Trim(new char[] { '"' }).Trim();
                    break;
            }
        }

        private string FormatConfigFileException(string line, SimContentConfigItem configItem, string configFilePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("PELRENIX.STB.SimObjects.SimConfigConfigFile.Read(): An error occurred during simulator content file processing");
            if (line != null)
            {
                sb.Append(", line '");
                sb.Append(line);
                sb.Append("' from file '");
                sb.Append(configFilePath);
                sb.Append("'.  ");
            }
            else
                sb.Append(".  ");

            if (configItem != null)
            {
                sb.Append("The information collected at the time of the error is '");
                sb.Append(configItem);
                sb.Append("'.  ");
            }

            return sb.ToString();
        }

        private string FormatContentErrorMsg(string line, string configFilePath)
        {
            string type;
            // The match is case-sensitive, so "Add-ons.cfg" falls through to the generic label.
            if (configFilePath.EndsWith("add-ons.cfg")) type = "Add-on Library";
            else if (configFilePath.EndsWith("simobjects.cfg")) type = "SimObjects Library";
            else type = "Simulator Configuration File";
            string mesg = string.Format("Unable to analyze line '{0}' as it is not in 'keyword=value' format.  The error occurred in {1} '{2}'", line, type, configFilePath);
            return mesg;
        }

        /// <summary>
        /// Add the item to the specified collection according to the flag.
        /// </summary>
        protected void AddToCollection(System.Collections.Generic.List<SimContentConfigItem> configItems, SimContentConfigItem configItem, bool includeDisabledItems)
        {
            // A section with no ACTIVE key keeps enabled false (the one-argument constructor never
            // sets it), so it is dropped unless disabled items are wanted.
            if (!configItem.enabled && !includeDisabledItems)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("SimContentConfigFile.AddToCollection Item {0} is not added as it is disabled.", configItem);
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("SimContentConfigFile.AddToCollection Adding item {0}.", configItem);
            configItems.Add(configItem);
        }

        /// <summary>
        /// Various ways to tell that this particular line in the
        /// configuration file is the start of a group of information
        /// </summary>
        public enum GroupDelimiterType
        {
            StartOfUsableGroup = 0,
            StartofUnusableGroup = 1,
            NotAGroupDelimiter = 2
        }
    } // End of SimContentConfigFile class
} // End of PELRENIX.Simulator.Objects namespace
