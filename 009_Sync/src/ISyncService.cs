/*
 * Declares two contracts: one for values that can report expiry, and one for a sync service that
 * registers devices, signs users in, and uploads, syncs or removes locations and their metadata.
 */
using System;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// GetExpiryDate returns a nullable date, so an implementing type may have no expiry date.
/// </summary>
public interface IExpirable
{
    bool IsExpired();
    DateTime? GetExpiryDate();
}


public interface ISyncService
{
    // User
    User CurrentUser { get; }
    /// <summary>
    /// forceCheck defaults to false.
    /// </summary>
    bool Reset(bool forceCheck = false);
    Task<PersistenceResult<string>> RegisterDevice(string name, string email, string password);
    Task<PersistenceResult<User>> SignIn(string userName, string password, string appVersion);

    // Locations
    Task<bool> SyncLocations(IProgress<string> progress = null);
    /// <summary>
    /// Progress is optional and defaults to null, so callers may skip progress reporting.
    /// </summary>
    Task<bool> UploadMetaData(LocationMetaData locationMetaData, IProgress<string> progress = null);
    Task<bool> UploadLocation(Location location, IProgress<string> progress = null);
    Task<bool> FlushPendingChanges();

    /// <summary>
    /// Unlike the upload and sync calls, removal returns a plain bool, not a task.
    /// </summary>
    bool RemoveLocation(Location location);
    /// <summary>
    /// email is the address the location is shared with.
    /// </summary>
    Task<PersistenceResult<LocationMetaData>> UpdateMetaData(LocationMetaData locationMetaData, string email);
}
