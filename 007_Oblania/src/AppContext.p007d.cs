using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using E = Oblania.Data.Entities;

/// <summary>
/// The publish screen's calls on the installation's connection.
/// </summary>
public partial interface AppContext
{
    /// <summary>Publishes a device set to the installation's devices.</summary>
    IPublishOperations Synchronizer { get; }

    /// <summary>The lighting changes waiting to go out, flushed before a retry publishes.</summary>
    IPublishHandler PublishHandler { get; }
}

public interface IPublishOperations
{
    /// <summary>
    /// Sends the device set to the devices and answers one failure for each device it did not reach or that
    /// refused a command.
    /// </summary>
    Task<IEnumerable<DeviceResult<E.Device>>> PublishAsync(E.Location location, ISet<E.Device> devices, DeviceSet deviceSet, IProgress<int> progress,
        bool forceFullPublish, bool resendUnchanged, bool skipVerify, bool extraFlag1, bool? extraFlag2);
}

public interface IPublishHandler
{
    Task FlushPendingTransitions();
}
