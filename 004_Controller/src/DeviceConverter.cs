/*
 * Static helpers convert device identifiers and settings between representations: 8-byte EUI-64
 * arrays and 64-bit integers, hyphenated hex strings and byte arrays, 48-bit integers and 6-byte
 * MAC arrays, and pairs of parallel enums. The string helpers come in matching pairs: the three
 * ToString methods produce BitConverter's "AA-BB" format and the three Parse methods split that
 * same format back into bytes. LoadConfigFile reads a fixed-size buffer from disk and hands it to
 * ParseConfigFile, which checks it; LoadConfigData unwraps the result. The remaining methods build
 * protocol objects from settings, map model prefixes and device kinds onto protocol device types,
 * and pick a wrapper type for a record.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.IO;

using Oblania.Generated;

public static partial class DeviceConverter
{
    /// <summary>
    /// Returns a the converted int 64bit(+) number (EUI64 key) from a OblaniaEUI64 class.
    /// </summary>
    /// <param name="eui64">The Oblania EUI-64</param>
    /// <param name="reverse">True to reverse the bytes before converting (Htl = false, LtH = true)</param>
    public static ulong Eui64ToUInt64(this OblaniaEUI64 eui64, bool reverse = false)
    {
        // Reversing works on a separate object, so the caller's eui64.value keeps its order.
        if (reverse)
            eui64 = new OblaniaEUI64 { value = eui64.value.Reverse().ToArray() };
        // Packing is big-endian: value[0] becomes the most significant byte, so
        // {0x00,0x11,0x22,0x33,0x44,0x55,0x66,0x77} yields 0x0011223344556677. Only the first
        // eight bytes are read, and an array shorter than eight throws IndexOutOfRangeException.
        int index = 0;
 
        UInt64 num = 0;
 
        // Each byte is widened to UInt64 before shifting; shifting a byte directly would promote
        // it to int, and shifts of 32 or more would then wrap.
        num += ((UInt64)eui64.value[index++] << 56);
        num += ((UInt64)eui64.value[index++] << 48);
        num += ((UInt64)eui64.value[index++] << 40);
        num += ((UInt64)eui64.value[index++] << 32);
        num += ((UInt64)eui64.value[index++] << 24);  
        num += ((UInt64)eui64.value[index++] << 16);  
        num += ((UInt64)eui64.value[index++] << 8);  
        num += ((UInt64)eui64.value[index++]);
        
        return num;
    }
    /// <summary>
    /// Counterpart of Eui64ToUInt64 without reversal: the value is split into two 32-bit halves,
    /// each half goes through UnsignedToBigEndian, and the upper half's bytes are placed before the
    /// lower half's in the new value array.
    /// </summary>
    public static OblaniaEUI64 UInt64ToEui64(ulong eui64)
    {
        OblaniaEUI64 listener = new OblaniaEUI64();
        byte[] upper_half, lower_half, eui_list;

        UInt64 upper = (eui64 >> 32);
        // The mask keeps the low 32 bits and the shift leaves at most 32 bits, so both uint casts
        // below lose nothing.
        UInt64 lower = (UInt64)(eui64 & 0xFFFFFFFF);

        upper_half = UnsignedToBigEndian((uint) upper, 4);
        lower_half = UnsignedToBigEndian((uint) lower, 4);

        var eui = new List<byte>(upper_half);
        eui.AddRange(lower_half);
        eui_list = eui.ToArray();
        listener.value = eui_list;
        
        return listener;
    }
    /// <summary>
    /// BitConverter.ToString writes each byte as two uppercase hex digits joined by hyphens, e.g.
    /// {0x0A,0xFF} gives "0A-FF"; this is the format HexStringToArray reads back.
    /// </summary>
    private static string HexArrayToString(byte[] hexarray)
    {
        return BitConverter.ToString(hexarray);
    }
    public static string Eui64ToString(OblaniaEUI64 eui)
    {
        return HexArrayToString(eui.value);
    }
    public static string SerialToString(AddressBuilder key128)
    {
        return HexArrayToString(key128.Value); 
    }
    public static string AddressToString(DeviceAddress2 key128)
    {
        return HexArrayToString(key128.Value);
    }
    /// <summary>
    /// Counterpart of HexArrayToString: the text is split on '-' and each part is parsed as a
    /// base-16 byte, so "0A-FF" gives {0x0A,0xFF}. A part that isn't hex throws FormatException and
    /// one above FF throws OverflowException.
    /// </summary>
    private static byte[] HexStringToArray(string hex)
    {
        var bytes = hex.Split('-');
        byte[] arr = new byte[bytes.Length];
        for (int i = 0; i < bytes.Length; ++i)
        {
            arr[i] = Convert.ToByte(bytes[i], 16);
        }
        return arr;
    }
    /// <summary>
    /// No length check is made; the resulting array has one byte per hyphen-separated part,
    /// whatever that count is.
    /// </summary>
    public static OblaniaEUI64 ParseEui64(string eui)
    {
        OblaniaEUI64 listener = new OblaniaEUI64();
        listener.value = HexStringToArray(eui);
        return listener;
    }
    public static AddressBuilder ParseSerial(string eui)
    {
        AddressBuilder key128 = new AddressBuilder();
        key128.Value = HexStringToArray(eui);
        return key128; 
    }
    public static DeviceAddress2 ParseAddress(string eui)
    {
        DeviceAddress2 key128 = new DeviceAddress2();
        key128.Value = HexStringToArray(eui);
        return key128;
    }
    /// <summary>
    /// Each percentage is divided by 4 and narrowed to ushort with the fraction dropped, e.g.
    /// RedPercentage 100 gives 25 and 101 also gives 25. The scaled value fills the first three of
    /// eight slots per colour and the other five stay 0; the offsets table is fixed and does not
    /// depend on correction.
    /// </summary>
    public static ChannelLimits BuildChannelLimits(CacheType correction)
    {
        ushort[] offsets = {0, 0, 0, 0x7FFF, 0x7FFF, 0xFFFF, 0, 0, 0, 0, 0};

        ushort reds   = (ushort) (correction.RedPercentage   / 4);
        ushort greens = (ushort) (correction.GreenPercentage / 4);

        ushort[] red_scalars   = new ushort[8] {reds, reds, reds, 0, 0, 0, 0, 0};
        ushort[] green_scalars = new ushort[8] {greens, greens, greens, 0, 0, 0, 0, 0};

        return new ChannelLimits(offsets, red_scalars, green_scalars);
    }
    /// <summary>
    /// The first six bytes are copied into a zeroed 8-byte buffer, so the top two bytes stay zero,
    /// and BitConverter.ToUInt64 reads it in the host's byte order. On a little-endian host
    /// mac_value[0] becomes the least significant byte, the reverse of MacFromUInt64, which puts
    /// byte 0 at bits 40-47. Fewer than six input bytes makes Array.Copy throw.
    /// </summary>
    public static UInt64 MacToUInt64(byte[] mac_value)
    {
        byte[] new_mac;
        byte[] byte_arr = new byte[8];
        new_mac = byte_arr;
        Array.Copy(mac_value, 0, new_mac, 0, 6);
        return BitConverter.ToUInt64(new_mac, 0);
    }
    /// <summary>
    /// The length check counts characters against the fixed NameBytes buffer; a string exactly as
    /// long as the buffer is accepted. Encoding.ASCII gives one byte per character, with non-ASCII
    /// characters replaced by '?', so the copied byte count matches NameLength. Bytes past the name
    /// keep whatever the new ChannelUpdate holds.
    /// </summary>
    public static ChannelUpdate CreateFixedName(string ssid)
    {
        ChannelUpdate answer = new ChannelUpdate();

        if (ssid.Length > answer.NameBytes.Length)
        {
            throw new Exception("Input is too long!");
        }

        byte[] ssidAscii = System.Text.Encoding.ASCII.GetBytes(ssid);
        ssidAscii.CopyTo(answer.NameBytes, 0);
        answer.NameLength = (byte)ssid.Length;

        return answer;
    }
    /// <summary>
    /// The ConfigFile built here is used only to size the read buffer: Version is set before
    /// GetSize() is asked for the byte count. A single Read fills the buffer; if the file is
    /// shorter, the unread tail stays zero. Any exception, such as a missing file, is caught and
    /// returned as null, the same result as a failed check in ParseConfigFile.
    /// </summary>
    public static ConfigFile LoadConfigFile(string path)
    {
        try
        {
            ConfigFile head = new ConfigFile();
            head.Version = 50;

            byte[] filebuf = new byte[head.GetSize()];

            using(var stream = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read)))
            {
                stream.Read(filebuf, 0, head.GetSize());
            }

            var provisioning = ParseConfigFile(filebuf);

            return provisioning;
        }
        catch(Exception)
        {
            return null;
        }
    }
    /// <summary>
    /// Returns the parsed object only when its Magic field equals 0x4242, and null otherwise.
    /// Exceptions thrown by FromBytes are not caught here; only LoadConfigFile catches them.
    /// </summary>
    public static ConfigFile ParseConfigFile(byte[] buffer)
    {
            var provisioning = ConfigFile.FromBytes(buffer);

            if (provisioning.Magic == 0x4242)
            {
                return provisioning;
            }
            else
            {
                return null;
            }
    }
    /// <summary>
    /// A failed load yields default(ConfigData2), which is null if ConfigData2 is a reference type
    /// and its zero value if it is a struct.
    /// </summary>
    public static ConfigData2 LoadConfigData(string path)
    {
        var provisioning = LoadConfigFile(path);
        return provisioning == null ? default(ConfigData2) : provisioning.Data;
    }
    /// <summary>
    /// Members are mapped one-to-one by matching name. Any value without a case, such as an
    /// out-of-range cast, falls back to ZIGBEE. For each of the 21 listed members,
    /// ToMessageInterface(ToInterfaceType(x)) returns x.
    /// </summary>
    public static ProtocolEnums.InterfaceType ToInterfaceType(CommandFactory.OBLANIA_MESSAGE_INTERFACE idb)
    {
        switch (idb)
        {
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO: return ProtocolEnums.InterfaceType.ANALOG_IO;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.BUTTON: return ProtocolEnums.InterfaceType.BUTTON;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.CLOCK: return ProtocolEnums.InterfaceType.CLOCK;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.CONTACT_CLOSURE: return ProtocolEnums.InterfaceType.CONTACT_CLOSURE;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.DALI_IN: return ProtocolEnums.InterfaceType.DALI_IN;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.DALI_OUT: return ProtocolEnums.InterfaceType.DALI_OUT;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.DMX: return ProtocolEnums.InterfaceType.DMX;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.ETHERNET: return ProtocolEnums.InterfaceType.ETHERNET;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY: return ProtocolEnums.InterfaceType.GREEN_PHY;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD: return ProtocolEnums.InterfaceType.KEYPAD;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.MEMORY: return ProtocolEnums.InterfaceType.MEMORY;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE: return ProtocolEnums.InterfaceType.SATELLITE;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.SPI: return ProtocolEnums.InterfaceType.SPI;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.TIMER: return ProtocolEnums.InterfaceType.TIMER;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC: return ProtocolEnums.InterfaceType.TRIAC;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.USB: return ProtocolEnums.InterfaceType.USB;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.DMX_INPUT: return ProtocolEnums.InterfaceType.DMX_INPUT;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT: return ProtocolEnums.InterfaceType.ANALOG_INPUT;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.WIFI: return ProtocolEnums.InterfaceType.WIFI;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE: return ProtocolEnums.InterfaceType.ZIGBEE;
            case CommandFactory.OBLANIA_MESSAGE_INTERFACE.Belridor: return ProtocolEnums.InterfaceType.Belridor;
            default: return ProtocolEnums.InterfaceType.ZIGBEE;
        }
    }
    /// <summary>
    /// Mirror of ToInterfaceType with the same 21 pairs; any unlisted value also falls back to
    /// ZIGBEE.
    /// </summary>
    public static CommandFactory.OBLANIA_MESSAGE_INTERFACE ToMessageInterface(ProtocolEnums.InterfaceType itype)
    {
        switch (itype)
        {
            case ProtocolEnums.InterfaceType.ANALOG_IO: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO;
            case ProtocolEnums.InterfaceType.BUTTON: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.BUTTON;
            case ProtocolEnums.InterfaceType.CLOCK: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.CLOCK;
            case ProtocolEnums.InterfaceType.CONTACT_CLOSURE: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.CONTACT_CLOSURE;
            case ProtocolEnums.InterfaceType.DALI_IN: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.DALI_IN;
            case ProtocolEnums.InterfaceType.DALI_OUT: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.DALI_OUT;
            case ProtocolEnums.InterfaceType.DMX: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.DMX;
            case ProtocolEnums.InterfaceType.ETHERNET: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ETHERNET;
            case ProtocolEnums.InterfaceType.GREEN_PHY: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY;
            case ProtocolEnums.InterfaceType.KEYPAD: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD;
            case ProtocolEnums.InterfaceType.MEMORY: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.MEMORY;
            case ProtocolEnums.InterfaceType.SATELLITE: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE;
            case ProtocolEnums.InterfaceType.SPI: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.SPI;
            case ProtocolEnums.InterfaceType.TIMER: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.TIMER;
            case ProtocolEnums.InterfaceType.TRIAC: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC;
            case ProtocolEnums.InterfaceType.USB: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.USB;
            case ProtocolEnums.InterfaceType.DMX_INPUT: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.DMX_INPUT;
            case ProtocolEnums.InterfaceType.ANALOG_INPUT: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT;
            case ProtocolEnums.InterfaceType.WIFI: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.WIFI;
            case ProtocolEnums.InterfaceType.ZIGBEE: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE;
            case ProtocolEnums.InterfaceType.Belridor: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.Belridor;
            default: return CommandFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE;
        }
    }
    /// <summary>
    /// Only the first two characters are compared, case-insensitively, and the first matching
    /// prefix wins. Several prefixes share a type: KA, KF, KJ, KK, KL and KQ give N3_GROUP, and KB,
    /// KG, KN and KO give SATELLITE. Anything else, including a string shorter than two characters,
    /// gives INVALID; e.g. "kp-12" upper-cases to "KP-12" and returns N4.
    /// </summary>
    public static ProtocolEnums.DeviceType DeviceTypeFromPrefix(string model)
    {
        if (model.ToUpper().StartsWith("KA"))
        {
            return ProtocolEnums.DeviceType.N3_GROUP;
        }
        else if (model.ToUpper().StartsWith("KB"))
        {
            return ProtocolEnums.DeviceType.SATELLITE;
        }
        else if (model.ToUpper().StartsWith("KC"))
        {
            return ProtocolEnums.DeviceType.WIRELESS_CONTROLLER;
        }
        else if (model.ToUpper().StartsWith("KD"))
        {
            return ProtocolEnums.DeviceType.ANDROID_SATELLITE;
        }
        else if (model.ToUpper().StartsWith("KE"))
        {
            return ProtocolEnums.DeviceType.GREENPHY_SATELLITE;
        }
        else if (model.ToUpper().StartsWith("KF"))
        {
            return ProtocolEnums.DeviceType.N3_GROUP;
        }
        else if (model.ToUpper().StartsWith("KG"))
        {
            return ProtocolEnums.DeviceType.SATELLITE;
        }
        else if (model.ToUpper().StartsWith("KJ"))
        {
            return ProtocolEnums.DeviceType.N3_GROUP;
        }
        else if (model.ToUpper().StartsWith("KK"))
        {
            return ProtocolEnums.DeviceType.N3_GROUP;
        }
        else if (model.ToUpper().StartsWith("KL"))
        {
            return ProtocolEnums.DeviceType.N3_GROUP;
        }
        else if (model.ToUpper().StartsWith("KN"))
        {
            return ProtocolEnums.DeviceType.SATELLITE;
        }
        else if (model.ToUpper().StartsWith("KO"))
        {
            return ProtocolEnums.DeviceType.SATELLITE;
        }
        else if (model.ToUpper().StartsWith("KP"))
        {
            return ProtocolEnums.DeviceType.N4;
        }
        else if (model.ToUpper().StartsWith("KQ"))
        {
            return ProtocolEnums.DeviceType.N3_GROUP;
        }
        else
        {
            return ProtocolEnums.DeviceType.INVALID;
        }
    }
    /// <summary>
    /// Converts a DeviceTypes enumeration to a ProtocolEnums.DeviceType
    /// </summary>
    /// <param name="deviceType">The device type to convert</param>
    /// <param name="deviceFamilyType">The lamp mode used to tell lamps and satellites apart</param>
    public static ProtocolEnums.DeviceType ToDeviceType(Oblania.Controller.Controller.DeviceTypes deviceType, LampMode deviceFamilyType = LampMode.Unknown)
    {
        // Lamp and Satellite are the only kinds that look at deviceFamilyType. A Lamp with the
        // default LampMode.Unknown, or any mode other than Satellite, N3 and A15, maps to INVALID.
        // A Satellite maps to SATELLITE only for LampMode.Satellite and to ANDROID_SATELLITE for
        // every other mode, including the default.
        switch(deviceType)
        {
            case Oblania.Controller.Controller.DeviceTypes.N4: return ProtocolEnums.DeviceType.N4;
            case Oblania.Controller.Controller.DeviceTypes.Controller: return ProtocolEnums.DeviceType.WIRELESS_CONTROLLER;
            case Oblania.Controller.Controller.DeviceTypes.DistributedController: return ProtocolEnums.DeviceType.DISTRIBUTED_CONTROLLER;
            case Oblania.Controller.Controller.DeviceTypes.Lamp:
            {
                switch(deviceFamilyType)
                {
                    case LampMode.Satellite: return ProtocolEnums.DeviceType.SATELLITE;
                    case LampMode.N3: return ProtocolEnums.DeviceType.N3_GROUP;
                    case LampMode.A15: return ProtocolEnums.DeviceType.A15;
                    default: return ProtocolEnums.DeviceType.INVALID;
                }
            }
            case Oblania.Controller.Controller.DeviceTypes.Satellite:
            {
                if (deviceFamilyType == LampMode.Satellite) return ProtocolEnums.DeviceType.SATELLITE;
                else return ProtocolEnums.DeviceType.ANDROID_SATELLITE;
            }
            case Oblania.Controller.Controller.DeviceTypes.Unknown: return ProtocolEnums.DeviceType.INVALID;
            case Oblania.Controller.Controller.DeviceTypes.UsbDevice: return ProtocolEnums.DeviceType.USB_PERIPHERAL;
            default: return ProtocolEnums.DeviceType.INVALID;
        }
    }
    /// <summary>
    /// The type tests run in order, so a record that passes more than one test gets the first
    /// matching wrapper. A null record fails every is test and, like any unmatched record, gets a
    /// fresh NetworkSettings from its parameterless constructor.
    /// </summary>
    public static DeviceWrapper WrapDeviceRecord(DeviceRecord response)
    {
        if (response is DeviceEndpoint)
        {
            return new ClientDeviceWrapper((DeviceEndpoint)response);
        }
        else if (response is NetworkEndpoint)
        {
            return new Oblania.Controller.ZigbeeAddress((NetworkEndpoint)response);
        }
        else if (response is DefaultDeviceRecord)
        {
            return new NetworkSettings((DefaultDeviceRecord)response);
        }
        else return new NetworkSettings();
    }
    /// <summary>
    /// The low 48 bits are taken in big-endian order, so 0x0000AABBCCDDEEFF gives
    /// {AA,BB,CC,DD,EE,FF}; the top 16 bits are dropped.
    /// </summary>
    public static MacAddress2 MacFromUInt64(ulong macVal)
    {
        var mac = new byte[6];
        mac[0] = (byte)((macVal >> 40) & 0xFF);
        mac[1] = (byte)((macVal >> 32) & 0xFF);
        mac[2] = (byte)((macVal >> 24) & 0xFF);
        mac[3] = (byte)((macVal >> 16) & 0xFF);
        mac[4] = (byte)((macVal >> 8) & 0xFF);
        mac[5] = (byte)(macVal & 0xFF);
        
        return new MacAddress2(mac);
    }
    /// <summary>
    /// A ClientDeviceWrapper is built only to reuse its ToEndpoint conversion. The as-cast returns
    /// null if ToEndpoint produces something other than a DeviceEndpoint.
    /// </summary>
    public static DeviceEndpoint ToDeviceRecord(DeviceAddress address)
    {
        var temp = new ClientDeviceWrapper(address);
        return temp.ToEndpoint() as DeviceEndpoint;
    }
    /// <summary>
    /// The denominator comes first in the parameter list. It returns 50 when the denominator is
    /// zero or remapping is off. Otherwise it scales the ratio to 50 and caps it there, e.g. 3 of 4
    /// gives (int)(0.75*50) = 37 and 5 of 4 gives 62, capped to 50. The zero test runs before the
    /// division, so the division never sees a zero denominator.
    /// </summary>
    public static int ComputePercent(int denominator, int numerator, bool shouldRemap)
    {
        if (denominator == 0) return 50;
        if (!shouldRemap) return 50;

        return Math.Min((int) (((double) (numerator) / (double) (denominator)) * 50), 50);
    }
    /// <summary>
    /// Each non-null part is rebuilt through its constructor from the source's values, so the
    /// result holds new part objects; a null part stays null. The Value each part is built from is
    /// passed on as is.
    /// </summary>
    public static DeviceEndpoint2 CloneProfile(this DeviceEndpoint2 record)
    {
        return new DeviceEndpoint2(record.Cache    == null ? null : new CacheType(record.Cache.RedPercentage, record.Cache.GreenPercentage),
                                   record.Route    == null ? null : new RouteOptions(record.Route.Value),
                                   record.Action   == null ? null : new RuleAction(record.Action.Value),
                                   record.Schedule == null ? null : new RuleSchedule(record.Schedule.Value));
    }
}
