/*
 * Converts enum values to and from big-endian bytes in a caller-supplied buffer, reports how many
 * bytes each one takes on the wire, and maps each value to a display string. Every Read and Write
 * method takes a start offset and returns the offset just past what it touched, so a caller can
 * chain field reads or writes through one buffer without counting bytes itself. SizeOf values
 * match the byte counts Read and Write use: one byte for most types and two for ExtendedOpcode,
 * DeviceStatusCode and PublishOptions. Label methods pass a fixed numeric id per member to
 * StringLookup.GetString, and every unmatched value falls back to the shared id 23269.
 */
using System.Text;

public partial class EnumCodec
{

    /// <summary>
    /// Picks a string id from the mode. Only the three listed members get their own id. Any other
    /// value, including one cast from a raw byte that names no member, reaches the default and gets
    /// the fallback id 23269 that every label method here shares.
    /// </summary>
    public static string NodeTestModeLabel(EnumCodec.KNodetestMode mode)
    {
        // The result depends only on the value passed in.
        switch (mode)
        {
            case EnumCodec.KNodetestMode.kNodetestMode_Tx:
                return StringLookup.GetString(42952);
            case EnumCodec.KNodetestMode.kNodetestMode_Rx:
                return StringLookup.GetString(42937);
            case EnumCodec.KNodetestMode.kNodetestMode_Stream:
                return StringLookup.GetString(42902);
            default:
                // Keep this fallback id the same as in the other label methods so that
                // unrecognised values look the same everywhere.
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads the single byte at offset and returns offset + 1, the start of the next field. The
    /// buffer must hold index offset; otherwise array indexing throws IndexOutOfRangeException. The
    /// byte is not checked against the enum's members.
    /// </summary>
    public static int ReadRadioHardwareType(byte[] buffer, int offset, out EnumCodec.RadioHardwareType result)
    {
        uint value = default(uint);
        // Shifting the zero start value does nothing, so value is just the byte, 0 to 255; a byte
        // of 0x05 yields 5. The same shift-and-or step repeated once per byte builds a big-endian
        // number in the two-byte readers.
        value = (value << 8 | buffer[offset]);
        // Casting to the enum accepts any number, so a byte that names no member comes through
        // unchanged and its label becomes the fallback string.
        result = (EnumCodec.RadioHardwareType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Stores the value in one byte at offset and returns offset + 1. The byte layout mirrors
    /// ReadRadioHardwareType, so a value from 0 to 255 reads back unchanged.
    /// </summary>
    public static int WriteRadioHardwareType(byte[] buffer, int offset, EnumCodec.RadioHardwareType item)
    {
        uint value = (uint)(int)(item);
        // The mask keeps only the low 8 bits. A value of 300 is stored as 44 (300 & 255) and reads
        // back as 44, so a round trip holds only for 0 to 255.
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Returns a constant and ignores its argument. It must equal the bytes moved by the matching
    /// Read and Write, or callers that add sizes to find offsets would step to the wrong place.
    /// </summary>
    public static int SizeOfRadioHardwareType(EnumCodec.RadioHardwareType item)
    {
        return 1;
    }

    /// <summary>
    /// Three members have their own string ids; every other value returns the fallback id.
    /// </summary>
    public static string RadioHardwareTypeLabel(EnumCodec.RadioHardwareType item)
    {
        switch (item)
        {
            case EnumCodec.RadioHardwareType.kRadioHardwareType_Unknown:
                return StringLookup.GetString(42883);
            case EnumCodec.RadioHardwareType.kRadioHardwareType_EM357:
                return StringLookup.GetString(41062);
            case EnumCodec.RadioHardwareType.kRadioHardwareType_EM3585:
                return StringLookup.GetString(41055);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads two bytes as a big-endian number, most significant byte first, and returns offset + 2.
    /// The buffer must hold indexes offset and offset + 1.
    /// </summary>
    public static int ReadExtendedOpcode(byte[] buffer, int offset, out EnumCodec.ExtendedOpcode result)
    {
        uint value = default(uint);
        // After this line value holds the first byte. The next line moves it up 8 bits and ORs in
        // the second byte.
        value = (value << 8 | buffer[offset]);
        // Worked example: bytes 0x12 then 0x34 give 0x12 << 8 | 0x34 = 0x1234, which is 4660.
        value = (value << 8 | buffer[offset + 1]);
        // A two-byte value is at most 65535, so the conversion to int loses nothing before the
        // enum cast.
        result = (EnumCodec.ExtendedOpcode)(int)(value);
        return offset + 2;
    }

    /// <summary>
    /// Writes the value as two big-endian bytes and returns offset + 2. This is the exact inverse
    /// of ReadExtendedOpcode for values from 0 to 65535.
    /// </summary>
    public static int WriteExtendedOpcode(byte[] buffer, int offset, EnumCodec.ExtendedOpcode item)
    {
        uint value = (uint)(int)(item);
        // The high byte goes first. For 0x1234, 0x12 lands at offset and 0x34 at offset + 1. Bits
        // above 16 are dropped.
        buffer[offset] = (byte)(value >> 8 & 255u);
        buffer[offset + 1] = (byte)(value & 255u);
        return offset + 2;
    }

    /// <summary>
    /// The constant 2 matches the two bytes that ReadExtendedOpcode and WriteExtendedOpcode move.
    /// </summary>
    public static int SizeOfExtendedOpcode(EnumCodec.ExtendedOpcode item)
    {
        return 2;
    }

    /// <summary>
    /// Only the three listed members have their own ids; any other two-byte value gets the
    /// fallback.
    /// </summary>
    public static string ExtendedOpcodeLabel(EnumCodec.ExtendedOpcode item)
    {
        switch (item)
        {
            case EnumCodec.ExtendedOpcode.Low:
                return StringLookup.GetString(41013);
            case EnumCodec.ExtendedOpcode.Medium:
                return StringLookup.GetString(41006);
            case EnumCodec.ExtendedOpcode.High:
                return StringLookup.GetString(40984);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Same one-byte layout as the other single-byte readers: the byte at offset becomes the enum
    /// value, and the method returns offset + 1.
    /// </summary>
    public static int ReadKeypadButtonType(byte[] buffer, int offset, out EnumCodec.TKeypadButtonType result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.TKeypadButtonType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Only the low 8 bits of the value are stored, at offset. The method returns offset + 1.
    /// </summary>
    public static int WriteKeypadButtonType(byte[] buffer, int offset, EnumCodec.TKeypadButtonType item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// The constant 1 must stay in step with the one byte moved by the read and write methods
    /// above.
    /// </summary>
    public static int SizeOfKeypadButtonType(EnumCodec.TKeypadButtonType item)
    {
        return 1;
    }

    /// <summary>
    /// Five members have their own ids. Values outside those five return the fallback id.
    /// </summary>
    public static string KeypadButtonTypeLabel(EnumCodec.TKeypadButtonType item)
    {
        switch (item)
        {
            case EnumCodec.TKeypadButtonType.kKeypadButtonType_scene:
                return StringLookup.GetString(41190);
            case EnumCodec.TKeypadButtonType.kKeypadButtonType_intensity:
                return StringLookup.GetString(41182);
            case EnumCodec.TKeypadButtonType.kKeypadButtonType_step:
                return StringLookup.GetString(41138);
            case EnumCodec.TKeypadButtonType.kKeypadButtonType_power:
                return StringLookup.GetString(41133);
            case EnumCodec.TKeypadButtonType.kKeypadButtonType_lock:
                return StringLookup.GetString(41093);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte as a DiagnosticTestName with no range check, so an unlisted byte yields an
    /// unnamed enum value.
    /// </summary>
    public static int ReadDiagnosticTestName(byte[] buffer, int offset, out EnumCodec.DiagnosticTestName result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.DiagnosticTestName)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the low byte of the value at offset and returns offset + 1.
    /// </summary>
    public static int WriteDiagnosticTestName(byte[] buffer, int offset, EnumCodec.DiagnosticTestName item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// One byte, matching the reader and writer above.
    /// </summary>
    public static int SizeOfDiagnosticTestName(EnumCodec.DiagnosticTestName item)
    {
        return 1;
    }

    /// <summary>
    /// Ten members are listed, and each step-two variant has its own id separate from its first
    /// step. Any other value returns the fallback.
    /// </summary>
    public static string DiagnosticTestLabel(EnumCodec.DiagnosticTestName item)
    {
        switch (item)
        {
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_neighborTableUtilization:
                return StringLookup.GetString(41340);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_numberOfHopsFromSource:
                return StringLookup.GetString(41281);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTest:
                return StringLookup.GetString(41236);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_NHopTestStep2:
                return StringLookup.GetString(41225);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQI:
                return StringLookup.GetString(41431);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_LQIStep2:
                return StringLookup.GetString(41423);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSI:
                return StringLookup.GetString(41376);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_RSSIStep2:
                return StringLookup.GetString(41369);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTest:
                return StringLookup.GetString(41595);
            case EnumCodec.DiagnosticTestName.kDiagnosticTestName_TwoHopStatsTestStep2:
                return StringLookup.GetString(41543);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte at offset into the stored-image opcode enum and returns offset + 1.
    /// </summary>
    public static int ReadUpdateLinearsOpcode(byte[] buffer, int offset, out EnumCodec.TUpdateLinearsWithStoredImageOpcode result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.TUpdateLinearsWithStoredImageOpcode)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the opcode's low byte. A value above 255 would be cut to its low 8 bits.
    /// </summary>
    public static int WriteUpdateLinearsOpcode(byte[] buffer, int offset, EnumCodec.TUpdateLinearsWithStoredImageOpcode item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Constant one-byte size for this opcode type.
    /// </summary>
    public static int SizeOfUpdateLinearsOpcode(EnumCodec.TUpdateLinearsWithStoredImageOpcode item)
    {
        return 1;
    }

    /// <summary>
    /// Six opcode members each map to their own id, and unmatched values go to the fallback.
    /// </summary>
    public static string UpdateLinearsOpcodeLabel(EnumCodec.TUpdateLinearsWithStoredImageOpcode item)
    {
        switch (item)
        {
            case EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnown:
                return StringLookup.GetString(41516);
            case EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartBroadcast:
                return StringLookup.GetString(41699);
            case EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_Stop:
                return StringLookup.GetString(41662);
            case EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartBroadcastAndUnicastToAllKnown:
                return StringLookup.GetString(41607);
            case EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToPreviouslySetSubset:
                return StringLookup.GetString(41806);
            case EnumCodec.TUpdateLinearsWithStoredImageOpcode.kUpdateLinearsWithStoredImageOpcode_StartUnicastToAllKnownAndSkipVersionCheck:
                return StringLookup.GetString(41736);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// One-byte reader for TSatelliteType; the same precondition holds that offset must index into
    /// buffer.
    /// </summary>
    public static int ReadSatelliteType(byte[] buffer, int offset, out EnumCodec.TSatelliteType result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.TSatelliteType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// One-byte writer for TSatelliteType; it returns the next free offset.
    /// </summary>
    public static int WriteSatelliteType(byte[] buffer, int offset, EnumCodec.TSatelliteType item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Size is fixed at one byte whatever the value.
    /// </summary>
    public static int SizeOfSatelliteType(EnumCodec.TSatelliteType item)
    {
        return 1;
    }

    /// <summary>
    /// Six members are listed. The three later ones use ids from a different numeric range than the
    /// first three, but the lookup treats all ids the same way.
    /// </summary>
    public static string SatelliteTypeLabel(EnumCodec.TSatelliteType item)
    {
        switch (item)
        {
            case EnumCodec.TSatelliteType.kSatelliteType_Unknown:
                return StringLookup.GetString(41914);
            case EnumCodec.TSatelliteType.kSatelliteType_Mini:
                return StringLookup.GetString(41877);
            case EnumCodec.TSatelliteType.kSatelliteType_Legacy:
                return StringLookup.GetString(41857);
            case EnumCodec.TSatelliteType.kSatelliteType_KeypadAC:
                return StringLookup.GetString(89211);
            case EnumCodec.TSatelliteType.kSatelliteType_KeypadDC:
                return StringLookup.GetString(89171);
            case EnumCodec.TSatelliteType.kSatelliteType_Cloud:
                return StringLookup.GetString(89163);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte into TDimmerPhaseMode. Bytes other than the two named values still cast
    /// successfully.
    /// </summary>
    public static int ReadDimmerPhaseMode(byte[] buffer, int offset, out EnumCodec.TDimmerPhaseMode result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.TDimmerPhaseMode)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the low byte of the phase mode at offset.
    /// </summary>
    public static int WriteDimmerPhaseMode(byte[] buffer, int offset, EnumCodec.TDimmerPhaseMode item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// One byte, matching the reader and writer.
    /// </summary>
    public static int SizeOfDimmerPhaseMode(EnumCodec.TDimmerPhaseMode item)
    {
        return 1;
    }

    /// <summary>
    /// Only the two named phase modes have their own ids; any other value returns the fallback.
    /// </summary>
    public static string DimmerPhaseModeLabel(EnumCodec.TDimmerPhaseMode item)
    {
        switch (item)
        {
            case EnumCodec.TDimmerPhaseMode.kDimmerPhaseMode_reverse:
                return StringLookup.GetString(89124);
            case EnumCodec.TDimmerPhaseMode.kDimmerPhaseMode_forward:
                return StringLookup.GetString(89117);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// One-byte reader for KeypadCommand; it returns offset + 1 so the next field can be read from
    /// there.
    /// </summary>
    public static int ReadKeypadCommand(byte[] buffer, int offset, out EnumCodec.KeypadCommand result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.KeypadCommand)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// One-byte writer for KeypadCommand; a value of 256 would be stored as 0.
    /// </summary>
    public static int WriteKeypadCommand(byte[] buffer, int offset, EnumCodec.KeypadCommand item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Fixed size of one byte.
    /// </summary>
    public static int SizeOfKeypadCommand(EnumCodec.KeypadCommand item)
    {
        return 1;
    }

    /// <summary>
    /// Four members map to their own ids; anything else returns the fallback.
    /// </summary>
    public static string KeypadCommandLabel(EnumCodec.KeypadCommand item)
    {
        switch (item)
        {
            case EnumCodec.KeypadCommand.PhaseZero:
                return StringLookup.GetString(89330);
            case EnumCodec.KeypadCommand.PhaseOne:
                return StringLookup.GetString(89325);
            case EnumCodec.KeypadCommand.PhaseTwo:
                return StringLookup.GetString(89286);
            case EnumCodec.KeypadCommand.PhaseThree:
                return StringLookup.GetString(89266);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte into DmxFixtureType with no check against the twenty listed members.
    /// </summary>
    public static int ReadDmxFixtureType(byte[] buffer, int offset, out EnumCodec.DmxFixtureType result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.DmxFixtureType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Stores the fixture type's low byte at offset.
    /// </summary>
    public static int WriteDmxFixtureType(byte[] buffer, int offset, EnumCodec.DmxFixtureType item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Constant one-byte size; callers can add it to offsets without inspecting the value.
    /// </summary>
    public static int SizeOfDmxFixtureType(EnumCodec.DmxFixtureType item)
    {
        return 1;
    }

    /// <summary>
    /// Twenty members map one to one to their own ids. The cases are not in id order, so find a
    /// member by name rather than by id when changing one.
    /// </summary>
    public static string DmxFixtureTypeLabel(EnumCodec.DmxFixtureType item)
    {
        switch (item)
        {
            case EnumCodec.DmxFixtureType.kDMX_rgb:
                return StringLookup.GetString(89263);
            case EnumCodec.DmxFixtureType.kDMX_rgbi:
                return StringLookup.GetString(89236);
            case EnumCodec.DmxFixtureType.kDMX_rgbw:
                return StringLookup.GetString(89242);
            case EnumCodec.DmxFixtureType.kDMX_rgbwi:
                return StringLookup.GetString(89216);
            case EnumCodec.DmxFixtureType.kDMX_cctDuvI:
                return StringLookup.GetString(89463);
            case EnumCodec.DmxFixtureType.kDMX_I:
                return StringLookup.GetString(89464);
            case EnumCodec.DmxFixtureType.kDMX_cct:
                return StringLookup.GetString(89443);
            case EnumCodec.DmxFixtureType.kDMX_cctI:
                return StringLookup.GetString(89448);
            case EnumCodec.DmxFixtureType.kDMX_scaledI:
                return StringLookup.GetString(89438);
            case EnumCodec.DmxFixtureType.kDMX_masterI:
                return StringLookup.GetString(89411);
            case EnumCodec.DmxFixtureType.kDMX_Relay:
                return StringLookup.GetString(89396);
            case EnumCodec.DmxFixtureType.kDMX_rgba:
                return StringLookup.GetString(89403);
            case EnumCodec.DmxFixtureType.kDMX_rgbai:
                return StringLookup.GetString(89377);
            case EnumCodec.DmxFixtureType.kDMX_XYIVibrancy:
                return StringLookup.GetString(89364);
            case EnumCodec.DmxFixtureType.kDMX_cctDuvIVibrancy:
                return StringLookup.GetString(89349);
            case EnumCodec.DmxFixtureType.kDMX_cctIVibrancy:
                return StringLookup.GetString(89598);
            case EnumCodec.DmxFixtureType.kDMX_cctVibrancy:
                return StringLookup.GetString(89580);
            case EnumCodec.DmxFixtureType.kDMX_IVibrancy:
                return StringLookup.GetString(89565);
            case EnumCodec.DmxFixtureType.kDMX_vibrancy:
                return StringLookup.GetString(89548);
            case EnumCodec.DmxFixtureType.kDMX_power:
                return StringLookup.GetString(89534);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// One-byte reader for DmxBitSize.
    /// </summary>
    public static int ReadDmxBitSize(byte[] buffer, int offset, out EnumCodec.DmxBitSize result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.DmxBitSize)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// One-byte writer for DmxBitSize; only the low 8 bits are kept.
    /// </summary>
    public static int WriteDmxBitSize(byte[] buffer, int offset, EnumCodec.DmxBitSize item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Always one byte.
    /// </summary>
    public static int SizeOfDmxBitSize(EnumCodec.DmxBitSize item)
    {
        return 1;
    }

    /// <summary>
    /// Two sizes are named; every other value returns the fallback.
    /// </summary>
    public static string DmxBitSizeLabel(EnumCodec.DmxBitSize item)
    {
        switch (item)
        {
            case EnumCodec.DmxBitSize.kDMX_8bit:
                return StringLookup.GetString(89509);
            case EnumCodec.DmxBitSize.kDMX_16bit:
                return StringLookup.GetString(89515);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte into DmxOptions. The result is whatever the byte holds, whether or not it
    /// equals a single listed member.
    /// </summary>
    public static int ReadDmxOptions(byte[] buffer, int offset, out EnumCodec.DmxOptions result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.DmxOptions)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the low byte of the options value at offset.
    /// </summary>
    public static int WriteDmxOptions(byte[] buffer, int offset, EnumCodec.DmxOptions item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte size for DmxOptions.
    /// </summary>
    public static int SizeOfDmxOptions(EnumCodec.DmxOptions item)
    {
        return 1;
    }

    /// <summary>
    /// Matches exact values only. A value that equals none of the six listed members returns the
    /// fallback id, even if it shares bits with some of them.
    /// </summary>
    public static string DmxOptionsLabel(EnumCodec.DmxOptions item)
    {
        switch (item)
        {
            case EnumCodec.DmxOptions.kDMX_none:
                return StringLookup.GetString(89502);
            case EnumCodec.DmxOptions.kDMX_hasFade:
                return StringLookup.GetString(89476);
            case EnumCodec.DmxOptions.kDMX_setMasterBrightness:
                return StringLookup.GetString(89481);
            case EnumCodec.DmxOptions.kDMX_alwaysApply:
                return StringLookup.GetString(89710);
            case EnumCodec.DmxOptions.kDMX_sourceAlwaysApply:
                return StringLookup.GetString(89695);
            case EnumCodec.DmxOptions.kDMX_applyPower:
                return StringLookup.GetString(89654);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads one byte into TDMXType, returning offset + 1.
    /// </summary>
    public static int ReadDmxRole(byte[] buffer, int offset, out EnumCodec.TDMXType result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.TDMXType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the TDMXType low byte at offset, returning offset + 1.
    /// </summary>
    public static int WriteDmxRole(byte[] buffer, int offset, EnumCodec.TDMXType item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// One byte, in step with ReadDmxRole and WriteDmxRole.
    /// </summary>
    public static int SizeOfDmxRole(EnumCodec.TDMXType item)
    {
        return 1;
    }

    /// <summary>
    /// Three role members map to ids; any other value returns the fallback.
    /// </summary>
    public static string DmxRoleLabel(EnumCodec.TDMXType item)
    {
        switch (item)
        {
            case EnumCodec.TDMXType.kDMXType_slave:
                return StringLookup.GetString(89638);
            case EnumCodec.TDMXType.kDMXType_master:
                return StringLookup.GetString(89641);
            case EnumCodec.TDMXType.kDMXType_none:
                return StringLookup.GetString(89625);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Two-byte big-endian reader. Bytes 0x01 then 0x02 give 0x0102, which is 258. The buffer must
    /// hold offset + 1.
    /// </summary>
    public static int ReadDeviceStatusCode(byte[] buffer, int offset, out EnumCodec.DeviceStatusCode result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        value = (value << 8 | buffer[offset + 1]);
        result = (EnumCodec.DeviceStatusCode)(int)(value);
        return offset + 2;
    }

    /// <summary>
    /// Two-byte big-endian writer. For 258 it puts 0x01 at offset and 0x02 at offset + 1, then
    /// returns offset + 2.
    /// </summary>
    public static int WriteDeviceStatusCode(byte[] buffer, int offset, EnumCodec.DeviceStatusCode item)
    {
        uint value = (uint)(int)(item);
        // The high byte is written first so that ReadDeviceStatusCode, which shifts the first byte
        // up, rebuilds the same number.
        buffer[offset] = (byte)(value >> 8 & 255u);
        buffer[offset + 1] = (byte)(value & 255u);
        return offset + 2;
    }

    /// <summary>
    /// The constant 2 must match the two bytes moved above.
    /// </summary>
    public static int SizeOfDeviceStatusCode(EnumCodec.DeviceStatusCode item)
    {
        return 2;
    }

    /// <summary>
    /// Seven members have their own ids; other two-byte values return the fallback.
    /// </summary>
    public static string DeviceStatusCodeLabel(EnumCodec.DeviceStatusCode item)
    {
        switch (item)
        {
            case EnumCodec.DeviceStatusCode.OptionA:
                return StringLookup.GetString(89611);
            case EnumCodec.DeviceStatusCode.OptionB:
                return StringLookup.GetString(89837);
            case EnumCodec.DeviceStatusCode.OptionC:
                return StringLookup.GetString(89793);
            case EnumCodec.DeviceStatusCode.OptionD:
                return StringLookup.GetString(89765);
            case EnumCodec.DeviceStatusCode.OptionE:
                return StringLookup.GetString(89735);
            case EnumCodec.DeviceStatusCode.OptionF:
                return StringLookup.GetString(89958);
            case EnumCodec.DeviceStatusCode.OptionG:
                return StringLookup.GetString(89921);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// One-byte reader for ClusterCommand.
    /// </summary>
    public static int ReadClusterCommand(byte[] buffer, int offset, out EnumCodec.ClusterCommand result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.ClusterCommand)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// One-byte writer for ClusterCommand; the value is masked to its low 8 bits.
    /// </summary>
    public static int WriteClusterCommand(byte[] buffer, int offset, EnumCodec.ClusterCommand item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Constant one-byte size.
    /// </summary>
    public static int SizeOfClusterCommand(EnumCodec.ClusterCommand item)
    {
        return 1;
    }

    /// <summary>
    /// Seven members map to their own ids, and anything else falls through to the default.
    /// </summary>
    public static string ClusterCommandLabel(EnumCodec.ClusterCommand item)
    {
        switch (item)
        {
            case EnumCodec.ClusterCommand.ReportNone:
                return StringLookup.GetString(89878);
            case EnumCodec.ClusterCommand.ReportFirst:
                return StringLookup.GetString(89867);
            case EnumCodec.ClusterCommand.ReportSecond:
                return StringLookup.GetString(90094);
            case EnumCodec.ClusterCommand.ReportThird:
                return StringLookup.GetString(90053);
            case EnumCodec.ClusterCommand.ReportFourth:
                return StringLookup.GetString(90022);
            case EnumCodec.ClusterCommand.ReportFifth:
                return StringLookup.GetString(90008);
            case EnumCodec.ClusterCommand.ReportSixth:
                return StringLookup.GetString(88162);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// Reads the address-type byte at offset; the caller continues from the returned offset + 1.
    /// </summary>
    public static int ReadZigbeeAddressType(byte[] buffer, int offset, out EnumCodec.ZigbeeAddressType result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.ZigbeeAddressType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the address-type byte; values must fit in 0 to 255 to read back unchanged.
    /// </summary>
    public static int WriteZigbeeAddressType(byte[] buffer, int offset, EnumCodec.ZigbeeAddressType item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Always one byte.
    /// </summary>
    public static int SizeOfZigbeeAddressType(EnumCodec.ZigbeeAddressType item)
    {
        return 1;
    }

    /// <summary>
    /// Six address types map to ids; any other value returns the fallback.
    /// </summary>
    public static string ZigbeeAddressTypeLabel(EnumCodec.ZigbeeAddressType item)
    {
        switch (item)
        {
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedShort:
                return StringLookup.GetString(88141);
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedLong:
                return StringLookup.GetString(88107);
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanShort:
                return StringLookup.GetString(88072);
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_InterpanLong:
                return StringLookup.GetString(88297);
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_NetworkedBroadcast:
                return StringLookup.GetString(88265);
            case EnumCodec.ZigbeeAddressType.kZigbeeAddressType_EncryptedInterpanLong:
                return StringLookup.GetString(88211);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// One-byte reader for PowerState.
    /// </summary>
    public static int ReadPowerState(byte[] buffer, int offset, out EnumCodec.PowerState result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.PowerState)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// One-byte writer for PowerState.
    /// </summary>
    public static int WritePowerState(byte[] buffer, int offset, EnumCodec.PowerState item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Fixed one-byte size.
    /// </summary>
    public static int SizeOfPowerState(EnumCodec.PowerState item)
    {
        return 1;
    }

    /// <summary>
    /// Only the two named states have their own ids.
    /// </summary>
    public static string PowerStateLabel(EnumCodec.PowerState item)
    {
        switch (item)
        {
            case EnumCodec.PowerState.kPowerStateType_PowerOff:
                return StringLookup.GetString(88440);
            case EnumCodec.PowerState.kPowerStateType_PowerOn:
                return StringLookup.GetString(88401);
            default:
                return StringLookup.GetString(23269);
        }
    }

    /// <summary>
    /// One-byte reader for FadeType, following the same shift-and-cast steps as the others.
    /// </summary>
    public static int ReadFadeType(byte[] buffer, int offset, out EnumCodec.FadeType result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        result = (EnumCodec.FadeType)(int)(value);
        return offset + 1;
    }

    /// <summary>
    /// Writes the fade type's low byte at offset.
    /// </summary>
    public static int WriteFadeType(byte[] buffer, int offset, EnumCodec.FadeType item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value & 255u);
        return offset + 1;
    }

    /// <summary>
    /// Constant one-byte size for FadeType.
    /// </summary>
    public static int SizeOfFadeType(EnumCodec.FadeType item)
    {
        return 1;
    }

    /// <summary>
    /// Uses a single comparison instead of a switch because only one member is matched. Every other
    /// value, named or not, returns the fallback id.
    /// </summary>
    public static string FadeTypeLabel(EnumCodec.FadeType item)
    {
        if (item == EnumCodec.FadeType.kFadeType_Linear)
        {
            return StringLookup.GetString(88393);
        }
        return StringLookup.GetString(23269);
    }

    /// <summary>
    /// Reads two bytes big-endian into PublishOptions. Bytes 0x00 then 0x03 give 3, and the method
    /// returns offset + 2.
    /// </summary>
    public static int ReadPublishOptions(byte[] buffer, int offset, out EnumCodec.PublishOptions result)
    {
        uint value = default(uint);
        value = (value << 8 | buffer[offset]);
        value = (value << 8 | buffer[offset + 1]);
        result = (EnumCodec.PublishOptions)(int)(value);
        return offset + 2;
    }

    /// <summary>
    /// Writes the value as two big-endian bytes. A negative value such as -1 becomes 0xFFFFFFFF as
    /// a uint and is stored as 0xFF 0xFF, which reads back as 65535, not -1.
    /// </summary>
    public static int WritePublishOptions(byte[] buffer, int offset, EnumCodec.PublishOptions item)
    {
        uint value = (uint)(int)(item);
        buffer[offset] = (byte)(value >> 8 & 255u);
        buffer[offset + 1] = (byte)(value & 255u);
        return offset + 2;
    }

    /// <summary>
    /// The constant 2 keeps offset arithmetic in step with ReadPublishOptions and
    /// WritePublishOptions.
    /// </summary>
    public static int SizeOfPublishOptions(EnumCodec.PublishOptions item)
    {
        return 2;
    }
}
