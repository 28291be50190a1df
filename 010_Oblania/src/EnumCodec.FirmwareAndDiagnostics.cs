public partial class EnumCodec
{
  /// <summary>
  /// None of the codecs below read this constant; each one moves exactly its own fixed width, so
  /// the value does not change any encoding here.
  /// </summary>
  public const int FrameSizeLimit = 60;
  
  /// <summary>
  /// Decodes the byte at dataIndex into a SetLampStateOptions and returns dataIndex + 1, the
  /// position of the next field. A message decoder can chain calls by passing each return value
  /// into the next Read. A dataIndex at or past data.Length throws IndexOutOfRangeException.
  /// </summary>
  public static int ReadSetLampStateOptions (byte[] data, int dataIndex, out SetLampStateOptions result)
  {
    // The accumulator starts at zero, so the shift-and-OR below yields exactly the byte read. With
    // one byte, shifting zero left is a no-op. The same shape widens to big-endian multi-byte
    // fields, such as the magic number below.
    uint uresult_SetLampStateOptions = 0;
    uresult_SetLampStateOptions = (uresult_SetLampStateOptions << 8) | data[dataIndex];
    // The cast does not validate. A byte that matches no declared member still becomes a
    // SetLampStateOptions value, and only SetLampStateOptionsToString shows it, by returning
    // "unknown".
    result = (SetLampStateOptions)uresult_SetLampStateOptions;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes value into the single byte at dataIndex and returns dataIndex + 1. It mirrors
  /// ReadSetLampStateOptions, so the two round-trip any value that fits in 8 bits. The caller must
  /// size data beforehand, because nothing grows the array.
  /// </summary>
  public static int WriteSetLampStateOptions (byte[] data, int dataIndex, SetLampStateOptions value)
  {
    uint uresult_SetLampStateOptions = (uint)value;
    // Masking keeps only the low 8 bits, so wider values are cut short without error. A value of
    // 0x1A5 would be written as 0xA5 and read back as 0xA5.
    data[dataIndex] = (byte)(uresult_SetLampStateOptions & 0xFF);
    
    return dataIndex + 1;
  }
  
  /// <summary>
  /// val is ignored and the result is always 1. Because the width is fixed, a caller can total the
  /// field sizes to allocate a buffer before calling the Write methods.
  /// </summary>
  public static int SizeOfSetLampStateOptions (SetLampStateOptions val)
  {
    return 1;
  }
  
  /// <summary>
  /// Maps each declared member to fixed text. The switch compares exact values, so any value that
  /// matches no case falls through, including a bitwise combination of members that is not itself
  /// declared.
  /// </summary>
  public static string SetLampStateOptionsToString (SetLampStateOptions val)
  {
    switch (val)
    {
      case SetLampStateOptions.kSetLampStateOptions_SetChromaticity: return "kSetLampStateOptions_SetChromaticity";
      case SetLampStateOptions.kSetLampStateOptions_SetBrightness: return "kSetLampStateOptions_SetBrightness";
      case SetLampStateOptions.kSetLampStateOptions_SetWhiteLevel: return "kSetLampStateOptions_SetWhiteLevel";
      case SetLampStateOptions.kSetLampStateOptions_SetOnOff: return "kSetLampStateOptions_SetOnOff";
      case SetLampStateOptions.kSetLampStateOptions_SetAll: return "kSetLampStateOptions_SetAll";
    }
    // Reached for values that ReadSetLampStateOptions accepted but no case lists; the caller gets
    // "unknown" rather than an exception.
    return "unknown";
  }

  /// <summary>
  /// Uses the same one-byte layout as ReadSetLampStateOptions: it reads data[dataIndex], casts
  /// without a range check and returns the next index for chaining.
  /// </summary>
  public static int ReadOtpMtpStatus (byte[] data, int dataIndex, out OtpMtpStatus result)
  {
    uint uresult_OtpMtpStatus = 0;
    uresult_OtpMtpStatus = (uresult_OtpMtpStatus << 8) | data[dataIndex];
    // An undeclared status byte still decodes here; it only shows up as "unknown" in
    // OtpMtpStatusToString.
    result = (OtpMtpStatus)uresult_OtpMtpStatus;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Writes the low byte of value at dataIndex and returns dataIndex + 1; the mask drops any bits
  /// above the low 8.
  /// </summary>
  public static int WriteOtpMtpStatus (byte[] data, int dataIndex, OtpMtpStatus value)
  {
    uint uresult_OtpMtpStatus = (uint)value;
    data[dataIndex] = (byte)(uresult_OtpMtpStatus & 0xFF);
    
    return dataIndex + 1;
  }
  
  /// <summary>
  /// A fixed width of 1 byte, matching WriteOtpMtpStatus; val is not examined.
  /// </summary>
  public static int SizeOfOtpMtpStatus (OtpMtpStatus val)
  {
    return 1;
  }
  
  /// <summary>
  /// The returned strings equal the member names. Undeclared values give the fixed text "unknown",
  /// so the raw byte cannot be seen in the result.
  /// </summary>
  public static string OtpMtpStatusToString (OtpMtpStatus val)
  {
    switch (val)
    {
      case OtpMtpStatus.tK3150OTPMTPStatus_Success: return "tK3150OTPMTPStatus_Success";
      case OtpMtpStatus.tK3150OTPMTPStatus_XferInProgress: return "tK3150OTPMTPStatus_XferInProgress";
      case OtpMtpStatus.tK3150OTPMTPStatus_InternalError: return "tK3150OTPMTPStatus_InternalError";
      case OtpMtpStatus.tK3150OTPMTPStatus_DataLengthError: return "tK3150OTPMTPStatus_DataLengthError";
      case OtpMtpStatus.tK3150OTPMTPStatus_AddressError: return "tK3150OTPMTPStatus_AddressError";
      case OtpMtpStatus.tK3150OTPMTPStatus_OTPWriteError: return "tK3150OTPMTPStatus_OTPWriteError";
    }
    return "unknown";
  }

  /// <summary>
  /// One-byte codec for VbSetpointTokenStatus, with the same contract as the others: it reads at
  /// dataIndex and returns dataIndex + 1.
  /// </summary>
  public static int ReadVbSetpointTokenStatus (byte[] data, int dataIndex, out VbSetpointTokenStatus result)
  {
    uint uresult_VbSetpointTokenStatus = 0;
    // With a zero accumulator this line reduces to the byte itself; for example, 0x01 yields 1.
    uresult_VbSetpointTokenStatus = (uresult_VbSetpointTokenStatus << 8) | data[dataIndex];
    result = (VbSetpointTokenStatus)uresult_VbSetpointTokenStatus;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Writes (byte)(value &amp; 0xFF) at dataIndex. Paired with ReadVbSetpointTokenStatus, any value
  /// from 0 to 255 survives a write and a read unchanged.
  /// </summary>
  public static int WriteVbSetpointTokenStatus (byte[] data, int dataIndex, VbSetpointTokenStatus value)
  {
    uint uresult_VbSetpointTokenStatus = (uint)value;
    data[dataIndex] = (byte)(uresult_VbSetpointTokenStatus & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfVbSetpointTokenStatus (VbSetpointTokenStatus val)
  {
    return 1;
  }
  
  /// <summary>
  /// Only two members are listed, so every other byte value that was read maps to "unknown".
  /// </summary>
  public static string VbSetpointTokenStatusToString (VbSetpointTokenStatus val)
  {
    switch (val)
    {
      case VbSetpointTokenStatus.tEmberVbTokenStatus_Success: return "tEmberVbTokenStatus_Success";
      case VbSetpointTokenStatus.tEmberVbTokenStatus_Fail: return "tEmberVbTokenStatus_Fail";
    }
    return "unknown";
  }
  
  /// <summary>
  /// The returned value is the next index. Passing a stale index to the next call would reread this
  /// byte or overwrite it.
  /// </summary>
  public static int ReadAcdcWatthourStatus (byte[] data, int dataIndex, out AcdcWatthourStatus result)
  {
    uint uresult_AcdcWatthourStatus = 0;
    uresult_AcdcWatthourStatus = (uresult_AcdcWatthourStatus << 8) | data[dataIndex];
    // Nothing checks that the byte is a declared member. A caller that needs a valid value must
    // test the result, for instance through AcdcWatthourStatusToString returning "unknown".
    result = (AcdcWatthourStatus)uresult_AcdcWatthourStatus;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Stores the low byte of value. data must have at least dataIndex + 1 elements, or the
  /// assignment throws IndexOutOfRangeException and nothing is written.
  /// </summary>
  public static int WriteAcdcWatthourStatus (byte[] data, int dataIndex, AcdcWatthourStatus value)
  {
    uint uresult_AcdcWatthourStatus = (uint)value;
    data[dataIndex] = (byte)(uresult_AcdcWatthourStatus & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfAcdcWatthourStatus (AcdcWatthourStatus val)
  {
    return 1;
  }
  
  /// <summary>
  /// An exact-match switch: a decoded byte outside these two members is reported as "unknown".
  /// </summary>
  public static string AcdcWatthourStatusToString (AcdcWatthourStatus val)
  {
    switch (val)
    {
      case AcdcWatthourStatus.tEmberACDCWattHour_Success: return "tEmberACDCWattHour_Success";
      case AcdcWatthourStatus.tEmberACDCWattHour_Fail: return "tEmberACDCWattHour_Fail";
    }
    return "unknown";
  }
  
  /// <summary>
  /// Decodes AcdcLifetimecountStatus from one byte. A null data array throws NullReferenceException
  /// at the index access, before result is assigned.
  /// </summary>
  public static int ReadAcdcLifetimecountStatus (byte[] data, int dataIndex, out AcdcLifetimecountStatus result)
  {
    uint uresult_AcdcLifetimecountStatus = 0;
    uresult_AcdcLifetimecountStatus = (uresult_AcdcLifetimecountStatus << 8) | data[dataIndex];
    result = (AcdcLifetimecountStatus)uresult_AcdcLifetimecountStatus;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes to one byte. The returned dataIndex + 1 is where the next field's Write must start, so
  /// fields pack without gaps.
  /// </summary>
  public static int WriteAcdcLifetimecountStatus (byte[] data, int dataIndex, AcdcLifetimecountStatus value)
  {
    uint uresult_AcdcLifetimecountStatus = (uint)value;
    data[dataIndex] = (byte)(uresult_AcdcLifetimecountStatus & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfAcdcLifetimecountStatus (AcdcLifetimecountStatus val)
  {
    return 1;
  }
  
  /// <summary>
  /// Gives the text for the two listed members; all other values return "unknown".
  /// </summary>
  public static string AcdcLifetimecountStatusToString (AcdcLifetimecountStatus val)
  {
    switch (val)
    {
      case AcdcLifetimecountStatus.tEmberACDCLifetimeCount_Success: return "tEmberACDCLifetimeCount_Success";
      case AcdcLifetimecountStatus.tEmberACDCLifetimeCount_Fail: return "tEmberACDCLifetimeCount_Fail";
    }
    return "unknown";
  }

  /// <summary>
  /// Decodes LoggingAddressSetStatus from one byte. It consumes exactly
  /// SizeOfLoggingAddressSetStatus bytes, so the return value equals dataIndex plus that size.
  /// </summary>
  public static int ReadLoggingAddressSetStatus (byte[] data, int dataIndex, out LoggingAddressSetStatus result)
  {
    uint uresult_LoggingAddressSetStatus = 0;
    uresult_LoggingAddressSetStatus = (uresult_LoggingAddressSetStatus << 8) | data[dataIndex];
    result = (LoggingAddressSetStatus)uresult_LoggingAddressSetStatus;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes one byte; values wider than a byte lose their upper bits to the mask.
  /// </summary>
  public static int WriteLoggingAddressSetStatus (byte[] data, int dataIndex, LoggingAddressSetStatus value)
  {
    uint uresult_LoggingAddressSetStatus = (uint)value;
    data[dataIndex] = (byte)(uresult_LoggingAddressSetStatus & 0xFF);
    
    return dataIndex + 1;
  }
  
  /// <summary>
  /// This width must stay equal to the step of 1 that both Read and Write return. Otherwise,
  /// offsets computed from sizes drift away from offsets reached by chaining.
  /// </summary>
  public static int SizeOfLoggingAddressSetStatus (LoggingAddressSetStatus val)
  {
    return 1;
  }
  
  /// <summary>
  /// Maps the two members to text, and gives "unknown" for anything else.
  /// </summary>
  public static string LoggingAddressSetStatusToString (LoggingAddressSetStatus val)
  {
    switch (val)
    {
      case LoggingAddressSetStatus.tEmberLoggingAddressSet_Success: return "tEmberLoggingAddressSet_Success";
      case LoggingAddressSetStatus.tEmberLoggingAddressSet_Fail: return "tEmberLoggingAddressSet_Fail";
    }
    return "unknown";
  }

  /// <summary>
  /// The two-byte codec in this class. It reads data[dataIndex] as the high byte and data[dataIndex
  /// + 1] as the low byte, in big-endian order, and returns dataIndex + 2. Both indices must be in
  /// range.
  /// </summary>
  public static int ReadFirmwareHeaderMagicNumber (byte[] data, int dataIndex, out FirmwareHeaderMagicNumber result)
  {
    uint uresult_FirmwareHeaderMagicNumber = 0;
    // The first pass leaves the high byte in the accumulator; the next line shifts it up 8 bits
    // and ORs in the low byte. For bytes 0x12 then 0x34, this gives 0x12, then (0x12 << 8) | 0x34
    // = 0x1234.
    uresult_FirmwareHeaderMagicNumber = (uresult_FirmwareHeaderMagicNumber << 8) | data[dataIndex];
    uresult_FirmwareHeaderMagicNumber = (uresult_FirmwareHeaderMagicNumber << 8) | data[dataIndex+1];
    // The combined 16-bit value is cast without a range check. An unrecognized pair of bytes still
    // decodes, and FirmwareHeaderMagicNumberToString shows it as "unknown".
    result = (FirmwareHeaderMagicNumber)uresult_FirmwareHeaderMagicNumber;
    
    return dataIndex + 2;
  }

  /// <summary>
  /// Writes the high byte first and then the low byte, the big-endian order that
  /// ReadFirmwareHeaderMagicNumber expects. Swapping the two assignments would break the round
  /// trip.
  /// </summary>
  public static int WriteFirmwareHeaderMagicNumber (byte[] data, int dataIndex, FirmwareHeaderMagicNumber value)
  {
    uint uresult_FirmwareHeaderMagicNumber = (uint)value;
    // Shifting right by 8 and masking isolates bits 8 to 15; for example, 0x1234 gives 0x12. Bits
    // above 15 are discarded, so only 16-bit values round-trip.
    data[dataIndex] = (byte)((uresult_FirmwareHeaderMagicNumber >> 8) & 0xFF);
    // Takes the low byte: 0x1234 & 0xFF gives 0x34.
    data[dataIndex+1] = (byte)(uresult_FirmwareHeaderMagicNumber & 0xFF);
    
    return dataIndex + 2;
  }
  
  /// <summary>
  /// Returns 2 to match the two bytes that the read and write methods move. Callers that sum sizes
  /// rely on this staying in step with them.
  /// </summary>
  public static int SizeOfFirmwareHeaderMagicNumber (FirmwareHeaderMagicNumber val)
  {
    return 2;
  }
  
  /// <summary>
  /// The returned text carries a kFirmwareHeaderMagicNumber_ prefix that the member names lack. For
  /// example, NormalHeader is logged as kFirmwareHeaderMagicNumber_NormalHeader.
  /// </summary>
  public static string FirmwareHeaderMagicNumberToString (FirmwareHeaderMagicNumber val)
  {
    switch (val)
    {
      case FirmwareHeaderMagicNumber.NormalHeader: return "kFirmwareHeaderMagicNumber_NormalHeader";
      case FirmwareHeaderMagicNumber.SecureHeader: return "kFirmwareHeaderMagicNumber_SecureHeader";
    }
    return "unknown";
  }

  /// <summary>
  /// Decodes TSecureFirmwareSignatureType from one byte, with the same chaining contract as the
  /// other readers.
  /// </summary>
  public static int ReadSecureFirmwareSignatureType (byte[] data, int dataIndex, out TSecureFirmwareSignatureType result)
  {
    uint uresult_TSecureFirmwareSignatureType = 0;
    uresult_TSecureFirmwareSignatureType = (uresult_TSecureFirmwareSignatureType << 8) | data[dataIndex];
    result = (TSecureFirmwareSignatureType)uresult_TSecureFirmwareSignatureType;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes one byte; the byte written is the low 8 bits of value.
  /// </summary>
  public static int WriteSecureFirmwareSignatureType (byte[] data, int dataIndex, TSecureFirmwareSignatureType value)
  {
    uint uresult_TSecureFirmwareSignatureType = (uint)value;
    data[dataIndex] = (byte)(uresult_TSecureFirmwareSignatureType & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfSecureFirmwareSignatureType (TSecureFirmwareSignatureType val)
  {
    return 1;
  }
  
  /// <summary>
  /// Three signature types are listed; any other byte returns "unknown".
  /// </summary>
  public static string SecureFirmwareSignatureTypeToString (TSecureFirmwareSignatureType val)
  {
    switch (val)
    {
      case TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Unsigned: return "kSecureFirmwareSignatureType_Unsigned";
      case TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_PKCS1_v1_5: return "kSecureFirmwareSignatureType_PKCS1_v1_5";
      case TSecureFirmwareSignatureType.kSecureFirmwareSignatureType_Authenticode: return "kSecureFirmwareSignatureType_Authenticode";
    }
    return "unknown";
  }

  /// <summary>
  /// Decodes TKimgFirmwareImageFormat from one byte. A byte that is not among the declared formats
  /// is still returned as an enum value.
  /// </summary>
  public static int ReadKimgFirmwareImageFormat (byte[] data, int dataIndex, out TKimgFirmwareImageFormat result)
  {
    uint uresult_TKimgFirmwareImageFormat = 0;
    uresult_TKimgFirmwareImageFormat = (uresult_TKimgFirmwareImageFormat << 8) | data[dataIndex];
    result = (TKimgFirmwareImageFormat)uresult_TKimgFirmwareImageFormat;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes one byte and returns dataIndex + 1.
  /// </summary>
  public static int WriteKimgFirmwareImageFormat (byte[] data, int dataIndex, TKimgFirmwareImageFormat value)
  {
    uint uresult_TKimgFirmwareImageFormat = (uint)value;
    data[dataIndex] = (byte)(uresult_TKimgFirmwareImageFormat & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfKimgFirmwareImageFormat (TKimgFirmwareImageFormat val)
  {
    return 1;
  }
  
  /// <summary>
  /// Gives the text for the three declared image formats; other values return "unknown".
  /// </summary>
  public static string KimgFirmwareImageFormatToString (TKimgFirmwareImageFormat val)
  {
    switch (val)
    {
      case TKimgFirmwareImageFormat.kKimgFirmwareImageFormat_EncryptedEBL: return "kKimgFirmwareImageFormat_EncryptedEBL";
      case TKimgFirmwareImageFormat.kKimgFirmwareImageFormat_UncompressedIARSimFile: return "kKimgFirmwareImageFormat_UncompressedIARSimFile";
      case TKimgFirmwareImageFormat.kKimgFirmwareImageFormat_CompressedIARSimFile: return "kKimgFirmwareImageFormat_CompressedIARSimFile";
    }
    return "unknown";
  }

  /// <summary>
  /// Opcodes travel as a single byte, so only values 0 to 255 can be read. The returned index
  /// points past the opcode to whatever follows it.
  /// </summary>
  public static int ReadGenericDiagnosticOpcode (byte[] data, int dataIndex, out TGenericDiagnosticOpcode result)
  {
    uint uresult_TGenericDiagnosticOpcode = 0;
    uresult_TGenericDiagnosticOpcode = (uresult_TGenericDiagnosticOpcode << 8) | data[dataIndex];
    result = (TGenericDiagnosticOpcode)uresult_TGenericDiagnosticOpcode;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Writes the low byte of the opcode. After masking, an enum value above 255 would alias a
  /// smaller opcode; for example, 0x105 is written as 0x05.
  /// </summary>
  public static int WriteGenericDiagnosticOpcode (byte[] data, int dataIndex, TGenericDiagnosticOpcode value)
  {
    uint uresult_TGenericDiagnosticOpcode = (uint)value;
    data[dataIndex] = (byte)(uresult_TGenericDiagnosticOpcode & 0xFF);
    
    return dataIndex + 1;
  }
  
  /// <summary>
  /// Each opcode takes one byte, a fixed width.
  /// </summary>
  public static int SizeOfGenericDiagnosticOpcode (TGenericDiagnosticOpcode val)
  {
    return 1;
  }
  
  /// <summary>
  /// A long exact-match switch over the declared opcodes. If a member is added to
  /// TGenericDiagnosticOpcode without a case here, it prints as "unknown", although it still reads
  /// and writes normally.
  /// </summary>
  public static string GenericDiagnosticOpcodeToString (TGenericDiagnosticOpcode val)
  {
    switch (val)
    {
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_LsnsDetectData: return "kGenericDiagnosticOpcode_LsnsDetectData";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_FaultMonitorData: return "kGenericDiagnosticOpcode_FaultMonitorData";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ReadOrWriteEEPROM: return "kGenericDiagnosticOpcode_ReadOrWriteEEPROM";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_SetTargetIpAddress: return "kGenericDiagnosticOpcode_SetTargetIpAddress";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetStackUsage: return "kGenericDiagnosticOpcode_GetStackUsage";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_RenewIpAddress: return "kGenericDiagnosticOpcode_RenewIpAddress";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetTaskInfo: return "kGenericDiagnosticOpcode_GetTaskInfo";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_SaveObjectDatabase: return "kGenericDiagnosticOpcode_SaveObjectDatabase";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ResetObjectDatabase: return "kGenericDiagnosticOpcode_ResetObjectDatabase";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_StoreSSLKeys: return "kGenericDiagnosticOpcode_StoreSSLKeys";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableFTPServer: return "kGenericDiagnosticOpcode_EnableFTPServer";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_FWUpdateReboot: return "kGenericDiagnosticOpcode_FWUpdateReboot";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetRebootCount: return "kGenericDiagnosticOpcode_GetRebootCount";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetLastRebootReason: return "kGenericDiagnosticOpcode_GetLastRebootReason";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumReceivedInterpanMessages: return "kGenericDiagnosticOpcode_GetNumReceivedInterpanMessages";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumSentInterpanMessages: return "kGenericDiagnosticOpcode_GetNumSentInterpanMessages";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumRxInterpanConnections: return "kGenericDiagnosticOpcode_GetNumRxInterpanConnections";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNumTxInterpanConnections: return "kGenericDiagnosticOpcode_GetNumTxInterpanConnections";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetMemHighwater: return "kGenericDiagnosticOpcode_GetMemHighwater";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetExceptionAddress: return "kGenericDiagnosticOpcode_GetExceptionAddress";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetExceptionTaskId: return "kGenericDiagnosticOpcode_GetExceptionTaskId";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_I2cDiagnostics: return "kGenericDiagnosticOpcode_I2cDiagnostics";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableCloudEventLogging: return "kGenericDiagnosticOpcode_EnableCloudEventLogging";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableFastShowPlayer: return "kGenericDiagnosticOpcode_EnableFastShowPlayer";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNetworkLinkStatus: return "kGenericDiagnosticOpcode_GetNetworkLinkStatus";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetNetworkIpAddress: return "kGenericDiagnosticOpcode_GetNetworkIpAddress";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_RadioControlCommand: return "kGenericDiagnosticOpcode_RadioControlCommand";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_I2cStressTest: return "kGenericDiagnosticOpcode_I2cStressTest";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_PrimaryDiagnostics: return "kGenericDiagnosticOpcode_PrimaryDiagnostics";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_BurnInDiagnostics: return "kGenericDiagnosticOpcode_BurnInDiagnostics";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetRebootHistory: return "kGenericDiagnosticOpcode_GetRebootHistory";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ConfigureGpio: return "kGenericDiagnosticOpcode_ConfigureGpio";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GpioAction: return "kGenericDiagnosticOpcode_GpioAction";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_TestBattery: return "kGenericDiagnosticOpcode_TestBattery";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableInsecureHTTPServer: return "kGenericDiagnosticOpcode_EnableInsecureHTTPServer";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_PerformOTPBist: return "kGenericDiagnosticOpcode_PerformOTPBist";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableHubAuthentication: return "kGenericDiagnosticOpcode_EnableHubAuthentication";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetHwVer: return "kGenericDiagnosticOpcode_GetHwVer";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_GetDnsAddresses: return "kGenericDiagnosticOpcode_GetDnsAddresses";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EBIType: return "kGenericDiagnosticOpcode_EBIType";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_DimPacketInjection: return "kGenericDiagnosticOpcode_DimPacketInjection";
      case TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_ProxyServer: return "kGenericDiagnosticOpcode_ProxyServer";
    }
    // Reached for any opcode byte that has no case above.
    return "unknown";
  }

  /// <summary>
  /// Decodes GpioMode from one byte, with no range check on the cast.
  /// </summary>
  public static int ReadGpioMode (byte[] data, int dataIndex, out GpioMode result)
  {
    uint uresult_GpioMode = 0;
    uresult_GpioMode = (uresult_GpioMode << 8) | data[dataIndex];
    result = (GpioMode)uresult_GpioMode;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes GpioMode as one byte, keeping the low 8 bits.
  /// </summary>
  public static int WriteGpioMode (byte[] data, int dataIndex, GpioMode value)
  {
    uint uresult_GpioMode = (uint)value;
    data[dataIndex] = (byte)(uresult_GpioMode & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfGpioMode (GpioMode val)
  {
    return 1;
  }
  
  /// <summary>
  /// The returned text adds a k prefix to the member name; for example, GpioInput gives
  /// "kGpioInput". Undeclared modes give "unknown".
  /// </summary>
  public static string GpioModeToString (GpioMode val)
  {
    switch (val)
    {
      case GpioMode.GpioInput: return "kGpioInput";
      case GpioMode.GpioOutput: return "kGpioOutput";
      case GpioMode.GpioPulldownInput: return "kGpioPulldownInput";
      case GpioMode.GpioPulldownOutput: return "kGpioPulldownOutput";
    }
    return "unknown";
  }

  /// <summary>
  /// Decodes I2cStressTestOperation from one byte and returns the next index.
  /// </summary>
  public static int ReadI2cStressTestOperation (byte[] data, int dataIndex, out I2cStressTestOperation result)
  {
    uint uresult_I2cStressTestOperation = 0;
    uresult_I2cStressTestOperation = (uresult_I2cStressTestOperation << 8) | data[dataIndex];
    result = (I2cStressTestOperation)uresult_I2cStressTestOperation;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes one byte; only the low 8 bits are kept.
  /// </summary>
  public static int WriteI2cStressTestOperation (byte[] data, int dataIndex, I2cStressTestOperation value)
  {
    uint uresult_I2cStressTestOperation = (uint)value;
    data[dataIndex] = (byte)(uresult_I2cStressTestOperation & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfI2cStressTestOperation (I2cStressTestOperation val)
  {
    return 1;
  }
  
  /// <summary>
  /// The text is prefixed with I2cStressTest_; for example, StartReadTest gives
  /// "I2cStressTest_StartReadTest". Other values give "unknown".
  /// </summary>
  public static string I2cStressTestOperationToString (I2cStressTestOperation val)
  {
    switch (val)
    {
      case I2cStressTestOperation.StartReadTest: return "I2cStressTest_StartReadTest";
      case I2cStressTestOperation.GetReadTestResult: return "I2cStressTest_GetReadTestResult";
      case I2cStressTestOperation.StartWriteTest: return "I2cStressTest_StartWriteTest";
    }
    return "unknown";
  }

  /// <summary>
  /// Decodes DistributedControllerFault from one byte. The returned index lets a caller read
  /// further fields after it.
  /// </summary>
  public static int ReadDistributedControllerFault (byte[] data, int dataIndex, out DistributedControllerFault result)
  {
    uint uresult_DistributedControllerFault = 0;
    uresult_DistributedControllerFault = (uresult_DistributedControllerFault << 8) | data[dataIndex];
    result = (DistributedControllerFault)uresult_DistributedControllerFault;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes the fault code as one byte and returns dataIndex + 1.
  /// </summary>
  public static int WriteDistributedControllerFault (byte[] data, int dataIndex, DistributedControllerFault value)
  {
    uint uresult_DistributedControllerFault = (uint)value;
    data[dataIndex] = (byte)(uresult_DistributedControllerFault & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfDistributedControllerFault (DistributedControllerFault val)
  {
    return 1;
  }
  
  /// <summary>
  /// Maps each fault to a DistributedControllerFault_ string. The casing changes for Ok, which
  /// prints as DistributedControllerFault_OK.
  /// </summary>
  public static string DistributedControllerFaultToString (DistributedControllerFault val)
  {
    switch (val)
    {
      case DistributedControllerFault.Ok: return "DistributedControllerFault_OK";
      case DistributedControllerFault.ThermistorFail: return "DistributedControllerFault_ThermistorFail";
      case DistributedControllerFault.LEDFail: return "DistributedControllerFault_LEDFail";
      case DistributedControllerFault.LEDCommFail: return "DistributedControllerFault_LEDCommFail";
      case DistributedControllerFault.FLLFail: return "DistributedControllerFault_FLLFail";
      case DistributedControllerFault.PLLFail: return "DistributedControllerFault_PLLFail";
      case DistributedControllerFault.ThermalCutOff: return "DistributedControllerFault_ThermalCutOff";
    }
    return "unknown";
  }
  
  /// <summary>
  /// Decodes TColortuneGainState from one byte, with no range check on the cast.
  /// </summary>
  public static int ReadColortuneGainState (byte[] data, int dataIndex, out TColortuneGainState result)
  {
    uint uresult_TColortuneGainState = 0;
    uresult_TColortuneGainState = (uresult_TColortuneGainState << 8) | data[dataIndex];
    result = (TColortuneGainState)uresult_TColortuneGainState;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes TColortuneGainState as one byte, keeping the low 8 bits.
  /// </summary>
  public static int WriteColortuneGainState (byte[] data, int dataIndex, TColortuneGainState value)
  {
    uint uresult_TColortuneGainState = (uint)value;
    data[dataIndex] = (byte)(uresult_TColortuneGainState & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfColortuneGainState (TColortuneGainState val)
  {
    return 1;
  }
  
  /// <summary>
  /// The five declared states map to their names. Anything else, including a byte that
  /// ReadColortuneGainState accepted unchecked, gives "unknown".
  /// </summary>
  public static string ColortuneGainStateToString (TColortuneGainState val)
  {
    switch (val)
    {
      case TColortuneGainState.ColortuneGainToken_TokenUnassigned: return "ColortuneGainToken_TokenUnassigned";
      case TColortuneGainState.ColortuneGainToken_FieldMigration: return "ColortuneGainToken_FieldMigration";
      case TColortuneGainState.ColortuneGainToken_TokenSet: return "ColortuneGainToken_TokenSet";
      case TColortuneGainState.ColortuneGainToken_ForcedOverride: return "ColortuneGainToken_ForcedOverride";
      case TColortuneGainState.ColortuneGainToken_TokenErrorState: return "ColortuneGainToken_TokenErrorState";
    }
    return "unknown";
  }
  
  /// <summary>
  /// Decodes TPCALCommand from one byte, with the same chaining contract as the other readers.
  /// </summary>
  public static int ReadPcalCommand (byte[] data, int dataIndex, out TPCALCommand result)
  {
    uint uresult_TPCALCommand = 0;
    uresult_TPCALCommand = (uresult_TPCALCommand << 8) | data[dataIndex];
    result = (TPCALCommand)uresult_TPCALCommand;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes TPCALCommand as one byte; values over 255 lose their upper bits to the mask.
  /// </summary>
  public static int WritePcalCommand (byte[] data, int dataIndex, TPCALCommand value)
  {
    uint uresult_TPCALCommand = (uint)value;
    data[dataIndex] = (byte)(uresult_TPCALCommand & 0xFF);
    
    return dataIndex + 1;
  }
  
  public static int SizeOfPcalCommand (TPCALCommand val)
  {
    return 1;
  }
  
  /// <summary>
  /// The returned strings repeat the member names exactly; undeclared command bytes give "unknown".
  /// </summary>
  public static string PcalCommandToString (TPCALCommand val)
  {
    switch (val)
    {
      case TPCALCommand.kPCALCommand_EnableProductionCalMode: return "kPCALCommand_EnableProductionCalMode";
      case TPCALCommand.kPCALCommand_SetCurrentAndPWM: return "kPCALCommand_SetCurrentAndPWM";
      case TPCALCommand.kPCALCommand_ReadOTP: return "kPCALCommand_ReadOTP";
      case TPCALCommand.kPCALCommand_WriteToOTP: return "kPCALCommand_WriteToOTP";
      case TPCALCommand.kPCALCommand_WriteMTPPage: return "kPCALCommand_WriteMTPPage";
      case TPCALCommand.kPCALCommand_ReadMTPPage: return "kPCALCommand_ReadMTPPage";
      case TPCALCommand.kPCALCommand_DisableColorTune: return "kPCALCommand_DisableColorTune";
      case TPCALCommand.kPCALCommand_ForceColorTuneState: return "kPCALCommand_ForceColorTuneState";
      case TPCALCommand.kPCALCommand_ReadColorTuneMeasurement: return "kPCALCommand_ReadColorTuneMeasurement";
      case TPCALCommand.kPCALCommand_ReadXData: return "kPCALCommand_ReadXData";
      case TPCALCommand.kPCALCommand_WriteXData: return "kPCALCommand_WriteXData";
      case TPCALCommand.kPCALCommand_MoveoOffChannel: return "kPCALCommand_MoveoOffChannel";
      case TPCALCommand.kPCALCommand_GetOTPWriteStatus: return "kPCALCommand_GetOTPWriteStatus";
      case TPCALCommand.kPCALCommand_SignalEthernetAttached: return "kPCALCommand_SignalEthernetAttached";
      case TPCALCommand.kPCALCommand_SignalNoEthernetAttached: return "kPCALCommand_SignalNoEthernetAttached";
      case TPCALCommand.kPCALCommand_ResetDiagnostics: return "kPCALCommand_ResetDiagnostics";
      case TPCALCommand.kPCALCommand_PCALStatus: return "kPCALCommand_PCALStatus";
    }
    return "unknown";
  }
  
  /// <summary>
  /// Decodes TPCALStatus from one byte and returns dataIndex + 1.
  /// </summary>
  public static int ReadPcalStatus (byte[] data, int dataIndex, out TPCALStatus result)
  {
    uint uresult_TPCALStatus = 0;
    uresult_TPCALStatus = (uresult_TPCALStatus << 8) | data[dataIndex];
    result = (TPCALStatus)uresult_TPCALStatus;
    
    return dataIndex + 1;
  }

  /// <summary>
  /// Encodes TPCALStatus as one byte. Paired with ReadPcalStatus, it round-trips values from 0 to
  /// 255 without loss.
  /// </summary>
  public static int WritePcalStatus (byte[] data, int dataIndex, TPCALStatus value)
  {
    uint uresult_TPCALStatus = (uint)value;
    data[dataIndex] = (byte)(uresult_TPCALStatus & 0xFF);
    
    return dataIndex + 1;
  }
  
  /// <summary>
  /// A fixed 1-byte width, kept equal to the step that ReadPcalStatus and WritePcalStatus use.
  /// </summary>
  public static int SizeOfPcalStatus (TPCALStatus val)
  {
    return 1;
  }
}
