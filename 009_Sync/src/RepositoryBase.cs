/*
 * Declares the read and merge calls that a repository of IEntity reference types must supply, on
 * top of the shared REST client setup chosen by the endpoint.
 */
using System;

using RestSharp;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

using Oblania.Data;

public abstract class RepositoryBase<TYPE> : S3ClientBase 
    where TYPE : class, IEntity
{
    public RepositoryBase(Endpoint endpoint) : base (endpoint)
    {
    }

    public abstract ApiResponse<List<TYPE>> GetItemsSince(DateTime since);
    public abstract ApiResponse<List<TYPE>> GetAllItems();
    public abstract ApiResponse<List<Guid>> MergeItems(List<TYPE> items, DateTime timestamp);
    public abstract ApiResponse<TYPE> GetItemById(Guid id);
    public abstract ApiResponse<TYPE> GetItemByIdNewerThan(Guid id, DateTime newerThan);
}
