/*
 * Builds the command batches that configure keypads and their buttons, and subscribes keypad
 * buttons to scene and timer triggers. Each builder creates its own CommandPublisher, queues
 * commands against one keypad, and merges child publishers into it. BuildKeypadActions queues the
 * keypad-level config and then merges the per-button commands from BuildButtonActions.
 * BuildTriggersForKeypads merges one trigger batch per keypad. Location-wide firmware checks pick
 * the command format: the older button config, or Ember config with logic actions.
 */
using StatusCodes = EnumCodec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using com.oblania.API.Interfaces;
using Oblania.Data.Entities;
using Tuple = System.Tuple;
using ActionDevice = InterfaceRecord;
using ActionWrapper = NestedStatePayload;
using ButtonType = Oblania.Data.Entities.EnumKeypadButtonType;
using FaceplateType = Oblania.Data.Entities.eBeastKeyPadtype;

static class KeypadLogicBuilder
{
    /// <summary>
    /// Merges the batches in keypad enumeration order and writes each keypad's build time to the
    /// console. An empty sequence returns an empty publisher.
    /// </summary>
    public static CommandPublisher BuildTriggersForKeypads(IEnumerable<Keypad> keypads, bool fullSync)
    {
        var publisher = new CommandPublisher();
        foreach (var keypad in keypads)
        {
            var watch = Stopwatch.StartNew();
            publisher.MergeFrom(BuildKeypadTriggers(keypad, fullSync));

            watch.Stop();
            Console.WriteLine("Keypad Triggers: " + watch.ElapsedMilliseconds + " " + keypad.Name);

        }
        return publisher;
    }
    /// <summary>
    /// Queues exactly one keypad config command and then the button commands. Settings come from
    /// the primary keypad when this keypad is linked to one.
    /// </summary>
    public static CommandPublisher BuildKeypadActions(Keypad keypad)
    {
        var publisher = new CommandPublisher();
        var address = DeviceExtensions.ToDeviceParams(keypad);
        ushort masterAddress;
        bool primaryconfig;
        bool allowPowerdown;
        bool allPower;
        // Primary and standalone keypads supply their own master group, trigger-brightness flag
        // and all-power flag. Any other link state reads them through PrimaryKeypad, which must
        // then be set.
        if (keypad.LinkState == Keypad.KeypadLinkState.Primary || keypad.LinkState == Keypad.KeypadLinkState.Standalone)
        {
            masterAddress = keypad.MasterGroup.LogicalAddress;
            primaryconfig = keypad.UseTriggerBrightness;
            allPower = keypad.AllPower;
        }
        else
        {
            masterAddress = keypad.PrimaryKeypad.MasterGroup.LogicalAddress;
            primaryconfig = keypad.PrimaryKeypad.UseTriggerBrightness;
            allPower = keypad.PrimaryKeypad.AllPower;

        }
        // On locations needing firmware updates, power-down is refused in two cases. The first is
        // a published power button together with a button whose master group holds a
        // photosensor-intensity group. The second is the KI_BUTTON_TANGENT_V2 faceplate. Elsewhere
        // the keypad decides.
        if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
        {
            if (keypad.HasPublishedPowerButton() && keypad.Buttons.Any(b => b.MasterGroup != null && b.MasterGroup.Groups.Any(grp => grp.HasPhotosensorIntensityControl)))
            {
                allowPowerdown = false;

            }
            else
            {
                allowPowerdown = true;
                if (keypad.FaceplateType == FaceplateType.KI_BUTTON_TANGENT_V2)
                {
                    allowPowerdown = false;
                }
            }
        }
        else
        {
            allowPowerdown = keypad.GetAllowPowerdown();
        }
        // Only secondary keypads ask for the added power option, and never with the tangent V2
        // faceplate.
        bool addPower = keypad.LinkState == Keypad.KeypadLinkState.Secondary && keypad.FaceplateType != FaceplateType.KI_BUTTON_TANGENT_V2;

        bool lockoutEnabled = keypad.AllowLock;
        // canLock is false only when locking is allowed with a non-Toggle style. For example:
        // AllowLock true with Toggle gives true; AllowLock true with another style gives false;
        // AllowLock false gives true.
        bool canLock = keypad.AllowLock ? keypad.LockStyle == Keypad.KeypadLockStyle.Toggle ? true : false : true;

        // This check comes first, so a 1.12-capable keypad gets the full Ember config even on an
        // update-required location. The middle branch fixes canLock, programming mode and addPower
        // to false and the update flag to true. The older config takes none of those four flags.
        if (DeviceRequirementExtensions.KeypadNonVirtualEmberAndControllerAtLeast1_12(keypad))
        {
            bool NeedsProgrammingMode = keypad.FaceplateType == FaceplateType.KI_BUTTON_TANGENT_V2;

            publisher.Queue(keypad, KeypadConfigFactory.BuildEmberKeypadConfig(address, "Touchpad", keypad.Buttons.Count(), masterAddress, primaryconfig, allowPowerdown, lockoutEnabled, allPower, canLock, NeedsProgrammingMode, addPower, DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location)));
        }
        else if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
        {
            publisher.Queue(keypad, KeypadConfigFactory.BuildEmberKeypadConfig(address, "Touchpad", keypad.Buttons.Count(), masterAddress, primaryconfig, allowPowerdown, lockoutEnabled, allPower, false, false, false, true));
        }
        else
        {
            publisher.Queue(keypad, KeypadConfigFactory.BuildKeypadConfig(address, "Touchpad", keypad.Buttons.Count(), masterAddress, primaryconfig, allowPowerdown, lockoutEnabled, allPower));
        }

