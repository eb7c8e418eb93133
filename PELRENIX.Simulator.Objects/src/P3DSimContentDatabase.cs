/*
 * Gathers the content configuration of a Prepar3D install into two lists, one for SimObjects and
 * one for scenery, all within the constructor. The add-ons database fills both lists. Then the
 * default SimObjects config file adds to the SimObjects list, and the scenery library config file
 * adds to the scenery list. Each source comes from a factory and gets the same error callback, and
 * the two getters return the lists.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using static PELRENIX.Simulator.Objects.CompilationManager;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Represents all simulator data items accessible by Content Manager for a Prepar3D simulator instance.
    /// This table is inclusive of the add-ons, default SimObjects and scenery library configuration files.
    /// </summary>
    internal class P3DSimContentDatabase : ISimContentDatabase
    {
        /// <summary>
        /// Filled only by the constructor and returned by reference from GetSimObjectConfigs, so
        /// changes made by callers show up here.
        /// </summary>
        List<SimContentConfigItem> _simObjectConfigs = new List<SimContentConfigItem>();
        List<SimContentConfigItem> _sceneryConfigs = new List<SimContentConfigItem>();

        /// <summary>
        /// Always throws, so an instance can only be made with an error callback.
        /// </summary>
        public P3DSimContentDatabase()
        {
            throw new NotImplementedException("PELRENIX.Simulator.Objects.P3DSimContentDatabase Internal Error: Cannot invoke parameterless constructor.");
        }

        public P3DSimContentDatabase(StringEventHandler reportContentError)
        {
            // Load all configuration settings available
            IAddOnsDatabase addOnsDatabase = AddonsDatabaseFactory.Vend();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> PELRENIX.Simulator.Objects.SimContentDatabase.P3DSimContentDatabase.ctor: AddonsDatabaseFactory vended {0}", addOnsDatabase);
            addOnsDatabase.GetConfigs(_simObjectConfigs, _sceneryConfigs, false, reportContentError);

            IDefaultSimObjectsConfigFile defaultSimObjectsConfigFile = DefaultSimObjectsConfigFileFactory.Vend();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimContentDatabase.P3DSimContentDatabase: DefaultSimObjectsConfigFileFactory vended {0}", defaultSimObjectsConfigFile);
            defaultSimObjectsConfigFile.Read(_simObjectConfigs, false, reportContentError);

            // The scenery reader reports lines not in keyword=value form through this callback,
            // but rethrows other read failures as InvalidDataException, which escapes from this
            // constructor.
            ISceneryLibConfigFile sceneryLibraryConfigFile = SceneryLibConfigFactory.Vend(reportContentError);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimContentDatabase.P3DSimContentDatabaset: DefaultCeneryLibraryFactory vended {0}", sceneryLibraryConfigFile);
            // The false argument asks for enabled scenery areas only, and they are appended after
            // whatever the add-ons database put in the list.
            sceneryLibraryConfigFile.Read(_sceneryConfigs, false);

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                foreach (SimContentConfigItem simObjectConfig in _simObjectConfigs)
                {
                    TraceLogEx.Write("P3DSimContentDatabase.ctor: Acquired SimContent SIMOBJECT " + simObjectConfig.ToString());
                }
                foreach (SimContentConfigItem sceneryConfig in _sceneryConfigs)
                {
                    TraceLogEx.Write("P3DSimContentDatabase.ctor: Acquired SimContent SCENERY " + sceneryConfig.ToString());
                }
                TraceLogEx.Write("< PELRENIX.Simulator.Objects.SimContentDatabase.P3DSimContentDatabase.ctor");
            }
        }
        public List<SimContentConfigItem> GetSceneryConfigs()
        {
            return _sceneryConfigs;
        }

        public List<SimContentConfigItem> GetSimObjectConfigs()
        {
            return _simObjectConfigs;
        }
    }
}
