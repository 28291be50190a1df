# region


#endregion

public partial class EnumCodec
{
    public enum FirmwareHeaderMagicNumber : int
    {
        PrimaryMagic = 0xdeaf,
        SecondaryMagic = 0x4242
    }
    public enum GpioMode : int
    {
        /// <summary>
        /// Starts at 1, so the default value 0 names no mode.
        /// </summary>
        Idle = 0x01,
        Connecting = 0x02,
        Connected = 0x03,
        Disconnecting = 0x04
    }
    public enum I2cStressTestOperation : int
    {
        Operation1 = 0x01,
        Operation2 = 0x02,
        Operation3 = 0x03
    }
    public enum DistributedControllerFault : int
    {
        Mode0 = 0x00,
        Mode1 = 0x01,
        Mode2 = 0x02,
        Mode3 = 0x03,
        Mode4 = 0x04,
        Mode5 = 0x05,
        Mode6 = 0x06
    }
    public enum ColorTuneState : int
    {
        Default = 0x00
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
        AllChannels = 0xffff
    }
    public enum EthernetType : int
    {
        Ack = 0x1235,
        Nak = 0x1234,
        Timeout = 0x1233,
        Extended = 0x88E1,
        Reserved = 0x1236
    }
    public enum SelectButtonMask : int
    {
        /// <summary>
        /// Low covers bits 0 to 15, and Mid and High are bits 16 and 17 above it. For 0x10005, the
        /// value &amp; Low gives 5 and the value &amp; Mid is nonzero.
        /// </summary>
        Low = 0xffff,
        Mid = 0x10000,
        High = 0x20000
    }
    public enum SceneOptions : int
    {
        /// <summary>
        /// Version30 is 0x1e, which is 30 in decimal.
        /// </summary>
        Version1 = 0x01,
        Version30 = 0x0001e
    }
    public enum ReservedContentId : int
    {
        Mask1 = 0xfb00,
        Mask2 = 0xfeff,
        Mask3 = 0xff00,
        Mask4 = 0xffff
    }
    public enum LocalCommandType : int
    {
        Kind5 = 0x00000005,
        Kind6 = 0x00000006
    }
    public enum FadeValueOptions : int
    {
        /// <summary>
        /// Single bits; all four set together give 0x0F.
        /// </summary>
        Flag1 = 0x01,
        Flag2 = 0x02,
        Flag4 = 0x04,
        Flag8 = 0x08
    }
    public enum CutoffAnalogType : int
    {
        Code0 = 0x00000000,
        Code1 = 0x00000001,
        Code2 = 0x00000002,
        Code3 = 0x00000003
    }
    public enum BroadcastAckConfig : int
    {
        /// <summary>
        /// High is 0x3c, which is 60 in decimal.
        /// </summary>
        Low = 0x00000002,
        High = 0x0000003c
    }
    public enum InnerStatus : int
    {
        Default = 0x00000001
    }
    public enum EbiDeviceType : int
    {
        First = 0x00000001,
        Second = 0x00000002,
        Third = 0x00000003
    }
    public enum ResponseOpcodeType : int
    {
        Off = 0x00,
        On = 0x01
    }
    public enum LinearHardwareType : int
    {
        Low = 0x00,
        Medium = 0x01,
        High = 0x02
    }
    public enum FaceplateType : int
    {
        Tier0 = 0x00,
        Tier1 = 0x01,
        Tier2 = 0x02,
        Tier3 = 0x03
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
        Option256 = 0x100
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
        P8 = 0x08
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
        Code4 = 0x04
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
        Index18 = 0x12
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
        Slot7 = 0x07
    }
    public enum GroupMbControlFlag : int
    {
        Default = 0x01
    }
    public enum GroupsPerBlock : int
    {
        Eight = 0x08
    }
    public enum RadioLockCommand : int
    {
        Off = 0x00,
        Auto = 0x01,
        On = 0x02
    }
    public enum VerifiedInterpanOpcode : int
    {
        Disabled = 0x00,
        Enabled = 0x01
    }
}