        // Merged after the keypad config, so the button commands come after it in the publisher.
        publisher.MergeFrom(BuildButtonActions(keypad));
        return publisher;
    }

    /// <summary>
    /// On Ember 1.12A locations the order is: clear all logic, then each button's config and its
    /// logic, then the child-keypad logic, then a parse command. Other locations get one plain
    /// button config per button, with its sync and exclusive lists.
    /// </summary>
    private static CommandPublisher BuildButtonActions(Keypad keypad)
    {
        var publisher = new CommandPublisher();
        var address = DeviceExtensions.ToDeviceParams(keypad);
        if (DeviceRequirementExtensions.LocationAllDevicesSupportEmberAtLeast1_12A(keypad.Location))
        {
            // Queued before any button command so the clear comes before the new logic entries.
            publisher.Queue(keypad, KeypadConfigFactory.BuildLogicAction(new ChannelAddress(address), new ActionDevice(), StatusCodes.TLogicAction.ClearAllLogicActions, new List<LogicEntry>()));
        }

        foreach (var btn in keypad.Buttons)
        {
            if (DeviceRequirementExtensions.LocationAllDevicesSupportEmberAtLeast1_12A(keypad.Location))
            {
                var lampOptions = StatusCodes.SetLampStateOptions.All;
                // The lamp options default to All, narrowed to Sensor when the keypad has no
                // published power button.
                if (!keypad.HasPublishedPowerButton()) { lampOptions = StatusCodes.SetLampStateOptions.Sensor; }
                var groupAddress = keypad.PublishedMasterGroup.LogicalAddress;
                // On update-required locations the button's own master group is used, falling back
                // to the keypad's. The lamp options are recomputed from scratch, so the
                // power-button choice above no longer applies.
                if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
                {
                    groupAddress = btn.MasterGroup != null ? btn.MasterGroup.LogicalAddress : keypad.MasterGroup.LogicalAddress;
                    lampOptions = StatusCodes.SetLampStateOptions.All;
                    if (btn.MasterGroup != null)
                    {
                        // The groups and all descendant groups are checked; any
                        // photosensor-intensity group switches the lamp options to Sensor.
                        if (btn.MasterGroup.Groups.Union(btn.MasterGroup.AllDescendantGroups).Any(grp => grp.HasPhotosensorIntensityControl))
                            lampOptions = StatusCodes.SetLampStateOptions.Sensor;
                    }
                }
                // The same group address fills all four slots of the list.
                publisher.Queue(keypad, KeypadConfigFactory.BuildEmberButtonConfig(address, btn.PublishedButton.ButtonType, btn.BtnNum, btn.BtnId, btn.PublishedButton.Brightness, new List<ushort>() { groupAddress, groupAddress, groupAddress, groupAddress }, lampOptions));
                // Per-button logic entries are left out on update-required locations, where only
                // the button config is sent.
                if (!DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
                {
                    var actionDevice = new ActionDevice(StatusCodes.InterfaceType.keyed, btn.BtnNum, 0);
                    var logicEntries = btn.GetLogicEntryList();
                    publisher.Queue(keypad, KeypadConfigFactory.BuildLogicAction(new ChannelAddress(address), actionDevice, StatusCodes.TLogicAction.ClearLogicByActionProfile, logicEntries));
                }
            }
            else
            {
                var syncList = btn.GetSyncList();
                var exclusiveList = btn.GetExclusiveList();
                publisher.Queue(keypad, KeypadConfigFactory.BuildButtonConfig(address, btn.PublishedButton.ButtonType, btn.BtnNum, btn.BtnId, btn.PublishedButton.Brightness, btn.PublishedButton.Editable, syncList, exclusiveList));
            }
        }
        if (DeviceRequirementExtensions.LocationAllDevicesSupportEmberAtLeast1_12A(keypad.Location))
        {
            // Button number 0xFFFF is used in place of a single BtnNum to carry the keypad's
            // child-keypad logic entries.
            var allButtons = new ActionDevice(StatusCodes.InterfaceType.keyed, 0xFFFF, 0);
            publisher.Queue(keypad, KeypadConfigFactory.BuildLogicAction(new ChannelAddress(address), allButtons, StatusCodes.TLogicAction.ClearLogicByActionProfile, keypad.GetChildKeypadLogicEntries()));
            // Queued last, after every logic entry for this keypad.
            publisher.Queue(keypad, KeypadConfigFactory.BuildLogicAction(new ChannelAddress(address), new ActionDevice(), StatusCodes.TLogicAction.ParseListFromLogicFile, new List<LogicEntry>()));
        }
        return publisher;
    }

    /// <summary>
    /// Non-virtual keypads get one button subscription command, the scene trigger actions and one
    /// time-trigger command. Virtual keypads return an empty publisher.
    /// </summary>
    private static CommandPublisher BuildKeypadTriggers(Keypad keypad, bool fullSync)
    {
        var publisher = new CommandPublisher();
        var sceneButtons = new HashSet<KeypadButton>();
        var timerButtons = new HashSet<KeypadButton>();
        foreach (var btn in keypad.Buttons)
        {
            var published = btn.PublishedButton;
            // A null trigger or None content type is skipped, and so is a Scene trigger whose
            // Scene is null.
            if (published.Trigger != null && published.Trigger.ContentType != KeypadTrigger.TriggerContentType.None)
            {
                if (published.Trigger.ContentType == KeypadTrigger.TriggerContentType.Scene && published.Trigger.Scene != null)
                {
                    sceneButtons.Add(published);
                }
                else if (published.Trigger.ContentType == KeypadTrigger.TriggerContentType.Timer)
                {
                    // When the location supports remote show caching, timer triggers are sent as
                    // scene triggers instead of time triggers.
                    if (DeviceRequirementExtensions.LocationSupportsRemoteShowCached(keypad.Location))
                    {
                        sceneButtons.Add(published);
                    }
                    else
                    {
                        timerButtons.Add(published);
                    }
                }
            }
        }

        if (!keypad.IsVirtual)
        {
            var devices = new List<ActionDevice>();
            foreach (var btn in keypad.Buttons)
            {
                // Only Press and Switch buttons are subscribed; this tests the button's own
                // ButtonType, not the published one.
                if (btn.ButtonType == ButtonType.Press || btn.ButtonType == ButtonType.Switch)
                {
                    devices.Add(new ActionDevice(StatusCodes.InterfaceType.keyed, btn.BtnNum, 0));
                }
            }
            publisher.Queue(keypad, ActionFactory.BuildButtonSubscriptions(DeviceExtensions.KeypadControlTarget(keypad), devices));
            // The keypad's published master group is the default; BuildSceneTriggers may switch to
            // a button's own group.
            publisher.Queue(keypad, BuildSceneTriggers(keypad, keypad.PublishedMasterGroup, sceneButtons));
            var timeTriggers = new List<Tuple<ushort, int>>();
            // Each time trigger pairs the button number with the scene's TimeTriggerGroupNum;
            // timer buttons without a scene are dropped. The time-trigger command is still queued
            // when the list is empty.
            foreach (var btn in timerButtons.Where(btn => btn.Trigger != null && btn.Trigger.Scene != null))
                timeTriggers.Add(new Tuple<ushort, int>(btn.BtnNum, btn.Trigger.Scene.TimeTriggerGroupNum));
            publisher.Queue(keypad, KeypadConfigFactory.BuildTimeTriggers(DeviceExtensions.KeypadControlTarget(keypad), keypad.PublishedMasterGroup.LogicalAddress, timeTriggers));
        }
        return publisher;
    }
    private static List<ActionItem> BuildSceneTriggers(Keypad keypad, MasterGroup masterGroup, IEnumerable<KeypadButton> buttons)
    {
        var target = DeviceExtensions.KeypadControlTarget(keypad);
        var actions = new List<ActionItem>();
        // Buttons lacking a trigger or scene are skipped, so an empty input yields an empty list.
        foreach (var btn in buttons.Where(btn => (btn.Trigger != null && btn.Trigger.Scene != null)))
        {

            var scene = btn.Trigger.Scene;
            var showTransition = HasSlowFade(scene);
            ActionWrapper wrapper;
            // Both wrappers set full brightness 65535; a slow-fade scene fades over 2500,
            // otherwise brightness is set with a zero duration.
            if (showTransition)
                wrapper = new ActionWrapper(new LampMasterAction(new Brightness(65535), StatusCodes.SetMasterOptions.FadeBrightness, 2500, 0));
            else
                wrapper = new ActionWrapper(new LampMasterAction(new Brightness(65535), StatusCodes.SetMasterOptions.SetBrightness, 0, 0));

            var lampOptions = StatusCodes.SetLampStateOptions.All;
            // For example, All & ~Photosensor keeps every option except Photosensor. This happens
            // only for photosensor-controlled keypads on locations without remote show caching.
            if (keypad.PhotosensorControlled && !DeviceRequirementExtensions.LocationSupportsRemoteShowCached(keypad.Location))
            {
                lampOptions &= (StatusCodes.SetLampStateOptions)(~StatusCodes.SetLampStateOptions.Photosensor);
            }

            var buttonGroup = masterGroup;
            if (DeviceRequirementExtensions.LocationUpdateRequiredFirmwareVersions(keypad.Location))
            {
                // A button's own master group applies to that button only; buttons without one
                // use the keypad's group.
                if (btn.MasterGroup != null)
                    buttonGroup = btn.MasterGroup;
            }

            // Convert.ToUInt16 throws OverflowException when the scene's LogicalIdentifier is
            // outside 0 to 65535.
            actions.AddRange(ActionFactory.BuildSceneTriggerActions(target, new ActionDevice(StatusCodes.InterfaceType.keyed, btn.BtnNum, 0),
                        new GroupAddress(buttonGroup.LogicalAddress), Convert.ToUInt16(scene.LogicalIdentifier), null, 65535, wrapper,
                        lampOptions));

        }
        return actions;
    }

    /// <summary>
    /// Returns true at the first state whose FadeRate exceeds 5. For example, rates 3 and 7 return
    /// true at the second state, while rates up to 5 return false. A scene with no states also
    /// returns false.
    /// </summary>
    private static bool HasSlowFade(Scene scene)
    {
        foreach (var state in scene.SceneStates)
        {
            if (state.FadeRate > 5)
            {
                return true;
            }
        }
        return false;
    }
}
