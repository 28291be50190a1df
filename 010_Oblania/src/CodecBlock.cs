/*
 * Serializes a composite of four sub-records (a Range, a ShortId, a Counter and a PowerStatus) by
 * calling each one's WriteTo, ReadFrom and GetSize in the same fixed order. Each sub-record
 * returns a running byte index that is passed to the next. The block's encoding is therefore the
 * four encodings laid end to end, with no padding or length prefix. ToBytes sizes its buffer from
 * VectorLength before writing. FromBytesAt builds a default instance and then fills its
 * sub-records in place.
 */
using System;
using System.Text;

/// <summary>
/// A lamp's state (the VLS state, laid out as LightSettings): Header the chromaticity (x as its
/// Minimum, y as its Maximum), Payload the brightness, Footer the white level, Checksum the power.
/// Four sub-records encoded back to back; the order here must match in WriteVector, ReadVector and
/// VectorLength.
/// </summary>
public class CodecBlock : IVectorSerializer
{
    private Range header;
    private ShortId payload;
    private Counter footer;
    private PowerStatus checksum;
    public Range Header
    {
        get { return this.header; }
        set { this.header = value; }
    }
    public ShortId Payload
    {
        get { return this.payload; }
        set { this.payload = value; }
    }
    public Counter Footer
    {
        get { return this.footer; }
        set { this.footer = value; }
    }
    public PowerStatus Checksum
    {
        get { return this.checksum; }
        set { this.checksum = value; }
    }

    /// <summary>
    /// Default Constructor
    /// </summary>
    public CodecBlock()
    {
        // Readers depend on these instances existing: ReadVector fills the sub-records in place
        // rather than creating them, so FromBytesAt would fail on null members.
        this.header = new Range();
        this.payload = new ShortId();
        this.footer = new Counter();
        this.checksum = new PowerStatus();
    }

    public CodecBlock(Range _Header, ShortId _Payload, Counter _Footer, PowerStatus _Checksum)
    {
        this.header = _Header;
        this.payload = _Payload;
        this.footer = _Footer;
        this.checksum = _Checksum;
    }

    public byte[] ToBytes()
    {
        // The buffer holds exactly the summed sub-record sizes, so each GetSize must agree with
        // the bytes its WriteTo emits, or the write runs past the end.
        byte[] buf = new byte[VectorLength()];
        WriteVector(buf, 0);
        return buf;
    }

    public Int32 WriteVector(byte [] outputBuffer, Int32 bytesIndex)
    {
        bytesIndex = this.Header.WriteTo(outputBuffer, bytesIndex);
        bytesIndex = this.Payload.WriteTo(outputBuffer, bytesIndex);
        bytesIndex = this.Footer.WriteTo(outputBuffer, bytesIndex);
        bytesIndex = this.Checksum.WriteTo(outputBuffer, bytesIndex);

        // Returns the index just past the last byte written, so a caller can append further data
        // at that position.
        return bytesIndex;
    }

    public static CodecBlock FromBytes(byte[] inBytes)
    {
        return FromBytesAt(inBytes, 0);
    }

    public static CodecBlock FromBytesAt(byte[] inBytes, Int32 inBytesIndex)
    {
        CodecBlock thisUnit = new CodecBlock();
        thisUnit.ReadVector(inBytes, inBytesIndex);

        return thisUnit;
    }

    public Int32 ReadVector(byte[] inBytes, Int32 inBytesIndex)
    {
        inBytesIndex = this.Header.ReadFrom(inBytes, inBytesIndex);
        inBytesIndex = this.Payload.ReadFrom(inBytes, inBytesIndex);
        inBytesIndex = this.Footer.ReadFrom(inBytes, inBytesIndex);
        inBytesIndex = this.Checksum.ReadFrom(inBytes, inBytesIndex);

        return inBytesIndex;
    }

    public Int32 VectorLength()
    {
        Int32 totalByteSize = 0;

        totalByteSize += this.Header.GetSize();
        totalByteSize += this.Payload.GetSize();
        totalByteSize += this.Footer.GetSize();
        totalByteSize += this.Checksum.GetSize();

        return totalByteSize;
    }

    /// <summary>
    /// Every label comes from StringLookup by numeric id, and one fixed id is appended between each
    /// field's value and the next label.
    /// </summary>
    public override String ToString()
    {
        String output = StringLookup.GetString(23614);

        output += StringLookup.GetString(94188);
        output += this.Header.ToString();

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(19993);
        output += this.Payload.ToString();

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94175);
        output += this.Footer.ToString();

        output += StringLookup.GetString(23589);

        output += StringLookup.GetString(94383);
        output += this.Checksum.ToString();
        output += StringLookup.GetString(24020);

        return output;
    }
}
