/*
 * Reads and writes locations through the web API's locations controller, and every request carries
 * the access token given at construction. The four read calls tag their URL with the running
 * application's version as ds_version, falling back to "testing" when there is no entry assembly.
 * MergeItems posts the whole list as JSON built with this client's serializer settings. Alongside
 * it go a few fields of the first location and the machine name. ShareLocationAsync is the only
 * asynchronous call; it posts an email address to a location's share route and returns a result
 * with no content.
 */
using Oblania.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Data.Entities;
using System.Threading.Tasks;
using RestSharp;
using Oblania.Utils;
using System.Reflection;
using Newtonsoft.Json;

namespace Oblania.Sync
{
    public class LocationClient : SyncClient<Location>
    {
        private const String ControllerNameLocations = "locations";
        private const String ControllerNameSingleLocation = "locations";
        private readonly String externalAccessToken;

        /// <summary>
        /// Used only when MergeItems serializes the list: null properties are left out, objects get
        /// $id/$ref markers so an instance referenced twice is written once, and reference loops
        /// are written as references rather than rejected.
        /// </summary>
        private JsonSerializerSettings jsonSettings;

        public LocationClient(Endpoint endpoint, String externalAccessToken) : base(endpoint)
        {
            this.externalAccessToken = externalAccessToken;
            jsonSettings = new JsonSerializerSettings();
            jsonSettings.ObjectCreationHandling = ObjectCreationHandling.Replace;
            jsonSettings.NullValueHandling = NullValueHandling.Ignore;
            jsonSettings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
            jsonSettings.ReferenceLoopHandling = ReferenceLoopHandling.Serialize;
        }

        public override ApiResponse<List<Location>> GetChangedSince(DateTime lastSync)
        {
            RestRequest request = UserAgent.CreateTokenSyncRequest(RestSharp.Method.GET, ControllerNameLocations, externalAccessToken, lastSync);

            string version = "";
            // GetEntryAssembly returns null when the process has no managed entry point, as under
            // some test hosts, and the version then reads "testing".
            Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
            if (asm == null)
                version = "testing";
            else
                version = asm.GetName().Version.ToString();

            request.Resource = String.Format("{0}&ds_version={1}", request.Resource, version);

            ApiResponse<List<Location>> res = ExecuteDeserialized<ApiResponse<List<Location>>>(request);
            return res;
        }

        public override ApiResponse<List<Location>> GetAll()
        {
            RestRequest request = UserAgent.CreateTokenRequest(RestSharp.Method.GET, ControllerNameLocations, externalAccessToken);

            // Same null-checked version lookup that the other read methods do inline.
            string version = GetAppVersion();

            request.Resource = String.Format("{0}&ds_version={1}", request.Resource, version);

            ApiResponse<List<Location>> res = ExecuteDeserialized<ApiResponse<List<Location>>>(request);
            return res;
        }

        public override ApiResponse<List<Guid>> MergeItems(List<Location> update, DateTime lastSync)
        {
            RestRequest request = UserAgent.CreateTokenSyncRequest(RestSharp.Method.POST, ControllerNameLocations, externalAccessToken, lastSync);
            request.AddParameter("content", JsonConvert.SerializeObject(update, jsonSettings)); // Adds a form data, header (for RequestFormat Xml), segment or querystring parameter to the request
            // First throws InvalidOperationException on an empty list, so update must hold at
            // least one location; only that first location's fields are sent separately.
            Location location = update.First();
            request.AddParameter("id", location.Id);
            // These values are JSON-encoded, so a title Hall goes out as "Hall" with its quotes,
            // while id is added unencoded.
            request.AddParameter("updated_at", JsonConvert.SerializeObject(location.UpdatedAt));
            request.AddParameter("title", JsonConvert.SerializeObject(location.Title));
            // The local machine's name is sent as well, JSON-encoded like the fields above.
            request.AddParameter("pc_name", JsonConvert.SerializeObject(Environment.MachineName));
            ApiResponse<List<Guid>> res = ExecuteDeserialized<ApiResponse<List<Guid>>>(request);
            return res;
        }

        public override ApiResponse<Location> GetById(Guid id)
        {
            // The id becomes part of the path, giving locations/{id} for both single-item lookups.
            RestRequest request = UserAgent.CreateTokenRequest(RestSharp.Method.GET, ControllerNameSingleLocation + "/" + id.ToString(), externalAccessToken);

            string version = "";
            Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
            if (asm == null)
                version = "testing";
            else
                version = asm.GetName().Version.ToString();

            request.Resource = String.Format("{0}&ds_version={1}", request.Resource, version);

            return ExecuteDeserialized<ApiResponse<Location>>(request);
        }

        public override ApiResponse<Location> GetByIdIfModifiedSince(Guid id, DateTime lastSync)
        {
            // Same as GetById, but the request is built with lastSync so the server can judge
            // whether the location changed.
            RestRequest request = UserAgent.CreateTokenSyncRequest(RestSharp.Method.GET, ControllerNameSingleLocation + "/" + id.ToString(), externalAccessToken, lastSync);

            string version = "";
            Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
            if (asm == null)
                version = "testing";
            else
                version = asm.GetName().Version.ToString();

            request.Resource = String.Format("{0}&ds_version={1}", request.Resource, version);

            return ExecuteDeserialized<ApiResponse<Location>>(request);
        }

        public async Task<ApiResult> ShareLocationAsync(Guid locationId, String email)
        {
            RestRequest request = UserAgent.CreateTokenRequest(RestSharp.Method.POST, ControllerNameLocations + "/" + locationId.ToString() + "/share", externalAccessToken);
            request.AddParameter("email", email); // Adds a form data, header (for RequestFormat Xml), segment or querystring parameter to the request
            // Unlike the other calls, this awaits ExecuteAsync and returns a bare ApiResult with
            // no content.
            ApiResult res = await ExecuteAsync<ApiResult>(request);
            return res;
        }

        private string GetAppVersion()
        {
            Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
            if (asm == null)
                return "testing";
            return asm.GetName().Version.ToString();
        }
    }
}
