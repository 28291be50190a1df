/*
 * Stores a stack start-with-id reply in Manifest and copies its startDataRefreshMs into Version.
 * IsStatusPending is set before the handler completes with success.
 */
using System;

public class StartFpStackWithIdResponseHandler : ResponseHandler
{
    private uint version;
    private TStartFpStackWithIdResponse startFpStackWithIdResponse;

    public uint Version
    {
        get
        {
            return version;
        }

        private set
        {
            version = value;
        }
    }
    public TStartFpStackWithIdResponse Manifest
    {
        get
        {
            return startFpStackWithIdResponse;
        }

        private set
        {
            startFpStackWithIdResponse = value;
        }
    }

    public StartFpStackWithIdResponseHandler()
    {
        this.Version = (uint) 0;
    }

    internal override void HandleResponse(ResponseHeader header,
        TStartFpStackWithIdResponse response)
    {
        IsStatusPending = true;
        Manifest = response;
        // Version is filled from startDataRefreshMs, so it carries that field's value, and it
        // stays 0 until a reply arrives.
        Version = response.startDataRefreshMs;

        Complete2(SuccessStatus);
    }
}
