/*
 * Converts a set of records to and from byte arrays through BigEndianCodec and EnumCodec. Each
 * record writes its fields in one fixed order with WriteEntry and reads them back in that same
 * order with ReadEntry. EntryLength reports the byte count, which ToBytes uses to size its buffer
 * before writing. Every read and write takes an offset and returns the offset just past what it
 * handled, so calls can be chained through a larger buffer. StorageChunk and FactoryChunk put a
 * chunk tag in front of a record, and on reading they use that tag to decide which record type to
 * build.
 */
using System;

/// <summary>
/// Fixed layout of 20 name bytes, one flags byte and four 16-bit codes, followed by the options
/// value. The size of the options value comes from EnumCodec, so only the first 29 bytes have a
/// fixed size.
/// </summary>
public class FaceplateRecord : IEntrySerializer {
    /// <summary>
    /// The loops in WriteEntry, ReadEntry and ToString use the literals 20 and 4, not NameLength
    /// and CodeCount. Changing only these constants leaves the byte layout unchanged.
    /// </summary>
    public const uint NameLength = 20u;
    public const uint CodeCount = 4u;
    /// <summary>
    /// Must hold at least 20 elements. WriteEntry and ToString index 0 to 19 with no length check,
    /// and ReadEntry fills this same array in place rather than allocating a new one.
    /// </summary>
    private byte[] _nameBytes;
    private byte _flags;
    private ushort[] _codes;
    private EnumCodec.TFaceplateOptions _options;

    public byte[] NameBytes {
        get {
            return _nameBytes;
        }

        set {
            _nameBytes = value;
        }
    }

    public byte Flags {
        get {
            return _flags;
        }

        set {
            _flags = value;
        }
    }

    public ushort[] Codes {
        get {
            return _codes;
        }

        set {
            _codes = value;
        }
    }

    public EnumCodec.TFaceplateOptions Options {
        get {
            return _options;
        }

        set {
            _options = value;
        }
    }

    /// <summary>
    /// Allocates both arrays at their wire lengths. ReadEntry depends on this because it writes
    /// each element through an out argument into the existing arrays.
    /// </summary>
    public FaceplateRecord() {
        _nameBytes = new byte[20];

        _codes = new ushort[4];
    }

    /// <summary>
    /// Stores the arrays by reference without checking their lengths. WriteEntry and ToString need
    /// nameBytes to have at least 20 elements and codes at least 4.
    /// </summary>
    public FaceplateRecord(byte[] nameBytes, byte flags, ushort[] codes, EnumCodec.TFaceplateOptions options) {
        _nameBytes = nameBytes;

        _flags = flags;

        _codes = codes;

        _options = options;
    }

    /// <summary>
    /// EntryLength runs first so the buffer is exactly the right size. The end offset that
    /// WriteEntry returns is discarded because it equals the buffer length.
    /// </summary>
    public byte[] ToBytes() {
        byte[] result = new byte[EntryLength()];
        WriteEntry(
            result, 
            0);
        return result;
    }

