/*
 * Wraps single values and small records so each can be written into, and read back from, a byte
 * array at a chosen offset through one shared IMatrixSerializer shape. Every class runs the same
 * cycle: MatrixLength reports how many bytes the current value needs, ToBytes allocates exactly
 * that many and calls WriteMatrix at offset 0, and FromBytesAt builds a default instance and fills
 * it through ReadMatrix. WriteMatrix and ReadMatrix take a start index and return the index their
 * codec calls hand back, so a caller can chain several wrappers across one buffer. Integers go
 * through BigEndianCodec, enums through EnumCodec, and nested records through their own write,
 * read and size methods, while ToString assembles text from StringLookup entries.
 */
using System;
using System.Text;

/// <summary>
/// Holds one byte and takes exactly one byte in the buffer; ByteCode2 and ByteIndex have the same
/// layout and differ only in property name and, for ByteIndex, the label key used by ToString.
/// </summary>
public class ByteValue8 : IMatrixSerializer
{
    byte byteValue;

    public byte Value
    {
        get { return byteValue; }
        set { byteValue = value; }
    }

    public ByteValue8() { }

    public ByteValue8(byte initValue) : base()
    {
        byteValue = initValue;
    }

    /// <summary>
    /// The buffer is sized from MatrixLength, so WriteMatrix fills it exactly; the index
    /// WriteMatrix returns is dropped because the array itself is the result.
    /// </summary>
    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    /// <summary>
    /// The caller must supply a buffer with room for MatrixLength bytes starting at index; the
    /// returned index is what BigEndianCodec.WriteByte reports and is meant to be fed to the next
    /// field's write.
    /// </summary>
    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteByte(serialized, index, Value);
        return index;
    }

    /// <summary>
    /// Reads from offset 0 only; use FromBytesAt or ReadMatrix for a value that sits later in a
    /// buffer.
    /// </summary>
    public static ByteValue8 FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    /// <summary>
    /// The index returned by ReadMatrix is discarded here, so a caller stepping through a buffer
    /// that holds several values must call ReadMatrix on an instance, or advance by MatrixLength
    /// itself.
    /// </summary>
    public static ByteValue8 FromBytesAt(byte[] serialized, int index)
    {
        ByteValue8 C = new ByteValue8();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        // The out argument targets the backing field directly, because C# does not allow a
        // property to be passed as an out argument.
        index = BigEndianCodec.ReadByte(serialized, index, out byteValue);
        return index;
    }

    /// <summary>
    /// Always 1; if WriteMatrix ever writes more or fewer bytes, this must change with it, since
    /// ToBytes trusts this count for its allocation.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(byte);
        return A;
    }

    /// <summary>
    /// Every ToString in this file opens with key 23614 and closes with key 24020; between them
    /// come a label key, key 23326, and the value formatted with a format string that is also
    /// fetched from StringLookup.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(91514);
        str += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one uint and takes sizeof(uint), four bytes, in the buffer, written and read through the
/// 32-bit codec calls.
/// </summary>
public class UIntValue2 : IMatrixSerializer
{
    uint uintValue;

    public uint Value
    {
        get { return uintValue; }
        set { uintValue = value; }
    }

    public UIntValue2() { }

    public UIntValue2(uint initValue) : base()
    {
        uintValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteUInt32(serialized, index, Value);
        return index;
    }

    public static UIntValue2 FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static UIntValue2 FromBytesAt(byte[] serialized, int index)
    {
        UIntValue2 C = new UIntValue2();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadUInt32(serialized, index, out uintValue);
        return index;
    }

    /// <summary>
    /// Fixed at four bytes, the same as UIntCounter, UIntAmount and UIntMeasure, which share this
    /// layout.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(uint);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(91488);
        // Format key 23549 is used for every uint in this file, 23495 for every byte, and 23325
        // for every ushort, so the format key follows the width of the value.
        str += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one byte in the Code property; the wire form is identical to ByteValue8, a single byte
/// written through WriteByte.
/// </summary>
public class ByteCode2 : IMatrixSerializer
{
    byte calDestValue;

