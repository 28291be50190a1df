/*
 * Drives a location's lighting from the UI. It loads private and public light content through the
 * persistence service and keeps the selected group, keypad and device. It turns content into
 * lamp-state or dimming-curve commands for the gateways that serve a group. InitializeAsync must
 * run before any content or time trigger member is used: it fills the private category, the public
 * category list and the trigger set, then resets groups and provisioned lamps to their defaults.
 * Apply, preview and push all act on CurrentGroup, so SetCurrentGroup has to come first. Failures
 * that loading, saving, pushing and previewing catch are recorded as exception events rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.Data.Services;
using Oblania.MockUp.Modules.InstallationDetail;
using Oblania.Utils.ColorUtility;
using GalaSoft.MvvmLight.Messaging;
// The lamp state and the master setting the group commands carry (008's and 010's records).
using LampCommandCallback = ServiceLampState;
using LampCommand = NestedStatePayload;

public partial class LightingViewModel : ControlContext, ContentTargetProvider, DimmingCurveManager, IKeypadLighting
{
    private readonly IPersistenceService persistenceService;
    private readonly IMessenger messenger;
    private readonly IDialogService lightingContext;
    private readonly Location location;
    private AppContext m_jarvis;
    /// <summary>
    /// Three corner points used by ApplyLightContent and PreviewLightContent to clamp a content's
    /// chromaticity when the location does not allow the expanded gamut.
    /// </summary>
    private List<Point> gamutPoints;
    /// <summary>
    /// Null from construction until InitializeAsync copies the location's entries into it.
    /// </summary>
    private HashSet<TimeTriggerEntry> timeTriggerEntries;
    private List<Device> pendingDevices;
    private List<Device> connectedDevices;
    private Group selectedGroup;
    private Keypad selectedKeypad;
    private Device selectedDevice;
    /// <summary>
    /// The private category. New and deleted content is always saved by writing this whole category
    /// back through SavePrivateContentAsync.
    /// </summary>
    private LightContentCategory contentCategory;
    /// <summary>
    /// Public categories, filled only by InitializeAsync and only with results whose status is
    /// Successful.
    /// </summary>
    private List<LightContentCategory> categoryList;
    private ushort buttonIdCounter;
    private InstallationDetailModuleViewModel installationDetail;

    /// <summary>
    /// Raised once at the end of each PushLightContent or PushGroupIntensity, after the LampUpdated
    /// events for that push.
    /// </summary>
    public event Action Pushed2;
    public event Action<Group, LightContent> ScenePreviewed;
    public event Action<Lamp> LampUpdated;
    /// <summary>
    /// AddLightContentAsync raises this with index 0 once the private category has been saved.
    /// </summary>
    public event Action<LightContent, int> SceneContentChanged;
    public event Action<LightContent> ContentDeleted;
    public event Action<LightContent> ContentApplied;
    public event Action<LightContent> ContentPreviewed;

    protected virtual void RaiseScenePreviewed(Group group, LightContent content)
    {
        ScenePreviewed?.Invoke(group, content);
    }

    protected virtual void RaiseLampUpdated(Lamp lamp)
    {
        LampUpdated?.Invoke(lamp);
    }

    protected virtual void RaisePushed()
    {
        Pushed2?.Invoke();
    }

    protected virtual void RaiseSceneContentChanged(LightContent content, int index)
    {
        SceneContentChanged?.Invoke(content, index);
    }

    protected virtual void RaiseContentDeleted(LightContent content)
    {
        ContentDeleted?.Invoke(content);
    }

    protected virtual void RaiseContentApplied(LightContent content)
    {
        ContentApplied?.Invoke(content);
    }

    protected virtual void RaiseContentPreviewed(LightContent content)
    {
        ContentPreviewed?.Invoke(content);
    }

    public ILightingService Controller { get; set; }

    public Location Location
    {
        get { return location; }
    }

    #region PublicProperties

    public List<LightContentCategory> ContentCategories
    {
        get { return categoryList; }
    }

    public IEnumerable<LightContent> ActiveContents
    {
        // Reads contentCategory, so it fails before InitializeAsync has set it. Content
        // soft-deleted by DeleteLightContentAsync (IsActive false) is filtered out here.
        get { return contentCategory.LightContent.Where(p => p.IsActive); }
    }

    public HashSet<TimeTriggerEntry> TimeTriggerEntries
    {
        get { return timeTriggerEntries; }
    }

    public Group CurrentGroup
    {
        get { return selectedGroup; }
    }

    /// <summary>
    /// This property and the next two return the view model itself, typed as each of its lighting
    /// interfaces.
    /// </summary>
    public ContentTargetProvider SceneLighting
    {
        get { return this; }
    }

    public DimmingCurveManager GroupLighting
    {
        get { return this; }
    }

    public IKeypadLighting KeypadLighting
    {
        get { return this; }
    }

    #endregion PublicProperties

    #region Constructor

    /// <summary>
    /// Only stores dependencies and builds empty device lists and the gamut triangle. Nothing is
    /// loaded here, so InitializeAsync is the required next call.
    /// </summary>
    public LightingViewModel(Location location, AppContext controller,
        IDialogService mobileAppHelper, InstallationDetailModuleViewModel root,
        IMessenger messenger,
        IPersistenceService persistenceService)
    {
        pendingDevices = new List<Device>();
        connectedDevices = new List<Device>();
        gamutPoints = new List<Point>()
        {
            new Point(0.6811, 0.3069),
            new Point(0.2559, 0.6001),
            new Point(0.1699, 0.1099)
        };
        this.persistenceService = persistenceService;
        this.messenger = messenger;

        this.location = location;
        timeTriggerEntries = null;

        m_jarvis = controller;
        // The same controller object is kept in m_jarvis and exposed through Controller, and all
        // command paths below go through Controller.
        Controller = controller;
        installationDetail = root;
        lightingContext = mobileAppHelper;
    }

    public async Task InitializeAsync()
    {
        {
            try
            {
                // Takes a copy, so later changes to the set do not touch
                // location.TimeTriggerEntries.
                timeTriggerEntries = new HashSet<TimeTriggerEntry>(location.TimeTriggerEntries);

                var results = await persistenceService.LoadPrivateContentAsync();

                // With no private results at all, an empty private category is created. If results
                // exist but none succeeds, contentCategory keeps its previous value, which is null
                // on a first run.
                if (results.Count() == 0)
                {
                    contentCategory = new LightContentCategory {IsPublic = false};
                }

                // When several results succeed, the last one wins.
                foreach (var result in results)
                {
                    if (result.Status == PersistenceStatus.Successful)
                        contentCategory = result.Item;
                }

                categoryList = new List<LightContentCategory>();

                var results2 = await persistenceService.LoadPublicContentAsync();

                foreach (var result in results2)
                {
                    if (result.Status == PersistenceStatus.Successful)
                        categoryList.Add(result.Item);
                }

                // Runs only if both loads complete. It puts every group's and provisioned
                // emitter's current content back to its default.
                ResetToDefaultContent();
            }
            catch (Exception e)
            {
                ReportException("ctor", e);
            }
        }
    }

    #endregion Constructor

    #region Control Methods

    public void RefreshInstallation()
    {
        installationDetail.EndPublish();
    }

    /// <summary>
    /// Sends power-on to each gateway the controller finds for CurrentGroup, addressed by the group
    /// address. DeactivateGroupDevices mirrors this with power-off.
    /// </summary>
    public void ActivateGroupDevices()
    {
        foreach (var gateway in Controller.FindForGroup(CurrentGroup))
        {
            gateway.PowerOnGroupDevices(DeviceExtensions.CreateGroupAddress(CurrentGroup));
        }
    }

    public void DeactivateGroupDevices()
    {
        foreach (var gateway in Controller.FindForGroup(CurrentGroup))
        {
            gateway.PowerOffGroupDevices(DeviceExtensions.CreateGroupAddress(CurrentGroup));
        }
    }

    public void SetCurrentGroup(Group group)
    {
        selectedGroup = group;
    }

    public void SetSelectedKeypad(Keypad keypad)
    {
        selectedKeypad = keypad;
    }

    public void SetSelectedDevice(Device device)
    {
        selectedDevice = device;
    }

    /// <summary>
    /// Dimming-curve content is ignored. A preset is saved as a new private scene copy, and any
    /// other content is saved as is. SceneContentChanged fires only after a successful save.
    /// </summary>
    public async Task AddLightContentAsync(LightContent content, bool isPreset)
    {
        var changed = false;
        LightContent res = content;

        try
        {
            if (content.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                return;
            }

            if (isPreset)
            {
                // The copy differs from the preset: CCT is forced to 0, it becomes private, its
                // type becomes Scene, it gets fresh UTC timestamps and it is active.
                var copy = new LightContent()
                {
                    Title = content.Title,
                    XValue = content.XValue,
                    YValue = content.YValue,
                    Description = content.Description,
                    CCT = 0,
                    Intensity = content.Intensity,
                    WhiteSpectrum = content.WhiteSpectrum,
                    IsPublic = false,
                    ContentType = LightContent.ContentTypes.Scene,
                    CreatedAt = DateTime.UtcNow,
                    UpdatedAt = DateTime.UtcNow,
                    IsActive = true
                };

                // The item is added in memory before saving. If the save fails or throws, it stays
                // in the list and only the event is skipped.
                contentCategory.LightContent.Add(copy);
                PersistenceResult<LightContentCategory> result =
                    await persistenceService.SavePrivateContentAsync(contentCategory);
                if (result.Status == PersistenceStatus.Successful)
                {
                    res = copy;
                    changed = true;
                }
            }
            else
            {
                contentCategory.LightContent.Add(content);
                PersistenceResult<LightContentCategory> result =
                    await persistenceService.SavePrivateContentAsync(contentCategory);

                if (result.Status == PersistenceStatus.Successful)
                {
                    changed = true;
                }
            }
        }
        catch (Exception e)
        {
            ReportException("AddNewLightContent", e);
        }

        // res is the copy for presets and the passed content otherwise. With changed still false,
        // for example after an exception, nothing is raised.
        if (changed)
            RaiseSceneContentChanged(res, 0);
    }

    public async Task DeleteLightContentAsync(LightContent content)
    {
        try
        {
            // A soft delete that only clears IsActive. The entry stays in contentCategory, is
            // saved as inactive and disappears from ActiveContents.
            content.IsActive = false;

            PersistenceResult<LightContentCategory> result =
                await persistenceService.SavePrivateContentAsync(contentCategory);
            if (result.Status == PersistenceStatus.Successful)
            {
                RaiseContentDeleted(content);
            }
        }
        catch (Exception e)
        {
            ReportException("DeleteLightContent", e);
        }
    }

    /// <summary>
    /// The content object itself may be changed by clamping. The caller's instance then keeps the
    /// clamped X and Y afterward.
    /// </summary>
    public void ApplyLightContent(LightContent content)
    {
        if (!LocationRules.AllowsExpandedGamut(location))
        {
            var point = new Point(content.XValue, content.YValue);
            var clamped = LuminanceConverter.ClampToGamut(point, gamutPoints);
            // X and Y are overwritten only when the clamp actually moved the point.
            if (!clamped.Equals(point))
            {
                content.XValue = clamped.X;
                content.YValue = clamped.Y;
            }
        }

        PushLightContent(content, 0f);

        // Manual Control and Last Published State contents are pushed but raise no ContentApplied.
        if (IsRegularContent(content))
            RaiseContentApplied(content);
    }

    public void PreviewLightContent(LightContent content)
    {
        if (!LocationRules.AllowsExpandedGamut(location))
        {
            var point = new Point(content.XValue, content.YValue);
            var clamped = LuminanceConverter.ClampToGamut(point, gamutPoints);
            if (!clamped.Equals(point))
            {
                content.XValue = clamped.X;
                content.YValue = clamped.Y;
            }
        }

        // Only the clamped content is sent to the hardware, to CurrentGroup as the target.
        PreviewSceneContent(CurrentGroup, content, 0f);

        if (IsRegularContent(content))
            RaiseContentPreviewed(content);
    }

    /// <summary>
    /// Copies the content's intensity, chromaticity and white spectrum onto CurrentGroup and its
    /// direct emitters. It then sends the group default, raises LampUpdated once per distinct lamp
    /// and finally raises the push event. The t argument is not read.
    /// </summary>
    public void PushLightContent(LightContent content, float t = 0f)
    {
        var emitters = new HashSet<Emitter>();

        if (IsRegularContent(content))
        {
            // For regular content, a dimming-curve type looks up or creates its curve, and any
            // other type clears the group's curve.
            if (content.ContentType == LightContent.ContentTypes.DimmingCurve)
            {
                CurrentGroup.DimmingCurve = GetOrCreateDimmingCurve(content);
            }
            else
            {
                CurrentGroup.DimmingCurve = null;
            }


            // Only regular content is recorded as the group's and emitters' current content. The
            // manual branch below sets it to null instead.
            CurrentGroup.CurrentLightContent = content;

            CurrentGroup.CurrentIntensity = content.Intensity;
            CurrentGroup.CurrentChromaticityX = content.XValue;
            CurrentGroup.CurrentChromaticityY = content.YValue;
            CurrentGroup.CurrentWhiteSpectrum = content.WhiteSpectrum;

            // Emitters take the group's curve, which is null for non-curve content, so a previous
            // curve is cleared on them too.
            foreach (var emitter in CurrentGroup.Emitters)
            {
                emitter.DimmingCurve = CurrentGroup.DimmingCurve;
                emitter.CurrentLightContent = content;

                emitter.CurrentIntensity = content.Intensity;
                emitter.CurrentChromaticityX = content.XValue;
                emitter.CurrentChromaticityY = content.YValue;
                emitter.CurrentWhiteSpectrum = content.WhiteSpectrum;
                emitters.Add(emitter);
            }
        }
        else //if manual content, do not update the light group content...
        {
            //if we don't do this we mess up buttons publishing dimmming curve while touch control is in use
            CurrentGroup.DimmingCurve = null;
            CurrentGroup.CurrentLightContent = null;

            CurrentGroup.CurrentIntensity = content.Intensity;
            CurrentGroup.CurrentChromaticityX = content.XValue;
            CurrentGroup.CurrentChromaticityY = content.YValue;
            CurrentGroup.CurrentWhiteSpectrum = content.WhiteSpectrum;

            foreach (var emitter in CurrentGroup.Emitters)
            {
                // Unlike the regular branch, emitter DimmingCurve is left as it was here, and only
                // the group's curve is cleared.
                emitter.CurrentLightContent = null;
                emitter.CurrentIntensity = content.Intensity;
                emitter.CurrentChromaticityX = content.XValue;
                emitter.CurrentChromaticityY = content.YValue;
                emitter.CurrentWhiteSpectrum = content.WhiteSpectrum;
                emitters.Add(emitter);
            }
        }

        try
        {
            // ApplyGroupDefault chooses between playing a curve and sending lamp state from
            // group.DefaultLightContent, not from the content just pushed.
            ApplyGroupDefault(CurrentGroup, 0f);

            // Emitters are gathered in a HashSet and their lamps made distinct, so a lamp with
            // several emitters in the group gets one LampUpdated.
            var lamps = emitters.Select(p => p.Lamp).Distinct();
            foreach (var lamp in lamps)
            {
                RaiseLampUpdated(lamp);
            }

            RaisePushed();
        }
        catch (Exception e)
        {
            ReportException("PushLightContent", e);
        }
    }

    /// <summary>
    /// Changes only intensity. The group, all its descendant groups and all descendant emitters
    /// take the content's intensity, unlike PushLightContent, which touches only direct emitters.
    /// </summary>
    public void PushGroupIntensity(LightContent content)
    {
        var emitters = new HashSet<Emitter>();

        CurrentGroup.CurrentIntensity = content.Intensity;
        foreach (var child in CurrentGroup.Descendants)
        {
            child.CurrentIntensity = content.Intensity;
        }

        foreach (var emitter in CurrentGroup.DescendantEmitters)
        {
            emitter.CurrentIntensity = content.Intensity;
            emitters.Add(emitter);
        }

        try
        {
            // Sent with only the Intensity option set, so the chromaticity and white spectrum in
            // the lamp state are carried along but not selected.
            SetGroupLampState(CurrentGroup);

            var lamps = emitters.Select(p => p.Lamp).Distinct();
            foreach (var lamp in lamps)
            {
                RaiseLampUpdated(lamp);
            }

            RaisePushed();
        }
        catch (Exception e)
        {
            ReportException("PushLightContent", e);
        }
    }

    /// <summary>
    /// Dimming-curve content is not sent to hardware, yet ScenePreviewed is still raised for it.
    /// </summary>
    public void PreviewSceneContent(Group target, LightContent content, float t = 0f)
    {
        try
        {
            if (content.ContentType != LightContent.ContentTypes.DimmingCurve)
            {
                // Sends to target, the same group that is reported in the event.
                SendContentToGroup(target, content);
            }

            RaiseScenePreviewed(target, content);
        }
        catch (Exception e)
        {
            ReportException("PreviewContentForScene", e);
        }
    }

    /// <summary>
    /// Plays the scene on every device the controller enumerates at the broadcast address, then
    /// waits for all of them. The highest FadeRate among the scene's states decides whether the
    /// transition value is scaled.
    /// </summary>
    public async Task FadeSceneAsync(Scene scene, ushort transitionTimeInMs = 65535)
    {
        //find scene-level fade rate if we have one
        ushort fadeRate = 0;
        foreach (var state in scene.SceneStates)
        {
            if (state.FadeRate > fadeRate)
            {
                fadeRate = Convert.ToUInt16(state.FadeRate);
            }
        }

        //adjust transition time accordingly
        ushort adjTransitionTime = 65535;
        // Scaled only when the fade rate exceeds the requested time. For example, a
        // transitionTimeInMs of 1000 and a fadeRate of 2000 give 0.5 × 65535 = 32767.5, which
        // Convert.ToUInt16 rounds to 32768. Otherwise 65535 is sent whatever transitionTimeInMs
        // was, and with the default of 65535 the branch can never run.
        if (fadeRate > transitionTimeInMs)
        {
            adjTransitionTime = Convert.ToUInt16(
                ((Convert.ToDouble(transitionTimeInMs) / Convert.ToDouble(fadeRate)) * 65535));
        }

        var TaskList = new List<Task>();

        foreach (var device in Controller)
        {
            var promise = device.PlayContent(DeviceExtensions.CreateBroadcastAddress(),
                Convert.ToUInt16(scene.LogicalIdentifier),
                null,
                0,
                adjTransitionTime,
                null,
                DmxDefinitions.SetLampStateOptions.All);
            TaskList.Add(promise.Task);
        }

        await Task.WhenAll(TaskList);
    }

    public async Task FadeGroupToSceneStateAsync(SceneState ss, Group group)
    {
        var taskList = new List<Task>();

        //adjust intensity if not on
        var inten = ss.IsOn ? ss.Intensity : 0d;

        // A state that is off still sends power-on, but with intensity 0.
        var options = new LampCommandCallback(
            DeviceExtensions.CreateChromaticity(ss.ChromaticityX, ss.ChromaticityY),
            DeviceExtensions.ToIntensity(inten),
            DeviceExtensions.ToWhiteSpectrum(ss.WhiteSpectrum),
            DeviceExtensions.CreatePowerState(true));

        // One SendLampState per gateway found for the group, all addressed to the group. The
        // method completes when every returned task has completed.
        taskList.AddRange(
            ResponseDispatcher.SendToAll<ILampGateway, Task>(Controller.FindForGroup(group),
                p => p.SendLampState(DeviceExtensions.CreateGroupAddress(group), options, null,
                    DmxDefinitions.SetLampStateOptions.All, 0u, 0u, 65535, null, false, 0).Task));

        await Task.WhenAll(taskList);
    }

    /// <summary>
    /// Detaches itself from OnResult, so once subscribed it handles a single result. The result
    /// value is not used.
    /// </summary>
    private void UnsubscribeInstallationDetail(bool result)
    {
        installationDetail.OnResult -= UnsubscribeInstallationDetail;
    }

    #endregion Control Methods

    #region Load/Parse Functions

    /// <summary>
    /// The curve the content stands for, as the time trigger editor asks for it (DimmingCurveManager):
    /// GetOrCreateDimmingCurve's.
    /// </summary>
    public DimmingCurve GetDimmingCurve(LightContent content)
    {
        return GetOrCreateDimmingCurve(content);
    }

    // determine the DimmingCurve object stored for a given LightContent object, creating if necessary
    public DimmingCurve GetOrCreateDimmingCurve(LightContent content)
    {
        // Curves are matched by DefaultLightContentId against the content's Id, and the first
        // match is returned.
        var curve = location.DimmingCurves.FirstOrDefault(dc => dc.DefaultLightContentId == content.Id);
        if (curve == null)
        {
            // A missing curve is built with three successive ids from GetNextSceneId, for its dim,
            // dtw and curve ids.
            curve = new DimmingCurve(location)
            {
                DimId = location.GetNextSceneId(),
                DtwId = location.GetNextSceneId(),
                DimmingCurveId = location.GetNextSceneId(),
                DefaultLightContentId = content.Id
            };
        }

        return curve;
    }

    /// <summary>
    /// Records the exception against the location through the persistence service.
    /// </summary>
    private void ReportException(string context, Exception e)
    {
        persistenceService.CreateExceptionEvent(e, location, "", null);
    }

    private void ResetToDefaultContent()
    {
        // Groups come from location.OrgGroups. Emitters are reset only on lamps whose
        // IsProvisioned is true.
        foreach (var group in location.OrgGroups)
        {
            group.CopyDefaultContentToCurrentContent();
        }

        foreach (var lamp in location.Lamps.Where(p => p.IsProvisioned))
        {
            foreach (var emitter in lamp.Emitters)
            {
                emitter.CopyDefaultContentToCurrentContent();
            }
        }
    }

    private void SendContentToGroup(Group group, LightContent content)
    {
        // A group with no emitters gets no command at all.
        if (group.Emitters.Count() != 0)
        {
            var lampState = new LampCommandCallback(
                DeviceExtensions.CreateChromaticity(content.XValue, content.YValue),
                DeviceExtensions.ToIntensity(content.Intensity),
                DeviceExtensions.ToWhiteSpectrumFromInt(content.WhiteSpectrum),
                DeviceExtensions.CreatePowerState(true));
            // The lamp state goes out together with a master command carrying the Enable option,
            // the same pairing ApplyGroupDefault uses.
            var command = new LampCommand(new SetMasterCommand(new GroupAddress(65535),
                DmxDefinitions.SetMasterOptions.Enable, 0u, 0));

            ResponseDispatcher.SendToAll<ILampGateway, GenericHandler>(Controller[group],
                p => p.SendLampState(DeviceExtensions.CreateGroupAddress(group), lampState, command,
                    DmxDefinitions.SetLampStateOptions.All, 0u, 0u, 65535, null, false, 0));
        }
    }

    /// <summary>
    /// Plays the group's dimming curve only when the default content is a dimming curve and the
    /// group has a curve. Every other case, including no default content or a curve-type default
    /// with no curve, sends lamp state built from the group's current values.
    /// </summary>
    private void ApplyGroupDefault(Group group, float t = 0f)
    {
        var useLampState = false;

        if (group.DefaultLightContent != null)
        {
            if (group.DefaultLightContent.ContentType == LightContent.ContentTypes.DimmingCurve &&
                group.DimmingCurve != null)
            {
                var address = DeviceExtensions.CreateGroupAddress(group);
                ResponseDispatcher.SendToAll<ILampGateway, GenericHandler>(Controller[group],
                    p => p.PlayContent(address, (ushort) group.DimmingCurve.DimmingCurveId, null, 0u, 65535,
                        null, DmxDefinitions.SetLampStateOptions.All));
            }
            else
            {
                useLampState = true;
            }
        }

        if (group.DefaultLightContent == null || useLampState)
        {
            var lampState = new LampCommandCallback(
                DeviceExtensions.CreateChromaticity(group.CurrentChromaticityX, group.CurrentChromaticityY),
                DeviceExtensions.ToIntensity(group.CurrentIntensity),
                DeviceExtensions.ToWhiteSpectrum(group.CurrentWhiteSpectrum),
                DeviceExtensions.CreatePowerState(true));
            var command = new LampCommand(new SetMasterCommand(new GroupAddress(65535),
                DmxDefinitions.SetMasterOptions.Enable, 0u, 0));

            ResponseDispatcher.SendToAll<ILampGateway, GenericHandler>(Controller[group],
                p => p.SendLampState(DeviceExtensions.CreateGroupAddress(group), lampState, command,
                    DmxDefinitions.SetLampStateOptions.All, 0u, 0u, 65535, null, false, 0));
        }
    }

    private void SetGroupLampState(Group group)
    {
        // Starts from None and adds only Intensity, so the gateways are asked to apply intensity
        // alone.
        var options = DmxDefinitions.SetLampStateOptions.None;
        options |= DmxDefinitions.SetLampStateOptions.Intensity;

        var lampState = new LampCommandCallback(
            DeviceExtensions.CreateChromaticity(group.CurrentChromaticityX, group.CurrentChromaticityY),
            DeviceExtensions.ToIntensity(group.CurrentIntensity),
            DeviceExtensions.ToWhiteSpectrum(group.CurrentWhiteSpectrum),
            DeviceExtensions.CreatePowerState(true));

        ResponseDispatcher.SendToAll<ILampGateway, GenericHandler>(Controller[group],
            p => p.SendLampState(DeviceExtensions.CreateGroupAddress(group), lampState, null, options,
                0u, 0u, 65535, null, false, 0));
    }

    /// <summary>
    /// Uses case-sensitive ordinal string comparison, so a title differing only in case counts as
    /// regular content.
    /// </summary>
    private bool IsRegularContent(LightContent content)
    {
        return content.Title != "Manual Control" && content.Title != "Last Published State";
    }

    #endregion Load/Parse Functions
}
