using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using Oblania.Data.Services;

/// <summary>
/// The small helpers NetworkProvisioner's steps build: a device's route request, the channel matcher of a
/// satellite's lamps, the keypad replacement's queries and link checks.
/// </summary>
internal partial class NetworkProvisioner
{
    /// <summary>A device's join request on its network, as the retry sends it.</summary>
    private class DeviceRouteRequest
    {
        public Network TargetNetwork;
        public Device Device;
        public NetworkProvisioner Owner;

        public GenericHandler SendRouteRequest()
        {
            return Owner.SendRouteRequest(TargetNetwork, Device);
        }
    }

    /// <summary>The lamp on the channel a satellite's port is matched to.</summary>
    private class LampChannelMatcher
    {
        public int channel;

        public bool MatchesChannel(Lamp lamp)
        {
            return lamp.Channel == channel;
        }
    }

    /// <summary>
    /// A keypad's replacement: the new keypad's faceplate and hardware queried, and the links that named the
    /// old keypad found.
    /// </summary>
    private class KeypadReplaceClosure
    {
        public NetworkProvisioner owner;
        public Keypad primaryKeypad;
        public Keypad targetKeypad;

        /// <summary>The new keypad's faceplate status (the button configuration its faceplate runs).</summary>
        public KeypadStatusResult QueryPrimaryStatus()
        {
            return owner.gateway[targetKeypad].GetFaceplateStatus(DeviceExtensions.ToDeviceParams(targetKeypad));
        }

        public HardwareInterfaceResponse QueryNetworkStatus()
        {
            return owner.gateway[targetKeypad].GetHardwareInterfaceConfiguration(DeviceExtensions.KeypadControlTarget(targetKeypad));
        }

        public bool IsPrimaryKeypad(Keypad keypad)
        {
            return keypad.PrimaryKeypadId == primaryKeypad.Id;
        }

        public bool IsMasterKeypad(Keypad keypad)
        {
            return keypad.MasterKeypadId == primaryKeypad.Id;
        }
    }

    /// <summary>
    /// A device of the location told the ZigBee MACs of the devices it reaches (StoreZBMACs): all its network's, or
    /// the devices given (a publish's pre-publish step; a discovery refresh's devices).
    /// </summary>
    public System.Threading.Tasks.Task PlaceLocationDevice(Location cloudLocation, Device device, IEnumerable<Device> lamps = null)
    {
        return StoreZBMACs(device, lamps);
    }
}

/// <summary>Which of a network's devices its location can take in (those it doesn't hold yet).</summary>
internal static class DeviceCommunication
{
    public static bool CanBeAdded(Device device)
    {
        return device.Location == null || !device.Location.AllDevices.Contains(device);
    }
}

/// <summary>
/// An X2 keypad's faceplate status (GetX2FaceplateFactorySettingsResponse of its X2 factory chunk): the button
/// configuration (KTD9 mode) its faceplate runs.
/// </summary>
public class KeypadStatusResult : DeviceResponse
{
    public KeypadStatusHeader Header
    {
        get
        {
            ObjectChunk record = ReplyPacket != null ? ReplyPacket.Payload as ObjectChunk : null;
            ButtonBlock factory = record != null && record.Payload != null ? record.Payload.AsX2Factory : null;
            var mode = factory != null ? (ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration)factory.Configuration : default(ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration);
            return new KeypadStatusHeader { Settings = new KeypadStatusSettings { KtpSettings = new KeypadKtpSettings { Ktd9Mode = mode } } };
        }
    }
}

public class KeypadStatusHeader
{
    public KeypadStatusSettings Settings;
}

public class KeypadStatusSettings
{
    public KeypadKtpSettings KtpSettings;
}

public class KeypadKtpSettings
{
    public ImxTargetedBudDataContainer.TX2FaceplateButtonConfiguration Ktd9Mode;
}

/// <summary>
/// The dimming curves (a file alias of DimCurveKind): a quadratic curve is the
/// square law; the standard curve is the product's own.
/// </summary>
internal static class DimCurveKinds
{
    public const DimCurveType QUADRATIC = DimCurveType.SquareLaw;
    public const DimCurveType Standard = DimCurveType.Oblania;
}
