/*
 * Encodes and decodes a small binary message format: a one-byte message type, sometimes followed
 * by a body that the type selects. LpPacket writes its type byte through LpMessageCodec, then
 * switches on that type to write a network-join byte through BigEndianCodec or a silence-mode body
 * through LpSilenceNotify, and reads the same way. Every write and read takes a byte array and an
 * offset and returns the offset just past the bytes it touched, so calls chain into one cursor.
 * ToBytes sizes its array with GetSize before calling WriteTo, so GetSize and WriteTo must count
 * the same bytes. No method checks lengths, so an array that is too short throws
 * IndexOutOfRangeException.
 */
using System;

// class FotaPacket

// class FotaResponse

public class LpMessageCodec {
    /// <summary>
    /// These values are the wire codes. Only these five codes have names, so any other byte read
    /// off the wire becomes an unnamed LPMessage value.
    /// </summary>
    public enum LPMessage {
        LP_WhosOutThere = 0,
        LP_WhosOutThereResp = 1,
        LP_NetworkJoinNotify = 9,
        LP_SilenceNotifies = 10,
        LP_RequestRepeaterState = 11
    }
    /// <summary>
    /// Stores only the low 8 bits of the code at __offset and returns __offset + 1. Every listed
    /// code fits in those 8 bits.
    /// </summary>
    public static int WriteMessageType( byte[] __input,  int __offset, LPMessage e) {
        var __i = (UInt32)e;
        __input[__offset] = (byte)(__i & 0xFF);
        return __offset + 1;
    }

    /// <summary>
    /// Shifting a zero accumulator leaves just the one byte, so any value from 0 to 255 is accepted
    /// as an LPMessage. For example, byte 0x09 gives LP_NetworkJoinNotify, and byte 0x05 gives an
    /// unnamed value that lands in the default branch of every switch below.
    /// </summary>
    public static int ReadMessageType( byte[] __input,  int __offset, out LPMessage e) {
        UInt32 __i = 0;
        __i = (__i << 8) | __input[__offset];
        e = (LPMessage)__i;
        return __offset + 1;
    }

    /// <summary>
    /// Always 1 whatever e is, matching the single byte that WriteMessageType and ReadMessageType
    /// touch.
    /// </summary>
    public static int GetMessageTypeSize( LPMessage e) {
        return 1;
    }

    /// <summary>
    /// An unnamed code such as 5 returns the fallback string instead of throwing.
    /// </summary>
    public static string GetMessageTypeName( LPMessage e) {
        switch ( e) {
            case  LPMessage.LP_WhosOutThere:
                return "LP_WhosOutThere";
            case  LPMessage.LP_WhosOutThereResp:
                return "LP_WhosOutThereResp";
            case  LPMessage.LP_NetworkJoinNotify:
                return "LP_NetworkJoinNotify";
            case  LPMessage.LP_SilenceNotifies:
                return "LP_SilenceNotifies";
            case  LPMessage.LP_RequestRepeaterState:
                return "LP_RequestRepeaterState";
            default:
                return "kLPEnumCodeInvalid";
        }
    }

    /// <summary>
    /// Silence modes use the same one-byte encoding as message types.
    /// </summary>
    public enum LPSilenceEnum {
        kLPSilenceEnum_unsilence = 0,
        kLPSilenceEnum_silence = 1,
        kLPSilenceEnum_silenceAndSignalDuplicatePositionError = 2
    }
    public static int WriteSilenceMode( byte[] __input,  int __offset, LPSilenceEnum e) {
        var __i = (UInt32)e;
        __input[__offset] = (byte)(__i & 0xFF);
        return __offset + 1;
    }

    /// <summary>
    /// Any byte is accepted here too. For example, 0x02 gives
    /// kLPSilenceEnum_silenceAndSignalDuplicatePositionError.
    /// </summary>
    public static int ReadSilenceMode( byte[] __input,  int __offset, out LPSilenceEnum e) {
        UInt32 __i = 0;
        __i = (__i << 8) | __input[__offset];
        e = (LPSilenceEnum)__i;
        return __offset + 1;
    }

    public static int GetSilenceModeSize( LPSilenceEnum e) {
        return 1;
    }

    /// <summary>
    /// Unnamed modes return the same fallback string as GetMessageTypeName.
    /// </summary>
    public static string GetSilenceModeName( LPSilenceEnum e) {
        switch ( e) {
            case  LPSilenceEnum.kLPSilenceEnum_unsilence:
                return "kLPSilenceEnum_unsilence";
            case  LPSilenceEnum.kLPSilenceEnum_silence:
                return "kLPSilenceEnum_silence";
            case  LPSilenceEnum.kLPSilenceEnum_silenceAndSignalDuplicatePositionError:
                return "kLPSilenceEnum_silenceAndSignalDuplicatePositionError";
            default:
                return "kLPEnumCodeInvalid";
        }
    }

} // class LpMessageCodec

