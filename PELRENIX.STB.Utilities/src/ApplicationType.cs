namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// The STB family programs. TrafficBoard is first, so default(ApplicationType) is the client.
    /// </summary>
    public enum ApplicationType
    {
        /// <summary>The client (traffic board).</summary>
        TrafficBoard,
        /// <summary>The data server.</summary>
        StbDataServer,
        /// <summary>Neither program could be recognised.</summary>
        IsUnknown
    };
}
