namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// What differs between the Prepar3D versions: the install-path registry keys, the token in
    /// the version's folder names and the command that starts the simulator.
    /// </summary>
    public interface IP3DSimUtils
    {
        /// <summary>
        /// Null for the versions that have no 32-bit key.
        /// </summary>
        string Get32BitInstallPathKey();
        string Get64BitInstallPathKey();
        /// <summary>
        /// For example "Prepar3D V5".
        /// </summary>
        string GetSimSpecificFileToken();
        string MakeP3dCommand();
    }
}
