/*
 * Contract for deployable items: state, version, elevation and removal queries, plus Deploy and
 * Remove, with failures reported through a ref string.
 */
namespace PELRENIX.STB.Deployer
{
    public interface IDeployableObjects
    {
        bool IsDeployed();

        bool IsDeployable(ref string errorMsg);

        bool Deploy(ref string errorMsg);

        bool isRemovable(ref string errorMsg);

        void Remove();

        bool requiresElevation();

        DeployableObjects.Tristate IsCorrectVersion();

        bool RemovalMayAffectOthers();
    }
}
