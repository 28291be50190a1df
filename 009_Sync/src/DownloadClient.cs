/*
 * Reads download metadata from the server and fetches file bytes. GetByKey and GetByCode each look
 * up one record, and GetListSince lists downloadable items changed after a time. DownloadFile then
 * fetches the bytes of an item returned by those calls.
 */
using System;
using System.Collections.Generic;

using Oblania.Data;
using RestSharp;

public class DownloadClient : S3ClientBase
{
    public DownloadClient(Endpoint endpoint) : base(endpoint)
    {
    }

    public ApiResponse<KeyedRecord> GetByKey(string key)
    {
        var restRequest = Identity.CreateWithKey(Method.GET, StringLookup.GetString(11619), key);
        var result = this.ExecuteAndDeserialize<ApiResponse<KeyedRecord>>(restRequest);
        return result;
    }

    public ApiResponse<DownloadableItem> GetByCode(string code)
    {
        var restRequest = Identity.CreateWithKey(Method.GET, StringLookup.GetString(11537), code);
        var result = this.ExecuteAndDeserialize<ApiResponse<DownloadableItem>>(restRequest);
        return result;
    }

    public ApiResponse<List<DownloadableItem>> GetListSince(DateTime since)
    {
        var restRequest = Identity.CreateSince(Method.GET, StringLookup.GetString(11527), since);
        var result = this.ExecuteAndDeserialize<ApiResponse<List<DownloadableItem>>>(restRequest);
        return result;
    }

    /// <summary>
    /// Uses a separate RestClient rooted at a fixed looked-up base URL rather than the inherited
    /// endpoint; Replace strips every occurrence of that base from item.Url, and what is left is
    /// sent as the request path relative to it.
    /// </summary>
    public byte[] DownloadFile(DownloadableItem item)
    {
        var restClient  = new RestClient(StringLookup.GetString(11573));
        var restRequest = new RestRequest(item.Url.Replace(StringLookup.GetString(11573), ""), Method.GET);
        var bytes       = restClient.DownloadData(restRequest);
        return bytes;
    }
}
