/*
 * Publishes one keypad into a gateway's device model and reports which items it touched. First,
 * config is reapplied to any controller at the keypad's logical address, and a proxy device is
 * ensured under a path built from the group and keypad names. Next, each button with a published
 * definition gets a master group and a result group on the proxy that matches its button type.
 * Master-raise/lower buttons first find or create a scene or show target. Every created or reused
 * item's GUID is collected into one set, which is returned.
 */
using ButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
using Oblania.Controller;
using Oblania.Data.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

public partial class SatelliteCloudPublisher : ICloudManager
{
    public async Task<IEnumerable<Guid>> ModifyLightingController(DeviceGateway gateway, Keypad keypad)
    {
        // A set, so items reached through several buttons (a shared target or master) are reported
        // once.
        var changedIds = new HashSet<Guid>();
        var location = keypad.Location;

        var controller = gateway.Controllers.FirstOrDefault(x => x.LogicalAddress == keypad.LogicalAddress);


        if (controller != null)
        {
            await this.ApplyConfigAsync(gateway, controller);
        }

        // ToDictionary throws if two controller records share a logical address, and every later
        // lookup through this map throws if an address is missing.
        var controllersByAddress = gateway.ControllerRecords.ToDictionary(x => x.LogicalAddress, x => x);

        // Example: NameExpanded "A/B" and Name "K" give "/A/B/K". A Name of "/K" gives the same
        // path, since its leading slash is kept rather than doubled.
        var groupPath = "/" + keypad.OrganizationalGroup.NameExpanded;
        groupPath += keypad.Name.StartsWith("/") ? keypad.Name : "/" + keypad.Name;
        var deviceEntry = await gateway.TryAddProxyAsync(groupPath, keypad.SerialNumber, (int)keypad.LogicalAddress);

        deviceEntry.ConfigItemId = keypad.Id;
        changedIds.Add(deviceEntry.UniqueGUID);


        var proxy = deviceEntry.Group;

        // Only under this location check does the proxy get a master, taken from the keypad's own
        // master group, which must then be non-null.
        if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
        {
            proxy.Master = controllersByAddress[keypad.MasterGroup.LogicalAddress];
        }

        changedIds.Add(proxy.UniqueGUID);
        proxy.Monitored = true;
        await proxy.UpsertAsync();



        foreach (var button in keypad.Buttons)
        {
            ControllerRecord masterGroup = null;
            if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(location))
            {
                // Button-level master group wins, then the keypad's, otherwise none; a null master
                // later makes master-raise/lower buttons skip.
                masterGroup = (button.MasterGroup != null) ?
                                controllersByAddress[button.MasterGroup.LogicalAddress] :
                                (keypad.MasterGroup != null) ? controllersByAddress[keypad.MasterGroup.LogicalAddress] : null;
            }
            else
            {
                masterGroup = controllersByAddress[this.GetEffectiveMasterGroup(keypad).LogicalAddress];
            }

            ButtonResult result = null;
            var publishedButton = button.PublishedButton;
            // Buttons with no published definition produce nothing and add no ids.
            if (publishedButton == null)
            {
                continue;
            }

            if (publishedButton.ButtonType == ButtonType.MasterRaiseLower)
            {
                var trigger = publishedButton.Trigger;
                if (trigger == null || masterGroup == null)
                {
                    continue;
                }

                KeypadTarget target = null;
                // The two flags never both hold: a time trigger is a scene trigger or a show
                // trigger depending on remote-show support, and a lighting scene is always a show
                // trigger.
                var isSceneTrigger = trigger.ContentType == KeypadTrigger.TriggerContentType.TimeTrigger &&
                                     !DeviceRequirementExtensions.LocationSupportsRemoteShowCached(trigger.Location);
                var isShowTrigger = trigger.ContentType == KeypadTrigger.TriggerContentType.LightingScene ||
                                    (trigger.ContentType == KeypadTrigger.TriggerContentType.TimeTrigger &&
                                     DeviceRequirementExtensions.LocationSupportsRemoteShowCached(trigger.Location));

                if (isSceneTrigger)
                {
                    // Gathers the numbers of every published button in the whole location that
                    // shares this trigger, not just this keypad, so the target's byte pattern
                    // covers all of them.
                    var buttonNumbers = location.KeypadButtons
                                                .Select(x => x.PublishedButton)
                                                .Where(x => x != null && x.Trigger == trigger)
                                                .Select(x => (int)x.BtnNum);
                    var expectedFirstBytes = TriggerBytes.FromGroupNumber(trigger.Scene.TimeTriggerGroupNum);
                    var expectedSecondBytes = TriggerBytes.FromButtonNumbers(buttonNumbers);

                    // An existing target on the same master with identical byte sequences is
                    // reused instead of adding a duplicate.
                    target = gateway.Targets.FirstOrDefault(x => x.Master == masterGroup &&
                                                                 x.FirstBytes.SequenceEqual(expectedFirstBytes) &&
                                                                 x.SecondBytes.SequenceEqual(expectedSecondBytes));

                    if (target == null)
                    {
                        target = await gateway.TryAddSceneTargetAsync("InternalTTE_G" + masterGroup + "_T" + trigger.Scene.TimeTriggerGroupNum,
                                                                      masterGroup, expectedFirstBytes, expectedSecondBytes);
                    }

                    // The scene-trigger target is tagged with the trigger's id, whereas the show
                    // branch tags new targets with the scene id.
                    target.ConfigItemId = trigger.Id;
                }
                else if (isShowTrigger)
                {
                    if (trigger.Scene == null)
                    {
                        continue;
                    }

                    var expectedStatus = trigger.Scene.LogicalIdentifier;
                    var sceneName = trigger.Scene.Name;

                    // Without the location condition, the scene name is replaced by a generated
                    // name built from the master group and the status value.
                    if (!DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
                    {
                        sceneName = "Internal_G" + masterGroup + "S" + expectedStatus;
                    }


                    // Show targets are matched by master and by local address equal to the scene's
                    // logical identifier.
                    target = gateway.Targets.FirstOrDefault(x => x.Master == masterGroup && x.LocalAddress == expectedStatus);

                    // Dimming settings and the config id are set only on a newly created group; a
                    // matched existing target keeps its values.
                    if (target == null)
                    {
                        target = await gateway.TryAddGroupAsync(sceneName, masterGroup, (ushort)expectedStatus);

                        // Ascend/descend scenes become dimming groups that start from the scene's
                        // first show, if any, and its time-trigger group number.
                        target.IsDimmGrp = (trigger.Scene.SceneType == Scene.SceneTypes.AscendDescend);
                        target.HasCustom = false;

                        if (target.IsDimmGrp)
                        {
                            var startShow = trigger.Scene.Shows.FirstOrDefault();
                            if (startShow != null)
                            {
                                target.StartDimmShowName = startShow.Name;
                            }

                            target.StartDimmGrp = trigger.Scene.TimeTriggerGroupNum;
                        }

                        target.ConfigItemId = trigger.SceneId;
                    }
                }
                else
                {
                    // A trigger with no content skips the button; any other unhandled content type
                    // aborts the whole publish.
                    if (trigger.ContentType == KeypadTrigger.TriggerContentType.None)
                    {
                        continue;
                    }

                    throw new Exception("Trigger type not supported!");
                }

                changedIds.Add(target.UniqueGUID);
                // deviceEntry.Group is the same proxy fetched earlier.
                result = await deviceEntry.Group.CreateTargetGroupAsync(publishedButton.Name, button.BtnNum, button.BtnId, target);
            }
            else if (publishedButton.ButtonType == ButtonType.ON)
            {
                // ON and PresetFade both build a time-trigger group with the published brightness.
                result = await proxy.CreateTimeTriggerGroupAsync((int)button.BtnNum, (int)button.BtnId, publishedButton.Brightness);
            }
            else if (publishedButton.ButtonType == ButtonType.OFF)
            {
                result = await proxy.CreateOffGroupAsync((int)button.BtnNum, (int)button.BtnId, publishedButton.Brightness);
            }
            else if (publishedButton.ButtonType == ButtonType.RaiseLower)
            {
                result = await proxy.CreateDimmGroupAsync((int)button.BtnNum, (int)button.BtnId);
            }
            else if (publishedButton.ButtonType == ButtonType.PresetFade)
            {
                result = await proxy.CreateTimeTriggerGroupAsync((int)button.BtnNum, (int)button.BtnId, publishedButton.Brightness);
            }
            else if (publishedButton.ButtonType == ButtonType.ScheduleAll)
            {
                // A schedule-all button creates a scene group with status 0xffff under the
                // keypad's effective master, then a target group on the proxy that points at it.
                var sceneEntry = await gateway.TryAddGroupAsync("Internal_X202_ " + keypad.LogicalAddress + "_Scene", controllersByAddress[this.GetEffectiveMasterGroup(keypad).LogicalAddress], (ushort)0xffff);

                changedIds.Add(sceneEntry.UniqueGUID);

                result = await proxy.CreateTargetGroupAsync("Internal_X202_" + keypad.LogicalAddress + "_Action", button.BtnNum, button.BtnId, sceneEntry);
            }

            // Button types not handled above leave result null and record nothing.
            if (result != null)
            {
                // Guid.Empty marks a result that has no master group.
                result.RelationshipParameter = (masterGroup != null) ? masterGroup.UniqueGUID : Guid.Empty;
                result.ConfigItemId = publishedButton.Id;
                changedIds.Add(result.UniqueGUID);
                // Dimming groups created inside the result are reported too, which requires the
                // cast to IItemContainer.
                foreach (var dimGrp in ((IItemContainer)result).DimmGroups)
                {
                    changedIds.Add(dimGrp.UniqueGUID);
                }
            }
        }

        return changedIds;

    }
}
