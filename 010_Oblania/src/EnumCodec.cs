 /*
  * Converts enumerated protocol values to and from bytes and gives display text for them, for code
  * that builds or parses frames. Each Read method takes a source array and a start index, builds
  * an unsigned value most significant byte first, casts it to the enum and returns the index just
  * past what it read. Each Write method does the reverse and returns the next free index, so a
  * caller can chain calls by passing each returned index into the next call. The Length methods
  * give a fixed byte width for each enum type, and the Describe methods map values to text,
  * returning "Unknown Value" for anything unmatched.
  */
 using System;
 using System.Collections;
 using System.Collections.Generic;

    public partial class EnumCodec
    {

        /// <summary>
        /// Public frame-size constant of 60, kept next to the codec methods so callers can refer to
        /// it as EnumCodec.MaxFrameLength.
        /// </summary>
        public const int MaxFrameLength = 60;

        /// <summary>
        /// Decodes one byte at srcData[idx] into a SetLampStateOptions and returns idx+1 as the
        /// position of the next field; an idx outside the array makes the indexer throw
        /// IndexOutOfRangeException before anything is assigned.
        /// </summary>
        public static int ReadLampStateOptions(byte[] srcData, int idx, out EnumCodec.SetLampStateOptions value) {
            // Starts from zero and shifts left by 8 before OR-ing in each byte, the same pattern
            // the two-byte reader uses; with one byte the shift of zero has no effect and buf
            // simply holds 0 to 255.
            uint buf = 0;
            buf = (buf << 8) | srcData[idx];
            // The cast does not check that the byte matches a named member, so any byte from 0 to
            // 255 yields a value, and unmatched ones show as "Unknown Value" when passed to
            // DescribeLampStateOptions.
            value = (SetLampStateOptions)buf;
            return idx+1;
        }

        /// <summary>
        /// Encodes a SetLampStateOptions as a single byte at dstData[idx] and returns idx+1,
        /// keeping the byte width equal to what GetLampStateOptionsLength reports.
        /// </summary>
        public static int WriteLampStateOptions(byte[] dstData, int idx, EnumCodec.SetLampStateOptions value) {
            uint buf = (uint)value;
            // Keeps only the low 8 bits, so a value of 0x1234 would be stored as 0x34; values that
            // fit in one byte round-trip exactly through ReadLampStateOptions.
            dstData[idx] = (byte)((buf >> 0) & 0xff);
            return idx+1;
        }

        /// <summary>
        /// Returns the fixed width of 1 byte regardless of the argument, which is only there so
        /// every Length method has the same shape.
        /// </summary>
        public static int GetLampStateOptionsLength(EnumCodec.SetLampStateOptions foo) {
            return 1;
        }

        /// <summary>
        /// Maps each named lamp-state option to an upper-case label; a value built from a byte with
        /// no matching member falls through to the default.
        /// </summary>
        public static string DescribeLampStateOptions(EnumCodec.SetLampStateOptions foo) {
            switch(foo) {
                case EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetChromaticity: return "SET_CHROMATICITY";
                case EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetBrightness: return "SET_BRIGHTNESS";
                case EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetWhiteLevel: return "SET_WHITE_LEVEL";
                case EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetOnOff: return "SET_ON_OFF";
                case EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetAll: return "SET_ALL";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width in bytes of an OtpMtpStatus field: a constant 1 that ignores its argument.
        /// </summary>
        public static int GetOtpMtpStatusLength(EnumCodec.OtpMtpStatus foo) {
            return 1;
        }

        /// <summary>
        /// Maps the six named OtpMtpStatus values to readable text; any other value, including one
        /// cast from an unmatched byte, returns "Unknown Value".
        /// </summary>
        public static string DescribeOtpMtpStatus(EnumCodec.OtpMtpStatus foo) {
            switch(foo) {
                case EnumCodec.OtpMtpStatus.tK3150OTPMTPStatus_Success: return "Success";
                case EnumCodec.OtpMtpStatus.tK3150OTPMTPStatus_XferInProgress: return "Transfer in Progress";
                case EnumCodec.OtpMtpStatus.tK3150OTPMTPStatus_InternalError: return "Internal Error";
                case EnumCodec.OtpMtpStatus.tK3150OTPMTPStatus_DataLengthError: return "Data Lenght Error";
                case EnumCodec.OtpMtpStatus.tK3150OTPMTPStatus_AddressError: return "Address Error";
                case EnumCodec.OtpMtpStatus.tK3150OTPMTPStatus_OTPWriteError: return "OTP Write Error";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a VbSetpointTokenStatus field: a constant 1 byte.
        /// </summary>
        public static int GetVbSetpointTokenStatusLength(EnumCodec.VbSetpointTokenStatus foo) {
            return 1;
        }

        /// <summary>
        /// Only the Success and Fail members have text; every other value returns "Unknown Value".
        /// </summary>
        public static string DescribeVbSetpointTokenStatus(EnumCodec.VbSetpointTokenStatus foo) {
            switch(foo) {
                case EnumCodec.VbSetpointTokenStatus.tEmberVbTokenStatus_Success: return "Success";
                case EnumCodec.VbSetpointTokenStatus.tEmberVbTokenStatus_Fail: return "Fail";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of an AcdcWatthourStatus field: a constant 1 byte.
        /// </summary>
        public static int GetAcdcWatthourStatusLength(EnumCodec.AcdcWatthourStatus foo) {
            return 1;
        }

        /// <summary>
        /// Reports Success or Fail, and "Unknown Value" for anything else.
        /// </summary>
        public static string DescribeAcdcWatthourStatus(EnumCodec.AcdcWatthourStatus foo) {
            switch(foo) {
                case EnumCodec.AcdcWatthourStatus.tEmberACDCWattHour_Success: return "Success";
                case EnumCodec.AcdcWatthourStatus.tEmberACDCWattHour_Fail: return "Fail";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of an AcdcLifetimecountStatus field: a constant 1 byte.
        /// </summary>
        public static int GetAcdcLifetimecountStatusLength(EnumCodec.AcdcLifetimecountStatus foo) {
            return 1;
        }

        /// <summary>
        /// Reports Success or Fail, and "Unknown Value" for anything else.
        /// </summary>
        public static string DescribeAcdcLifetimecountStatus(EnumCodec.AcdcLifetimecountStatus foo) {
            switch(foo) {
                case EnumCodec.AcdcLifetimecountStatus.tEmberACDCLifetimeCount_Success: return "Success";
                case EnumCodec.AcdcLifetimecountStatus.tEmberACDCLifetimeCount_Fail: return "Fail";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a LoggingAddressSetStatus field: a constant 1 byte.
        /// </summary>
        public static int GetLoggingAddressSetStatusLength(EnumCodec.LoggingAddressSetStatus foo) {
            return 1;
        }

        /// <summary>
        /// Reports Success or Fail, and "Unknown Value" for anything else.
        /// </summary>
        public static string DescribeLoggingAddressSetStatus(EnumCodec.LoggingAddressSetStatus foo) {
            switch(foo) {
                case EnumCodec.LoggingAddressSetStatus.tEmberLoggingAddressSet_Success: return "Success";
                case EnumCodec.LoggingAddressSetStatus.tEmberLoggingAddressSet_Fail: return "Fail";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Decodes a two-byte big-endian TwoByteCode starting at idx and returns idx+2; both idx
        /// and idx+1 must lie inside srcData, or the indexer throws.
        /// </summary>
        public static int ReadTwoByteCode(byte[] srcData, int idx, out EnumCodec.TwoByteCode value) {
            uint buf = 0;
            buf = (buf << 8) | srcData[idx];
            // The first byte was shifted up by 8, so bytes 0x12 then 0x34 give buf = 0x1234, with
            // the first byte as the high-order part.
            buf = (buf << 8) | srcData[idx+1];
            // As with the one-byte readers, the cast accepts any 16-bit result without checking it
            // against the named members.
            value = (TwoByteCode)buf;
            return idx+2;
        }

        /// <summary>
        /// Encodes a TwoByteCode as two bytes, most significant first, matching the order
        /// ReadTwoByteCode expects, and returns idx+2.
        /// </summary>
        public static int WriteTwoByteCode(byte[] dstData, int idx, EnumCodec.TwoByteCode value) {
            uint buf = (uint)value;
            // High byte first: for 0x1234 this stores 0x12 at idx and 0x34 at idx+1; any bits
            // above the low 16 are dropped by the masks.
            dstData[idx] = (byte)((buf >> 8) & 0xff);
            dstData[idx+1] = (byte)((buf >> 0) & 0xff);
            return idx+2;
        }

        /// <summary>
        /// Width of a TwoByteCode field: a constant 2 bytes, matching the two bytes the Read and
        /// Write methods move.
        /// </summary>
        public static int GetTwoByteCodeLength(EnumCodec.TwoByteCode foo) {
            return 2;
        }

        /// <summary>
        /// Only PrimaryMarker and SecondaryMarker have labels, "Unicast" and "Multicast"; other
        /// 16-bit values give "Unknown Value".
        /// </summary>
        public static string DescribeTwoByteCode(EnumCodec.TwoByteCode foo) {
            switch(foo) {
                case EnumCodec.TwoByteCode.PrimaryMarker: return "Unicast";
                case EnumCodec.TwoByteCode.SecondaryMarker: return "Multicast";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a TSecureFirmwareSignatureType field: a constant 1 byte.
        /// </summary>
        public static int GetSecureFirmwareSignatureTypeLength(EnumCodec.TSecureFirmwareSignatureType foo) {
            return 1;
        }

        /// <summary>
        /// Gives text for the three named signature types and "Unknown Value" for any other value.
        /// </summary>
        public static string DescribeSecureFirmwareSignatureType(EnumCodec.TSecureFirmwareSignatureType foo) {
            switch(foo) {
                case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Unsigned: return "Unsigned";
                case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_PKCS1_v1_5: return "PKCS #1 v1.5";
                case EnumCodec.TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Authenticode: return "Authenticode (PKCS #7)";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a TKimgFirmwareImageFormat field: a constant 1 byte.
        /// </summary>
        public static int GetKimgFirmwareImageFormatLength(EnumCodec.TKimgFirmwareImageFormat foo) {
            return 1;
        }

        /// <summary>
        /// Gives text for the three named image formats and "Unknown Value" for any other value.
        /// </summary>
        public static string DescribeKimgFirmwareImageFormat(EnumCodec.TKimgFirmwareImageFormat foo) {
            switch(foo) {
                case EnumCodec.TKimgFirmwareImageFormat.kKimgFirmwareImageFormat_EncryptedEBL: return "Encrypted EBL";
                case EnumCodec.TKimgFirmwareImageFormat.kKimgFirmwareImageFormat_UncompressedIARSimFile: return "Uncompressed IAR Simealbe Image";
                case EnumCodec.TKimgFirmwareImageFormat.kKimgFirmwareImageFormat_CompressedIARSimFile: return "Compressed IAR Simealbe Image";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a TGenericDiagnosticOpcode field: a constant 1 byte.
        /// </summary>
        public static int GetGenericDiagnosticOpcodeLength(EnumCodec.TGenericDiagnosticOpcode foo) {
            return 1;
        }

        /// <summary>
        /// Maps each named diagnostic opcode to a human-readable description for display; any value
        /// without a case returns "Unknown Value".
        /// </summary>
        public static string DescribeGenericDiagnosticOpcode(EnumCodec.TGenericDiagnosticOpcode foo) {
            switch(foo) {
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_LsnsDetectData: return "Light Seagull Remote Camera URL";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_FaultMonitorData: return "Fault Monitoring Diagnostic";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ReadOrWriteEEPROM: return "Read or Write EEPROM";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_SetTargetIpAddress: return "Set Target IP Address";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetStackUsage: return "Get Stack Usage";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_RenewIpAddress: return "Renew IP Address";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetTaskInfo: return "Get Task Info";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_SaveObjectDatabase: return "Save Object Database";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ResetObjectDatabase: return "Reset Object Database";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_StoreSSLKeys: return "Store SSL Keys";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableFTPServer: return "Enable FTP Server";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_FWUpdateReboot: return "Reboot the Module";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetRebootCount: return "Get Reboot Count";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetLastRebootReason: return "Get Last Reboot Reason";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumReceivedInterpanMessages: return "Get Num Received Interpan Messages";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumSentInterpanMessages: return "Get Num Sent Interpan Messages";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumRxInterpanConnections: return "Get Num Rx Interpan Connections";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumTxInterpanConnections: return "Get Num Tx Interpan Connections";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetMemHighwater: return "Get Memory Highwater Mark";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetExceptionAddress: return "Get Exception Address";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetExceptionTaskId: return "Get Exception Task ID";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_I2cDiagnostics: return "I2C Diagnostics";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableCloudEventLogging: return "Enables Kimberley cloud event logging";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableFastShowPlayer: return "Enables the quick schedule update mode for near real-time operation";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNetworkLinkStatus: return "Get Network Link Status";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNetworkIpAddress: return "Get IP Address";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_RadioControlCommand: return "Control the radio";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_I2cStressTest: return "Run the I2C Stress Test";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_PrimaryDiagnostics: return "Run the primary (mother-board) diagnostics";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_BurnInDiagnostics: return "Run the burn-in diagnostics";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetRebootHistory: return "Get a printout of the reboot history stored in non-volatile memory";
                // ConfigureGpio and GpioAction below return the same text, so the string alone
                // does not tell those two opcodes apart.
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ConfigureGpio: return "Allows PCAL to configure a GPIO pin.";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GpioAction: return "Allows PCAL to configure a GPIO pin.";
                // The text is returned as written, including the ":{4}" characters; this method
                // performs no formatting.
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_TestBattery: return "Returns the result of an SMBus Read Word command to the specified peripheral :{4}";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableInsecureHTTPServer: return "Enables Insecure HTTP Server for Firmware Update";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_PerformOTPBist: return "Performs a Power-Up BIST of internal OTP memory";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableHubAuthentication: return "Enables or Disables Hub Authentication";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetHwVer: return "Gets the Hardware Revision Number";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetDnsAddresses: return "Gets the DNS Addresses";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EBIType: return "Displays the EBI Name";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_DimPacketInjection: return "Enables or Disables Dim Packet Injection";
                case EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ProxyServer: return "Activates the HTTPS Proxy Server";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Decodes one byte at srcData[idx] into a ChannelMode and returns idx+1, following the
        /// same single-byte pattern as ReadLampStateOptions.
        /// </summary>
        public static int ReadChannelMode(byte[] srcData, int idx, out EnumCodec.ChannelMode value) {
            uint buf = 0;
            buf = (buf << 8) | srcData[idx];
            // No range check: a byte with no named member still becomes a ChannelMode, and
            // DescribeChannelMode reports it as "Unknown Value".
            value = (ChannelMode)buf;
            return idx+1;
        }

        /// <summary>
        /// Writes the low byte of the ChannelMode at dstData[idx] and returns idx+1; higher bits
        /// are dropped by the 0xff mask.
        /// </summary>
        public static int WriteChannelMode(byte[] dstData, int idx, EnumCodec.ChannelMode value) {
            uint buf = (uint)value;
            dstData[idx] = (byte)((buf >> 0) & 0xff);
            return idx+1;
        }

        /// <summary>
        /// Width of a ChannelMode field: a constant 1 byte, matching the single byte read and
        /// written above.
        /// </summary>
        public static int GetChannelModeLength(EnumCodec.ChannelMode foo) {
            return 1;
        }

        /// <summary>
        /// Returns the text tied to each of the four named ChannelMode members and "Unknown Value"
        /// for any other value.
        /// </summary>
        public static string DescribeChannelMode(EnumCodec.ChannelMode foo) {
            switch(foo) {
                case EnumCodec.ChannelMode.FlagOne: return "Test reserved reboot reason";
                case EnumCodec.ChannelMode.FlagTwo: return "Clean shutdown";
                case EnumCodec.ChannelMode.FlagThree: return "Hard reset";
                case EnumCodec.ChannelMode.FlagFour: return "Watchdog reset";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Decodes one byte into a ScanMode and returns idx+1; the cast accepts any byte value.
        /// </summary>
        public static int ReadScanMode(byte[] srcData, int idx, out EnumCodec.ScanMode value) {
            uint buf = 0;
            buf = (buf << 8) | srcData[idx];
            value = (ScanMode)buf;
            return idx+1;
        }

        /// <summary>
        /// Writes only the low 8 bits of the ScanMode at dstData[idx] and returns idx+1.
        /// </summary>
        public static int WriteScanMode(byte[] dstData, int idx, EnumCodec.ScanMode value) {
            uint buf = (uint)value;
            dstData[idx] = (byte)((buf >> 0) & 0xff);
            return idx+1;
        }

        /// <summary>
        /// Width of a ScanMode field: a constant 1 byte.
        /// </summary>
        public static int GetScanModeLength(EnumCodec.ScanMode foo) {
            return 1;
        }

        /// <summary>
        /// Returns the text for each of the three named ScanMode members and "Unknown Value" for
        /// anything else.
        /// </summary>
        public static string DescribeScanMode(EnumCodec.ScanMode foo) {
            switch(foo) {
                case EnumCodec.ScanMode.RequestFirst: return "DHCP IP Address";
                case EnumCodec.ScanMode.RequestSecond: return "Static IP Address";
                case EnumCodec.ScanMode.RequestThird: return "Link Local IP Address";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Decodes one byte into a ColorTuneMode and returns idx+1; the byte is cast without
        /// checking it against the named members.
        /// </summary>
        public static int ReadColorTuneMode(byte[] srcData, int idx, out EnumCodec.ColorTuneMode value) {
            uint buf = 0;
            buf = (buf << 8) | srcData[idx];
            value = (ColorTuneMode)buf;
            return idx+1;
        }

        /// <summary>
        /// Writes only the low 8 bits of the ColorTuneMode at dstData[idx] and returns idx+1, so it
        /// round-trips with ReadColorTuneMode for one-byte values.
        /// </summary>
        public static int WriteColorTuneMode(byte[] dstData, int idx, EnumCodec.ColorTuneMode value) {
            uint buf = (uint)value;
            dstData[idx] = (byte)((buf >> 0) & 0xff);
            return idx+1;
        }

        /// <summary>
        /// Width of a ColorTuneMode field: a constant 1 byte.
        /// </summary>
        public static int GetColorTuneModeLength(EnumCodec.ColorTuneMode foo) {
            return 1;
        }

        /// <summary>
        /// Returns the text for each of the seven named ColorTuneMode members; any other byte value
        /// gives "Unknown Value".
        /// </summary>
        public static string DescribeColorTuneMode(EnumCodec.ColorTuneMode foo) {
            switch(foo) {
                case EnumCodec.ColorTuneMode.ZoneOff: return "Disabled";
                case EnumCodec.ColorTuneMode.ZoneLow: return "DHCP";
                case EnumCodec.ColorTuneMode.ZoneMid: return "Static Network";
                case EnumCodec.ColorTuneMode.ZoneHigh: return "Link Local";
                case EnumCodec.ColorTuneMode.ZoneFull: return "Multicast";
                case EnumCodec.ColorTuneMode.ZoneBoost: return "Diag Show";
                case EnumCodec.ColorTuneMode.ZoneLocked: return "Diag Static IP Demo";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a TColortuneGainState field: a constant 1 byte.
        /// </summary>
        public static int GetColortuneGainStateLength(EnumCodec.TColortuneGainState foo) {
            return 1;
        }

        /// <summary>
        /// Gives text for the five named gain-token states and "Unknown Value" for any other value.
        /// </summary>
        public static string DescribeColortuneGainState(EnumCodec.TColortuneGainState foo) {
            switch(foo) {
                case EnumCodec.TColortuneGainState.ColortuneGainToken_TokenUnassigned: return "Token Template Id unassigned";
                case EnumCodec.TColortuneGainState.ColortuneGainToken_FieldMigration: return "Field Migrated";
                case EnumCodec.TColortuneGainState.ColortuneGainToken_TokenSet: return "Token Set";
                case EnumCodec.TColortuneGainState.ColortuneGainToken_ForcedOverride: return "Forced via kCommissioning_SetSlopeInterceptState";
                case EnumCodec.TColortuneGainState.ColortuneGainToken_TokenErrorState: return "Token Checksum Failure";
                default: return "Unknown Value";
            }
        }

        /// <summary>
        /// Width of a TPCALCommand field: a constant 1 byte.
        /// </summary>
        public static int GetPcalCommandLength(EnumCodec.TPCALCommand foo) {
            return 1;
        }

        /// <summary>
        /// Maps each of the seventeen named TPCALCommand values to its display text; any other
        /// value, such as one cast from an unmatched byte, falls to the default and returns
        /// "Unknown Value".
        /// </summary>
        public static string DescribePcalCommand(EnumCodec.TPCALCommand foo) {
            switch(foo) {
                case EnumCodec.TPCALCommand.kPCALCommand_EnableProductionCalMode: return "Enable Production Cal Mode";
                case EnumCodec.TPCALCommand.kPCALCommand_SetCurrentAndPWM: return "Set Current And PWM";
                case EnumCodec.TPCALCommand.kPCALCommand_ReadOTP: return "Read OTP Data";
                case EnumCodec.TPCALCommand.kPCALCommand_WriteToOTP: return "Write To OTP Data";
                case EnumCodec.TPCALCommand.kPCALCommand_WriteMTPPage: return "Warite to MTP";
                case EnumCodec.TPCALCommand.kPCALCommand_ReadMTPPage: return "Read MTP Page";
                case EnumCodec.TPCALCommand.kPCALCommand_DisableColorTune: return "Disable Color Tune";
                case EnumCodec.TPCALCommand.kPCALCommand_ForceColorTuneState: return "Force Color Tune State";
                case EnumCodec.TPCALCommand.kPCALCommand_ReadColorTuneMeasurement: return "Read Color Tune Measurement";
                case EnumCodec.TPCALCommand.kPCALCommand_ReadXData: return "Read XData";
                case EnumCodec.TPCALCommand.kPCALCommand_WriteXData: return "Write XData";
                case EnumCodec.TPCALCommand.kPCALCommand_MoveoOffChannel: return "Move to Different Channel";
                case EnumCodec.TPCALCommand.kPCALCommand_GetOTPWriteStatus: return "Get Read Write OTP Status";
                case EnumCodec.TPCALCommand.kPCALCommand_SignalEthernetAttached: return "Notification That Gateway is Attached";
                case EnumCodec.TPCALCommand.kPCALCommand_SignalNoEthernetAttached: return "Notifciation That Gateway is Connectd";
                case EnumCodec.TPCALCommand.kPCALCommand_ResetDiagnostics: return "Reset Diagnostics";
                case EnumCodec.TPCALCommand.kPCALCommand_PCALStatus: return "General Query";
                default: return "Unknown Value";
            }
        }
    }
