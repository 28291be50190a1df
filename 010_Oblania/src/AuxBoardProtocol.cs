public partial class AuxBoardProtocol
{
    public const int DefaultLimit = 60;

    /// <summary>
    /// Opcodes take one byte on the wire. From 0x00 to 0x19 each request has an even value and its
    /// response is the next odd value: for example, readFlash 0x0E is answered by readFlashResponse
    /// 0x0F. The values from 0x1A upward are not paired that way and leave gaps, such as 0x1B–0x1F
    /// and 0x21–0x23.
    /// </summary>
    public enum TAuxBoardI2COpcode 
    {
        kAuxBoardI2COpcode_AuxBoardInit = 0x00,
        kAuxBoardI2COpcode_AuxBoardInitResponse = 0x01,
        kAuxBoardI2COpcode_AuxBoardHeartbeat = 0x02,
        kAuxBoardI2COpcode_AuxBoardHeartbeatResponse = 0x03,
        kAuxBoardI2COpcode_goIntoBootloader = 0x04,
        kAuxBoardI2COpcode_goIntoBootloaderResponse = 0x05,
        kAuxBoardI2COpcode_readXData = 0x06,
        kAuxBoardI2COpcode_readXDataResponse = 0x07,
        kAuxBoardI2COpcode_writeXData = 0x08,
        kAuxBoardI2COpcode_writeXDataResponse = 0x09,
        kAuxBoardI2COpcode_reboot = 0x0A,
        kAuxBoardI2COpcode_rebootResponse = 0x0B,
        kAuxBoardI2COpcode_getUniqueID = 0x0C,
        kAuxBoardI2COpcode_getUniqueIDResponse = 0x0D,
        kAuxBoardI2COpcode_readFlash = 0x0E,
        kAuxBoardI2COpcode_readFlashResponse = 0x0F,
        kAuxBoardI2COpcode_writeFlash = 0x10,
        kAuxBoardI2COpcode_writeFlashResponse = 0x11,
        kAuxBoardI2COpcode_eraseFlash = 0x12,
        kAuxBoardI2COpcode_eraseFlashResponse = 0x13,
        kAuxBoardI2COpcode_calibrateTempSensor = 0x14,
        kAuxBoardI2COpcode_calibrateTempSensorResponse = 0x15,
        kAuxBoardI2COpcode_readTempSensorToken = 0x16,
        kAuxBoardI2COpcode_readTempSensorTokenResponse = 0x17,
        kAuxBoardI2COpcode_setTempSensorToken = 0x18,
        kAuxBoardI2COpcode_setTempSensorTokenResponse = 0x19,
        kAuxBoardI2COpcode_checkIfInBootloader = 0x1A,
        kAuxBoardI2COpcode_notInBootloader = 0x20,
        kAuxBoardI2COpcode_bootloaderFrameStartByte = 0x24,
        kAuxBoardI2COpcode_bootloaderACK = 0x40,
        kAuxBoardI2COpcode_bootloaderRANGEerror = 0x41,
        kAuxBoardI2COpcode_bootloaderCRCerror = 0x43,
        kAuxBoardI2COpcode_bootloaderErrorFrame = 0x44,
        kAuxBoardI2COpcode_bootloaderVersion = 0x90,
    };

    /// <summary>
    /// Shifting the zero start value leaves only the byte at offset, so the result ranges from 0 to
    /// 255. The cast accepts any byte, including ones with no declared opcode such as 0x1B, and
    /// GetI2COpcodeName then reports those through its default branch. Returning offset + 1 lets
    /// callers chain reads. offset must lie inside buffer or the index throws.
    /// </summary>
    public static int ReadI2COpcode(byte[] buffer, int offset, out TAuxBoardI2COpcode opcode)
    {
        uint value = 0;
        value = (value << 8) | buffer[offset];
        opcode = (TAuxBoardI2COpcode)value;
        return offset + 1;
    }

    /// <summary>
    /// Only the low eight bits are kept, which loses nothing for the declared opcodes because the
    /// largest is 0x90. The next free offset is returned so writes can be chained with the other
    /// Write helpers.
    /// </summary>
    public static int WriteI2COpcode(byte[] buffer, int offset, TAuxBoardI2COpcode opcode)
    {
        uint value = (uint)opcode;
        buffer[offset] = (byte)(value & 0xFF);
        return offset + 1;
    }

    /// <summary>
    /// The argument is ignored: every opcode is one byte, which matches the one-byte advance of
    /// ReadI2COpcode and WriteI2COpcode.
    /// </summary>
    public static int GetI2COpcodeSize(TAuxBoardI2COpcode opcode)
    {
        return 1;
    }

    /// <summary>
    /// Each declared opcode maps to display text fetched from StringLookup by numeric id. The ids
    /// do not follow opcode order, so a new opcode needs its own case here.
    /// </summary>
    public static string GetI2COpcodeName(TAuxBoardI2COpcode opcode)
    {
        switch (opcode)
        {
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInit:
                return StringLookup.GetString(24019);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardInitResponse:
                return StringLookup.GetString(23987);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeat:
                return StringLookup.GetString(23963);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_AuxBoardHeartbeatResponse:
                return StringLookup.GetString(24164);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_goIntoBootloader:
                return StringLookup.GetString(24137);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_goIntoBootloaderResponse:
                return StringLookup.GetString(24085);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXData:
                return StringLookup.GetString(24313);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readXDataResponse:
                return StringLookup.GetString(24282);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXData:
                return StringLookup.GetString(24231);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeXDataResponse:
                return StringLookup.GetString(24217);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_reboot:
                return StringLookup.GetString(24419);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_rebootResponse:
                return StringLookup.GetString(24409);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueID:
                return StringLookup.GetString(24359);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_getUniqueIDResponse:
                return StringLookup.GetString(24326);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlash:
                return StringLookup.GetString(24545);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readFlashResponse:
                return StringLookup.GetString(24514);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlash:
                return StringLookup.GetString(24495);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_writeFlashResponse:
                return StringLookup.GetString(24449);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlash:
                return StringLookup.GetString(22635);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_eraseFlashResponse:
                return StringLookup.GetString(22605);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensor:
                return StringLookup.GetString(22551);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_calibrateTempSensorResponse:
                return StringLookup.GetString(22782);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorToken:
                return StringLookup.GetString(22721);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_readTempSensorTokenResponse:
                return StringLookup.GetString(22696);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorToken:
                return StringLookup.GetString(22907);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_setTempSensorTokenResponse:
                return StringLookup.GetString(22853);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_checkIfInBootloader:
                return StringLookup.GetString(22807);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_notInBootloader:
                return StringLookup.GetString(23038);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderFrameStartByte:
                return StringLookup.GetString(23005);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderACK:
                return StringLookup.GetString(22945);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderRANGEerror:
                return StringLookup.GetString(22926);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderCRCerror:
                return StringLookup.GetString(23126);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderErrorFrame:
                return StringLookup.GetString(23088);
            case TAuxBoardI2COpcode.kAuxBoardI2COpcode_bootloaderVersion:
                return StringLookup.GetString(23064);
            // Undeclared bytes that ReadI2COpcode cast into the enum end up here. The same lookup
            // id serves as the fallback in every Name method of this class.
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Only version 0 is declared for the heartbeat and for its response. Each has its own Read,
    /// Write, Size and Name helpers, so the two version fields can change independently.
    /// </summary>
    public enum TAuxBoardHeartbeatVer 
    {
        kAuxBoardHeartbeatVer0 = 0x00,
    };

    public enum TAuxBoardHeartbeatResponseVer 
    {
        kAuxBoardHeartbeatResponseVer0 = 0x00,
    };

    /// <summary>
    /// Green and red sit on separate bits, so the values work as a mask, but only off, green and
    /// red have names. A byte of 0x03 casts without error, yet GetLedColorMaskName returns the
    /// fallback string for it.
    /// </summary>
    public enum TAuxBoardLEDColorMask 
    {
        kAuxBoardLEDColorMask_off = 0x00,
        kAuxBoardLEDColorMask_green = 0x01,
        kAuxBoardLEDColorMask_red = 0x02,
    };

    /// <summary>
    /// This follows the same one-byte pattern as ReadI2COpcode: the byte at offset becomes the mask
    /// without any check, and offset + 1 is returned.
    /// </summary>
    public static int ReadLedColorMask(byte[] buffer, int offset, out TAuxBoardLEDColorMask mask)
    {
        uint value = 0;
        value = (value << 8) | buffer[offset];
        mask = (TAuxBoardLEDColorMask)value;
        return offset + 1;
    }

    /// <summary>
    /// Writes the low byte of the mask and returns offset + 1 for chaining.
    /// </summary>
    public static int WriteLedColorMask(byte[] buffer, int offset, TAuxBoardLEDColorMask mask)
    {
        uint value = (uint)mask;
        buffer[offset] = (byte)(value & 0xFF);
        return offset + 1;
    }

    /// <summary>
    /// The size is one byte whatever mask is passed.
    /// </summary>
    public static int GetLedColorMaskSize(TAuxBoardLEDColorMask mask)
    {
        return 1;
    }

    public static string GetLedColorMaskName(TAuxBoardLEDColorMask mask)
    {
        switch (mask)
        {
            case TAuxBoardLEDColorMask.kAuxBoardLEDColorMask_off:
                return StringLookup.GetString(23277);
            case TAuxBoardLEDColorMask.kAuxBoardLEDColorMask_green:
                return StringLookup.GetString(23235);
            case TAuxBoardLEDColorMask.kAuxBoardLEDColorMask_red:
                return StringLookup.GetString(23207);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Stores a two-state value as 0 or 1 in one byte. ReadFlagState also accepts any other byte,
    /// and GetFlagStateName then falls to its default case, for example for 0x02.
    /// </summary>
    public enum FlagState 
    {
        Unset = 0x00,
        Set = 0x01,
    };

    /// <summary>
    /// Reads one byte into state without checking it against Unset or Set, and returns the next
    /// offset.
    /// </summary>
    public static int ReadFlagState(byte[] buffer, int offset, out FlagState state)
    {
        uint value = 0;
        value = (value << 8) | buffer[offset];
        state = (FlagState)value;
        return offset + 1;
    }

    public static int WriteFlagState(byte[] buffer, int offset, FlagState state)
    {
        uint value = (uint)state;
        buffer[offset] = (byte)(value & 0xFF);
        return offset + 1;
    }

    public static int GetFlagStateSize(FlagState state)
    {
        return 1;
    }

    public static string GetFlagStateName(FlagState state)
    {
        switch (state)
        {
            case FlagState.Unset:
                return StringLookup.GetString(23197);
            case FlagState.Set:
                return StringLookup.GetString(23421);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// The byte is not compared with the declared versions, so any value from 0 to 255 comes back
    /// as a TAuxBoardHeartbeatVer and advances offset by one.
    /// </summary>
    public static int ReadHeartbeatVersion(byte[] buffer, int offset, out TAuxBoardHeartbeatVer version)
    {
        uint value = 0;
        value = (value << 8) | buffer[offset];
        version = (TAuxBoardHeartbeatVer)value;
        return offset + 1;
    }

    public static int WriteHeartbeatVersion(byte[] buffer, int offset, TAuxBoardHeartbeatVer version)
    {
        uint value = (uint)version;
        buffer[offset] = (byte)(value & 0xFF);
        return offset + 1;
    }

    public static int GetHeartbeatVersionSize(TAuxBoardHeartbeatVer version)
    {
        return 1;
    }

    /// <summary>
    /// Version 0 is the only declared value, so one comparison covers it and every other byte gets
    /// the shared fallback text.
    /// </summary>
    public static string GetHeartbeatVersionName(TAuxBoardHeartbeatVer version)
    {
        if (version == TAuxBoardHeartbeatVer.kAuxBoardHeartbeatVer0)
        {
            return StringLookup.GetString(23388);
        }
        return StringLookup.GetString(23269);
    }

    /// <summary>
    /// Mirrors ReadHeartbeatVersion for the response version type: it reads one unchecked byte and
    /// advances offset by one.
    /// </summary>
    public static int ReadHeartbeatResponseVersion(byte[] buffer, int offset, out TAuxBoardHeartbeatResponseVer version)
    {
        uint value = 0;
        value = (value << 8) | buffer[offset];
        version = (TAuxBoardHeartbeatResponseVer)value;
        return offset + 1;
    }

    /// <summary>
    /// Writes the low byte of the response version and returns the next offset.
    /// </summary>
    public static int WriteHeartbeatResponseVersion(byte[] buffer, int offset, TAuxBoardHeartbeatResponseVer version)
    {
        uint value = (uint)version;
        buffer[offset] = (byte)(value & 0xFF);
        return offset + 1;
    }

    public static int GetHeartbeatResponseVersionSize(TAuxBoardHeartbeatResponseVer version)
    {
        return 1;
    }

    /// <summary>
    /// As with the request version, only version 0 has a name of its own.
    /// </summary>
    public static string GetHeartbeatResponseVersionName(TAuxBoardHeartbeatResponseVer version)
    {
        if (version == TAuxBoardHeartbeatResponseVer.kAuxBoardHeartbeatResponseVer0)
        {
            return StringLookup.GetString(23351);
        }
        return StringLookup.GetString(23269);
    }
}
