/// <summary>
/// Pairs a device type with a family setting and encodes them as the type followed by the setting.
/// The length is the sum of what the type codec and the setting each report. deserialize reads into
/// the setting object already held, which the field initializer creates, so a fresh instance can be
/// decoded without further setup.
/// </summary>
public class DeviceInfo : SerializableBase
{
    /** Configuration mode as selected in Enumeration.h */
    private EnumCodec.DeviceType deviceType;

    // The device's family and its selector byte, after the type (a device list entry, EntryListHandler).
    private DeviceFamilySetting familySetting = new DeviceFamilySetting();

    public DeviceFamilySetting FamilySetting
    {
        get { return familySetting; }
        set { familySetting = value; }
    }

    // The same family setting (an alias of the property above).
    public DeviceFamilySetting Header
    {
        get { return familySetting; }
        set { familySetting = value; }
    }

    public EnumCodec.DeviceType DeviceType
    {
        get
        {
            return deviceType;
        }
        set
        {
            deviceType = value;
        }
    }

    public DeviceInfo()
    {
    }

    public DeviceInfo(EnumCodec.DeviceType deviceTypeValue)
    {
        deviceType = deviceTypeValue;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.WriteDeviceType(_cgen_dest, _cgen_offset, this.DeviceType);
        // The setting's own Serialize continues from the offset after the type, and its returned
        // end offset becomes this record's end.
        _cgen_offset = this.FamilySetting.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static DeviceInfo FromBytes(byte[] data)
    {
        return FromBytesAt(data, 0);
    }

    public static DeviceInfo FromBytesAt(byte[] data, int offset)
    {
        DeviceInfo val = new DeviceInfo();
        val.deserialize(data, offset);
        return val;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadDeviceType(_cgen_src, _cgen_offset, out this.deviceType);
        // Both the FamilySetting and Header properties read the same field, so replacing the
        // setting through either one changes what this decodes into.
        _cgen_offset = this.FamilySetting.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int length = 0;
        length = length + EnumCodec.GetDeviceTypeSize(this.DeviceType);
        length = length + this.FamilySetting.SerialLength();
        return length;
    }

    public override string ToString()
    {
        string text = "{";
        text = text + "deviceType: ";
        // Only the device type is printed; the family setting does not appear in the text.
        text = text + this.DeviceType.ToString();
        text = text + "}\n";
        return text;
    }
}
