public partial class EnumCodec
{

/// <summary>
/// Maps each listed status to the text of its member name. The switch compares by value, so any
/// number outside the five listed cases, including one cast from raw data, yields "unknown" rather
/// than throwing.
/// </summary>
public static string PcalStatusName(TPCALStatus e)
{
      switch (e) {
      case TPCALStatus.kPCALStatus_None:
        return "kPCALStatus_None";
      case TPCALStatus.kPCALStatus_Running:
        return "kPCALStatus_Running";
      case TPCALStatus.kPCALStatus_Failure:
        return "kPCALStatus_Failure";
      case TPCALStatus.kPCALStatus_Done:
        return "kPCALStatus_Done";
      case TPCALStatus.kPCALStatus_Cooling:
        return "kPCALStatus_Cooling";
      }
      return "unknown";
}

/// <summary>
/// Decodes a one-byte field at _index without any range or membership check. The byte is widened
/// into t and cast straight to the enum, so a byte such as 0xFF that names no member still comes
/// back as that numeric value. An _index at or past the array end throws IndexOutOfRangeException
/// from the array access. Reads can be chained by passing the returned index into the next Read
/// call.
/// </summary>
public static int ReadColorTuneState(byte[] _data, int _index, out ColorTuneState _value)
{
      uint t = 0; // temp value holds value until casting
      // With t still zero, the shift contributes nothing, so t simply equals the byte, in the
      // range 0 to 255.
      t = (t << 8) | _data[_index]; 
      _value = (ColorTuneState)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Encodes the enum as a single byte at _index and returns _index + 1, so the next field can be
/// written right after it. Only the low eight bits survive: a value of 0x1234 is stored as 0x34,
/// and reading it back gives 0x34, so round trips hold only for values up to 255.
/// </summary>
public static int WriteColorTuneState(byte[] _data, int _index, ColorTuneState _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// The argument is ignored, so every value reports the same size. That size must match the one-byte
/// advance of ReadColorTuneState and WriteColorTuneState.
/// </summary>
public static int ColorTuneStateSize(ColorTuneState _value)
{
      return 1;
}

/// <summary>
/// Only a single member has a name here, so every other value returns "unknown", whether or not the
/// enum defines it.
/// </summary>
public static string ColorTuneStateName(ColorTuneState e)
{
      switch (e) {
      case ColorTuneState.kColorTuneState_Red0:
        return "kColorTuneState_Red0";
      }
      return "unknown";
}

/// <summary>
/// Same one-byte decode as the other single-byte readers. The byte becomes the enum value
/// unchecked, so a byte matching none of the three phase modes is still returned, and
/// TriacPhaseModeName then reports "unknown" for it.
/// </summary>
public static int ReadTriacPhaseMode(byte[] _data, int _index, out TTriacPhaseMode _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (TTriacPhaseMode)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Writes the low byte of the mode and discards any higher bits; the returned index is one past the
/// written byte.
/// </summary>
public static int WriteTriacPhaseMode(byte[] _data, int _index, TTriacPhaseMode _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// Fixed at one byte to agree with ReadTriacPhaseMode and WriteTriacPhaseMode.
/// </summary>
public static int TriacPhaseModeSize(TTriacPhaseMode _value)
{
      return 1;
}

/// <summary>
/// Returns each member name spelled exactly as in its case label, so any text matching on these
/// strings must use the same spelling.
/// </summary>
public static string TriacPhaseModeName(TTriacPhaseMode e)
{
      switch (e) {
      case TTriacPhaseMode.kTriacConfig_phaseModeAutomatic:
        return "kTriacConfig_phaseModeAutomatic";
      case TTriacPhaseMode.kTraicConfig_phaseModeForward:
        return "kTraicConfig_phaseModeForward";
      case TTriacPhaseMode.kTriacConfig_phaseModeReverse:
        return "kTriacConfig_phaseModeReverse";
      }
      return "unknown";
}

/// <summary>
/// Reads a two-byte field in big-endian order, with the byte at _index becoming the high byte. For
/// bytes 0x01, 0x02, t is 0x01 after the first step and 0x0102 after the second. Both _index and
/// _index + 1 must lie inside the array, otherwise the access throws.
/// </summary>
public static int ReadTriacConfigOptions(byte[] _data, int _index, out TriacConfigOptions _value)
{
      uint t = 0; // temp value holds value until casting
      // The first byte ends up as the most significant byte once the next step shifts it up by
      // eight bits.
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      _value = (TriacConfigOptions)t;
      return _index + 2; // need to return the next index
}

/// <summary>
/// Writes the value most significant byte first, the mirror of ReadTriacConfigOptions, so bytes
/// written here decode to the same number there. For 0x0102 the array receives 0x01 then 0x02. Bits
/// above the low sixteen are dropped.
/// </summary>
public static int WriteTriacConfigOptions(byte[] _data, int _index, TriacConfigOptions _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      // High byte first. The order of these two stores defines the stored byte order and must
      // match the reader.
      _data[_index + 0] = (byte)((t >> 8) & 0xff); 
      _data[_index + 1] = (byte)((t >> 0) & 0xff); 
      return _index + 2; // need to return the next index
}

/// <summary>
/// Two bytes, matching the advance of the reader and writer. Changing one without the others would
/// misalign every field that follows.
/// </summary>
public static int TriacConfigOptionsSize(TriacConfigOptions _value)
{
      return 2;
}

/// <summary>
/// The switch matches whole values only. A value built by combining members gets a name only if it
/// equals one listed member exactly; otherwise it returns "unknown".
/// </summary>
public static string TriacConfigOptionsName(TriacConfigOptions e)
{
      switch (e) {
      case TriacConfigOptions.kTriacConfigOptions_SetPhaseMode:
        return "kTriacConfigOptions_SetPhaseMode";
      case TriacConfigOptions.kTriacConfigOptions_SetDimCurveId:
        return "kTriacConfigOptions_SetDimCurveId";
      case TriacConfigOptions.kTriacConfigOptions_SetDimCurve:
        return "kTriacConfigOptions_SetDimCurve";
      case TriacConfigOptions.kTriacConfigOptions_SetBrightness:
        return "kTriacConfigOptions_SetBrightness";
      case TriacConfigOptions.kTriacConfigOptions_SetHighTrim:
        return "kTriacConfigOptions_SetHighTrim";
      case TriacConfigOptions.kTriacConfigOptions_SetLowTrim:
        return "kTriacConfigOptions_SetLowTrim";
      case TriacConfigOptions.kTriacConfigOptions_SetFactorySettings:
        return "kTriacConfigOptions_SetFactorySettings";
      case TriacConfigOptions.kTriacConfigOptions_SetAll:
        return "kTriacConfigOptions_SetAll";
      }
      return "unknown";
}

/// <summary>
/// One-byte header reader that behaves like the other single-byte readers. The byte is not checked
/// against the two named headers.
/// </summary>
public static int ReadDistributedControllerHeader(byte[] _data, int _index, out TDistributedControllerConfigHeader _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (TDistributedControllerConfigHeader)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Stores the low byte of the header and returns the following index.
/// </summary>
public static int WriteDistributedControllerHeader(byte[] _data, int _index, TDistributedControllerConfigHeader _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// Fixed one-byte size, consistent with ReadDistributedControllerHeader and
/// WriteDistributedControllerHeader.
/// </summary>
public static int DistributedControllerHeaderSize(TDistributedControllerConfigHeader _value)
{
      return 1;
}

/// <summary>
/// Only the two listed headers have names; any other value reads as "unknown".
/// </summary>
public static string DistributedControllerHeaderName(TDistributedControllerConfigHeader e)
{
      switch (e) {
      case TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
        return "kDistributedControllerHeader_HardwareConfig_ver1";
      case TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
        return "kDistributedControllerHeader_TriacConfig_ver1";
      }
      return "unknown";
}

/// <summary>
/// Big-endian two-byte reader for storage chunk headers. It takes _data[_index] as the high byte
/// and _data[_index + 1] as the low byte, exactly as ReadTriacConfigOptions does.
/// </summary>
public static int ReadFaceplateStorageHeaderChunk(byte[] _data, int _index, out TFaceplateStorageHeaderChunk _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      _value = (TFaceplateStorageHeaderChunk)t;
      return _index + 2; // need to return the next index
}

/// <summary>
/// Stores the chunk header high byte first, so ReadFaceplateStorageHeaderChunk recovers it. Values
/// above 0xFFFF lose their upper bits.
/// </summary>
public static int WriteFaceplateStorageHeaderChunk(byte[] _data, int _index, TFaceplateStorageHeaderChunk _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index + 0] = (byte)((t >> 8) & 0xff); 
      _data[_index + 1] = (byte)((t >> 0) & 0xff); 
      return _index + 2; // need to return the next index
}

/// <summary>
/// Two bytes, so each chunk header read or written advances the index by two.
/// </summary>
public static int FaceplateStorageHeaderChunkSize(TFaceplateStorageHeaderChunk _value)
{
      return 2;
}

/// <summary>
/// Returns names for the nine listed chunk headers. Any other value, for example an unrecognised
/// two-byte number read from data, gives "unknown".
/// </summary>
public static string FaceplateStorageHeaderChunkName(TFaceplateStorageHeaderChunk e)
{
      switch (e) {
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_schema:
        return "kFaceplateStorageHeader_schema";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_endOfFile:
        return "kFaceplateStorageHeader_endOfFile";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate_ver1:
        return "kFaceplateStorageHeader_faceplate_ver1";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button_ver1:
        return "kFaceplateStorageHeader_button_ver1";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_factory:
        return "kFaceplateStorageHeader_factory";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button:
        return "kFaceplateStorageHeader_button";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate:
        return "kFaceplateStorageHeader_faceplate";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2Factory:
        return "kFaceplateStorageHeader_x2Factory";
      case TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2FactoryButtonNames:
        return "kFaceplateStorageHeader_x2FactoryButtonNames";
      }
      return "unknown";
}

/// <summary>
/// Two-byte big-endian reader, the same in form as the other 16-bit readers. The result is cast
/// without checking that it names a configuration.
/// </summary>
public static int ReadX2FaceplateButtonConfiguration(byte[] _data, int _index, out TX2FaceplateButtonConfiguration _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      _value = (TX2FaceplateButtonConfiguration)t;
      return _index + 2; // need to return the next index
}

/// <summary>
/// Writes the configuration high byte first, then the low byte, and returns _index + 2.
/// </summary>
public static int WriteX2FaceplateButtonConfiguration(byte[] _data, int _index, TX2FaceplateButtonConfiguration _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index + 0] = (byte)((t >> 8) & 0xff); 
      _data[_index + 1] = (byte)((t >> 0) & 0xff); 
      return _index + 2; // need to return the next index
}

/// <summary>
/// Constant size that must stay at two to match the reader and writer.
/// </summary>
public static int X2FaceplateButtonConfigurationSize(TX2FaceplateButtonConfiguration _value)
{
      return 2;
}

/// <summary>
/// Two different outputs contain "unknown". The first case returns that member's full name, while
/// the fallback returns the bare word "unknown" for values that match no case.
/// </summary>
public static string X2FaceplateButtonConfigurationName(TX2FaceplateButtonConfiguration e)
{
      switch (e) {
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_unknown:
        return "kX2FaceplaceButtonConfiguration_unknown";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_01:
        return "kX2FaceplaceButtonConfiguration_01";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_02:
        return "kX2FaceplaceButtonConfiguration_02";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_03:
        return "kX2FaceplaceButtonConfiguration_03";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_04:
        return "kX2FaceplaceButtonConfiguration_04";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_05:
        return "kX2FaceplaceButtonConfiguration_05";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_06:
        return "kX2FaceplaceButtonConfiguration_06";
      case TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_07:
        return "kX2FaceplaceButtonConfiguration_07";
      }
      return "unknown";
}

/// <summary>
/// Reads the options as a big-endian 16-bit value; for example, bytes 0x80, 0x01 give 0x8001. The
/// value is not checked against the named members.
/// </summary>
public static int ReadFaceplateOptions(byte[] _data, int _index, out TFaceplateOptions _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      _value = (TFaceplateOptions)t;
      return _index + 2; // need to return the next index
}

/// <summary>
/// Stores the options big-endian; only the low sixteen bits of the value are written.
/// </summary>
public static int WriteFaceplateOptions(byte[] _data, int _index, TFaceplateOptions _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index + 0] = (byte)((t >> 8) & 0xff); 
      _data[_index + 1] = (byte)((t >> 0) & 0xff); 
      return _index + 2; // need to return the next index
}

/// <summary>
/// Two bytes, matching ReadFaceplateOptions and WriteFaceplateOptions.
/// </summary>
public static int FaceplateOptionsSize(TFaceplateOptions _value)
{
      return 2;
}

/// <summary>
/// Each case matches one exact value. A value that equals none of the twelve listed members,
/// however it was formed, returns "unknown".
/// </summary>
public static string FaceplateOptionsName(TFaceplateOptions e)
{
      switch (e) {
      case TFaceplateOptions.kFaceplateCfg_useTriggerBrightness:
        return "kFaceplateCfg_useTriggerBrightness";
      case TFaceplateOptions.kFaceplateCfg_allowPowerDown:
        return "kFaceplateCfg_allowPowerDown";
      case TFaceplateOptions.kFaceplateCfg_allowLock:
        return "kFaceplateCfg_allowLock";
      case TFaceplateOptions.kFaceplateCfg_allPower:
        return "kFaceplateCfg_allPower";
      case TFaceplateOptions.kFaceplateCfg_useGlobalMaster:
        return "kFaceplateCfg_useGlobalMaster";
      case TFaceplateOptions.kFaceplateCfg_globalSlider:
        return "kFaceplateCfg_globalSlider";
      case TFaceplateOptions.kFaceplateCfg_haveDoubleTap:
        return "kFaceplateCfg_haveDoubleTap";
      case TFaceplateOptions.kFaceplateCfg_havePressAndHold:
        return "kFaceplateCfg_havePressAndHold";
      case TFaceplateOptions.kFaceplateCfg_dimOnTrigger:
        return "kFaceplateCfg_dimOnTrigger";
      case TFaceplateOptions.kFaceplateCfg_cascaded:
        return "kFaceplateCfg_cascaded";
      case TFaceplateOptions.kFaceplateCfg_disableFader:
        return "kFaceplateCfg_disableFader";
      case TFaceplateOptions.kFaceplateCfg_onToLocal:
        return "kFaceplateCfg_onToLocal";
      }
      return "unknown";
}

/// <summary>
/// Reads a two-byte type field, most significant byte first. The raw number is cast to EthernetType
/// even if it names no listed member.
/// </summary>
public static int ReadEthernetType(byte[] _data, int _index, out EthernetType _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      _value = (EthernetType)t;
      return _index + 2; // need to return the next index
}

/// <summary>
/// Writes the high byte, then the low byte, in the same order ReadEthernetType expects them.
/// </summary>
public static int WriteEthernetType(byte[] _data, int _index, EthernetType _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index + 0] = (byte)((t >> 8) & 0xff); 
      _data[_index + 1] = (byte)((t >> 0) & 0xff); 
      return _index + 2; // need to return the next index
}

/// <summary>
/// Two bytes, consistent with the reader and writer.
/// </summary>
public static int EthernetTypeSize(EthernetType _value)
{
      return 2;
}

/// <summary>
/// Five values are named; every other number returns "unknown".
/// </summary>
public static string EthernetTypeName(EthernetType e)
{
      switch (e) {
      case EthernetType.kEthType_OblaniaPacket:
        return "kEthType_OblaniaPacket";
      case EthernetType.kEthType_LinearFOTA:
        return "kEthType_LinearFOTA";
      case EthernetType.kEthType_LinearDiscovery:
        return "kEthType_LinearDiscovery";
      case EthernetType.kEthType_MME:
        return "kEthType_MME";
      case EthernetType.kEthType_OblaniaRepeater:
        return "kEthType_OblaniaRepeater";
      }
      return "unknown";
}

/// <summary>
/// Single-byte reader. The byte is cast to SetMasterOptions unchecked, and _index + 1 is returned
/// for the next field.
/// </summary>
public static int ReadSetMasterOptions(byte[] _data, int _index, out SetMasterOptions _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (SetMasterOptions)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Writes only the low eight bits of the option value.
/// </summary>
public static int WriteSetMasterOptions(byte[] _data, int _index, SetMasterOptions _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// One byte, matching the reader and writer.
/// </summary>
public static int SetMasterOptionsSize(SetMasterOptions _value)
{
      return 1;
}

/// <summary>
/// Four options are named; any value equal to none of them maps to "unknown".
/// </summary>
public static string SetMasterOptionsName(SetMasterOptions e)
{
      switch (e) {
      case SetMasterOptions.kSetMasterOptions_Ignore:
        return "kSetMasterOptions_Ignore";
      case SetMasterOptions.kSetMasterOptions_Apply:
        return "kSetMasterOptions_Apply";
      case SetMasterOptions.kSetMasterOptions_ApplyWithLampFade:
        return "kSetMasterOptions_ApplyWithLampFade";
      case SetMasterOptions.kSetMasterOptions_OverrideContent:
        return "kSetMasterOptions_OverrideContent";
      }
      return "unknown";
}

/// <summary>
/// Reads one byte as the keypad command. Every byte from 0 to 255 is accepted, so code that
/// branches on the result can also receive unlisted numbers.
/// </summary>
public static int ReadKeypadCommand(byte[] _data, int _index, out TKeypadCommand _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (TKeypadCommand)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Stores the command's low byte. Values above 255 are truncated; for example, 0x105 becomes 0x05.
/// </summary>
public static int WriteKeypadCommand(byte[] _data, int _index, TKeypadCommand _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// One byte, matching the read and write advance.
/// </summary>
public static int KeypadCommandSize(TKeypadCommand _value)
{
      return 1;
}

/// <summary>
/// Sixteen commands have names; a byte that matches none of them returns "unknown".
/// </summary>
public static string KeypadCommandName(TKeypadCommand e)
{
      switch (e) {
      case TKeypadCommand.kKeypadCommand_gotoDisconnectedState:
        return "kKeypadCommand_gotoDisconnectedState";
      case TKeypadCommand.kKeypadCommand_identify:
        return "kKeypadCommand_identify";
      case TKeypadCommand.kKeypadCommand_unidentify:
        return "kKeypadCommand_unidentify";
      case TKeypadCommand.kKeypadCommand_buttonPushed:
        return "kKeypadCommand_buttonPushed";
      case TKeypadCommand.kKeypadCommand_touchTimeout:
        return "kKeypadCommand_touchTimeout";
      case TKeypadCommand.kKeypadCommand_proximitySensorDetected:
        return "kKeypadCommand_proximitySensorDetected";
      case TKeypadCommand.kKeypadCommand_faceplateConnected:
        return "kKeypadCommand_faceplateConnected";
      case TKeypadCommand.kKeypadCommand_lock:
        return "kKeypadCommand_lock";
      case TKeypadCommand.kKeypadCommand_unlock:
        return "kKeypadCommand_unlock";
      case TKeypadCommand.kKeypadCommand_setTriggerPage:
        return "kKeypadCommand_setTriggerPage";
      case TKeypadCommand.kKeypadCommand_selectButton:
        return "kKeypadCommand_selectButton";
      case TKeypadCommand.kKeypadCommand_buttonReleased:
        return "kKeypadCommand_buttonReleased";
      case TKeypadCommand.kKeypadCommand_multiPush:
        return "kKeypadCommand_multiPush";
      case TKeypadCommand.kKeypadCommand_multiRelease:
        return "kKeypadCommand_multiRelease";
      case TKeypadCommand.kKeypadCommand_doubleTap:
        return "kKeypadCommand_doubleTap";
      case TKeypadCommand.kKeypadCommand_singleTap:
        return "kKeypadCommand_singleTap";
      }
      return "unknown";
}

/// <summary>
/// Reads a four-byte mask big-endian. After the four shift-and-or steps, bytes 0xAA, 0xBB, 0xCC,
/// 0xDD give t = 0xAABBCCDD, which fills the 32-bit uint exactly. All indices from _index to _index
/// + 3 must be in range.
/// </summary>
public static int ReadSelectButtonMask(byte[] _data, int _index, out SelectButtonMask _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      // Each step moves the bytes collected so far up by eight bits, so the byte at _index ends in
      // bits 24 to 31.
      t = (t << 8) | _data[_index + 2]; 
      t = (t << 8) | _data[_index + 3]; 
      _value = (SelectButtonMask)t;
      return _index + 4; // need to return the next index
}

/// <summary>
/// Writes all 32 bits, most significant byte first, the exact inverse of ReadSelectButtonMask. Any
/// value that fits in a uint round-trips without loss.
/// </summary>
public static int WriteSelectButtonMask(byte[] _data, int _index, SelectButtonMask _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      // A shift of 24 puts the top byte first; the shifts then step down by eight to the low byte
      // at _index + 3.
      _data[_index + 0] = (byte)((t >> 24) & 0xff); 
      _data[_index + 1] = (byte)((t >> 16) & 0xff); 
      _data[_index + 2] = (byte)((t >> 8) & 0xff); 
      _data[_index + 3] = (byte)((t >> 0) & 0xff); 
      return _index + 4; // need to return the next index
}

/// <summary>
/// Four bytes, the only 32-bit field here. It must match the _index + 4 advance of the reader and
/// writer.
/// </summary>
public static int SelectButtonMaskSize(SelectButtonMask _value)
{
      return 4;
}

/// <summary>
/// Only three mask values are named; a value equal to none of them returns "unknown".
/// </summary>
public static string SelectButtonMaskName(SelectButtonMask e)
{
      switch (e) {
      case SelectButtonMask.kSelectButtonIdMask:
        return "kSelectButtonIdMask";
      case SelectButtonMask.kSelectButtonStateMask:
        return "kSelectButtonStateMask";
      case SelectButtonMask.kSelectButtonLockMask:
        return "kSelectButtonLockMask";
      }
      return "unknown";
}

/// <summary>
/// One-byte reader for the instruction type. Unlisted bytes are passed through as raw enum values.
/// </summary>
public static int ReadShowInstructionType(byte[] _data, int _index, out ShowInstructionType _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (ShowInstructionType)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Writes the low byte of the instruction type and returns the next index.
/// </summary>
public static int WriteShowInstructionType(byte[] _data, int _index, ShowInstructionType _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// One byte, consistent with the reader and writer.
/// </summary>
public static int ShowInstructionTypeSize(ShowInstructionType _value)
{
      return 1;
}

/// <summary>
/// Nineteen listed types map to their names; any other value returns "unknown".
/// </summary>
public static string ShowInstructionTypeName(ShowInstructionType e)
{
      switch (e) {
      case ShowInstructionType.kShowInstructionType_Scene:
        return "kShowInstructionType_Scene";
      case ShowInstructionType.kShowInstructionType_SceneStep:
        return "kShowInstructionType_SceneStep";
      case ShowInstructionType.kShowInstructionType_Loop:
        return "kShowInstructionType_Loop";
      case ShowInstructionType.kShowInstructionType_Cct:
        return "kShowInstructionType_Cct";
      case ShowInstructionType.kShowInstructionType_DimmingProfileScene:
        return "kShowInstructionType_DimmingProfileScene";
      case ShowInstructionType.kShowInstructionType_SceneWithDim:
        return "kShowInstructionType_SceneWithDim";
      case ShowInstructionType.kShowInstructionType_PlayContent:
        return "kShowInstructionType_PlayContent";
      case ShowInstructionType.kShowInstructionType_Trace:
        return "kShowInstructionType_Trace";
      case ShowInstructionType.kShowInstructionType_Sals:
        return "kShowInstructionType_Sals";
      case ShowInstructionType.kShowInstructionType_DmxScene:
        return "kShowInstructionType_DmxScene";
      case ShowInstructionType.kShowInstructionType_DmxSceneStep:
        return "kShowInstructionType_DmxSceneStep";
      case ShowInstructionType.kShowInstructionType_KeypadCommand:
        return "kShowInstructionType_KeypadCommand";
      case ShowInstructionType.kShowInstructionType_DmxMode:
        return "kShowInstructionType_DmxMode";
      case ShowInstructionType.kShowInstructionType_SetTT:
        return "kShowInstructionType_SetTT";
      case ShowInstructionType.kShowInstructionType_GenericStep:
        return "kShowInstructionType_GenericStep";
      case ShowInstructionType.kShowInstructionType_SceneWithMb:
        return "kShowInstructionType_SceneWithMb";
      case ShowInstructionType.kShowInstructionType_DimmingProfileSceneWithMb:
        return "kShowInstructionType_DimmingProfileSceneWithMb";
      case ShowInstructionType.kShowInstructionType_RemoteShow:
        return "kShowInstructionType_RemoteShow";
      case ShowInstructionType.kShowInstructionType_ContentPointer:
        return "kShowInstructionType_ContentPointer";
      }
      return "unknown";
}

/// <summary>
/// One-byte reader for scene options; it returns the index just after the byte.
/// </summary>
public static int ReadSceneOptions(byte[] _data, int _index, out SceneOptions _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (SceneOptions)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Stores the low byte; any higher bits are discarded.
/// </summary>
public static int WriteSceneOptions(byte[] _data, int _index, SceneOptions _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// One byte, matching the reader and writer.
/// </summary>
public static int SceneOptionsSize(SceneOptions _value)
{
      return 1;
}

/// <summary>
/// Two options are named; a value equal to neither returns "unknown".
/// </summary>
public static string SceneOptionsName(SceneOptions e)
{
      switch (e) {
      case SceneOptions.kSceneOptions_Fade:
        return "kSceneOptions_Fade";
      case SceneOptions.kSceneOptions_LampOptionsInverse:
        return "kSceneOptions_LampOptionsInverse";
      }
      return "unknown";
}

/// <summary>
/// Reads a two-byte content id big-endian. The result keeps whatever number was stored, even if it
/// equals none of the four listed members.
/// </summary>
public static int ReadReservedContentId(byte[] _data, int _index, out ReservedContentId _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index + 0]; 
      t = (t << 8) | _data[_index + 1]; 
      _value = (ReservedContentId)t;
      return _index + 2; // need to return the next index
}

/// <summary>
/// High byte first, and only the low sixteen bits are kept. A value of 0x10002 would be written as
/// 0x00, 0x02.
/// </summary>
public static int WriteReservedContentId(byte[] _data, int _index, ReservedContentId _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index + 0] = (byte)((t >> 8) & 0xff); 
      _data[_index + 1] = (byte)((t >> 0) & 0xff); 
      return _index + 2; // need to return the next index
}

/// <summary>
/// Two bytes, in step with the reader and writer.
/// </summary>
public static int ReservedContentIdSize(ReservedContentId _value)
{
      return 2;
}

/// <summary>
/// The switch names only the four exact listed values. A number lying between two of them is not
/// recognised and returns "unknown".
/// </summary>
public static string ReservedContentIdName(ReservedContentId e)
{
      switch (e) {
      case ReservedContentId.kReservedContentIdGroupingStart:
        return "kReservedContentIdGroupingStart";
      case ReservedContentId.kReservedContentIdGroupingEnd:
        return "kReservedContentIdGroupingEnd";
      case ReservedContentId.kReservedContentIdStart:
        return "kReservedContentIdStart";
      case ReservedContentId.kReservedContentIdEnd:
        return "kReservedContentIdEnd";
      }
      return "unknown";
}

/// <summary>
/// One-byte reader for the content type; the byte is not checked against the listed types.
/// </summary>
public static int ReadContentType(byte[] _data, int _index, out ContentType _value)
{
      uint t = 0; // temp value holds value until casting
      t = (t << 8) | _data[_index]; 
      _value = (ContentType)t;
      return _index + 1; // need to return the next index
}

/// <summary>
/// Writes the content type's low byte and returns the next index.
/// </summary>
public static int WriteContentType(byte[] _data, int _index, ContentType _value)
{
      uint t = (uint)_value; // temp value holds value before shifting
      _data[_index] = (byte)((t >> 0) & 0xff); 
      return _index + 1; // need to return the next index
}

/// <summary>
/// One byte, matching the reader and writer.
/// </summary>
public static int ContentTypeSize(ContentType _value)
{
      return 1;
}

/// <summary>
/// Nineteen listed types are named; others return "unknown".
/// </summary>
public static string ContentTypeName(ContentType e)
{
      switch (e) {
      case ContentType.kContentType_Any:
        return "kContentType_Any";
      case ContentType.kContentType_Show:
        return "kContentType_Show";
      case ContentType.kContentType_DmxShow:
        return "kContentType_DmxShow";
      case ContentType.kContentType_ShowStep:
        return "kContentType_ShowStep";
      case ContentType.kContentType_DmxShowStep:
        return "kContentType_DmxShowStep";
      case ContentType.kContentType_DtwCurve:
        return "kContentType_DtwCurve";
      case ContentType.kContentType_DimCurve:
        return "kContentType_DimCurve";
      case ContentType.kContentType_ControllerShow:
        return "kContentType_ControllerShow";
      case ContentType.kContentType_TraceShow:
        return "kContentType_TraceShow";
      case ContentType.kContentType_NoContent:
        return "kContentType_NoContent";
      case ContentType.kContentType_Groups:
        return "kContentType_Groups";
      case ContentType.kContentType_FaceplateCfg:
        return "kContentType_FaceplateCfg";
      case ContentType.kContentType_Trigger:
        return "kContentType_Trigger";
      case ContentType.kContentType_Logic:
        return "kContentType_Logic";
      case ContentType.kContentType_LegacyFixtureInfo:
        return "kContentType_LegacyFixtureInfo";
      case ContentType.kContentType_ExtendedDimCurve:
        return "kContentType_ExtendedDimCurve";
      case ContentType.kContentType_GroupingTree:
        return "kContentType_GroupingTree";
      case ContentType.kContentType_GroupingBv:
        return "kContentType_GroupingBv";
      case ContentType.kContentType_FastShow:
        return "kContentType_FastShow";
      }
      return "unknown";
}

/// <summary>
/// The argument is ignored, so every opcode reports one byte.
/// </summary>
public static int LinkOpcodeSize(LinkOpcode _value)
{
      return 1;
}

/// <summary>
/// Names the three listed opcodes; every other value returns "unknown".
/// </summary>
public static string LinkOpcodeName(LinkOpcode e)
{
      switch (e) {
      case LinkOpcode.kLinkOpcode_SendPacket:
        return "kLinkOpcode_SendPacket";
      case LinkOpcode.kLinkOpcode_PacketReceived:
        return "kLinkOpcode_PacketReceived";
      case LinkOpcode.kLinkOpcode_PacketStatus:
        return "kLinkOpcode_PacketStatus";
      }
      return "unknown";
}


}
