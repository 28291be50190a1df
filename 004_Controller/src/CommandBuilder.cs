/*
 * Turns controller requests into lists of CommandEntry objects, each pairing a destination device
 * set with packets built by CommandFactory. Most public builders wrap one factory message,
 * addressed through a new DeviceDestination, in a one-element list. The lamp-state and
 * master-option builders instead join several entries in a fixed order. Helpers keep 16-byte masks
 * with one bit per group index. Validation helpers throw on malformed cron rule headers and dates
 * before any schedule packet is built, and the RuleHeader setters write the header's group byte.
 */
using System;
using System.Collections.Generic;

public static class CommandBuilder
{

    /// <summary>
    /// Highest group index accepted: SetGroupBit ignores larger indices and SetTimeTriggerGroup
    /// throws on them. It has the same value as TIME_TRIGGER_EVENT_ENABLE_ALL, so
    /// SetTimeTriggerGroup(h, 0x7F) writes the same group byte as SetTimeTriggerGlobal.
    /// </summary>
    private const byte TT_GROUP_MAX = 0x7F;
    /// <summary>
    /// Group byte values written by SetTimeTriggerGlobal and SetTimeTriggerDisabled in place of an
    /// ordinary group number.
    /// </summary>
    private const byte TIME_TRIGGER_EVENT_ENABLE_ALL = 0x7F;
    private const byte TIME_TRIGGER_EVENT_DISABLE_ALL = 0x7E;

    /// <summary>
    /// This behavior disables local control of all lamps.
    /// </summary>
    public static List<CommandEntry> BuildMasterOptionsOff(ClientDeviceWrapper kDevId)
    {
        RuleParams lc = new RuleParams()
        {
            localControlMask = new RouteOptions(0xFFFF),
            settingsMask = ProtocolEnums.SetMasterOptions.DisableLamps,
        };
        // The result holds only the single entry from BuildDisableLocalControlMessages; unlike
        // BuildMasterOptionsOn, no keycon mask message is added.
        var tList = new List<CommandEntry>();
        tList.AddRange(BuildDisableLocalControlMessages(kDevId, lc));
        return tList;
    }

    /// <summary>
    /// This behavior enables local control of all lamps.
    /// </summary>
    public static List<CommandEntry> BuildMasterOptionsOn(ClientDeviceWrapper kDevId)
    {
        RuleParams lc = new RuleParams()
        {
            localControlMask = new RouteOptions(0xFFFF),
            settingsMask = ProtocolEnums.SetMasterOptions.EnableLamps,
        };
        // Setting every byte to 0xFF sets all 128 bits. This becomes the lamp mask for
        // BuildSetMaskKeyconActive while the keycon mask stays all zeros, and both arrays are 16
        // bytes so its length check passes.
        var keyconsMask = new byte[16];
        for (var i = 0; i < 16; ++i)
            keyconsMask[i] = 0xFF;
        var tList = new List<CommandEntry>();
        // The list ends up with two entries: the local control message first, then the keycon
        // activity message carrying the full lamp mask.
        tList.AddRange(BuildLocalControlMessages(kDevId, lc));
        tList.AddRange(BuildSetMaskKeyconActive(kDevId, new byte[16], keyconsMask, lc));
        return tList;

    }

