using System.Collections.Generic;
using System.Linq;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The messages of a satellite's DMX input publish (SatelliteDmxMessages), one 010 request each: the
/// satellite's control target (StoreDestinationAddress), its I/O joining the DMX input master group
/// (AddLocalAddressesToGroup, the listener as an interface record), whether it drives DMX outputs
/// (SetDMXType: master with output fixtures, else slave), a DMX input trigger handled by the satellite
/// (SetupDMXFixture: the target, its DMX slots and fixture), and, streaming, each target device's
/// places in the satellite's DMX packets (SetupDMXForLamp) and the satellite's stream of them
/// (SetupDMXForController, one a mapped fixture).
/// </summary>
public static partial class OblaniaMessageFactory
{
    public static List<ActionItem> BuildTargetMessage(TargetAddress target)
    {
        return target.Command(Opcode.kOpcodeType_StoreDestinationAddress, new MessageEnvelope(target.ToAddressedMessage()));
    }

    public static List<ActionItem> BuildFlightGroupAssignment(TargetAddress member, TargetAddress group)
    {
        return member.Command(Opcode.kOpcodeType_AddLocalAddressesToGroup, new TriggerGroupSet(group.LogicalAddress, 1, new[] { member.ToTargetRecord() }));
    }

    public static List<ActionItem> BuildDmxOutputEnable(TargetAddress satellite, bool hasOutputs)
    {
        return satellite.Command(Opcode.kOpcodeType_SetDMXType,
            new TypedValue(hasOutputs ? EnumCodec.TDMXType.kDMXType_master : EnumCodec.TDMXType.kDMXType_slave));
    }

    /// <summary>
    /// The satellite plays its DMX input from the start channel on the target as the fixture: the
    /// target, the DMX slots the fixture takes (at most 12), the fixture's bit size, options and type.
    /// </summary>
    public static List<ActionItem> BuildDmxTrigger(TargetAddress satellite, TargetAddress target, DmxFixtureConfig fixture, ushort dmxChannel)
    {
        int slots = System.Math.Min(ControllerAPIExtensions.GetDMXMessagePayloadAmount(fixture), (int)Message.SlotCount);
        ushort[] words = Enumerable.Range(0, (int)Message.SlotCount).Select(i => i < slots ? (ushort)(dmxChannel + i) : (ushort)0).ToArray();
        TwoByteRecord[] locations = Enumerable.Range(0, (int)Message.ItemCount).Select(i => new TwoByteRecord()).ToArray();
        var trigger = new Message(target.GetDevNode(), target.ToColumnAddress(), words, ControllerAPIExtensions.MapChannelModeIDToDMXDevice(fixture), locations);
        return satellite.Command(Opcode.kOpcodeType_SetupDMXFixture, trigger);
    }

    public static List<ActionItem> BuildDmxSetup(TargetAddress target, DmxSetupCommand setup)
    {
        return target.Command(Opcode.kOpcodeType_SetupDMXForLamp, setup);
    }

    public static List<ActionItem> BuildDmxStreamSetup(TargetAddress satellite, List<DmxPayload> payloads)
    {
        return payloads.SelectMany(payload => satellite.Command(Opcode.kOpcodeType_SetupDMXForController, payload)).ToList();
    }
}

/// <summary>
/// An output's intensity trims (SatelliteOutputMessages' DMX output fixtures), as CommandFactory.SetTrims.
/// </summary>
public static class TrimMessageFactory
{
    public static List<ActionItem> BuildTrim(ChannelAddress target, byte lowTrim, byte highTrim)
    {
        return CommandFactory.SetTrims(target, lowTrim, highTrim);
    }
}