    /// <summary>
    /// Writes name, flags, codes, then options, each step starting at the offset the previous one
    /// returned. Example: from offset 0, with options that encode to N bytes, it returns 29 + N.
    /// </summary>
    public int WriteEntry(byte[] data, int offset) {
        for (int idx = 0; idx < 20; idx ++) {
            offset = BigEndianCodec.WriteByte(
                data, 
                offset,
                (byte)(NameBytes[idx]));
        };
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(Flags));
        // Each code takes two bytes in big-endian order, so the four codes fill bytes 21 to 28 of
        // the entry.
        for (int idx = 0; idx < 4; idx ++) {
            offset = BigEndianCodec.WriteUInt16(
                data, 
                offset,
                (ushort)(Codes[idx]));
        };
        // Options go last because their width comes from EnumCodec and can vary. EntryLength
        // measures them with FaceplateOptionsSize on the same value.
        offset = EnumCodec.WriteFaceplateOptions(
                data, 
                offset,
                Options);
        return offset;
    }

    public static FaceplateRecord FromBytes(byte[] data) {
        return FromBytesAt(
            data, 
            0);
    }

    /// <summary>
    /// Discards the end offset that ReadEntry returns. A caller parsing several entries in a row
    /// has to call ReadEntry itself, or add EntryLength, to find where the next entry starts.
    /// </summary>
    public static FaceplateRecord FromBytesAt(byte[] data, int offset) {
        FaceplateRecord result;
        result = new FaceplateRecord();
        result.ReadEntry(data, offset);
        return result;
    }

    /// <summary>
    /// Mirrors WriteEntry field for field, so the two must be edited together. If a setter has
    /// replaced NameBytes or Codes with a shorter array, the out writes run past its end.
    /// </summary>
    public int ReadEntry(byte[] data, int offset) {
        for (int idx = 0; idx < 20; idx ++) {
            offset = BigEndianCodec.ReadByte(
                data, 
                offset,
                out _nameBytes[idx]);
        };
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _flags);
        for (int idx = 0; idx < 4; idx ++) {
            offset = BigEndianCodec.ReadUInt16(
                data, 
                offset,
                out _codes[idx]);
        };
        offset = EnumCodec.ReadFaceplateOptions(
                data, 
                offset,
                out _options);
        return offset;
    }

    /// <summary>
    /// Matches WriteEntry: 20 name bytes, 1 flags byte, and 8 bytes for four two-byte codes, plus
    /// the options size. That last part depends on the current Options value, so call this after
    /// Options is set.
    /// </summary>
    public int EntryLength() {
        int result;
        result = 0;
        result = result + 20;
        result = result + 1;
        result = result + 8;
        result = result + EnumCodec.FaceplateOptionsSize(Options);
        return result;
    }

    /// <summary>
    /// Builds the text from StringLookup pieces. Within each array dump, the first element is
    /// preceded by one lookup string and every later element by another. Bytes and codes are
    /// formatted with format strings that are also fetched from StringLookup.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result = result + StringLookup.GetString(31258);
        {
            string delimiter = StringLookup.GetString(23497);
            for (int idx = 0; idx < 20; idx ++) {
                result = result + delimiter + StringLookup.GetString(23326) + ((byte)(NameBytes[idx])).ToString(StringLookup.GetString(23495));
                delimiter = StringLookup.GetString(23589);
            };
        }
        result = result + StringLookup.GetString(23479);
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(96966);
        result = result + StringLookup.GetString(23326) + ((byte)(Flags)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(96970);
        {
            string delimiter = StringLookup.GetString(23497);
            for (int idx = 0; idx < 4; idx ++) {
                result = result + delimiter + StringLookup.GetString(23326) + ((ushort)(Codes[idx])).ToString(StringLookup.GetString(23325));
                delimiter = StringLookup.GetString(23589);
            };
        }
        result = result + StringLookup.GetString(23479);
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(22241);
        result = result + ((object)(Options)).ToString();
        result = result + StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Same header as KeypadButtonRecord, followed by two count-prefixed lists of 16-bit codes, labels
/// then actions. Each list carries at most 32 codes, so the entry length varies with the two
/// counts.
/// </summary>
public class KeypadButtonV1Record : IEntrySerializer {
    /// <summary>
    /// The loops use the literal 32, not these constants, as their cap.
    /// </summary>
    public const uint MaxLabelCodes = 32u;
    public const uint MaxActionCodes = 32u;
    private EnumCodec.TKeypadButtonType _buttonType;
    private byte _group;
    private ushort _code;
    /// <summary>
    /// Sent as a signed 32-bit big-endian value. It is separate from the offset parameters used by
    /// WriteEntry and ReadEntry.
    /// </summary>
    private int _offset;
    private byte _mode;
    /// <summary>
    /// The count byte is written exactly as stored, even above 32, while at most 32 codes follow
    /// it. A reader using the same cap stays aligned. With a count of 40, it reads the byte 40 and
    /// then 32 codes.
    /// </summary>
    private byte _labelCount;
    private ushort[] _labelCodes;
    private byte _actionCount;
    private ushort[] _actionCodes;

    public EnumCodec.TKeypadButtonType ButtonType {
        get {
            return _buttonType;
        }

        set {
            _buttonType = value;
        }
    }

    public byte Group {
        get {
            return _group;
        }

        set {
            _group = value;
        }
    }

    public ushort Code {
        get {
            return _code;
        }

        set {
            _code = value;
        }
    }

    public int Offset {
        get {
            return _offset;
        }

        set {
            _offset = value;
        }
    }

    public byte Mode {
        get {
            return _mode;
        }

        set {
            _mode = value;
        }
    }

    public byte LabelCount {
        get {
            return _labelCount;
        }

        set {
            _labelCount = value;
        }
    }

    public ushort[] LabelCodes {
        get {
            return _labelCodes;
        }

        set {
            _labelCodes = value;
        }
    }

    public byte ActionCount {
        get {
            return _actionCount;
        }

        set {
            _actionCount = value;
        }
    }

    public ushort[] ActionCodes {
        get {
            return _actionCodes;
        }

        set {
            _actionCodes = value;
        }
    }

    /// <summary>
    /// Allocates 32 elements for each list, the most ReadEntry can fill, because ReadEntry writes
    /// into these arrays in place.
    /// </summary>
    public KeypadButtonV1Record() {
        _labelCodes = new ushort[32];

        _actionCodes = new ushort[32];
    }

    /// <summary>
    /// Arrays are kept by reference. Each must hold at least min(count, 32) elements for WriteEntry
    /// to finish.
    /// </summary>
    public KeypadButtonV1Record(EnumCodec.TKeypadButtonType buttonType, byte group, ushort code, int offset, byte mode, byte labelCount, ushort[] labelCodes, byte actionCount, ushort[] actionCodes) {
        _buttonType = buttonType;

        _group = group;

        _code = code;

        _offset = offset;

        _mode = mode;

        _labelCount = labelCount;

        _labelCodes = labelCodes;

        _actionCount = actionCount;

        _actionCodes = actionCodes;
    }

    public byte[] ToBytes() {
        byte[] result = new byte[EntryLength()];
        WriteEntry(
            result, 
            0);
        return result;
    }

    /// <summary>
    /// Writes type, group, code, offset, mode, then each list as its count byte followed by its
    /// codes. The order must match ReadEntry exactly.
    /// </summary>
    public int WriteEntry(byte[] data, int offset) {
        offset = EnumCodec.WriteKeypadButtonType(
                data, 
                offset,
                ButtonType);
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(Group));
        offset = BigEndianCodec.WriteUInt16(
            data, 
            offset,
            (ushort)(Code));
        offset = BigEndianCodec.WriteInt32(
            data, 
            offset,
            (int)(Offset));
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(Mode));
        // The count is written before the loop that uses it, so a reader knows how many codes
        // follow.
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(LabelCount));
        // Stops at whichever is smaller, LabelCount or 32. A count of 0 writes no codes, only the
        // count byte.
        for (int idx = 0; idx < LabelCount && idx < 32; idx ++) {
            offset = BigEndianCodec.WriteUInt16(
                data, 
                offset,
                (ushort)(LabelCodes[idx]));
        };
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(ActionCount));
        for (int idx = 0; idx < ActionCount && idx < 32; idx ++) {
            offset = BigEndianCodec.WriteUInt16(
                data, 
                offset,
                (ushort)(ActionCodes[idx]));
        };
        return offset;
    }

    public static KeypadButtonV1Record FromBytes(byte[] data) {
        return FromBytesAt(
            data, 
            0);
    }

    public static KeypadButtonV1Record FromBytesAt(byte[] data, int offset) {
        KeypadButtonV1Record result;
        result = new KeypadButtonV1Record();
        result.ReadEntry(data, offset);
        return result;
    }

    /// <summary>
    /// Reads in the same order WriteEntry writes. Elements past the count in the existing arrays
    /// keep their earlier values.
    /// </summary>
    public int ReadEntry(byte[] data, int offset) {
        offset = EnumCodec.ReadKeypadButtonType(
                data, 
                offset,
                out _buttonType);
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _group);
        offset = BigEndianCodec.ReadUInt16(
            data, 
            offset,
            out _code);
        offset = BigEndianCodec.ReadInt32(
            data, 
            offset,
            out _offset);
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _mode);
        // The label count must be read before the loop, because the loop condition reads
        // LabelCount, which now holds the byte just read.
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _labelCount);
        for (int idx = 0; idx < LabelCount && idx < 32; idx ++) {
            offset = BigEndianCodec.ReadUInt16(
                data, 
                offset,
                out _labelCodes[idx]);
        };
        // Same pattern as the labels. ActionCount is set from the data first, then bounds the
        // following loop.
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _actionCount);
        for (int idx = 0; idx < ActionCount && idx < 32; idx ++) {
            offset = BigEndianCodec.ReadUInt16(
                data, 
                offset,
                out _actionCodes[idx]);
        };
        return offset;
    }

    /// <summary>
    /// Worked example: with 3 labels and 0 actions, the size is the type size plus 9 header bytes,
    /// 6 label bytes and 1 action count byte, which is the type size plus 16. A label count of 40
    /// adds 64 bytes, not 80, because of the cap.
    /// </summary>
    public int EntryLength() {
        int result;
        result = 0;
        result = result + EnumCodec.SizeOfKeypadButtonType(ButtonType);
        result = result + 1;
        result = result + 2;
        result = result + 4;
        result = result + 1;
        result = result + 1;
        // The cast to uint lets Math.Min compare the byte count against the 32u cap.
        result = result + ((int)Math.Min(((uint)(LabelCount)), 32u)) * 2;
        result = result + 1;
        result = result + ((int)Math.Min(((uint)(ActionCount)), 32u)) * 2;
        return result;
    }

    /// <summary>
    /// Lists the scalar fields, then each code list up to its capped count, using the same
    /// StringLookup delimiter pattern as the other records.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result = result + StringLookup.GetString(22132);
        result = result + ((object)(ButtonType)).ToString();
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97151);
        result = result + StringLookup.GetString(23326) + ((byte)(Group)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97124);
        result = result + StringLookup.GetString(23326) + ((ushort)(Code)).ToString(StringLookup.GetString(23325));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(19993);
        result = result + ((int)(Offset)).ToString();
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97132);
        result = result + StringLookup.GetString(23326) + ((byte)(Mode)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97107);
        result = result + StringLookup.GetString(23326) + ((byte)(LabelCount)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97093);
        {
            string delimiter = StringLookup.GetString(23497);
            // Like WriteEntry and ReadEntry, this loop is capped at 32, so LabelCodes must hold
            // at least min(LabelCount, 32) entries for the dump to
            // complete.
            for (int idx = 0; idx < LabelCount && idx < 32; idx ++) {
                result = result + delimiter + StringLookup.GetString(23326) + ((ushort)(LabelCodes[idx])).ToString(StringLookup.GetString(23325));
                delimiter = StringLookup.GetString(23589);
            };
        }
        result = result + StringLookup.GetString(23479);
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97100);
        result = result + StringLookup.GetString(23326) + ((byte)(ActionCount)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97083);
        {
            string delimiter = StringLookup.GetString(23497);
            // This loop runs to ActionCount with a cap of 32, so ActionCodes must hold
            // at least min(ActionCount, 32) entries.
            for (int idx = 0; idx < ActionCount && idx < 32; idx ++) {
                result = result + delimiter + StringLookup.GetString(23326) + ((ushort)(ActionCodes[idx])).ToString(StringLookup.GetString(23325));
                delimiter = StringLookup.GetString(23589);
            };
        }
        result = result + StringLookup.GetString(23479);
        result = result + StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Same first five fields as KeypadButtonRecord's count-prefixed sibling, followed by exactly four