    /// <summary>
    /// This method builds the lamp state behavior of a device followed by its time trigger schedule.
    /// </summary>
    public static List<CommandEntry> BuildLampStateCommands(ClientDeviceWrapper kDevId, ushort groupID,
        RuleHeader ruleHeader,
        DateValue startDate,
        DateValue endDate,
        DeviceIdentity target,
        ushort buttonLowLevel,
        bool isRemote,
        bool isLocalLampsDisabled,
        bool disableToggle,
        bool useKeypadCommand,
        int keypadCommandValue,
        bool powerOnToDefaultZeroIntensity)
    {
        var msgs = new List<CommandEntry>();

        CommandPayload lc;
        // Chooses the master option sent with the group lamp command; the power-on branch below
        // overwrites this payload.
        if (isLocalLampsDisabled)
            lc = new CommandPayload(new RuleParams(new RouteOptions(0xFFFF), ProtocolEnums.SetMasterOptions.DisableLamps, 0x00, 0x00));
        else
            lc = new CommandPayload(new RuleParams(new RouteOptions(0xFFFF), ProtocolEnums.SetMasterOptions.EnableLamps, 0x00, 0x00));

        // Starts with every option flag and clears only ToggleOnActivate when disableToggle is
        // set; the power-on branch replaces this value entirely.
        ProtocolEnums.SetLampStateOptions buttonHighBehaviors = ProtocolEnums.SetLampStateOptions.All;
        if (disableToggle)
            buttonHighBehaviors &= (~ProtocolEnums.SetLampStateOptions.ToggleOnActivate);

        CommandHeader header = new CommandHeader()
        {
            interfaceType = ProtocolEnums.InterfaceType.Group,
            groupId = groupID,
        };

        // The three branches exclude each other and are tested in this order. In the keypad branch
        // only header, target and keypadCommandValue are used, so buttonLowLevel, disableToggle
        // and isLocalLampsDisabled have no effect there.
        if (useKeypadCommand)
        {
            msgs.AddRange(LampCommandBuilder.BuildKeypadCommand(kDevId, header, target, ProtocolEnums.TKeypadCommand.SetAndSleep, keypadCommandValue));
        }
        else if (powerOnToDefaultZeroIntensity)
        {
            // This branch replaces the caller's settings with a power state Off schedule, a zero
            // route mask, the LampsOnOn option and a transition value of 10000. As a result
            // buttonLowLevel, disableToggle and isLocalLampsDisabled are ignored.
            DeviceEndpoint2 pwrOn = new DeviceEndpoint2(new CacheType(), new RouteOptions(0), new RuleAction(), new RuleSchedule(ProtocolEnums.PowerState.Off));
            buttonHighBehaviors = ProtocolEnums.SetLampStateOptions.ToggleOnActivate;
            buttonHighBehaviors |= ProtocolEnums.SetLampStateOptions.UseSpecifiedTransitionTime;
            lc = new CommandPayload(new RuleParams(new RouteOptions(0), ProtocolEnums.SetMasterOptions.LampsOnOn, 0x00, 0x00));
            msgs.AddRange(LampCommandBuilder.BuildLampStateCommand(kDevId, header, target, pwrOn, buttonHighBehaviors, 10000, lc, null, false, 0));
        }
        else
        {
            msgs.AddRange(LampCommandBuilder.BuildGroupLampCommand(kDevId, header, target, buttonLowLevel, null, 0xFFFF, lc, buttonHighBehaviors));
        }
        // The schedule is appended after the lamp entries in every branch. An invalid ruleHeader
        // or date throws here, after the lamp entries were built but before anything is returned.
        msgs.AddRange(BuildTimeTriggerScheduleCommand(kDevId, groupID, ruleHeader, startDate, endDate));

        return msgs;
    }

    /// <summary>
    /// Returns an empty list unless command is Enable. In that case it sends one keycon activity
    /// message with an empty keycon mask and a lamp mask that has only the bit for index set. For
    /// example, index 10 sets byte 1 to 0x04, while an index above TT_GROUP_MAX leaves the lamp
    /// mask all zeros.
    /// </summary>
    public static List<CommandEntry> BuildGroupEnableCommands(ClientDeviceWrapper kDevId, GroupCommand command, byte index)
    {
        var list = new List<CommandEntry>();

        if (command == GroupCommand.Enable)
        {
            byte[] temp = SetGroupBit(index, BitfieldOfAllZeros());
            list.AddRange(BuildSetMaskKeyconActive(kDevId, BitfieldOfAllZeros(), temp, new RuleParams()
            {
                localControlMask = new RouteOptions(0xFFFF),
                settingsMask = ProtocolEnums.SetMasterOptions.DisableLamps,
            }));
        }

        return list;
    }