/// <summary>
/// Body of an LP_SilenceNotifies packet: exactly one byte holding the silence mode.
/// </summary>
public class LpSilenceNotify {
    /// <summary>
    /// Defaults to 0, which is kLPSilenceEnum_unsilence, until it is set or read.
    /// </summary>
    private LpMessageCodec.LPSilenceEnum silenceMode;
    public LpMessageCodec.LPSilenceEnum SilenceMode {
        get { return silenceMode; }
        set { silenceMode = value; }
    }

    /// <summary>
    /// GetSize is always 1 here, so the returned array is exactly one byte.
    /// </summary>
    public byte[] ToBytes() {
        byte[] __LpSilenceNotify__msg = new byte[GetSize()];
        WriteTo( __LpSilenceNotify__msg, 0);
        return __LpSilenceNotify__msg;
    }

    public int WriteTo(byte[] __input, int __offset) {
        __offset = LpMessageCodec.WriteSilenceMode( __input,  __offset, SilenceMode);
        return __offset;
    }

    /// <summary>
    /// Parsing starts at index 0, so an empty array throws.
    /// </summary>
    public static LpSilenceNotify FromBytes(byte[] __input) {
        LpSilenceNotify __LpSilenceNotify__ = new LpSilenceNotify();
        __LpSilenceNotify__.ReadFrom( __input,  0);
        return __LpSilenceNotify__;
    }

    /// <summary>
    /// Reads into the backing field because an out argument cannot target the property.
    /// </summary>
    public int ReadFrom(byte[] __input, int __offset) {
        __offset = LpMessageCodec.ReadSilenceMode( __input,  __offset, out silenceMode);
        return __offset;
    }

    public int GetSize() {
        int __length = 0;
        __length += LpMessageCodec.GetSilenceModeSize(SilenceMode); // SilenceMode
        return __length;
    }

    /// <summary>
    /// Uses the enum's own ToString, so an unnamed mode prints as its number rather than the
    /// fallback name from GetSilenceModeName.
    /// </summary>
    public override string ToString() {
        String __output = "{";
        __output += "\"" + "Status" + "\"" + ": " + "\"";
        __output += SilenceMode.ToString();
        __output += "}";
        return __output;
    }
} // class LpSilenceNotify

/// <summary>
/// Tagged union: the type byte decides which of the following fields, if any, go on the wire.
/// </summary>
public class LpPacket {
    private LpMessageCodec.LPMessage messageType;
    /// <summary>
    /// Written and read only when MessageType is LP_NetworkJoinNotify. For every other type it is
    /// ignored.
    /// </summary>
    private byte networkJoinId;
    public LpMessageCodec.LPMessage MessageType {
        get { return messageType; }
        set { messageType = value; }
    }

    public byte NetworkJoinId {
        get { return networkJoinId; }
        set { networkJoinId = value; }
    }

    public LpSilenceNotify SilenceNotify {
        get { return silenceNotify; }
        set { silenceNotify = value; }
    }

    /// <summary>
    /// Created eagerly so that WriteTo, ReadFrom and GetSize can call into it for
    /// LP_SilenceNotifies without first creating it.
    /// </summary>
    private LpSilenceNotify silenceNotify = new LpSilenceNotify();
    /// <summary>
    /// Examples: LP_WhosOutThere gives one byte, {0x00}. LP_NetworkJoinNotify with NetworkJoinId 7
    /// gives {0x09, 0x07}. LP_SilenceNotifies with kLPSilenceEnum_silence gives {0x0A, 0x01}.
    /// </summary>
    public byte[] ToBytes() {
        byte[] __LpPacket__msg = new byte[GetSize()];
        WriteTo( __LpPacket__msg, 0);
        return __LpPacket__msg;
    }

