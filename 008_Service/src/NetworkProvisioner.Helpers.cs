/*
 * Helper members for the provisioner: copying naming and placement from one device record to
 * another, turning a triac mode into a 32-bit mask, giving a controller a dimmer, detecting the
 * MSTest framework, and one-line predicates and accessors over devices, lamps, keypad buttons,
 * group items and handlers. The one-liners take one argument and return one value, so they fit
 * single-argument delegates such as LINQ predicates. None of these members keeps state of its own;
 * CopyDeviceSettings and EnsureDimmer change the objects passed to them.
 */
using DimCurveKind = DimCurveKinds;
using TriacMode = Oblania.Data.Entities.TriacType;
using Oblania.Controller.Response;
using Oblania.Data.Entities;
using System;
using System.Linq;
using System.Threading.Tasks;

internal partial class NetworkProvisioner
{
    /// <summary>
    /// Copies the properties of one <see cref="Device"/> to another <see cref="Device"/>
    /// </summary>
    /// <param name="source"></param>
    /// <param name="target"></param>
    private void CopyDeviceSettings(Device source, Device target)
    {
        // A name equal to the serial number counts as a default name, so the target gets its own
        // serial instead. For example, source "A1"/"A1" and target serial "B7" give target name
        // "B7".
        if (source.Name != source.SerialNumber)
        {
            target.Name = source.Name;
        }
        else
        {
            target.Name = target.SerialNumber;
        }

        // The target's serial number and anything not listed here stay unchanged; only address,
        // layout and network, room, location and level assignment are copied.
        target.LogicalAddress = source.LogicalAddress;
        target.Position_X = source.Position_X;
        target.Position_Y = source.Position_Y;
        target.RotationAngle = source.RotationAngle;
        target.DisplayOrder = source.DisplayOrder;
        target.Network = source.Network;
        target.Room = source.Room;
        target.Location = source.Location;
        target.Level = source.Level;
    }

    /// <summary>
    /// Translates the specified <see cref="TriacMode"/> into its bit mask
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private uint TriacMask(TriacMode mode)
    {
        // None and Normal share the zero mask. Each nonzero mask sets only the top four bits, and
        // any other enum value throws.
        switch (mode)
        {
            case TriacMode.None:
            case TriacMode.Normal:
                return 0u;
            case TriacMode.Low:
                return 0xF0000000u;
            case TriacMode.Medium:
                return 0xE0000000u;
            case TriacMode.High:
                return 0xD0000000u;
            default:
                throw new Exception("Invalid triac setting");
        }
    }

    /// <summary>
    /// Adds a dimmer to the specified controller when the controller supports one.
    /// </summary>
    /// <param name="cloud">Controller to configure</param>
    /// <param name="group">Default Group to add dimmer</param>
    /// <param name="dimmer">Default Dimmer</param>
    private void EnsureDimmer(DistributedController cloud, Group group = null, Dimmer dimmer = null)
    {
        // Controllers without dimmer support are left untouched, even when a dimmer is passed in.
        if (!cloud.HasDimmer)
            return;

        // The group is only used for a dimmer created here. A caller-supplied dimmer goes to the
        // controller alone.
        if (null == dimmer)
        {
            string dimmername = $"Dimmer on {cloud.Name}";
            Dimmer defDimmer = new Dimmer(cloud.Location, dimmername, 0);
            defDimmer.DimCurve = DimCurveKind.QUADRATIC;
            cloud.AddDimmer(defDimmer);

            if (null != group)
            {
                group.AddDimmer(defDimmer);
            }
        }
        else
            cloud.AddDimmer(dimmer);
    }

    /// <summary>
    /// This is true only when an assembly whose full name starts with the MSTest framework prefix
    /// is loaded in the current domain.
    /// </summary>
    private bool IsUnitTestRunning()
    {
        string prefix = "Microsoft.VisualStudio.QualityTools.UnitTestFramework";
        return AppDomain.CurrentDomain.GetAssemblies().Any(assembly => assembly.FullName.StartsWith(prefix));
    }

    private static bool HasCpuFeature(Device device)
    {
        return device.HasCPU;
    }

    private static bool IsDeviceNotActive(Device device)
    {
        // Any status other than ONLINE, not just OFFLINE, counts as not active.
        return !(device.Status == Device.DeviceStatus.ONLINE);
    }

    private static void MarkLampOffline(Lamp lamp)
    {
        lamp.Status = Device.DeviceStatus.OFFLINE;
    }

    private static Task GetHandlerTask(GenericHandler handler)
    {
        return handler.Task;
    }

    private static Task GetHandlerResultTask(GenericHandler handler)
    {
        return handler.Task;
    }

    private Task<bool> CheckNetworkAsync(Network network)
    {
        return IsNetworkOnlineAsync(network);
    }

    private static bool Negate(bool value)
    {
        return !value;
    }

    private static ushort GetButtonNumber(KeypadButton button)
    {
        return button.BtnNum;
    }

    private static DeviceAddress GetDeviceKind(Device device)
    {
        return DeviceExtensions.ToDeviceParams(device);
    }

    private static bool IsPresent(GroupItem item)
    {
        // This is true for any non-null item, whatever its contents.
        return !(item == null);
    }

    private static bool IsAssigned(GroupItem item)
    {
        return !(item == null);
    }

    /// <summary>
    /// This uses the same test as IsLampEnabled and IsLampConnected: only ONLINE counts.
    /// </summary>
    private static bool IsLampActive(Lamp lamp)
    {
        return lamp.Status == Device.DeviceStatus.ONLINE;
    }

    private static bool IsLampEnabled(Lamp lamp)
    {
        return lamp.Status == Device.DeviceStatus.ONLINE;
    }

    private static bool IsLampConnected(Lamp lamp)
    {
        return lamp.Status == Device.DeviceStatus.ONLINE;
    }

    private static bool HasNoMasterGroup(KeypadButton button)
    {
        // A button whose MasterGroup is null matches here.
        return button.MasterGroup == null;
    }
}
