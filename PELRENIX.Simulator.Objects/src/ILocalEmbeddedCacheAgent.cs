/*
 * Writes a cached object to a backing store and returns its index.
 */
namespace PELRENIX.Simulator.Objects
{
    internal interface ILocalEmbeddedCacheAgent
    {
        Cache.BACKING_STORE_INDEX WriteToBackingStore(object cacheMember);
    }
}
