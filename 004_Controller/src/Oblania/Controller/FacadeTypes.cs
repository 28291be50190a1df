using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A lamp-state or keypad command's channel in the device facade: the interface of the
/// device and the index of the lamp or button on it (010's InterfaceRecord carries the two).
/// </summary>
public partial class ChannelAddress
{
    public ProtocolEnums.InterfaceType Interface { get; set; }

    public ushort Index { get { return Channel; } set { Channel = value; } }

    public InterfaceRecord ToInterfaceRecord()
    {
        return new InterfaceRecord(Interface, 0, Index);
    }
}

/// <summary>
/// One command of a light state: its opcode, its encoded record, and how long the device takes to
/// carry it out (0 when it answers at once).
/// </summary>
public class CommandEntry : ProtocolMessage
{
    public ProtocolEnums.OpcodeType Code { get; set; }

    public byte[] Data { get; set; }

    public int Delay { get; set; }
}

/// <summary>
/// One setup command of a virtual light state: the command, its payload, and how long the device
/// takes to carry it out (0 when it answers at once).
/// </summary>
public class SetupPacket : ProtocolMessage
{
    public ProtocolEnums.SetupCommand Header { get; set; }

    public IMatrixSerializer Body { get; set; }

    public int Delay { get; set; }
}

/// <summary>
/// The time a light-state command takes: the reply to a command that takes time is waited for that
/// long instead of the handler's own timeout.
/// </summary>
public static class OpcodeExtensions
{
    public static bool IsTimedOpcode(CommandEntry entry)
    {
        return entry.Delay > 0;
    }

    public static int GetOpcodeDelay(CommandEntry entry)
    {
        return entry.Delay;
    }

    public static bool IsSetupWithDelay(SetupPacket setup)
    {
        return setup.Delay > 0;
    }

    public static int GetSetupDelay(SetupPacket setup)
    {
        return setup.Delay;
    }
}

/// <summary>
/// Which status a status request asks for.
/// </summary>
public class StatusQuery
{
    public byte Selector { get; set; }
}

/// <summary>
/// Where content is stored on a device: the channel and the device index on it.
/// </summary>
public class Address
{
    public ushort Channel { get; set; }

    public ushort Device { get; set; }
}

/// <summary>
/// Content bodies the facade stores on a device, each already in the device's encoding.
/// </summary>
public class InstructionGroup
{
    private readonly byte[] encoded;

    public InstructionGroup(byte[] encoded)
    {
        this.encoded = encoded;
    }

    public byte[] ToBytes()
    {
        return encoded;
    }
}

public class PairInstruction
{
    private readonly byte[] encoded;

    public PairInstruction(byte[] encoded)
    {
        this.encoded = encoded;
    }

    public byte[] ToBytes()
    {
        return encoded;
    }
}

/// <summary>
/// A text stored on a device: its UTF-8 bytes.
/// </summary>
public class TextBody
{
    public TextBody(string text)
    {
        Text = text;
    }

    public string Text { get; private set; }

    public byte[] ToBytes()
    {
        return Encoding.UTF8.GetBytes(Text);
    }
}

namespace Oblania.Controller
{
    /// <summary>
    /// The lamp area of a window request: columns Left..Right and rows Top..Bottom, inclusive.
    /// (In a namespace: a global Window would hide WPF's in the views' code-behind.)
    /// </summary>
    public class Window
    {
        public ushort Left { get; set; }

        public ushort Top { get; set; }

        public ushort Right { get; set; }

        public ushort Bottom { get; set; }
    }
}

/// <summary>
/// A lamp state's own bytes, as the caller has them.
/// </summary>
public class ByteData
{
    public ByteData(byte[] data)
    {
        Data = data;
    }

    public byte[] Data { get; private set; }
}

/// <summary>
/// Two values taken together, e.g. a timer entry and the value it is set to.
/// </summary>
public class Pair<TFirst, TSecond>
{
    public Pair(TFirst first, TSecond second)
    {
        First = first;
        Second = second;
    }

    public TFirst First { get; private set; }

    public TSecond Second { get; private set; }
}

/// <summary>
/// A timer entry, with the setting value a paired command gives it.
/// </summary>
public class EntryItem
{
    public EntryItem()
    {
        Settings = new EntrySetting();
    }

    public EntrySetting Settings { get; private set; }
}

public class EntrySetting
{
    public byte Value { get; set; }
}
