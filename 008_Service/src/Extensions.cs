/*
 * Groups static helpers: byte-by-byte equality for ByteSource and BatchItem, detection of which
 * hardware categories a Device has in a HardwareRegistry, connection checks for a ServiceConnector
 * that turn failures into OblaniaException, NodaTime time-zone offset and daylight-saving helpers,
 * filling ClockDevice fields from a DateTime, and building child devices and clocks. Hardware
 * detection runs from HasAnyHardware into GetHardwareTypes, which asks the registry once per
 * category through FindEntry and Conflicts. The time-zone helpers look zones up by IANA id in the
 * default TZDB source, and GetDstShiftHours builds on HasTransitionsThisYear and ToDecimalHours.
 */
using LampProtocol = EnumCodec;
using Oblania.Controller;
using Oblania.GUIDS;
using Oblania.Types;
using Oblania.UI;
using Oblania.Utils;
using NodaTime;
using NodaTime.TimeZones;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Oblania.Utils.JsonMsgUtils;
using static Oblania.Utils.debug;

public static class ByteContentExtensions
{
    /// <summary>
    /// Reads both sources from offset 0 into fresh buffers sized by GetSize and compares them;
    /// sources of different sizes are unequal because SequenceEqual also checks length.
    /// </summary>
    public static bool IsSameContent(this ByteSource x, ByteSource y)
    {
        var xx = new byte[x.GetSize()];
        var yy = new byte[y.GetSize()];

        x.GetBytes(xx, 0);
        y.GetBytes(yy, 0);

        return xx.SequenceEqual(yy);
    }

    /// <summary>
    /// Same full-buffer comparison as the ByteSource overload, applied to BatchItem.
    /// </summary>
    public static bool IsSameContent(this BatchItem x, BatchItem y)
    {
        var xx = new byte[x.GetSize()];
        var yy = new byte[y.GetSize()];

        x.GetBytes(xx, 0);
        y.GetBytes(yy, 0);

        return xx.SequenceEqual(yy);
    }
}

public static class HardwareAvailability
{
    /// <summary>
    /// True when GetHardwareTypes finds at least one category; a fresh DeviceChannel is passed
    /// because only the count matters here, not the order. With ignoreExceptions set, any failure,
    /// including the rejection of integration children, gives false instead of propagating.
    /// </summary>
    public static bool HasAnyHardware(Device d, HardwareRegistry hwList, bool ignoreExceptions, bool force)
    {
        try
        {
            var deviceHWList = GetHardwareTypes(d, hwList, new DeviceChannel(), force);
            return (deviceHWList.Count == 0) ? false : true;
        }
        catch (Exception ex)
        {
            if (ignoreExceptions)
            {
                return false;
            }
            else
                throw ex;
        }

    }

    /// <summary>
    /// Child devices of Integration kind are rejected with an exception before any registry lookup.
    /// </summary>
    public static List<LampProtocol.HardwareType> GetHardwareTypes(Device d, HardwareRegistry hwList, DeviceChannel primaryHW, bool force)
    {
        if (d is ChildDevice && (d as ChildDevice).Kind == DeviceKind.Integration)
        {
            throw new Exception(ResourceStrings.GetString(20245));
        }

        var hasKeypads = HasKeypad(d, hwList, force);
        var hasWindows = HasWindowCoverings(d, hwList, force);
        var hasSensors = HasSensor(d, hwList, force);

        //arrange the list of hardware based on the primary hardware of the device
        //if the device is both a keypad and window covering, but the device's primary hardware is a keypad, 
        //put keypad in the first position of the list of hardware, and window coverings as the second position

        List<LampProtocol.HardwareType> hardwareList = new List<LampProtocol.HardwareType>();

        // Example: a device that is both a window covering and a keypad gives [WINDOW_COVERINGS,
        // KEYPADS] when its HardwareType equals primaryHW.OblaniaHardwareType, and [KEYPADS,
        // WINDOW_COVERINGS] otherwise; SENSORS, if present, is always appended last.
        if (d.HardwareType == primaryHW.OblaniaHardwareType)
        {
            if (hasWindows)
                hardwareList.Add(LampProtocol.HardwareType.WINDOW_COVERINGS);
            if (hasKeypads)
                hardwareList.Add(LampProtocol.HardwareType.KEYPADS);

        }
        else
        {
            if (hasKeypads)
                hardwareList.Add(LampProtocol.HardwareType.KEYPADS);
            if (hasWindows)
                hardwareList.Add(LampProtocol.HardwareType.WINDOW_COVERINGS);
        }

        if (hasSensors)
            hardwareList.Add(LampProtocol.HardwareType.SENSORS);

        return hardwareList;
    }

