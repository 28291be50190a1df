/*
 * Syncs lightweight content categories with the web API, either through the token-authenticated
 * sync controller or, without a token, through the public listing. A single flag, fixed at
 * construction, picks the path for both reading and merging. Only GetChangedSince and MergeItems
 * talk to the server; GetById, GetByIdIfModifiedSince and GetAll throw NotImplementedException.
 */
using Oblania.Data;
using Oblania.Data.Entities;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Oblania.Sync
{
    public class ContentCategoryClient : SyncClient<LightContentCategory>
    {
        private const String ControllerNameLightContentCategories = "content_categories";
        private const String ControllerNameLightContentCategoriesPublic = "content_categories/public";
        private readonly string externalAccessToken;
        private readonly bool authenticatedEndpoint;

        public ContentCategoryClient(Endpoint endpoint, String externalAccessToken) : base(endpoint)
        {
            // A null token makes the client unauthenticated, so reads go to the public listing and
            // merges send nothing.
            this.authenticatedEndpoint = (externalAccessToken != null);
            this.externalAccessToken = externalAccessToken;
        }

        public ContentCategoryClient(Endpoint endpoint, bool authenticatedEndpoint) : base(endpoint)
        {
            // This constructor does not set the token, so the token field stays null.
            this.authenticatedEndpoint = authenticatedEndpoint;
        }

        public override ApiResponse<LightContentCategory> GetById(Guid id)
        {
            throw new NotImplementedException("Not used");
        }

        public override ApiResponse<LightContentCategory> GetByIdIfModifiedSince(Guid id, DateTime lastSync)
        {
            throw new NotImplementedException("Not used");
        }

        public override ApiResponse<List<LightContentCategory>> GetChangedSince(DateTime lastSync)
        {
            RestRequest request;
            if (authenticatedEndpoint)
            {
                request = UserAgent.CreateTokenSyncRequest(RestSharp.Method.GET, ControllerNameLightContentCategories, externalAccessToken, lastSync);
                // Only the authenticated request gets the fixed version=1-3 value, appended
                // directly to the resource text.
                request.Resource = request.Resource + "&version=1-3";
            }
            else
            {
                // The public listing is requested with no token and no lastSync, so lastSync has
                // no effect on this path.
                request = UserAgent.CreateRequest(RestSharp.Method.GET, ControllerNameLightContentCategoriesPublic);
            }
            return ExecuteDeserialized<ApiResponse<List<LightContentCategory>>>(request);
        }

        public override ApiResponse<List<Guid>> MergeItems(List<LightContentCategory> update, DateTime now)
        {
            if (authenticatedEndpoint)
            {
                RestRequest request = UserAgent.CreateTokenSyncRequest(RestSharp.Method.POST, ControllerNameLightContentCategories, externalAccessToken, now);
                request.AddParameter("content", JsonConvert.SerializeObject(update));
                return ExecuteDeserialized<ApiResponse<List<Guid>>>(request);
            }
            // An unauthenticated client makes no request and returns null instead of a response,
            // so callers must check for null.
            return null;
        }

        public override ApiResponse<List<LightContentCategory>> GetAll()
        {
            throw new NotImplementedException("Not used");
        }
    }
}
