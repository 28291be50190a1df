/*
 * Represents a block of program bytes to be written at a start address, serialized as a 32-bit
 * address, a 16-bit length and then the bytes. The number of bytes written, read and sized is the
 * smaller of Length and MaxLength. WriteTo, ReadFrom, GetSize and ToString all apply that cap the
 * same way, while the length field itself goes out unchanged.
 */
using System;
using System.Linq;

public class ProgramChunk
{
    public const uint MaxLength = 1024;

    private uint startAddress;
    private ushort length;
    /// <summary>
    /// A 1024-byte buffer per instance, filled in place by ReadFrom. An array assigned through
    /// ProgramBytes must hold at least min(Length, MaxLength) bytes, or indexing throws.
    /// </summary>
    private byte[] programBytes = new byte[MaxLength];

    public uint StartAddress
    {
        get { return startAddress; }
        set { startAddress = value; }
    }

    public ushort Length
    {
        get { return length; }
        set { length = value; }
    }

    public byte[] ProgramBytes
    {
        get { return programBytes; }
        set { programBytes = value; }
    }

    public ProgramChunk() {}

    public ProgramChunk(uint startAddress, ushort length, byte[] programBytes) : this()
    {
        this.startAddress = startAddress;
        this.length = length;
        this.programBytes = programBytes;
    }

    public byte[] ToBytes() {
        byte[] bytes = new byte[GetSize()];
        WriteTo(bytes, 0);
        return bytes;
    }

    public int WriteTo(byte[] buffer, int offset) {
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, StartAddress);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, Length);
        for (int i = 0; i < Length && i < MaxLength; i++) {
            offset = PrimitiveCodec.WriteByte(buffer, offset, ProgramBytes[i]);
        }
        return offset;
    }

    public static ProgramChunk Parse(byte[] buffer) {
        return Parse(buffer, 0);
    }

    public static ProgramChunk Parse(byte[] buffer, int offset) {
        ProgramChunk x = new ProgramChunk();
        x.ReadFrom(buffer, offset);
        return x;
    }

    /// <summary>
    /// The length is read before the bytes because it sets how many follow; indices 0 to length-1
    /// are overwritten and later positions keep earlier data.
    /// </summary>
    public int ReadFrom(byte[] buffer, int offset) {
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out startAddress);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out length);
        for (int i = 0; i < Length && i < MaxLength; i++) {
            offset = PrimitiveCodec.ReadByte(buffer, offset, out programBytes[i]);
        }
        return offset;
    }

    public int GetSize() {
        int sz = 0;
        sz += 4; // start_address
        sz += 2; // length
        // Math.Min on a ushort and a uint returns a uint, hence the cast; for example Length 1500
        // gives 4 + 2 + 1024 = 1030 bytes, while Length 200 gives 206.
        sz += (int)Math.Min(Length, MaxLength);
        return sz;
    }

    public override string ToString() {
        string result = "{";
        result += "start_address: ";
        result += "0x" + (StartAddress.ToString("x8"));
        result += ", ";
        result += "length: ";
        result += "0x" + (Length.ToString("x4"));
        result += ", ";
        result += "program_bytes: ";
        var separator = "[";
        // Like the codec methods, this loop is capped at MaxLength.
        for (int i = 0; i < Length && i < MaxLength; i++) {
          result += separator;
          result += "0x" + (ProgramBytes[i].ToString("x2"));
          separator = ", ";
        }
        result += "]";
        result += "}\n";

        return result;
    }
};
