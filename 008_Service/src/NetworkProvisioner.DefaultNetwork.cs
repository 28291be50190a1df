/*
 * Checks whether network parameters reported by a device controller match another parameter set,
 * returning true on a match. Both methods read the controller's reply through
 * ConvertProtocolAsync, throw ProvisioningException if that reply reports failure, and then
 * compare with DeviceExtensions.NetworkParamsEqual.
 */
using System.Threading.Tasks;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

internal partial class NetworkProvisioner : ISatelliteProvisioning
{
    private async Task<bool> ProvisioningSetDefaultNetwork(Network network)
    {
        var request = gateway.GetControllerForNetwork(network, ReadMode.Cached);
        var response = request.GetDefaultNetwork();
        // The default-network request is awaited first, so ConvertProtocolAsync reads the
        // controller only after that request has finished.
        await response.Task;

        var responseGetDefaultNetwork = await ConvertProtocolAsync(request);
        if (!responseGetDefaultNetwork.WasSuccessful())
            throw new ProvisioningException(new MessageFailure("ProvisioningGetDefaultNetwork", response.Status.ToString()));

        return DeviceExtensions.NetworkParamsEqual(response.DefaultNetwork, responseGetDefaultNetwork.Network);
    }

    private static async Task<bool> ProvisioningSetCurrentNetwork(DeviceController request, Network network)
    {
        var responseGetCurrentNetworkParameters = await ConvertProtocolAsync(request);
        if (responseGetCurrentNetworkParameters.WasNotSuccessful())
            throw new ProvisioningException(new MessageFailure("ProvisioningGetCurrentNetworkParametersDevice", responseGetCurrentNetworkParameters.Status.ToString()));

        // Puts the caller's network into the same parameter form as the device reply, so
        // NetworkParamsEqual can compare them.
        var currentNetwork = DeviceExtensions.ToNetworkParams(network);

        return DeviceExtensions.NetworkParamsEqual(currentNetwork, responseGetCurrentNetworkParameters.Network);
    }
}
