/*
 * Pin index and pin mask constants plus P/Invoke declarations for reading and writing the bridge's
 * pin configuration through SLABHIDtoUART.dll. The indices run from 0 to 12. Every mask is a
 * single bit, and the masks can be OR-ed into one ushort with a cast back from int.
 */
using System;
using System.Runtime.InteropServices;

public class HidUartPinConfig
{
    public const int PinIndex0 = 0;
    public const int PinIndex1 = 1;
    public const int PinIndex2 = 2;
    public const int PinIndex3 = 3;
    public const int PinIndex4 = 4;
    public const int PinIndex5 = 5;
    public const int PinIndex6 = 6;
    public const int PinIndex7 = 7;
    public const int PinIndex8 = 8;
    public const int PinIndex9 = 9;
    public const int PinIndex10 = 10;
    public const int PinIndex11 = 11;
    public const int PinIndex12 = 12;

    public const ushort PinMask1 = 1;
    public const ushort PinMask2 = 2;
    public const ushort PinMask4 = 4;
    public const ushort PinMask8 = 8;
    public const ushort PinMask16 = 16;
    public const ushort PinMask32 = 32;
    public const ushort PinMask64 = 64;
    public const ushort PinMask128 = 128;
    public const ushort PinMask256 = 256;
    public const ushort PinMask1024 = 1024;
    public const ushort PinMask2048 = 2048;
    public const ushort PinMask4096 = 4096;
    public const ushort PinMask8192 = 8192;
    public const ushort PinMask16384 = 16384;

    /// <summary>
    /// pinConfig is passed as a pinned byte array and must be sized by the caller for the native
    /// layout. The result is an int status.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetPinConfig")]
    public static extern int HidUart_SetPinConfig(IntPtr device, byte[] pinConfig, bool useSuspendValues, ushort suspendValue, ushort suspendMode, byte rs485Level, byte clockDivider);

    /// <summary>
    /// The native side writes into the caller's pinConfig array and fills the remaining settings
    /// through the ref parameters.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetPinConfig")]
    public static extern int HidUart_GetPinConfig(IntPtr device, byte[] pinConfig, ref bool useSuspendValues, ref ushort suspendValue, ref ushort suspendMode, ref byte rs485Level, ref byte clockDivider);
}
