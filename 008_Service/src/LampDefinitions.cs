using System;
using System.Collections.Generic;
using System.Linq;
using Oblania.Controller.Helpers;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// What a DMX profile (DmxFixtureTypes) is on the wire (SatelliteProvider's DMX input triggers and
/// output fixtures): its fixture (bit size, type and fade option, 010's DmxFixtureConfig), and for an
/// output fixture its slots' places in the Oblania DMX packets of 55 bytes (the packet, from 1, and
/// the byte in it), taking the profile's slots from a DMX slot on.
/// </summary>
public static class LampDefinitions
{
    private const int SlotsInPacket = 55;

    public static DmxFixtureConfig GetFixtureConfig(DmxFixtureTypes profile)
    {
        EnumCodec.DmxBitSize bitSize;
        EnumCodec.DmxFixtureType fixtureType;
        EnumCodec.DmxOptions options;
        profile.Deconstruct(out bitSize, out fixtureType, out options);
        return new DmxFixtureConfig(fixtureType, bitSize, options);
    }

    /// <summary>
    /// Null for a profile without channels of its own, or when the lamp state options set no part;
    /// the slot moves past the slots the profile takes.
    /// </summary>
    public static FixtureOffsets GetCommandOffsets(DmxFixtureTypes profile, ref ushort dmxSlot, EnumCodec.SetLampStateOptions options)
    {
        int slots = profile.GetNumberChannelsConsumed();
        if (slots == 0 || (options & EnumCodec.SetLampStateOptions.All) == 0)
        {
            return null;
        }
        DmxFixtureConfig fixture = GetFixtureConfig(profile);
        var offsets = new DmxOffsetEntry[Math.Min(slots, (int)FixtureDefinition.MaxOblaniaPacketOffsets)];
        for (int i = 0; i < offsets.Length; i++)
        {
            int slot = dmxSlot + i;
            offsets[i] = new DmxOffsetEntry((byte)(slot / SlotsInPacket + 1), (byte)(slot % SlotsInPacket));
        }
        dmxSlot = (ushort)(dmxSlot + slots);
        return new FixtureOffsets(new DmxFixtureConfig2(fixture.BitSize, fixture.Options, fixture.FixtureType), offsets);
    }
}

/// <summary>
/// An output fixture's configuration and its slots' places in the DMX packets (LampDefinitions).
/// </summary>
public class FixtureOffsets
{
    public FixtureOffsets(DmxFixtureConfig2 driverConfigMask, DmxOffsetEntry[] msbTrimMask)
    {
        DriverConfigMask = driverConfigMask;
        MsbTrimMask = msbTrimMask;
    }

    public DmxFixtureConfig2 DriverConfigMask { get; private set; }

    public DmxOffsetEntry[] MsbTrimMask { get; private set; }
}

/// <summary>
/// An output fixture's configuration and slot places as one value: two fixtures with the same ones
/// are the same key.
/// </summary>
public class FixtureKey : IEquatable<FixtureKey>
{
    public FixtureKey(DmxFixtureConfig2 config, DmxOffsetEntry[] offsets)
    {
        Config = config;
        Offsets = offsets;
    }

    public DmxFixtureConfig2 Config { get; private set; }

    public DmxOffsetEntry[] Offsets { get; private set; }

    private IEnumerable<byte> Bytes
    {
        get { return Config.ToBytes().Concat(Offsets.SelectMany(o => o.ToBytes())); }
    }

    public bool Equals(FixtureKey other)
    {
        return other != null && Bytes.SequenceEqual(other.Bytes);
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as FixtureKey);
    }

    public override int GetHashCode()
    {
        return Bytes.Aggregate(17, (hash, b) => hash * 31 + b);
    }
}

public partial class MessageSetBuilder
{
    /// <summary>
    /// A satellite's DMX output fixtures: each of its channels with the fixture's configuration and
    /// slot places (StoreDmxAddress), in channel order.
    /// </summary>
    public static List<ActionItem> BuildMultiFixture(ChannelAddress satellite, HashSet<Tuple<ushort, FixtureKey>> fixtures)
    {
        return fixtures.OrderBy(f => f.Item1).SelectMany(f =>
        {
            var offsets = new DmxOffsetEntry[FixtureDefinition.MaxOblaniaPacketOffsets];
            for (int i = 0; i < offsets.Length; i++)
            {
                offsets[i] = i < f.Item2.Offsets.Length ? f.Item2.Offsets[i] : new DmxOffsetEntry();
            }
            var definition = new FixtureDefinition(f.Item2.Config, (byte)f.Item2.Offsets.Length, offsets);
            return satellite.Command(Opcode.kOpcodeType_StoreDmxAddress, new KeyValueRecord(f.Item1, definition));
        }).ToList();
    }
}
