/*
 * Opens and closes an embedded cache and reads serialised object bytes by backing-store index.
 */
namespace PELRENIX.Simulator.Objects
{
    public interface IEmbeddedCacheAgent
    {
        void OpenCache();
        void CloseCache();
        bool isOpen();

        byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index);
    }
}
