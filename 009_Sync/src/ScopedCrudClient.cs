/*
 * Generic scoped repository for any class type that implements IEntity. It fetches records changed
 * since a given time from listResource and posts local records to mergeResource, both under the
 * scope given at construction. The lookup-by-id and get-all calls throw NotImplementedException.
 */
using System;
using System.Collections.Generic;

using Oblania.Data;
using RestSharp;
using Newtonsoft.Json;

public class ScopedCrudClient<T> : RepositoryBase<T> where T: class, IEntity
{
    private readonly string scope;
    private readonly string listResource;
    private readonly string mergeResource;

    public ScopedCrudClient(Endpoint endpoint, string scope, string listResource, string mergeResource) : base(endpoint)
    {
        this.scope = scope;
        this.listResource = listResource;
        this.mergeResource = mergeResource;
    }

    public override ApiResponse<T> GetItemById(Guid id)
    {
        throw new NotImplementedException(StringLookup.GetString(11642));
    }

    public override ApiResponse<T> GetItemByIdNewerThan(Guid id, DateTime since)
    {
        throw new NotImplementedException(StringLookup.GetString(11642));
    }

    public override ApiResponse<List<T>> GetItemsSince(DateTime since)
    {
        // Identity receives since along with the scope, and the response is deserialized into a
        // list of T.
        var request     = Identity.CreateScopedSince(Method.GET, this.listResource, this.scope, since);
        var response    = this.ExecuteAndDeserialize<ApiResponse<List<T>>>(request);
        return response;
    }

    public override ApiResponse<List<Guid>> MergeItems(List<T> items, DateTime since)
    {
        // Sends the whole list as one JSON string in a single parameter, along with since; the
        // reply is a list of Guids.
        var request     = Identity.CreateScopedSince(Method.POST, this.mergeResource, this.scope, since);
        request.AddParameter(StringLookup.GetString(11634), JsonConvert.SerializeObject(items));
        var response    = this.ExecuteAndDeserialize<ApiResponse<List<Guid>>>(request);
        return response;
    }

    public override ApiResponse<List<T>> GetAllItems()
    {
        throw new NotImplementedException(StringLookup.GetString(11642));
    }
}
