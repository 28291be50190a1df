/*
 * Keypad publishing steps for a satellite hub, on a partial class. DoAddSatelliteKeypads first
 * runs UnpublishKeypadsAsync over the keypad definitions. It then gathers button Guids for each
 * keypad from the gateway, and finally writes LED offset and primary-keypad link settings to the
 * matching gateway devices. GetPublishedIdsAsync and GetDeviceIdsAsync add keypad targets on the
 * hub's primary network for scene steps or for scenes without triggers, and return the new target
 * Ids. DoUpdateKeypadLinks checks location and controller firmware, then either publishes or
 * removes keypad links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Oblania.Data.Entities;
using Oblania.UI.Reporting;

public partial class SatelliteCloudPublisher : ICloudManager
{
    /// <summary>
    /// Returns the union of button Guids across all definitions. A ProvisioningException is logged
    /// and rethrown as is; any other exception is wrapped in a new ProvisioningException.
    /// </summary>
    private async Task<ISet<Guid>> DoAddSatelliteKeypads(
        SatelliteCloud hub, DeviceGateway gateway, IEnumerable<Keypad> keypadDefs)
    {
        var knownButtons = new HashSet<Guid>();
        var hubName = hub != null ? hub.SerialNumber : "Unknown";
        AppLog.Instance.Debug("Begin AddKeypads for hub: " + hubName);
        try
        {
            // Materialised once because the definitions are walked three times: unpublish, Guid
            // collection and link writes.
            var keypadDefArray = keypadDefs.ToArray();
            AppLog.Instance.Debug("Setup SetLogic for {0}", hubName);

            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            // Unpublishing runs before any Guids are gathered or devices written, and is timed
            // only for the debug log.
            await UnpublishKeypadsAsync(hub, keypadDefArray);
            sw.Stop();
            AppLog.Instance.Debug("Finish SetLogic for {0}:  {1:F1}s", hubName, sw.Elapsed.TotalSeconds);

            foreach (var keypadDef in keypadDefArray)
            {
                var newIds = await GetKeypadGuidsAsync(gateway, keypadDef);
                knownButtons.UnionWith(newIds);
            }
            foreach (var keypadDef in keypadDefArray)
            {
                // Matches by address string, taking the first device of the first model with that
                // address. Definitions without a match are skipped and nothing is written for
                // them.
                var oblaniaKeypad =
                    gateway.ProductModels.FirstOrDefault(m => m.Address == keypadDef.AddressString)
                        ?.Devices.FirstOrDefault();
                if (oblaniaKeypad == null) continue;
                oblaniaKeypad.LedOffset = MapLinkState(keypadDef.LinkState);
                // Only secondary or tertiary keypads with a primary get a link. If that primary
                // has no gateway device, continue skips the write, so the LedOffset set above is
                // not written either.
                if ((keypadDef.LinkState == Keypad.KeypadLinkState.LinkedSecondary
                    || keypadDef.LinkState == Keypad.KeypadLinkState.LinkedTertiary)
                    && keypadDef.PrimaryKeypad != null)
                {
                    var oblaniaPrimaryKeypad =
                        gateway.ProductModels.FirstOrDefault(
                            m => m.Address == keypadDef.PrimaryKeypad.AddressString)?.Devices.FirstOrDefault();
                    if (oblaniaPrimaryKeypad == null) continue;
                    oblaniaKeypad.LinkedPrimaryKeypad = oblaniaPrimaryKeypad;
                }
                else
                    oblaniaKeypad.LinkedPrimaryKeypad = null;
                // Every other matched keypad is written here: linked to its primary, or with the
                // link cleared.
                await oblaniaKeypad.WriteAsync(CancellationToken.None);
            }

        }
        catch (ProvisioningException e)
        {
            AppLog.Instance.Debug("ServiceException during AddKeypads for hub {0}", hubName);
            if (e.failureReasonsList != null)
                foreach (var r in e.failureReasonsList)
                    AppLog.Instance.Debug(r.description);
            throw;
        }
        catch (Exception e)
        {
            AppLog.Instance.Debug("Exception during AddKeypads for hub {0}: {1}", hubName, e.Message);
            // With a hub, the failure is tied to that device; without one, a plain message failure
            // is used. Both carry the message and stack trace.
            if (hub != null)
                throw new ProvisioningException(
                    new MessageFailure<Device>(hub,
                        "N4 Obj Model Add Failed: " + e.Message + "\n" + e.StackTrace, "")
                );
            throw new ProvisioningException(
                new MessageFailure("N4 Obj Model Add Failed: " + e.Message + "\n" + e.StackTrace, "")
            );
        }
        AppLog.Instance.Debug("Finished AddKeypads for hub: " + hubName);
        return knownButtons;
    }

    /// <summary>
    /// Each scene step becomes a hidden target flagged as a scene step, with SourceId set to the
    /// scene's Id.
    /// </summary>
    private async Task<ISet<Guid>> GetPublishedIdsAsync(SatelliteCloud hub)
    {
        var knownIds = new HashSet<Guid>();
        var gateway = GetPrimaryNetwork(hub);
        var sceneSteps = hub.Location.SceneSteps();
        foreach (var scene in sceneSteps)
        {
            var sceneName = scene.Name;
            var target = await gateway.AddKeypadTargetAsync(
                sceneName, null, (ushort)scene.LogicalIdentifier, CancellationToken.None);
            target.IsShow = false;
            target.IsSceneStep = true;
            target.SourceId = scene.Id;
            knownIds.Add(target.Id);
        }
        return knownIds;
    }

    private async Task<ISet<Guid>> GetDeviceIdsAsync(SatelliteCloud hub)
    {
        var knownIds = new HashSet<Guid>();
        // Targets are added only if some provisioned hub has telnet enabled or the location is
        // Integration-compatible; otherwise the set stays empty.
        if (hub.Location.ProvisionedHubs.Any(IsTelnetEnabled)
            || hub.Location.CompatibilityType == LocationMetaData.CompatibilityTypes.Integration)
        {
            var gateway = GetPrimaryNetwork(hub);
            var scenes = hub.Location.ScenesWithoutTriggers();
            foreach (var scene in scenes)
            {
                var sceneName = scene.Name;
                var target = await gateway.AddKeypadTargetAsync(
                    sceneName, null, (ushort)scene.LogicalIdentifier, CancellationToken.None);
                target.IsShow = scene.SceneType == Scene.SceneTypes.Show;
                target.IsSceneStep = false;
                // Show targets take the first show's name, when one exists, and the scene's time
                // trigger group number.
                if (target.IsShow)
                {
                    var show = scene.Shows.FirstOrDefault();
                    if (show != null)
                        target.ShowName = show.Name;
                    target.ShowGroup = scene.TimeTriggerGroupNum;
                }
                target.SourceId = scene.Id;
                knownIds.Add(target.Id);
            }
        }
        return knownIds;
    }

    private async Task DoUpdateKeypadLinks(SatelliteCloud hub, IEnumerable<Keypad> keypadDefs)
    {
        if (hub == null)
            return;
        // Does nothing unless every device meets the firmware requirement and no firmware update
        // is pending.
        if (!DeviceRequirementExtensions.LocationAllDevicesSupportEmberAtLeast1_12A(hub.Location)
            || DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(hub.Location))
            return;
        // The controller version decides whether links are published or removed.
        if (DeviceRequirementExtensions.SatelliteCloudControllerAtLeast1_14B(hub))
        {
            await PublishKeypadLinksAsync(hub, keypadDefs);
        }
        else
        {
            await RemoveKeypadLinksAsync(hub, keypadDefs);
        }
    }
}