/// 16-bit codes with no count byte. The entry is always the type size plus 16 bytes.
/// </summary>
public class KeypadButtonRecord : IEntrySerializer {
    public const uint CodeCount = 4u;
    private EnumCodec.TKeypadButtonType _buttonType;
    private byte _group;
    private ushort _code;
    private int _offset;
    private byte _mode;
    /// <summary>
    /// Must hold at least four elements. WriteEntry, ReadEntry and ToString all index 0 to 3.
    /// </summary>
    private ushort[] _codes;

    public EnumCodec.TKeypadButtonType ButtonType {
        get {
            return _buttonType;
        }

        set {
            _buttonType = value;
        }
    }

    public byte Group {
        get {
            return _group;
        }

        set {
            _group = value;
        }
    }

    public ushort Code {
        get {
            return _code;
        }

        set {
            _code = value;
        }
    }

    public int Offset {
        get {
            return _offset;
        }

        set {
            _offset = value;
        }
    }

    public byte Mode {
        get {
            return _mode;
        }

        set {
            _mode = value;
        }
    }

    public ushort[] Codes {
        get {
            return _codes;
        }

        set {
            _codes = value;
        }
    }

    /// <summary>
    /// Allocates the four code slots that ReadEntry fills in place.
    /// </summary>
    public KeypadButtonRecord() {
        _codes = new ushort[4];
    }

