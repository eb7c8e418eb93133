/*
 * Placeholder deployer for the simulator configuration. IsDeployable always returns false with a
 * reason. Deploy, IsDeployed and Remove throw NotImplementedException, so callers must check
 * IsDeployable first and stop when it returns false.
 */
using System;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.Simulator.Objects;
using static PELRENIX.STB.Deployer.DeployableObjects;


namespace PELRENIX.STB.Deployer
{
    public class SimConfigurationDeployer : DeployableObjects, IDeployableObjects
    {

        #region IDeployableObjects

        public bool Deploy(ref string errorMsg)
        {
            throw new NotImplementedException();
        }

        public Tristate IsCorrectVersion()
        {
            return Tristate.Unknown;
        }

        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConfigurationDeployer.IsDeployable()");
            // The message is set before returning false so the caller can show the user why this
            // step is blocked.
            errorMsg = "This facility is currently unavailable due to limitations in Prepar3D V4";
            return false;
        }

        public bool IsDeployed()
        {
            throw new NotImplementedException();
        }

        public void Remove()
        {
            throw new NotImplementedException();
        }

        public bool requiresElevation()
        {
            // IDeployable interface func.
            return false;        // At the time of writing, the target PCs will all already have writable paths

        }

        /// <summary>
        /// This reports that removal may affect others, yet isRemovable below still allows it.
        /// </summary>
        public bool RemovalMayAffectOthers()
        {
            return true;
        }

        public bool isRemovable(ref string errorMsg)
        {
            errorMsg=null;
            return true;
        }
        #endregion
    }
}
