/*
 * Declares the data-carrying types exchanged between parts of the application, all nested in one
 * static class. Each type is a plain holder: most expose settable properties, a few use public
 * fields or constructor arguments, and some have no members so the type itself is the whole
 * content. Several derive from TaggedBase or SourceItemBase and inherit whatever those bases
 * carry. No type here holds shared state or depends on another's call order.
 */
using GalaSoft.MvvmLight;
using Oblania.Data.Entities;
using Oblania.MockUp.Enums;
using Oblania.MockUp.Modules.SatelliteControl.AnalogIO;
using Oblania.MockUp.UI;
using System;

/// <summary>
/// Being static, the class cannot be instantiated and serves only to group the nested types under
/// one name.
/// </summary>
public static class MessageDefinitions
{
    public class LightContentMessage
    {
        /// <summary>
        /// This type and LightContentSelectedMessage carry the same kind of payload under different
        /// property names; they are separate types, so code matching on one does not see the other.
        /// </summary>
        public LightContent LightContent2               { get; set; }
    }

    /// <summary>
    /// Declares no members of its own; anything it carries comes from SourceItemBase, as with
    /// ReadyMessage and WaitMessage below.
    /// </summary>
    public class NotificationMessage : SourceItemBase
    {
    }

    public class LocationMessage
    {
        public Location Location                        { get; set; }
    }

    public class ExceptionMessage
    {
        public Exception Error                          { get; set; }
    }

    public class SatelliteCloudMessage
    {
        public SatelliteCloud Cloud                     { get; set; }
    }

    public class SidebarModeMessage
    {
        public SidebarMode Mode                         { get; set; }
    }

    /// <summary>
    /// Like ResetMessage, RefreshMessage, ClosedMessage, ClearMessage and the start, stop, pause
    /// and resume types, it holds nothing, so a receiver can only tell these apart by their type.
    /// </summary>
    public class EmptyMessage
    {
    }

    public class FlagMessage
    {
        public bool Flag                                { get; set; }
    }

    public class ViewModelMessage
    {
        public ViewModelBase ViewModel                  { get; set; }
    }

    public class ResetMessage
    {
    }

    public class RefreshMessage
    {
    }

    /// <summary>
    /// Nothing here sets Success or Failure, so either can be null; code that invokes them has to
    /// check first.
    /// </summary>
    public class CallbackMessage
    {
        public CommandTarget Target                     { get; set; }
        public Action Success                           { get; set; }
        public Action Failure                           { get; set; }
    }

    public class ClosedMessage
    {
    }

    public class ReadyMessage : SourceItemBase
    {
    }

    public class KeypadSelectionMessage
    {
        public Keypad Keypad                            { get; set; }
        public KeypadButton Button                      { get; set; }
    }

    public class WaitMessage : SourceItemBase
    {
    }

    public class GroupSelectedMessage : TaggedBase
    {
        public Group Group2                             { get; set; }
    }

    /// <summary>
    /// The added, removed and updated group types and the device types below have identical shapes;
    /// only the type says which change happened.
    /// </summary>
    public class GroupAddedMessage : TaggedBase
    {
        public Group Group                              { get; set; }
    }

    public class GroupRemovedMessage : TaggedBase
    {
        public Group Group                              { get; set; }
    }

    public class GroupUpdatedMessage : TaggedBase
    {
        public Group Group                              { get; set; }
    }

    public class DeviceAddedMessage : TaggedBase
    {
        public Device Device                            { get; set; }
    }

    public class DeviceRemovedMessage : TaggedBase
    {
        public Device Device                            { get; set; }
    }

    public class DeviceUpdatedMessage : TaggedBase
    {
        public Device Device                            { get; set; }
    }

    public class PortConfigurationMessage : TaggedBase
    {
        public PortConfigurationViewModel PortConfiguration     { get; set; }
    }

    public class ContentTargetSelectedMessage : TaggedBase
    {
        public ContentTarget Target                     { get; set; }
    }

    public class ContentTargetSceneStateMessage : TaggedBase
    {
        public ContentTarget Target                     { get; set; }
        public SceneState SceneState                    { get; set; }
    }

    public class SceneStateMessage : TaggedBase
    {
        public SceneState State                         { get; set; }
    }