    /// <summary>
    /// Stores codes by reference, with no check that the array has four elements.
    /// </summary>
    public KeypadButtonRecord(EnumCodec.TKeypadButtonType buttonType, byte group, ushort code, int offset, byte mode, ushort[] codes) {
        _buttonType = buttonType;

        _group = group;

        _code = code;

        _offset = offset;

        _mode = mode;

        _codes = codes;
    }

    public byte[] ToBytes() {
        byte[] result = new byte[EntryLength()];
        WriteEntry(
            result, 
            0);
        return result;
    }

    /// <summary>
    /// Writes type, group, code, the 32-bit offset field and mode, then four codes. ReadEntry must
    /// follow this same sequence.
    /// </summary>
    public int WriteEntry(byte[] data, int offset) {
        offset = EnumCodec.WriteKeypadButtonType(
                data, 
                offset,
                ButtonType);
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(Group));
        offset = BigEndianCodec.WriteUInt16(
            data, 
            offset,
            (ushort)(Code));
        offset = BigEndianCodec.WriteInt32(
            data, 
            offset,
            (int)(Offset));
        offset = BigEndianCodec.WriteByte(
            data, 
            offset,
            (byte)(Mode));
        // Always writes four codes, so the encoded size does not depend on the array's contents.
        for (int idx = 0; idx < 4; idx ++) {
            offset = BigEndianCodec.WriteUInt16(
                data, 
                offset,
                (ushort)(Codes[idx]));
        };
        return offset;
    }

    public static KeypadButtonRecord FromBytes(byte[] data) {
        return FromBytesAt(
            data, 
            0);
    }

    /// <summary>
    /// As in the other records, the end offset is dropped, and only the filled record is returned.
    /// </summary>
    public static KeypadButtonRecord FromBytesAt(byte[] data, int offset) {
        KeypadButtonRecord result;
        result = new KeypadButtonRecord();
        result.ReadEntry(data, offset);
        return result;
    }

    /// <summary>
    /// Mirrors WriteEntry step by step, so a field added to one must be added to the other at the
    /// same position.
    /// </summary>
    public int ReadEntry(byte[] data, int offset) {
        offset = EnumCodec.ReadKeypadButtonType(
                data, 
                offset,
                out _buttonType);
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _group);
        offset = BigEndianCodec.ReadUInt16(
            data, 
            offset,
            out _code);
        offset = BigEndianCodec.ReadInt32(
            data, 
            offset,
            out _offset);
        offset = BigEndianCodec.ReadByte(
            data, 
            offset,
            out _mode);
        for (int idx = 0; idx < 4; idx ++) {
            offset = BigEndianCodec.ReadUInt16(
                data, 
                offset,
                out _codes[idx]);
        };
        return offset;
    }

    /// <summary>
    /// Adds 1 for group, 2 for code, 4 for offset, 1 for mode and 8 for the four codes. The only
    /// part that varies is the type size from EnumCodec.
    /// </summary>
    public int EntryLength() {
        int result;
        result = 0;
        result = result + EnumCodec.SizeOfKeypadButtonType(ButtonType);
        result = result + 1;
        result = result + 2;
        result = result + 4;
        result = result + 1;
        result = result + 8;
        return result;
    }

    /// <summary>
    /// Same shape as the count-prefixed record's dump but with four fixed codes. The text fetched
    /// before Mode uses a different lookup index here.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result = result + StringLookup.GetString(22132);
        result = result + ((object)(ButtonType)).ToString();
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97151);
        result = result + StringLookup.GetString(23326) + ((byte)(Group)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97124);
        result = result + StringLookup.GetString(23326) + ((ushort)(Code)).ToString(StringLookup.GetString(23325));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(19993);
        result = result + ((int)(Offset)).ToString();
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97071);
        result = result + StringLookup.GetString(23326) + ((byte)(Mode)).ToString(StringLookup.GetString(23495));
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(96970);
        {
            string delimiter = StringLookup.GetString(23497);
            for (int idx = 0; idx < 4; idx ++) {
                result = result + delimiter + StringLookup.GetString(23326) + ((ushort)(Codes[idx])).ToString(StringLookup.GetString(23325));
                delimiter = StringLookup.GetString(23589);
            };
        }
        result = result + StringLookup.GetString(23479);
        result = result + StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Pairs a chunk tag with one record. Only the tag and the record's own bytes are written, and when
