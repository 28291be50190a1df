/*
 * Generic sync client for any class implementing ISyncable, with the read and write resources
 * named by the caller. GetChangedSince reads from the get resource and MergeItems posts to the
 * post resource. Both calls carry the same token and since timestamp, so one instance can read and
 * write through two different resources.
 */
using System;
using System.Collections.Generic;
using Oblania.Data;
using Newtonsoft.Json;
using RestSharp;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

public class SyncableClient<T> : SyncClient<T> where T : class, ISyncable
{
    private readonly string _token;

    private readonly string _getResource;

    private readonly string _postResource;

    /// <summary>
    /// The resource names are stored as given and not checked, so both may name the same resource.
    /// </summary>
    public SyncableClient(Endpoint endpoint, string token, string getResource, string postResource) : base(endpoint)
    {
        _token = token;
        _getResource = getResource;
        _postResource = postResource;
    }

    public override ApiResponse<T> GetById(Guid id)
    {
        throw new NotImplementedException("Not used");
    }

    public override ApiResponse<T> GetByIdIfModifiedSince(Guid id, DateTime since)
    {
        throw new NotImplementedException("Not used");
    }

    public override ApiResponse<List<T>> GetChangedSince(DateTime since)
    {
        RestRequest request = UserAgent.CreateTokenSyncRequest(Method.GET, _getResource, _token, since);
        ApiResponse<List<T>> response = ExecuteDeserialized<ApiResponse<List<T>>>(request);
        return response;
    }

    public override ApiResponse<List<Guid>> MergeItems(List<T> items, DateTime since)
    {
        RestRequest request = UserAgent.CreateTokenSyncRequest(Method.POST, _postResource, _token, since);
        // Items are serialized with JsonConvert defaults and sent as one form value named content;
        // the reply is read as a list of Guids.
        request.AddParameter("content", JsonConvert.SerializeObject(items));
        ApiResponse<List<Guid>> response = ExecuteDeserialized<ApiResponse<List<Guid>>>(request);
        return response;
    }

    public override ApiResponse<List<T>> GetAll()
    {
        throw new NotImplementedException("Not used");
    }
}
