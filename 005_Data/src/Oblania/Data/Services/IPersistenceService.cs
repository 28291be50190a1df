/*
 * Declares the storage contract for locations, the current user, light content, firmware releases
 * and events, with results wrapped in PersistenceResult. Most operations are asynchronous. Event
 * creation returns void, and the JSON file helpers run synchronously. Three enums describe the
 * action attempted, the outcome status and the sync outcome.
 */
using Oblania.Data.Entities;
using System;
using System.Security;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Oblania.Data.Services
{
    public interface IPersistenceService
    {
        /*
         * Utility Methods
         */
        Endpoint ApiEndpoint { get; }
        string FirmwarePath { get; }
        string PublicContentPath { get; }
        string RootPath { get; }


        /*
         * Locations
         */

        Task<PersistenceResult<Location>> SaveLocationAsync(Location location, bool updateTimestamp = true);
        /// <summary>
        /// Each location comes back as metadata with its own result, so one bad entry can be
        /// reported without failing the whole list; LoadFullLocationAsync fetches the complete
        /// Location by id.
        /// </summary>
        Task<IEnumerable<PersistenceResult<LocationMetaData>>> LoadAllLocationsAsync();
        Task<PersistenceResult<Location>> LoadFullLocationAsync(Guid id);

        /*
         * User
         */
        
        Task<PersistenceResult<User>> SaveUserAsync(User user);
        Task<PersistenceResult<User>> LoadCurrentUserAsync();
        Task<PersistenceResult<User>> LogoutUserAsync();

        /*
         * Content
         */
        Task<PersistenceResult<LightContentCategory>> SavePublicContentAsync(LightContentCategory content);
        /// <summary>
        /// Public and private content share the LightContentCategory type but have separate save
        /// and load methods.
        /// </summary>
        Task<PersistenceResult<LightContentCategory>> SavePrivateContentAsync(LightContentCategory content);
        Task<IEnumerable<PersistenceResult<LightContentCategory>>> LoadPublicContentAsync();
        Task<IEnumerable<PersistenceResult<LightContentCategory>>> LoadPrivateContentAsync();

        /*
         * Firmware
         */
        Task<PersistenceResult<IEnumerable<FirmwareRelease>>> SaveFirmwareReleasesAsync(IEnumerable<FirmwareRelease> releases);
        /// <summary>
        /// Firmware releases travel as one collection inside a single result, unlike locations and
        /// content, which carry a result per item.
        /// </summary>
        Task<PersistenceResult<IEnumerable<FirmwareRelease>>> LoadFirmwareReleasesAsync();
        /// <summary>
        /// This returns a plain bool, so callers can check it before fetching an image and passing
        /// its bytes to SaveFirmwareImageAsync.
        /// </summary>
        Task<bool> FirmwareImageDownloadNeededAsync(FirmwareRelease release);
        Task<PersistenceResult<FirmwareRelease>> SaveFirmwareImageAsync(FirmwareRelease release, byte[] image);

        /*
         * Events
         */
        void CreateEvent(Event.EventTypes eventType, String data = "", LocationMetaData location = null, Device device = null);
        /// <summary>
        /// These event creators return void, so callers cannot await them or see whether storing
        /// worked; SaveEventAsync returns a result instead.
        /// </summary>
        void CreateExceptionEvent(KPLException exc, LocationMetaData location = null, Device device = null);
        void CreateExceptionEvent(Exception ex, LocationMetaData location = null, string additionalMessage = "", Device device = null);
        Task<IEnumerable<PersistenceResult<Event>>> LoadAllEventsAsync();
        Task<PersistenceResult<Event>> SaveEventAsync(Event evt);
        /// <summary>
        /// The result wraps a String rather than an entity.
        /// </summary>
        Task<PersistenceResult<String>> ClearAllEventsAsync();


        /// <summary>
        /// disableEncryption defaults to false, so encryption stays on unless callers pass true.
        /// </summary>
        PersistenceResult<T> SerializeToJsonFile<T>(string filePath, T obj, bool disableEncryption = false);
        PersistenceResult<T> DeserializeJsonFromFile<T>(string filePath, bool disableEncryption = false);
    }

    public enum PersistenceAction
    {
        Save,
        Query,
        SyncToServer,
        SyncFromServer,
        CreateAccount,
        Clear,
        Login,
        Logout,
        CopyFromTemplate,
        Share
    }

    /// <summary>
    /// Ok has the same value as Successful, so a check against either name matches the same
    /// results.
    /// </summary>
    public enum PersistenceStatus
    {
        Successful,
        NoSyncNeeded,
        SerializationError,
        FileIOError,
        EncrpytionError,
        SyncError,
        Error,
        // 007's ZigBee prompt: the firmware releases were loaded.
        Ok = Successful
    }

    public enum SyncStatus
    {
        Unknown,
        Success,
        Failure,
        PartialFailure
    }
}