/// reading, the tag decides which record class is created.
/// </summary>
public class StorageChunk {
    private EnumCodec.TFaceplateStorageHeaderChunk _chunk;
    /// <summary>
    /// Null after the parameterless constructor, and still null after ReadFrom meets a tag it does
    /// not recognize. It must be set before WriteTo, GetSize or ToBytes, since they all call
    /// methods on it.
    /// </summary>
    private IEntrySerializer _record;

    public EnumCodec.TFaceplateStorageHeaderChunk Chunk {
        get {
            return _chunk;
        }

        set {
            _chunk = value;
        }
    }

    public IEntrySerializer Record {
        get {
            return _record;
        }

        set {
            _record = value;
        }
    }

    /// <summary>
    /// Each As property casts with the as operator, so it returns null when the record is some
    /// other type or is null. It never converts one record type into another.
    /// </summary>
    public ModeSetting AsSchema {
        get {
            return _record as ModeSetting;
        }
    }

    public CounterValue2 AsEndOfFile {
        get {
            return _record as CounterValue2;
        }
    }

    public FaceplateLayout AsFaceplateV1 {
        get {
            return _record as FaceplateLayout;
        }
    }

    public KeypadButtonV1Record AsKeypadButtonV1 {
        get {
            return _record as KeypadButtonV1Record;
        }
    }

