// The enums that EnumCodec's Read/Write/Size/Name functions take. Each one's members are the ones
// its Name function lists, in that order, and
// numbered from 0 unless that function's notes say they are single bits. The width on the wire is the
// reader's (one, two or four bytes), whatever the enum's underlying type.
public partial class EnumCodec
{
    public enum ChannelMode { FlagOne, FlagTwo, FlagThree, FlagFour }

    public enum ClusterCommand { ReportNone, ReportFirst, ReportSecond, ReportThird, ReportFourth, ReportFifth, ReportSixth }

    public enum ColorTuneMode { ZoneOff, ZoneLow, ZoneMid, ZoneHigh, ZoneFull, ZoneBoost, ZoneLocked }

    public enum ConnectionState { MatchNone, MatchPartial, MatchFull }

    /// <summary>One bit a feature; AllFeatures sets all seven.</summary>
    public enum ControllerOption
    {
        Feature1 = 1, Feature2 = 2, Feature4 = 4, Feature8 = 8, Feature16 = 16, Feature32 = 32, Feature64 = 64,
        AllFeatures = Feature1 | Feature2 | Feature4 | Feature8 | Feature16 | Feature32 | Feature64
    }

    public enum DeviceSetting { Bank0, Bank1, Bank2, Bank3, Bank4, Bank5, Bank6, Bank7 }

    public enum DeviceStatus { LowerBound, ExtendedBound, UpperBound }

    public enum DeviceStatusCode { OptionA, OptionB, OptionC, OptionD, OptionE, OptionF, OptionG }

    public enum DiagnosticMode { LevelZero, LevelOne, LevelTwo }

    public enum DimmingMode { CodeA, CodeB, CodeC, CodeD, CodeE }

    public enum ErrorCode
    {
        Slot0, Slot1, Slot2, Slot3, Slot4, Slot5, Slot6, Slot7, Slot8, Slot9,
        Slot10, Slot11, Slot12, Slot13, Slot14, Slot15, Slot16, Slot17, Slot18
    }

    public enum ExtendedOpcode { Low, Medium, High }

    public enum FaderMode { Primary, Extended }

    public enum FlagOption { Active }

    public enum KeypadCommand { PhaseZero, PhaseOne, PhaseTwo, PhaseThree }

    public enum LinkState { FirstCounter, SecondCounter }

    /// <summary>Read and written as a raw byte; no value is named.</summary>
    public enum ReportFormat { }

    public enum ScanMode { RequestFirst, RequestSecond, RequestThird }

    public enum ShortStatusCode { OnlyOption }

    /// <summary>Single bits, which a show may OR together.</summary>
    public enum ShowFlag { ResultFirst = 1, ResultSecond = 2, ResultThird = 4 }

    public enum SmallModeSetting { StageOne, StageTwo, StageThree }

    public enum TestMode { Override }

    public enum ToggleState { Off, On }

    public enum TriggerMode { LowRangeStart, LowRangeEnd, HighRangeStart, HighRangeEnd }

    public enum TwoByteCode { PrimaryMarker, SecondaryMarker }

    public enum MomentaryMode { Channel0, Channel1, Channel2, Channel3 }

    public enum FlashBlockStatus { kFlashBlockStatus_SpaceCleared, kFlashBlockStatus_SpaceWritten, kFlashBlockStatus_SpaceStatusUnknown }

    public enum ExtendedStatusCode { SensorA, SensorB, SensorC, SensorD }

    public enum InterpanEvent { AckNone, AckYes }
}
