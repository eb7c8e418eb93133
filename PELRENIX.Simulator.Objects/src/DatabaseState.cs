/*
 * Three states a database can be in: read-only, write-only or empty.
 */
namespace PELRENIX.Simulator.Objects
{
    internal enum DatabaseState
    {
        ReadOnly,
        WriteOnly,
        Empty
    }
}
