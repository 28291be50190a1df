/*
 * Static helpers that turn unsigned integers into big-endian byte arrays and back, move 64-bit
 * device addresses between byte, integer and hyphenated-hex forms, and map between parallel
 * protocol enums. The readers take a List<byte> with a ref index that each call advances, so a
 * caller can decode consecutive fields by passing the same index to successive reads. Other
 * members build message payloads, read and check a file header, choose a message handler by the
 * runtime type of a packet, and scale or copy values. No state is kept between calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Oblania.Generated;

public static class ByteCodec
{
    internal static byte[] UInt32ToBigEndian(uint value)
    {
        return UInt32ToBytes(value, 4);
    }
    
    internal static byte[] UInt16ToBigEndian(ushort value)
    {
        return UInt16ToBytes(value, 2);
    }
    
    /// <summary>
    /// The ushort is widened to uint, so asking for more than two bytes pads the front with zero
    /// bytes.
    /// </summary>
    internal static byte[] UInt16ToBytes(ushort value, int bytes)
    {
        return UInt32ToBytes(value, bytes);
    }
    
    /// <summary>
    /// Encode an UInt32 as a byte array
    /// </summary>
    internal static byte[] UInt32ToBytes(uint value, int bytes)
    {
        byte[] byteList = new byte[bytes];
        // Walks from the most significant requested byte down, writing each at position bytes-1-i
        // so the output is big-endian; for example 0x01020304 with bytes=4 gives {01,02,03,04},
        // while bytes=2 keeps only the low two bytes {03,04}, and bytes=0 returns an empty array.
        for (int i = (bytes - 1); (i >= 0); i--)
        {
            uint mask = ((uint)(255u << (i * 8)));
            byteList[(bytes - 1 - i)] = ((byte)((value & mask) >> (i * 8)));
        }
        return byteList;
    }
    
    /// <summary>
    /// Splits the value into high and low 32-bit halves and writes the high half first, giving
    /// eight big-endian bytes; for example 0x0102030405060708 becomes {01,02,03,04,05,06,07,08}.
    /// </summary>
    internal static byte[] UInt64ToBytes(ulong value, int bytes)
    {
        ulong left = value >> 32;
        ulong right = value & 0xFFFFFFFF;
        byte[] leftbytes = UInt32ToBytes((uint)left, 4);
        byte[] rightbytes = UInt32ToBytes((uint)right, 4);
        List<byte> result = new List<byte>(leftbytes);
        result.AddRange(rightbytes);
        return result.ToArray(); 
    }
    
    /// <summary>
    /// Deserialize a 64bit value from a byte array
    /// </summary>
    internal static ulong ReadUInt64(List<byte> data)
    {
        // The index starts at 0 and is thrown away after the read, so this always decodes the
        // first eight bytes of the list.
        int dummy = 0;
        return ReadUInt64At(data, ref dummy);
    }
    
    /// <summary>
    /// Deserialize a 64bit value from a byte array
    /// </summary>
    internal static ulong ReadUInt64At(List<byte> data, ref int index)
    {
        // Each byte is shifted into place with the first byte read being the most significant; the
        // index moves forward by eight, and the List indexer throws if fewer than eight bytes
        // remain.
        ulong result = 0;
        result += (ulong)data[index++] << 56;
        result += (ulong)data[index++] << 48;
        result += (ulong)data[index++] << 40;
        result += (ulong)data[index++] << 32;
        result += (ulong)data[index++] << 24;
        result += (ulong)data[index++] << 16;
        result += (ulong)data[index++] << 8;
        result += data[index++];
        return result;
    }
    
    /// <summary>
    /// Deserialize a 32bit value from a byte array
    /// </summary>
    internal static uint ReadUInt32At(List<byte> data, ref int index)
    {
        uint result = 0;
        // Same big-endian layout over four bytes; the index moves forward by four.
        result += ((uint)((data[index++] << 24)));
        result += ((uint)((data[index++] << 16)));
        result += ((uint)((data[index++] << 8)));
        result += data[index++];
        return result;
    }
    
    /// <summary>
    /// Deserialize a 16bit value from a byte array
    /// </summary>
    internal static ushort ReadUInt16At(List<byte> data, ref int index)
    {
        ushort result = 0;
        // Two bytes, high byte first; the index moves forward by two.
        result += ((ushort)((data[index++] << 8)));
        result += data[index++];
        return result;
    }
    
    /// <summary>
    /// Deserialize an 8bit value from a byte array
    /// </summary>
    internal static byte ReadByteAt(List<byte> data, ref int index)
    {
        // Reads one byte and moves the index forward by one.
        byte result = data[index++];
        return result;
    }

    /// <summary>
    /// Convert a OblaniaEUI64 to a ulong
    /// </summary>
    public static ulong EuiToUInt64(this OblaniaEUI64 address, bool reverse = false)
    {
        // With reverse set, the reversed array is assigned back to address.value before decoding,
        // so the last stored byte becomes the most significant one.
        if (reverse)
            address.value = address.value.Reverse().ToArray();

        // Decodes the first eight bytes big-endian in the same way as ReadUInt64At; an array
        // shorter than eight bytes throws.
        int ptr = 0;
        ulong result = 0;

        result += (ulong)address.value[ptr++] << 56;
        result += (ulong)address.value[ptr++] << 48;
        result += (ulong)address.value[ptr++] << 40;
        result += (ulong)address.value[ptr++] << 32;
        result += (ulong)address.value[ptr++] << 24;
        result += (ulong)address.value[ptr++] << 16;
        result += (ulong)address.value[ptr++] << 8;
        result += (ulong)address.value[ptr++];

        return result;
    }

    /// <summary>
    /// Convert a ulong to a OblaniaEUI64
    /// </summary>
    public static OblaniaEUI64 EuiFromUInt64(ulong address)
    {
        OblaniaEUI64 ret = new OblaniaEUI64();

        // Produces the same eight big-endian bytes as UInt64ToBytes, so EuiToUInt64 with
        // reverse=false returns the original ulong.
        ulong left = address >> 32;
        ulong right = address & 0xFFFFFFFF;

        byte[] leftbytes = UInt32ToBytes((uint)left, 4);
        byte[] rightbytes = UInt32ToBytes((uint)right, 4);
        List<byte> result = new List<byte>(leftbytes);
        result.AddRange(rightbytes);
        ret.value = result.ToArray();
        return ret;
    }

    #region Convert to String

    private static string EUI64ToString(byte[] value)
    {
        // BitConverter.ToString yields uppercase hex pairs joined by hyphens, for example
        // "01-02-0A"; StringToEUI64 parses this form back.
        return BitConverter.ToString(value);
    }

    public static String EuiToString(OblaniaEUI64 value)
    {
        return EUI64ToString(value.value);
    }

    public static String AddressRecordToString(AddressRecord value)
    {
        return EUI64ToString(value.value);
    }

    public static String IdRecordToString(AddressInfo value)
    {
        return EUI64ToString(value.value);
    }

    #endregion
    #region Convert from String

    private static byte[] StringToEUI64(string value)
    {
        // Each hyphen-separated part is parsed as base-16 byte, so the array length follows the
        // number of parts and is not checked against eight; a part that is not valid hex throws.
        string[] splits = value.Split('-');
        var list = new List<byte>();
        foreach (string split in splits)
            list.Add(Convert.ToByte(split, 16));

        return list.ToArray();
    }

    public static OblaniaEUI64 ParseEui(string value)
    {
        OblaniaEUI64 ret = new OblaniaEUI64();
        ret.value = ByteCodec.StringToEUI64(value);
        return ret;
    }

    public static AddressRecord ParseAddressRecord(string value)
    {
        AddressRecord ret = new AddressRecord();
        ret.value = ByteCodec.StringToEUI64(value);
        return ret;
    }

    public static AddressInfo ParseIdRecord(string value)
    {
        AddressInfo ret = new AddressInfo();
        ret.value = ByteCodec.StringToEUI64(value);
        return ret;
    }

    #endregion
    public static ColorMatrixSet BuildLevelMap(AreaLevel msg)
    {
        // The first array is fixed and does not depend on msg; only the two rate-limit arrays are
        // derived from it.
        UInt16[] sport = { 0, 0, 0, 0x7FFF, 0x7FFF, 0xFFFF, 0, 0, 0, 0, 0 };
        // Integer division by four; for example avgMessages 1000 gives 250, which fills the first
        // three of the eight rate-limit slots while the other five stay 0.
        UInt16 avg = (UInt16)(msg.avgMessages / 4);
        UInt16 peak = (UInt16)(msg.peakMessages / 4);

        UInt16[] rateLimitAvg = { avg , avg, avg, 0, 0, 0, 0, 0};
        UInt16[] rateLimitPeak = { peak, peak, peak, 0, 0, 0, 0, 0};
        return new ColorMatrixSet(sport, rateLimitAvg, rateLimitPeak);
    }

    public static UInt64 MacToUInt64(byte[] data) {
        byte[] dataul = new byte[8];
        // Only the first six bytes are copied, leaving the top two bytes zero; data shorter than
        // six bytes makes Array.Copy throw.
        Array.Copy(data, 0, dataul, 0, 6);
        // BitConverter uses the machine byte order, so on a little-endian machine data[0] becomes
        // the least significant byte: {01,02,03,04,05,06} gives 0x060504030201.
        return BitConverter.ToUInt64(dataul, 0);
    }

    public static AsciiName CreateAsciiName(string data)
    {
        AsciiName dmxMessage = new AsciiName();
        // The length check runs before encoding so an over-long name throws instead of overflowing
        // the fixed payload buffer.
        if (data.Length > dmxMessage.scenePayload.Length)
            throw new Exception(StringTable.Resolve(313));

        // ASCII encoding gives one byte per character, with non-ASCII characters replaced, so the
        // byte count equals data.Length and the length written below matches the bytes copied.
        byte[] bytes = System.Text.Encoding.ASCII.GetBytes(data);
        bytes.CopyTo(dmxMessage.scenePayload, 0);
        dmxMessage.sceneLength = (Byte)data.Length;
        return dmxMessage;
    }

    public static FileHeader LoadFromFile(string file)
    {
        try
        {
            FileHeader ka = new FileHeader();
            // The message type is set before Length() is called so the buffer is sized from that
            // header object.
            ka.messageType = 50;
            byte[] data = new byte[ka.Length()];

            using (BinaryReader b = new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read)))
            {
                // Read may return fewer bytes than asked for a short file; the unread tail of the
                // buffer stays zero and is still passed on to parsing.
                b.Read(data, 0, ka.Length());
            }

            return ByteCodec.ParseIfValid(data);

        }
        catch (Exception)
        {
            // Any failure while opening, reading or parsing becomes null, so callers see a missing
            // file and a malformed one the same way.
            return null;
        }
        
    }

    public static FileHeader ParseIfValid(byte[] data)
    {
        FileHeader ret = FileHeader.FromBytes(data);
        // The header is accepted only when beaconMagic equals 0x4242; any other value makes this
        // return null.
        if (ret.beaconMagic == 0x4242)
        {
            return ret;
        }
        
        return null;
    }

    public static AddressValue LoadFileConfig(string file)
    {
        // Failure is not turned into null here: when LoadFromFile returns null, the member access
        // throws NullReferenceException.
        return LoadFromFile(file).firmwareVersion;
    }

    #region Device Driver Conversions
    public static ProtocolEnums.InterfaceType ToInterfaceType(MessageFactory.OBLANIA_MESSAGE_INTERFACE driver)
    {
        // Each listed member maps to its counterpart in the other enum; any value not listed falls
        // through to ZIGBEE.
        switch (driver)
        {
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO:
                return ProtocolEnums.InterfaceType.AnalogIO;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.BUTTON:
                return ProtocolEnums.InterfaceType.Button;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.CLOCK:
                return ProtocolEnums.InterfaceType.Clock;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.CONTACT_CLOSURE:
                return ProtocolEnums.InterfaceType.ContactClosure;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.DALI_IN:
                return ProtocolEnums.InterfaceType.DALI_IN;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.DALI_OUT:
                return ProtocolEnums.InterfaceType.DALI_OUT;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX:
                return ProtocolEnums.InterfaceType.DMX;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.ETHERNET:
                return ProtocolEnums.InterfaceType.ETHERNET;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY:
                return ProtocolEnums.InterfaceType.GREEN_PHY;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD:
                return ProtocolEnums.InterfaceType.Keypad;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.MEMORY:
                return ProtocolEnums.InterfaceType.Memory;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE:
                return ProtocolEnums.InterfaceType.Satellite;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.SPI:
                return ProtocolEnums.InterfaceType.SPI;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.TIMER:
                return ProtocolEnums.InterfaceType.Timer;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC:
                return ProtocolEnums.InterfaceType.TRIAC;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.USB:
                return ProtocolEnums.InterfaceType.USB;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.WIFI:
                return ProtocolEnums.InterfaceType.WIFI;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX_INPUT:
                return ProtocolEnums.InterfaceType.DMX_INPUT;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT:
                return ProtocolEnums.InterfaceType.ANALOG_INPUT;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE:
                return ProtocolEnums.InterfaceType.ZIGBEE;
            case MessageFactory.OBLANIA_MESSAGE_INTERFACE.Belridor:
                return ProtocolEnums.InterfaceType.Belridor;
        }

        return ProtocolEnums.InterfaceType.ZIGBEE;
    }

    public static MessageFactory.OBLANIA_MESSAGE_INTERFACE ToMessageInterface(ProtocolEnums.InterfaceType driver)
    {
        // This is the inverse of ToInterfaceType and pairs the same members, so a listed value
        // round-trips; a new member has to be added to both switches, otherwise it maps to ZIGBEE.
        switch (driver)
        {
            case ProtocolEnums.InterfaceType.AnalogIO:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_IO;
            case ProtocolEnums.InterfaceType.Button:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.BUTTON;
            case ProtocolEnums.InterfaceType.Clock:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.CLOCK;
            case ProtocolEnums.InterfaceType.ContactClosure:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.CONTACT_CLOSURE;
            case ProtocolEnums.InterfaceType.DALI_IN:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.DALI_IN;
            case ProtocolEnums.InterfaceType.DALI_OUT:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.DALI_OUT;
            case ProtocolEnums.InterfaceType.DMX:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX;
            case ProtocolEnums.InterfaceType.ETHERNET:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.ETHERNET;
            case ProtocolEnums.InterfaceType.GREEN_PHY:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.GREEN_PHY;
            case ProtocolEnums.InterfaceType.Keypad:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.KEYPAD;
            case ProtocolEnums.InterfaceType.Memory:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.MEMORY;
            case ProtocolEnums.InterfaceType.Satellite:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.SATELLITE;
            case ProtocolEnums.InterfaceType.SPI:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.SPI;
            case ProtocolEnums.InterfaceType.Timer:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.TIMER;
            case ProtocolEnums.InterfaceType.TRIAC:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.TRIAC;
            case ProtocolEnums.InterfaceType.USB:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.USB;
            case ProtocolEnums.InterfaceType.DMX_INPUT:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.DMX_INPUT;
            case ProtocolEnums.InterfaceType.ANALOG_INPUT:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.ANALOG_INPUT;
            case ProtocolEnums.InterfaceType.WIFI:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.WIFI;
            case ProtocolEnums.InterfaceType.ZIGBEE:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE;
            case ProtocolEnums.InterfaceType.Belridor:
                return MessageFactory.OBLANIA_MESSAGE_INTERFACE.Belridor;
        }
        return MessageFactory.OBLANIA_MESSAGE_INTERFACE.ZIGBEE;
    }

    public static ProtocolEnums.DeviceType DeviceTypeFromPrefix(string shortName)
    {
        // The name is upper-cased and tested against each resolved prefix in order, and the first
        // match wins, so a prefix that begins another must come after it; several prefixes share a
        // result, and a name with no match gives Unknown.
        if (shortName.ToUpper().StartsWith(StringTable.Resolve(270)))
        {
            return ProtocolEnums.DeviceType.Standard;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(259)))
        {
            return ProtocolEnums.DeviceType.PWM;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(256)))
        {
            return ProtocolEnums.DeviceType.Controller;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(261)))
        {
            return ProtocolEnums.DeviceType.Satellite;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(282)))
        {
            return ProtocolEnums.DeviceType.UsbDevice;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(287)))
        {
            return ProtocolEnums.DeviceType.Standard;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(284)))
        {
            return ProtocolEnums.DeviceType.PWM;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(273)))
        {
            return ProtocolEnums.DeviceType.Standard;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(278)))
        {
            return ProtocolEnums.DeviceType.Standard;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(363)))
        {
            return ProtocolEnums.DeviceType.Standard;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(360)))
        {
            return ProtocolEnums.DeviceType.PWM;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(365)))
        {
            return ProtocolEnums.DeviceType.PWM;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(354)))
        {
            return ProtocolEnums.DeviceType.N4;
        }
        else if (shortName.ToUpper().StartsWith(StringTable.Resolve(359)))
        {
            return ProtocolEnums.DeviceType.Standard;
        }

        return ProtocolEnums.DeviceType.Unknown;
    }
    
    public static ProtocolEnums.DeviceType DeviceTypeFromController(Oblania.Controller.Controller.DeviceTypes driver, RouteMode deviceSubType = RouteMode.Idle)
    {
        // Only Lamp and Satellite look at deviceSubType; every other controller type maps
        // directly, and an unlisted value gives Unknown.
        switch (driver)
        {
            case Oblania.Controller.Controller.DeviceTypes.N4:
                return ProtocolEnums.DeviceType.N4;
            case Oblania.Controller.Controller.DeviceTypes.Controller:
                return ProtocolEnums.DeviceType.Controller;
            case Oblania.Controller.Controller.DeviceTypes.DistributedController:
                return ProtocolEnums.DeviceType.DistributedController;
            case Oblania.Controller.Controller.DeviceTypes.Lamp:
                // For a lamp, Reverse gives PWM, Forward gives Standard and Both gives QUAD3A; any
                // other subtype, including the default Idle, falls to Unknown.
                if (deviceSubType == RouteMode.Reverse)
                {
                    return ProtocolEnums.DeviceType.PWM;
                }
                else if (deviceSubType == RouteMode.Forward)
                {
                    return ProtocolEnums.DeviceType.Standard;
                }
                else if (deviceSubType == RouteMode.Both)
                {
                    return ProtocolEnums.DeviceType.QUAD3A;
                }

                return ProtocolEnums.DeviceType.Unknown;
            case Oblania.Controller.Controller.DeviceTypes.Satellite:
                // A satellite maps to PWM only for Reverse; every other subtype keeps it a
                // Satellite.
                if (deviceSubType != RouteMode.Reverse)
                {
                    return ProtocolEnums.DeviceType.Satellite;
                }
                else
                {
                    return ProtocolEnums.DeviceType.PWM;
                }
            case Oblania.Controller.Controller.DeviceTypes.Unknown:
                return ProtocolEnums.DeviceType.Unknown;
            case Oblania.Controller.Controller.DeviceTypes.UsbDevice:
                return ProtocolEnums.DeviceType.UsbDevice;
        }
        return ProtocolEnums.DeviceType.Unknown;
    }

    #endregion

    public static IMessage CreateHandler(AddressDetails commandPacket)
    {
        // Types are tested in this order and the first match wins; null or any other type fails
        // every is test and gets a default ZigbeeMessage.
        if (commandPacket is ClientContext)
        {
            return new RoutedMessage((ClientContext)commandPacket);
        }
        else if (commandPacket is AddressPacket)
        {
            return new NodeAddress((AddressPacket)commandPacket);
        }
        else if (commandPacket is BroadcastAddressDetails)
        {
            return new ZigbeeMessage((BroadcastAddressDetails)commandPacket);
        }
        else
        {
            return new ZigbeeMessage();
        }
    }

    public static MacAddress UInt64ToMac(ulong value)
    {
        // Keeps the low 48 bits with the most significant first and drops the top 16 bits;
        // 0x010203040506 becomes {01,02,03,04,05,06}.
        byte[] bytes = new byte[6];
        bytes[0] = (byte)((value >> 40) & 0xFF);
        bytes[1] = (byte)((value >> 32) & 0xFF);
        bytes[2] = (byte)((value >> 24) & 0xFF);
        bytes[3] = (byte)((value >> 16) & 0xFF);
        bytes[4] = (byte)((value >> 8) & 0xFF);
        bytes[5] = (byte)(value & 0xFF);
        return new MacAddress(bytes);
    }

    public static ClientContext ExtractRecord(DeviceAddress2 address)
    {
        RoutedMessage message = new RoutedMessage(address);
        // The as cast gives null when the header built from the address is not a ClientContext.
        return message.GetHeader() as ClientContext;
    }

    public static int ScaleToPercent(int total, int count, bool enabled)
    {
        // Returning early when total is zero avoids dividing by zero.
        if (total == 0)
        {
            return 50;
        }
        if (!enabled)
        {
            return 50;
        }
        // Scales count against total onto 0 to 50 and caps the result at 50; for example count 50
        // of total 200 gives 12.5, which truncates to 12.
        return Math.Min((int)((double)count / total * 50), 50);
    }

    public static LampState Clone(this LampState state)
    {
        // Each non-null part is rebuilt through its constructor from the fields shown, so the copy
        // gets new part objects; a null part stays null.
        return new LampState(
            state.level == null ? null : new AreaLevel(state.level.avgMessages, state.level.peakMessages),
            state.fade == null ? null : new FadeSettings(state.fade.duration),
            state.attenuation == null ? null : new Attenuation(state.attenuation.value),
            state.color == null ? null : new ColorSettings(state.color.value));
    }
}
