using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oblania.Controller.Response;

/// <summary>
/// The service layer's cache of a satellite's lamp states: the linear lamps whose provisioned state the satellite
/// stores (SetLinearProvisionedTokens).
/// </summary>
public partial class DeviceCache
{
    public LampStateProviders SetLampStateStorageProviders(DeviceController controller, HashSet<TargetAddress> lamps)
    {
        return new LampStateProviders { Lamps = lamps };
    }
}

/// <summary>A satellite's stored lamp states: its linear lamps.</summary>
public class LampStateProviders
{
    public HashSet<TargetAddress> Lamps;
}

/// <summary>
/// A satellite's linear lamps' provisioned tokens (SetLinearProvisionedToken): each lamp's set, then the
/// satellite's own cleared, as it no longer stands in for their stored states. Each lamp or device that does not
/// take its token is a failure.
/// </summary>
public partial class CommandTransmitter
{
    public Task<List<ProvisioningError>> SetLampStates(DeviceAddress device, LampStateProviders providers, HashSet<DeviceAddress> targets,
        bool store, bool activate, bool broadcast, int delayMs, object context, bool verify, bool retry, bool force)
    {
        return SetTokensAsync(providers.Lamps.OfType<ChannelAddress>(), activate);
    }

    public Task<List<ProvisioningError>> DeactivateStoredLampStateProvider(DeviceAddress device, LampStateProviders providers, HashSet<DeviceAddress> targets,
        bool verify, object context)
    {
        return SetTokensAsync(targets.Select(target => new ChannelAddress(target)), false);
    }

    private async Task<List<ProvisioningError>> SetTokensAsync(IEnumerable<ChannelAddress> lamps, bool provisioned)
    {
        var failures = new List<ProvisioningError>();
        foreach (ChannelAddress lamp in lamps)
        {
            SatelliteResponse response = controller.SetProvisionedToken(lamp, provisioned);
            await response;
            if (!response.WasSuccessful())
                failures.Add(new FailureResult<TargetAddress>(lamp, "The device did not take its provisioned token", response.Status));
        }
        return failures;
    }
}
