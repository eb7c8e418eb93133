namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// The result of VRMF.Compare(versionA, versionB).
    /// </summary>
    public enum VersionComparison { AisGreaterThanB, BisGreaterThanA, AisEqualToB };
}