    /// <summary>
    /// Types without a case (0, 1, 11 and any unnamed code) write only the type byte, and the other
    /// fields are left out.
    /// </summary>
    public int WriteTo(byte[] __input, int __offset) {
        __offset = LpMessageCodec.WriteMessageType( __input,  __offset, MessageType);
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                __offset = BigEndianCodec.WriteByte( __input,  __offset, NetworkJoinId);
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __offset = SilenceNotify.WriteTo( __input,  __offset);
                break;
        }
        return __offset;
    }

    /// <summary>
    /// Reads the type at index 0 and then whatever body that type selects.
    /// </summary>
    public static LpPacket FromBytes(byte[] __input) {
        LpPacket __LpPacket__ = new LpPacket();
        __LpPacket__.ReadFrom( __input,  0);
        return __LpPacket__;
    }

    /// <summary>
    /// The type must be read first because it selects the body. For types with no body,
    /// networkJoinId and silenceNotify keep whatever values they already held.
    /// </summary>
    public int ReadFrom(byte[] __input, int __offset) {
        __offset = LpMessageCodec.ReadMessageType( __input,  __offset, out messageType);
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                __offset = BigEndianCodec.ReadByte( __input,  __offset, out networkJoinId);
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __offset = SilenceNotify.ReadFrom( __input,  __offset);
                break;
        }
        return __offset;
    }

    /// <summary>
    /// These cases must match WriteTo's. Otherwise ToBytes would allocate an array of a different
    /// length from the bytes actually written.
    /// </summary>
    public int GetSize() {
        int __length = 0;
        __length += LpMessageCodec.GetMessageTypeSize(MessageType); // MessageType
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                // NetworkJoinId is a single byte written by BigEndianCodec.WriteByte.
                __length += 1; // NetworkJoinId
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __length += SilenceNotify.GetSize(); // SilenceNotify
                break;
        }
        return __length;
    }

    /// <summary>
    /// Uses the enum ToString, so unnamed types print as numbers. For types without a body, the
    /// text ends with ", " just before the closing brace.
    /// </summary>
    public override string ToString() {
        String __output = "{";
        __output += "\"" + "Type" + "\"" + ": " + "\"";
        __output += MessageType.ToString();
        __output += ", ";
        switch (MessageType){
            case LpMessageCodec.LPMessage.LP_NetworkJoinNotify:
                __output += "\"" + "NetworkJoinResult_" + "\"" + ": ";
                __output += NetworkJoinId.ToString();
                break;
            case LpMessageCodec.LPMessage.LP_SilenceNotifies:
                __output += "\"" + "LowPowerUnion" + "\"" + ": ";
                __output += SilenceNotify.ToString();
                break;
        }
        __output += "}";
        return __output;
    }
} // class LpPacket

/// <summary>
/// Fixed-width integer helpers, each returning the offset past the bytes it touched. The plain
/// versions put the most significant byte first, and the LE versions put the least significant byte
/// first.
/// </summary>
public class BigEndianCodec {
    static public int WriteByte( byte[] __input,  int __offset, byte __value) {
        __input[__offset] = __value;
        return __offset+1;
    }

    /// <summary>
    /// The cast keeps the bit pattern, so -1 is written as 0xFF.
    /// </summary>
    static public int WriteSByte( byte[] __input,  int __offset, sbyte __value) {
        return WriteByte( __input,  __offset, (byte)__value);
    }

    /// <summary>
    /// For example, 0x1234 writes 0x12 at __offset and 0x34 at __offset + 1.
    /// </summary>
    static public int WriteUInt16( byte[] __input,  int __offset, UInt16 __value) {
        __input[__offset+0] = (byte)((__value>>8) & 0xFF);
        __input[__offset+1] = (byte)((__value>>0) & 0xFF);
        return __offset+2;
    }

    static public int WriteInt16( byte[] __input,  int __offset, Int16 __value) {
        return WriteUInt16( __input,  __offset, (UInt16)__value);
    }

    /// <summary>
    /// For example, 0x12345678 writes 0x12, 0x34, 0x56, 0x78 in that order.
    /// </summary>
    static public int WriteUInt32( byte[] __input,  int __offset, UInt32 __value) {
        __input[__offset+0] = (byte)((__value>>24) & 0xFF);
        __input[__offset+1] = (byte)((__value>>16) & 0xFF);
        __input[__offset+2] = (byte)((__value>>8) & 0xFF);
        __input[__offset+3] = (byte)((__value>>0) & 0xFF);
        return __offset+4;
    }

    static public int WriteInt32( byte[] __input,  int __offset, Int32 __value) {
        return WriteUInt32( __input,  __offset, (UInt32)__value);
    }

    static public int ReadByte( byte[] __input,  int __offset, out byte __value) {
        __value = __input[__offset];
        return __offset+1;
    }

    static public int ReadSByte( byte[] __input,  int __offset, out sbyte __value) {
        __value = (sbyte)__input[__offset];
        return __offset+1;
    }

    /// <summary>
    /// Rebuilds the value with the first byte on top, so bytes 0x12, 0x34 read back as 0x1234.
    /// </summary>
    static public int ReadUInt16( byte[] __input,  int __offset, out UInt16 __value) {
        __value = __input[__offset];
        __value = (UInt16)((__value<<8) | __input[__offset+1]);
        return __offset+2;
    }

    /// <summary>
    /// The shift happens in int, and the cast to Int16 keeps the low 16 bits. So bytes 0xFF, 0xFE
    /// read as -2.
    /// </summary>
    static public int ReadInt16( byte[] __input,  int __offset, out Int16 __value) {
        __value = __input[__offset];
        __value = (Int16)((__value<<8) | __input[__offset+1]);
        return __offset+2;
    }

