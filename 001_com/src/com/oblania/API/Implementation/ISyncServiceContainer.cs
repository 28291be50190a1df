/*
 * Lets an object receive the sync service it should use.
 */
namespace com.oblania.API.Implementation
{
    internal interface ISyncServiceContainer
    {
        void SetSyncService(ISyncService svc);
    }
}
