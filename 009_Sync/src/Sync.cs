/*
 * Declares the contract for a sync client that connects, fetches a manifest and device settings,
 * syncs, uploads, downloads, verifies and moves items, plus a sync stage enum and a width/height
 * pair.
 */
using System;
using System.Threading.Tasks;

public interface ISyncClient
{
    bool TryConnect(bool force = false);
    Task<ServiceResult<string>> DownloadManifestAsync(string host, string user, string password);
    Task<ServiceResult<SyncSettings>> GetDeviceInfoAsync(string host, string user, string password);
    Task<bool> SyncAllAsync(IProgress<string> progress = null);
    Task<bool> UploadItemAsync(LocationDetails item, IProgress<string> progress = null);
    Task<bool> DownloadItemAsync(Location location, IProgress<string> progress = null);
    Task<bool> VerifyAsync();
    bool IsCached(Location location);
    Task<ServiceResult<LocationDetails>> MoveItemAsync(LocationDetails item, string destination);
    SyncSettings Session { get; }
}

/// <summary>
/// Each value is explicit, so reordering the members leaves their numbers unchanged.
/// </summary>
public enum SyncStage : int
{
    Pending = 0,
    Downloading = 1,
    Uploading = 2,
    Completed = 3,
}

/// <summary>
/// As a struct, assigning it copies both fields.
/// </summary>
internal struct ImageSize
{
    public int Width;
    public int Height;
}
