/*
 * Serializes a three-byte record: a 16-bit identifier followed by a one-byte version. ToBytes
 * allocates serialLength bytes and serializes at offset 0, and FromBytesAt builds an empty
 * instance and lets deserialize fill both fields, discarding the end offset. The read order in
 * deserialize must mirror the write order in serialize, or the identifier would be taken from the
 * wrong bytes.
 */
using System;

public class IdentifierVersionPair : IRecordSerializer {
    private ushort identifier;

    private byte version;

    public ushort Identifier {
        get { return identifier; }
        set { identifier = value; }
    }

    public byte Version {
        get { return version; }
        set { version = value; }
    }

    /// <summary>
    /// Both fields start at zero; there is no array to preallocate, so decoding needs nothing
    /// prepared.
    /// </summary>
    public IdentifierVersionPair() {
    }

    public IdentifierVersionPair(ushort identifier, byte version) {
        this.identifier = identifier;
        this.version = version;
    }

    public byte[] ToBytes() {
        byte[] _cgen_bytebuf = new byte[this.serialLength()];
        this.serialize(_cgen_bytebuf, 0);
        return _cgen_bytebuf;
    }

    /// <summary>
    /// Called at offset 10 this returns 13, where the next record in the same buffer begins.
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, this.Identifier);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, this.Version);
        return _cgen_offset;
    }

    public static IdentifierVersionPair FromBytes(byte[] data) {
        return IdentifierVersionPair.FromBytesAt(data, 0);
    }

    public static IdentifierVersionPair FromBytesAt(byte[] data, int offset) {
        IdentifierVersionPair _cgen_tmp_obj = new IdentifierVersionPair();
        _cgen_tmp_obj.deserialize(data, offset);
        return _cgen_tmp_obj;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out this.identifier);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out this.version);
        return _cgen_offset;
    }

    public int serialLength() {
        int _cgen_sub_count = 0;
        _cgen_sub_count += 2;
        _cgen_sub_count += 1;
        // Fixed at 3; adding a field to serialize without counting it here would make ToBytes'
        // buffer too small.
        return _cgen_sub_count;
    }

    public override string ToString() {
        string _cgen_str = StringLookup.GetString(23614);
        _cgen_str += StringLookup.GetString(19552);
        // The identifier and the version are formatted with different looked-up format strings.
        _cgen_str += (StringLookup.GetString(23326) + this.Identifier.ToString(StringLookup.GetString(23325)));
        _cgen_str += StringLookup.GetString(23589);
        _cgen_str += StringLookup.GetString(19636);
        _cgen_str += (StringLookup.GetString(23326) + this.Version.ToString(StringLookup.GetString(23495)));
        _cgen_str += StringLookup.GetString(24020);
        return _cgen_str;
    }
}
