/*
 * Declares calls into the native SLABHIDtoUART library that write and read a device's pin
 * configuration, along with named pin indexes and single-bit pin masks for use with those calls.
 */
using System;
using System.Runtime.InteropServices;


public partial class HidUartNative
{
    #region DLL Methods
    /// <summary>
    /// The native call returns an Int32 status code. The bool argument is marshalled by default as
    /// a 4-byte Win32 BOOL.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_SetPinConfig")]
    public static extern Int32 SetPinConfig(IntPtr hidUart, byte[] pinConfig, bool useGpio0RxMode, UInt16 gpio2ClockMask,
                                          UInt16 enableSuspendOut, byte suspendActiveMode, byte txIrqActiveMode);

    /// <summary>
    /// The caller allocates pinConfig. The native side fills that array and writes each ref
    /// argument.
    /// </summary>
    [DllImport("SLABHIDtoUART.dll", EntryPoint = "HidUart_GetPinConfig")]
    public static extern Int32 GetPinConfig(IntPtr hidUart, byte[] pinConfig, ref bool useGpio0RxMode, ref UInt16 gpio2ClockMask,
                                          ref UInt16 enableSuspendOut, ref byte suspendActiveMode, ref byte txIrqActiveMode);

    /// <summary>
    /// Thirteen pin indexes, numbered 0 through 12.
    /// </summary>
    public const int PinIndex0 = 0x00;
    public const int PinIndex1 = 0x01;
    public const int PinIndex2 = 0x02;
    public const int PinIndex3 = 0x03;
    public const int PinIndex4 = 0x04;
    public const int PinIndex5 = 0x05;
    public const int PinIndex6 = 0x06;
    public const int PinIndex7 = 0x07;
    public const int PinIndex8 = 0x08;
    public const int PinIndex9 = 0x09;
    public const int PinIndex10 = 0x0A;
    public const int PinIndex11 = 0x0B;
    public const int PinIndex12 = 0x0C;

    /// <summary>
    /// Each mask sets one bit and is named by its decimal value. For example, PinMask1024 is 1
    /// &lt;&lt; 10 = 0x0400. The masks fit the UInt16 parameters, such as gpio2ClockMask.
    /// </summary>
    public const UInt16 PinMask1 = (unchecked((UInt16)(1 << 0)));
    public const UInt16 PinMask2 = (unchecked((UInt16)(1 << 1)));
    public const UInt16 PinMask4 = (unchecked((UInt16)(1 << 2)));
    public const UInt16 PinMask8 = (unchecked((UInt16)(1 << 3)));
    public const UInt16 PinMask16 = (unchecked((UInt16)(1 << 4)));
    public const UInt16 PinMask32 = (unchecked((UInt16)(1 << 5)));
    public const UInt16 PinMask64 = (unchecked((UInt16)(1 << 6)));
    public const UInt16 PinMask128 = (unchecked((UInt16)(1 << 7)));
    public const UInt16 PinMask256 = (unchecked((UInt16)(1 << 8)));
    public const UInt16 PinMask1024 = (unchecked((UInt16)(1 << 10)));
    public const UInt16 PinMask2048 = (unchecked((UInt16)(1 << 11)));
    public const UInt16 PinMask4096 = (unchecked((UInt16)(1 << 12)));
    public const UInt16 PinMask8192 = (unchecked((UInt16)(1 << 13)));
    public const UInt16 PinMask16384 = (unchecked((UInt16)(1 << 14)));
    #endregion
}
