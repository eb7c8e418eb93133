/*
 * Cache that opens, closes, clears, and returns serialised object bytes for a backing-store index.
 */
namespace PELRENIX.Simulator.Objects
{
    public interface ICache
    {
        void OpenCache();
        void CloseCache();
        void ClearCache();
        bool isOpen();

        byte[] GetSerialisedObject(ref Cache.BACKING_STORE_INDEX index);
    }
}