    static public int ReadUInt32( byte[] __input,  int __offset, out UInt32 __value) {
        __value = __input[__offset];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+3];
        return __offset+4;
    }

    /// <summary>
    /// The first byte ends up in the top 8 bits, including the sign bit. So bytes 0xFF, 0xFF, 0xFF,
    /// 0xFF give -1, and 0x00, 0x00, 0x01, 0x00 give 256.
    /// </summary>
    static public int ReadInt32( byte[] __input,  int __offset, out Int32 __value) {
        __value = __input[__offset];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+3];
        return __offset+4;
    }

    /// <summary>
    /// The single-byte LE methods behave exactly like the plain ones, since one byte has no byte
    /// order.
    /// </summary>
    static public int WriteByteLE( byte[] __input,  int __offset, byte __value) {
        __input[__offset] = __value;
        return __offset+1;
    }

    static public int WriteSByteLE( byte[] __input,  int __offset, sbyte __value) {
        return WriteByteLE( __input,  __offset, (byte)__value);
    }

    /// <summary>
    /// For example, 0x1234 writes 0x34 at __offset and 0x12 at __offset + 1.
    /// </summary>
    static public int WriteUInt16LE( byte[] __input,  int __offset, UInt16 __value) {
        __input[__offset+1] = (byte)((__value>>8) & 0xFF);
        __input[__offset+0] = (byte)((__value>>0) & 0xFF);
        return __offset+2;
    }

    static public int WriteInt16LE( byte[] __input,  int __offset, Int16 __value) {
        return WriteUInt16LE( __input,  __offset, (UInt16)__value);
    }

    /// <summary>
    /// For example, 0x12345678 fills __offset to __offset + 3 with 0x78, 0x56, 0x34, 0x12.
    /// </summary>
    static public int WriteUInt32LE( byte[] __input,  int __offset, UInt32 __value) {
        __input[__offset+3] = (byte)((__value>>24) & 0xFF);
        __input[__offset+2] = (byte)((__value>>16) & 0xFF);
        __input[__offset+1] = (byte)((__value>>8) & 0xFF);
        __input[__offset+0] = (byte)((__value>>0) & 0xFF);
        return __offset+4;
    }

    static public int WriteInt32LE( byte[] __input,  int __offset, Int32 __value) {
        return WriteUInt32LE( __input,  __offset, (UInt32)__value);
    }

    static public int ReadByteLE( byte[] __input,  int __offset, out byte __value) {
        __value = __input[__offset];
        return __offset+1;
    }

    static public int ReadSByteLE( byte[] __input,  int __offset, out sbyte __value) {
        __value = (sbyte)__input[__offset];
        return __offset+1;
    }

    /// <summary>
    /// Starts from the higher index, so bytes 0x34, 0x12 read back as 0x1234.
    /// </summary>
    static public int ReadUInt16LE( byte[] __input,  int __offset, out UInt16 __value) {
        __value = __input[__offset+1];
        __value = (UInt16)((__value<<8) | __input[__offset]);
        return __offset+2;
    }

    static public int ReadInt16LE( byte[] __input,  int __offset, out Int16 __value) {
        __value = __input[__offset+1];
        __value = (Int16)((__value<<8) | __input[__offset]);
        return __offset+2;
    }

    /// <summary>
    /// Builds the value from the highest index down, so bytes 0x78, 0x56, 0x34, 0x12 give
    /// 0x12345678.
    /// </summary>
    static public int ReadUInt32LE( byte[] __input,  int __offset, out UInt32 __value) {
        __value = __input[__offset+3];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset];
        return __offset+4;
    }

    /// <summary>
    /// As in ReadInt32, the last byte supplies the sign bit, so 0x00, 0x00, 0x00, 0x80 gives
    /// Int32.MinValue.
    /// </summary>
    static public int ReadInt32LE( byte[] __input,  int __offset, out Int32 __value) {
        __value = __input[__offset+3];
        __value = (__value<<8) | __input[__offset+2];
        __value = (__value<<8) | __input[__offset+1];
        __value = (__value<<8) | __input[__offset];
        return __offset+4;
    }

    // The same big-endian reads and writes again, chosen by the type
    // each call passes: one byte or four bytes.
    static public int Set_UCHAR(byte[] __input, int __offset, byte __value) { return WriteByte(__input, __offset, __value); }
    static public int Set_4UCHAR(byte[] __input, int __offset, UInt32 __value) { return WriteUInt32(__input, __offset, __value); }
    /// <summary>
    /// Returns __offset + 4, the same as ReadUInt32, so it can sit in a chain of reads.
    /// </summary>
    static public int Get_4UCHAR(byte[] __input, int __offset, out UInt32 __value) { return ReadUInt32(__input, __offset, out __value); }
} // class BigEndianCodec
