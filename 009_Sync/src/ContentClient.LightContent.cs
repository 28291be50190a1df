/*
 * Fetches and posts LightContent records for the sync layer. GetChangedSince chooses between two
 * requests, based on _isUserContent as set at construction. For user content it sends a token and
 * since-timestamp request to the contents resource. Otherwise it sends a plain request to the
 * public contents resource. MergeItems always posts to the contents resource with the stored
 * token.
 */
using System;
using System.Collections.Generic;
using Oblania.Data;
using Oblania.Data.Entities;
using Newtonsoft.Json;
using RestSharp;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

public class ContentClient : SyncClient<LightContent>
{
    private const string ContentsResource = "contents";

    private const string PublicContentsResource = "contents/public";

    private readonly string _token;

    private readonly bool _isUserContent;

    public ContentClient(Endpoint endpoint, string token) : base(endpoint)
    {
        // A null token is what marks public content, so the flag and the token are set together
        // here; the other constructor sets only the flag and leaves _token null.
        _isUserContent = token != null;
        _token = token;
    }

    public ContentClient(Endpoint endpoint, bool isUserContent) : base(endpoint)
    {
        _isUserContent = isUserContent;
    }

    public override ApiResponse<LightContent> GetById(Guid id)
    {
        throw new NotImplementedException("Not used");
    }

    public override ApiResponse<LightContent> GetByIdIfModifiedSince(Guid id, DateTime since)
    {
        throw new NotImplementedException("Not used");
    }

    public override ApiResponse<List<LightContent>> GetChangedSince(DateTime since)
    {
        RestRequest request;
        // The public branch carries neither the token nor the since value, so the since argument
        // has no effect on that request.
        if (_isUserContent)
            request = UserAgent.CreateTokenSyncRequest(Method.GET, ContentsResource, _token, since);
        else
            request = UserAgent.CreateRequest(Method.GET, PublicContentsResource);

        ApiResponse<List<LightContent>> response = ExecuteDeserialized<ApiResponse<List<LightContent>>>(request);
        return response;
    }

    public override ApiResponse<List<Guid>> MergeItems(List<LightContent> items, DateTime since)
    {
        RestRequest request = UserAgent.CreateTokenSyncRequest(Method.POST, ContentsResource, _token, since);
        // The whole list travels as one JSON string in a form parameter named content, and the
        // reply is read as a list of Guids.
        request.AddParameter("content", JsonConvert.SerializeObject(items));
        ApiResponse<List<Guid>> response = ExecuteDeserialized<ApiResponse<List<Guid>>>(request);
        return response;
    }

    public override ApiResponse<List<LightContent>> GetAll()
    {
        throw new NotImplementedException("Not used");
    }
}