    public byte Code
    {
        get { return calDestValue; }
        set { calDestValue = value; }
    }

    public ByteCode2() { }

    public ByteCode2(byte initValue) : base()
    {
        calDestValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteByte(serialized, index, Code);
        return index;
    }

    public static ByteCode2 FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static ByteCode2 FromBytesAt(byte[] serialized, int index)
    {
        ByteCode2 C = new ByteCode2();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadByte(serialized, index, out calDestValue);
        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(byte);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        // Uses the same label and format keys as ByteValue8, so both classes print identical text
        // for the same byte.
        str += StringLookup.GetString(91514);
        str += StringLookup.GetString(23326) + Code.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// A four-byte record of two bytes followed by a ushort, written and read in the fixed order
/// FirstByte, SecondByte, Length.
/// </summary>
public class CompoundHeader : IMatrixSerializer
{
    byte calDbgByteValue;
    byte calDbgKIdIndexValue;
    ushort calDbgValue;

    public byte FirstByte
    {
        get { return calDbgByteValue; }
        set { calDbgByteValue = value; }
    }

    public byte SecondByte
    {
        get { return calDbgKIdIndexValue; }
        set { calDbgKIdIndexValue = value; }
    }

    public ushort Length
    {
        get { return calDbgValue; }
        set { calDbgValue = value; }
    }

    public CompoundHeader() { }

    /// <summary>
    /// The second argument fills SecondByte and the third fills Length; callers must pass them in
    /// this order.
    /// </summary>
    public CompoundHeader(byte initByte, byte initKId, ushort initValue) : base()
    {
        calDbgByteValue = initByte;
        calDbgKIdIndexValue = initKId;
        calDbgValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    /// <summary>
    /// ReadMatrix reads the fields in the same order, so reordering one method without the other
    /// would put each value into the wrong field. With MatrixLength giving 1 + 1 + 2, a header
    /// written at index 10 spans offsets 10 through 13, and the index returned by each call is
    /// passed to the next.
    /// </summary>
    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteByte(serialized, index, FirstByte);
        index = BigEndianCodec.WriteByte(serialized, index, SecondByte);
        index = BigEndianCodec.WriteUInt16(serialized, index, Length);
        return index;
    }

    public static CompoundHeader FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static CompoundHeader FromBytesAt(byte[] serialized, int index)
    {
        CompoundHeader C = new CompoundHeader();
        C.ReadMatrix(serialized, index);
        return C;
    }

    /// <summary>
    /// Each out argument goes to a backing field, since properties cannot be out arguments; the
    /// three reads must mirror the order in WriteMatrix.
    /// </summary>
    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadByte(serialized, index, out calDbgByteValue);
        index = BigEndianCodec.ReadByte(serialized, index, out calDbgKIdIndexValue);
        index = BigEndianCodec.ReadUInt16(serialized, index, out calDbgValue);
        return index;
    }

    /// <summary>
    /// 1 + 1 + 2 = 4 bytes; this must match the three codec calls in WriteMatrix and ReadMatrix.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(byte);
        A += sizeof(byte);
        A += sizeof(ushort);
        return A;
    }

    /// <summary>
    /// Prints the three fields as label and value pairs with key 23589 between pairs; Length uses
    /// the ushort format key, while both bytes use the byte format key.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(22354);
        str += StringLookup.GetString(23326) + FirstByte.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(91487);
        str += StringLookup.GetString(23326) + SecondByte.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(23589);
        str += StringLookup.GetString(91458);
        str += StringLookup.GetString(23326) + Length.ToString(StringLookup.GetString(23325));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one EnumCodec.CalStage; EnumCodec decides both the encoding and the size, so the wrapper
/// has no fixed width of its own.
/// </summary>
public class CalStageValue : IMatrixSerializer
{
    EnumCodec.CalStage calStatValue;

    public EnumCodec.CalStage Stage
    {
        get { return calStatValue; }
        set { calStatValue = value; }
    }

    public CalStageValue() { }

    public CalStageValue(EnumCodec.CalStage initValue) : base()
    {
        calStatValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.WriteCalStage(serialized, index, Stage);
        return index;
    }