    /// <summary>
    /// Looks up the keypad entry for the device and tests the device's own id, as bytes, with
    /// Conflicts; no entry means false, and force is passed through unchanged.
    /// </summary>
    private static bool HasKeypad(Device d, HardwareRegistry hwList, bool force)
    {
        // the device itself could be a keypad
        var gf = GuidsBytyeArrayConversion.ToByteArray(d.oblaniaID);
        var kh = hwList.FindEntry(LampProtocol.HardwareType.KEYPADS, d);
        if (kh != null && kh.Conflicts(gf, force))
            return true;

        return false;
    }

    private static bool HasWindowCoverings(Device d, HardwareRegistry hwList, bool force)
    {
        // Only devices reporting HasMotors are checked; the motor id bytes are then read through
        // the ExtendedDevice view.
        if (!d.HasMotors)
            return false;

        // the device itself could be a motor
        var gf = GuidsBytyeArrayConversion.ToByteArray((d as ExtendedDevice).HardwareMotors);
        var wh = hwList.FindEntry(LampProtocol.HardwareType.WINDOW_COVERINGS, d);
        if (wh != null && wh.Conflicts(gf, force))
            return true;

        return false;
    }

    private static bool HasSensor(Device d, HardwareRegistry hwList, bool force)
    {
        // Only a DeviceGroup can report sensors here; each child address is looked up on its own,
        // the first match returns true, and an empty address list gives false.
        if (!(d is DeviceGroup))
            return false;

        foreach (ChildDevice devAdd in ((DeviceGroup)d).HardwareAddressList)
        {
            var gf = GuidsBytyeArrayConversion.ToByteArray(devAdd.oblaniaID);
            var hwItems = hwList.FindEntry(LampProtocol.HardwareType.SENSORS, devAdd);
            if (hwItems != null && hwItems.Conflicts(gf, force))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Groups child DeviceIDs by oblaniaID, keeping duplicates and child order; example: children
    /// (A,1), (B,2), (A,3) give {A: [1, 3], B: [2]}.
    /// </summary>
    public static Dictionary<string, List<int>> GroupAddressesByKey(DeviceGroup dg)
    {
        Dictionary<string, List<int>> devAddResponse = new Dictionary<string, List<int>>();

        foreach (ChildDevice devAdd in dg.HardwareAddressList)
        {
            if (!devAddResponse.ContainsKey(devAdd.oblaniaID))
            {
                devAddResponse.Add(devAdd.oblaniaID, new List<int>());
            }
            devAddResponse[devAdd.oblaniaID].Add(devAdd.DeviceID);
        }

        return devAddResponse;
    }
}

public static class SessionExtensions
{
    /// <summary>
    /// Project-level check: no device is passed, so a connected failure is reported without a
    /// device.
    /// </summary>
    public static async Task ConnectAsync(this ServiceConnector sc, Project project)
    {
        await VerifyAsync(sc, null, project);
    }

    /// <summary>
    /// Device-level check that uses the device's own project for the hub lookup.
    /// </summary>
    public static async Task ConnectAsync(this ServiceConnector sc, Device d)
    {
        await VerifyAsync(sc, d, d.Project);
    }

    private static async Task VerifyAsync(ServiceConnector sc, Device d, Project project)
    {
        // InitDevices runs before the try block, so its exceptions reach the caller unwrapped.
        await sc.InitDevices();
        try
        {
            if (!ConnectorChecks.CheckSuccess(sc))
            {
                string detail = ResourceStrings.GetString(20142);
                // The detail starts as a resource string and is replaced by the error code, or
                // failing that the fault reason, when the response carries one.
                if (sc.Response != null)
                {
                    if (sc.Response.Error != null)
                        detail = sc.Response.Error.Code.ToString();
                    else if (sc.Response.Fault != null)
                        detail = sc.Response.Fault.Reason.ToString();
                }

                // When not connected, the failure names a device: the given one if it is a
                // DeviceItem, an empty Device when there is no hub, else the project device whose
                // serial matches the hub's, which can be null if none matches.
                if (!sc.IsConnected)
                {
                    Device target;
                    if (d is DeviceItem)
                        target = d;
                    else if (sc.Hub == null)
                        target = new Device();
                    else
                        target = project.Devices.FirstOrDefault(x => x.Serial == sc.Hub.Serial);

                    throw new OblaniaException(new NullStatus<Device>(target, ResourceStrings.GetString(20128) + detail));
                }

                // Connected but unsuccessful: the status code goes into the failure, with or
                // without the device depending on which overload was used.
                if (d == null)
                    throw new OblaniaException(new FailureStatus(ResourceStrings.GetString(31406) + detail, sc.Status.oblaniaStatus.ToString()));

                throw new OblaniaException(new FailureStatus<Device>(d, ResourceStrings.GetString(31406) + detail, sc.Status.oblaniaStatus.ToString()));
            }
        }
        catch (OblaniaException)
        {
            // Rethrows the checks' own exceptions as they are, so that only other exceptions get
            // wrapped below with an empty status.
            throw;
        }
        catch (Exception ex)
        {
            throw new OblaniaException(new FailureStatus<Device>(d, ResourceStrings.GetString(20125) + ex.Message, ""));
        }
    }
}

public class TimeZoneHelper
{
    public static TimeSpan GetCurrentOffset(string iana)
    {
        // Offset at the current instant, so any daylight saving in effect right now is included.
        DateTimeZone dateTimeZone = TzdbDateTimeZoneSource.Default.ForId(iana);
        return dateTimeZone.GetUtcOffset(SystemClock.Instance.Now).ToTimeSpan();
    }

    public static TimeSpan GetStandardOffset(string iana)
    {
        DateTimeZone dateTimeZone = TzdbDateTimeZoneSource.Default.ForId(iana);
        // Offset at the Unix epoch (1970-01-01 UTC), not at the current time.
        Offset offset = dateTimeZone.GetUtcOffset(Instant.FromSecondsSinceUnixEpoch(0));
        return offset.ToTimeSpan();
    }

    public static Double ToDecimalHours(TimeSpan offsetTS)
    {
        // Combines only the hour and minute components and drops seconds; both share the
        // TimeSpan's sign, so -3:30 gives -3 + -0.5 = -3.5 and 5:45 gives 5.75.
        int offsetMinutes = offsetTS.Minutes;
        Double offsetDouble = offsetMinutes / (Double)60;
        Double offsetSeconds = offsetTS.Hours;
        if (offsetSeconds < 0)
        {
            offsetSeconds += offsetDouble;
        }
        else
        {
            offsetSeconds += offsetDouble;
        }
        return offsetSeconds;
    }

    public static bool HasTransitionsThisYear(string iana)
    {
        // Uses the local machine's current year.
        IEnumerable<LocalDateTime> localDateTimes = GetTransitionsInYear(iana, DateTime.Now.Year);
        return localDateTimes.Any();
    }
    // 15552000 offset in seconds of 180 days
    public static Double GetDstShiftHours(string iana)
    {
        // Zones without transitions this year report 0 without scanning their intervals.
        if (!HasTransitionsThisYear(iana))
        {
            return 0;
        }
        DateTimeZone dateTimeZone = TzdbDateTimeZoneSource.Default.ForId(iana);
        // Takes the largest daylight saving amount among this year's zone intervals. For
        // example, a +1 h summer shift gives 1.0.
        int year = DateTime.Now.Year;
        // The year bounds are local midnights mapped leniently into the zone, so a midnight that
        // is skipped or repeated still resolves to an instant.
        Instant instantStart = new LocalDateTime(year, 1, 1, 0, 0).InZoneLeniently(dateTimeZone).ToInstant();
        Instant instantEnd = new LocalDateTime(year + 1, 1, 1, 0, 0).InZoneLeniently(dateTimeZone).ToInstant();
        TimeSpan diffTS = dateTimeZone.GetZoneIntervals(instantStart, instantEnd).Select(x => x.Savings.ToTimeSpan()).Max();
        return ToDecimalHours(diffTS);
    }

    public static IEnumerable<LocalDateTime> GetTransitionsInYear(string iana, int year)
    {
        DateTimeZone dateTimeZone = TzdbDateTimeZoneSource.Default.ForId(iana);
        LocalDateTime localDateTimeStart = new LocalDateTime(year, 1, 1, 0, 0);
        ZonedDateTime zonedDateTimeStart = localDateTimeStart.InZoneLeniently(dateTimeZone);
        Instant instantStart = zonedDateTimeStart.ToInstant();
        LocalDateTime localDateTimeEnd = new LocalDateTime(year + 1, 1, 1, 0, 0);
        ZonedDateTime zonedDateTimeEnd = localDateTimeEnd.InZoneLeniently(dateTimeZone);
        Instant instantEnd = zonedDateTimeEnd.ToInstant();
        IEnumerable<ZoneInterval> zoneIntervals = dateTimeZone.GetZoneIntervals(instantStart, instantEnd);
        // Each zone interval overlapping the year yields its local end, and only ends that fall
        // inside the same year are kept as transitions.
        return zoneIntervals.Select(x => x.IsoLocalEnd).Where(x => x.Year == year);
    }

    public static RuleSet CreateScheduleLast()
    {
        // Day and month masks come from resource strings, once in entry form and once in 64-bit
        // set form; the entry uses occurrence 4.
        var entry = new RuleEntry
        {
            DayOfWeek = ScheduleCodec.ToDayMask(ResourceStrings.GetString(26616)),
            Month = ScheduleCodec.ToMonthMask(ResourceStrings.GetString(20161)),
            Occurrence = 4
        };
        var ruleSet = new RuleSet
        {
            Entry = entry,
            Months = ScheduleCodec.ToMonthMask64(ResourceStrings.GetString(20161)),
            Days = ScheduleCodec.ToDayMask64(ResourceStrings.GetString(26616))
        };
        return ruleSet;
    }



    public static RuleSet CreateScheduleFirst()
    {
        // Same shape as CreateScheduleLast with occurrence 2; the entry's month mask uses a
        // different resource string, while the set-level Months uses the same one as
        // CreateScheduleLast.
        var entry = new RuleEntry
        {
            DayOfWeek = ScheduleCodec.ToDayMask(ResourceStrings.GetString(26616)),
            Month = ScheduleCodec.ToMonthMask(ResourceStrings.GetString(20191)),
            Occurrence = 2
        };
        var ruleSet = new RuleSet
        {
            Entry = entry,
            Months = ScheduleCodec.ToMonthMask64(ResourceStrings.GetString(20161)),
            Days = ScheduleCodec.ToDayMask64(ResourceStrings.GetString(26616))
        };
        return ruleSet;
    }
}

public static class ClockSync
{
    public static void SetClockToNow(this ClockDevice clock)
    {
        // Uses local time, not UTC.
        SetClock(clock, DateTime.Now);
    }

    public static void SetClock(this ClockDevice clock, DateTime time)
    {
        // Only writes fields, so clock.Date must already exist; the year is stored as two digits
        // after 2000 (2024 gives 24), and DayOfWeek uses .NET numbering with Sunday as 0.
        clock.Date.Day = (byte)time.Day;
        clock.Date.Month = (byte)time.Month;
        clock.Date.Year = (byte)((time.Year - 2000) % 100);
        clock.Date.DayOfWeek = (byte)time.DayOfWeek;
        clock.Hour = (byte)time.Hour;
        clock.Minute = (byte)time.Minute;
        clock.Second = (byte)time.Second;
    }
}

public static class DeviceFactory2
{
    public static ChildDevice CreateChildDevice(DeviceGroup group, ChildDeviceReference reference, int deviceId)
    {
        // The child's serial is encoded from the referenced target's address bytes, and its kind
        // is Integration, which GetHardwareTypes rejects.
        var child = new ChildDevice(group.Project);
        child.DeviceType = Oblania.Controller.Controller.DeviceTypes.INTEGRATION_ID;
        child.Serial = DeviceEncoder.Encode(reference.Target.Info.Address.Bytes);
        child.Kind = DeviceKind.Integration;
        child.DeviceID = deviceId;
        child.Group = group;
        return child;
    }

    public static ClockDevice CreateClockNow()
    {
        DateTime now = DateTime.Now;
        var clock = new ClockDevice();
        var date = new DateRecord();
        // Builds a new DateRecord from local time, storing the year as an offset from 2000, so
        // 2024 gives 24.
        date.Year = (byte)(now.Year - 2000);
        date.Month = (byte)now.Month;
        date.Day = (byte)now.Day;
        date.DayOfWeek = (byte)now.DayOfWeek;
        clock.Date = date;
        clock.Hour = (byte)now.Hour;
        clock.Minute = (byte)now.Minute;
        clock.Second = (byte)now.Second;
        return clock;
    }
}
