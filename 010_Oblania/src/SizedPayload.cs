/// <summary>
/// Carries a 16-bit identifier, a 16-bit length and a data array, serialized in that order with the
/// data capped at MaxItemCount bytes. Length is written and read unchanged. The loops in
/// WriteHeader, ReadHeader and ToString, and the sum in HeaderLength, all use min(Length,
/// MaxItemCount), so these four stay consistent with each other.
/// </summary>
public class SizedPayload : IHeaderSerializer {

    /// <summary>
    /// Upper bound on the data bytes handled; with the value 1, at most one data byte is written,
    /// read or printed.
    /// </summary>
    public const uint MaxItemCount = 1;
    
    private ushort identifier;
    
    private ushort length;
    
    private byte[] data;


    public ushort Identifier {

        get {
            return identifier;
        }

        set {
            identifier = value;
        }
    }

    public ushort Length {

        get {
            return length;
        }

        set {
            length = value;
        }
    }

    public byte[] Data {

        get {
            return data;
        }

        set {
            data = value;
        }
    }

    /// <summary>
    /// Allocates MaxItemCount bytes so ReadHeader can store into data without resizing.
    /// </summary>
    public SizedPayload() {
        this.data = new byte[MaxItemCount];
    }

    /// <summary>
    /// Data is kept as given, so it must hold at least min(length, MaxItemCount) bytes, or
    /// WriteHeader and ToString index past its end.
    /// </summary>
    public SizedPayload(ushort identifier, ushort length, byte[] data) {
        this.identifier = identifier;
        this.length = length;
        this.data = data;
    }

    public byte[] ToBytes() {
        byte[] buffer1 = new byte[this.HeaderLength()];
        this.WriteHeader(buffer1, 0);
        return buffer1;
    }

    public int WriteHeader(byte[] buffer, int offset) {
        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Identifier);

        offset = BigEndianCodec.WriteUInt16(buffer, offset, this.Length);
        int i1;

        // Stops at the smaller of Length and MaxItemCount; e.g. Length 0 writes no data bytes and
        // Length 5 writes only Data[0].
        for (i1 = 0; (i1 < this.Length) && (i1 < MaxItemCount); i1 = (i1 + 1)) {

            offset = BigEndianCodec.WriteByte(buffer, offset, this.Data[i1]);
        }
        
        return offset;
    }

    public static SizedPayload FromBytes(byte[] buffer) {
        return SizedPayload.FromBytesAt(buffer, 0);
    }

    public static SizedPayload FromBytesAt(byte[] buffer, int offset) {
        SizedPayload instance = new SizedPayload();
        instance.ReadHeader(buffer,offset);
        return instance;
    }

    public int ReadHeader(byte[] buffer, int offset) {
        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.identifier);

        offset = BigEndianCodec.ReadUInt16(buffer, offset, out this.length);
        int i2;

        for (i2 = 0; (i2 < this.Length) && (i2 < MaxItemCount); i2 = (i2 + 1)) {

            // Reads into the existing array, so Data must already hold at least MaxItemCount
            // elements, as the default constructor ensures.
            offset = BigEndianCodec.ReadByte(buffer, offset, out this.data[i2]);
        }
        
        return offset;
    }

    public int HeaderLength() {
        int retval = 0;
        retval += 2;
        retval += 2;

        // E.g. Length 0 gives 4, and any Length of 1 or more gives 5.
        retval += ((int)(System.Math.Min(this.Length, MaxItemCount)));
        return retval;
    }

    public override string ToString() {
        string retval = StringLookup.GetString(23614);
        retval += StringLookup.GetString(17396);
        retval += (StringLookup.GetString(23326) + (this.Identifier.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589)));
        retval += StringLookup.GetString(22143);
        retval += (StringLookup.GetString(23326) + (this.Length.ToString(StringLookup.GetString(23325)) + StringLookup.GetString(23589)));
        retval += StringLookup.GetString(22051);
        string stringTemp1;
        // The first item gets this prefix, and each later item gets the separator assigned at the
        // bottom of the loop.
        stringTemp1 = StringLookup.GetString(23497);
        int i3;

        for (i3 = 0; (i3 < this.Length) && (i3 < MaxItemCount); i3 = (i3 + 1)) {

            retval += stringTemp1;
            retval += (StringLookup.GetString(23326) + (this.Data[i3].ToString(StringLookup.GetString(23495)) + StringLookup.GetString(23589)));
            stringTemp1 = StringLookup.GetString(23589);
        }
        
        retval += StringLookup.GetString(23479);
        retval += StringLookup.GetString(24020);
        return retval;
    }
}