    public DeviceProfile AsFactory {
        get {
            return _record as DeviceProfile;
        }
    }

    public KeypadButtonRecord AsKeypadButton {
        get {
            return _record as KeypadButtonRecord;
        }
    }

    public FaceplateRecord AsFaceplate {
        get {
            return _record as FaceplateRecord;
        }
    }

    public ButtonBlock AsX2Factory {
        get {
            return _record as ButtonBlock;
        }
    }

    public LabelGroup AsX2FactoryButtonNames {
        get {
            return _record as LabelGroup;
        }
    }

    public StorageChunk() {
    }

    /// <summary>
    /// Nothing checks that chunk matches the record's type. They must match, or ReadFrom will later
    /// rebuild a different record class from the same bytes.
    /// </summary>
    public StorageChunk(EnumCodec.TFaceplateStorageHeaderChunk chunk, IEntrySerializer record) {
        _chunk = chunk;

        _record = record;
    }

    /// <summary>
    /// Sizes the buffer with GetSize, then writes the tag followed by the record.
    /// </summary>
    public byte[] ToBytes() {
        byte[] result = new byte[GetSize()];
        WriteTo(
            result, 
            0);
        return result;
    }

    /// <summary>
    /// The tag is written first because ReadFrom needs it before it can choose which record to
    /// decode.
    /// </summary>
    public int WriteTo(byte[] data, int offset) {
        offset = EnumCodec.WriteFaceplateStorageHeaderChunk(
                data, 
                offset,
                _chunk);
        offset = _record.WriteEntry(
            data, 
            offset);
        return offset;
    }

