/*
 * Builds the lists of scenery and SimObjects content folders declared by add-on packages.
 * GetConfigs gets the add-on library entries from the add-ons configuration reader vended by
 * AddonsConfigFilesFactory, skips disabled or pathless entries, and opens the Add-on.xml in each
 * library folder. ParseXmlEx gathers the package name and its AddOn.Component elements.
 * ParseXmlComponent turns each Scenery or SimObjects component into a SimContentConfigItem and
 * appends it to the caller's lists. A problem with one library is reported through the
 * reportContentError callback, and processing moves on to the next library.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator;
using PELRENIX.Simulator.Objects;


namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    ///  Derived from https://www.prepar3d.com/SDKv4/sdk/simulator_configuration/XML_Configuration/Add-ons_XML.html
    /// </summary>
    internal class P3DAddonsDatabase : IAddOnsDatabase
    {
        /// <summary>
        /// Manifest file name looked for directly inside each library folder; GetConfigs joins it
        /// to the entry's path, so 'C:\Addons\Foo' becomes 'C:\Addons\Foo\Add-on.xml'.
        /// </summary>
        protected const string AddonConfigFile = "Add-on.xml";

        /// <see cref="IAddOnsDatabase.GetConfigs(List{SimContentConfigItem}, List{SimContentConfigItem}, bool, CompilationManager.StringEventHandler)"/>
        public void GetConfigs(List<SimContentConfigItem> simObjectConfigs,
                               List<SimContentConfigItem> sceneryConfigs,
                               bool includeDisabledItems,
                               CompilationManager.StringEventHandler reportContentError)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3DAddonsDatabase.GetConfigs()");

            // Get a collection of simulator add-on configuration files
            IAddonsConfigFiles addOnConfigFiles = AddonsConfigFilesFactory.Vend();
            // Library entries go into a private list because they only point at folders. Only the
            // components parsed from their Add-on.xml files reach simObjectConfigs and
            // sceneryConfigs, and those lists are appended to, never cleared.
            var addOnItems = new List<SimContentConfigItem>();
            // Neither the factory's exception for an unrecognised simulator nor an
            // InvalidDataException thrown by Read is caught in this method, so either one ends the
            // whole call instead of being reported per library.
            addOnConfigFiles.Read(addOnItems, includeDisabledItems, reportContentError);

            // Process those files
            var count = addOnItems.Count;
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("P3DAddonsDatabase.GetConfigs() Found {0} simulator addon configuration files.", count);
            for (int i = 0; i < count; ++i)
            {
                SimContentConfigItem item = addOnItems[i];
                // Disabled entries are skipped here even when includeDisabledItems let Read return
                // them, so the flag changes what Read collects but not what gets parsed.
                if (!item.enabled)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.WriteWithThreadId("P3DAddonsDatabase.GetConfigs() Skipping {0} as it is disabled.", item);
                    continue;
                }
                // isValid only checks that path is not null, empty or white space. A failing entry
                // is reported with its text and the fixed reason, and it is skipped before
                // Path.Combine could receive a null path.
                if (!item.isValid())
                {
                    string mesg = string.Format("Configuration item '{0}' isn't valid: {1}", item, SimContentConfigItem.ValidationErrorReason);
                    reportContentError(mesg);
                    continue;
                }

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithThreadId("P3DAddonsDatabase.GetConfigs() Parsing {0}.", item);

                var configPath = Path.Combine(item.path, P3DAddonsDatabase.AddonConfigFile);
                // A library folder without Add-on.xml is reported, naming item.supplier (the
                // add-ons file that listed the library), and it produces no items.
                if (!File.Exists(configPath))
                {
                    string mesg = string.Format("Configuration file '{0}' defined in Add-on Library '{1}' cannot be found.", configPath, item.supplier); 
                    reportContentError(mesg);
                    continue;
                }

                // Any exception from loading or parsing one manifest is reported, and the loop
                // goes on to the next library. Items already added for earlier components of that
                // same manifest stay in the lists.
                try
                {
                    ParseXmlEx(configPath, simObjectConfigs, sceneryConfigs, reportContentError);
                }
                catch (Exception e)
                {
                    // The message carries the item's description (its title, if any, plus the
                    // add-ons file) and only the exception's message. The full exception goes to
                    // the trace when verbose tracing is on.
                    string mesg = string.Format("An exception occurred while processing Add-on configuration file '{0}', description '{1}'.  The exception is:\n{2})",
                                                configPath, item.MakeDescription(), e.Message);
                    reportContentError(mesg);

                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("FAddOnsDatabase.GetConfigs Exception: {0}", e);
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< PELRENIX.Simulator.Objects.AddonsDatabase.GetConfigs()");
        }

      
        /// <summary>
        /// Analyze the Add-on.xml file contents
        /// Expected file format P3Dv5 and later
        ///    <?xml version="1.0" encoding="utf-8"?>
        ///    <SimBase.Document Type="AddOn" version="5,0" ... >
        ///       <AddOn.Name>...</AddOn.Name>
        ///       <AddOn.Description>...</AddOn.Description>
        ///       <AddOn.Component>
        ///          <Category> ... </Category>
        ///          <Path>...</Path>
        ///       </AddOn.Component>
        ///    </SimBase.Document>
        /// </summary>
        private void ParseXmlEx(string configPath,
                                List<SimContentConfigItem> simObjectConfigs,
                                List<SimContentConfigItem> sceneryConfigs,
                                CompilationManager.StringEventHandler reportContentError)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXmlEx() ConfigPath:{0}", configPath);

            // Open the XML file
            XmlDocument doc = LoadXml (configPath);
            System.Xml.XmlElement root = doc.DocumentElement;

            // Extract the add-on file relevant information
            string libraryName = "Not Available";
            // Only direct children of the root element are examined, with names matched ignoring
            // case. Components are collected first and parsed after the loop, so each one gets the
            // package name even when AddOn.Name follows them. With several AddOn.Name elements the
            // last one with content wins; with none, the name stays 'Not Available'.
            var addonComponents = new List<XmlNode>();
            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Equals(node.Name, "AddOn.Name", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (node.FirstChild != null)
                        libraryName = node.FirstChild.Value.Trim();
                }
                else if (string.Equals(node.Name, "AddOn.Component", StringComparison.InvariantCultureIgnoreCase))
                {
                    addonComponents.Add(node);
                }
            }

            // Report each component back as separate SimContentConfigItem items so that the 
            // cache could report them individually if needing to
            foreach(var aComponent in addonComponents)
            {
                // Each component is handled on its own, so one package can add several items that
                // share the same title and supplier.
                ParseXmlComponent(libraryName, aComponent, configPath, simObjectConfigs, sceneryConfigs, reportContentError);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXmlEx()");
        }

        /// <summary>
        /// Reads one AddOn.Component element and appends at most one SimContentConfigItem. The
        /// item's supplier is the Add-on.xml path, its title is the package name, its entry is
        /// 'add-on.xml', and enabled is true from the constructor.
        /// </summary>
        private void ParseXmlComponent(string name,
                                       XmlNode componentNode,
                                       string configPath,
                                       List<SimContentConfigItem> simObjectConfigs,
                                       List<SimContentConfigItem> sceneryConfigs,
                                       CompilationManager.StringEventHandler reportContentError)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) 
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXmlComponent() Name: {0}, ConfigPath:{1}, Node:{2}", 
                                             name, configPath, componentNode);

            string category = null;
            string path     = null;

            // Get the add-on component relevant information
            foreach (XmlNode node in componentNode.ChildNodes)
            {
                // Category and Path are matched ignoring case among the component's direct
                // children, and their text is trimmed. If either appears more than once, the last
                // occurrence with content wins.
                if (string.Equals(node.Name, "Category", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (node.FirstChild != null)
                        category = node.FirstChild.Value.Trim();
                }
                else if (string.Equals(node.Name, "Path", StringComparison.InvariantCultureIgnoreCase))
                {
                    if (node.FirstChild != null)
                        path = node.FirstChild.Value.Trim();
                }
            }

            // Check the category and path values and create a config item for this add-on
            if (string.IsNullOrWhiteSpace(category))
            {
                // A blank or missing category is reported and the component is dropped; the path
                // check below is not reached.
                string mesg = string.Format("The XML Add-on configuration file:'{0}' has a missing category value for Add-On '{1}'.  As a result of this error, " +
                                            "some information may be missing from the STB airports database.",
                                            configPath, name);
                reportContentError(mesg);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXmlComponent() {0}", mesg);                
                return;
            }
            if (string.IsNullOrWhiteSpace(path))
            {
                // A blank or missing path likewise drops the component after it is reported.
                string mesg = string.Format("The XML Add-on configuration file:'{0}' has a missing path value for Add-On '{1}'.  As a result of this error, " +
                                            "some information may be missing from the STB airports database.",
                                            configPath, name);
                reportContentError(mesg);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("< PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXmlComponent() {0}", mesg);                
                return;
            }

            // Expand the add-on path if it is relative, some will also be completely abslute
            string absComponentFolderPath;
            // Rooted paths are used unchanged. Relative ones are joined to the folder holding
            // Add-on.xml, so configPath 'D:\Lib\Add-on.xml' with path 'Scenery\World' gives
            // 'D:\Lib\Scenery\World'. Path.Combine does not collapse '..', so '..\Shared' yields
            // 'D:\Lib\..\Shared'.
            if (Path.IsPathRooted(path)) 
                absComponentFolderPath = path;
            else
            {
                var configPathComponent = Path.GetDirectoryName(configPath);
                absComponentFolderPath = Path.Combine(configPathComponent, path);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3DAddonsDatabase.ParseXmlComponent() Expanding relative path '{0}' to absolute path '{1}'", path, configPathComponent);
            }

            // Create and report the configuration item for this add-on
            if (string.Equals(category, "Scenery", StringComparison.InvariantCultureIgnoreCase))
            {
                // Category matching ignores case, so 'scenery' and 'SCENERY' both land here. Any
                // category other than Scenery or SimObjects, such as 'Effects', only produces a
                // trace line and no item.
                var itemEx = new SimContentConfigItem(configPath, name, absComponentFolderPath);
                itemEx.entry = "add-on.xml";
                sceneryConfigs.Add(itemEx);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3DAddonsDatabase.ParseXmlComponent: Added to scenery collection: {0}", itemEx);
            }
            else if (string.Equals(category, "SimObjects", StringComparison.InvariantCultureIgnoreCase))
            {
                // Same item shape as the scenery branch, but appended to simObjectConfigs.
                var itemEx = new SimContentConfigItem(configPath, name, absComponentFolderPath);
                itemEx.entry = "add-on.xml";
                simObjectConfigs.Add(itemEx);
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("P3DAddonsDatabase.ParseXmlComponent: Added to scenery collection: {0}", itemEx);
            }
            else if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("P3DAddonsDatabase.ParseXmlComponent: Ignoring content type {0} in absComponentFolderPath {1} for addon {2}", category, absComponentFolderPath, name);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXmlComponent()");
        }

        private void ParseXml(string configPath, 
                              List<SimContentConfigItem> simObjectConfigs,
                              List<SimContentConfigItem> sceneryConfigs)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXml() ConfigPath:{0}", configPath);

            XmlDocument doc = LoadXml(configPath);

            System.Xml.XmlElement root = doc.DocumentElement;
            System.Xml.XmlNode name = root.SelectSingleNode("AddOn.Name");
            string libraryName = name.FirstChild.Value;
            System.Xml.XmlNode description = root.SelectSingleNode("AddOn.Description");
            string libraryDescription = description.FirstChild.Value;

            System.Xml.XmlNodeList components = root.SelectNodes("AddOn.Component");
            foreach (System.Xml.XmlNode element in components)
            {
                System.Xml.XmlNode categoryNode = element.SelectSingleNode("Category");
                string category = categoryNode.FirstChild.Value.Trim();

                System.Xml.XmlNode pathNode = element.SelectSingleNode("Path");
                string path = pathNode.FirstChild.Value.Trim();

                // Expand the add-on path if it is relative, some will also be completely abslute
                string absComponentFolderPath;
                if (path.Contains(":")) 
                    absComponentFolderPath = path;
                else
                {
                    var configPathComponent = Path.GetDirectoryName(configPath);
                    absComponentFolderPath = Path.Combine(configPathComponent, path);
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("P3DAddonsDatabase.ParseXml() Expanding relative path '{0}' to absolute path '{1}'", path, configPathComponent);
                }

                switch (category.ToUpper())
                {
                    case "SCENERY":
                        {
                        var itemEx = new SimContentConfigItem(configPath, libraryName, absComponentFolderPath);
                            sceneryConfigs.Add(itemEx);
                            if (TraceLogEx.traceSwitch.TraceVerbose)
                                TraceLogEx.Write("P3DAddonsDatabase.ParseXml: Added to scenery collection: {0}", itemEx);
                        }
                        break;

                    case "SIMOBJECTS":
                        {
                            var itemEx = new SimContentConfigItem(configPath, libraryName, absComponentFolderPath);
                            simObjectConfigs.Add(itemEx);
                            if (TraceLogEx.traceSwitch.TraceVerbose)
                                TraceLogEx.Write("P3DAddonsDatabase.ParseXml: Added to scenery collection: {0}", itemEx);
                        }
                        break;

                    default:
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("P3DAddonsDatabase.ParseXml: Ignoring content type {0} in absComponentFolderPath {1} for addon {2}",
                                             category, absComponentFolderPath, libraryName);
                        break;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< PELRENIX.Simulator.Objects.P3DAddonsDatabase.ParseXml()");
        }

        /// <summary>
        /// Loads the whole file into memory. XmlResolver is set to null before Load so the document
        /// does not resolve external resources referenced in the file, such as a DTD or external
        /// entities. Load throws for a missing file or malformed XML, and ParseXmlEx lets that
        /// propagate to the catch in GetConfigs.
        /// </summary>
        private XmlDocument LoadXml(string path)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithThreadId("> PELRENIX.Simulator.Objects.P3DAddonsDatabase.LoadXML() Loading {0}", path);

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< PELRENIX.Simulator.Objects.P3DAddonsDatabase.LoadXML()");

            return doc;
        }
    } // End Of Class
} // End of Namespace
