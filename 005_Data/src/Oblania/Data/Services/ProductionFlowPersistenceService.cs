/*
 * Implements the persistence interface without storing or reading anything: each method returns an
 * already-completed task whose result reports Successful, echoing back any entity it was given.
 */
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services.Interfaces;

namespace Oblania.Data.Services
{
    public class ProductionFlowPersistenceService : IPersistenceService
    {
        public Task<PersistenceResult<Location>> SaveLocationAsync(Location location, bool updateTimestamp = true)
        {
            return Task.FromResult(new PersistenceResult<Location>(location, PersistenceStatus.Successful, PersistenceAction.Save));
        }

        public Task<PersistenceResult<User>> SaveUserAsync(User user)
        {
            return Task.FromResult(new PersistenceResult<User>(user, PersistenceStatus.Successful, PersistenceAction.Save));
        }

        public Task<PersistenceResult<User>> LoadCurrentUserAsync()
        {
            // Reports success with a null item, so callers see a successful query that found no
            // current user.
            return Task.FromResult(new PersistenceResult<User>(null, PersistenceStatus.Successful, PersistenceAction.Query));
        }
    }
}
