/*
 * Keeps the last query response from a device, builds DeviceId from its uniqueId with the Guid
 * constructor, then reports success through UpdateStatus.
 */
using Oblania.Generated;
using System;

public class DeviceIdentityHandler : ResponseHandler
{
    public Guid DeviceId { get; private set; }

    public TQueryResponse DeviceIdentity { get; private set; }
    
    internal override void HandleResponse(
        ResponseHeader header,
        TQueryResponse response)
    {
        this.DeviceIdentity = response;

        this.DeviceId = new Guid(this.DeviceIdentity.uniqueId);
        
        this.UpdateStatus(SuccessStatus);
    }
}
