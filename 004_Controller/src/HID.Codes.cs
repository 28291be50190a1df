public partial class HID
{
    /// <summary>
    /// Status codes returned by the HID functions. The transport treats StatusOk as success and any
    /// other value as failure, except that its receive loop handles ReadTimedOut separately.
    /// </summary>
    public const byte StatusOk = 0x00;
    public const byte StatusBusy = 0x01;
    public const byte StatusError = 0x02;
    public const byte StatusInvalidArg = 0x03;
    public const byte StatusNotSupported = 0x04;
    public const byte StatusTimeout = 0x05;
    /// <summary>
    /// Read result codes continue the status numbering from 0x10. The receive loop branches only on
    /// StatusOk and ReadTimedOut and stops on any other result.
    /// </summary>
    public const byte ReadFlagA = 0x10;
    public const byte ReadFlagB = 0x11;
    /// <summary>
    /// ReadTimedOut (18) is the read result the transport's receive loop logs as a timeout.
    /// </summary>
    public const byte ReadTimedOut = 0x12;
    public const byte ReadFlagD = 0x13;
    public const byte ReadFlagE = 0x14;
    public const byte ReadFlagF = 0x15;
    public const byte ReadFlagG = 0x16;
    public const byte InvalidHandle = 0xFF;

    /// <summary>
    /// Parity codes start at 0x01, and ParityMaxValue is one above the last code, ParitySpace.
    /// </summary>
    public const byte ParityNone = 0x01;
    public const byte ParityEven = 0x02;
    public const byte ParityOdd = 0x03;
    public const byte ParityMark = 0x04;
    public const byte ParitySpace = 0x05;
    public const byte ParityMaxValue = 0x06;

    public const int MaxBufferSize = 260;

    public const byte StopBitsOne = 0x01;
    public const byte StopBitsTwo = 0x02;

    public const byte FlowNone = 0x00;
    public const byte FlowRtsCts = 0x01;

    public const byte LatchNone = 0x00;
    public const byte LatchRtsOn = 0x01;
    public const byte LatchCtsOn = 0x02;
    public const byte LatchBoth = 0x03;

    /// <summary>
    /// Data-bit values are codes, not counts: five bits is 0x00 and eight bits is 0x03, which is
    /// what HidUartTransport.Open passes to SetUartConfig.
    /// </summary>
    public const byte DataBitsFive = 0x00;
    public const byte DataBitsSix = 0x01;
    public const byte DataBitsSeven = 0x02;
    public const byte DataBitsEight = 0x03;
    public const byte DataBitsNine = 0x04;

    public const byte ModeNone = 0x00;
    public const byte ModeDefault = 0x01;

    public const byte OpenModeNormal = 0x00;
    public const byte OpenModeExclusive = 0x01;

    public const int ReadTimeoutOne = 1;
    public const int ReadBufferLimit = 32768;
    public const int WriteTimeoutOne = 1;
    public const int WriteBufferLimit = 4096;

    public const byte LineFeedCode = 0x0A;
    public const byte ReturnCode = 0x0E;

    /// <summary>
    /// Pin flags are single-bit ushort masks on bits 0 to 3 and 8 to 15, so any set of them can be
    /// OR-ed into one 16-bit value without overlap; for example, PinFlagA | PinFlagE is 0x0101.
    /// </summary>
    public const ushort PinFlagA = (ushort)1;
    public const ushort PinFlagB = (ushort)2;
    public const ushort PinFlagC = (ushort)4;
    public const ushort PinFlagD = (ushort)8;
    public const ushort PinFlagE = (ushort)256;
    public const ushort PinFlagF = (ushort)512;
    public const ushort PinFlagG = (ushort)1024;
    public const ushort PinFlagH = (ushort)2048;
    public const ushort PinFlagI = (ushort)4096;
    public const ushort PinFlagJ = (ushort)8192;
    public const ushort PinFlagK = (ushort)16384;
    public const ushort PinFlagL = (ushort)32768;

    public const int EnableOne = 1;
    public const int EnableZero = 0;

    /// <summary>
    /// MaxReportLength is 0xFA, that is 250.
    /// </summary>
    public const byte MaxReportLength = 0xFA;

    public const byte ConfigNone = 0x00;
    public const byte ConfigOne = 0x01;
    public const byte ConfigTwo = 0x02;

    /// <summary>
    /// Event and modem flags are also single-bit masks, on bits 0 to 3 and 0 to 5 of a byte
    /// respectively.
    /// </summary>
    public const byte EventFlagA = 0x01;
    public const byte EventFlagB = 0x02;
    public const byte EventFlagC = 0x04;
    public const byte EventFlagD = 0x08;

    public const byte ModemFlagA = 0x01;
    public const byte ModemFlagB = 0x02;
    public const byte ModemFlagC = 0x04;
    public const byte ModemFlagD = 0x08;
    public const byte ModemFlagE = 0x10;
    public const byte ModemFlagF = 0x20;

    public const int LockNone = 0;
    public const int LockOne = 1;
    /// <summary>
    /// LockMaxIndex and LockLimit share the value 62, and LockHalfLimit is 30.
    /// </summary>
    public const int LockMaxIndex = 62;
    public const int LockLimit = 62;
    public const int LockHalfLimit = 30;

    public const byte UsbPowerNone = 0x00;
    public const byte UsbPowerSelf = 0x01;
    public const byte UsbPowerBus = 0x02;
    public const byte UsbPowerMax = 0x03;
    public const byte UsbPowerOther = 0x04;

    public const int PartZero = 0;
    public const int PartOne = 1;

    public const int SuspendZero = 0;
    public const int SuspendOne = 1;

    public const byte BreakOff = 0x00;
    public const byte BreakOn = 0x01;
}
