/*
 * Each handler takes one decoded device reply through a HandleResponse override, copies the reply
 * or one of its fields into a public member, and then reports success to its base class through
 * either Complete2 or UpdateStatus. Callers read that member once success has been reported;
 * before that it holds whatever the constructor set, or the type's default where no constructor
 * assigns it. UniqueIdCollector and EntryListAssembler derive from ChainedResponseHandler instead.
 * They gather data over several replies and report success only when a count is reached.
 */
using System;
using System.Collections.Generic;
// OblaniaStatus is the handler base, whose statuses these handlers read (OblaniaStatus.Success).
using OblaniaStatus = DeviceReplyHandler;

public class ProductInfoHandler : ResponseHandler
{
    /// <summary>
    /// Product information
    /// </summary>
    public ProductInfoData ProductInfo { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ProductInfoResponse response)
    {
        // No constructor assigns ProductInfo, so it keeps its default value until this reply
        // arrives.
        ProductInfo = response.ProductInfo;
        Complete2(OblaniaStatus.Success);
    }
}

public class DeviceInfoHandler6 : ResponseHandler
{
    /// <summary>
    /// Device information
    /// </summary>
    public DeviceInfoData DeviceInfo;

    public DeviceInfoHandler6()
    {
        // Gives readers an empty instance to work with before any reply has been handled.
        DeviceInfo = new DeviceInfoData();
    }

    internal override void HandleResponse(ResponseHeader header, DeviceInfoData response)
    {
        DeviceInfo = response;
        UpdateStatus(OblaniaStatus.Success);
    }
}

/// <summary>
/// Merges the id lists from successive replies into one set. It reports success once the set holds
/// at least expectedCount distinct ids.
/// </summary>
public class UniqueIdCollector : ChainedResponseHandler
{
    /// <summary>
    /// Distinct ids received so far
    /// </summary>
    public HashSet<ushort> UniqueIds;

    /// <summary>
    /// This is the success threshold. A value of zero or less makes the very first reply succeed,
    /// even if it carries no ids.
    /// </summary>
    int expectedCount;

    /// <summary>
    /// Each reply adds one plus its PendingCount. For example, replies with PendingCount 3 and then
    /// 0 leave total at 4 + 1 = 5.
    /// </summary>
    public uint total;

    DateTime startTime;

    /// <summary>
    /// Starts at -1 so that the first reply always replaces it, since elapsed cannot be negative
    /// under a steady clock.
    /// </summary>
    double longestElapsed;

    public UniqueIdCollector(int expectedCount)
    {
        UniqueIds = new HashSet<ushort>();
        this.expectedCount = expectedCount;
        total = 0;
        startTime = DateTime.Now;
        longestElapsed = -1;
    }

    internal override void HandleResponse(ResponseHeader header, IdListResponse response)
    {
        // Elapsed time is measured from construction of the handler, not from the previous reply.
        double elapsed = (DateTime.Now - startTime).TotalMilliseconds;
        if (elapsed > longestElapsed)
        {
            longestElapsed = elapsed;
        }

        total += 1u + response.PendingCount;
        // Only the first response.Count entries of Ids are read. The HashSet drops an id that has
        // already been seen, so repeated ids add nothing.
        for (int i = 0; i < response.Count; i++)
        {
            UniqueIds.Add(response.Ids[i]);
        }

        // For example, with expectedCount 4, a reply with ids {1,2} gives a set size of 2. A
        // following reply with {2,3,4} raises it to 4 and triggers success.
        if (UniqueIds.Count >= expectedCount)
        {
            // Logs the elapsed milliseconds for the reply that reached the count, placed between
            // two resolved table strings.
            Logger.Instance.Write(StringTable.Resolve(26195) + elapsed + StringTable.Resolve(26298), new object[0]);
            UpdateStatus(OblaniaStatus.Success);
        }
    }
}

public class ConfigurationHandler2 : ResponseHandler
{
    /// <summary>
    /// Configuration received
    /// </summary>
    public ConfigurationData Configuration { get; private set; }

    public ConfigurationHandler2()
    {
        Configuration = new ConfigurationData();
    }

