// How a channel of a satellite's analog ports resets (AnalogCommandBuilder): the payload 010's
// AioChannel carries for its fixture.
global using ChannelResetPolicy = SerializableBase;
// A channel's voltage range (AnalogCommandBuilder): the attributes 010's AioChannel carries for its
// interface.
global using VoltageRange = IBlockCodec;

/// <summary>
/// One channel of a satellite's analog ports as AnalogCommandBuilder configures it, the fields of
/// 010's AioChannel (SetupAnalogIOPorts): the port's channel, the label of its configuration (its
/// first port when it is targetable), the interface and direction, what the channel is (its
/// fixture), how it resets (the fixture's payload) and its voltage range (the interface's
/// attributes).
/// </summary>
public struct AnalogChannelInfo
{
    public byte Port;
    public byte Label;
    public EnumCodec.TAIOChannelInterface Interface;
    public EnumCodec.TAIOChannelDirection Direction;
    public EnumCodec.TAIOChannelFixture Fixture;
    public ChannelResetPolicy ResetPolicy;
    public VoltageRange VoltageRange;

    public AioChannel ToAioChannel()
    {
        return new AioChannel(Port, Label, Interface, Direction, Fixture, ResetPolicy, VoltageRange);
    }
}

/// <summary>
/// A port of a trigger-style input: one digit of its trigger, named by the trigger's first channel
/// and the port's offset from it (010's GangDigitPair, the binary-digit fixture's payload).
/// </summary>
public class PortOffsetPolicy : GangDigitPair
{
    public PortOffsetPolicy(byte firstChannel, byte offset) : base(firstChannel, offset)
    {
    }
}

/// <summary>
/// A photocell's input: back to the reset value after the delay (010's ResetTiming, the reset-timer
/// fixture's payload).
/// </summary>
public class DelayedResetPolicy : ResetTiming
{
    public DelayedResetPolicy(uint delayMs, EnumCodec.TAIOResetValue resetValue) : base(delayMs, resetValue)
    {
    }
}

/// <summary>
/// An emergency light's input: back to low after the wait (010's ResetTiming).
/// </summary>
public class TimedResetPolicy : ResetTiming
{
    public TimedResetPolicy(uint waitMs) : base(waitMs, EnumCodec.TAIOResetValue.kAIOResetValue_low)
    {
    }
}

/// <summary>
/// A channel that does not reset (010's EmptyBlock, the payload of the fixtures that carry none).
/// </summary>
public class NoResetPolicy : EmptyBlock
{
}

/// <summary>
/// A trigger or DALI channel's thresholds: whether they are used (a ganged output), and its on and off
/// voltages over 0-10 V as 16-bit values (010's ThresholdSettings, the contact-closure interfaces'
/// attributes).
/// </summary>
public class GangedVoltageRange : ThresholdSettings
{
    public GangedVoltageRange(byte inUse, ushort onVoltage, ushort offVoltage) : base(inUse, onVoltage, offVoltage)
    {
    }
}

/// <summary>
/// A channel without a voltage range (010's SpareBlock, the 0-10 V and 0-24 V interfaces' attributes).
/// </summary>
public class NoVoltageRange : SpareBlock
{
}
