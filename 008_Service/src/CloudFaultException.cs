using System;

/// <summary>
/// A hub's cloud session refused or failed a request; StatusCode is the hub connection status it
/// reports (CloudHub records it for the hub, DevicePublisher charges it to the location's hubs).
/// </summary>
public class CloudFaultException : Exception
{
    public CloudFaultException(string message, LinkStateCodes.N4StatusCode statusCode)
        : base(message)
    {
        StatusCode = statusCode;
    }

    public LinkStateCodes.N4StatusCode StatusCode { get; private set; }
}
