/*
 * Sends device-control commands to a cloud REST service and turns the JSON replies into the
 * program's device, PAN, keypad, group, lamp and firmware objects. Commands aimed at one bridge go
 * through RestClient, with paths that start with the device's entity Id. Keypad, group, scene,
 * lamp and root-list calls go through myRestClient, which points at the server root. Each method
 * checks its cancellation token, builds an ApiRequest with BuildRequestMessage, awaits SendAsync,
 * then either returns nothing or reads response.Content as JSON. GeneratePanAsync also registers
 * the new PAN in ObjectRepository, and DeletePanAsync ends with SyncItemsAsync.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Implementation;
using com.oblania.API.Implementation.Entities;
using com.oblania.API.Utilities.LocationUtility;

/// <summary>
/// Repository client for bridge devices: the base constructor gets a "Bridges" action URL, while
/// myRestClient gets a root URL so it can reach resources outside that path.
/// </summary>
internal class SatelliteCloudDeviceClient : CloudRepositoryBase<SatelliteCloudDevice, SatelliteCloudDeviceEntity>
{
    #region Private Fields
    /// <summary>
    /// Second REST client, set up in the constructor with the server-root URL and the user's
    /// credentials. The keypad, group, scene and lamp methods use it, and their paths such as
    /// "keypads" or "lamps" are relative to that root.
    /// </summary>
    private IRestClient myRestClient;
    #endregion

    #region CTOR
    /// <summary>
    /// Builds two clients. The base class gets the "Bridges" URL and
    /// ObjectRepository.GetInstance(System.Guid.Empty). myRestClient gets the root URL from
    /// GetUrlForAction(serverUrl, "").
    /// </summary>
    public SatelliteCloudDeviceClient(String serverUrl, UserCredentials2 user, IHubCapabilities hubcaps)
        : base(serverUrl, GetUrlForAction(serverUrl, "Bridges"), ObjectRepository.GetInstance(System.Guid.Empty), user, hubcaps)
    {
        this.myRestClient = DependencyFactory.CreateRestClient(DependencyFactory.RestServerType.SatelliteCloud);
        this.myRestClient.BaseUri = GetUrlForAction(serverUrl, "");
        // The null-conditional reads mean null UserCredentials leave both auth fields null instead
        // of throwing here.
        this.myRestClient.AuthUsername = this.UserCredentials?.AuthUsername;
        this.myRestClient.AuthPassword = this.UserCredentials?.AuthPassword;
    }
    #endregion

    #region Device Methods
    /// <summary>
    /// Posts the user's email, password and country to "{deviceId}/LogIn". The reply is not read,
    /// only passed to DisposeHttpRequestMessage with the request.
    /// </summary>
    public async Task LogInAsync(SatelliteCloudDevice device, User user, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/LogIn",
            JsonConvert.SerializeObject(new
            {
                Email = user.UserCredentials.AuthUsername,
                Password = user.UserCredentials.AuthPassword,
                Country = user.Country,
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        this.DisposeHttpRequestMessage(message, response);
    }

    /// <summary>
    /// Posts the user's account details, target location and network ids, the KetranetAuth bytes as
    /// hex, and three flags to "{deviceId}/Provision". user is dereferenced without a check.
    /// </summary>
    public async Task ProvisionAsync(SatelliteCloudDevice satelliteCloudDevice, User user = null, Guid locationId = default(Guid), Guid networkId = default(Guid), byte[] ketranetAuth = null, bool useAuth = false, String serverUrl = null, bool stayDiscoverable = false, CancellationToken token = default(CancellationToken))
    {

        token.ThrowIfCancellationRequested();
        // BitConverter.ToString needs an array, so a null argument is replaced with a 16-byte
        // array, which gives a 32-character hex string.
        if (ketranetAuth == null)
        {
            ketranetAuth = new byte[16];
        }
        // KetranetAuth is sent as uppercase hex with the dashes removed: bytes {0x0A, 0xFF} give
        // "0A-FF" and then "0AFF". Unset Guid parameters are sent as Guid.Empty.
        ApiRequest message = BuildRequestMessage(HttpMethod.Post, satelliteCloudDevice.Entity.Id + "/Provision",
            JsonConvert.SerializeObject(new
            {
                Email = user.UserCredentials.AuthUsername,
                Country = user.Country,
                Password = user.UserCredentials.AuthPassword,
                SetLocationId = locationId,
                NetworkId = networkId,
                KetranetAuth = BitConverter.ToString(ketranetAuth).Replace("-", ""),
                useAuthentication = useAuth,
                serverUrl = serverUrl,
                stayDiscoverable = stayDiscoverable,
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        this.DisposeHttpRequestMessage(message, response);
    }

    /// <summary>
    /// factoryReset goes both in the query, where bool.ToString gives "True" or "False", and in the
    /// JSON body as FactoryReset.
    /// </summary>
    public async Task LogOutAsync(SatelliteCloudDevice device, Boolean factoryReset, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/LogOut?factoryReset=" + factoryReset,
            JsonConvert.SerializeObject(new
            {
                FactoryReset = factoryReset
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        this.DisposeHttpRequestMessage(message, response);
    }

    /// <summary>
    /// Looks up coordinates and a DST flag for the zip code, then posts every PAN setting as query
    /// parameters with an empty body. The reply is parsed into a PANEntity, and a non-null one
    /// becomes a PAN object.
    /// </summary>
    public async Task<PAN> GeneratePanAsync(SatelliteCloudDevice device, String name, int zipCode, int channel, bool isSlaveMode, Guid panObjectId, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        double latitude;
        double longitude;
        bool dst;
        // latitude, longitude and dst come only from this lookup. The service receives whatever it
        // returns for the given zip code.
        LocationUtility.GetLocationFromZip(zipCode, out latitude, out longitude, out dst);
        PAN newPan;
        // timezone and dstoffset are always sent as the fixed values -6 and 1. name and the
        // numbers are inserted as they are, for example channel 15 gives "Channel=15".
        var url = String.Format("{0}/GeneratePAN?Channel={1}&latitude={2}&longitude={3}&dst={4}&zipcode={5}&name={6}&timezone={7}&dstoffset={8}&id={9}",
            device.Entity.Id, channel, latitude, longitude, dst, zipCode, name, -6, 1, panObjectId.ToString());

        // Slave mode adds one extra query parameter. Without it the service receives no slaveMode
        // key at all.
        if (isSlaveMode) url += "&slaveMode=true";

        ApiRequest message = BuildRequestMessage(HttpMethod.Post, url, "");

        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        this.DisposeHttpRequestMessage(message, response);

        // The reply is parsed from response.Content after DisposeHttpRequestMessage has been
        // called. CloudResponseEntity is null when the payload carries no PAN.
        var panEntity = JsonConvert.DeserializeObject<ApiResponse<PANEntity>>(response.Content).CloudResponseEntity;

        if (panEntity != null)
        {
            // The PAN gets its own PanService, built from this client's server URL and
            // credentials, the new entity's Id and the device's hub capabilities. It is then added
            // to the repository instance for the PAN's LocationId, not the Guid.Empty instance
            // this client was built with.
            newPan = ObjectFactory.CreateObject<PAN>(panEntity, new PanService(this.ServerUrl, panEntity.Id, this.UserCredentials, device.SyncService.HubCapabilities));
            ObjectRepository.GetInstance(newPan.LocationId).AddItem(newPan);
        }
        else
            newPan = null;
        return newPan;
    }


    #endregion

    #region Public Methods
    /// <summary>
    /// Posts to "{deviceId}/DeletePAN". The "?Force=true" query is appended only when force is set,
    /// while the body always carries Force = true.
    /// </summary>
    public async Task DeletePanAsync(SatelliteCloudDevice device, bool force, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var COMMAND = "/DeletePAN";

        if (force)
            COMMAND += "?Force=true";

        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + COMMAND,
            JsonConvert.SerializeObject(new
            {
                Force = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        this.DisposeHttpRequestMessage(message, response);

        // Runs the repository sync after the delete request. The returned task completes only
        // after both steps finish.
        await this.SyncItemsAsync(token);
    }

    /// <summary>
    /// Posts a save request to "{deviceId}/Save". It is the only call here that passes a third
    /// argument, 180000, to SendAsync.
    /// </summary>
    public async Task SaveAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/Save",
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token, 180000);
        ApiResponse2 response = httpResponse;
        this.DisposeHttpRequestMessage(message, response);
    }


    /// <summary>
    /// Posts to "{deviceId}/StartProvisioning" and returns the reply deserialized straight into an
    /// ActionResult. Unlike the void methods, this one does not call DisposeHttpRequestMessage.
    /// </summary>
    public async Task<ActionResult> StartProvisioningAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        String COMMAND = "/StartProvisioning";
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + COMMAND,
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var return_obj = JsonConvert.DeserializeObject<ActionResult>(response.Content);
        return return_obj;
    }

    /// <summary>
    /// Same request and reply handling as StartProvisioningAsync, aimed at
    /// "{deviceId}/StopProvisioning".
    /// </summary>
    public async Task<ActionResult> StopProvisioningAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/StopProvisioning",
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var return_obj = JsonConvert.DeserializeObject<ActionResult>(response.Content);
        return return_obj;
    }

    /// <summary>
    /// Posts to "{deviceId}/ResetToFactoryDefaults" and ignores the reply entirely.
    /// </summary>
    public async Task ResetToFactoryDefaultsAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        String COMMAND = "/ResetToFactoryDefaults";
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + COMMAND,
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        await RestClient.SendAsync(message, token);
        //NO Return object
    }

    /// <summary>
    /// Posts to "{deviceId}/StartFirmwareUpdates" and returns the reply parsed as an ActionResult.
    /// </summary>
    public async Task<ActionResult> StartFirmwareUpdatesAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/StartFirmwareUpdates",
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }

    /// <summary>
    /// Posts to "{deviceId}/StopFirmwareUpdates" and returns the reply parsed as an ActionResult.
    /// </summary>
    public async Task<ActionResult> StopFirmwareUpdatesAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/StopFirmwareUpdates",
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }

    /// <summary>
    /// Posts to "{deviceId}/GetFirmwareUpdateStatus". An empty reply returns null. Otherwise the
    /// FirmwareUpdateProgressEntity in the envelope is wrapped in a FirmwareUpdateProgress, which
    /// is returned as the FirmwareUpdateStatus result.
    /// </summary>
    public async Task<FirmwareUpdateStatus> GetFirmwareUpdateStatusAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/GetFirmwareUpdateStatus",
            JsonConvert.SerializeObject(new
            {
                StartProvision = true
            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;
        // Only an exactly empty string counts as "no status". Any other content, including
        // whitespace, goes to the JSON parser.
        if(resultAsString == "")
        {
            return null;
        }
        ApiResponse<FirmwareUpdateProgressEntity> result = JsonConvert.DeserializeObject<ApiResponse<FirmwareUpdateProgressEntity>>(resultAsString);
        FirmwareUpdateProgress progress = new FirmwareUpdateProgress(result.CloudResponseEntity);
        return progress;

    }

    /// <summary>
    /// Fetches all keypads from the root client. skipButtons becomes "nobuttons=True" or
    /// "nobuttons=False". Empty content gives null rather than an empty sequence.
    /// </summary>
    public async Task<IEnumerable<Keypad>> GetKeypadsAsync(bool skipButtons, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Get, "keypads?nobuttons=" + skipButtons, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;

        ApiResponse<IEnumerable<Keypad>> result = JsonConvert.DeserializeObject<ApiResponse<IEnumerable<Keypad>>>(resultAsString);


        return result.CloudResponseEntity;
    }

    /// <summary>
    /// Fetches one keypad by name. The name is appended to the path without encoding, and an empty
    /// reply returns null.
    /// </summary>
    public async Task<Keypad> GetKeypadAsync(string name,CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Get, "keypads/" + name, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;

        var result = JsonConvert.DeserializeObject<ApiResponse<Keypad>>(resultAsString);


        return result.CloudResponseEntity;
    }

    /// <summary>
    /// Sends a button action to "keypads/{keypad}/buttons/{button}/{action}" and returns the keypad
    /// state from the reply, or null if the reply is empty.
    /// </summary>
    public async Task<Keypad> SetButtonStateAsync(string keypadName, string buttonName, string action, int? level, bool restore, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var command = "keypads/{0}/buttons/{1}/{2}?idempotency_key={3}&clientId={4}";
        // The idempotency key is the first 8 hex characters of a new Guid, such as "3f2504e0", so
        // every call gets a fresh key. clientId tags the request with this program's
        // ObjectRepository.ClientId.
        var uri = string.Format(command, keypadName, buttonName, action, Guid.NewGuid().ToString().Substring(0, 8), ObjectRepository.ClientId.ToString());
        string postMessage = "";
        // The body depends on the inputs. With a level it is {level, restore}. With no level and
        // any action other than "pushbutton" (case-insensitive) it is {restore}. With action
        // "PushButton" and no level it stays "".
        if (level.HasValue)
        {
            postMessage = JsonConvert.SerializeObject(new
            {
                level = level.Value,
                restore = restore
            });
        }
        else if(!action.Equals("pushbutton", StringComparison.CurrentCultureIgnoreCase))
        {
            postMessage = JsonConvert.SerializeObject(new
            {
                restore = restore
            });
        }
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Post, uri, postMessage);
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;

        var result = JsonConvert.DeserializeObject<ApiResponse<Keypad>>(resultAsString);


        return result.CloudResponseEntity;
    }

    /// <summary>
    /// Posts a level to "keypads/{id}/setlevel" in the query string with an empty body. The reply's
    /// keypad is returned, or null if the reply is empty.
    /// </summary>
    public async Task<Keypad> SetKeypadLevelAsync(Guid keypadId, int level, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var command = "keypads/{0}/setlevel?level={1}&clientId={2}";
        var uri = string.Format(command, keypadId, level, ObjectRepository.ClientId.ToString());
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Post, uri, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;

        var result = JsonConvert.DeserializeObject<ApiResponse<Keypad>>(resultAsString);


        return result.CloudResponseEntity;
    }



    /// <summary>
    /// Lists lighting groups for this client id. Empty content returns null, otherwise the
    /// envelope's entity is returned.
    /// </summary>
    public async Task<IEnumerable<LightingGroup>> GetGroupsAsync(CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var command = "groups?clientId={0}";
        var uri = string.Format(command, ObjectRepository.ClientId.ToString());
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Get, uri, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;

        var result = JsonConvert.DeserializeObject<ApiResponse<IEnumerable<LightingGroup>>>(resultAsString);


        return result.CloudResponseEntity;
    }

    /// <summary>
    /// The empty path sends a GET to myRestClient's BaseUri itself, and the reply is read as
    /// SystemInfo.
    /// </summary>
    public async Task<SystemInfo> GetRootListAsync(CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var command = "";
        var uri = command;
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Get, uri, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;

        var result = JsonConvert.DeserializeObject<ApiResponse<SystemInfo>>(resultAsString);


        return result.CloudResponseEntity;
    }

    /// <summary>
    /// Posts a scene activation. When groupId has a value, the URI is rebuilt with an extra group
    /// parameter placed before level. The reply content is read but nothing is returned.
    /// </summary>
    public async Task ActivateSceneAsync(Guid sceneId, Guid? groupId, int level, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        var command = "scenes/{0}/activate?level={1}&clientId={2}";
        var uri = string.Format(command, sceneId, level, ObjectRepository.ClientId.ToString());
        if (groupId.HasValue)
        {
            uri = string.Format("scenes/{0}/activate?group={1}&level={2}&clientId={3}", sceneId, groupId, level, ObjectRepository.ClientId.ToString());
        }
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Post, uri, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

    }

    /// <summary>
    /// Fetches all lamps from the root client. The device argument is not used in the request. An
    /// empty reply returns null.
    /// </summary>
    public async Task<IEnumerable<Lamp>> GetLampsAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        String COMMAND = "lamps";
        ApiRequest message = this.BuildRequestMessage(HttpMethod.Get, COMMAND, "");
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if (resultAsString == "") return null;
        ApiResponse<List<Lamp>> result = JsonConvert.DeserializeObject<ApiResponse<List<Lamp>>>(resultAsString);
        var lamplist = result.CloudResponseEntity;

        return lamplist;
    }

    /// <summary>
    /// PUTs the lamp state to "lamps/{lampId}/state". An empty reply gives false, otherwise the
    /// result is ActionResult.Result.
    /// </summary>
    public async Task<bool> SetLampStateAsync(SatelliteCloudDevice device, Guid lampId, LampState state, CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        String COMMAND = "lamps/" + lampId + "/state";
        // NullValueHandling.Ignore leaves null properties out of the JSON, so only the fields set
        // on state are sent.
        var ignoreNullSerializer = new Newtonsoft.Json.JsonSerializerSettings();
        ignoreNullSerializer.NullValueHandling = NullValueHandling.Ignore;
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Put, COMMAND,
            JsonConvert.SerializeObject(state, ignoreNullSerializer));
        var httpResponse = await myRestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        if(resultAsString == "")
        {
            return false;
        }

        ActionResult result = JsonConvert.DeserializeObject<ActionResult>(resultAsString);

        return result.Result;
    }

    /// <summary>
    /// Returns the raw body of "{deviceId}/WebStats" as a string, with no parsing and no check of
    /// the token before sending.
    /// </summary>
    public async Task<string> GetWebStatsAsync(SatelliteCloudDevice device, CancellationToken token)
    {
        ApiRequest message =
            this.BuildRequestMessage(HttpMethod.Get, device.Entity.Id + "/WebStats", "");
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;
        var resultAsString = response.Content;

        return resultAsString;
    }

    /// <summary>
    /// Posts the date and time split into separate fields. The token is not checked before the
    /// request is built.
    /// </summary>
    internal async Task<ActionResult> SetDateTimeAsync(SatelliteCloudDevice device, DateTime dt, CancellationToken token)
    {
        // days is a DayOfWeek enum, which Newtonsoft serializes as its number by default, so a
        // Wednesday is sent as 3. dt is sent as given, with no time-zone conversion.
        ApiRequest message = BuildRequestMessage(HttpMethod.Post, device.Entity.Id + "/SetDateTime",
            JsonConvert.SerializeObject(new
            {
                dateOfMonth = dt.Day,
                month = dt.Month,
                years = dt.Year,
                days = dt.DayOfWeek,
                hours = dt.Hour,
                minutes = dt.Minute,
                seconds = dt.Second,

            })
        );
        var httpResponse = await RestClient.SendAsync(message, token);
        ApiResponse2 response = httpResponse;

        return JsonConvert.DeserializeObject<ActionResult>(response.Content);
    }
    #endregion
}
