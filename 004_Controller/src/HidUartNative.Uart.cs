/*
 * P/Invoke declarations for the SLABHIDtoUART.dll HID-to-UART library, together with a block of
 * named numeric constants. Every import returns an int status, and HidCommandChannel treats 0 as
 * success. Functions that take an IntPtr work on a handle filled in by HidUart_Open, and that
 * handle must not be used after HidUart_Close. The GetNumDevices, GetString, GetIndexedString and
 * GetAttributes forms instead name a device by its enumeration index plus vendor and product ID.
 * The class is partial, so other declarations for it can sit in other files.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public partial class HidUartNative
{
    /// <summary>
    /// Public compile-time constants whose names do not tell them apart, so callers choose them by
    /// value. Values repeat across the block (1 appears many times), so two equal constants are not
    /// thereby interchangeable.
    /// </summary>
    public const byte HidUartOption01 = 0;
    public const byte HidUartOption02 = 1;
    public const byte HidUartOption03 = 2;
    public const byte HidUartOption04 = 3;
    public const byte HidUartOption05 = 4;
    public const byte HidUartOption06 = 5;
    public const byte HidUartOption07 = 16;
    public const byte HidUartOption08 = 17;
    public const byte HidUartOption09 = 18;
    public const byte HidUartOption10 = 19;
    public const byte HidUartOption11 = 20;
    public const byte HidUartOption12 = 21;
    public const byte HidUartOption13 = 22;
    public const byte HidUartOption14 = 255;
    public const byte HidUartOption15 = 1;
    public const byte HidUartOption16 = 2;
    public const byte HidUartOption17 = 3;
    public const byte HidUartOption18 = 4;
    public const byte HidUartOption19 = 5;
    public const byte HidUartOption20 = 6;
    public const int HidUartOption21 = 260;
    public const byte HidUartOption22 = 1;
    public const byte HidUartOption23 = 2;
    public const byte HidUartOption24 = 0;
    public const byte HidUartOption25 = 1;
    public const byte HidUartOption26 = 0;
    public const byte HidUartOption27 = 1;
    public const byte HidUartOption28 = 2;
    public const byte HidUartOption29 = 3;
    public const byte HidUartOption30 = 0;
    public const byte HidUartOption31 = 1;
    public const byte HidUartOption32 = 2;
    public const byte HidUartOption33 = 3;
    public const byte HidUartOption34 = 4;
    public const byte HidUartOption35 = 0;
    public const byte HidUartOption36 = 1;
    public const byte HidUartOption37 = 0;
    public const byte HidUartOption38 = 1;
    public const int HidUartOption39 = 1;
    public const int HidUartOption40 = 32768;
    public const int HidUartOption41 = 1;
    public const int HidUartOption42 = 4096;
    public const byte HidUartOption43 = 10;
    public const byte HidUartOption44 = 14;
    /// <summary>
    /// Each of these ushort values is a single bit, so they can be combined with |. In C#, ushort |
    /// ushort gives an int, which needs a (ushort) cast before it is passed to a ushort parameter.
    /// </summary>
    public const ushort HidUartOption45 = 1;
    public const ushort HidUartOption46 = 2;
    public const ushort HidUartOption47 = 4;
    public const ushort HidUartOption48 = 8;
    public const ushort HidUartOption49 = 256;
    public const ushort HidUartOption50 = 512;
    public const ushort HidUartOption51 = 1024;
    public const ushort HidUartOption52 = 2048;
    public const ushort HidUartOption53 = 4096;
    public const ushort HidUartOption54 = 8192;
    public const ushort HidUartOption55 = 16384;
    public const ushort HidUartOption56 = 32768;
    public const int HidUartOption57 = 1;
    public const int HidUartOption58 = 0;
    public const byte HidUartOption59 = 250;
    public const byte HidUartOption60 = 0;
    public const byte HidUartOption61 = 1;
    public const byte HidUartOption62 = 2;
    /// <summary>
    /// Single-bit byte values, 1 through 8, which can be OR-ed together.
    /// </summary>
    public const byte HidUartOption63 = 1;
    public const byte HidUartOption64 = 2;
    public const byte HidUartOption65 = 4;
    public const byte HidUartOption66 = 8;
    /// <summary>
    /// Single-bit byte values, 1 through 32. Combining them with | gives an int, which needs a
    /// (byte) cast.
    /// </summary>
    public const byte HidUartOption67 = 1;
    public const byte HidUartOption68 = 2;
    public const byte HidUartOption69 = 4;
    public const byte HidUartOption70 = 8;
    public const byte HidUartOption71 = 16;
    public const byte HidUartOption72 = 32;
    public const int HidUartOption73 = 0;
    public const int HidUartOption74 = 1;
    public const int HidUartOption75 = 62;
    public const int HidUartOption76 = 62;
    public const int HidUartOption77 = 30;
    public const byte HidUartOption78 = 0;
    public const byte HidUartOption79 = 1;
    public const byte HidUartOption80 = 2;
    public const byte HidUartOption81 = 3;
    public const byte HidUartOption82 = 4;
    public const int HidUartOption83 = 0;
    public const int HidUartOption84 = 1;
    public const int HidUartOption85 = 0;
    public const int HidUartOption86 = 1;
    public const byte HidUartOption87 = 0;
    public const byte HidUartOption88 = 1;

    /// <summary>
    /// No CallingConvention or SetLastError is given, so the platform default convention applies
    /// and the returned status is the only error report. The native side writes the device count
    /// for the given vendor and product ID into numDevices.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetNumDevices")]
    public static extern int HidUart_GetNumDevices(ref uint numDevices, ushort vendorId, ushort productId);

    /// <summary>
    /// A StringBuilder is marshalled as a writable buffer sized by its Capacity, which the caller
    /// must set large enough first. The default CharSet is Ansi.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetString")]
    public static extern int HidUart_GetString(uint deviceNumber, ushort vendorId, ushort productId, StringBuilder deviceString, uint options);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetOpenedString")]
    public static extern int HidUart_GetOpenedString(IntPtr device, StringBuilder deviceString, uint options);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetIndexedString")]
    public static extern int HidUart_GetIndexedString(uint deviceNumber, ushort vendorId, ushort productId, uint stringIndex, StringBuilder deviceString);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetOpenedIndexedString")]
    public static extern int HidUart_GetOpenedIndexedString(IntPtr device, uint stringIndex, StringBuilder deviceString);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetAttributes")]
    public static extern int HidUart_GetAttributes(uint deviceNumber, ushort vendorId, ushort productId, ref ushort deviceVendorId, ref ushort deviceProductId, ref ushort deviceReleaseNumber);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetOpenedAttributes")]
    public static extern int HidUart_GetOpenedAttributes(IntPtr device, ref ushort deviceVendorId, ref ushort deviceProductId, ref ushort deviceReleaseNumber);

    /// <summary>
    /// The native side writes the opened handle into device. deviceNumber is an enumeration index,
    /// and HidCommandChannel tries indices one by one until one opens.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Open")]
    public static extern int HidUart_Open(ref IntPtr device, uint deviceNumber, ushort vendorId, ushort productId);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Close")]
    public static extern int HidUart_Close(IntPtr device);

    /// <summary>
    /// With default marshalling, a ref bool is passed as a 4-byte Win32 BOOL.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_IsOpened")]
    public static extern int HidUart_IsOpened(IntPtr device, ref bool opened);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetUartEnable")]
    public static extern int HidUart_SetUartEnable(IntPtr device, bool enable);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUartEnable")]
    public static extern int HidUart_GetUartEnable(IntPtr device, ref bool enable);

    /// <summary>
    /// The managed array is pinned for the call, so native writes land in it directly. It must hold
    /// at least numBytesToRead bytes, and numBytesRead can come back smaller.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Read")]
    public static extern int HidUart_Read(IntPtr device, byte[] buffer, uint numBytesToRead, ref uint numBytesRead);

    /// <summary>
    /// numBytesWritten can differ from the requested count, so HidCommandChannel checks it along
    /// with the status.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Write")]
    public static extern int HidUart_Write(IntPtr device, byte[] buffer, uint numBytesToWrite, ref uint numBytesWritten);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_FlushBuffers")]
    public static extern int HidUart_FlushBuffers(IntPtr device, bool flushTransmit, bool flushReceive);

    /// <summary>
    /// HidCommandChannel calls this after every read-loop pass and after a read timeout.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_CancelIo")]
    public static extern int HidUart_CancelIo(IntPtr device);

    /// <summary>
    /// Timeouts are in milliseconds. HidCommandChannel sets the read timeout to uint.MaxValue in
    /// Open and to 0 in Close to release its read loop.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetTimeouts")]
    public static extern int HidUart_SetTimeouts(IntPtr device, uint readTimeout, uint writeTimeout);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetTimeouts")]
    public static extern int HidUart_GetTimeouts(IntPtr device, ref uint readTimeout, ref uint writeTimeout);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUartStatus")]
    public static extern int HidUart_GetUartStatus(IntPtr device, ref ushort transmitFifoSize, ref ushort receiveFifoSize, ref byte errorStatus, ref byte lineBreakStatus);

    /// <summary>
    /// The settings are plain bytes, not enums, so nothing checks the codes at compile time.
    /// HidCommandChannel passes 3, 0, 0, 0 after the baud rate.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetUartConfig")]
    public static extern int HidUart_SetUartConfig(IntPtr device, uint baudRate, byte dataBits, byte parity, byte stopBits, byte flowControl);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUartConfig")]
    public static extern int HidUart_GetUartConfig(IntPtr device, ref uint baudRate, ref byte dataBits, ref byte parity, ref byte stopBits, ref byte flowControl);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_StartBreak")]
    public static extern int HidUart_StartBreak(IntPtr device, byte duration);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_StopBreak")]
    public static extern int HidUart_StopBreak(IntPtr device);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Reset")]
    public static extern int HidUart_Reset(IntPtr device);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_ReadLatch")]
    public static extern int HidUart_ReadLatch(IntPtr device, ref ushort latchValue);

    /// <summary>
    /// latchMask is passed with the value to select which latch bits the call affects.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_WriteLatch")]
    public static extern int HidUart_WriteLatch(IntPtr device, ushort latchValue, ushort latchMask);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetPartNumber")]
    public static extern int HidUart_GetPartNumber(IntPtr device, ref byte partNumber, ref byte version);

    /// <summary>
    /// Needs no handle. The version numbers come back through the ref parameters.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetLibraryVersion")]
    public static extern int HidUart_GetLibraryVersion(ref byte major, ref byte minor, ref bool release);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetHidLibraryVersion")]
    public static extern int HidUart_GetHidLibraryVersion(ref byte major, ref byte minor, ref bool release);

    /// <summary>
    /// The 16-byte Guid struct is filled in place through the ref parameter.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetHidGuid")]
    public static extern int HidUart_GetHidGuid(ref Guid guid);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetLock")]
    public static extern int HidUart_SetLock(IntPtr device, ushort lockValue);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetLock")]
    public static extern int HidUart_GetLock(IntPtr device, ref ushort lockValue);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetUsbConfig")]
    public static extern int HidUart_SetUsbConfig(IntPtr device, ushort vendorId, ushort productId, byte power, byte powerMode, ushort releaseVersion, byte flushBuffers, byte mask);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUsbConfig")]
    public static extern int HidUart_GetUsbConfig(IntPtr device, ref ushort vendorId, ref ushort productId, ref byte power, ref byte powerMode, ref ushort releaseVersion, ref byte flushBuffers);

    /// <summary>
    /// The string is marshalled as Ansi, and the length byte is passed separately rather than taken
    /// from the string, so the caller keeps the two consistent.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetManufacturingString")]
    public static extern int HidUart_SetManufacturingString(IntPtr device, string manufacturingString, byte length);

    /// <summary>
    /// The caller sizes the StringBuilder's Capacity beforehand. The length comes back through the
    /// ref byte.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetManufacturingString")]
    public static extern int HidUart_GetManufacturingString(IntPtr device, StringBuilder manufacturingString, ref byte length);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetProductString")]
    public static extern int HidUart_SetProductString(IntPtr device, string productString, byte length);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetProductString")]
    public static extern int HidUart_GetProductString(IntPtr device, StringBuilder productString, ref byte length);

    /// <summary>
    /// As with the other string setters, the length argument is given by the caller, not computed
    /// from serialString.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetSerialString")]
    public static extern int HidUart_SetSerialString(IntPtr device, string serialString, byte length);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetSerialString")]
    public static extern int HidUart_GetSerialString(IntPtr device, StringBuilder serialString, ref byte length);
}