    public static StorageChunk FromBytes(byte[] data) {
        return FromBytesAt(
            data, 
            0);
    }

    public static StorageChunk FromBytesAt(byte[] data, int offset) {
        StorageChunk result;
        result = new StorageChunk();
        result.ReadFrom(data, offset);
        return result;
    }

    /// <summary>
    /// Reads the tag, then makes a fresh record of the matching class and lets it read the bytes
    /// that follow. The returned offset points past the tag and the record payload.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        offset = EnumCodec.ReadFaceplateStorageHeaderChunk(
                data, 
                offset,
                out _chunk);

        switch (_chunk)
        {
            // For an unrecognized tag, the offset returned points just past the tag, no payload is
            // consumed, and _record keeps its previous value.
            default:
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_schema:
                _record = new ModeSetting();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_endOfFile:
                _record = new CounterValue2();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate_ver1:
                _record = new FaceplateLayout();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button_ver1:
                _record = new KeypadButtonV1Record();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            // The factory tag maps to DeviceProfile here, while FactoryChunk maps the same tag to
            // TableRecord. Which wrapper is used decides how those bytes are read.
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_factory:
                _record = new DeviceProfile();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_button:
                _record = new KeypadButtonRecord();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_faceplate:
                _record = new FaceplateRecord();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2Factory:
                _record = new ButtonBlock();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_x2FactoryButtonNames:
                _record = new LabelGroup();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
        };
        return offset;
    }

    /// <summary>
    /// The tag size comes from EnumCodec for the current tag, plus the record's EntryLength. With a
    /// record of E bytes and a tag of k bytes, ToBytes allocates k + E bytes.
    /// </summary>
    public int GetSize() {
        int result;
        result = 0;
        result = result + EnumCodec.FaceplateStorageHeaderChunkSize(_chunk);
        result = result + _record.EntryLength();
        return result;
    }

    /// <summary>
    /// Shows the tag through its enum ToString and the record through its own ToString override.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result = result + StringLookup.GetString(32298);
        result = result + ((object)(_chunk)).ToString();
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97051);
        result = result + ((object)(_record)).ToString();
        result = result + StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Same tag-plus-record layout as StorageChunk, but it recognizes only the factory tag and decodes
/// it as TableRecord.
/// </summary>
public class FactoryChunk {
    private EnumCodec.TFaceplateStorageHeaderChunk _chunk;
    /// <summary>
    /// Stays null when ReadFrom reads any tag other than factory. It must be set before WriteTo,
    /// GetSize or ToBytes.
    /// </summary>
    private IEntrySerializer _record;

    public EnumCodec.TFaceplateStorageHeaderChunk Chunk {
        get {
            return _chunk;
        }

        set {
            _chunk = value;
        }
    }

    public IEntrySerializer Record {
        get {
            return _record;
        }

        set {
            _record = value;
        }
    }

    public TableRecord AsFactory {
        get {
            return _record as TableRecord;
        }
    }

    public FactoryChunk() {
    }

    public FactoryChunk(EnumCodec.TFaceplateStorageHeaderChunk chunk, IEntrySerializer record) {
        _chunk = chunk;

        _record = record;
    }

    public byte[] ToBytes() {
        byte[] result = new byte[GetSize()];
        WriteTo(
            result, 
            0);
        return result;
    }

    public int WriteTo(byte[] data, int offset) {
        offset = EnumCodec.WriteFaceplateStorageHeaderChunk(
                data, 
                offset,
                _chunk);
        offset = _record.WriteEntry(
            data, 
            offset);
        return offset;
    }

    public static FactoryChunk FromBytes(byte[] data) {
        return FromBytesAt(
            data, 
            0);
    }

    public static FactoryChunk FromBytesAt(byte[] data, int offset) {
        FactoryChunk result;
        result = new FactoryChunk();
        result.ReadFrom(data, offset);
        return result;
    }

