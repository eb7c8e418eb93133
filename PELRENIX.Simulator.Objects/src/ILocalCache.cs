/*
 * Writes one cached object to a backing store under a string key.
 */
namespace PELRENIX.Simulator.Objects
{
    internal interface ILocalCache
    {
        void WriteToBackingStore(string key, object cacheMember);
    }
}
