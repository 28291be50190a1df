using System;

/// <summary>
/// A hub's cloud request that failed (DevicePublisher charges it to the publish's hubs, as a CloudFaultException).
/// </summary>
public class CloudFailureException : Exception
{
    public CloudFailureException(string message)
        : base(message)
    {
    }
}
