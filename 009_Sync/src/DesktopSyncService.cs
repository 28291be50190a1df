/*
 * Keeps locally persisted users, light content, locations, events and firmware releases in step
 * with a remote sync API, on top of an IPersistenceService. All public Task-returning entry points
 * except UpdateMetaData queue their work on one static single-thread scheduler, so those runs
 * execute one at a time across all instances. A full run first checks API availability through
 * Reset, then pulls and pushes each data kind, comparing UpdatedAt values against the user's
 * LastSync and saving per-location SyncStatus flags that steer later runs. The in-memory _user
 * supplies LastSync and the access token for the entity, desktop-info and share clients. LastSync
 * moves forward only in CompleteInitialSync, after a fully successful run. Failures are written to
 * persistence as SyncError events, and single-item failures also raise StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Oblania.Data;
using Oblania.Data.Entities;
using Oblania.Data.Extensions;
using Oblania.Data.Services;
using System.Threading.Tasks.Schedulers;
using System.Management;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;
using Microsoft.Win32;

/// <summary>
/// The sync service keeps the lights up to date with the server and persistence.
/// It also updates the server and persistence with any local changes to the lights.
/// </summary>
public class DesktopSyncService : ISyncService
{
    /// <summary>
    /// Eventhandler type called when a sync event occurs to update the views accordingly.
    /// </summary>
    /// <param name="status">The current status of the sync in a string format.</param>
    public event Action<string> StatusChanged;

    /// <summary>
    /// Used to set the taskscheduler to be a single thread scheduler.
    /// </summary>
    static readonly QueuedTaskScheduler _queue = new QueuedTaskScheduler(1);

    /// <summary>
    /// Cached result of the last availability check in Reset. It is read back only while
    /// _checkedAvailability is true and forceCheck is false.
    /// </summary>
    private bool _isAvailable;
    /// <summary>
    /// Set once Reset has finished a check, including one that found the API unavailable, so later
    /// calls skip the network until forceCheck is passed.
    /// </summary>
    private bool _checkedAvailability;

    /// <summary>
    /// Source of the user, locations, light content, events and firmware, and sink for the
    /// SyncError events. Its Async methods are consumed throughout by blocking on Result.
    /// </summary>
    private readonly IPersistenceService _persistenceService;
    /// <summary>
    /// Current user. Its LastSync is the change cutoff for every pull, and its AccessToken is read
    /// each time an entity, desktop-info or share client is built. A successful SignIn replaces it
    /// wholesale, so clients built afterwards use the new token.
    /// </summary>
    private User _user;

    /// <summary>
    /// Server endpoint passed to the auth, release, location, desktop-info and entity clients for
    /// the life of the instance.
    /// </summary>
    private readonly Endpoint _targetEndpoint;
    /// <summary>
    /// Selects which EntityStoreFactory provider GetApi&lt;T&gt; returns and which availability
    /// client GetApi returns.
    /// </summary>
    private readonly bool _useLocalServer;

    /// <summary>
    /// The current local persistence user.
    /// </summary>
    public User CurrentUser { get { return _user; } }

    /// <summary>
    /// Initializes a Sync object with the given parameters.
    /// </summary>
    /// <param name="persistenceService">Instance of the persistence layer from our BUILD project.</param>
    public DesktopSyncService(IPersistenceService persistenceService, Endpoint targetEndpoint = Endpoint.Test, bool useLocalServer = false)
    {
        _persistenceService = persistenceService;
        _targetEndpoint = targetEndpoint;
        // GetCurrentUser reads _persistenceService, so that assignment must stay above this call.
        // The call blocks the constructor until the stored user has loaded.
        _user = GetCurrentUser();
        _useLocalServer = useLocalServer;
    }

    /// <summary>
    /// Helper method to invoke the StatusChanged event, if attached.
    /// </summary>
    /// <param name="text">The sync status to be displayed on screen.</param>
    private void OnSyncStatusUpdated(string text)
    {
        // Copying the delegate to a local keeps the null check and the call on the same handler
        // list, even if a subscriber detaches in between.
        var handler = StatusChanged;
        if (handler != null)
            handler(text);
    }

    /// <summary>
    /// Builds the entity client for T with the token _user holds at call time. Each sync step
    /// therefore uses whichever user is current when that step starts.
    /// </summary>
    private SyncClient<T> GetApi<T>() where T : class, ISyncable
    {
        if (_useLocalServer)
        {
            return EntityStoreFactory.SynchronizerGetEntityProvider<T>(_targetEndpoint, _user.AccessToken);
        }
        else
        {
            return EntityStoreFactory.SyncSelectorGetEntityProvider<T>(_targetEndpoint, _user.AccessToken);
        }
    }
    /// <summary>
    /// Builds the client Reset uses for the availability probe and the server clock. The
    /// local-server variant is created without the endpoint.
    /// </summary>
    private IExpirable GetApi()
    {
        if (_useLocalServer)
        {
            return EntityStoreFactory.CreateServerTimeClient();
        }
        else
        {
            return EntityStoreFactory.CreateStatusClient(_targetEndpoint);
        }
    }

    /// <summary>
    /// Gathers screen size, OS caption, architecture, service pack, CPU manufacturer and CPU name,
    /// then uploads them. Each probe has its own try block, so a failing WMI or registry query
    /// leaves only its own fields unset and the upload still happens. The return value reflects
    /// only the upload.
    /// </summary>
    private bool DesktopInformationSync()
    {
        DesktopInformation desktopInformation = new DesktopInformation();
        // PrimaryMonitorSize is stored in its Size string form.
        desktopInformation.Resolution = System.Windows.Forms.SystemInformation.PrimaryMonitorSize.ToString();
        desktopInformation.IPAddress = "";

        ManagementObjectSearcher searcher;
        try
        {
            searcher = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
            // WMI may return more than one row. Each non-null property of a later row overwrites
            // the value from an earlier one.
            foreach (ManagementObject info in searcher.Get())
            {
                if (info["Caption"] != null)
                {
                    desktopInformation.OperatingSystem = info["Caption"].ToString();
                }
                if (info["OSArchitecture"] != null)
                {
                    desktopInformation.Architecture = info["OSArchitecture"].ToString();
                }
                if (info["CSDVersion"] != null)
                {
                    desktopInformation.ServicePack = info["CSDVersion"].ToString();
                }
            }
        }
        catch (Exception)
        {

        }
        try
        {
            searcher = new ManagementObjectSearcher("SELECT manufacturer FROM Win32_Processor");
            ManagementObjectCollection mObject = searcher.Get();
            // With several processor rows the last manufacturer wins. A null property throws, the
            // exception is swallowed, and whatever an earlier row set is kept.
            foreach (ManagementObject info in mObject)
            {
                desktopInformation.Manufacturer = info["manufacturer"].ToString();
            }
        }
        catch (Exception)
        {

        }
        try
        {
            // Only processor 0 is read, and the key is opened for reading. A missing key gives
            // null, which leaves Processor unset.
            RegistryKey PROCESSOR_IDENTIFIER = Registry.LocalMachine.OpenSubKey(
     "Hardware\\Description\\System\\CentralProcessor\\0", RegistryKeyPermissionCheck.ReadSubTree);

            if (PROCESSOR_IDENTIFIER != null)
            {
                if (PROCESSOR_IDENTIFIER.GetValue("ProcessorNameString") != null)
                {
                    desktopInformation.Processor = PROCESSOR_IDENTIFIER.GetValue("ProcessorNameString").ToString();
                }
            }
        }
        catch (Exception)
        {

        }

        return SendDesktopInformation(desktopInformation);
    }

    /// <summary>
    /// Upload failures never throw out of here. They are logged with the whole DesktopInformation
    /// serialised as JSON and returned as false, which makes the full run count as unsuccessful.
    /// </summary>
    private bool SendDesktopInformation(DesktopInformation desktopInformation)
    {
        try
        {
            DesktopInfoClient desktopApi = new DesktopInfoClient(_targetEndpoint, _user.AccessToken);
            desktopApi.UploadDesktopInfo(desktopInformation);
            return true;
        }
        catch (Exception e)
        {
            LogFailure("Syncing Desktop Information", Newtonsoft.Json.JsonConvert.SerializeObject(desktopInformation), PersistenceStatus.SyncError.ToString(), e.Message);
            return false;
        }
    }

    /// <summary>
    /// Falls back to a new unclaimed user when the load fails or yields null. Its LastSync of five
    /// years back makes the first GetChangedSince and firmware queries cover that whole window.
    /// </summary>
    private User GetCurrentUser()
    {
        User user = null;

        var userResult = _persistenceService.LoadCurrentUserAsync().Result;
        if (userResult.Status == PersistenceStatus.Successful)
        {
            user = userResult.Item;
        }
        if (user == null)
        {
            user = new User
            {
                LastSync = ServerTime.Now.AddYears(-5),
                IsClaimed = false
            };
        }
        return user;
    }

    private void LogFailure(string action, string items, string status, string error)
    {
        // Every sync failure ends as one SyncError event whose text packs the action, items,
        // status and error into a single string.
        _persistenceService.CreateEvent(Event.EventTypes.SyncError, $"Something went wrong during syncing... Action: {action}, Item(s): {items}, Status: {status}, Error: {error}");
    }

    /// <summary>
    /// The items text is the type name followed by each IdString with no separator. For example,
    /// Event with ids a1 and b2 gives Eventa1b2, and a null or empty list leaves only the type
    /// name. A null Error is written as NULL. Unlike LogResultFailure, this does not raise
    /// StatusChanged.
    /// </summary>
    private void LogResultFailures<T>(PersistenceResult<IEnumerable<T>> result) where T : class, ISyncable
    {
        if (result != null)
        {
            var items = result.Item;
            var itemlist = typeof(T).Name;
            if (items != null && items.Any())
            {
                foreach (T item in items)
                {
                    itemlist += item.IdString;
                }
            }
            var errMessage = result.Error != null ? result.Error : "NULL";

            LogFailure(result.Action.ToString(), itemlist, result.Status.ToString(), errMessage);
        }
    }

    /// <summary>
    /// Single-item counterpart: it writes the item's runtime type and IdString, or the type
    /// parameter name followed by NULL. It also passes the error text to StatusChanged so that
    /// views can show it.
    /// </summary>
    private void LogResultFailure<T>(PersistenceResult<T> result) where T : class, ISyncable
    {
        if (result != null)
        {
            var item = result.Item;
            var itemmessage = item != null ? item.GetType().Name + " " + item.IdString : typeof(T).Name + " NULL";
            var errMessage = result.Error != null ? result.Error : "NULL";

            LogFailure(result.Action.ToString(), itemmessage, result.Status.ToString(), errMessage);
            OnSyncStatusUpdated(errMessage);
        }
    }

    /// <summary>
    /// Sends updatedItems to the server with LastSync as the merge baseline. Success requires the
    /// returned id list to have exactly as many entries as items were sent: three items and two ids
    /// back give SyncError. Non-successful results are logged here before being returned.
    /// </summary>
    private PersistenceResult<IEnumerable<T>> PushUpdates<T>(List<T> updatedItems) where T : class, ISyncable
    {
        PersistenceResult<IEnumerable<T>> result = null;
        var api = GetApi<T>();

        // Send updated item list to the server
        ApiResponse<List<Guid>> response = null;
        try
        {
            // An empty list still makes the call. It succeeds only if the server answers with an
            // empty id list too.
            response = api.MergeItems(updatedItems, _user.LastSync);
            // A null response and a response carrying an Error string both become SyncError
            // without Content being read.
            if (response == null || !string.IsNullOrEmpty(response.Error))
            {
                var responseMessage = response == null ? "No response from server" : response.Error;
                result = new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, responseMessage, null);
            }
            else if (updatedItems.Count == response.Content.Count)
            {
                result = new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.Successful, PersistenceAction.SyncToServer, null, null);
            }
            else
            {
                result = new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, "Update/Add response count from server differs from count of locally updated items", null);
            }
        }
        catch (ApiException e)
        {
            // An ApiException that carries an HTTP response is logged and then rethrown, so it
            // escapes to the caller. One without a response becomes a SyncError result instead.
            if (e.Response != null)
            {
                LogResultFailures<T>(new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, e.Response.ErrorMessage, null));
                throw e;
            }

            result = new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, e.Message, null);
        }
        catch (Exception e)
        {
            // Any other exception, including a null Content being dereferenced, becomes a
            // SyncError result carrying its message.
            result = new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, e.Message, null);
        }

        if (result.Status != PersistenceStatus.Successful)
        {
            LogResultFailures<T>(result);
        }

        return result;
    }
    /// <summary>
    /// Wraps one item in a list for PushUpdates, then turns the list result back into a single-item
    /// result using the first element of the returned Item. An ApiException rethrown by PushUpdates
    /// passes straight through.
    /// </summary>
    private PersistenceResult<T> PushUpdate<T>(T itemUpdate) where T : class, ISyncable
    {
        var updateItems = new List<T>();
        updateItems.Add(itemUpdate);
        var arrayResult = PushUpdates<T>(updateItems);
        var result = new PersistenceResult<T>(arrayResult.Item.FirstOrDefault(), arrayResult.Status, arrayResult.Action, arrayResult.Error, null);

        return result;
    }
    /// <summary>
    /// Pulls every T the server reports as changed since LastSync. A Successful result holds the
    /// server's list as received. Errors follow the same rethrow-or-convert split as PushUpdates,
    /// and a failure is logged before it is returned.
    /// </summary>
    private PersistenceResult<IEnumerable<T>> GetAllRecentUpdates<T>() where T : class, ISyncable
    {
        PersistenceResult<IEnumerable<T>> result = null;
        var api = GetApi<T>();

        try
        {
            // A null response throws on Content here and lands in the general catch below as a
            // SyncFromServer error.
            List<T> updatedItems = api.GetChangedSince(_user.LastSync).Content;
            result = new PersistenceResult<IEnumerable<T>>(updatedItems, PersistenceStatus.Successful, PersistenceAction.SyncFromServer, null, null);
        }
        catch (ApiException e)
        {
            if (e.Response != null)
            {
                LogResultFailures<T>(new PersistenceResult<IEnumerable<T>>(PersistenceStatus.SyncError, PersistenceAction.SyncToServer, e.Response.ErrorMessage, null));
                throw e;
            }

            result = new PersistenceResult<IEnumerable<T>>(PersistenceStatus.SyncError, PersistenceAction.SyncToServer, e.Message, null);
        }
        catch (Exception e)
        {
            result = new PersistenceResult<IEnumerable<T>>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, e.Message, null);
        }

        if (result.Status != PersistenceStatus.Successful)
        {
            LogResultFailures<T>(result);
        }

        return result;
    }

    /// <summary>
    /// Pulls the data from the server for a specific LocationMetaData (or updates as needed).
    /// </summary>
    /// <param name="locationId">Id of the location to download.</param>
    /// <param name="updatedAt">When set, only downloads the location if it changed since this time.</param>
    private PersistenceResult<Location> DownloadLocation(Guid locationId, DateTime? updatedAt = null)
    {
        // Assigned inside the retry loop. Every path that leaves the loop without throwing has
        // assigned it first.
        PersistenceResult<Location> result = null;

        var api = GetApi<Location>();
        Location location = null;
        // Only the Still Processing reply is retried. Attempts 0 and 1 sleep two seconds and loop
        // again, and attempt 2 throws, so a location still being processed costs at most three
        // requests and about four seconds of blocking on the calling thread.
        var maxAttempts = 3;
        for (int attempts = 0; attempts < maxAttempts; attempts++)
        {
            try
            {
                if (!updatedAt.HasValue)
                {
                    // Without updatedAt the location is fetched unconditionally and marked Synced
                    // before it is returned.
                    location = api.GetById(locationId).Content;
                    location.SyncStatus = LocationSyncStatus.Synced;
                    result = new PersistenceResult<Location>(location, PersistenceStatus.Successful, PersistenceAction.SyncFromServer);
                }
                else
                {
                    // With updatedAt the server may decline through an ApiException whose message
                    // is No sync needed, handled below.
                    location = api.GetByIdIfModifiedSince(locationId, updatedAt.Value).Content;
                    location.SyncStatus = LocationSyncStatus.Synced;
                    result = new PersistenceResult<Location>(location, PersistenceStatus.Successful, PersistenceAction.SyncFromServer);
                }
            }
            catch (ApiException e)
            {
                // Server states are recognised by exact exception message text, so these
                // comparisons must match the server's wording character for character.
                if (e.Message == "Still Processing")
                {
                    if (attempts == maxAttempts - 1)
                    {
                        result = new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, "Server is still processing the location.");
                        // An exception thrown inside a catch clause is not caught by the sibling
                        // catch below. This throw and the others in this block therefore leave
                        // DownloadLocation, and SyncLocation above it, with end-user message text.
                        throw new Exception("The server is still processing your installation. Please try again and if this problem persists contact Oblania Support.");
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(2000);
                        continue;
                    }
                }
                else
                {
                    // "No sync needed" becomes NoSyncNeeded. Callers treat it as success and don't log
                    // it.
                    if (e.Message == "No sync needed")
                    {
                        result = new PersistenceResult<Location>(PersistenceStatus.NoSyncNeeded, PersistenceAction.SyncFromServer, null);
                        break;
                    }
                    else if (e.Response != null)
                    {

                        // 500 and 504 responses are logged with the location id and rethrown as
                        // generic exceptions. Any other status falls through to parsing the
                        // response body.
                        if (e.Response.StatusCode == HttpStatusCode.InternalServerError)
                        {
                            LogResultFailure<Location>(new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, "Internal Server Error trying to sync " + locationId));
                            throw new Exception("Something unexpected occured. Please try again and if the problem persists contact Oblania Support.");
                        }
                        else if (e.Response.StatusCode == HttpStatusCode.GatewayTimeout)
                        {
                            LogResultFailure<Location>(new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, "Gateway Timeout trying to sync " + locationId));
                            throw new Exception("Timeout reached trying to sync this installation. Please try again and if the problem persists contact Oblania Support.");
                        }
                        else
                        {
                            var jsonSettings = new Newtonsoft.Json.JsonSerializerSettings();
                            jsonSettings.ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace;
                            jsonSettings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
                            jsonSettings.PreserveReferencesHandling = Newtonsoft.Json.PreserveReferencesHandling.Objects;
                            // The body is parsed as an ApiResult so that the server's own Error
                            // text is logged and thrown. A body that is not valid JSON makes
                            // DeserializeObject throw, which also escapes. A body that
                            // deserialises to null takes the connectivity-message branch.
                            var errorMessage = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResult>(e.Response.Content, jsonSettings);
                            if (errorMessage != null)
                            {
                                LogResultFailure<Location>(new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, errorMessage.Error));
                                throw new Exception(errorMessage.Error);
                            }
                            else
                            {
                                LogResultFailure<Location>(new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, e.Response.ErrorMessage));
                                throw new Exception("Please check your Internet connection and try again.");
                            }
                        }
                    }
                    else
                    {
                        // An ApiException without a response becomes a plain SyncError result,
                        // which is logged after the loop.
                        result = new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, e.Message);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Other exceptions, for example a null Content from the client, become SyncError
                // results. The break below then ends the loop without another attempt.
                result = new PersistenceResult<Location>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, ex.Message);
            }
            // Reached after a success or after a caught error that is not retried. Only the Still
            // Processing path continues the loop.
            break;
        }

        // NoSyncNeeded is expected when nothing changed since updatedAt, so it isn't logged as a failure.
        if (result.Status != PersistenceStatus.Successful && result.Status != PersistenceStatus.NoSyncNeeded)
        {
            LogResultFailure<Location>(result);
        }
        return result;
    }

    /// <summary>
    /// Method to sync the light content between the local and remote servers.
    /// </summary>
    /// <returns>Boolean value whether or not the sync completed successfully.</returns>
    internal bool SyncLightContent()
    {
        // Starts true and can only be lowered. One failed item or step makes the method report
        // false, while the remaining steps still run.
        bool result = true;

        // Local private content is read first. Categories with UpdatedAt after LastSync are
        // collected for the push at the end of the method.
        var allLightContentsResults = _persistenceService.LoadPrivateContentAsync().Result;
        List<LightContentCategory> updatedLightContents = new List<LightContentCategory>();

        // Check for recently updated items
        foreach (var lightContentsResult in allLightContentsResults)
        {
            if (lightContentsResult.Status == PersistenceStatus.Successful)
            {
                // The comparison is strictly later, so a category updated exactly at LastSync is
                // not pushed.
                if (lightContentsResult.Item.UpdatedAt > _user.LastSync)
                {
                    updatedLightContents.Add(lightContentsResult.Item);
                }
            }
            else
            {
                LogResultFailure(lightContentsResult);
                result = false;
            }
        }

        // Fetch recent updates from the server
        var pushUpdatesResult = GetAllRecentUpdates<LightContentCategory>();
        if (pushUpdatesResult.Status == PersistenceStatus.Successful)
        {

            // Update each received item
            foreach (LightContentCategory recentUpdate in pushUpdatesResult.Item)
            {
                PersistenceResult<LightContentCategory> saveResult = null;
                // Public categories from the server are saved as received, without any merge.
                if (recentUpdate.IsPublic)
                {
                    saveResult = _persistenceService.SavePublicContentAsync(recentUpdate).Result;
                }
                else
                {
                    LightContentCategory updatedContent = null;
                    // When there is no local private content at all, the server's private category
                    // is stored whole.
                    if (allLightContentsResults.Count() == 0)
                    {
                        saveResult = _persistenceService.SavePrivateContentAsync(recentUpdate).Result;
                    }
                    else if (allLightContentsResults.FirstOrDefault() != null && allLightContentsResults.FirstOrDefault().Status == PersistenceStatus.Successful)
                    {
                        // Private updates merge into the first local category only. Entries
                        // missing locally are added, and an entry is replaced when the server
                        // copy's UpdatedAt is strictly newer: local 10:00 against server 11:00 is
                        // replaced, and equal times keep the local entry. If the first local
                        // result failed, the update is skipped here, because that failure already
                        // lowered result above.
                        updatedContent = allLightContentsResults.FirstOrDefault().Item;
                        bool isUpdated = false;
                        foreach (var content in recentUpdate.LightContent)
                        {
                            var lcUpdate = updatedContent.LightContent.Where(ei => ei.Id == content.Id).FirstOrDefault();
                            if (lcUpdate == null)
                            {
                                updatedContent.LightContent.Add(content);
                                isUpdated = true;
                            }
                            else if (lcUpdate.UpdatedAt < content.UpdatedAt)
                            {
                                updatedContent.LightContent.Remove(lcUpdate);
                                updatedContent.LightContent.Add(content);
                                isUpdated = true;
                            }
                        }
                        // Saves only when the merge changed something. Otherwise saveResult stays
                        // null, which the check below treats as no failure.
                        if (isUpdated)
                        {
                            saveResult = _persistenceService.SavePrivateContentAsync(updatedContent).Result;
                        }
                    }

                }

                if (saveResult != null && saveResult.Status != PersistenceStatus.Successful)
                {
                    result = false;
                }
            }
        }
        else
        {
            LogResultFailures<LightContentCategory>(pushUpdatesResult);
            result = false;
        }

        // Push any local updates from this device that the server didn't know about.
        var updateResult = PushUpdates(updatedLightContents);
        if (updateResult.Status != PersistenceStatus.Successful)
        {
            LogResultFailures<LightContentCategory>(updateResult);
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Method to sync the LocationMetaData items between the local and remote servers.
    /// </summary>
    /// <returns>Boolean value whether or not the sync completed successfully.</returns>
    internal bool SyncLocations()
    {
        bool result = true;

        // Holds every successfully loaded local location, despite its name. Below it is used only
        // to look up server changes by Id.
        List<LocationMetaData> updatedLocations = new List<LocationMetaData>();
        // Push candidates. Server changes below remove the entries they match, and whatever
        // remains is pushed afterwards.
        List<LocationMetaData> newLocalLocations = new List<LocationMetaData>();

        // Fetch our current locations.
        var allLocationsResults = _persistenceService.LoadAllLocationsAsync().Result;
        foreach (var allLocationsResult in allLocationsResults)
        {
            if (allLocationsResult.Status == PersistenceStatus.Successful)
            {
                updatedLocations.Add(allLocationsResult.Item);
                // Candidates for pushing are locations not set to SyncDisabled that are flagged
                // SyncUpNeeded or changed since LastSync.
                if (allLocationsResult.Item.SyncStatus != LocationSyncStatus.SyncDisabled && (allLocationsResult.Item.SyncStatus == LocationSyncStatus.SyncUpNeeded || allLocationsResult.Item.UpdatedAt > _user.LastSync))
                {
                    newLocalLocations.Add(allLocationsResult.Item);
                }
            }
            else
            {
                // A single failed load ends the method before any server call, so no server change
                // is applied and nothing is pushed against a partial local list.
                result = false;
                LogResultFailure(allLocationsResult);
                return result;
            }
        }

        // If this pull fails, neither the incoming changes nor the pending local pushes are
        // processed in this run.
        var updatedLocationsRes = GetAllRecentUpdates<Location>();


        // Check for recently updated items
        if (updatedLocationsRes.Status == PersistenceStatus.Successful)
        {
            // Update each received item
            foreach (Location recentUpdate in updatedLocationsRes.Item)
            {
                PersistenceResult<Location> saveResult = null;
                // Matching is by Id against the local metadata. Timestamps are compared next to
                // decide the direction of the sync.
                var matchingLocation = updatedLocations.Where(ei => ei.Id == recentUpdate.Id).FirstOrDefault();
                // A location the device hasn't seen: templates are downloaded in full right away.
                // Others are stored as metadata marked SyncDownRequired and fully downloaded later.
                if (matchingLocation == null)
                {
                    if (recentUpdate.IsTemplate)
                    {
                        // Setting SyncDownRequired before calling SyncLocation forces an
                        // unconditional full download rather than an if-modified request.
                        recentUpdate.SyncStatus = LocationSyncStatus.SyncDownRequired;
                        var syncResult = SyncLocation(recentUpdate);
                        if (!syncResult) result = false;
                    }
                    else
                    {
                        recentUpdate.SyncStatus = LocationSyncStatus.SyncDownRequired;
                        // updateTimestamp false keeps the server's UpdatedAt on the stored copy,
                        // so later comparisons against server timestamps line up.
                        saveResult = _persistenceService.SaveLocationAsync(recentUpdate, updateTimestamp: false).Result;
                    }
                }
                else
                {
                    // The same object was added to both local lists, so Remove finds it. Once a
                    // server change matches, the location is not pushed in the loop below during
                    // this run, even if it is flagged SyncUpNeeded. Equal timestamps fall through
                    // both branches and change nothing.
                    newLocalLocations.Remove(matchingLocation);
                    // Server copy newer. An inactive location is stored as received. A template is
                    // re-downloaded. Otherwise the local copy is marked SyncDownRequired, which makes
                    // SyncLocation fetch it in full without an if-modified check.
                    if (recentUpdate.UpdatedAt > matchingLocation.UpdatedAt)
                    {
                        // Example: local 09:00 against server 10:00 takes this branch.
                        if (!recentUpdate.IsActive)
                        {
                            recentUpdate.SyncStatus = LocationSyncStatus.Synced;
                            saveResult = _persistenceService.SaveLocationAsync(recentUpdate, updateTimestamp: false).Result;
                        }
                        else if (recentUpdate.IsTemplate)
                        {
                            recentUpdate.SyncStatus = LocationSyncStatus.SyncDownRequired;
                            var syncResult = SyncLocation(recentUpdate);
                            if (!syncResult) { result = false; }
                        }
                        else if (matchingLocation.SyncStatus != LocationSyncStatus.SyncDownRequired)
                        {
                            // Only the SyncStatus of the full local location changes here. Its
                            // contents stay in place until a later SyncLocation call downloads the
                            // server copy. A location already flagged SyncDownRequired is skipped.
                            var remoteMatchingLocation = _persistenceService.LoadFullLocationAsync(matchingLocation.Id).Result;
                            if (remoteMatchingLocation.Status == PersistenceStatus.Successful)
                            {
                                var updatableLocation = remoteMatchingLocation.Item;
                                updatableLocation.SyncStatus = LocationSyncStatus.SyncDownRequired;
                                saveResult = _persistenceService.SaveLocationAsync(updatableLocation, updateTimestamp: false).Result;
                            }
                            else
                            {
                                result = false;
                                LogResultFailure(remoteMatchingLocation);
                            }
                        }
                    }
                    else if (matchingLocation.UpdatedAt > recentUpdate.UpdatedAt)
                    {
                        // Here the local copy is newer, for example local 11:00 against server
                        // 10:00, and the full local location is pushed. Success marks it Synced if
                        // it was not already. Failure saves SyncUpNeeded so that a later run tries
                        // again.
                        var remoteLocation = _persistenceService.LoadFullLocationAsync(matchingLocation.Id).Result;
                        if (remoteLocation.Status == PersistenceStatus.Successful)
                        {
                            var updatableLocation = remoteLocation.Item;
                            var updateResult = PushUpdate(updatableLocation);
                            if (updateResult.Status == PersistenceStatus.Successful)
                            {
                                if (updatableLocation.SyncStatus != LocationSyncStatus.Synced)
                                {
                                    updatableLocation.SyncStatus = LocationSyncStatus.Synced;
                                    saveResult = _persistenceService.SaveLocationAsync(updatableLocation, updateTimestamp: false).Result;
                                }
                            }
                            else
                            {
                                updatableLocation.SyncStatus = LocationSyncStatus.SyncUpNeeded;
                                saveResult = _persistenceService.SaveLocationAsync(updatableLocation, updateTimestamp: false).Result;
                                result = false;
                                LogResultFailure(updateResult);
                            }
                        }
                        else
                        {
                            result = false;
                            LogResultFailure(remoteLocation);
                        }
                    }
                    // Else - Do Nothing
                }

                // A null saveResult means no save was attempted, as when a template download was
                // handled inside SyncLocation.
                if (saveResult != null && saveResult.Status != PersistenceStatus.Successful)
                {
                    result = false;
                    LogResultFailure(saveResult);
                }
            }
            // Remaining candidates were not in the server's change list, for example locations
            // created on this device. Each is pushed in full and saved as Synced or SyncUpNeeded
            // according to the outcome.
            foreach (var createdLocation in newLocalLocations)
            {
                PersistenceResult<Location> saveResult = null;

                var remoteLocation = _persistenceService.LoadFullLocationAsync(createdLocation.Id).Result;
                if (remoteLocation.Status == PersistenceStatus.Successful)
                {
                    var updatableLocation = remoteLocation.Item;
                    var updateResult = PushUpdate(updatableLocation);
                    if (updateResult.Status == PersistenceStatus.Successful)
                    {
                        updatableLocation.SyncStatus = LocationSyncStatus.Synced;
                        saveResult = _persistenceService.SaveLocationAsync(updatableLocation, updateTimestamp: false).Result;
                    }
                    else
                    {
                        updatableLocation.SyncStatus = LocationSyncStatus.SyncUpNeeded;
                        saveResult = _persistenceService.SaveLocationAsync(updatableLocation, updateTimestamp: false).Result;
                        result = false;
                        LogResultFailure(updateResult);
                    }
                }
                else
                {
                    result = false;
                    LogResultFailure(remoteLocation);
                }

                if (saveResult != null && saveResult.Status != PersistenceStatus.Successful)
                {
                    result = false;
                    LogResultFailure(saveResult);
                }

            }
        }
        else
        {
            result = false;
            LogResultFailures<Location>(updatedLocationsRes);
        }
        return result;
    }


    /// <summary>
    /// Updates the given location with changes that have been made on the server.
    /// </summary>
    /// <param name="locationMetaData">LocationMetaData of the target, parent location.</param>
    internal bool SyncLocation(LocationMetaData locationMetaData)
    {
        // The download and save run inside this using block, so the OperationScope is disposed
        // whether the method returns or throws.
        using (new OperationScope("GetLocation"))
        {
            bool success = true;
            {
                PersistenceResult<Location> saveResult = null;
                PersistenceResult<Location> locationResult;
                // SyncDownRequired means no full local copy yet, so the download is unconditional.
                // Otherwise the server can answer "No sync needed" based on UpdatedAt.
                if (locationMetaData.SyncStatus == LocationSyncStatus.SyncDownRequired)
                {
                    locationResult = DownloadLocation(locationMetaData.Id);
                }
                else
                {
                    locationResult = DownloadLocation(locationMetaData.Id, updatedAt: locationMetaData.UpdatedAt);
                }
                // A downloaded location is stored as Synced without changing its timestamp.
                // NoSyncNeeded counts as success and is not logged.
                if (locationResult.Status == PersistenceStatus.Successful)
                {
                    locationResult.Item.SyncStatus = LocationSyncStatus.Synced;
                    saveResult = _persistenceService.SaveLocationAsync(locationResult.Item, updateTimestamp: false).Result;
                    if (saveResult.Status != PersistenceStatus.Successful)
                    {
                        success = false;
                        LogResultFailure(saveResult);
                    }
                }
                else if (locationResult.Status != PersistenceStatus.NoSyncNeeded)
                {
                    success = false;
                    LogResultFailure(locationResult);
                }
            }
            return success;
        }

    }

    /// <summary>
    /// Post the given location updates to the server.
    /// </summary>
    /// <param name="location">Location to post to the server.</param>
    public bool RemoveLocation(Location location)
    {

        // Pushes the full location and records the outcome in its SyncStatus. A failed status save
        // is logged but does not change the return value, which reflects only the push.
        using (new OperationScope("PostLocation"))
        {
            bool success = true;

            // PushUpdate can rethrow an ApiException that carries a response. It is not caught
            // here and leaves the using block.
            var updateResult = PushUpdate(location);
            if (updateResult.Status == PersistenceStatus.Successful)
            {
                // An already Synced location is not saved again.
                if (location.SyncStatus != LocationSyncStatus.Synced)
                {
                    location.SyncStatus = LocationSyncStatus.Synced;
                    var saveResult = _persistenceService.SaveLocationAsync(location, updateTimestamp: false).Result;
                    if (saveResult.Status != PersistenceStatus.Successful)
                    {
                        LogResultFailure(saveResult);
                    }
                }
            }
            else
            {
                LogResultFailure(updateResult);
                success = false;
                // Marking SyncUpNeeded makes the next SyncLocations push this location again.
                if (location.SyncStatus != LocationSyncStatus.SyncUpNeeded)
                {
                    location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
                    var saveResult = _persistenceService.SaveLocationAsync(location, updateTimestamp: false).Result;
                    if (saveResult.Status != PersistenceStatus.Successful)
                    {
                        LogResultFailure(saveResult);
                    }
                }
            }
            return success;
        }
    }

    /// <summary>
    /// Method to update all events in the database to the server.
    /// </summary>
    internal bool SyncEvents()
    {
        bool result = true;

        // Every stored event is collected. A failed load is logged and skipped rather than ending
        // the method.
        var eventRes = _persistenceService.LoadAllEventsAsync().Result;
        List<Event> events = new List<Event>();
        // Load our events
        foreach (var res in eventRes)
        {
            if (res.Status == PersistenceStatus.Successful)
            {
                events.Add(res.Item);
            }
            else
            {
                LogResultFailure(res);
                result = false;
            }
        }

        // All events go out in one PushUpdates call, so the server count check applies to the
        // whole batch.
        var updateResult = PushUpdates<Event>(events);
        if (updateResult.Status == PersistenceStatus.Successful)
        {
            // Events are cleared only after the server accepted the batch. On failure they stay
            // stored for the next run.
            var clearResult = _persistenceService.ClearAllEventsAsync().Result;
            if (clearResult.Status != PersistenceStatus.Successful)
            {
                // The clear result's Item is written as the file reference in the log text.
                LogFailure(clearResult.Action.ToString(), "File: " + clearResult.Item, clearResult.Status.ToString(), clearResult.Error);
                result = false;
            }
        }
        else
        {
            LogResultFailures<Event>(updateResult);
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Saves the request time server's sync time as our new LastSync.
    /// </summary>
    /// <param name="newSyncTime">The new sync time.</param>
    internal void CompleteInitialSync(DateTime newSyncTime)
    {
        try
        {
            AuthClient connection = new AuthClient(this._targetEndpoint);

            // Name, email and id are refreshed from the server's GetCurrentUser answer before the
            // user is saved.
            var response = connection.GetCurrentUser(_user);
            _user.Name = response.Content.Name;
            _user.Email = response.Content.Email;
            _user.Id = response.Content.Id;

            // newSyncTime was captured before the run started, so anything the server changed
            // during the run is newer than LastSync and is pulled again next time. It is set on
            // the in-memory user before the save, so this instance uses it even if the save fails.
            _user.LastSync = newSyncTime;
            try
            {
                // GetEntryAssembly can return null in some hosts. Any failure here falls back to
                // Unknown.
                _user.CurrentWindowsAppVersion = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
            catch
            {
                _user.CurrentWindowsAppVersion = "Unknown";
            }

            var saveUserResult = _persistenceService.SaveUserAsync(_user).Result;
            if (saveUserResult.Status != PersistenceStatus.Successful)
            {
                LogResultFailure(saveUserResult);
            }
            // SyncUserInfo runs even when the local save failed. An exception from any step is
            // caught below and logged as PostSync Failed.
            connection.SyncUserInfo(_user);

            _persistenceService.CreateEvent(Event.EventTypes.SyncSuccess, "Initial sync successful");
        }
        catch (Exception ex)
        {
            LogResultFailure(new PersistenceResult<User>(_user, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, "PostSync Failed: " + ex.Message));
        }
    }

    /// <summary>
    /// Close-out after a location upload: it sends the user info and records success but leaves
    /// LastSync unchanged. The next full run therefore still covers everything since the last
    /// complete run.
    /// </summary>
    internal void CompleteLocationSync()
    {
        try
        {
            AuthClient connection = new AuthClient(this._targetEndpoint);
            connection.SyncUserInfo(_user);

            _persistenceService.CreateEvent(Event.EventTypes.SyncSuccess, "Close location sync successful");
        }
        catch (Exception ex)
        {
            LogResultFailure(new PersistenceResult<User>(_user, PersistenceStatus.SyncError, PersistenceAction.SyncToServer, "PostSync Failed: " + ex.Message));
        }
    }

    /// <summary>
    /// Checks to see if the API is up and running. The value is cached. Set forceCheck if you want to do a new check the API is available.
    /// </summary>
    /// <returns>A boolean value indicating if the api is available.</returns>
    public bool Reset(bool forceCheck = false)
    {
        // With forceCheck false, any earlier check is reused, including one that found the API
        // unavailable. An unavailable API therefore stays unavailable for this instance until a
        // forced check.
        if (forceCheck == false && _checkedAvailability)
            return _isAvailable;
        AppLogger.Logger.Information("Checking API Available");

        var api = GetApi();
        bool isAvailable = false;
        try
        {
            // A true answer from IsExpired is taken as the API being available. Only then is the
            // expiry date passed to ServerTime.SetServerOffset, and a null date leaves the offset
            // untouched.
            isAvailable = api.IsExpired();
            if (isAvailable)
            {
                var serverTime = api.GetExpiryDate();
                if (serverTime.HasValue)
                {
                    ServerTime.SetServerOffset(serverTime.Value);
                }
            }
            else
            {
                _persistenceService.CreateEvent(Event.EventTypes.Sync, "API Not available.");
            }
        }
        catch (ApiException ex)
        {
            _persistenceService.CreateEvent(Event.EventTypes.SyncError, "Exception thrown while checking the API status.");
            _persistenceService.CreateExceptionEvent(ex);
            AppLogger.Logger.Information(ex.Message);
            isAvailable = false;
        }

        _isAvailable = isAvailable;
        _checkedAvailability = true;

        return isAvailable;


    }

    /// <summary>
    /// Method to update all elements in the database to the server.
    /// </summary>
    /// <returns>Boolean value whether or not the sync completed successfully.</returns>
    public Task<bool> SyncLocations(IProgress<string> progress = null)
    {

        // A Progress with no handler attached makes the Report calls below do nothing.
        if (progress == null)
        {
            progress = new Progress<string>();
        }

        // The run is queued on the shared single-thread scheduler, so it does not overlap another
        // queued sync, sign-in or firmware scan.
        return _queue.RunTask(() =>
        {

            // Captured before any step so that CompleteInitialSync can store it as the new
            // LastSync.
            DateTime syncTime = ServerTime.Now;
            _persistenceService.CreateEvent(Event.EventTypes.Sync, "Initial Sync starting");
            bool success = true;
            AppLogger.Logger.Information("Startup Sync");
            // Reset returns the cached availability unless forced, so one check per instance
            // normally gates every later run.
            if (Reset())
            {
                // Firmware, light content and locations all compare against the current LastSync.
                // CompleteInitialSync, the only step here that moves it, therefore comes after
                // them. Each step runs even when an earlier one failed.
                progress.Report("Syncing Firmware");
                if (!FlushPendingChanges().Result)
                {
                    success = false;
                }

                progress.Report("Syncing user information");
                if (!DesktopInformationSync())
                {
                    success = false;
                }

                progress.Report("Syncing light content");
                if (!SyncLightContent())
                {
                    success = false;
                }

                progress.Report("Syncing installations");
                if (!SyncLocations())
                {
                    success = false;
                }

                progress.Report("Syncing usage information");
                if (!SyncEvents())
                {
                    success = false;
                }

                progress.Report("Finishing up");
                // Only a fully successful run advances LastSync. Any failure leaves it unchanged,
                // so the next run covers the same window again.
                if (success)
                {
                    CompleteInitialSync(syncTime);
                }
                else
                {

                    _persistenceService.CreateEvent(Event.EventTypes.SyncError, "Initial Sync was not successful.");

                }
                AppLogger.Logger.Information("Finished Startup Sync");
            }
            return success;
        });
    }

    /// <summary>
    /// Method to sync local changes with remote server. This is used when opening the sync screen of a locationMetaData.
    /// </summary>
    /// <returns>A boolean indicating if the sync was successful.</returns>
    public Task<bool> UploadMetaData(LocationMetaData location, IProgress<string> progress = null)
    {

        if (progress == null)
        {
            progress = new Progress<string>();
        }

        return _queue.RunTask(() =>
        {

            // A SyncDisabled location succeeds at once, with no event and no network call.
            if (location.SyncStatus == LocationSyncStatus.SyncDisabled)
            {
                return true;
            }

            _persistenceService.CreateEvent(Event.EventTypes.Sync, "Open Location Sync starting", location);
            bool success = true;
            // If the cached check says the API is unavailable, this sync fails without touching
            // the location.
            if (Reset())
            {
                progress.Report("Syncing your installation");
                AppLogger.Logger.Information("Open Install Sync");
                // This step only downloads. Exceptions thrown by DownloadLocation are not caught
                // here.
                success = SyncLocation(location);
                AppLogger.Logger.Information("Finished Open Install Sync");

            }
            else
            {
                success = false;
            }

            if (success)
            {
                _persistenceService.CreateEvent(Event.EventTypes.SyncSuccess, "Open Location Sync successful.", location);
            }
            else
            {
                _persistenceService.CreateEvent(Event.EventTypes.SyncError, "Open Location Sync was not successful.", location);
            }
            return success;
        });


    }

    /// <summary>
    /// Method to sync local changes with remote server. This is used after making local changes to a locationMetaData.
    /// </summary>
    /// <returns>A boolean indicating if the sync was successful.</returns>
    public Task<bool> UploadLocation(Location location, IProgress<string> progress = null)
    {

        if (progress == null)
        {
            progress = new Progress<string>();
        }

        return _queue.RunTask(() =>
        {

            // A SyncDisabled location succeeds at once, before any availability check or event.
            if (location.SyncStatus == LocationSyncStatus.SyncDisabled)
            {
                return true;
            }
            bool success = true;
            if (Reset())
            {
                _persistenceService.CreateEvent(Event.EventTypes.Sync, "Close Location Sync starting", location);
                AppLogger.Logger.Information("Close Install Sync");

                progress.Report("Syncing your installation");
                // RemoveLocation pushes this location and saves Synced or SyncUpNeeded on it.
                // Light content and events follow whatever its outcome.
                if (!RemoveLocation(location))
                {
                    success = false;
                }

                progress.Report("Syncing light content");
                if (!SyncLightContent())
                {
                    success = false;
                }

                progress.Report("Syncing usage information");
                if (!SyncEvents())
                {
                    success = false;
                }

                progress.Report("Finishing up");
                if (success)
                {
                    // LastSync is not advanced on this path, unlike a full run.
                    CompleteLocationSync();
                }
                else
                {

                    _persistenceService.CreateEvent(Event.EventTypes.SyncError, "Close location Sync was not successful.", location);

                }
                AppLogger.Logger.Information("Finished Close Install Sync");
            }
            else
            {
                // With the API unavailable, the passed object is flagged SyncUpNeeded in memory
                // only. No save happens here.
                location.SyncStatus = LocationSyncStatus.SyncUpNeeded;
            }

            return success;
        });

    }

    /// <summary>
    /// Method to register with our server using a name, an email address and a password.
    /// </summary>
    /// <param name="name">String value for the user's name.</param>
    /// <param name="email">String value for the email address.</param>
    /// <param name="password">String value for the password.</param>
    /// <returns>Result holding the email address and whether or not the registration succeeded.</returns>
    public Task<PersistenceResult<string>> RegisterDevice(string name, string email, string password)
    {

        return _queue.RunTask(() =>
        {
            PersistenceResult<string> result = null;

            // The result carries the email on success and on failure, and every failure path is
            // logged with that email.
            try
            {
                var api = new AuthClient(_targetEndpoint);
                ApiResult connection = api.Register(name, email, password);

                if (connection.Success)
                {

                    result = new PersistenceResult<string>(email, PersistenceStatus.Successful, PersistenceAction.Login);
                    _persistenceService.CreateEvent(Event.EventTypes.AccountCreated, string.Empty);
                }
                else
                {
                    result = new PersistenceResult<string>(email, PersistenceStatus.SyncError, PersistenceAction.Login, connection.Error);
                }

            }
            catch (Exception ex)
            {
                result = new PersistenceResult<string>(email, PersistenceStatus.SyncError, PersistenceAction.Login, ex.Message);
            }
            if (result.Status != PersistenceStatus.Successful)
            {
                LogFailure(result.Action.ToString(), "Email: " + email, result.Status.ToString(), result.Error);
            }
            return result;
        });


    }

    /// <summary>
    /// Method to sign in to our server and store the signed in user locally.
    /// </summary>
    /// <returns>Result holding the signed in user.</returns>
    public Task<PersistenceResult<User>> SignIn(string userName, string password, string appVersion)
    {

        return _queue.RunTask(() =>
        {
            PersistenceResult<User> result = null;
            AuthClient api = new AuthClient(_targetEndpoint);
            try
            {
                AuthToken token = api.SignIn(userName, password);

                // A token without an AccessToken is reported as a failure without any further
                // server call.
                if (token.AccessToken != null)
                {
                    User user = new User();
                    user.AccessToken = token.AccessToken;
                    user.RefreshToken = token.RefreshToken;
                    // Ten years back, so the first sync after sign-in pulls everything changed in
                    // that window.
                    user.LastSync = ServerTime.Now.AddYears(-10);
                    if (token.ExpiresIn != null)
                    {
                        // ExpiresIn is read as seconds from now: 3600 gives one hour after
                        // ServerTime.Now. A non-numeric value throws and is caught below as a
                        // login failure.
                        user.TokenExpiration = ServerTime.Now.AddSeconds(double.Parse(token.ExpiresIn));
                    }

                    // The server profile fills the new user before it is saved. If this call
                    // fails, both _user and the stored user stay as they were.
                    var response = api.GetCurrentUser(user);
                    user.Name = response.Content.Name;
                    user.Email = response.Content.Email;
                    user.Id = response.Content.Id;

                    user.CurrentWindowsAppVersion = appVersion;
                    var saveUserResult = _persistenceService.SaveUserAsync(user).Result;
                    if (saveUserResult.Status != PersistenceStatus.Successful)
                    {
                        // A failed save is returned with the save's own status, action and error,
                        // and _user keeps the previous user.
                        result = new PersistenceResult<User>(user, saveUserResult.Status, saveUserResult.Action, saveUserResult.Error);
                    }
                    else
                    {
                        // _user is replaced only after the server user has been fetched and saved,
                        // so a failed sign-in keeps the previous user and token.
                        _user = user;
                        result = new PersistenceResult<User>(user, PersistenceStatus.Successful, PersistenceAction.Login);
                        _persistenceService.CreateEvent(Event.EventTypes.UserLogIn, System.Environment.MachineName);
                    }
                }
                else
                {
                    result = new PersistenceResult<User>(PersistenceStatus.SyncError, PersistenceAction.Login, "Access Token is null");
                }
            }
            catch (Exception exc)
            {
                result = new PersistenceResult<User>(PersistenceStatus.SyncError, PersistenceAction.Login, "Something unexpected happened during login: " + exc.Message);
            }

            if (result.Status != PersistenceStatus.Successful)
            {
                LogResultFailure(result);
            }
            return result;

        });
    }

    /// <summary>
    /// Method to share our current light containing location to a friend by email. 
    /// </summary>
    /// <param name="location">The target location to share with another Oblania User.</param>
    /// <param name="email">String value containing a valid email address for a User.</param>
    public async Task<PersistenceResult<LocationMetaData>> UpdateMetaData(LocationMetaData location, string email)
    {
        PersistenceResult<LocationMetaData> result = null;
        // Runs on the caller's context rather than on the shared queue. A SyncDisabled location is
        // refused locally, without a network call.
        if (location.SyncStatus == LocationSyncStatus.SyncDisabled)
        {
            result = new PersistenceResult<LocationMetaData>(location, PersistenceStatus.SyncError, PersistenceAction.Share, "You must enable sync before sharing");
        }
        else
        {
            var client = new LocationClient(_targetEndpoint, _user.AccessToken);
            // Exceptions from ShareLocationAsync are not caught here and reach the awaiting
            // caller.
            var response = await client.ShareLocationAsync(location.Id, email);

            if (response.Success)
            {
                // Both outcomes are recorded as events tied to the location, with the target email
                // in the text.
                _persistenceService.CreateEvent(Event.EventTypes.LocationShared, $"Shared with {email}", location);
                result = new PersistenceResult<LocationMetaData>(location, PersistenceStatus.Successful, PersistenceAction.Share);
            }
            else
            {
                _persistenceService.CreateEvent(Event.EventTypes.SyncError, $"Was not able to share with {email}", location);
                result = new PersistenceResult<LocationMetaData>(location, PersistenceStatus.SyncError, PersistenceAction.Share, response.Error);
            }
        }

        return result;
    }

    /// <summary>
    /// Checks to see if any firmware updates are available.  If there are updates available it downloads them and saves them in the database.
    /// </summary>
    public Task<bool> FlushPendingChanges()
    {
        // Wraps FirmwareScan in a task on the shared single-thread scheduler.
        return _queue.RunTask(() => FirmwareScan());
    }
    /// <summary>
    /// Fetches the releases published since LastSync, saves their metadata, then downloads and
    /// stores each image the persistence layer reports as needed. The first failed save ends the
    /// scan with false, leaving later releases for another run. A response whose Success is false
    /// returns false without logging.
    /// </summary>
    private bool FirmwareScan()
    {
        ApiResponse<List<FirmwareRelease>> response = null;
        var api = new ReleaseClient(_targetEndpoint);
        try
        {

            // Reads the current LastSync, so after a successful full run the releases already seen
            // are not fetched again.
            response = api.GetFirmwareReleasesSince(_user.LastSync);
            if (response.Success)
            {
                var saveReleasesResult = _persistenceService.SaveFirmwareReleasesAsync(response.Content).Result;
                if (saveReleasesResult.Status != PersistenceStatus.Successful)
                {
                    LogResultFailures<FirmwareRelease>(saveReleasesResult);
                    return false;
                }
                else
                {

                    foreach (FirmwareRelease release in response.Content)
                    {
                        var download = _persistenceService.FirmwareImageDownloadNeededAsync(release).Result;
                        if (download)
                        {
                            var fwimage = api.DownloadFirmware(release);
                            var saveFWImageResult = _persistenceService.SaveFirmwareImageAsync(release, fwimage).Result;
                            if (saveFWImageResult.Status != PersistenceStatus.Successful)
                            {
                                LogResultFailure(saveFWImageResult);
                                return false;
                            }
                        }
                    }
                }

                return true;
            }
            else
            {
                return false;
            }
        }
        catch (Exception e)
        {
            // When releases had already arrived, the log names them. Otherwise it records only the
            // error message.
            if (response != null && response.Content.Any())
            {
                LogResultFailures<FirmwareRelease>(new PersistenceResult<IEnumerable<FirmwareRelease>>(response.Content, PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, e.Message));
            }
            else
            {
                LogResultFailures<FirmwareRelease>(new PersistenceResult<IEnumerable<FirmwareRelease>>(PersistenceStatus.SyncError, PersistenceAction.SyncFromServer, e.Message));
            }
            return false;
        }
    }

}
