using System;
using System.Collections.Generic;
using Oblania.Data.Entities;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The time trigger publish's commands (008's TimeTriggerCommandBuilder), each one batch for the
/// device it addresses: the runner's clock, daylight saving and sunrise/sunset clamps, its stored
/// triggers and override steps (bracketed by TimeUpdate / TimeUpdateDone), and each device's show
/// filter, mask and value. A trigger's schedule is a CronGroupEntry whose group says when it runs:
/// a show group's number, or one of the two groups every device keeps active (the show mask's top
/// two bits), 127 for a trigger that always runs and 126 for a building-code trigger.
/// </summary>
public static partial class CommandFactory
{
    public const byte AlwaysEnabledTriggerGroup = 127;
    public const byte BuildingCodeTriggerGroup = 126;

    public static List<ActionItem> CreateBeginTimeTriggerUpdate(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_TimeUpdate, new byte[0]);
    }

    public static List<ActionItem> CreateEndTimeTriggerUpdate(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_TimeUpdateDone, new byte[0]);
    }

    public static List<ActionItem> CreateClearTimeTriggers(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_EraseAllTriggers, new byte[0]);
    }

    public static List<ActionItem> CreateRefreshTimeTriggers(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_RefreshTimeTriggers, new byte[0]);
    }

    public static List<ActionItem> CreateClearTriggerOverrides(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_ClearTriggerOverrides, new byte[0]);
    }

    public static List<ActionItem> CreateClearOverrideSteps(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_ClearOverrideSteps, new byte[0]);
    }

    public static List<ActionItem> CreateStoreOverrideStep(ChannelAddress target, byte id, CronDate step)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_StoreOverrideStep, new StoredOverrideStep(id, step).ToBytes());
    }

    /// <summary>
    /// The trigger at its index: its schedule, its first and last date, the group it recalls the
    /// scene on and its flags.
    /// </summary>
    public static List<ActionItem> CreateStoreTimeTrigger(ChannelAddress target, ushort index, CronGroupEntry payload, CalendarDate runDays, CalendarDate runTime,
        TargetAddress targetAddress, ushort sceneId, bool enabled, bool masterBrightnessOverride, bool photosensorControlled, bool keypadBuildingCode, int buttonFlags, bool firmwareBuildingCode)
    {
        byte flags = 0;
        if (enabled) flags |= StoredTimeTrigger.FlagEnabled;
        if (masterBrightnessOverride) flags |= StoredTimeTrigger.FlagMasterBrightnessOverride;
        if (photosensorControlled) flags |= StoredTimeTrigger.FlagPhotosensorControlled;
        if (keypadBuildingCode) flags |= StoredTimeTrigger.FlagKeypadBuildingCode;
        if (firmwareBuildingCode) flags |= StoredTimeTrigger.FlagFirmwareBuildingCode;
        var record = new StoredTimeTrigger(index, payload, runDays, runTime, targetAddress.LogicalAddress, sceneId, flags, (uint)buttonFlags);
        return TimeTriggerAction(target, Opcode.kOpcodeType_StoreTimeTrigger, record.ToBytes());
    }

    public static CronGroupEntry ApplyAlwaysEnabled(CronGroupEntry payload)
    {
        payload.Group = AlwaysEnabledTriggerGroup;
        return payload;
    }

    public static CronGroupEntry ApplyBuildingCode(CronGroupEntry payload)
    {
        payload.Group = BuildingCodeTriggerGroup;
        return payload;
    }

    /// <summary>
    /// Runs the trigger with its show group; the two groups every device keeps active are no show's.
    /// </summary>
    public static CronGroupEntry ApplyTriggerGroup(CronGroupEntry payload, byte group)
    {
        if (group >= BuildingCodeTriggerGroup)
        {
            throw new InvalidOperationException("Show group " + group + " is reserved.");
        }
        payload.Group = group;
        return payload;
    }

    /// <summary>
    /// The runner's local time with its standard UTC offset (hours) and its latitude and longitude.
    /// </summary>
    public static List<ActionItem> CreateSetClock(ChannelAddress target, TimeStamp localTime, double utcOffset, double latitude, double longitude)
    {
        var time = new ExtendedByteRecord(new ByteQuad(localTime.Date.Year, localTime.Date.Month, localTime.Date.Day, localTime.Date.DayOfWeek), localTime.Hour, localTime.Minute, localTime.Second);
        var record = new FourPartRecord2(time, ToOffsetValue(utcOffset), ToOffsetValue(latitude), ToOffsetValue(longitude));
        return TimeTriggerAction(target, Opcode.kOpcodeType_TimeSetTimeAndLocation, record.ToBytes());
    }

    /// <summary>
    /// Daylight saving from the start rule to the end rule (the same layout as TimeSetDST's
    /// Descriptor), shifting the clock by the hours given.
    /// </summary>
    public static List<ActionItem> CreateSetDaylightSaving(ChannelAddress target, CronDateTime start, CronDateTime end, double shiftHours)
    {
        var record = new ThreePartRecord(Descriptor.FromBytes(start.ToBytes()), Descriptor.FromBytes(end.ToBytes()), ToOffsetValue(shiftHours));
        return TimeTriggerAction(target, Opcode.kOpcodeType_TimeSetDST, record.ToBytes());
    }

    public static List<ActionItem> CreateClearDaylightSaving(ChannelAddress target)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_TimeDisableDST, new byte[0]);
    }

    /// <summary>
    /// The stored trigger's sunrise and sunset clamps (its earliest and latest sunrise, then sunset).
    /// </summary>
    public static List<ActionItem> CreateSetAstroClamp(ChannelAddress target, ushort index, AstroClampData clamps)
    {
        var times = new BytePairSet(Pair(clamps.SunriseClampMin), Pair(clamps.SunriseClampMax), Pair(clamps.SunsetClampMin), Pair(clamps.SunsetClampMax));
        return TimeTriggerAction(target, Opcode.kOpcodeType_AstroClampSet, new ChannelConfig(index, 1, times).ToBytes());
    }

    /// <summary>
    /// The device's show filter (MsgFilter's setting: set, then the mode).
    /// </summary>
    public static List<ActionItem> CreateSetShowFilterMode(ChannelAddress target, EnumCodec.TShowFilterMode mode)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_MsgFilter, new FilterSettings(1, mode).ToBytes());
    }

    public static List<ActionItem> CreateSetShowMask(ChannelAddress target, BitMask128 mask)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_SetShowMask, mask.ToBytes());
    }

    public static List<ActionItem> CreateSetShowValue(ChannelAddress target, uint value)
    {
        return TimeTriggerAction(target, Opcode.kOpcodeType_SetShowValue, new Uint32Value(value).ToBytes());
    }

    private static BytePair5 Pair(MinutesOfDay time)
    {
        return new BytePair5(time.Hour, time.Minute);
    }

    private static OffsetValue ToOffsetValue(double value)
    {
        FixedPointValue point = GeoMath.EncodeLatitude(value);
        return new OffsetValue(point.Integer, point.Fractional);
    }

    private static List<ActionItem> TimeTriggerAction(ChannelAddress target, Opcode opcode, byte[] payload)
    {
        return new List<ActionItem>
        {
            new ActionItem
            {
                Targets = new HashSet<ControlTarget> { target },
                Commands = new List<CommandItem> { new CommandItem(MessageFactory.CreateCommandRequest(null, opcode, payload, 0)) }
            }
        };
    }
}
