using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.Simulator.Objects;
using static PELRENIX.STB.Deployer.DeployableObjects;


namespace PELRENIX.STB.Deployer
{
    /// <summary>
    /// Deploys the global entry into the simconnect server configuration file handled by
    /// SimConnectServerConfig, and refuses removal because other add-ons may rely on that entry.
    /// </summary>
    public class SimConnectServerDeployer : SimConnectServerConfig, IDeployableObjects
    {

        public SimConnectServerDeployer()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnectServerDeployer.ctor()");
        }

        /// <summary>
        /// Constructs the object from the parts a filepath just to assist testing.
        /// </summary>
        public SimConnectServerDeployer(string folder, string file):base(folder, file)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnectServerDeployer.ctor() for unit test.");
        }

        
        // Null if the test passed (I did it this way rather than throw exceptions), otherwise an error string is returned.
        public static string UnitTest()
        {
            SimConnectServerDeployer mySimConnectServerDeployer;
            string errorMsg;

            // A folder and file that do not exist must never report as deployed, because
            // IsDeployed checks FileExists before it tries to load anything.
            mySimConnectServerDeployer = new SimConnectServerDeployer("rubbish", "and some more");
            if (mySimConnectServerDeployer.IsDeployed()) return "SimConnectServerDeployer.UnitTest(): Failed on a non existant XML file representing a deployed state.";

            // Set the path for the testing of the IsDeployed method.
            string configFolder = @"..\..\..\..\..\DeployableObjects\DeployableObjects\Test Files\";

            // Testcase;
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.NoGlobal.xml");
            if (mySimConnectServerDeployer.IsDeployed()) return "SimConnectServerDeployer.UnitTest(): Failed on an XML file without a global configuration representing a deployed state.";

            // Testcase;
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.Deployed.xml");
            if (!mySimConnectServerDeployer.IsDeployed()) return "SimConnectServerDeployer.UnitTest(): Failed on an XML file with a global configuration not representing a deployed state.";


            // Testcase;
            // Typical setup tests for IsDeployable.
            errorMsg = null;
            mySimConnectServerDeployer = new SimConnectServerDeployer("rubbish", "and some more");
            if (mySimConnectServerDeployer.IsDeployable(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting as deployable.";
            // The message is only checked with StartsWith because the folder name is formatted
            // into the middle of the text.
            if (!errorMsg.StartsWith("Unable to determine or locate the folder"))
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting unexpected error msg " + errorMsg;

            
            // Testcase;
            errorMsg = null;
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "rubbish");
            // A missing file inside an existing folder counts as deployable, because Deploy then
            // creates the file from defaults.
            if (!mySimConnectServerDeployer.IsDeployable(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on non-existant file reporting as not deployable.";
            if (errorMsg!=null) return "SimConnectServerDeployer.UnitTest(): Failed on non-existant file reporting unexpected isDeployable error msg " + errorMsg;

            
            // Testcase;
            // Test no damage to existing file, already has global configuration.
            errorMsg = null;  // Reset
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.Deployed.xml");
            // IsDeployable itself only checks the folder, so this case and the next one expect a
            // refusal and a message that IsDeployable does not return.
            if (mySimConnectServerDeployer.IsDeployable(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting as deployable.";
            if (errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting unexpected isDeployable error msg " + errorMsg;

            
            // Testcase;
            errorMsg = null;
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.NoGlobal.xml");
            if (!mySimConnectServerDeployer.IsDeployable(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on XML file without a global configuration reporting as not deployable.";
            if (errorMsg != null)
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file without a global configuration reporting unexpected isDeployable error msg " + errorMsg;

            
            // -------------------------------------------------------------------------------------------------------------------------

            // Testcase;
            errorMsg = null;
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.Deployed.xml");
            if (mySimConnectServerDeployer.Deploy(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on existing XML file with global configuration reporting successful deployment.";
            if (errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
                return "SimConnectServerDeployer.UnitTest(): Failed on existing XML file with global configuration reporting unexpected Deploy error msg " + errorMsg;

            // Testcase;
            errorMsg = null;
            mySimConnectServerDeployer = new SimConnectServerDeployer("rubbish", "and some more");
            if (mySimConnectServerDeployer.Deploy(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting as successful deployment.";
            if (!errorMsg.StartsWith("Unable to determine or locate the folder"))
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existant containing folder reporting unexpected Deploy error msg " + errorMsg;

            // Testcase;
            errorMsg = null;
            // The output file is deleted first so that Deploy goes down the create-from-defaults
            // branch on every run.
            string curFile = configFolder + "\\New.SimConnect.Deployed.xml";
            if (File.Exists(curFile))
                File.Delete(curFile);
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "New.SimConnect.Deployed.xml");
            if (!mySimConnectServerDeployer.Deploy(ref errorMsg))
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existing XML file reporting deployment failure.";
            if (errorMsg != null)
                return "SimConnectServerDeployer.UnitTest(): Failed on non-existing XML file reporting unexpected Deploy error msg " + errorMsg;
            if (!mySimConnectServerDeployer.IsDeployed())
                return "SimConnectServerDeployer.UnitTest(): Deployment of default XML file successful, however it does not report as IsDeployed()";

            // Testcase;
            errorMsg = null;
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.Corrupt.xml");
            if (mySimConnectServerDeployer.Deploy(ref errorMsg))
                return "SimConnectServerDeployer.UnitTest(): Failed on corrupt XML reporting as successful deployment.";
            // This expected text is the XmlException message that the framework produces for this
            // test file, so it changes if the file or the framework wording changes.
            if (!errorMsg.StartsWith("System.Xml.XmlException: The 'SimConnect.Comm' start tag on line 6 does not match the end tag of 'SimBase.Document'. Line 15, position 3."))
                return "SimConnectServerDeployer.UnitTest(): Failed on corrupt XML reporting unexpected Deploy error msg " + errorMsg;


            // Testcase;
            // Test no damage to existing file, already has global configuration.
            errorMsg = null;  // Reset
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "SimConnect.Deployed.xml");
            if (mySimConnectServerDeployer.Deploy(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting as successfully deployed.";
            if (errorMsg != "The Simconnect server configuration file simconnect.xml is already deployed and contains a global configuration entry.")
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file with global configuration reporting unexpected deploy error msg " + errorMsg;

            
            // Testcase;
            errorMsg = null;
            string existingFile = configFolder + "\\SimConnect.NoGlobal.xml";
            string workingCopy = configFolder + "\\New.SimConnect.NoGlobal.xml";
            // The deploy is run on a copy, so the NoGlobal test file stays without a global entry
            // and the earlier cases keep passing on the next run.
            File.Copy(existingFile, workingCopy, true);
            mySimConnectServerDeployer = new SimConnectServerDeployer(configFolder, "New.SimConnect.NoGlobal.xml");

            if (!mySimConnectServerDeployer.Deploy(ref errorMsg)) return "SimConnectServerDeployer.UnitTest(): Failed on XML file without global reporting deployment failure.";
            if (errorMsg != null)
                return "SimConnectServerDeployer.UnitTest(): Failed on XML file without global reporting unexpected Deploy error msg " + errorMsg;
            if (!mySimConnectServerDeployer.IsDeployed())
                return "SimConnectServerDeployer.UnitTest(): Deployment to XML file without global successful, however it does not report as IsDeployed()";


            // Null means every case passed, and the first failure returns its own message.
            return null;
        }


        #region IDeployableObjects

        //
        // current, incorrect, unknown
        public Tristate IsCorrectVersion()
        {
            // We can't verify whether the deployed item is at the corrrect version due to the version handling at the time of writing
            // STB doesn't yet have a versioning of deployed components, therefore supporting differet versions of components.
            // It would require a version tag to be added in all of the deploy files, STB code, whenever the deployment file is changed.

            return Tristate.Unknown;  
        }

        // I've made the decsion that all the same facilities that can be unit tested will be tested in the unit test extensively, including IsDeployed.
        public bool IsDeployed()
        {
            // IDeployable interface func.

            // The file doesn't exist, it cannot be deployed.
            if (!FileExists())
                return false;

            // Any load failure, including corrupt XML, is reported as not deployed and the error
            // text is discarded.
            string errorMsg = null;
            if (Load(ref errorMsg))
                return ContainsGlobal();
            else
                return false;
        }
        
        //
        // Returns false if deployment is not possible and returns a message indicating the reason, otherwise returns true. 
        //
        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectServerDeployer.IsDeployable()");

            // Only the folder is checked here; a missing file is still deployable.
            if ( !FolderExists() )
            {
                errorMsg = string.Format("Unable to determine or locate the folder\n\n'{0}'\n\nrequired to contain the simconnect server configuration file '{1}'.", _configFolder, "simconnect.xml");
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.IsDeployable() False, {0}", errorMsg);
                return false;
            }

            errorMsg = null;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.IsDeployable() True.");
            return true;
        }


        //
        // Returns false if deployment was not possible, with the reason in errorMsg.
        //
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectServerDeployer.Deploy()");

            // Initial check
            if (IsDeployed())
            {
                errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed and contains a global configuration entry.", "simconnect.xml");
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Already deployed.");
                return false;
            }

            // Confirm suitable state for deployment.
            if ( !IsDeployable(ref errorMsg) )
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() UnDeployable.");
                return false;
            }

            // Attempt deployment
            try
            {
                // Create a new default file if it doesn't exist.
                if (!FileExists() )
                {
                    // A new file is created from defaults and returned straight away, so AddGlobal
                    // and Save are never called on that path.
                    CreateDefaults();
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Deployed from default file.");
                    return true;
                }

                // Load the contents into the private XML Doc which will be used for further manipulations down to saving.
                if ( !Load(ref errorMsg) )
                {
                    // Load() sets errorMsg itself on failure.
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Unable to load.");
                    return false;
                }

                // Add global configuration (also performs a smell test to ensure it doesn't already exist, which earlier tests covers.
                if (!AddGlobal())
                {
                    // AddGlobal returns false when a global entry is already present, which
                    // IsDeployed should already have caught.
                    errorMsg = string.Format("The Simconnect server configuration file {0} is already deployed.", "simconnect.xml");
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Already deployed.");
                    return false;
                }

                // Save the changed to the file system.
                if ( !Save() )
                {
                    errorMsg = string.Format("The Simconnect server configuration file {0} could not be saved.", "simconnect.xml");
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Unable to save.");
                    return false;
                }
            }
            catch (Exception e)
            {
                // Exceptions such as XmlException end up in errorMsg as formatted text, and the
                // unit test matches on that text.
                errorMsg = ExceptionHandler.FormatException(e);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Failed: {0}", errorMsg);
                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectServerDeployer.Deploy() Deployed by adding global configuration.");
            return true;
        }

        public void Remove()
        {
            // IDeployableObjects interface func.
            throw new NotImplementedException("SimConnectServerDeployer.Remove()");
        }

        public bool requiresElevation()
        {
            // IDeployable interface func.
            return false;        // At the time of writing, the target PCs will all already have writable paths

        }

        public bool RemovalMayAffectOthers()
        {
            // Removing the global entry could affect other SimConnect clients, so isRemovable
            // always returns false.
            return true;
        }

        public bool isRemovable(ref string errorMsg)
        {
            errorMsg = "Other add-ons may depend on the SimConnect server configuration, and removing it may disrupt those applications.";
            return false;
        }

        #endregion

    }
}
