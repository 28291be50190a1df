/*
 * Syncs ContentItem records with the server through the repository base: GetItemsSince fetches
 * items changed since a time, and MergeItems posts local items back and gets Guids in reply. The
 * other three repository calls throw NotImplementedException. Whether a fetch is scoped is fixed
 * at construction, and every request is built by Identity and sent through the inherited
 * ExecuteAndDeserialize.
 */
using System.Collections.Generic;
using Oblania.Data;
using System;
using RestSharp;
using Newtonsoft.Json;

public class ContentClient : RepositoryBase<ContentItem>
{
    private const string ContentsResource = "contents";
    private const string PublicContentsResource = "contents/public";
    private readonly string scope;
    private readonly bool isScoped;

    /// <summary>
    /// A non-null scope turns scoping on; passing null gives an unscoped client that has no scope
    /// value.
    /// </summary>
    public ContentClient(Endpoint endpoint, string scope) : base(endpoint)
    {
        this.isScoped = (scope != null);
        this.scope = scope;
    }

    /// <summary>
    /// Sets the scoped flag directly and leaves scope null.
    /// </summary>
    public ContentClient(Endpoint endpoint, bool isScoped) : base(endpoint)
    {
        this.isScoped = isScoped;
    }

    public override ApiResponse<ContentItem> GetItemById(Guid id)
    {
        throw new NotImplementedException(StringLookup.GetString(11642));
    }

    public override ApiResponse<ContentItem> GetItemByIdNewerThan(Guid id, DateTime since)
    {
        throw new NotImplementedException(StringLookup.GetString(11642));
    }

    public override ApiResponse<List<ContentItem>> GetItemsSince(DateTime since)
    {
        RestRequest restRequest;
        // A scoped fetch sends both scope and since; the unscoped request carries neither, so
        // since has no effect on that branch.
        if (isScoped)
        {
            restRequest = Identity.CreateScopedSince(Method.GET, StringLookup.GetString(10963), this.scope, since);
        }
        else
        {
            restRequest = Identity.Create(Method.GET, StringLookup.GetString(10968));
        }
        var response = this.ExecuteAndDeserialize<ApiResponse<List<ContentItem>>>(restRequest);
        return response;
    }

    public override ApiResponse<List<Guid>> MergeItems(List<ContentItem> items, DateTime since)
    {
        // Built as a scoped request whatever isScoped says; the whole item list goes as one JSON
        // string in a single parameter.
        var request     = Identity.CreateScopedSince(Method.POST, StringLookup.GetString(10963), this.scope, since);
        request.AddParameter(StringLookup.GetString(11634), JsonConvert.SerializeObject(items));
        var response    = this.ExecuteAndDeserialize<ApiResponse<List<Guid>>>(request);
        return response;
    }

    public override ApiResponse<List<ContentItem>> GetAllItems()
    {
        throw new NotImplementedException(StringLookup.GetString(11642));
    }
}
