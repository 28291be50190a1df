/*
 * Holds one serializable status snapshot for a lamp within a project, mapping each reading to a
 * JSON key, and renders how long ago the snapshot was updated as localized text. DescribeAge
 * measures the gap between the current UTC time and UpdatedAt, then picks a phrasing band from a
 * table of minute thresholds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

/// <summary>
/// With opt-in serialization only members marked JsonProperty are written or read, so DisplayName
/// and the two transient coordinates never reach JSON.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class LampStatus : Entity, ICanUpdate
{
    public const string LampLogName = "LampLog";

    private LampDevice myLabel;
    private Project myLocation;
    private int myIOffset, myWhite, myIsOn, myLVCCOffset;
    private byte[] myIDACData, myGDACData;
    private int myPLLLocked;
    private double myPTATReading;
    private int myPowerCycle;
    private int myCumulativeOnTime, myCumulativeWattHours;

    [JsonProperty("lamp")]
    public virtual LampDevice Lamp { get { return myLabel; } set { myLabel = value; } }

    [JsonProperty("location")]
    public virtual Project Location { get { return myLocation; } set { myLocation = value; } }

    [JsonProperty("intensity")]
    public virtual int Intensity { get { return myIOffset; } set { myIOffset = value; } }

    [JsonProperty("white_level")]
    public virtual int WhiteLevel { get { return myWhite; } set { myWhite = value; } }

    [JsonProperty("is_on")]
    public virtual int IsOn { get { return myIsOn; } set { myIsOn = value; } }

    [JsonProperty("vb")]
    public virtual int BusVoltage { get { return myLVCCOffset; } set { myLVCCOffset = value; } }

    [JsonProperty("idac")]
    public virtual byte[] IdacBytes { get { return myIDACData; } set { myIDACData = value; } }

    [JsonProperty("gdac")]
    public virtual byte[] GdacBytes { get { return myGDACData; } set { myGDACData = value; } }

    [JsonProperty("pll_lock")]
    public virtual int PllLock { get { return myPLLLocked; } set { myPLLLocked = value; } }

    [JsonProperty("ptat")]
    public virtual double Ptat { get { return myPTATReading; } set { myPTATReading = value; } }

    [JsonProperty("power_cycle")]
    public virtual int PowerCycle { get { return myPowerCycle; } set { myPowerCycle = value; } }

    [JsonProperty("cumulative_on_time")]
    public virtual int CumulativeOnTime { get { return myCumulativeOnTime; } set { myCumulativeOnTime = value; } }

    [JsonProperty("cumulative_watt_hours")]
    public virtual int CumulativeWattHours { get { return myCumulativeWattHours; } set { myCumulativeWattHours = value; } }

    /// <summary>
    /// Kept out of JSON, so a value set here is not written when the status is serialized and is
    /// not filled in when it is deserialized.
    /// </summary>
    [JsonIgnore]
    public virtual double TransientX { get; set; }

    [JsonIgnore]
    public virtual double TransientY { get; set; }

    public string DisplayName { get { return StringTable.Get(15859); } }

    public string DescribeAge()
    {
        // A negative span means UpdatedAt lies ahead of the current UTC time; the branch below
        // flips the sign and swaps the suffix so the same bands can be reused.
        var timeSinceTimeStamp = DateTime.UtcNow.Subtract(UpdatedAt);

        var floatingMinuteDifference = timeSinceTimeStamp.TotalMinutes;
        var suffix = StringTable.Get(15851);
        if (floatingMinuteDifference < 0)
        {
            floatingMinuteDifference = Math.Abs(floatingMinuteDifference);
            suffix = StringTable.Get(15852);
        }

        // Keys are exclusive upper bounds in minutes, held in ascending order by the SortedList,
        // and the values are lambdas so that only the chosen entry formats its string. For 100
        // minutes the first key above it is 1440, which gives the hours text with Math.Round(1.67)
        // = 2.
        var sortedList = new SortedList<double, Func<string>>()
        {
            {0.75, () => StringTable.Get(15770) },
            {1.5, () => StringTable.Get(15753) },
            {45, () => string.Format(StringTable.Get(15691), Math.Round(floatingMinuteDifference)) },
            {90, () => StringTable.Get(15800) },
            {1440, () => string.Format(StringTable.Get(15687), Math.Round(Math.Abs(timeSinceTimeStamp.TotalHours))) },
            {2880, () => StringTable.Get(15786) },
            {43200, () => string.Format(StringTable.Get(15735), Math.Floor(Math.Abs(timeSinceTimeStamp.TotalDays))) },
            {86400, () => StringTable.Get(15788) },
            {525600, () => string.Format(StringTable.Get(15724), Math.Floor(Math.Abs(timeSinceTimeStamp.TotalDays/30))) },
            {1051200, () => StringTable.Get(15710) },
            {double.MaxValue, () => string.Format(StringTable.Get(15643), Math.Floor(Math.Abs(timeSinceTimeStamp.TotalDays/365))) }
        };
        // The double.MaxValue key lets First find a match for any finite difference, and the
        // suffix chosen above is appended to whichever band text is returned.
        return sortedList.First(akp => floatingMinuteDifference < akp.Key).Value() + suffix;
    }
}