    public static CalStageValue FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static CalStageValue FromBytesAt(byte[] serialized, int index)
    {
        CalStageValue C = new CalStageValue();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.ReadCalStage(serialized, index, out calStatValue);
        return index;
    }

    /// <summary>
    /// The size is asked of EnumCodec for the current Stage, so ToBytes must run after Stage is
    /// set. On a fresh instance, before ReadMatrix has filled Stage, this reports the size for the
    /// enum's default value.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += EnumCodec.GetCalStageSize(Stage);
        return A;
    }

    /// <summary>
    /// The stage is printed with the enum's own ToString rather than a format string from the
    /// lookup table.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(18178);
        str += Stage.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one byte in the Index property and takes one byte in the buffer, the same layout as
/// ByteValue8.
/// </summary>
public class ByteIndex : IMatrixSerializer
{
    byte clearHashSetValue;

    public byte Index
    {
        get { return clearHashSetValue; }
        set { clearHashSetValue = value; }
    }

    public ByteIndex() { }

    public ByteIndex(byte initValue) : base()
    {
        clearHashSetValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteByte(serialized, index, Index);
        return index;
    }

    public static ByteIndex FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static ByteIndex FromBytesAt(byte[] serialized, int index)
    {
        ByteIndex C = new ByteIndex();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadByte(serialized, index, out clearHashSetValue);
        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(byte);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(91445);
        str += StringLookup.GetString(23326) + Index.ToString(StringLookup.GetString(23495));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one ushort and takes sizeof(ushort), two bytes, written and read through the 16-bit codec
/// calls.
/// </summary>
public class UShortValue2 : IMatrixSerializer
{
    ushort ctrlRpcCmdValue;

    public ushort Value
    {
        get { return ctrlRpcCmdValue; }
        set { ctrlRpcCmdValue = value; }
    }

    public UShortValue2() { }

    public UShortValue2(ushort initValue) : base()
    {
        ctrlRpcCmdValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteUInt16(serialized, index, Value);
        return index;
    }

    public static UShortValue2 FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static UShortValue2 FromBytesAt(byte[] serialized, int index)
    {
        UShortValue2 C = new UShortValue2();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadUInt16(serialized, index, out ctrlRpcCmdValue);
        return index;
    }

    /// <summary>
    /// Fixed at two bytes to match WriteUInt16 and ReadUInt16.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(ushort);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(91449);
        str += StringLookup.GetString(23326) + Value.ToString(StringLookup.GetString(23325));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one EnumCodec.OtpCheckStatus; as with CalStageValue, EnumCodec supplies the write, the
/// read and a size that can depend on the value.
/// </summary>
public class OtpStatusValue : IMatrixSerializer
{
    EnumCodec.OtpCheckStatus ctrlRpcStatValue;

    public EnumCodec.OtpCheckStatus Status
    {
        get { return ctrlRpcStatValue; }
        set { ctrlRpcStatValue = value; }
    }

    public OtpStatusValue() { }

    public OtpStatusValue(EnumCodec.OtpCheckStatus initValue) : base()
    {
        ctrlRpcStatValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.WriteOtpCheckStatus(serialized, index, Status);
        return index;
    }

    public static OtpStatusValue FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static OtpStatusValue FromBytesAt(byte[] serialized, int index)
    {
        OtpStatusValue C = new OtpStatusValue();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.ReadOtpCheckStatus(serialized, index, out ctrlRpcStatValue);
        return index;
    }

    /// <summary>
    /// Depends on the current Status, so the size is only meaningful once Status is set or has been
    /// read.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += EnumCodec.GetOtpCheckStatusSize(Status);
        return A;
    }

    /// <summary>
    /// Uses label key 22354, the same key that UIntAmount and UIntMeasure use and the one that
    /// opens CompoundHeader's first field.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(22354);
        str += Status.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one uint in the Count property, four bytes in the buffer, the same layout as UIntValue2.
/// </summary>
public class UIntCounter : IMatrixSerializer
{
    uint cpuCurrResultValue;

    public uint Count
    {
        get { return cpuCurrResultValue; }
        set { cpuCurrResultValue = value; }
    }

    public UIntCounter() { }

    public UIntCounter(uint initValue) : base()
    {
        cpuCurrResultValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteUInt32(serialized, index, Count);
        return index;
    }

    public static UIntCounter FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static UIntCounter FromBytesAt(byte[] serialized, int index)
    {
        UIntCounter C = new UIntCounter();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadUInt32(serialized, index, out cpuCurrResultValue);
        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(uint);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(91433);
        str += StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// The encoding and its size are both left to EnumCodec for OblaniaPeripheralState.
/// </summary>
public class PeripheralStateValue : IMatrixSerializer
{
    EnumCodec.OblaniaPeripheralState deviceStateValue;

    public EnumCodec.OblaniaPeripheralState State
    {
        get { return deviceStateValue; }
        set { deviceStateValue = value; }
    }

    public PeripheralStateValue() { }

    public PeripheralStateValue(EnumCodec.OblaniaPeripheralState initValue) : base()
    {
        deviceStateValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.WriteOblaniaPeripheralState(serialized, index, State);
        return index;
    }

    public static PeripheralStateValue FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static PeripheralStateValue FromBytesAt(byte[] serialized, int index)
    {
        PeripheralStateValue C = new PeripheralStateValue();
        C.ReadMatrix(serialized, index);
        return C;
    }

    /// <summary>
    /// Reads straight into the backing field; State, and with it the size reported by MatrixLength,
    /// reflects the buffer only after this returns.
    /// </summary>
    public int ReadMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.ReadOblaniaPeripheralState(serialized, index, out deviceStateValue);
        return index;
    }

    /// <summary>
    /// The size comes from EnumCodec for the current State, so it can differ between values of the
    /// enum.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += EnumCodec.GetOblaniaPeripheralStateSize(State);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(20185);
        str += State.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one uint in the Amount property and takes four bytes, the same wire form as UIntMeasure.
/// </summary>
public class UIntAmount : IMatrixSerializer
{
    uint amountValue;

    public uint Amount
    {
        get { return amountValue; }
        set { amountValue = value; }
    }

    public UIntAmount() { }

    public UIntAmount(uint initValue) : base()
    {
        amountValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteUInt32(serialized, index, Amount);
        return index;
    }

    public static UIntAmount FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static UIntAmount FromBytesAt(byte[] serialized, int index)
    {
        UIntAmount C = new UIntAmount();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadUInt32(serialized, index, out amountValue);
        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(uint);
        return A;
    }

    /// <summary>
    /// Uses the same keys as UIntMeasure, so both classes print identical text for the same number.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(22354);
        str += StringLookup.GetString(23326) + Amount.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one uint in the Measure property and takes four bytes in the buffer.
/// </summary>
public class UIntMeasure : IMatrixSerializer
{
    uint measureValue;

    public uint Measure
    {
        get { return measureValue; }
        set { measureValue = value; }
    }

    public UIntMeasure() { }

    public UIntMeasure(uint initValue) : base()
    {
        measureValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.WriteUInt32(serialized, index, Measure);
        return index;
    }

    public static UIntMeasure FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static UIntMeasure FromBytesAt(byte[] serialized, int index)
    {
        UIntMeasure C = new UIntMeasure();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = BigEndianCodec.ReadUInt32(serialized, index, out measureValue);
        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        A += sizeof(uint);
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(22354);
        str += StringLookup.GetString(23326) + Measure.ToString(StringLookup.GetString(23549));
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Carries a nested ShortBlockSet and leaves its writing, reading and size entirely to that object.
/// </summary>
public class ChildRecordField : IMatrixSerializer
{
    ShortBlockSet childValue;

    public ShortBlockSet Child
    {
        get { return childValue; }
        set { childValue = value; }
    }

    /// <summary>
    /// A fresh ShortBlockSet is created so that FromBytesAt, which uses this constructor, has an
    /// instance for ReadMatrix to read into.
    /// </summary>
    public ChildRecordField()
    {
        childValue = new ShortBlockSet();
    }

    /// <summary>
    /// The given reference is stored as is; if it is null, every serializer method and ToString
    /// throw NullReferenceException when they dereference Child.
    /// </summary>
    public ChildRecordField(ShortBlockSet initValue) : base()
    {
        childValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = Child.WriteTo(serialized, index);
        return index;
    }

    public static ChildRecordField FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static ChildRecordField FromBytesAt(byte[] serialized, int index)
    {
        ChildRecordField C = new ChildRecordField();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        // ReadMatrix hands the buffer to the current Child's ReadFrom and does not replace Child
        // with a new object.
        index = Child.ReadFrom(serialized, index);
        return index;
    }

    /// <summary>
    /// The size is whatever the child reports, so it follows the child's contents and has no fixed
    /// width.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += Child.GetSize();
        return A;
    }

    /// <summary>
    /// The nested record's text comes from ShortBlockSet's own ToString, between this class's label
    /// and closing keys.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(17396);
        str += Child.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// A fixed ten-byte field, written and read one byte at a time through WriteByte and ReadByte.
/// </summary>
public class FixedByteArray : IMatrixSerializer
{
    /// <summary>
    /// The loops use FixedLength, while the default constructor and MatrixLength use the literal
    /// 10; all three must stay equal.
    /// </summary>
    public const uint FixedLength = 10;
    byte[] echoBufValue;

    public byte[] Bytes
    {
        get { return echoBufValue; }
        set { echoBufValue = value; }
    }

    /// <summary>
    /// Allocates the ten-byte array that ReadMatrix fills element by element, which FromBytesAt
    /// relies on.
    /// </summary>
    public FixedByteArray()
    {
        echoBufValue = new byte[10];
    }

    /// <summary>
    /// The caller's array is kept by reference. It must hold at least FixedLength entries, because
    /// both loops index entries 0 through 9; entries past the tenth are never written, and
    /// ReadMatrix overwrites the first ten in place.
    /// </summary>
    public FixedByteArray(byte[] initBuff) : base()
    {
        echoBufValue = initBuff;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    /// <summary>
    /// Writes Bytes[0] through Bytes[9] in order, passing the index returned by each call to the
    /// next, so a field written at index 5 occupies offsets 5 through 14.
    /// </summary>
    public int WriteMatrix(byte[] serialized, int index)
    {
        for (int i = 0; i < FixedLength; i++)
        {
            index = BigEndianCodec.WriteByte(serialized, index, Bytes[i]);
        }

        return index;
    }

    public static FixedByteArray FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static FixedByteArray FromBytesAt(byte[] serialized, int index)
    {
        FixedByteArray C = new FixedByteArray();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        for (int i = 0; i < FixedLength; i++)
        {
            // C# allows an array element as an out argument, so each byte lands directly in the
            // held array.
            index = BigEndianCodec.ReadByte(serialized, index, out echoBufValue[i]);
        }

        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        // 1 × 10 = 10 bytes, matching the ten iterations of the write and read loops.
        A += sizeof(byte) * 10;
        return A;
    }

    /// <summary>
    /// The separator starts as key 23497 and becomes key 23589 after the first element, so the ten
    /// bytes print as one 23497-prefixed entry followed by nine 23589-prefixed entries, and key
    /// 23479 closes the list.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(22415);
        string comm = StringLookup.GetString(23497);
        for (int i = 0; i < FixedLength; ++i)
        {
            str += comm;
            str += StringLookup.GetString(23326) + Bytes[i].ToString(StringLookup.GetString(23495));
            comm = StringLookup.GetString(23589);
        }
        str += StringLookup.GetString(23479);
        str += StringLookup.GetString(24020);

        return str;
    }
}

/// <summary>
/// Has the same shape as ChildRecordField, a nested ShortBlockSet handled by its own WriteTo,
/// ReadFrom and GetSize, and uses the same ToString keys, so both print alike.
/// </summary>
public class ChildRecordRef : IMatrixSerializer
{
    ShortBlockSet recordValue;

    public ShortBlockSet Record
    {
        get { return recordValue; }
        set { recordValue = value; }
    }

    /// <summary>
    /// Creates an empty ShortBlockSet so FromBytesAt has an instance for ReadMatrix to fill.
    /// </summary>
    public ChildRecordRef()
    {
        recordValue = new ShortBlockSet();
    }

    /// <summary>
    /// Stores the reference given; a null Record makes every serializer method and ToString throw
    /// NullReferenceException.
    /// </summary>
    public ChildRecordRef(ShortBlockSet initValue) : base()
    {
        recordValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = Record.WriteTo(serialized, index);
        return index;
    }

    public static ChildRecordRef FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static ChildRecordRef FromBytesAt(byte[] serialized, int index)
    {
        ChildRecordRef C = new ChildRecordRef();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = Record.ReadFrom(serialized, index);
        return index;
    }

    public int MatrixLength()
    {
        int A = 0;
        A += Record.GetSize();
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(17396);
        str += Record.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Carries a nested NodeTestReport, whose methods have different names from ShortBlockSet's:
/// SerializeInto, ReadFrom and GetSerializedSize.
/// </summary>
public class ChildContainerField : IMatrixSerializer
{
    NodeTestReport containerValue;

    public NodeTestReport Container
    {
        get { return containerValue; }
        set { containerValue = value; }
    }

    /// <summary>
    /// A fresh NodeTestReport gives FromBytesAt and ReadMatrix an object to read into.
    /// </summary>
    public ChildContainerField()
    {
        containerValue = new NodeTestReport();
    }

    public ChildContainerField(NodeTestReport initValue) : base()
    {
        containerValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    /// <summary>
    /// The start index is passed to the container's SerializeInto, and its return value is passed
    /// on as this field's end index.
    /// </summary>
    public int WriteMatrix(byte[] serialized, int index)
    {
        index = Container.SerializeInto(serialized, index);
        return index;
    }

    public static ChildContainerField FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static ChildContainerField FromBytesAt(byte[] serialized, int index)
    {
        ChildContainerField C = new ChildContainerField();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = Container.ReadFrom(serialized, index);
        return index;
    }

    /// <summary>
    /// The size follows the container's contents as reported by GetSerializedSize, so ToBytes
    /// allocates whatever the current report needs.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += Container.GetSerializedSize();
        return A;
    }

    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(91423);
        str += Container.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}

/// <summary>
/// Holds one EnumCodec.InterfaceType, with its encoding and size left to EnumCodec in the same way
/// as the other enum wrappers.
/// </summary>
public class InterfaceTypeValue : IMatrixSerializer
{
    EnumCodec.InterfaceType menuChangeValue;

    public EnumCodec.InterfaceType Value
    {
        get { return menuChangeValue; }
        set { menuChangeValue = value; }
    }

    public InterfaceTypeValue() { }

    public InterfaceTypeValue(EnumCodec.InterfaceType initValue) : base()
    {
        menuChangeValue = initValue;
    }

    public byte[] ToBytes()
    {
        byte[] A = new byte[MatrixLength()];
        WriteMatrix(A, 0);
        return A;
    }

    public int WriteMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.WriteInterfaceType(serialized, index, Value);
        return index;
    }

    public static InterfaceTypeValue FromBytes(byte[] serialized)
    {
        return FromBytesAt(serialized, 0);
    }

    public static InterfaceTypeValue FromBytesAt(byte[] serialized, int index)
    {
        InterfaceTypeValue C = new InterfaceTypeValue();
        C.ReadMatrix(serialized, index);
        return C;
    }

    public int ReadMatrix(byte[] serialized, int index)
    {
        index = EnumCodec.ReadInterfaceType(serialized, index, out menuChangeValue);
        return index;
    }

    /// <summary>
    /// Asks EnumCodec for the size of the current Value, so it can differ between values of the
    /// enum.
    /// </summary>
    public int MatrixLength()
    {
        int A = 0;
        A += EnumCodec.GetInterfaceTypeSize(Value);
        return A;
    }

    /// <summary>
    /// Label key 32750 comes first, followed by the enum's own ToString text, with no format key.
    /// </summary>
    public override string ToString()
    {
        string str = StringLookup.GetString(23614);
        str += StringLookup.GetString(32750);
        str += Value.ToString();
        str += StringLookup.GetString(24020);
        return str;
    }
}