    internal override void HandleResponse(ResponseHeader header, ConfigurationData response)
    {
        Configuration = response;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class SequenceNumberHandler : ResponseHandler
{
    public ushort SequenceNumber { get; private set; }

    internal override void HandleResponse(ResponseHeader header, SequenceNumberData response)
    {
        SequenceNumber = response.Value;
        Complete2(OblaniaStatus.Success);
    }
}

public class TimestampHandler : ResponseHandler
{
    public uint Timestamp { get; private set; }

    internal override void HandleResponse(ResponseHeader header, TimestampData response)
    {
        Timestamp = response.Value;
        Complete2(OblaniaStatus.Success);
    }
}

public class ActiveFlagHandler : ResponseHandler
{
    public Boolean IsActive { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ActiveFlagData response)
    {
        IsActive = response.Flag > 0;
        Complete2(OblaniaStatus.Success);
    }
}

public class CountHandler : ResponseHandler
{
    public ushort CountValue { get; private set; }

    internal override void HandleResponse(ResponseHeader header, CountData response)
    {
        CountValue = response.Count;
        Complete2(OblaniaStatus.Success);
    }
}

public class ReadyFlagHandler : ResponseHandler
{
    public Boolean IsReady { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ReadyFlagData response)
    {
        IsReady = response.Flag > 0;
        Complete2(OblaniaStatus.Success);
    }
}

public class ParameterSetHandler : ResponseHandler
{
    public ParameterSet Parameters { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ParameterSetData response)
    {
        Parameters = response.Parameters;
        Complete2(OblaniaStatus.Success);
    }
}

public class DescriptorHandler4 : ResponseHandler
{
    public DescriptorInfo Descriptor { get; private set; }

    internal override void HandleResponse(ResponseHeader header, DescriptorData3 response)
    {
        Descriptor = response.Descriptor;
        Complete2(OblaniaStatus.Success);
    }
}

public class VersionHandler2 : ResponseHandler
{
    public ushort Version { get; private set; }

    internal override void HandleResponse(ResponseHeader header, VersionData response)
    {
        Version = response.Version;
        Complete2(OblaniaStatus.Success);
    }
}

public class AmplifierStatusHandler : ResponseHandler
{
    /// <summary>
    /// Amplifier status received
    /// </summary>
    public AmplifierStatusData Status4 { get; private set; }

    /// <summary>
    /// Mode without the bypass bit
    /// </summary>
    public ProtocolEnums.PAMode PAMode { get; private set; }

    /// <summary>
    /// Whether the bypass bit is set
    /// </summary>
    public bool IsBypassed { get; private set; }

    public AmplifierStatusHandler()
    {
        Status4 = new AmplifierStatusData();
    }

    internal override void HandleResponse(ResponseHeader header, AmplifierStatusData response)
    {
        Status4 = response;
        // Bit 0x80 of Mode carries the bypass flag, and the remaining bits give the mode. For
        // example, Mode 0x83 yields PAMode 3 with IsBypassed true, while 0x03 yields PAMode 3 with
        // IsBypassed false.
        PAMode = (ProtocolEnums.PAMode)((int)Status4.Mode & ~0x80);
        IsBypassed = ((int)Status4.Mode & 0x80) == 0x80;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class CalibrationHandler2 : ResponseHandler
{
    public CalibrationData Calibration { get; private set; }

    public CalibrationHandler2()
    {
        Calibration = new CalibrationData();
    }

    internal override void HandleResponse(ResponseHeader header, CalibrationData response)
    {
        Calibration = response;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class ProfileHandler4 : ResponseHandler
{
    public ProfileInfo Profile { get; private set; }

    public ProfileHandler4()
    {
        Profile = new ProfileInfo();
    }

    internal override void HandleResponse(ResponseHeader header, ProfileData response)
    {
        Profile = response.Profile;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class StatusFlagsHandler : ResponseHandler
{
    public uint Flags { get; private set; }

    public CountReply ExtendedStatus { get; private set; }

    /// <summary>
    /// The plain reply stores the whole CountReply along with its Flags and finishes through
    /// Complete2.
    /// </summary>
    internal override void HandleResponse(ResponseHeader header, CountReply response)
    {
        ExtendedStatus = response;
        Flags = response.Flags;
        Complete2(OblaniaStatus.Success);
    }

    /// <summary>
    /// Can handle the extended status report as well
    /// </summary>
    /// <param name="header"></param>
    /// <param name="response"></param>
    internal override void HandleResponse(ResponseHeader header, ExtendedStatusReport response)
    {
        // The extended report only refreshes Flags. ExtendedStatus keeps whatever an earlier
        // CountReply set, and the status goes through UpdateStatus instead.
        Flags = response.Reply.Flags;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class SerialNumberHandler : ResponseHandler
{
    public uint SerialNumber { get; private set; }

    internal override void HandleResponse(ResponseHeader header, TimestampData response)
    {
        // The serial number is read from the same TimestampData reply type that TimestampHandler
        // uses, taking its Value field.
        SerialNumber = response.Value;
        Complete2(OblaniaStatus.Success);
    }
}

public class ScheduleHandler : ResponseHandler
{
    public ScheduleData Schedule { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ScheduleData response)
    {
        Schedule = response;
        Complete2(OblaniaStatus.Success);
    }
}

public class ThresholdHandler : ResponseHandler
{
    public ThresholdData Thresholds { get; private set; }

    internal override void HandleResponse(ResponseHeader header, ThresholdData response)
    {
        Thresholds = response;
        Complete2(OblaniaStatus.Success);
    }
}

public class LimitsHandler : ResponseHandler
{
    public LimitsData Limits { get; private set; }

    public LimitsHandler()
    {
        Limits = new LimitsData();
    }

    internal override void HandleResponse(ResponseHeader header, LimitsData response)
    {
        Limits = response;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class TimingHandler : ResponseHandler
{
    public uint Duration { get; private set; }

    public TimingData Timing { get; private set; }

    public TimingHandler()
    {
        // Duration starts at zero until a TimingData reply supplies it. Timing itself is not
        // assigned here.
        Duration = 0;
    }

    internal override void HandleResponse(ResponseHeader header, TimingData response)
    {
        Timing = response;
        Duration = response.Duration;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class MeasurementHandler : ResponseHandler
{
    public BaselineData Baseline { get; private set; }

    public MeasurementData Measurement { get; private set; }

    public MeasurementHandler()
    {
        Baseline = new BaselineData();
    }

    internal override void HandleResponse(ResponseHeader header, MeasurementData response)
    {
        Measurement = response;
        // Baseline is taken from the same reply as Measurement, so the two describe the same
        // measurement after each reply.
        Baseline = response.Baseline;
        UpdateStatus(OblaniaStatus.Success);
    }
}

public class FirmwareStatusHandler2 : ResponseHandler
{
    public ProtocolEnums.TK3150FWStatus FirmwareStatus { get; private set; }

    internal override void HandleResponse(ResponseHeader header, FirmwareStatusData response)
    {
        FirmwareStatus = response.Status;
        Complete2(OblaniaStatus.Success);
    }
}

/// <summary>
/// Fills three parallel arrays, slot by slot, using the Index carried by each reply. It reports
/// success once as many in-range slots have been filled as the reply's Total.
/// </summary>
public class EntryListAssembler : ChainedResponseHandler
{
    public DeviceInfo[] Entries;

    public byte[] EntryFlags;

    public ProtocolEnums.DeviceFamilyType[] FamilyTypes;

    /// <summary>
    /// Number of entries received so far
    /// </summary>
    int packetCount;

    public EntryListAssembler()
    {
        // Zero-length arrays let readers see an empty list before the first reply sizes them.
        Entries = new DeviceInfo[0];
        EntryFlags = new byte[0];
        FamilyTypes = new ProtocolEnums.DeviceFamilyType[0];
        packetCount = 0;
    }

    internal override void HandleResponse(ResponseHeader header, EntryListResponse response)
    {
        // The arrays are sized from Total only while nothing has been counted yet. If the first
        // reply's index falls out of range, it is not counted, so the next reply allocates the
        // arrays again.
        if (packetCount == 0)
        {
            Logger.Instance.Write(StringTable.Resolve(26302) + response.Total, new object[0]);
            Entries = new DeviceInfo[response.Total];
            EntryFlags = new byte[response.Total];
            FamilyTypes = new ProtocolEnums.DeviceFamilyType[response.Total];
        }

        // An index at or beyond the array length is dropped and does not advance packetCount. A
        // repeated index overwrites its slot and is counted again.
        if (response.Index < Entries.Length)
        {
            Entries[response.Index] = response.Entry;
            // Flags and family type are copied into EntryFlags and FamilyTypes before the stored
            // entry's Flags are zeroed. After that, the original flags exist only in EntryFlags.
            EntryFlags[response.Index] = Entries[response.Index].Header.Flags;
            FamilyTypes[response.Index] = Entries[response.Index].Header.FamilyType;
            Entries[response.Index].Header.Flags = 0;
            packetCount++;
        }

        // The check uses the current reply's Total. For example, with Total 3, replies for indexes
        // 0, 1 and 2 bring packetCount to 3, and success is reported on the third.
        if (packetCount >= response.Total)
        {
            UpdateStatus(OblaniaStatus.Success);
        }
    }
}

public class PayloadHandler6 : ResponseHandler
{
    public BlockHeader Payload { get; private set; }

    public PayloadHandler6()
    {
        Payload = new BlockHeader();
    }

    /// <summary>
    /// Lets a caller preset the payload. Payload keeps that value until a PayloadResponse replaces
    /// it.
    /// </summary>
    public PayloadHandler6(BlockHeader payload)
    {
        Payload = payload;
    }

    internal override void HandleResponse(ResponseHeader header, PayloadResponse response)
    {
        Payload = response.Payload;
        UpdateStatus(OblaniaStatus.Success);
    }
}
