/*
 * Keeps a local object repository in sync with a REST server, for one kind of repository object
 * `T` that wraps an entity `E`. Requests are built by `CreateNetworkRequest` and sent through a
 * lazily created shared client, and most responses pass through `CheckResponseForSuccess`, which
 * turns failures into exceptions. A full sync fetches the entity list and hands it to
 * `ParseSyncObjectFromEntityAndSync`, which reconciles it with the repository. Update and refresh
 * calls are skipped when the shared availability flag says the repository already holds this data.
 * Updates for many entities are sent in batches of 500.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Newtonsoft.Json;
using com.oblania.IoC;
using Oblania.Hub;
using System.Threading;
using System.IO;
using System.Text;
using Ionic.Zlib;
using N4Utilities;


namespace com.oblania.API.Implementation
{
    internal class SyncService<T, E> : CachedSyncServiceBase, ISyncService<T>, ISyncService
        where T : class, IIdentifiable, IEntityContainer<E>, ISyncServiceContainer
        where E : Entities.BaseEntity
    {

        #region Properties 

        /// <summary>
        /// Used as the client's base address, so every resource passed to `CreateNetworkRequest` is
        /// relative to it. It also appears in error descriptions.
        /// </summary>
        protected string _requestBasePath;
        private IRestClient _client;

        /// <summary>
        /// Creates the client the first time it is read and reuses it after that. The base address
        /// is set only at creation, so later changes to `_requestBasePath` do not reach an existing
        /// client.
        /// </summary>
        protected IRestClient Client {
            get {
                if (_client == null) {
                    _client = DependencyFactory.CreateRestClient (DependencyFactory.RestServerType.SatelliteCloud);
                    _client.BaseAddress = _requestBasePath;
                }
                return _client;
            }
        }

        public SyncService(string serverUrl, string baseUrl, ObjectRepository repo, IUserCredentials userCredentials, IHubCapabilities hubCaps)
        {
            _requestBasePath = baseUrl;
            _objRepo = repo;
            UserCredentials = userCredentials;
            ServerUrl = serverUrl;
            HubCapabilities = hubCaps;
        }

        /// <summary>
        /// Reading this forces the client to be created. It returns whatever the most recent
        /// `CreateNetworkRequest` stored, or the client's default before any request.
        /// </summary>
        public string CredentialsUN {
            get {
                return Client.CredentialsUN;
            }
        }

        public string CredentialsPW {
            get {
                return Client.CredentialsPW;
            }
        }

        /// <summary>
        /// Builds a request with a JSON body, and copies the current credentials onto the shared
        /// client each time. A change to `UserCredentials` therefore applies from the next request
        /// onward. Callers with no payload pass an empty string, not null, because `body.Length` is
        /// read.
        /// </summary>
        protected IRestRequest CreateNetworkRequest(HttpMethod method, string resource, string body)
        {
            Client.CredentialsUN = UserCredentials == null ? null : UserCredentials.Username;
            Client.CredentialsPW = UserCredentials == null ? null : UserCredentials.Password;

                var request = DependencyFactory.CreateRestRequest(DependencyFactory.RestServerType.SatelliteCloud);
                request.Method = method;
                request.Resource = resource;
                // Example: a 2000-character body sent to a hub that supports compression goes out
                // zlib-compressed and Base64-encoded. A 1024-character body, or any body sent to a
                // hub without that support, is sent as plain text.
                if (body.Length > 1024 && HubCapabilities.SupportsCompressedBody)
            {
                request.AddParameter("application/json", System.Convert.ToBase64String(CompressBody(body)), RequestParameterType.RequestBody);
            }
            else {
                request.AddParameter("application/json", body, RequestParameterType.RequestBody);
            }
            return request;
        }

        /// <summary>
        /// True only when the shared map has an entry for this repository's `PANId` and that entry
        /// is true. A missing entry counts as false. The lock keeps this read separate from writers
        /// that use `_availObjLock`.
        /// </summary>
        bool _newObjectRepoAvailable {
            get {
                var isAvail = false;
                lock (_availObjLock) {
                    return _ObjectRepositoryAvailable.TryGetValue(_objRepo.PANId, out isAvail) && isAvail;
                }
            }
        }

        private byte[] CompressBody(string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            using (var input = new MemoryStream(bytes, 0, bytes.Length)) {
                using (var output = new MemoryStream()) {
                    // The stream is created with `leaveOpen` set to true, so disposing it flushes
                    // the final compressed block without closing `output`. That is why `ToArray`
                    // runs after this block ends and not inside it.
                    using (var zlib = new ZlibStream(output, CompressionMode.Compress, CompressionLevel.Default, true)) {
                        input.CopyTo(zlib);
                    }
                    return output.ToArray();
                }
            }
        }
        #endregion

        #region Funcs

        /// <summary>
        /// Plain string concatenation with no separators added, so `serverUrl` and `path` must
        /// already carry any slashes needed around the versioning segment.
        /// </summary>
        protected static string BuildRequestPath (string serverUrl, string path)
        {
            return serverUrl + Constants.RestAPIVersioningPath + path;
        }
        #endregion

        #region Identification

        public virtual async Task IdentifyAsync(T obj, ushort timeout, CancellationToken token)
        {
            // The timeout is placed in the URL path, not in the body. The response is awaited but
            // not checked.
            var request = CreateNetworkRequest(HttpMethod.Post, $"{obj.Entity.Id}/identify/{timeout}", JsonConvert.SerializeObject(new { Value = true }));
            var response = await Client.ExecuteTaskAsync(request, token);
        }

        public virtual async Task UnidentifyAsync (T obj, CancellationToken token)
        {
            var request = CreateNetworkRequest (HttpMethod.Post, $"{obj.Entity.Id}/unidentify", JsonConvert.SerializeObject (new { Value = true }));
            var response = await Client.ExecuteTaskAsync (request, token);
        }

        public virtual async Task ActivateAsync (T obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // The request carries the client id in the path and the full serialized entity in the
            // body. After a successful response, the code resyncs the whole collection so the
            // repository reflects what the server now holds.
            var request = CreateNetworkRequest(HttpMethod.Post, $"{obj.Entity.Id}/activate/{ObjectRepository.ClientId}", JsonConvert.SerializeObject(obj.Entity));
            var response = await Client.ExecuteTaskAsync(request, token);
            CheckResponseForSuccess(request, response);
            await SyncItemsAsync(token);
        }

        public virtual async Task DeactivateAsync(T obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var request = CreateNetworkRequest(HttpMethod.Post, $"{obj.Entity.Id}/deactivate/{ObjectRepository.ClientId}", JsonConvert.SerializeObject(obj.Entity));
            var response = await Client.ExecuteTaskAsync(request, token);
            CheckResponseForSuccess(request, response);
            await SyncItemsAsync(token);
        }
        #endregion

        #region Updates

        /// <summary>
        /// Silently drops any item that is not a `T` before delegating.
        /// </summary>
        public async Task UpdateItemsAsync(IEnumerable<IIdentifiable> objs, CancellationToken token)
        {
            await UpdateItemsAsync(objs.OfType<T>(), token);
        }


        public async virtual Task UpdateItemsAsync(IEnumerable<T> objsEnum, CancellationToken token)
        {
            // The array is built first, so a lazy sequence is enumerated only once.
            var len = objsEnum.ToArray();
            if (!len.Any()) {
                return;
            }
            token.ThrowIfCancellationRequested();
            List<E> entitiesToUpdate = new List<E>();
            foreach (var obj in len) {
                E entity = obj.Entity;
                // Items that are new to the repository are added before the upload, so they are
                // already there even if the request then fails.
                if (_objRepo.GetItem<T>(entity.Id) == null)
                    _objRepo.AddItem(obj);
                entitiesToUpdate.Add(entity);

            }
            // Sends every collected entity through the batched overload, whatever the repository
            // availability flag says.
            var task = UpdateEntityAsync(entitiesToUpdate, token);
            await task;

        }


        public virtual async Task UpdateItemAsync(T obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            var entity = obj.Entity;

            // The object is registered in the repository even when the network update is skipped
            // below.
            if (_objRepo.GetItem<T>(entity.Id) == null)
                _objRepo.AddItem(obj);

            if (_newObjectRepoAvailable) //the repo knows about this object.  Don't need to do separate request.
                return;

            var task = UpdateEntityAsync(entity, token);
            await task;

        }

        /// <summary>
        /// Refreshes the item by synchronizing from the server.
        /// </summary>
        /// <returns>The item async.</returns>
        /// <param name="obj">Object to refresh.</param>
        /// <param name="token">Token.</param>
        public virtual async Task RefreshItemAsync (T obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested ();
            var entity = obj.Entity;
            if (_newObjectRepoAvailable) {
                return;
            }
            var resp = await FetchEntityAsync (entity, token);
            // `FetchEntityAsync` already throws on a failed response, and this guard also leaves
            // the object unchanged when the decoded result is not a success.
            if (resp.IsSuccess) {
                obj.SetEntity(resp.NetworkObject);
            }
        }


        public virtual async Task<IEnumerable<T>> SyncItemsAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // An empty resource means a GET on the base path, which returns the whole collection.
            return await SyncItemsAsync("", token);
        }


        public async Task DeleteItemAsync(T obj, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Uses `obj.Id`, while the other calls build paths from `obj.Entity.Id`. The
            // repository is changed only on HTTP 200; any other status leaves it as it was.
            var request = CreateNetworkRequest(HttpMethod.Delete, $"{obj.Id}", "");
            var response = await Client.ExecuteTaskAsync(request, token);
            if (response.StatusCode == HttpStatusCode.OK) { //ie, it was deleted.
                _objRepo.RemoveItem<T>(obj);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Reconciles the repository with the server list by marking everything as deleted,
        /// clearing the mark for each entity that comes back, and then removing whatever is still
        /// marked.
        /// </summary>
        public IEnumerable<T> ParseSyncObjectFromEntityAndSync(IEnumerable<E> entityList)
        {
            _objRepo.MarkAllAsDeleted<T>();
            IList<T> objects = new List<T>();
            // A null list is handled as an empty one, so no entity clears the mark set by
            // `MarkAllAsDeleted`, and everything is left marked for the removal step.
            foreach (E entity in entityList ?? new E[] {})
            {
                //See if object already in repository
                T obj = _objRepo.GetItem<T>(entity.Id);
                if (obj != null)
                {
                    obj.SetSyncService(this);
                    obj.SetEntity(entity);
                    //If not ready for deletion, update it with the serialized entity.
                    obj.DeletedFromServer = false;
                }
                else
                {
                    obj = Entities.ObjectFactory.CreateObject<T>(entity, this);
                    //Otherwise create it based on the serialized entity, and add it to the repo.
                    _objRepo.AddItem<T>(obj);
                }

                objects.Add(obj);
            }
            // This runs after the loop so that objects created in this pass and objects whose mark
            // was cleared are kept.
            _objRepo.RemoveAllDeletedItems<T>();
            return objects;
        }
        #endregion

        #region Synchronization
        //Get all items of some requested type.

        public virtual async Task<IEnumerable<T>> SyncItemsAsync(string resource, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // A response with an empty body comes back as an empty successful list, which still
            // runs the reconciliation above.
            var fetchResponse = await FetchEntitiesAsync(resource, token);
            return ParseSyncObjectFromEntityAndSync(fetchResponse.NetworkObject);

        }

        #endregion

        #region Background Updating Functions

        /// Send entity to server
        protected virtual async Task UpdateEntityAsync(E entity, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // A single entity is sent as a PUT to its own id path.
            var request = CreateNetworkRequest (HttpMethod.Put, $"{entity.Id}", JsonConvert.SerializeObject (entity));
            var response = await Client.ExecuteTaskAsync (request, token);
            CheckResponseForSuccess (request, response);
        }

        /// Send collection of entities to server
        protected async Task UpdateEntityAsync(IEnumerable<E> entities, CancellationToken token)
        {
            // Pairs each entity with its position and groups by position divided by 500. For
            // example, 1200 entities become batches of 500, 500 and 200, sent in that order.
            var bucketedEntities = entities.Select((s, i) => new { Index = i, Value = s })
                                   .GroupBy(x => x.Index / 500)
                                    .Select(grp => grp.Select(x => x.Value).ToArray())
                                    .ToArray();

            foreach(var intEntities in bucketedEntities)
            {
                token.ThrowIfCancellationRequested();
                var request = CreateNetworkRequest(HttpMethod.Put, "", JsonConvert.SerializeObject(intEntities));

                var response = await Client.ExecuteTaskAsync(request, token);

                // A failed batch throws here, so later batches are not sent while earlier ones
                // stay applied on the server.
                CheckResponseForSuccess(request, response);

            }
        }

        protected async Task<RestSubmissionResult<E>> FetchEntityAsync(E entity, CancellationToken token, int? timeoutOverride = null)
        {
            token.ThrowIfCancellationRequested();
            var request = CreateNetworkRequest (HttpMethod.Get, $"{entity.Id}", "");
            // `timeoutOverride` is passed through to the client. Null leaves the client's own
            // timeout in effect.
            var response = await Client.ExecuteTaskAsync (request, token, timeoutOverride);
            CheckResponseForSuccess (request, response);
            var getContent = response.Content;
            var objRecvd = JsonConvert.DeserializeObject<RestSubmissionResult<E>>(getContent);
            return objRecvd;
        }

        /// <summary>
        /// A transport error is remembered and the attempt is skipped, then rethrown once all
        /// attempts are used up. The loop bound `_tryNum` is currently 1, so there is a single
        /// attempt.
        /// </summary>
        protected async Task<RestSubmissionResult<List<E>>> FetchEntitiesAsync(string resource, CancellationToken token)
        {
            Exception exception = null;
            var _tryNum = 1;
            for (int i = 0; i < _tryNum; i++)
            {
                var request = CreateNetworkRequest(HttpMethod.Get, resource, "");
                var response = await Client.ExecuteTaskAsync(request, token);

                if (response.ErrorException != null) {
                    exception = response.ErrorException;
                    continue;
                }
                var content = response.Content;
                // An empty body skips the success check entirely and falls through to the empty
                // result below.
                if (content != "")
                {
                    CheckResponseForSuccess(request, response);
                    var objRecvd = JsonConvert.DeserializeObject<RestSubmissionResult<List<E>>>(content);
                    return objRecvd;
                }
            }
            if (exception != null)
                throw exception;
            return new RestSubmissionResult<List<E>>() //nothing exploded, we just didn't get any content
            {
                NetworkObject = new List<E>(),
                ErrorMessage = null,
                IsSuccess = true
            };
        }

        #endregion

        #region Helpers

        /// <summary>
        /// A transport exception is wrapped together with a description of the request. Otherwise
        /// the body's `SuccessResult` decides the outcome, and the HTTP status code is only carried
        /// along in the exception.
        /// </summary>
        public void CheckResponseForSuccess(IRestRequest request, IRestResponse response)
        {
            if (response.ErrorException != null)
            {
                throw new RestServerException(GenerateRequestInfoString(request), response.ErrorException);
            }

            // ie, something was sent to the server that it couldn't understand or the server crashed.
            var code = response.StatusCode;
            var waldo = response.Content;
            // Newtonsoft returns null for an empty string, which leads to `String_is_empty` below.
            // Text that is not valid JSON makes this call throw a JSON exception before any of
            // these checks run.
            var waldoObj = JsonConvert.DeserializeObject<SuccessResult>(waldo);
            if (waldoObj == null || waldoObj.IsSuccess == false)
            {
                N4Utilities.Common.N4StatusCode serverCode;
                if (waldoObj != null)
                {
                    // The parse ignores case. Text that matches no enum member, including null
                    // text, becomes `Unknown`.
                    var isValid = Enum.TryParse<N4Utilities.Common.N4StatusCode>(waldoObj.StatusCodeText, true, out serverCode);
                    if (!isValid)
                    {
                        serverCode = N4Utilities.Common.N4StatusCode.Unknown;
                    }
                }
                else if (string.IsNullOrEmpty(waldo))
                    serverCode = N4Utilities.Common.N4StatusCode.String_is_empty;
                else
                    serverCode = N4Utilities.Common.N4StatusCode.Really_Basic_Syntax_Check_Failed;

                // The body was present but did not decode to an object, for example the literal
                // text `null`, so it is reported as a failed syntax check.
                throw new RestServerRequestException(serverCode, code, GenerateRequestInfoString(request));
            }

        }

        /// <summary>
        /// Builds a newline-separated description of the method, base path and resource. Any part
        /// that is null is left out, and the resource line, when present, comes last with no
        /// trailing newline.
        /// </summary>
        string GenerateRequestInfoString(IRestRequest request)
        {
            var requestInfo = "";
            if (request.Method != null)
            {
                requestInfo += $"RequestMethod: {request.Method.ToString()}\n";
            }
            if (_requestBasePath != null)
            {
                requestInfo += $"_requestBasePath: {_requestBasePath.ToString()}\n";
            }
            if (request.Resource != null)
            {
                requestInfo += $"Resource: {request.Resource}";
            }
            return requestInfo;
        }

        #endregion
    }
}
