/*
 * Console entry point that reads key=value command-line arguments, records which of the UT2, STB
 * and STB-DS executable configuration files to change, and applies the changes through the
 * matching config-file classes. Parsing only fills local values and flags, and the actions run
 * after every argument is read, in the fixed order UT2 reset, UT2 update, STB update, STB-DS
 * update. Any exception from parsing or updating is reported to the console and trace log, and the
 * window then waits for a key and pauses four seconds before exiting.
 */
using System;
using System.IO;
using PELRENIX.STB.ExeConfigurator;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.StandaloneExeConfigurator
{
    public class StbUacConfigurator
    {
        /// <summary>
        /// Argument keywords, each matched exactly and case-sensitively against the text before the
        /// first '=' of an argument.
        /// </summary>
        public const string UT2_HOT_KEY_KEY = "ut2HotKey";
        public const string STB_HOST_KEY = "stbHost";
        public const string UT2_PORT_KEY = "ut2Port";
        public const string STBDS_HOST_KEY = "stbDsHost";
        public const string STBDS_PORT_KEY = "stbDsPort";
        public const string UT2_REMOVE = "UT2_Remove";

        /// <summary>
        /// ConfigFile takes one of the three values below on its right-hand side to select a file
        /// to update, and it may be repeated to select several.
        /// </summary>
        public const string CONFIG_FILE_KEY = "ConfigFile";
        public const string UT2_EXE_CONFIG_VALUE = "Ut2ExeConfig";
        public const string STBDS_EXE_CONFIG_VALUE = "StbDsExeConfig";
        public const string STB_EXE_CONFIG_VALUE = "StbExeConfig";

        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("No Arguments.");
                // Keeps the message on screen for two seconds before the process exits.
                System.Threading.Thread.Sleep(2000);
            }
            else
            {
                try
                {
                    string ut2HotKey = null;
                    string stbHost = null;
                    // -1 marks a port that was not supplied, and it is passed unchanged to Update
                    // when no ut2Port or stbDsPort argument appears.
                    int ut2Port = -1;

                    string stbDsHost = null;
                    int stbDsPort = -1;

                    // Because the flags are only set while parsing, each action runs at most once
                    // after all arguments are read, whatever their order; for example, stbHost may
                    // come after ConfigFile=Ut2ExeConfig.
                    bool ut2NeedsUpdate = false;
                    bool stbDsNeedsUpdate = false;
                    bool stbNeedsUpdate = false;
                    bool ut2NeedsReset = false;

                    foreach (string arg in args)
                    {
                        // Only pv[0] and pv[1] are read, so any text after a second '=' is
                        // dropped. For keys other than UT2_Remove, an argument with no '=' makes
                        // pv[1] throw IndexOutOfRangeException, which the catch block reports.
                        string[] pv = arg.Split('=');
                        switch (pv[0])
                        {
                            case UT2_HOT_KEY_KEY:
                                ut2HotKey = pv[1];
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Setting ut2HotKey {0}", ut2HotKey);
                                break;
                            case STB_HOST_KEY:
                                stbHost = pv[1];
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Setting stbHost {0}", stbHost);
                                break;
                            case UT2_PORT_KEY:
                                // Convert.ToInt32 throws FormatException on non-numeric text,
                                // which stops processing before any file is changed.
                                ut2Port = Convert.ToInt32(pv[1]);
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Setting ut2Port {0}", ut2Port);
                                break;
                            case UT2_REMOVE:
                                ut2NeedsReset = true;
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Setting ut2Hotkey, ut2Port and stbHost to UT2 factory values.");
                                break;
                            case STBDS_HOST_KEY:
                                stbDsHost = pv[1];
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Setting stbDsHost {0}", stbDsHost);
                                break;
                            case STBDS_PORT_KEY:
                                stbDsPort = Convert.ToInt32(pv[1]);
                                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Setting stbDsPort {0}", stbDsPort);
                                break;
                            case CONFIG_FILE_KEY:
                                switch (pv[1])
                                {
                                    case UT2_EXE_CONFIG_VALUE:
                                        ut2NeedsUpdate = true;
                                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Will update UT2");
                                        break;
                                    case STBDS_EXE_CONFIG_VALUE:
                                        stbDsNeedsUpdate = true;
                                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Will update STB-DS");
                                        break;
                                    case STB_EXE_CONFIG_VALUE:
                                        stbNeedsUpdate = true;
                                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Will update STB");
                                        break;
                                    default:
                                        WriteMessage("Error, unrecognised Config File Type " + pv[1]);
                                        break;
                                }
                                break;
                            default:
                                // Unknown keywords are reported, but the remaining arguments are
                                // still parsed.
                                WriteMessage("Error, unrecognised keyword " + pv[0]);
                                break;
                        }
                    }

                    // The reset runs before the update, so when both UT2_Remove and
                    // ConfigFile=Ut2ExeConfig are given, the update is applied after the reset.
                    if (ut2NeedsReset)
                    {
                        Console.WriteLine(string.Format("Resetting UT2 Configuration to factory values."));
                        var ut2ConfigFile = new Ut2ExeConfigFile();
                        ut2ConfigFile.Reset();
                    }

                    if (ut2NeedsUpdate)
                    {
                        Console.WriteLine(string.Format("Updating UT2 Configuration: HotKey:{0}, STB Host:{1}, STB-UT2 Port:{2}", ut2HotKey, stbHost, ut2Port));
                        var ut2ConfigFile = new Ut2ExeConfigFile();
                        ut2ConfigFile.Update(ut2HotKey, stbHost, ut2Port);
                    }

                    if (stbNeedsUpdate)
                    {
                        Console.WriteLine(string.Format("Updating STB Configuration: STB-UT2 Port:{0}, STB-DS Host:{1}, STB-DS Port:{2}", ut2Port, stbDsHost, stbDsPort));
                        var stbConfigFile = new StbExeConfigFile();
                        stbConfigFile.Update(ut2Port, stbDsHost, stbDsPort);
                    }

                    if (stbDsNeedsUpdate)
                    {
                        Console.WriteLine(string.Format("Updating STB-DS Configuration: STB-DS Port:{0}", stbDsPort));
                        var stbDsConfigFile = new StbDsExeConfigFile();
                        stbDsConfigFile.Update(stbDsPort);
                    }

                }
                catch (Exception e)
                {
                    // ReadKey holds the window open until a key is pressed so the exception text
                    // can be read, and the finally block still runs afterwards.
                    WriteMessage(string.Format("An Exception Occurred:\n\n{0}", PELRENIX.STB.Utilities.ExceptionHandler.FormatException(e)));
                    Console.ReadKey();
                }
                finally
                {
                    // This runs on success and after an exception alike.
                    WriteMessage("Complete.  This window will close automatically in 4 seconds.");
                    System.Threading.Thread.Sleep(4000);
                }
            }
        }

        /// <summary>
        /// Writes the message to the console and, when verbose tracing is on, to the trace log with
        /// a class prefix.
        /// </summary>
        static void WriteMessage(string msg)
        {
            Console.WriteLine(msg);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbUacConfigurator: {0}", msg);
        }
    }
}
