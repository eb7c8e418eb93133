using System;
using System.IO;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.ExeConfigurator;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Deployer
{
    // Implements IDeployableObjects for deployment of the ports and sim computer name to the STB App.config file
    public class StbExeConfigDeployer : StbExeConfigFile, IDeployableObjects
    {

        private string _requiredSimComputerName;
        /// <summary>
        /// A value of -1 means the port is not required; IsDeployed skips the check for that port.
        /// </summary>
        private int _requiredUt2Port = -1;
        private int _requriedStbdsPort = -1;

        // STB Client needs just needs to get/set the socket port used for repeating UT2 traffic
        public StbExeConfigDeployer(string simComputerName) 
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< StbExeConfigDeployer.ctor(): SimComputerName:{0}", simComputerName);
            // The name is lower-cased, so IsDeployed only matches a stored host that is already
            // lower case, because its comparison is case-sensitive.
            _requiredSimComputerName = simComputerName.ToLower();
        }

        // STB server being able to set all this stuff also
        public StbExeConfigDeployer(string simComputerName, int stbDsPort, int ut2Port) : this(simComputerName)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< StbExeConfigDeployer.ctor(): SimComputerName:{0}, stbds:{1}, ut2:{2}", simComputerName, stbDsPort, ut2Port);
            _requriedStbdsPort = stbDsPort;
            _requiredUt2Port = ut2Port;
        }

        #region IDeployableObjects

        //
        // current, incorrect, unknown
        public DeployableObjects.Tristate IsCorrectVersion()
        {
            // We can't verify whether the deployed item is at the corrrect version due to the version handling at the time of writing
            // STB doesn't yet have a versioning of deployed components, therefore supporting differet versions of components.
            // It would require a version tag to be added in all of the deploy files, STB code, whenever the deployment file is changed.

            return DeployableObjects.Tristate.Unknown;
        }

        // I've made the decsion that all the same facilities that can be unit tested will be tested in the unit test extensively, including IsDeployed.
        public bool IsDeployed()
        {
            // Load the settings into XML document
            base.Load();

            // Sim PC Name
            if (base.StbDataServerHost != _requiredSimComputerName)
                return false;

            // STB-DS Port
            if (_requriedStbdsPort != -1 && base.StbDataServerPort != _requriedStbdsPort)
                return false;

            // UT2 Port
            if (_requiredUt2Port != -1 && base.ut2TransmissionPort != _requiredUt2Port)
                return false;

            // All settings checked
            return true;
        }

        // Returns true if the configuration file exists, otherwise false with a message indicating the file is not found.
        public bool IsDeployable(ref string msg)
        {
            msg = null;

            // The configuration file is expected at the path from GetPath with ".config" added.
            string configfilepath = GetPath() + ".config";
            if ( File.Exists(configfilepath) )
                return true;

            msg = string.Format("Configuration file {0} cannot be found.", configfilepath);
            return false;
        }

        // oneoff configuration file - overwrite
        // Returns false if an error occurs and describes the error, otherwise whether the settings now report as deployed.
        public bool Deploy(ref string msg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbExeConfigDeployer.Deploy");

            // smell test - debugging aid
            base.Load();

            msg = null;

            // attempt the deployment
            try
            {
                // The -1 defaults are passed on unchanged when the single-argument constructor was
                // used.
                base.Update(_requiredUt2Port, _requiredSimComputerName, _requriedStbdsPort);
            }
            catch (Exception e)
            {
                msg = ExceptionHandler.FormatException(e);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigDeployer.Deploy Exception: {0}", msg);
                return false;
            }

            // confirm 
            bool isDeployed = IsDeployed();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbExeConfigDeployer.Deploy State: {0}", isDeployed.ToString());
            // Success means the settings read back and match after Update, not just that Update
            // did not throw.
            return isDeployed;
        }


        public bool requiresElevation()
        {
            // IDeployable interface func.
            return true;
        }


        /* Remove() - it doesn't make sense to remove this parameter file in the unit test scenario on PC, therefore it is left unimplemented to mean the configuration file
         * is not removed because the application is not supporting that activity.
         */
        [Obsolete("Not implemented, no alternative.")]
        public void Remove()
        {
            // This throws StbUserException rather than NotImplementedException; isRemovable
            // reports false so callers can avoid calling it.
            throw new PELRENIX.STB.Utilities.StbUserException("StbExeConfigDeployer.Remove() not implemented.");
        }


        public bool RemovalMayAffectOthers()
        {
            return false;
        }

        public bool isRemovable(ref string errorMsg)
        {
            errorMsg = "A removal facility has not been implemented for this feature.";
            return false;
        }

        #endregion

    }
}
