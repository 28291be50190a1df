using System;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.Data.Services;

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
    /// isTest defaults to false.
    /// </summary>
    bool Reset(bool isTest = false);
    Task<PersistenceResult<string>> RegisterDevice(string key, string publicKey, string url);
    Task<PersistenceResult<User>> SignIn(string key, string publicKey, string url);

    // Locations
    Task<bool> SyncLocations(IProgress<string> progress = null);
    Task<bool> UploadMetaData(LocationMetaData locationMetaData, IProgress<string> progress = null);
    Task<bool> UploadLocation(Location location, IProgress<string> progress = null);
    Task<bool> FlushPendingChanges();

    bool RemoveLocation(Location location);
    /// <summary>
    /// triggeringOperation names the operation that caused this update.
    /// </summary>
    Task<PersistenceResult<LocationMetaData>> UpdateMetaData(LocationMetaData locationMetaData, string triggeringOperation);
}
