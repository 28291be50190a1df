/*
 * Looks up software and firmware release records by version or by change time, and downloads
 * firmware binaries. The three lookups build requests through UserAgent and read an ApiResponse
 * wrapper back. DownloadFirmware instead creates its own RestClient rooted at S3BaseUrl and
 * returns the raw bytes.
 */
using System;
using System.Collections.Generic;
using Oblania.Data;
using Oblania.Data.Entities;
using RestSharp;
using Oblania.Sync;
using Endpoint = Oblania.Sync.Endpoint;

public class ReleaseClient : BaseApiClient
{
    public ReleaseClient(Endpoint endpoint) : base(endpoint)
    {
    }

    public ApiResponse<SoftwareRelease> GetSoftwareRelease(string version)
    {
        RestRequest request = UserAgent.CreateReleaseRequest(Method.GET, "releases/software", version);
        ApiResponse<SoftwareRelease> response = ExecuteDeserialized<ApiResponse<SoftwareRelease>>(request);
        return response;
    }

    public ApiResponse<FirmwareRelease> GetFirmwareRelease(string version)
    {
        RestRequest request = UserAgent.CreateReleaseRequest(Method.GET, "releases/firmware", version);
        ApiResponse<FirmwareRelease> response = ExecuteDeserialized<ApiResponse<FirmwareRelease>>(request);
        return response;
    }

    public ApiResponse<List<FirmwareRelease>> GetFirmwareReleasesSince(DateTime since)
    {
        RestRequest request = UserAgent.CreateSyncRequest(Method.GET, "firmware_releases", since);
        ApiResponse<List<FirmwareRelease>> response = ExecuteDeserialized<ApiResponse<List<FirmwareRelease>>>(request);
        return response;
    }

    public byte[] DownloadFirmware(FirmwareRelease release)
    {
        RestClient client = new RestClient(S3BaseUrl);
        // Removing the S3BaseUrl text turns a full FirmwarePath into a path relative to the new
        // client, for example S3BaseUrl followed by /fw/a.bin becomes /fw/a.bin; a path without
        // that prefix is passed on unchanged.
        RestRequest request = new RestRequest(release.FirmwarePath.Replace(S3BaseUrl, ""), Method.GET);
        byte[] data = client.DownloadData(request);
        return data;
    }
}
