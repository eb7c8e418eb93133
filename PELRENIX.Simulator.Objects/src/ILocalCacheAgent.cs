/*
 * Controls a writable backing store: open, close with optional error suppression, and delete.
 */
namespace PELRENIX.Simulator.Objects
{
    public interface ILocalCacheAgent
    {
        void OpenBackingStoreForWriting();
        void CloseBackingStoreForWriting(bool ignoreErrors);
        void DeleteBackingStore();
    }
}