    public static List<CommandEntry> BuildStatusRequest(ClientDeviceWrapper kDevId)
    {
        // Most builders below follow the same pattern: ask CommandFactory for a message aimed at a
        // new DeviceDestination, take its actionMessage and wrap it for kDevId in a one-element
        // list.
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeStatusRequest(new DeviceDestination(), null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildColorCommand(ClientDeviceWrapper kDevId, PayloadData color, double x, double y, double level)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeColorMessage(new DeviceDestination(), color, x, y, level, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildCronRangeCommand(ClientDeviceWrapper kDevId, CronDateTime start, CronDateTime end, double duration)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeCronRangeMessage(new DeviceDestination(), start, end, duration, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildInfoRequest(ClientDeviceWrapper kDevId)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeInfoRequest(new DeviceDestination(), null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildIdentifyCommand(ClientDeviceWrapper kDevId, byte count, IdentifyMode mode)
    {
        var list = new List<CommandEntry>();
        // Unlike its neighbours, this builder passes kDevId itself to the factory as the address,
        // not a new DeviceDestination.
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeIdentifyMessage(kDevId, count, mode, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildResetCommand(ClientDeviceWrapper kDevId)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeResetMessage(new DeviceDestination(), null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildQueryCommand(ClientDeviceWrapper kDevId)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeQueryMessage(new DeviceDestination(), null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildEnableCommand(ClientDeviceWrapper kDevId, ushort id, EnableOptions options)
    {
        var list = new List<CommandEntry>();
        // A fixed true flag is passed to MakeEnableMessage; only id and options vary from call to
        // call.
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeEnableMessage(new DeviceDestination(), true, id, options, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildVersionRequest(ClientDeviceWrapper kDevId)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeVersionRequest(new DeviceDestination(), null).actionMessage));
        return list;
    }

    #region Private Methods

    private static void ValidateTimeTriggerGroupBitfield(byte[] bitfield)
    {
        // Both masks given to the keycon activity message must be exactly 16 bytes (128 bits); any
        // other length throws a plain Exception.
        if (bitfield.Length != 16)
        {
            throw new Exception("Time trigger enable/disable bitfield must be size 16!");
        }
    }

    /// <summary>
    /// This method builds a given disable/enable keycon bitfield
    /// </summary>
    private static List<CommandEntry> BuildSetMaskKeyconActive(DeviceIdentity kDevId, byte[] bitmaskKeycons, byte[] bitmaskLamps, RuleParams localControl)
    {
        ValidateTimeTriggerGroupBitfield(bitmaskKeycons);
        ValidateTimeTriggerGroupBitfield(bitmaskLamps);

        // Builds the entry by hand instead of through CommandEntry.FromNetworkMessage, addressing
        // only kDevId with one keycon activity packet.
        CommandEntry msg = new CommandEntry();
        msg.DestDevice = new HashSet<DeviceIdentity>(EnumerableExtensions.ToEnumerable<DeviceIdentity>(kDevId));
        msg.NetworkMessages = new List<CommandPacket>(EnumerableExtensions.ToEnumerable<PublishCommand>(CommandFactory.MakeKeyconActivityMessage(new DeviceDestination(), bitmaskKeycons, bitmaskLamps, new CommandPayload(localControl), null).actionMessage));

        return new List<CommandEntry>(EnumerableExtensions.ToEnumerable<CommandEntry>(msg));
    }

    /// <summary>
    /// This message is sent to fully disable local controls (the key con local activity and the lamp local control)
    /// </summary>
    /// <param name="kDevId"></param>
    /// <param name="localControl"></param>
    /// <returns></returns>
    private static List<CommandEntry> BuildDisableLocalControlMessages(DeviceIdentity kDevId, RuleParams localControl)
    {
        // Same message shape as BuildSetMaskKeyconActive but without the length check. The first
        // mask has only 0xC0 in its last byte and the second is all zeros.
        byte[] enableAllLocalControls = new byte[16];
        byte[] enableAllKeycons = new byte[16];
        enableAllKeycons[15] = 0xC0;
        CommandEntry msg = new CommandEntry();
        msg.DestDevice = new HashSet<DeviceIdentity>(EnumerableExtensions.ToEnumerable<DeviceIdentity>(kDevId));
        msg.NetworkMessages = new List<CommandPacket>(EnumerableExtensions.ToEnumerable<PublishCommand>(CommandFactory.MakeKeyconActivityMessage(new DeviceDestination(), enableAllKeycons, enableAllLocalControls, new CommandPayload(localControl), null).actionMessage));

        return new List<CommandEntry>(EnumerableExtensions.ToEnumerable<CommandEntry>(msg));
    }

    /// <summary>
    /// This message is sent to fully enable local controls (the key con local activity and the lamp local control)
    /// </summary>
    /// <param name="kDevId"></param>
    /// <param name="localControl"></param>
    /// <returns></returns>
    private static List<CommandEntry> BuildLocalControlMessages(DeviceIdentity kDevId, RuleParams localControl)
    {
        // Uses MakeLocalControlMessage instead of the keycon activity message; the first mask gets
        // 0xC0 in its last byte and the second stays zero. Because the array is freshly allocated,
        // the |= acts as a plain assignment.
        byte[] enableAllLocalControls = new byte[16];
        byte[] enableAllKeycons = new byte[16];
        enableAllLocalControls[15] |= 0xC0;
        var list = new List<CommandEntry>();
        CommandEntry msg = new CommandEntry();
        msg.DestDevice = new HashSet<DeviceIdentity>(EnumerableExtensions.ToEnumerable<DeviceIdentity>(kDevId));
        msg.NetworkMessages = new List<CommandPacket>(EnumerableExtensions.ToEnumerable<PublishCommand>(CommandFactory.MakeLocalControlMessage(new DeviceDestination(), enableAllLocalControls, enableAllKeycons, new CommandPayload(localControl), null).actionMessage));
        list.Add(msg);

        return list;
    }

    #endregion

    public static List<CommandEntry> BuildTimeTriggerScheduleCommand(DeviceIdentity kDevId, ushort groupID, RuleHeader ruleHeader, DateValue startDate, DateValue endDate)
    {
        // All three checks run before the packet is built, so a bad header or date throws and no
        // entry is returned.
        ValidateRuleHeader(ruleHeader);
        ValidateDate(startDate);
        ValidateDate(endDate);
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeTimeTriggerScheduleMessage(new DeviceDestination(), groupID, ruleHeader, startDate, endDate, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildShowFilterCommand(ClientDeviceWrapper kDevId, ProtocolEnums.TShowFilterMode mode)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeShowFilterMessage(new DeviceDestination(), mode, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildPresetCommand(ClientDeviceWrapper kDevId, PreferencesData preferences)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakePresetMessage(new DeviceDestination(), preferences, null).actionMessage));
        return list;
    }

    public static List<CommandEntry> BuildDurationCommand(ClientDeviceWrapper kDevId, uint duration)
    {
        var list = new List<CommandEntry>();
        list.Add(CommandEntry.FromNetworkMessage(kDevId, CommandFactory.MakeDurationMessage(new DeviceDestination(), duration, null).actionMessage));
        return list;
    }

    private static byte[] SetGroupBit(byte ttIndex, byte[] ttBitfield)
    {
        // Copies ttBitfield only when it is 16 bytes long and otherwise starts from zeros; the
        // input array is never modified. The bit for ttIndex lives in byte ttIndex/8 at bit
        // ttIndex%8, so index 9 gives b[1] |= 0x02. An index above TT_GROUP_MAX returns the copy
        // unchanged.
        var b = new byte[16];
        if (ttBitfield.Length == b.Length)
            System.Array.Copy(ttBitfield, b, b.Length);
        if (ttIndex > TT_GROUP_MAX)
            return b;
        b[(int)(ttIndex / 8)] |= (byte)(1 << (ttIndex % 8));
        return b;
    }

    private static byte[] BitfieldOfAllZeros()
    {
        // Each call returns a separate 16-byte array of zeros, so callers may change it without
        // affecting other masks.
        var temp = new byte[16];
        Array.Clear(temp, 0, temp.Length);
        return temp;
    }

    private static bool HasAnyBitSet(byte[] bitfield)
    {
        // Returns true at the first non-zero byte; an empty array gives false.
        for (int i = 0; i < bitfield.Length; i++)
        {
            if (bitfield[i] != 0)
                return true;
        }
        return false;
    }

    private static bool IsNonZero(byte value)
    {
        if (value != 0)
            return true;
        return false;
    }

    private static void ValidateRuleHeader(RuleHeader ruleHeader)
    {
        // Any non-zero recurring byte counts as recurring, which lifts the day and month
        // requirement in ValidateCronDateTime.
        bool isRecurring = IsNonZero(ruleHeader.recurring);
        ValidateCronDateTime(ruleHeader.cron, isRecurring);
    }

    private static void ValidateCronDateTime(CronDateTime cron, bool isRecurring)
    {
        // Collects every failed rule, then throws once. The rules are: at least one minute bit; at
        // least one hour bit unless hourMode is non-zero; and, for a non-recurring rule, at least
        // one day bit and one month bit. For example, a recurring rule with minute and hour bits
        // but an empty day mask passes, while the same rule with recurring set to 0 throws.
        bool isValid = true;
        if (!HasAnyBitSet(cron.time.minuteMask))
            isValid = false;
        if (!IsNonZero(cron.time.hourMode) && !HasAnyBitSet(cron.time.hourMask))
            isValid = false;
        if (!isRecurring)
        {
            if (!HasAnyBitSet(cron.dayMask) || !HasAnyBitSet(cron.monthMask))
                isValid = false;
        }
        if (!isValid)
            throw new Exception("KCronDateTime is set incorrectly!");
    }

    private static void ValidateDate(DateValue date)
    {
        // Only upper bounds are checked: zero passes for every field, so day 0 or month 0 is
        // accepted, and year must not exceed 99.
        if (date.day > 31 || date.dayOfWeek > 6 || date.month > 12 || date.year > 99)
            throw new Exception("Invalid KDate: " + date.ToString());
    }

    public static RuleHeader SetTimeTriggerGlobal(RuleHeader ruleHeader)
    {
        // Callers must use the returned header, whose group byte now holds the enable-all value.
        ruleHeader.group = TIME_TRIGGER_EVENT_ENABLE_ALL;
        return ruleHeader;
    }

    public static RuleHeader SetTimeTriggerDisabled(RuleHeader ruleHeader)
    {
        ruleHeader.group = TIME_TRIGGER_EVENT_DISABLE_ALL;
        return ruleHeader;
    }

    public static RuleHeader SetTimeTriggerGroup(RuleHeader ruleHeader, byte group)
    {
        // Values up to TT_GROUP_MAX are accepted, so the disable-all value 0x7E can also be set
        // here as an ordinary group; 0x80 and above throw InvalidOperationException.
        if (group > TT_GROUP_MAX)
            throw new InvalidOperationException("Cannot set a time trigger to a group higher than " + TT_GROUP_MAX);
        ruleHeader.group = group;
        return ruleHeader;
    }
}
