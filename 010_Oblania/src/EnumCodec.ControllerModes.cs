/*
 * Converts several controller-related enum types to and from fixed-width big-endian fields in a
 * byte array, and turns enum values into display strings by numeric id through
 * StringLookup.GetString. Each encoded type has a Read, Write and Size method that agree on one
 * width of 1, 2 or 4 bytes. Read and Write both return the offset just past the field, so a caller
 * can chain calls through one buffer with offset = WriteX(buffer, offset, v). The Describe methods
 * stand apart from the codecs and match exact enum values only. Any value they do not match
 * returns the shared fallback id 23269. No state is kept between calls.
 */
using System.Text;

public partial class EnumCodec {

	/// <summary>
	/// Returns a fixed width of one byte without reading the argument, so every TPCALStatus sizes
	/// as 1, whether or not the value is declared.
	/// </summary>
	public static int PcalStatusSize(EnumCodec.TPCALStatus value) {
		return 1;
	}

	/// <summary>
	/// Each of the five named statuses has its own string id. Any other numeric value returns the
	/// fallback id 23269. Such values can come from casting raw bytes to the enum.
	/// </summary>
	public static string DescribePcalStatus(EnumCodec.TPCALStatus value) {
		switch (value) {
		case EnumCodec.TPCALStatus.kPCALStatus_None:
			return StringLookup.GetString(26564);
		case EnumCodec.TPCALStatus.kPCALStatus_Running:
			return StringLookup.GetString(26549);
		case EnumCodec.TPCALStatus.kPCALStatus_Failure:
			return StringLookup.GetString(26529);
		case EnumCodec.TPCALStatus.kPCALStatus_Done:
			return StringLookup.GetString(26525);
		case EnumCodec.TPCALStatus.kPCALStatus_Cooling:
			return StringLookup.GetString(26506);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads the single byte at offset and casts it to SettingDefault without checking that it is a
	/// declared member, so byte 0x07 yields (SettingDefault)7. Returns offset + 1, where the next
	/// field starts. An offset outside the buffer makes the array indexer throw.
	/// </summary>
	public static int ReadToggleState(byte[] buffer, int offset, out EnumCodec.SettingDefault value) {
		uint raw = 0;
		// Shifting the zero accumulator does nothing here. It follows the same accumulate pattern
		// as the wider readers, where each step moves the earlier bytes up by eight bits.
		raw = (raw << 8) | buffer[offset];
		value = (EnumCodec.SettingDefault)(int)raw;
		return offset + 1;
	}

	/// <summary>
	/// Keeps only the low 8 bits of the value, so 0x1A2 is stored as 0xA2 and reads back as 0xA2.
	/// Only values in 0..255 round-trip.
	/// </summary>
	public static int WriteToggleState(byte[] buffer, int offset, EnumCodec.SettingDefault value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}

	/// <summary>
	/// The argument is not read. The width is always 1, matching the one byte the reader and writer
	/// touch.
	/// </summary>
	public static int ToggleStateSize(EnumCodec.SettingDefault value) {
		return 1;
	}

	/// <summary>
	/// Uses a single equality test instead of a switch. Only SettingDefault.Default gets its own
	/// string, and every other value gets the fallback id.
	/// </summary>
	public static string DescribeToggleState(EnumCodec.SettingDefault value) {
		if (value == (EnumCodec.SettingDefault.Default)) {
			return StringLookup.GetString(24678);
		}
		return StringLookup.GetString(23269);
	}

	/// <summary>
	/// The three named phase modes map to their own ids. Any undeclared value falls back to 23269.
	/// </summary>
	public static string DescribeTriacPhaseMode(EnumCodec.TTriacPhaseMode value) {
		switch (value) {
		case EnumCodec.TTriacPhaseMode.kTriacConfig_phaseModeAutomatic:
			return StringLookup.GetString(24659);
		case EnumCodec.TTriacPhaseMode.kTraicConfig_phaseModeForward:
			return StringLookup.GetString(24627);
		case EnumCodec.TTriacPhaseMode.kTriacConfig_phaseModeReverse:
			return StringLookup.GetString(24597);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Builds a two-byte big-endian value, so the byte at offset becomes the high byte. For
	/// example, bytes 0x01 0x40 give raw = (0x01 &lt;&lt; 8) | 0x40 = 0x0140 = 320. Both offset and
	/// offset + 1 must lie inside the buffer. Returns offset + 2.
	/// </summary>
	public static int ReadControllerOption(byte[] buffer, int offset, out EnumCodec.ControllerOption value) {
		uint raw = 0;
		raw = (raw << 8) | buffer[offset];
		raw = (raw << 8) | buffer[offset + 1];
		value = (EnumCodec.ControllerOption)(int)raw;
		return offset + 2;
	}

	/// <summary>
	/// Mirrors the reader: the high byte goes at offset and the low byte at offset + 1, so 320 is
	/// written as 0x01 0x40. The masks drop any bits above 16, so only values in 0..65535
	/// round-trip.
	/// </summary>
	public static int WriteControllerOption(byte[] buffer, int offset, EnumCodec.ControllerOption value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)((raw >> 8) & 0xff);
		buffer[offset + 1] = (byte)(raw & 0xff);
		return offset + 2;
	}

	/// <summary>
	/// Always 2, the number of bytes the reader and writer above use.
	/// </summary>
	public static int ControllerOptionSize(EnumCodec.ControllerOption value) {
		return 2;
	}

	/// <summary>
	/// Matches exact values only. A value that combines members, such as Feature1 | Feature2,
	/// returns the fallback string unless a declared member has exactly that value.
	/// </summary>
	public static string DescribeControllerOption(EnumCodec.ControllerOption value) {
		switch (value) {
		case EnumCodec.ControllerOption.Feature1:
			return StringLookup.GetString(24823);
		case EnumCodec.ControllerOption.Feature2:
			return StringLookup.GetString(24788);
		case EnumCodec.ControllerOption.Feature4:
			return StringLookup.GetString(24754);
		case EnumCodec.ControllerOption.Feature8:
			return StringLookup.GetString(24722);
		case EnumCodec.ControllerOption.Feature16:
			return StringLookup.GetString(24944);
		case EnumCodec.ControllerOption.Feature32:
			return StringLookup.GetString(24912);
		case EnumCodec.ControllerOption.Feature64:
			return StringLookup.GetString(24883);
		case EnumCodec.ControllerOption.AllFeatures:
			return StringLookup.GetString(24858);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Uses the same one-byte layout as the toggle reader. A byte that names no header kind still
	/// becomes an enum value, and it only shows up later as the fallback in the Describe method.
	/// </summary>
	public static int ReadDistributedControllerConfigHeader(byte[] buffer, int offset, out EnumCodec.TDistributedControllerConfigHeader value) {
		uint raw = 0;
		raw = (raw << 8) | buffer[offset];
		value = (EnumCodec.TDistributedControllerConfigHeader)(int)raw;
		return offset + 1;
	}

	/// <summary>
	/// Only the low 8 bits are written. A header value above 255 would come back as a different
	/// value.
	/// </summary>
	public static int WriteDistributedControllerConfigHeader(byte[] buffer, int offset, EnumCodec.TDistributedControllerConfigHeader value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}

	/// <summary>
	/// Always 1, matching the one-byte read and write.
	/// </summary>
	public static int DistributedControllerConfigHeaderSize(EnumCodec.TDistributedControllerConfigHeader value) {
		return 1;
	}

	/// <summary>
	/// The two declared header kinds have their own ids. Every other value returns the fallback.
	/// </summary>
	public static string DescribeDistributedControllerConfigHeader(EnumCodec.TDistributedControllerConfigHeader value) {
		switch (value) {
		case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_HardwareConfig_ver1:
			return StringLookup.GetString(25073);
		case EnumCodec.TDistributedControllerConfigHeader.kDistributedControllerHeader_TriacConfig_ver1:
			return StringLookup.GetString(25038);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// The nine declared chunk kinds each map to their own string id. A value outside them returns
	/// the fallback id.
	/// </summary>
	public static string DescribeFaceplateStorageHeaderChunk(EnumCodec.TFaceplateStorageHeaderChunk value) {
		switch (value) {
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_schema:
			return StringLookup.GetString(24976);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_endOfFile:
			return StringLookup.GetString(25203);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate_ver1:
			return StringLookup.GetString(25169);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button_ver1:
			return StringLookup.GetString(25144);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_factory:
			return StringLookup.GetString(25092);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button:
			return StringLookup.GetString(25316);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate:
			return StringLookup.GetString(25287);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2Factory:
			return StringLookup.GetString(25253);
		case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2FactoryButtonNames:
			return StringLookup.GetString(25219);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// The member named unknown has its own id, which differs from the fallback 23269. A
	/// configuration set to that member therefore describes differently from an undeclared numeric
	/// value.
	/// </summary>
	public static string DescribeX2FaceplateButtonConfiguration(EnumCodec.TX2FaceplateButtonConfiguration value) {
		switch (value) {
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_unknown:
			return StringLookup.GetString(25428);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_01:
			return StringLookup.GetString(25404);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_02:
			return StringLookup.GetString(25371);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_03:
			return StringLookup.GetString(25574);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_04:
			return StringLookup.GetString(25541);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_05:
			return StringLookup.GetString(25504);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_06:
			return StringLookup.GetString(25487);
		case EnumCodec.TX2FaceplateButtonConfiguration.kX2FaceplaceButtonConfiguration_07:
			return StringLookup.GetString(7274);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Like the ControllerOption description, this needs an exact match. Two options combined into
	/// one value get the fallback unless a declared member equals that combination.
	/// </summary>
	public static string DescribeFaceplateOptions(EnumCodec.TFaceplateOptions value) {
		switch (value) {
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_useTriggerBrightness:
			return StringLookup.GetString(7241);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_allowPowerDown:
			return StringLookup.GetString(7188);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_allowLock:
			return StringLookup.GetString(7177);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_allPower:
			return StringLookup.GetString(7393);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_useGlobalMaster:
			return StringLookup.GetString(7384);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_globalSlider:
			return StringLookup.GetString(7354);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_haveDoubleTap:
			return StringLookup.GetString(7313);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_havePressAndHold:
			return StringLookup.GetString(7541);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_dimOnTrigger:
			return StringLookup.GetString(7508);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_cascaded:
			return StringLookup.GetString(7499);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_disableFader:
			return StringLookup.GetString(7458);
		case EnumCodec.TFaceplateOptions.kFaceplateCfg_onToLocal:
			return StringLookup.GetString(7449);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads two bytes big-endian in the same way as ReadControllerOption. Bytes 0x00 0x03 give raw
	/// = 3, and the method returns offset + 2.
	/// </summary>
	public static int ReadDimmingMode(byte[] buffer, int offset, out EnumCodec.DimmingMode value) {
		uint raw = 0;
		raw = (raw << 8) | buffer[offset];
		raw = (raw << 8) | buffer[offset + 1];
		value = (EnumCodec.DimmingMode)(int)raw;
		return offset + 2;
	}

	/// <summary>
	/// Writes the high byte first, so 3 becomes 0x00 0x03. Bits above the low 16 are discarded.
	/// </summary>
	public static int WriteDimmingMode(byte[] buffer, int offset, EnumCodec.DimmingMode value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)((raw >> 8) & 0xff);
		buffer[offset + 1] = (byte)(raw & 0xff);
		return offset + 2;
	}

	/// <summary>
	/// Always 2, consistent with the dimming-mode reader and writer.
	/// </summary>
	public static int DimmingModeSize(EnumCodec.DimmingMode value) {
		return 2;
	}

	/// <summary>
	/// The five declared codes map to their own ids. Any other value, including a two-byte value
	/// read from the wire that names no member, gets the fallback.
	/// </summary>
	public static string DescribeDimmingMode(EnumCodec.DimmingMode value) {
		switch (value) {
		case EnumCodec.DimmingMode.CodeA:
			return StringLookup.GetString(7665);
		case EnumCodec.DimmingMode.CodeB:
			return StringLookup.GetString(7658);
		case EnumCodec.DimmingMode.CodeC:
			return StringLookup.GetString(7622);
		case EnumCodec.DimmingMode.CodeD:
			return StringLookup.GetString(7615);
		case EnumCodec.DimmingMode.CodeE:
			return StringLookup.GetString(7584);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// The four master options each have an id. An undeclared value returns the fallback.
	/// </summary>
	public static string DescribeSetMasterOptions(EnumCodec.SetMasterOptions value) {
		switch (value) {
		case EnumCodec.SetMasterOptions.kSetMasterOptions_Ignore:
			return StringLookup.GetString(7579);
		case EnumCodec.SetMasterOptions.kSetMasterOptions_Apply:
			return StringLookup.GetString(7792);
		case EnumCodec.SetMasterOptions.kSetMasterOptions_ApplyWithLampFade:
			return StringLookup.GetString(7784);
		case EnumCodec.SetMasterOptions.kSetMasterOptions_OverrideContent:
			return StringLookup.GetString(7732);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Each of the sixteen declared keypad commands maps to its own id. Any other value, such as
	/// one cast from an unrecognized number, returns the fallback id 23269.
	/// </summary>
	public static string DescribeKeypadCommand(EnumCodec.TKeypadCommand value) {
		switch (value) {
		case EnumCodec.TKeypadCommand.kKeypadCommand_gotoDisconnectedState:
			return StringLookup.GetString(7698);
		case EnumCodec.TKeypadCommand.kKeypadCommand_identify:
			return StringLookup.GetString(7935);
		case EnumCodec.TKeypadCommand.kKeypadCommand_unidentify:
			return StringLookup.GetString(7895);
		case EnumCodec.TKeypadCommand.kKeypadCommand_buttonPushed:
			return StringLookup.GetString(7885);
		case EnumCodec.TKeypadCommand.kKeypadCommand_touchTimeout:
			return StringLookup.GetString(7841);
		case EnumCodec.TKeypadCommand.kKeypadCommand_proximitySensorDetected:
			return StringLookup.GetString(7813);
		case EnumCodec.TKeypadCommand.kKeypadCommand_faceplateConnected:
			return StringLookup.GetString(8044);
		case EnumCodec.TKeypadCommand.kKeypadCommand_lock:
			return StringLookup.GetString(8010);
		case EnumCodec.TKeypadCommand.kKeypadCommand_unlock:
			return StringLookup.GetString(7974);
		case EnumCodec.TKeypadCommand.kKeypadCommand_setTriggerPage:
			return StringLookup.GetString(7952);
		case EnumCodec.TKeypadCommand.kKeypadCommand_selectButton:
			return StringLookup.GetString(8178);
		case EnumCodec.TKeypadCommand.kKeypadCommand_buttonReleased:
			return StringLookup.GetString(8150);
		case EnumCodec.TKeypadCommand.kKeypadCommand_multiPush:
			return StringLookup.GetString(8136);
		case EnumCodec.TKeypadCommand.kKeypadCommand_multiRelease:
			return StringLookup.GetString(8097);
		case EnumCodec.TKeypadCommand.kKeypadCommand_doubleTap:
			return StringLookup.GetString(8069);
		case EnumCodec.TKeypadCommand.kKeypadCommand_singleTap:
			return StringLookup.GetString(6266);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Builds a four-byte big-endian value by shifting the accumulator left eight bits before each
	/// byte. For example, 0x00 0x00 0x01 0x02 gives 0x00000102 = 258. The uint-to-int cast runs
	/// unchecked by default, so 0xFF 0xFF 0xFF 0xFE becomes -2 instead of throwing. All four
	/// positions from offset must lie inside the buffer.
	/// </summary>
	public static int ReadDeviceStatus(byte[] buffer, int offset, out EnumCodec.DeviceStatus value) {
		uint raw = 0;
		raw = (raw << 8) | buffer[offset];
		raw = (raw << 8) | buffer[offset + 1];
		raw = (raw << 8) | buffer[offset + 2];
		raw = (raw << 8) | buffer[offset + 3];
		value = (EnumCodec.DeviceStatus)(int)raw;
		return offset + 4;
	}

	/// <summary>
	/// The (uint)(int) cast keeps the bit pattern, so -2 becomes 0xFFFFFFFE and is written as FF FF
	/// FF FE. All 32 bits round-trip through ReadDeviceStatus.
	/// </summary>
	public static int WriteDeviceStatus(byte[] buffer, int offset, EnumCodec.DeviceStatus value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)((raw >> 24) & 0xff);
		buffer[offset + 1] = (byte)((raw >> 16) & 0xff);
		buffer[offset + 2] = (byte)((raw >> 8) & 0xff);
		buffer[offset + 3] = (byte)(raw & 0xff);
		return offset + 4;
	}

	/// <summary>
	/// Always 4, the one width here that covers a full 32-bit value.
	/// </summary>
	public static int DeviceStatusSize(EnumCodec.DeviceStatus value) {
		return 4;
	}

	/// <summary>
	/// Only the three declared members get their own strings. Values between or beyond them return
	/// the fallback.
	/// </summary>
	public static string DescribeDeviceStatus(EnumCodec.DeviceStatus value) {
		switch (value) {
		case EnumCodec.DeviceStatus.LowerBound:
			return StringLookup.GetString(6227);
		case EnumCodec.DeviceStatus.ExtendedBound:
			return StringLookup.GetString(6223);
		case EnumCodec.DeviceStatus.UpperBound:
			return StringLookup.GetString(6182);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// The nineteen declared instruction types each map to their own id. A switch on an enum does
	/// not reject undeclared values, so those reach the default branch.
	/// </summary>
	public static string DescribeShowInstructionType(EnumCodec.ShowInstructionType value) {
		switch (value) {
		case EnumCodec.ShowInstructionType.kShowInstructionType_Scene:
			return StringLookup.GetString(6160);
		case EnumCodec.ShowInstructionType.kShowInstructionType_SceneStep:
			return StringLookup.GetString(6391);
		case EnumCodec.ShowInstructionType.kShowInstructionType_Loop:
			return StringLookup.GetString(6358);
		case EnumCodec.ShowInstructionType.kShowInstructionType_Cct:
			return StringLookup.GetString(6348);
		case EnumCodec.ShowInstructionType.kShowInstructionType_DimmingProfileScene:
			return StringLookup.GetString(6309);
		case EnumCodec.ShowInstructionType.kShowInstructionType_SceneWithDim:
			return StringLookup.GetString(6282);
		case EnumCodec.ShowInstructionType.kShowInstructionType_PlayContent:
			return StringLookup.GetString(6504);
		case EnumCodec.ShowInstructionType.kShowInstructionType_Trace:
			return StringLookup.GetString(6473);
		case EnumCodec.ShowInstructionType.kShowInstructionType_Sals:
			return StringLookup.GetString(6444);
		case EnumCodec.ShowInstructionType.kShowInstructionType_DmxScene:
			return StringLookup.GetString(6402);
		case EnumCodec.ShowInstructionType.kShowInstructionType_DmxSceneStep:
			return StringLookup.GetString(6628);
		case EnumCodec.ShowInstructionType.kShowInstructionType_KeypadCommand:
			return StringLookup.GetString(6594);
		case EnumCodec.ShowInstructionType.kShowInstructionType_DmxMode:
			return StringLookup.GetString(6561);
		case EnumCodec.ShowInstructionType.kShowInstructionType_SetTT:
			return StringLookup.GetString(6530);
		case EnumCodec.ShowInstructionType.kShowInstructionType_GenericStep:
			return StringLookup.GetString(6777);
		case EnumCodec.ShowInstructionType.kShowInstructionType_SceneWithMb:
			return StringLookup.GetString(6726);
		case EnumCodec.ShowInstructionType.kShowInstructionType_DimmingProfileSceneWithMb:
			return StringLookup.GetString(6695);
		case EnumCodec.ShowInstructionType.kShowInstructionType_RemoteShow:
			return StringLookup.GetString(6902);
		case EnumCodec.ShowInstructionType.kShowInstructionType_ContentPointer:
			return StringLookup.GetString(6870);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads one byte at offset and casts it to FaderMode. Returns offset + 1.
	/// </summary>
	public static int ReadFaderMode(byte[] buffer, int offset, out EnumCodec.FaderMode value) {
		uint raw = 0;
		raw = (raw << 8) | buffer[offset];
		value = (EnumCodec.FaderMode)(int)raw;
		return offset + 1;
	}

	/// <summary>
	/// Stores the low 8 bits of the mode. A value above 255 loses its high bits.
	/// </summary>
	public static int WriteFaderMode(byte[] buffer, int offset, EnumCodec.FaderMode value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}

	/// <summary>
	/// Always 1, whatever the value.
	/// </summary>
	public static int FaderModeSize(EnumCodec.FaderMode value) {
		return 1;
	}

	/// <summary>
	/// Only the two declared modes have their own strings. Everything else gets the fallback.
	/// </summary>
	public static string DescribeFaderMode(EnumCodec.FaderMode value) {
		switch (value) {
		case EnumCodec.FaderMode.Primary:
			return StringLookup.GetString(6834);
		case EnumCodec.FaderMode.Extended:
			return StringLookup.GetString(6817);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a two-byte big-endian trigger mode. For example, bytes 0x12 0x34 give 0x1234 = 4660.
	/// Returns offset + 2.
	/// </summary>
	public static int ReadTriggerMode(byte[] buffer, int offset, out EnumCodec.TriggerMode value) {
		uint raw = 0;
		raw = (raw << 8) | buffer[offset];
		raw = (raw << 8) | buffer[offset + 1];
		value = (EnumCodec.TriggerMode)(int)raw;
		return offset + 2;
	}

	/// <summary>
	/// Writes the high byte at offset and the low byte after it, the reverse of the reader. Only
	/// 0..65535 round-trips.
	/// </summary>
	public static int WriteTriggerMode(byte[] buffer, int offset, EnumCodec.TriggerMode value) {
		uint raw = (uint)(int)value;
		buffer[offset] = (byte)((raw >> 8) & 0xff);
		buffer[offset + 1] = (byte)(raw & 0xff);
		return offset + 2;
	}

	/// <summary>
	/// Always 2, matching the trigger-mode reader and writer.
	/// </summary>
	public static int TriggerModeSize(EnumCodec.TriggerMode value) {
		return 2;
	}

	/// <summary>
	/// The four declared trigger-mode members each have their own id. A numeric value between two
	/// of them is not matched and returns the fallback.
	/// </summary>
	public static string DescribeTriggerMode(EnumCodec.TriggerMode value) {
		switch (value) {
		case EnumCodec.TriggerMode.LowRangeStart:
			return StringLookup.GetString(6798);
		case EnumCodec.TriggerMode.LowRangeEnd:
			return StringLookup.GetString(7022);
		case EnumCodec.TriggerMode.HighRangeStart:
			return StringLookup.GetString(6976);
		case EnumCodec.TriggerMode.HighRangeEnd:
			return StringLookup.GetString(6968);
		default:
			return StringLookup.GetString(23269);
		}
	}
}