    /// <summary>
    /// This type and the reply type after it have the same two properties; keeping them as distinct
    /// types lets a request and its answer be told apart.
    /// </summary>
    public class SceneStateWrapperOriginMessage : TaggedBase
    {
        public SceneStateWrapper Wrapper                { get; set; }
        public ControllerScene Origin                   { get; set; }
    }

    public class SceneStateWrapperOriginReplyMessage : TaggedBase
    {
        public SceneStateWrapper Wrapper                { get; set; }
        public ControllerScene Origin                   { get; set; }
    }

    public class SceneSelectedMessage : TaggedBase
    {
        public Scene Scene                              { get; set; }
    }

    public class SceneDeselectedMessage : TaggedBase
    {
        public Scene Scene                              { get; set; }
    }

    /// <summary>
    /// Public fields rather than properties; each bool starts false until a sender assigns it.
    /// </summary>
    public class ProvisioningStateMessage
    {
        public bool EnableBackButton;
        public bool EnableOpenInstallButton;
        public bool IsProvisioning;
    }

    /// <summary>
    /// With no parameterless constructor, a value must be supplied at creation; the lowercase field
    /// stays writable afterwards.
    /// </summary>
    public class EnableRequest
    {
        public bool enable;

        public EnableRequest(bool enable)
        {
            this.enable = enable;
        }
    }

    /// <summary>
    /// Holds its own bool, independent of EnableRequest, so DisableRequest(true) and
    /// EnableRequest(false) are different objects that only receivers can relate.
    /// </summary>
    public class DisableRequest
    {
        public bool disable;

        public DisableRequest(bool disable)
        {
            this.disable = disable;
        }
    }

    public class LightContentSelectedMessage
    {
        public LightContent LightContent                { get; set; }
    }

    /// <summary>
    /// The constructor stores the trigger without a null check, and the property can still be
    /// reassigned after creation.
    /// </summary>
    public class DmxTriggerSetMessage
    {
        public DmxTrigger Trigger                       { get; set; }

        public DmxTriggerSetMessage(DmxTrigger trigger)
        {
            Trigger = trigger;
        }
    }

    public class DmxTriggerClearedMessage
    {
        public DmxTrigger Trigger                       { get; set; }

        public DmxTriggerClearedMessage(DmxTrigger trigger)
        {
            Trigger = trigger;
        }
    }

    public class StartMessage
    {
    }

    public class StopMessage
    {
    }

    public class PauseMessage
    {
    }

    public class ResumeMessage
    {
    }

    /// <summary>
    /// The constructor copies the given bool into Active, for example new
    /// ActiveChangedMessage(true) yields Active == true.
    /// </summary>
    public class ActiveChangedMessage
    {
        public bool Active                              { get; set; }

        public ActiveChangedMessage(bool active)
        {
            Active = active;
        }
    }

    public class SceneStateRequest
    {
        public SceneState State                         { get; set; }
    }

    public class GroupChangedMessage : TaggedBase
    {
        public Group Group                              { get; set; }
    }

    /// <summary>
    /// Pairs an entry with a free-text name; neither is validated, so either may be null or empty.
    /// </summary>
    public class TimeTriggerEntryMessage
    {
        public TimeTriggerEntry Entry                   { get; set; }
        public string Name                              { get; set; }
    }

    public class KeypadLabelMessage
    {
        public Keypad Keypad                            { get; set; }
        public string Label                             { get; set; }
    }

    public class SatelliteNameMessage
    {
        public Satellite Satellite                      { get; set; }
        public string Name                              { get; set; }
    }

    public class AnalogIoConfigurationMessage
    {
        public AnalogIoConfiguration Configuration      { get; set; }
    }

    public class DmxOutFixtureMessage
    {
        public DmxOutFixture Fixture                    { get; set; }
    }

    public class DimmerMessage
    {
        public Dimmer Dimmer                            { get; set; }
    }

    public class ClearMessage
    {
    }

    /// <summary>
    /// Same shape as LocationMessage, yet a separate type, so the two are not interchangeable where
    /// type matters.
    /// </summary>
    public class LocationChangedMessage
    {
        public Location Location                        { get; set; }
    }
}
