/*
 * Binds exports of the native SLABHIDtoUART.dll to static methods of HID. Each method is named
 * after its HidUart_ entry point without the prefix, and each returns the native status as an int
 * that callers compare against the codes in the other part of the class. A device is found by
 * index among those matching a vendor and product ID. Open writes a handle into its ref argument,
 * and the handle-based calls use that handle until Close. ref parameters receive output values,
 * and StringBuilder parameters are buffers the native side fills. No CharSet is set, so string and
 * StringBuilder arguments use the default ANSI marshaling.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

public partial class HID
{
    /// <summary>
    /// Writes the number of devices matching vid and pid into numDevices. The transport calls it
    /// before Open and stops when the count is zero.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetNumDevices")]
    public static extern int GetNumDevices(ref uint numDevices, ushort vid, ushort pid);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetString")]
    public static extern int GetString(uint deviceNum, ushort vid, ushort pid, StringBuilder deviceString, uint options);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetOpenedString")]
    public static extern int GetOpenedString(IntPtr device, StringBuilder deviceString, uint options);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetIndexedString")]
    public static extern int GetIndexedString(uint deviceNum, ushort vid, ushort pid, uint stringIndex, StringBuilder deviceString);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetOpenedIndexedString")]
    public static extern int GetOpenedIndexedString(IntPtr device, uint stringIndex, StringBuilder deviceString);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetAttributes")]
    public static extern int GetAttributes(uint deviceNum, ushort vid, ushort pid, ref ushort deviceVid, ref ushort devicePid, ref ushort deviceReleaseNumber);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetOpenedAttributes")]
    public static extern int GetOpenedAttributes(IntPtr device, ref ushort deviceVid, ref ushort devicePid, ref ushort deviceReleaseNumber);

    /// <summary>
    /// On success the device handle is written into device. deviceNum is an index among matching
    /// devices, and the transport either uses a given index or tries 0 upwards until this returns
    /// StatusOk.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Open")]
    public static extern int Open(ref IntPtr device, uint deviceNum, ushort vid, ushort pid);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Close")]
    public static extern int Close(IntPtr device);

    /// <summary>
    /// Plain bool parameters, here and in SetUartEnable and the version calls, marshal as the
    /// default 4-byte Win32 BOOL.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_IsOpened")]
    public static extern int IsOpened(IntPtr device, ref bool isOpened);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetUartEnable")]
    public static extern int SetUartEnable(IntPtr device, bool enable);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUartEnable")]
    public static extern int GetUartEnable(IntPtr device, ref bool enable);

    /// <summary>
    /// numBytesRead receives the count the native side reports as read. The transport reads a
    /// 4-byte header and then payload bytes one at a time.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Read")]
    public static extern int Read(IntPtr device, byte[] buffer, uint numBytesToRead, ref uint numBytesRead);

    /// <summary>
    /// numBytesWritten receives the count sent. The transport logs an error when it differs from
    /// numBytesToWrite or when the status is not StatusOk.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Write")]
    public static extern int Write(IntPtr device, byte[] buffer, uint numBytesToWrite, ref uint numBytesWritten);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_FlushBuffers")]
    public static extern int FlushBuffers(IntPtr device, bool flushTransmit, bool flushReceive);

    /// <summary>
    /// The transport's receive loop calls this after every pass and again after a read timeout.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_CancelIo")]
    public static extern int CancelIo(IntPtr device);

    /// <summary>
    /// The transport sets the read timeout to uint.MaxValue when opening and to 0 when closing,
    /// keeping the write timeout at 1000 both times.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetTimeouts")]
    public static extern int SetTimeouts(IntPtr device, uint readTimeout, uint writeTimeout);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetTimeouts")]
    public static extern int GetTimeouts(IntPtr device, ref uint readTimeout, ref uint writeTimeout);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUartStatus")]
    public static extern int GetUartStatus(IntPtr device, ref ushort TransmitFifoSize, ref ushort ReceiveFifoSize, ref byte ErrorStatus, ref byte BreakStatus);

    /// <summary>
    /// dataBits is passed as a code; the transport gives HID.DataBitsEight, which is 0x03, for
    /// eight data bits.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetUartConfig")]
    public static extern int SetUartConfig(IntPtr device, uint baud, byte dataBits, byte parity, byte stopBits, byte flowControl);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUartConfig")]
    public static extern int GetUartConfig(IntPtr device, ref uint baud, ref byte dataBits, ref byte parity, ref byte stopBits, ref byte flowControl);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_StartBreak")]
    public static extern int StartBreak(IntPtr device, byte duration);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_StopBreak")]
    public static extern int StopBreak(IntPtr device);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_Reset")]
    public static extern int Reset(IntPtr device);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_ReadLatch")]
    public static extern int ReadLatch(IntPtr device, ref ushort latchValue);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_WriteLatch")]
    public static extern int WriteLatch(IntPtr device, ushort latchValue, ushort latchMask);


    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetPartNumber")]
    public static extern int GetPartNumber(IntPtr device, ref byte partNumber, ref byte version);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetLibraryVersion")]
    public static extern int GetLibraryVersion(ref byte major, ref byte minor, ref bool release);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetHidLibraryVersion")]
    public static extern int GetHidLibraryVersion(ref byte major, ref byte minor, ref bool release);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetHidGuid")]
    public static extern int GetHidGuid(ref Guid hidGuid);


    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetLock")]
    public static extern int SetLock(IntPtr device, ushort lock_map_value);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetLock")]
    public static extern int GetLock(IntPtr device, ref ushort lock_map_value);


    /// <summary>
    /// Unlike GetUsbConfig, the setter takes an extra mask byte after the fields the two share.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetUsbConfig")]
    public static extern int SetUsbConfig(IntPtr device, ushort vid, ushort pid, byte power, byte power_mode, ushort release_version, byte flush_buffers, byte mask);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetUsbConfig")]
    public static extern int GetUsbConfig(IntPtr device, ref ushort vid, ref ushort pid, ref byte power, ref byte power_mode, ref ushort release_version, ref byte flush_buffers);

    /// <summary>
    /// num_characters is a byte, so one call can pass a length of at most 255; the Get counterparts
    /// return the length through a ref byte.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetManufacturingString")]
    public static extern int SetManufacturingString(IntPtr device, string manufacturing_string, byte num_characters);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetManufacturingString")]
    public static extern int GetManufacturingString(IntPtr device, StringBuilder manufacturing_string, ref byte num_characters);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetProductString")]
    public static extern int SetProductString(IntPtr device, string product_string, byte num_characters);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetProductString")]
    public static extern int GetProductString(IntPtr device, StringBuilder product_string, ref byte num_characters);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetSerialString")]
    public static extern int SetSerialString(IntPtr device, string serial_string, byte num_characters);

    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetSerialString")]
    public static extern int GetSerialString(IntPtr device, StringBuilder serial_string, ref byte num_characters);
}