    /// <summary>
    /// Any tag other than factory returns the offset just past the tag and leaves _record
    /// unchanged.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        offset = EnumCodec.ReadFaceplateStorageHeaderChunk(
                data, 
                offset,
                out _chunk);
        switch (_chunk)
        {
            default:
                break;
            case EnumCodec.TFaceplateStorageHeaderChunk.kFaceplateStorageHeader_factory:
                _record = new TableRecord();
                offset = _record.ReadEntry(
                    data, 
                    offset);
                break;
        };
        return offset;
    }

    /// <summary>
    /// Computed the same way as StorageChunk.GetSize: the tag size plus the record's EntryLength.
    /// </summary>
    public int GetSize() {
        int result;
        result = 0;
        result = result + EnumCodec.FaceplateStorageHeaderChunkSize(_chunk);
        result = result + _record.EntryLength();
        return result;
    }

    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result = result + StringLookup.GetString(32298);
        result = result + ((object)(_chunk)).ToString();
        result = result + StringLookup.GetString(23589);
        result = result + StringLookup.GetString(97051);
        result = result + ((object)(_record)).ToString();
        result = result + StringLookup.GetString(24020);
        return result;
    }
}

/// <summary>
/// Has no instance state and carries only the MaxEntries constant.
/// </summary>
public class KeypadLimits {
    public const int MaxEntries = 60;

    public KeypadLimits() {
    }
}

/// <summary>
/// A raw block of exactly 16 bytes, copied one byte at a time with no interpretation. It does not
/// implement IEntrySerializer and uses WriteTo, ReadFrom and GetSize like the chunk classes do.
/// </summary>
public class ByteBlock {
    public const uint BlockSize = 16u;
    /// <summary>
    /// Must hold at least 16 elements. The loops use the literal 16, and ReadFrom fills this array
    /// in place.
    /// </summary>
    private byte[] _bytes;

    public byte[] Bytes {
        get {
            return _bytes;
        }

        set {
            _bytes = value;
        }
    }

    public ByteBlock() {
        _bytes = new byte[16];
    }

    /// <summary>
    /// Keeps the given array by reference. WriteTo and ToString need it to have at least 16
    /// elements.
    /// </summary>
    public ByteBlock(byte[] bytes) {
        _bytes = bytes;
    }

    public byte[] ToBytes() {
        byte[] result = new byte[GetSize()];
        WriteTo(
            result, 
            0);
        return result;
    }

    /// <summary>
    /// Writes the 16 bytes in order and returns offset + 16.
    /// </summary>
    public int WriteTo(byte[] data, int offset) {
        for (int idx = 0; idx < 16; idx ++) {
            offset = BigEndianCodec.WriteByte(
                data, 
                offset,
                (byte)(Bytes[idx]));
        };
        return offset;
    }

    public static ByteBlock FromBytes(byte[] data) {
        return FromBytesAt(
            data, 
            0);
    }

    public static ByteBlock FromBytesAt(byte[] data, int offset) {
        ByteBlock result;
        result = new ByteBlock();
        result.ReadFrom(data, offset);
        return result;
    }

    /// <summary>
    /// Reads 16 bytes into the existing array and returns offset + 16. The parameterless
    /// constructor provides the array when this is reached through FromBytesAt.
    /// </summary>
    public int ReadFrom(byte[] data, int offset) {
        for (int idx = 0; idx < 16; idx ++) {
            offset = BigEndianCodec.ReadByte(
                data, 
                offset,
                out _bytes[idx]);
        };
        return offset;
    }

    public int GetSize() {
        int result;
        result = 0;
        result = result + 16;
        return result;
    }

    /// <summary>
    /// Dumps all 16 bytes, using the first lookup delimiter before the first byte and the second
    /// before each later byte.
    /// </summary>
    public override string ToString() {
        string result = StringLookup.GetString(23614);
        result = result + StringLookup.GetString(18079);
        {
            string delimiter = StringLookup.GetString(23497);
            for (int idx = 0; idx < 16; idx ++) {
                result = result + delimiter + StringLookup.GetString(23326) + ((byte)(Bytes[idx])).ToString(StringLookup.GetString(23495));
                delimiter = StringLookup.GetString(23589);
            };
        }
        result = result + StringLookup.GetString(23479);
        result = result + StringLookup.GetString(24020);
        return result;
    }
}

