/*
 * Resets the loader by reconnecting and then confirming that the module still answers, raising a
 * ControllerException when it does not. The helper methods share the loader's module, batchSize,
 * contentGroup and clientContext: they list or unregister devices through a source device's page
 * and check a record's primary and secondary requests. A group's reset runs configuration,
 * connection and archiving, then publishes, saves and removes the group, in that order.
 */
using com.oblania.API.Interfaces;
using Oblania.Data;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

internal partial class CacheLoader : IPublisherService
{
    private async Task ResetAsync()
    {
        Reconnect();
        if (module is DeviceRegistry)
        {
            // All lookups run at once and every one is awaited before results are checked. With no
            // active keys the array is empty, Any is false and nothing is thrown.
            var results = await Task.WhenAll(module.ActiveKeys.Select(TryGetResourceAsync));
            if (results.Any(result => !result))
            {
                throw new ControllerException(
                    new ErrorMessage(ResourceStrings.Get(30742),
                        "Oblania.Service.Exception"));
            }
        }
        else if (!await IsRequestActiveAsync(null))
        {
            throw new ControllerException(
                new ErrorMessage(ResourceStrings.Get(30742),
                    "Oblania.Service.Exception"));
        }
    }

    #region Controller

    private async Task<bool> IsPairMatchAsync(AddressRecord item)
    {
        var record = module.Find(item, AccessModes.Exclusive);
        var first =
            await
                record.RequestPrimary();
        // The secondary request is awaited after the primary one and is issued even when the
        // primary one fails.
        var second =
            await
                record.RequestSecondary();
        var result = first.IsSuccess() && second.IsSuccess();
        return result;
    }

    private async Task<IEnumerable<Device>> FetchItemsAsync(Device item)
    {
        var request = LookupPage(item);
        // The cast keeps batchSize unchanged only when it lies between 0 and 255.
        var response = await request.ListDevicesAsync((byte)batchSize, 0, null, null, null, null, 200, null, 0);
        if (response.IsError())
        {
            throw new ControllerException(
                new ItemErrorMessage<Device>(item, ResourceStrings.Get(30843), response.Status.oblaniaStatus.ToString()));
        }
        return DeviceProtocolHelpers.BuildDeviceList(response, contentGroup, true);
    }

    private async Task ExecuteAndCheckAsync(Device source, Device target)
    {
        var request = LookupPage(source);
        var response = await request.Unregister(DeviceProtocolHelpers.ToDeviceKey(target), true, 0, null, null, null, null, true);
        if (response.IsError())
        {
            throw new ControllerException(
                new ItemErrorMessage<Device>(target, ResourceStrings.Get(30742), response.Status.oblaniaStatus.ToString()));
        }
        // The target is marked removed only after Unregister reports no error.
        target.MarkRemoved();
    }
    #endregion

#region Controller Remove && Reset / Request Actions

    private async Task ResolvePageRefAsync(DeviceGroup item)
    {
        // Groups that fail this check skip configuration and archiving and go straight to
        // publishing.
        if (DeviceVersionExtensions.ZoneMeetsV1_9F(item))
        {
            item.MarkModified();
            var record = await TaskRunner.RetryAsync(module[item],
                () => module[item].Configure(
                    DeviceProtocolHelpers.ToButtonMessage(item, false, 65535, 65535)), 3, 0);
            await SessionExtensions.ConnectAsync(record, item);

            // Up to four archive attempts are made, each waiting 30 seconds first when the
            // assembly is not loaded. Failures on attempts 0 to 2 are swallowed, and only the
            // fourth failure propagates.
            for (var attempt = 0; attempt < 4; attempt++)
            {
                item.MarkModified();
                if (!HasAssemblyLoaded())
                {
                    await Task.Delay(30000);
                }

                try
                {
                    await Archive(item, true);
                    break;
                }
                catch (ControllerException ex)
                {
                    if (attempt == 3)
                    {
                        throw ex;
                    }
                }
            }
        }

        item.MarkModified();
        // Members are copied into a HashSet, so duplicate devices are published once.
        await clientContext.Publisher.PublishAsync(item.OwnerId,
            new HashSet<Device>(item.Members), ExportExtensions.CollectVariables(item.Members, true),
            null, false, false, false, false, null);
        await clientContext.Store.SaveAsync(item);

        // Removal comes last, after the group has been published and saved.
        await Remove(item);
    }

    #endregion Controller Remove && Reset / Request Actions
}
