public partial class EnumCodec {

    public static int SizeOfShowFadeTimeCmd(EnumCodec.TShowFadeTimeCmd value) { 
		return 1;
	}

	public static string NameOfShowFadeTimeCmd(EnumCodec.TShowFadeTimeCmd value) {
		
			switch (value) {	
			case EnumCodec.TShowFadeTimeCmd.kShowFadeTime_Get: return "kShowFadeTime_Get";
			case EnumCodec.TShowFadeTimeCmd.kShowFadeTime_Set: return "kShowFadeTime_Set"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Decodes the byte at offset as an EShowAction and returns offset + 1. Each return value can
	/// be fed as the offset of the next Read call, so fields are parsed in sequence. An offset at
	/// or past buffer.Length throws IndexOutOfRangeException, and value is never assigned.
	/// </summary>
	public static int ReadShowAction(byte[] buffer, int offset, out EnumCodec.EShowAction value) {
		uint raw = 0;
		// Shifting the zero start changes nothing, so raw equals the single byte and lies in
		// 0..255. For example, byte 0x02 gives raw 2.
		raw = raw << 8 | buffer[offset];
		// The cast does not check that raw names a defined member, so any byte from 0 to 255
		// becomes an EShowAction. NameOfShowAction reports an undefined one as "unknown".
		value = (EnumCodec.EShowAction)raw;
		return offset + 1;
	}
	
    /// <summary>
    /// Stores value as one byte at offset and returns offset + 1, mirroring ReadShowAction. A Write
    /// followed by a Read at the same offset gives back any value in 0..255 unchanged.
    /// </summary>
    public static int WriteShowAction(byte[] buffer, int offset, EnumCodec.EShowAction value) { 
    	uint raw = (uint)value;
    	// Masking keeps only the low 8 bits, so a value above 255 is stored modulo 256. For
    	// example, 0x1234 writes 0x34 and reads back as 0x34.
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    /// <summary>
    /// Reports 1 whatever value is passed, matching the one byte WriteShowAction stores. Callers
    /// can add such sizes to size a buffer before writing.
    /// </summary>
    public static int SizeOfShowAction(EnumCodec.EShowAction value) { 
		return 1;
	}

	/// <summary>
	/// Maps each listed member to its own identifier text. Any value matching no case falls to
	/// default, such as a byte read from a buffer that names no member.
	/// </summary>
	public static string NameOfShowAction(EnumCodec.EShowAction value) {
		
			switch (value) {	
			case EnumCodec.EShowAction.kShowAction_set: return "kShowAction_set";
			case EnumCodec.EShowAction.kShowAction_append: return "kShowAction_append"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Same one-byte layout as ReadShowAction: the byte at offset becomes the enum value without a
	/// range check, and the return is the next offset to read.
	/// </summary>
	public static int ReadOptionSelect(byte[] buffer, int offset, out EnumCodec.EOptionSelect value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.EOptionSelect)raw;
		return offset + 1;
	}
	
    /// <summary>
    /// Only the low byte of the value reaches the buffer. The returned offset + 1 lets the next
    /// field be written straight after it.
    /// </summary>
    public static int WriteOptionSelect(byte[] buffer, int offset, EnumCodec.EOptionSelect value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfOptionSelect(EnumCodec.EOptionSelect value) { 
		return 1;
	}

	/// <summary>
	/// Matching is by exact value, so only the three listed members produce their names. Every
	/// other value returns "unknown".
	/// </summary>
	public static string NameOfOptionSelect(EnumCodec.EOptionSelect value) {
		
			switch (value) {	
			case EnumCodec.EOptionSelect.kOptionSelect_useContentMbValue: return "kOptionSelect_useContentMbValue";
			case EnumCodec.EOptionSelect.kOptionSelect_ignoreMb: return "kOptionSelect_ignoreMb";
			case EnumCodec.EOptionSelect.kOptionSelect_useFade: return "kOptionSelect_useFade"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// A byte that is none of the listed error values still decodes without error. Spotting such a
	/// value is left to the caller, for instance through NameOfProvisioningError returning
	/// "unknown".
	/// </summary>
	public static int ReadProvisioningError(byte[] buffer, int offset, out EnumCodec.ProvisioningError value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.ProvisioningError)raw;
		return offset + 1;
	}
	
    /// <summary>
    /// Writes the low byte of the error value and returns offset + 1. The matching read restores
    /// the same value when it lies in 0..255.
    /// </summary>
    public static int WriteProvisioningError(byte[] buffer, int offset, EnumCodec.ProvisioningError value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfProvisioningError(EnumCodec.ProvisioningError value) { 
		return 1;
	}

	public static string NameOfProvisioningError(EnumCodec.ProvisioningError value) {
		
			switch (value) {	
			case EnumCodec.ProvisioningError.kProvisioningError_None: return "kProvisioningError_None";
			case EnumCodec.ProvisioningError.kProvisioningError_Consecutive: return "kProvisioningError_Consecutive";
			case EnumCodec.ProvisioningError.kProvisioningError_NonConsecutive: return "kProvisioningError_NonConsecutive"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// raw is at most 255 here. Any OtpPatchStatus member whose numeric value is larger could never
	/// come back from this read.
	/// </summary>
	public static int ReadOtpPatchStatus(byte[] buffer, int offset, out EnumCodec.OtpPatchStatus value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.OtpPatchStatus)raw;
		return offset + 1;
	}
	
    /// <summary>
    /// Keeps only the low byte of the status before storing it. Two statuses whose values differ
    /// only above bit 7 would therefore write the same byte.
    /// </summary>
    public static int WriteOtpPatchStatus(byte[] buffer, int offset, EnumCodec.OtpPatchStatus value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfOtpPatchStatus(EnumCodec.OtpPatchStatus value) { 
		return 1;
	}

	/// <summary>
	/// All nineteen cases must carry distinct numeric values, because C# rejects duplicate case
	/// constants. A new member that reuses an existing value cannot get its own case here.
	/// </summary>
	public static string NameOfOtpPatchStatus(EnumCodec.OtpPatchStatus value) {
		
			
			switch (value) {	
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_PatchNeeded: return "kOTPPatchStatus_PatchNeeded";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramOTP: return "kOTPPatchStatus_ProgramOTP";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP: return "kOTPPatchStatus_ProgramMTP";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_NotPatchable: return "kOTPPatchStatus_NotPatchable";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_Fail: return "kOTPPatchStatus_Fail";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_CriticalFail: return "kOTPPatchStatus_CriticalFail";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_Success: return "kOTPPatchStatus_Success";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_MTPFail: return "kOTPPatchStatus_MTPFail";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_0: return "kOTPPatchStatus_ProgramMTP_0";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_1: return "kOTPPatchStatus_ProgramMTP_1";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_2: return "kOTPPatchStatus_ProgramMTP_2";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_3: return "kOTPPatchStatus_ProgramMTP_3";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_4: return "kOTPPatchStatus_ProgramMTP_4";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_5: return "kOTPPatchStatus_ProgramMTP_5";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_6: return "kOTPPatchStatus_ProgramMTP_6";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_7: return "kOTPPatchStatus_ProgramMTP_7";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramMTP_8: return "kOTPPatchStatus_ProgramMTP_8";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ConditionalPatching: return "kOTPPatchStatus_ConditionalPatching";
			case EnumCodec.OtpPatchStatus.kOTPPatchStatus_ProgramOTP2: return "kOTPPatchStatus_ProgramOTP2"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the patch site as one unchecked byte and returns the next offset. A byte naming no
	/// listed site still produces a value, which NameOfOtpPatchSite shows as "unknown".
	/// </summary>
	public static int ReadOtpPatchSite(byte[] buffer, int offset, out EnumCodec.OtpPatchSite value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.OtpPatchSite)raw;
		return offset + 1;
	}
	
    public static int WriteOtpPatchSite(byte[] buffer, int offset, EnumCodec.OtpPatchSite value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfOtpPatchSite(EnumCodec.OtpPatchSite value) { 
		return 1;
	}

	/// <summary>
	/// Case order says nothing about encoded values, because the switch matches by value. Listing
	/// kOTPPatchSite_Secondary_0 before kOTPPatchSite_Primary implies no ordering of their bytes.
	/// </summary>
	public static string NameOfOtpPatchSite(EnumCodec.OtpPatchSite value) {
		
			switch (value) {	
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Secondary_0: return "kOTPPatchSite_Secondary_0";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Primary: return "kOTPPatchSite_Primary";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Secondary_1: return "kOTPPatchSite_Secondary_1";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Secondary_2: return "kOTPPatchSite_Secondary_2";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Secondary_3: return "kOTPPatchSite_Secondary_3";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Secondary_4: return "kOTPPatchSite_Secondary_4";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Secondary_5: return "kOTPPatchSite_Secondary_5";
			case EnumCodec.OtpPatchSite.kOTPPatchSite_Done: return "kOTPPatchSite_Done"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Decodes the byte at offset unchanged into GroupMbControlFlag. No bits are masked or tested
	/// on the way in.
	/// </summary>
	public static int ReadGroupMbControlFlag(byte[] buffer, int offset, out EnumCodec.GroupMbControlFlag value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.GroupMbControlFlag)raw;
		return offset + 1;
	}
	
    public static int WriteGroupMbControlFlag(byte[] buffer, int offset, EnumCodec.GroupMbControlFlag value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfGroupMbControlFlag(EnumCodec.GroupMbControlFlag value) { 
		return 1;
	}

	/// <summary>
	/// Only one member is named. Any value not exactly equal to kBelridorGroupMbControlMask returns
	/// "unknown", including one that shares some but not all of its bits.
	/// </summary>
	public static string NameOfGroupMbControlFlag(EnumCodec.GroupMbControlFlag value) {
		
			
			switch (value) {	
			case EnumCodec.GroupMbControlFlag.kBelridorGroupMbControlMask: return "kBelridorGroupMbControlMask"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the lamp status as a single byte and returns offset + 1 for the next field.
	/// </summary>
	public static int ReadTelnetLampStatus(byte[] buffer, int offset, out EnumCodec.ETelnetLampStatus value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.ETelnetLampStatus)raw;
		return offset + 1;
	}
	
    public static int WriteTelnetLampStatus(byte[] buffer, int offset, EnumCodec.ETelnetLampStatus value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfTelnetLampStatus(EnumCodec.ETelnetLampStatus value) { 
		return 1;
	}

	/// <summary>
	/// The default text "unknown" is lowercase and differs from the name of
	/// kTelnetLampStatus_Unknown. A caller can therefore tell an undefined byte from the defined
	/// Unknown member by the returned string.
	/// </summary>
	public static string NameOfTelnetLampStatus(EnumCodec.ETelnetLampStatus value) {
		
			switch (value) {	
			case EnumCodec.ETelnetLampStatus.kTelnetLampStatus_Off: return "kTelnetLampStatus_Off";
			case EnumCodec.ETelnetLampStatus.kTelnetLampStatus_On: return "kTelnetLampStatus_On";
			case EnumCodec.ETelnetLampStatus.kTelnetLampStatus_Unknown: return "kTelnetLampStatus_Unknown"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Decodes one byte as GroupsPerBlock without comparing it to the enum's single listed member.
	/// </summary>
	public static int ReadGroupsPerBlock(byte[] buffer, int offset, out EnumCodec.GroupsPerBlock value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.GroupsPerBlock)raw;
		return offset + 1;
	}
	
    public static int WriteGroupsPerBlock(byte[] buffer, int offset, EnumCodec.GroupsPerBlock value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfGroupsPerBlock(EnumCodec.GroupsPerBlock value) { 
		return 1;
	}

	/// <summary>
	/// With one case, every value except kGroupsPerBlock's own returns "unknown".
	/// </summary>
	public static string NameOfGroupsPerBlock(EnumCodec.GroupsPerBlock value) {
		
			
			switch (value) {	
			case EnumCodec.GroupsPerBlock.kGroupsPerBlock: return "kGroupsPerBlock"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the lock command byte and returns offset + 1. A byte outside the three listed commands
	/// is kept as an undefined enum value and is not rejected.
	/// </summary>
	public static int ReadRadioLockCommand(byte[] buffer, int offset, out EnumCodec.RadioLockCommand value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.RadioLockCommand)raw;
		return offset + 1;
	}
	
    public static int WriteRadioLockCommand(byte[] buffer, int offset, EnumCodec.RadioLockCommand value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfRadioLockCommand(EnumCodec.RadioLockCommand value) { 
		return 1;
	}

	/// <summary>
	/// Names the two acquire stages and the test command. Anything else, including a value between
	/// or beyond them, returns "unknown".
	/// </summary>
	public static string NameOfRadioLockCommand(EnumCodec.RadioLockCommand value) {
		
			switch (value) {	
			case EnumCodec.RadioLockCommand.kRadioLockCommand_AcquireLockStage0: return "kRadioLockCommand_AcquireLockStage0";
			case EnumCodec.RadioLockCommand.kRadioLockCommand_AcquireLockStage1: return "kRadioLockCommand_AcquireLockStage1";
			case EnumCodec.RadioLockCommand.kRadioLockCommand_TestLock: return "kRadioLockCommand_TestLock"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the opcode from the byte at offset and returns offset + 1, so parsing can continue at
	/// the byte after it.
	/// </summary>
	public static int ReadAuxBoardCommandOpcode(byte[] buffer, int offset, out EnumCodec.TAuxBoardCommandOpcode value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.TAuxBoardCommandOpcode)raw;
		return offset + 1;
	}
	
    /// <summary>
    /// Writes the opcode's low byte. The return is the position for whatever the caller encodes
    /// next.
    /// </summary>
    public static int WriteAuxBoardCommandOpcode(byte[] buffer, int offset, EnumCodec.TAuxBoardCommandOpcode value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfAuxBoardCommandOpcode(EnumCodec.TAuxBoardCommandOpcode value) { 
		return 1;
	}

	/// <summary>
	/// Each request and its response are separate cases, so each must have its own numeric value.
	/// The returned text is the only place this method tells them apart.
	/// </summary>
	public static string NameOfAuxBoardCommandOpcode(EnumCodec.TAuxBoardCommandOpcode value) {
		
			switch (value) {	
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_clearFWUpdateToken: return "kAuxBoardCommandOpcode_clearFWUpdateToken";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_clearFWUpdateTokenResponse: return "kAuxBoardCommandOpcode_clearFWUpdateTokenResponse";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeToken: return "kAuxBoardCommandOpcode_setN2TestModeToken";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_setN2TestModeTokenResponse: return "kAuxBoardCommandOpcode_setN2TestModeTokenResponse";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateToken: return "kAuxBoardCommandOpcode_getFWUpdateToken";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getFWUpdateTokenResponse: return "kAuxBoardCommandOpcode_getFWUpdateTokenResponse";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeToken: return "kAuxBoardCommandOpcode_getN2TestModeToken";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_getN2TestModeTokenResponse: return "kAuxBoardCommandOpcode_getN2TestModeTokenResponse";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeat: return "kAuxBoardCommandOpcode_disableHeartbeat";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_disableHeartbeatResponse: return "kAuxBoardCommandOpcode_disableHeartbeatResponse";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQuery: return "kAuxBoardCommandOpcode_heartbeatStateQuery";
			case EnumCodec.TAuxBoardCommandOpcode.kAuxBoardCommandOpcode_heartbeatStateQueryResponse: return "kAuxBoardCommandOpcode_heartbeatStateQueryResponse"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the command type as one byte without checking it against the two listed types.
	/// </summary>
	public static int ReadAuxBoardCommandType(byte[] buffer, int offset, out EnumCodec.TAuxBoardCommandType value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.TAuxBoardCommandType)raw;
		return offset + 1;
	}
	
    public static int WriteAuxBoardCommandType(byte[] buffer, int offset, EnumCodec.TAuxBoardCommandType value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfAuxBoardCommandType(EnumCodec.TAuxBoardCommandType value) { 
		return 1;
	}

	/// <summary>
	/// Only the two listed types are named. Any other decoded byte returns "unknown".
	/// </summary>
	public static string NameOfAuxBoardCommandType(EnumCodec.TAuxBoardCommandType value) {
		
			switch (value) {	
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_i2cMessage: return "kAuxBoardCommandType_i2cMessage";
			case EnumCodec.TAuxBoardCommandType.kAuxBoardCommandType_n2Message: return "kAuxBoardCommandType_n2Message"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Decodes the status byte at offset and returns offset + 1.
	/// </summary>
	public static int ReadAuxBoardCommandStatus(byte[] buffer, int offset, out EnumCodec.TAuxBoardCommandStatus value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.TAuxBoardCommandStatus)raw;
		return offset + 1;
	}
	
    public static int WriteAuxBoardCommandStatus(byte[] buffer, int offset, EnumCodec.TAuxBoardCommandStatus value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfAuxBoardCommandStatus(EnumCodec.TAuxBoardCommandStatus value) { 
		return 1;
	}

	/// <summary>
	/// Only the two listed statuses produce a name. Any other byte read from a buffer returns
	/// "unknown" rather than an error.
	/// </summary>
	public static string NameOfAuxBoardCommandStatus(EnumCodec.TAuxBoardCommandStatus value) {
		
			switch (value) {	
			case EnumCodec.TAuxBoardCommandStatus.kAuxBoardCommandStatus_ok: return "kAuxBoardCommandStatus_ok";
			case EnumCodec.TAuxBoardCommandStatus.kAuxBoardCommandStatus_i2cError: return "kAuxBoardCommandStatus_i2cError"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the options as one raw byte. Several bits set together are kept exactly as read, not
	/// split or checked.
	/// </summary>
	public static int ReadFaderCommandOptions(byte[] buffer, int offset, out EnumCodec.EFaderCommandOptions value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.EFaderCommandOptions)raw;
		return offset + 1;
	}
	
    public static int WriteFaderCommandOptions(byte[] buffer, int offset, EnumCodec.EFaderCommandOptions value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfFaderCommandOptions(EnumCodec.EFaderCommandOptions value) { 
		return 1;
	}

	/// <summary>
	/// The switch matches whole values only. A byte equal to the bitwise OR of two members' values
	/// gets a name only if that OR equals a listed member; otherwise it returns "unknown".
	/// </summary>
	public static string NameOfFaderCommandOptions(EnumCodec.EFaderCommandOptions value) {
		
			switch (value) {	
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_absolute: return "kFaderCmdOption_absolute";
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_additive: return "kFaderCmdOption_additive";
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_start: return "kFaderCmdOption_start";
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_stop: return "kFaderCmdOption_stop";
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_lowerToOff: return "kFaderCmdOption_lowerToOff";
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_doNotRaiseFromOff: return "kFaderCmdOption_doNotRaiseFromOff";
			case EnumCodec.EFaderCommandOptions.kFaderCmdOption_noBacktracking: return "kFaderCmdOption_noBacktracking"; 
			default: return "unknown"; }

	}

	/// <summary>
	/// Reads the opcode byte and returns offset + 1, like the other Read methods in this class.
	/// </summary>
	public static int ReadVerifiedInterpanOpcode(byte[] buffer, int offset, out EnumCodec.VerifiedInterpanOpcode value) {
		uint raw = 0;
		raw = raw << 8 | buffer[offset];
		value = (EnumCodec.VerifiedInterpanOpcode)raw;
		return offset + 1;
	}
	
    public static int WriteVerifiedInterpanOpcode(byte[] buffer, int offset, EnumCodec.VerifiedInterpanOpcode value) { 
    	uint raw = (uint)value;
    	buffer[offset] = (byte)(raw & 0xff);
		return offset + 1;
	}
    public static int SizeOfVerifiedInterpanOpcode(EnumCodec.VerifiedInterpanOpcode value) { 
		return 1;
	}

	/// <summary>
	/// Names the command and status-response opcodes. Any other value returns "unknown".
	/// </summary>
	public static string NameOfVerifiedInterpanOpcode(EnumCodec.VerifiedInterpanOpcode value) {
		
			switch (value) {	
			case EnumCodec.VerifiedInterpanOpcode.ktVerifiedInterpanOpcode_command: return "ktVerifiedInterpanOpcode_command";
			case EnumCodec.VerifiedInterpanOpcode.ktVerifiedInterpanOpcode_statusResponse: return "ktVerifiedInterpanOpcode_statusResponse"; 
			default: return "unknown"; }

	}
    /// <summary>
    /// Like the other SizeOf methods, returns 1 regardless of the value passed.
    /// </summary>
    public static int SizeOfVerifiedInterpanStatus(EnumCodec.TVerifiedInterpanStatus value) { 
		return 1;
	}

	/// <summary>
	/// Exact-value match on the two listed statuses. Every other value returns "unknown".
	/// </summary>
	public static string NameOfVerifiedInterpanStatus(EnumCodec.TVerifiedInterpanStatus value) {
		
			switch (value) {	
			case EnumCodec.TVerifiedInterpanStatus.kVerifiedInterpanStatus_success: return "kVerifiedInterpanStatus_success";
			case EnumCodec.TVerifiedInterpanStatus.kVerifiedInterpanStatus_oneOrMoreQueuesFull: return "kVerifiedInterpanStatus_oneOrMoreQueuesFull"; 
			default: return "unknown"; }

	}
    public static int SizeOfVerifiedInterpanOptions(EnumCodec.TVerifiedInterpanOptions value) { 
		return 1;
	}

	/// <summary>
	/// Only the two listed options are named. A value combining them, unless it equals one of them,
	/// returns "unknown".
	/// </summary>
	public static string NameOfVerifiedInterpanOptions(EnumCodec.TVerifiedInterpanOptions value) {
		
			switch (value) {	
			case EnumCodec.TVerifiedInterpanOptions.kVerifiedInterpanOptions_none: return "kVerifiedInterpanOptions_none";
			case EnumCodec.TVerifiedInterpanOptions.kVerifiedInterpanOptions_waitForGrouptrackerCommit: return "kVerifiedInterpanOptions_waitForGrouptrackerCommit"; 
			default: return "unknown"; }

	}
    /// <summary>
    /// Constant 1 for every TShowFilterMode value.
    /// </summary>
    public static int SizeOfShowFilterMode(EnumCodec.TShowFilterMode value) { 
		return 1;
	}

	/// <summary>
	/// Maps the three listed filter modes to their names. Any other value falls to default.
	/// </summary>
	public static string NameOfShowFilterMode(EnumCodec.TShowFilterMode value) {
		
			switch (value) {	
			case EnumCodec.TShowFilterMode.kShowFilterMode_off: return "kShowFilterMode_off";
			case EnumCodec.TShowFilterMode.kShowFilterMode_colorOnly: return "kShowFilterMode_colorOnly";
			case EnumCodec.TShowFilterMode.kShowFilterMode_any: return "kShowFilterMode_any"; 
			default: return "unknown"; }

	}
    /// <summary>
    /// Returns 1 whatever DeviceFamilyType value is given.
    /// </summary>
    public static int SizeOfDeviceFamilyType(EnumCodec.DeviceFamilyType value) { 
		return 1;
	}

	/// <summary>
	/// kDeviceFamilyType_Unknown returns its own full name, while a value matching no case returns
	/// the lowercase "unknown". The two strings therefore mark different cases.
	/// </summary>
	public static string NameOfDeviceFamilyType(EnumCodec.DeviceFamilyType value) {
		
			switch (value) {	
			case EnumCodec.DeviceFamilyType.kDeviceFamilyType_OblaniaStandAlone: return "kDeviceFamilyType_OblaniaStandAlone";
			case EnumCodec.DeviceFamilyType.kDeviceFamilyType_ResiHwqs: return "kDeviceFamilyType_ResiHwqs";
			case EnumCodec.DeviceFamilyType.kDeviceFamilyType_CommQuantum: return "kDeviceFamilyType_CommQuantum";
			case EnumCodec.DeviceFamilyType.kDeviceFamilyType_Unknown: return "kDeviceFamilyType_Unknown"; 
			default: return "unknown"; }

	}
    /// <summary>
    /// Constant 1 for every SPIDebugCommand value.
    /// </summary>
    public static int SizeOfSPIDebugCommand(EnumCodec.SPIDebugCommand value) { 
		return 1;
	}

	/// <summary>
	/// Queries, resets and their responses are separate cases, so each needs a distinct numeric
	/// value. Anything else returns "unknown".
	/// </summary>
	public static string NameOfSPIDebugCommand(EnumCodec.SPIDebugCommand value) {
		
			switch (value) {	
			case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrors: return "kSPIDebugCommand_queryErrors";
			case EnumCodec.SPIDebugCommand.kSPIDebugCommand_queryErrorsResponse: return "kSPIDebugCommand_queryErrorsResponse";
			case EnumCodec.SPIDebugCommand.kSPIDebugCommand_resetErrors: return "kSPIDebugCommand_resetErrors";
			case EnumCodec.SPIDebugCommand.kSPIDebugCommand_resetErrorsResponse: return "kSPIDebugCommand_resetErrorsResponse"; 
			default: return "unknown"; }

	}
    /// <summary>
    /// Constant 1 for every TEnableOrDisableConfigFile value.
    /// </summary>
    public static int SizeOfEnableOrDisableConfigFile(EnumCodec.TEnableOrDisableConfigFile value) { 
		return 1;
	}

	/// <summary>
	/// Names only the exact disable and enable members. Any other value returns "unknown".
	/// </summary>
	public static string NameOfEnableOrDisableConfigFile(EnumCodec.TEnableOrDisableConfigFile value) {
		
			switch (value) {	
			case EnumCodec.TEnableOrDisableConfigFile.kEnableOrDisableConfigFile_disable: return "kEnableOrDisableConfigFile_disable";
			case EnumCodec.TEnableOrDisableConfigFile.kEnableOrDisableConfigFile_enable: return "kEnableOrDisableConfigFile_enable"; 
			default: return "unknown"; }

	}

}
