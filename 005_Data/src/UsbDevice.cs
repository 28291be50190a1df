/*
 * Defines a device that reports a localized kind name and always tags itself as a USB device; the
 * project constructor also marks it pending and registers it as a child of that project.
 */
using System.Text;
using com.oblania.API.Interfaces;
using Oblania.Types;
using Oblania.Utils;
using Oblania.Controller.Controller;
using Newtonsoft.Json;

public class UsbDevice : Device, ICanUpdate
{
    #region POLYMORPHISM

    public override string KindName
    {
        get { return StringTable.GetString(16303); }
    }

    #endregion

    public const string UsbTypeName = "USBDevice";

    /// <summary>
    /// The JSON-deserialization constructor sets only the device type, without touching status or
    /// adding the device to any project.
    /// </summary>
    [JsonConstructor]
    public UsbDevice()
    {
        this.DeviceType = DeviceTypes.USB;
    }

    public UsbDevice( Project rt)
    {
        this.DeviceType = DeviceTypes.USB;
        this.Status = Device.DeviceStatus.Pending;

        rt.AddChild(this);
    }
}
