public partial class EnumCodec
{
	public static string GetPublishOptionName(EnumCodec.PublishOptions value)
	{
		switch (value)
		{
		case EnumCodec.PublishOptions.kPublishOption_None:
			return StringLookup.GetString(88358);
		case EnumCodec.PublishOptions.kPublishOption_Dtw:
			return StringLookup.GetString(88338);
		case EnumCodec.PublishOptions.kPublishOption_Dim:
			return StringLookup.GetString(88321);
		case EnumCodec.PublishOptions.kPublishOption_Brightness:
			return StringLookup.GetString(88572);
		case EnumCodec.PublishOptions.kPublishOption_WhiteLevel:
			return StringLookup.GetString(88530);
		case EnumCodec.PublishOptions.kPublishOption_FactoryDtw:
			return StringLookup.GetString(88520);
		case EnumCodec.PublishOptions.kPublishOption_FactoryDim:
			return StringLookup.GetString(88494);
		case EnumCodec.PublishOptions.kPublishOption_FactoryBrightness:
			return StringLookup.GetString(88452);
		case EnumCodec.PublishOptions.kPublishOption_FactoryWhiteLevel:
			return StringLookup.GetString(88677);
		case EnumCodec.PublishOptions.kPublishOption_MinBrightness:
			return StringLookup.GetString(88642);
		case EnumCodec.PublishOptions.kPublishOption_Vls:
			return StringLookup.GetString(88615);
		case EnumCodec.PublishOptions.kPublishOption_AllUser:
			return StringLookup.GetString(88594);
		case EnumCodec.PublishOptions.kPublishOption_AllFactory:
			return StringLookup.GetString(88589);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Decodes the byte at offset as a LampStateType and returns offset + 1, so callers can chain
	/// reads by passing each returned offset to the next Read call. Any byte from 0 to 255 is cast
	/// to the enum without a range check, even one that matches no named member.
	/// </summary>
	public static int ReadLampStateType(byte[] buffer, int offset, out EnumCodec.LampStateType value)
	{
		uint num = 0u;
		// Shifting the zero accumulator left by 8 before OR-ing in the byte leaves just that byte:
		// for buffer[offset] = 0x02, num becomes 2. A null buffer, or an offset outside the array,
		// throws here before value is assigned.
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.LampStateType)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the value as one byte at offset and returns offset + 1, the same step
	/// ReadLampStateType takes. A Write followed by a Read at the same offset therefore returns any
	/// value from 0 to 255 unchanged.
	/// </summary>
	public static int WriteLampStateType(byte[] buffer, int offset, EnumCodec.LampStateType value)
	{
		uint num = (uint)value;
		// Masking keeps only the low 8 bits. A value of 0x1A5 is stored as 0xA5 and reads back as
		// 0xA5, so values above 255 do not survive a round trip.
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	/// <summary>
	/// Returns 1 for every value, which matches the single byte that the Write and Read methods
	/// advance. Callers can add these sizes up to allocate a buffer before writing.
	/// </summary>
	public static int GetLampStateTypeSize(EnumCodec.LampStateType value)
	{
		return 1;
	}

	/// <summary>
	/// Only VLS and CCT have their own string ids. Any other value, such as an unnamed byte
	/// produced by ReadLampStateType, gets the fallback id 23269, which every Name method in this
	/// file shares.
	/// </summary>
	public static string GetLampStateTypeName(EnumCodec.LampStateType value)
	{
		switch (value)
		{
		case EnumCodec.LampStateType.kLampStateType_VLS:
			return StringLookup.GetString(88803);
		case EnumCodec.LampStateType.kLampStateType_CCT:
			return StringLookup.GetString(88798);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a PAMode from the single byte at offset and returns the index just past it. The offset
	/// must lie inside buffer, or the array access throws.
	/// </summary>
	public static int ReadPAMode(byte[] buffer, int offset, out EnumCodec.PAMode value)
	{
		uint num = 0u;
		// Only one byte is folded in, so num never exceeds 255; for example, a byte of 0x04 gives
		// PAMode value 4.
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.PAMode)num;
		return offset + 1;
	}

	/// <summary>
	/// Stores the PAMode in one byte and returns offset + 1, so the next field starts directly
	/// after it.
	/// </summary>
	public static int WritePAMode(byte[] buffer, int offset, EnumCodec.PAMode value)
	{
		uint num = (uint)value;
		// Truncates to the low byte: a value of 300 is written as 300 & 255 = 44.
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetPAModeSize(EnumCodec.PAMode value)
	{
		return 1;
	}

	/// <summary>
	/// Each of the five antenna actions maps to its own id in StringLookup.GetString. The switch
	/// compares exact values, so a byte decoded by ReadPAMode that matches none of them falls to
	/// the default.
	/// </summary>
	public static string GetPAModeName(EnumCodec.PAMode value)
	{
		switch (value)
		{
		case EnumCodec.PAMode.setAntennaAction_DeferToPhyToken:
			return StringLookup.GetString(88781);
		case EnumCodec.PAMode.setAntennaAction_PA:
			return StringLookup.GetString(88746);
		case EnumCodec.PAMode.setAntennaAction_NoPA:
			return StringLookup.GetString(88710);
		case EnumCodec.PAMode.setAntennaAction_PA_ExternalAntenna:
			return StringLookup.GetString(88944);
		case EnumCodec.PAMode.setAntennaAction_UseCEPowerLevels:
			return StringLookup.GetString(88924);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Decodes one byte as a DiagnosticMode and advances offset by one. No check is made against
	/// the three named levels.
	/// </summary>
	public static int ReadDiagnosticMode(byte[] buffer, int offset, out EnumCodec.DiagnosticMode value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.DiagnosticMode)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the DiagnosticMode as a single byte. Values wider than a byte lose their upper bits
	/// to the mask below.
	/// </summary>
	public static int WriteDiagnosticMode(byte[] buffer, int offset, EnumCodec.DiagnosticMode value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	/// <summary>
	/// The size is fixed at 1 regardless of value, which is consistent with the one-byte Read and
	/// Write.
	/// </summary>
	public static int GetDiagnosticModeSize(EnumCodec.DiagnosticMode value)
	{
		return 1;
	}

	/// <summary>
	/// Three levels have text of their own. Any other decoded value shows the shared fallback text
	/// instead.
	/// </summary>
	public static string GetDiagnosticModeName(EnumCodec.DiagnosticMode value)
	{
		switch (value)
		{
		case EnumCodec.DiagnosticMode.LevelZero:
			return StringLookup.GetString(88890);
		case EnumCodec.DiagnosticMode.LevelOne:
			return StringLookup.GetString(88861);
		case EnumCodec.DiagnosticMode.LevelTwo:
			return StringLookup.GetString(89084);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a RadioTestName from one byte. The result is whatever the byte holds, whether or not
	/// it is a named member.
	/// </summary>
	public static int ReadRadioTestName(byte[] buffer, int offset, out EnumCodec.RadioTestName value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.RadioTestName)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the low byte of the RadioTestName at offset and returns the next free offset.
	/// </summary>
	public static int WriteRadioTestName(byte[] buffer, int offset, EnumCodec.RadioTestName value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetRadioTestNameSize(EnumCodec.RadioTestName value)
	{
		return 1;
	}

	/// <summary>
	/// With a single named member, an if replaces the switch. Only radioTestName_testPins gets id
	/// 89049, and every other value returns the fallback.
	/// </summary>
	public static string GetRadioTestNameName(EnumCodec.RadioTestName value)
	{
		if (value == EnumCodec.RadioTestName.radioTestName_testPins)
		{
			return StringLookup.GetString(89049);
		}
		return StringLookup.GetString(23269);
	}

	/// <summary>
	/// Decodes the byte at offset as a TDCDiagnosticCommandCode without validating it against the
	/// three listed codes.
	/// </summary>
	public static int ReadTDCDiagnosticCommandCode(byte[] buffer, int offset, out EnumCodec.TDCDiagnosticCommandCode value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.TDCDiagnosticCommandCode)num;
		return offset + 1;
	}

	/// <summary>
	/// One byte per command code; any bits above the lowest eight are dropped by the mask.
	/// </summary>
	public static int WriteTDCDiagnosticCommandCode(byte[] buffer, int offset, EnumCodec.TDCDiagnosticCommandCode value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetTDCDiagnosticCommandCodeSize(EnumCodec.TDCDiagnosticCommandCode value)
	{
		return 1;
	}

	/// <summary>
	/// The Get, Reset and production-info codes each have their own id. A command byte outside
	/// these three still yields a string, namely the fallback text, rather than throwing.
	/// </summary>
	public static string GetTDCDiagnosticCommandCodeName(EnumCodec.TDCDiagnosticCommandCode value)
	{
		switch (value)
		{
		case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetButtonPushedMask:
			return StringLookup.GetString(89008);
		case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_ResetButtonPushedMask:
			return StringLookup.GetString(88965);
		case EnumCodec.TDCDiagnosticCommandCode.kDCDiagnosticCommandCode_GetTriacProductionInfo:
			return StringLookup.GetString(87124);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a TShowFadeTimeCmd from a single byte at offset and returns offset + 1.
	/// </summary>
	public static int ReadTShowFadeTimeCmd(byte[] buffer, int offset, out EnumCodec.TShowFadeTimeCmd value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.TShowFadeTimeCmd)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the fade-time command as one byte; writing it, then reading it back at the same
	/// offset, returns the same command.
	/// </summary>
	public static int WriteTShowFadeTimeCmd(byte[] buffer, int offset, EnumCodec.TShowFadeTimeCmd value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetTShowFadeTimeCmdSize(EnumCodec.TShowFadeTimeCmd value)
	{
		return 1;
	}

	/// <summary>
	/// Only the Get and Set commands are named; any other byte falls to the default id.
	/// </summary>
	public static string GetTShowFadeTimeCmdName(EnumCodec.TShowFadeTimeCmd value)
	{
		switch (value)
		{
		case EnumCodec.TShowFadeTimeCmd.kShowFadeTime_Get:
			return StringLookup.GetString(87076);
		case EnumCodec.TShowFadeTimeCmd.kShowFadeTime_Set:
			return StringLookup.GetString(87058);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads one byte as an EShowAction and returns the offset after it.
	/// </summary>
	public static int ReadEShowAction(byte[] buffer, int offset, out EnumCodec.EShowAction value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.EShowAction)num;
		return offset + 1;
	}

	/// <summary>
	/// Encodes the show action in one byte, keeping only its low 8 bits.
	/// </summary>
	public static int WriteEShowAction(byte[] buffer, int offset, EnumCodec.EShowAction value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetEShowActionSize(EnumCodec.EShowAction value)
	{
		return 1;
	}

	/// <summary>
	/// The set and append actions map to separate ids; anything else returns the fallback.
	/// </summary>
	public static string GetEShowActionName(EnumCodec.EShowAction value)
	{
		switch (value)
		{
		case EnumCodec.EShowAction.kShowAction_set:
			return StringLookup.GetString(87040);
		case EnumCodec.EShowAction.kShowAction_append:
			return StringLookup.GetString(87280);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Decodes an EOptionSelect from one byte. Because the cast is unchecked, any byte value
	/// becomes an enum value.
	/// </summary>
	public static int ReadEOptionSelect(byte[] buffer, int offset, out EnumCodec.EOptionSelect value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.EOptionSelect)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the option selector as a single masked byte and returns offset + 1.
	/// </summary>
	public static int WriteEOptionSelect(byte[] buffer, int offset, EnumCodec.EOptionSelect value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetEOptionSelectSize(EnumCodec.EOptionSelect value)
	{
		return 1;
	}

	/// <summary>
	/// The three option selectors each have an id. The switch matches exact values only, so a byte
	/// equal to none of them returns the fallback.
	/// </summary>
	public static string GetEOptionSelectName(EnumCodec.EOptionSelect value)
	{
		switch (value)
		{
		case EnumCodec.EOptionSelect.kOptionSelect_useContentMbValue:
			return StringLookup.GetString(87279);
		case EnumCodec.EOptionSelect.kOptionSelect_ignoreMb:
			return StringLookup.GetString(87247);
		case EnumCodec.EOptionSelect.kOptionSelect_useFade:
			return StringLookup.GetString(87206);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a ShowFlag from the single byte at offset and advances by one.
	/// </summary>
	public static int ReadShowFlag(byte[] buffer, int offset, out EnumCodec.ShowFlag value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.ShowFlag)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the ShowFlag's low byte at offset.
	/// </summary>
	public static int WriteShowFlag(byte[] buffer, int offset, EnumCodec.ShowFlag value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetShowFlagSize(EnumCodec.ShowFlag value)
	{
		return 1;
	}

	/// <summary>
	/// Three results are named. Because the switch needs an exact match, any other byte, including
	/// one combining the bits of several members, shows the fallback text.
	/// </summary>
	public static string GetShowFlagName(EnumCodec.ShowFlag value)
	{
		switch (value)
		{
		case EnumCodec.ShowFlag.ResultFirst:
			return StringLookup.GetString(87184);
		case EnumCodec.ShowFlag.ResultSecond:
			return StringLookup.GetString(87176);
		case EnumCodec.ShowFlag.ResultThird:
			return StringLookup.GetString(87403);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads an ErrorCode from one byte, so at most 256 distinct codes can be carried in this
	/// field.
	/// </summary>
	public static int ReadErrorCode(byte[] buffer, int offset, out EnumCodec.ErrorCode value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.ErrorCode)num;
		return offset + 1;
	}

	/// <summary>
	/// Stores the ErrorCode in one byte. For example, a value of 0x0102 would be written as 0x02.
	/// </summary>
	public static int WriteErrorCode(byte[] buffer, int offset, EnumCodec.ErrorCode value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetErrorCodeSize(EnumCodec.ErrorCode value)
	{
		return 1;
	}

	/// <summary>
	/// Slot0 through Slot18 each map to a distinct string id, 19 cases in all; any value outside
	/// them returns the fallback.
	/// </summary>
	public static string GetErrorCodeName(EnumCodec.ErrorCode value)
	{
		switch (value)
		{
		case EnumCodec.ErrorCode.Slot0:
			return StringLookup.GetString(87369);
		case EnumCodec.ErrorCode.Slot1:
			return StringLookup.GetString(87341);
		case EnumCodec.ErrorCode.Slot2:
			return StringLookup.GetString(87296);
		case EnumCodec.ErrorCode.Slot3:
			return StringLookup.GetString(87527);
		case EnumCodec.ErrorCode.Slot4:
			return StringLookup.GetString(87512);
		case EnumCodec.ErrorCode.Slot5:
			return StringLookup.GetString(87477);
		case EnumCodec.ErrorCode.Slot6:
			return StringLookup.GetString(87446);
		case EnumCodec.ErrorCode.Slot7:
			return StringLookup.GetString(87438);
		case EnumCodec.ErrorCode.Slot8:
			return StringLookup.GetString(87654);
		case EnumCodec.ErrorCode.Slot9:
			return StringLookup.GetString(87643);
		case EnumCodec.ErrorCode.Slot10:
			return StringLookup.GetString(87612);
		case EnumCodec.ErrorCode.Slot11:
			return StringLookup.GetString(87569);
		case EnumCodec.ErrorCode.Slot12:
			return StringLookup.GetString(87794);
		case EnumCodec.ErrorCode.Slot13:
			return StringLookup.GetString(87767);
		case EnumCodec.ErrorCode.Slot14:
			return StringLookup.GetString(87752);
		case EnumCodec.ErrorCode.Slot15:
			return StringLookup.GetString(87725);
		case EnumCodec.ErrorCode.Slot16:
			return StringLookup.GetString(87694);
		case EnumCodec.ErrorCode.Slot17:
			return StringLookup.GetString(87907);
		case EnumCodec.ErrorCode.Slot18:
			return StringLookup.GetString(87887);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a DeviceSetting from one byte and returns offset + 1.
	/// </summary>
	public static int ReadDeviceSetting(byte[] buffer, int offset, out EnumCodec.DeviceSetting value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.DeviceSetting)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the DeviceSetting as a single byte; the mask drops any higher bits.
	/// </summary>
	public static int WriteDeviceSetting(byte[] buffer, int offset, EnumCodec.DeviceSetting value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetDeviceSettingSize(EnumCodec.DeviceSetting value)
	{
		return 1;
	}

	/// <summary>
	/// Bank0 through Bank7, eight members, each have their own id. A bank byte outside these gets
	/// the default text.
	/// </summary>
	public static string GetDeviceSettingName(EnumCodec.DeviceSetting value)
	{
		switch (value)
		{
		case EnumCodec.DeviceSetting.Bank0:
			return StringLookup.GetString(87843);
		case EnumCodec.DeviceSetting.Bank1:
			return StringLookup.GetString(87833);
		case EnumCodec.DeviceSetting.Bank2:
			return StringLookup.GetString(88051);
		case EnumCodec.DeviceSetting.Bank3:
			return StringLookup.GetString(88041);
		case EnumCodec.DeviceSetting.Bank4:
			return StringLookup.GetString(88015);
		case EnumCodec.DeviceSetting.Bank5:
			return StringLookup.GetString(87973);
		case EnumCodec.DeviceSetting.Bank6:
			return StringLookup.GetString(87963);
		case EnumCodec.DeviceSetting.Bank7:
			return StringLookup.GetString(86129);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Decodes a FlagOption from the byte at offset; the byte is not checked against the members.
	/// </summary>
	public static int ReadFlagOption(byte[] buffer, int offset, out EnumCodec.FlagOption value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.FlagOption)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the FlagOption's low byte and returns the index after it.
	/// </summary>
	public static int WriteFlagOption(byte[] buffer, int offset, EnumCodec.FlagOption value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetFlagOptionSize(EnumCodec.FlagOption value)
	{
		return 1;
	}

	/// <summary>
	/// Only Active is named, with id 86124; every other value, whichever it is, returns the
	/// fallback.
	/// </summary>
	public static string GetFlagOptionName(EnumCodec.FlagOption value)
	{
		if (value == EnumCodec.FlagOption.Active)
		{
			return StringLookup.GetString(86124);
		}
		return StringLookup.GetString(23269);
	}

	/// <summary>
	/// Reads an ETelnetLampStatus from one byte at offset.
	/// </summary>
	public static int ReadETelnetLampStatus(byte[] buffer, int offset, out EnumCodec.ETelnetLampStatus value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.ETelnetLampStatus)num;
		return offset + 1;
	}

	/// <summary>
	/// Encodes the lamp status in one byte and returns offset + 1.
	/// </summary>
	public static int WriteETelnetLampStatus(byte[] buffer, int offset, EnumCodec.ETelnetLampStatus value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetETelnetLampStatusSize(EnumCodec.ETelnetLampStatus value)
	{
		return 1;
	}

	/// <summary>
	/// Off, On and Unknown each have an id, so the enum's own Unknown member shows different text
	/// from an unnamed byte, which takes the default.
	/// </summary>
	public static string GetETelnetLampStatusName(EnumCodec.ETelnetLampStatus value)
	{
		switch (value)
		{
		case EnumCodec.ETelnetLampStatus.kTelnetLampStatus_Off:
			return StringLookup.GetString(86082);
		case EnumCodec.ETelnetLampStatus.kTelnetLampStatus_On:
			return StringLookup.GetString(86076);
		case EnumCodec.ETelnetLampStatus.kTelnetLampStatus_Unknown:
			return StringLookup.GetString(86057);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a TestMode from one byte and advances the offset by one.
	/// </summary>
	public static int ReadTestMode(byte[] buffer, int offset, out EnumCodec.TestMode value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.TestMode)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the TestMode as one masked byte.
	/// </summary>
	public static int WriteTestMode(byte[] buffer, int offset, EnumCodec.TestMode value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetTestModeSize(EnumCodec.TestMode value)
	{
		return 1;
	}

	/// <summary>
	/// Only Override has a name; all other values share the fallback id.
	/// </summary>
	public static string GetTestModeName(EnumCodec.TestMode value)
	{
		if (value == EnumCodec.TestMode.Override)
		{
			return StringLookup.GetString(86031);
		}
		return StringLookup.GetString(23269);
	}

	/// <summary>
	/// Decodes a ConnectionState from the single byte at offset.
	/// </summary>
	public static int ReadConnectionState(byte[] buffer, int offset, out EnumCodec.ConnectionState value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.ConnectionState)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the ConnectionState's low byte; the value read back is the original value &amp; 255.
	/// </summary>
	public static int WriteConnectionState(byte[] buffer, int offset, EnumCodec.ConnectionState value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetConnectionStateSize(EnumCodec.ConnectionState value)
	{
		return 1;
	}

	/// <summary>
	/// The None, Partial and Full match states each map to their own id; anything else returns the
	/// default.
	/// </summary>
	public static string GetConnectionStateName(EnumCodec.ConnectionState value)
	{
		switch (value)
		{
		case EnumCodec.ConnectionState.MatchNone:
			return StringLookup.GetString(86271);
		case EnumCodec.ConnectionState.MatchPartial:
			return StringLookup.GetString(86235);
		case EnumCodec.ConnectionState.MatchFull:
			return StringLookup.GetString(86183);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads an aux-board opcode from one byte. Request and response opcodes come through this same
	/// decoder, and nothing here tells them apart.
	/// </summary>
	public static int ReadTAuxBoardCommandOpcode(byte[] buffer, int offset, out EnumCodec.TAuxBoardCommandOpcode value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.TAuxBoardCommandOpcode)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the opcode as a single byte at offset and returns offset + 1.
	/// </summary>
	public static int WriteTAuxBoardCommandOpcode(byte[] buffer, int offset, EnumCodec.TAuxBoardCommandOpcode value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetTAuxBoardCommandOpcodeSize(EnumCodec.TAuxBoardCommandOpcode value)
	{
		return 1;
	}

	/// <summary>
	/// The request and response opcodes are listed as separate members, each with its own id: six
	/// pairs, twelve cases. An opcode byte outside them returns the fallback.
	/// </summary>
	public static string GetTAuxBoardCommandOpcodeName(EnumCodec.TAuxBoardCommandOpcode value)
	{
		switch (value)
		{
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_clearFWUpdateToken:
			return StringLookup.GetString(86170);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_clearFWUpdateTokenResponse:
			return StringLookup.GetString(86368);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeToken:
			return StringLookup.GetString(86334);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeTokenResponse:
			return StringLookup.GetString(86276);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateToken:
			return StringLookup.GetString(86482);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateTokenResponse:
			return StringLookup.GetString(86458);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeToken:
			return StringLookup.GetString(86410);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeTokenResponse:
			return StringLookup.GetString(86608);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeat:
			return StringLookup.GetString(86574);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeatResponse:
			return StringLookup.GetString(86774);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQuery:
			return StringLookup.GetString(86726);
		case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQueryResponse:
			return StringLookup.GetString(86701);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a TAuxBoardCommandType from one byte and returns offset + 1.
	/// </summary>
	public static int ReadTAuxBoardCommandType(byte[] buffer, int offset, out EnumCodec.TAuxBoardCommandType value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.TAuxBoardCommandType)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the command type's low byte at offset.
	/// </summary>
	public static int WriteTAuxBoardCommandType(byte[] buffer, int offset, EnumCodec.TAuxBoardCommandType value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetTAuxBoardCommandTypeSize(EnumCodec.TAuxBoardCommandType value)
	{
		return 1;
	}

	/// <summary>
	/// Only the i2c and n2 message types are named; other bytes fall to the default.
	/// </summary>
	public static string GetTAuxBoardCommandTypeName(EnumCodec.TAuxBoardCommandType value)
	{
		switch (value)
		{
		case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage:
			return StringLookup.GetString(86904);
		case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message:
			return StringLookup.GetString(86872);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Decodes a TAuxBoardCommandStatus from the single byte at offset.
	/// </summary>
	public static int ReadTAuxBoardCommandStatus(byte[] buffer, int offset, out EnumCodec.TAuxBoardCommandStatus value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.TAuxBoardCommandStatus)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the command status as one masked byte and returns the next offset.
	/// </summary>
	public static int WriteTAuxBoardCommandStatus(byte[] buffer, int offset, EnumCodec.TAuxBoardCommandStatus value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetTAuxBoardCommandStatusSize(EnumCodec.TAuxBoardCommandStatus value)
	{
		return 1;
	}

	/// <summary>
	/// The ok and i2cError statuses each have an id; any other status byte returns the fallback
	/// text rather than throwing.
	/// </summary>
	public static string GetTAuxBoardCommandStatusName(EnumCodec.TAuxBoardCommandStatus value)
	{
		switch (value)
		{
		case EnumCodec.TAuxBoardCommandStatus.kAuxBoardCommandStatus_ok:
			return StringLookup.GetString(86843);
		case EnumCodec.TAuxBoardCommandStatus.kAuxBoardCommandStatus_i2cError:
			return StringLookup.GetString(86801);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads the fader options from one byte. Whatever bits the byte holds are kept as they are in
	/// the enum value.
	/// </summary>
	public static int ReadEFaderCommandOptions(byte[] buffer, int offset, out EnumCodec.EFaderCommandOptions value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.EFaderCommandOptions)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the fader options in one byte, so only the low 8 bits of the value are kept.
	/// </summary>
	public static int WriteEFaderCommandOptions(byte[] buffer, int offset, EnumCodec.EFaderCommandOptions value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	public static int GetEFaderCommandOptionsSize(EnumCodec.EFaderCommandOptions value)
	{
		return 1;
	}

	/// <summary>
	/// Seven options are matched by exact value. A byte that equals none of them, such as a
	/// combination of several options' bits, returns the fallback.
	/// </summary>
	public static string GetEFaderCommandOptionsName(EnumCodec.EFaderCommandOptions value)
	{
		switch (value)
		{
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_absolute:
			return StringLookup.GetString(87025);
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_additive:
			return StringLookup.GetString(86998);
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_start:
			return StringLookup.GetString(86991);
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_stop:
			return StringLookup.GetString(86969);
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_lowerToOff:
			return StringLookup.GetString(86930);
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_doNotRaiseFromOff:
			return StringLookup.GetString(86921);
		case EnumCodec.EFaderCommandOptions.kFaderCmdOption_noBacktracking:
			return StringLookup.GetString(85079);
		default:
			return StringLookup.GetString(23269);
		}
	}

	/// <summary>
	/// Reads a ReportFormat from the single byte at offset and returns offset + 1, following the
	/// same layout as every Read method in this file.
	/// </summary>
	public static int ReadReportFormat(byte[] buffer, int offset, out EnumCodec.ReportFormat value)
	{
		uint num = 0u;
		num = (num << 8 | (uint)buffer[offset]);
		value = (EnumCodec.ReportFormat)num;
		return offset + 1;
	}

	/// <summary>
	/// Writes the ReportFormat's low byte at offset; like the other Write methods, it advances by
	/// exactly one.
	/// </summary>
	public static int WriteReportFormat(byte[] buffer, int offset, EnumCodec.ReportFormat value)
	{
		uint num = (uint)value;
		buffer[offset] = (byte)(num & 255u);
		return offset + 1;
	}

	/// <summary>
	/// Fixed at 1, matching the one byte that ReadReportFormat and WriteReportFormat each consume.
	/// </summary>
	public static int GetReportFormatSize(EnumCodec.ReportFormat value)
	{
		return 1;
	}
}
