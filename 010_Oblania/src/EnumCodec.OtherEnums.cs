# region


#endregion

public partial class EnumCodec
{
    public enum FirmwareHeaderMagicNumber : int
    {
        PrimaryMagic = 0xdeaf,
        SecondaryMagic = 0x4242,
        // Aliases of the members above, in the same order.
        NormalHeader = PrimaryMagic,
        SecureHeader = SecondaryMagic
    }
    public enum GpioMode : int
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no mode.
        /// </summary>
        Idle = 0x01,
        Connecting = 0x02,
        Connected = 0x03,
        Disconnecting = 0x04,
        // Aliases of the members above, in the same order.
        GpioInput = Idle,
        GpioOutput = Connecting,
        GpioPulldownInput = Connected,
        GpioPulldownOutput = Disconnecting
    }
    public enum I2cStressTestOperation : int
    {
        Operation1 = 0x01,
        Operation2 = 0x02,
        Operation3 = 0x03,
        // Aliases of the members above, in the same order.
        StartReadTest = Operation1,
        GetReadTestResult = Operation2,
        StartWriteTest = Operation3
    }
    public enum DistributedControllerFault : int
    {
        Mode0 = 0x00,
        Mode1 = 0x01,
        Mode2 = 0x02,
        Mode3 = 0x03,
        Mode4 = 0x04,
        Mode5 = 0x05,
        Mode6 = 0x06,
        // Aliases of the members above, in the same order.
        Ok = Mode0,
        ThermistorFail = Mode1,
        LEDFail = Mode2,
        LEDCommFail = Mode3,
        FLLFail = Mode4,
        PLLFail = Mode5,
        ThermalCutOff = Mode6
    }
    public enum ColorTuneState : int
    {
        Default = 0x00,
        // Aliases of the members above, in the same order.
        kColorTuneState_Red0 = Default
    }
    public enum TriacConfigOptions : int
    {
        /// <summary>
        /// Bit0 to Bit6 are single bits. AllChannels sets all 16 low bits, so it includes each of
        /// them. For example, Bit0 | Bit3 is 0x09, and 0x09 &amp; AllChannels is still 0x09.
        /// </summary>
        Bit0 = 0x01,
        Bit1 = 0x02,
        Bit2 = 0x04,
        Bit3 = 0x08,
        Bit4 = 0x10,
        Bit5 = 0x20,
        Bit6 = 0x40,
        AllChannels = 0xffff,
        // Aliases of the members above, in the same order.
        kTriacConfigOptions_SetPhaseMode = Bit0,
        kTriacConfigOptions_SetDimCurveId = Bit1,
        kTriacConfigOptions_SetDimCurve = Bit2,
        kTriacConfigOptions_SetBrightness = Bit3,
        kTriacConfigOptions_SetHighTrim = Bit4,
        kTriacConfigOptions_SetLowTrim = Bit5,
        kTriacConfigOptions_SetFactorySettings = Bit6,
        kTriacConfigOptions_SetAll = AllChannels
    }
    public enum EthernetType : int
    {
        Ack = 0x1235,
        Nak = 0x1234,
        Timeout = 0x1233,
        Extended = 0x88E1,
        Reserved = 0x1236,
        // Aliases of the members above, in the same order.
        kEthType_OblaniaPacket = Ack,
        kEthType_LinearFOTA = Nak,
        kEthType_LinearDiscovery = Timeout,
        kEthType_MME = Extended,
        kEthType_OblaniaRepeater = Reserved
    }
    public enum SelectButtonMask : int
    {
        /// <summary>
        /// Low covers bits 0 to 15, and Mid and High are bits 16 and 17 above it. For 0x10005, the
        /// value &amp; Low gives 5 and the value &amp; Mid is nonzero.
        /// </summary>
        Low = 0xffff,
        Mid = 0x10000,
        High = 0x20000,
        // Aliases of the members above, in the same order.
        kSelectButtonIdMask = Low,
        kSelectButtonStateMask = Mid,
        kSelectButtonLockMask = High
    }
    public enum SceneOptions : int
    {
        /// <summary>
        /// Version30 is 0x1e, which is 30 in decimal.
        /// </summary>
        Version1 = 0x01,
        Version30 = 0x0001e,
        // Aliases of the members above, in the same order.
        kSceneOptions_Fade = Version1,
        kSceneOptions_LampOptionsInverse = Version30
    }
    public enum ReservedContentId : int
    {
        Mask1 = 0xfb00,
        Mask2 = 0xfeff,
        Mask3 = 0xff00,
        Mask4 = 0xffff,
        // Aliases of the members above, in the same order.
        kReservedContentIdGroupingStart = Mask1,
        kReservedContentIdGroupingEnd = Mask2,
        kReservedContentIdStart = Mask3,
        kReservedContentIdEnd = Mask4
    }
    public enum LocalCommandType : int
    {
        Kind5 = 0x00000005,
        Kind6 = 0x00000006,
        // Aliases of the members above, in the same order.
        kLocalCommandType_NetworkForming = Kind5,
        kLocalCommandType_NetworkFormed = Kind6
    }
    public enum FadeValueOptions : int
    {
        /// <summary>
        /// Single bits; all four set together give 0x0F.
        /// </summary>
        Flag1 = 0x01,
        Flag2 = 0x02,
        Flag4 = 0x04,
        Flag8 = 0x08,
        // Aliases of the members above, in the same order.
        kFadeValueOptions_scaleWithMasterI = Flag1,
        kFadeValueOptions_scaleWithI = Flag2,
        kFadeValueOptions_scaleWithPower = Flag4,
        kFadeValueOptions_applyToOutput = Flag8
    }
    public enum CutoffAnalogType : int
    {
        Code0 = 0x00000000,
        Code1 = 0x00000001,
        Code2 = 0x00000002,
        Code3 = 0x00000003,
        // Aliases of the members above, in the same order.
        kCutoffAnalogType_Low010V = Code0,
        kCutoffAnalogType_Low024V = Code1,
        kCutoffAnalogType_High010V = Code2,
        kCutoffAnalogType_High024V = Code3
    }
    public enum BroadcastAckConfig : int
    {
        /// <summary>
        /// High is 0x3c, which is 60 in decimal.
        /// </summary>
        Low = 0x00000002,
        High = 0x0000003c,
        // Aliases of the members above, in the same order.
        MaxRetries = Low,
        TestDurationSeconds = High
    }
    public enum InnerStatus : int
    {
        Default = 0x00000001,
        // Aliases of the members above, in the same order.
        kInnerStatus_AlreadyHasContent = Default
    }
    public enum EbiDeviceType : int
    {
        First = 0x00000001,
        Second = 0x00000002,
        Third = 0x00000003,
        // Aliases of the members above, in the same order.
        kEbiDeviceType_ALamp = First,
        kEbiDeviceType_PAR = Second,
        kEbiDeviceType_D3 = Third
    }
    public enum ResponseOpcodeType : int
    {
        Off = 0x00,
        On = 0x01,
        // Aliases of the members above, in the same order.
        kResponseOpcodeType_Setup = Off,
        kResponseOpcodeType_Message = On
    }
    public enum LinearHardwareType : int
    {
        Low = 0x00,
        Medium = 0x01,
        High = 0x02,
        // Aliases of the members above, in the same order.
        kLinearHardware_KL15 = Low,
        kLinearHardware_EFM32 = Medium,
        kLinearHardware_EFM32_HighVoltage = High
    }
    public enum FaceplateType : int
    {
        Tier0 = 0x00,
        Tier1 = 0x01,
        Tier2 = 0x02,
        Tier3 = 0x03,
        // Aliases of the members above, in the same order.
        kFaceplateType_unknown = Tier0,
        kFaceplateType_scene = Tier1,
        kFaceplateType_zone = Tier2,
        kFaceplateType_theme = Tier3
    }
    public enum PeripheralBitmask : int
    {
        /// <summary>
        /// Option14 is 0x0E, the bits 0x02, 0x04 and 0x08 together, and none of those bits has its
        /// own member. Every other member is a single bit.
        /// </summary>
        Option1 = 0x01,
        Option14 = 0x0E,
        Option16 = 0x10,
        Option32 = 0x20,
        Option64 = 0x40,
        Option128 = 0x80,
        Option256 = 0x100,
        // Aliases of the members above, in the same order.
        kPeripheralBitmask_Triac_Rev0 = Option1,
        kPeripheralBitmask_10V_Rev0 = Option14,
        kPeripheralBitmask_24V_Rev0 = Option16,
        kPeripheralBitmask_Relay_Rev0 = Option32,
        kPeripheralBitmask_Keypad_Rev0 = Option64,
        kPeripheralBitmask_IndicatorLight_Rev0 = Option128,
        kPeripheralBitmask_PrimarySideK3150_Rev0 = Option256
    }
    public enum PeripheralOffset : int
    {
        /// <summary>
        /// Offsets jump from 1 to 4, so 2 and 3 have no member.
        /// </summary>
        P0 = 0x00,
        P1 = 0x01,
        P4 = 0x04,
        P5 = 0x05,
        P6 = 0x06,
        P7 = 0x07,
        P8 = 0x08,
        // Aliases of the members above, in the same order.
        kPeripheralOffset_Triac_Rev0 = P0,
        kPeripheralOffset_10V_Rev0 = P1,
        kPeripheralOffset_24V_Rev0 = P4,
        kPeripheralOffset_Relay_Rev0 = P5,
        kPeripheralOffset_Keypad_Rev0 = P6,
        kPeripheralOffset_IndicatorLight_Rev0 = P7,
        kPeripheralOffset_PrimarySideK3150_Rev0 = P8
    }
    public enum Direction : int
    {
        Forward = 0x00,
        Backward = 0x01,
        Both = 0x02
    }
    public enum ProvisioningError : int
    {
        /// <summary>
        /// Single bits. For example, a value of 0x03 holds Code1 and Code2 together.
        /// </summary>
        Code1 = 0x01,
        Code2 = 0x02,
        Code4 = 0x04,
        // Aliases of the members above, in the same order.
        kProvisioningError_None = Code1,
        kProvisioningError_Consecutive = Code2,
        kProvisioningError_NonConsecutive = Code4
    }
    public enum OtpPatchStatus : int
    {
        /// <summary>
        /// Contiguous from 0 through 18 (0x12).
        /// </summary>
        Index0 = 0x00,
        Index1 = 0x01,
        Index2 = 0x02,
        Index3 = 0x03,
        Index4 = 0x04,
        Index5 = 0x05,
        Index6 = 0x06,
        Index7 = 0x07,
        Index8 = 0x08,
        Index9 = 0x09,
        Index10 = 0x0A,
        Index11 = 0x0B,
        Index12 = 0x0C,
        Index13 = 0x0D,
        Index14 = 0x0E,
        Index15 = 0x0F,
        Index16 = 0x10,
        Index17 = 0x11,
        Index18 = 0x12,
        // Aliases of the members above, in the same order.
        kOTPPatchStatus_PatchNeeded = Index0,
        kOTPPatchStatus_ProgramOTP = Index1,
        kOTPPatchStatus_ProgramMTP = Index2,
        kOTPPatchStatus_NotPatchable = Index3,
        kOTPPatchStatus_Fail = Index4,
        kOTPPatchStatus_CriticalFail = Index5,
        kOTPPatchStatus_Success = Index6,
        kOTPPatchStatus_MTPFail = Index7,
        kOTPPatchStatus_ProgramMTP_0 = Index8,
        kOTPPatchStatus_ProgramMTP_1 = Index9,
        kOTPPatchStatus_ProgramMTP_2 = Index10,
        kOTPPatchStatus_ProgramMTP_3 = Index11,
        kOTPPatchStatus_ProgramMTP_4 = Index12,
        kOTPPatchStatus_ProgramMTP_5 = Index13,
        kOTPPatchStatus_ProgramMTP_6 = Index14,
        kOTPPatchStatus_ProgramMTP_7 = Index15,
        kOTPPatchStatus_ProgramMTP_8 = Index16,
        kOTPPatchStatus_ConditionalPatching = Index17,
        kOTPPatchStatus_ProgramOTP2 = Index18
    }
    public enum OtpPatchSite : int
    {
        /// <summary>
        /// Contiguous from 0 through 7, which fits in three bits.
        /// </summary>
        Slot0 = 0x00,
        Slot1 = 0x01,
        Slot2 = 0x02,
        Slot3 = 0x03,
        Slot4 = 0x04,
        Slot5 = 0x05,
        Slot6 = 0x06,
        Slot7 = 0x07,
        // Aliases of the members above, in the same order.
        kOTPPatchSite_Secondary_0 = Slot0,
        kOTPPatchSite_Primary = Slot1,
        kOTPPatchSite_Secondary_1 = Slot2,
        kOTPPatchSite_Secondary_2 = Slot3,
        kOTPPatchSite_Secondary_3 = Slot4,
        kOTPPatchSite_Secondary_4 = Slot5,
        kOTPPatchSite_Secondary_5 = Slot6,
        kOTPPatchSite_Done = Slot7
    }
    public enum GroupMbControlFlag : int
    {
        Default = 0x01,
        // Aliases of the members above, in the same order.
        kBelridorGroupMbControlMask = Default
    }
    public enum GroupsPerBlock : int
    {
        Eight = 0x08,
        // Aliases of the members above, in the same order.
        kGroupsPerBlock = Eight
    }
    public enum RadioLockCommand : int
    {
        Off = 0x00,
        Auto = 0x01,
        On = 0x02,
        // Aliases of the members above, in the same order.
        kRadioLockCommand_AcquireLockStage0 = Off,
        kRadioLockCommand_AcquireLockStage1 = Auto,
        kRadioLockCommand_TestLock = On
    }
    public enum VerifiedInterpanOpcode : int
    {
        Disabled = 0x00,
        Enabled = 0x01,
        // Aliases of the members above, in the same order.
        ktVerifiedInterpanOpcode_command = Disabled,
        ktVerifiedInterpanOpcode_statusResponse = Enabled
    }
}
