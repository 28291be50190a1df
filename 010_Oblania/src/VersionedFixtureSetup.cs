/*
 * Serializes a version tag followed by a payload whose concrete type depends on that tag.
 * serialize writes the version through EnumCodec and then lets Payload write itself, and
 * serialLength adds the tag size to the payload's own serialLength. On reading, deserialize reads
 * the version first. Only for kSetupAnalogIOFixtureV2PayloadVersion_0 does it create and read a
 * DmxFixtureConfig; for any other version it returns the offset just past the tag and leaves
 * Payload unchanged.
 */
using System;
public class VersionedFixtureSetup : IRecordSerializer {
    private EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion version;
    /// <summary>
    /// Typed as the interface so that serialize and serialLength call whichever record is set.
    /// </summary>
    private IRecordSerializer payload;
    public EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion Version {
        get {
            return version;
        }
        set {
            version = value;
        }
    }
    public IRecordSerializer Payload {
        get {
            return payload;
        }
        set {
            payload = value;
        }
    }
    /// <summary>
    /// Because of the as cast, this returns null unless Payload is a DmxFixtureConfig.
    /// </summary>
    public DmxFixtureConfig DmxPayload {
        get {
            return payload as DmxFixtureConfig;
        }
    }
    public VersionedFixtureSetup() {
    }
    public VersionedFixtureSetup(EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion version, IRecordSerializer payload) {
        this.version = version;
        this.payload = payload;
    }
    public byte[] ToByteArray() {
        byte[] buffer = new byte[serialLength()];
        serialize(buffer, 0);
        return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = EnumCodec.WriteSetupAnalogIOFixtureV2PayloadVersion(_cgen_dest, _cgen_offset, Version);
        _cgen_offset = Payload.serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static VersionedFixtureSetup FromBytes(byte[] bytes) {
        return FromBytesAt(bytes, 0);
    }
    public static VersionedFixtureSetup FromBytesAt(byte[] bytes, int offset) {
        VersionedFixtureSetup result = new VersionedFixtureSetup();
        result.deserialize(bytes, offset);
        return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = EnumCodec.ReadSetupAnalogIOFixtureV2PayloadVersion(_cgen_src, _cgen_offset, out version);
        EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion readVersion = Version;
        // The version has to be read before this check. The payload is built fresh on each call,
        // replacing any earlier one.
        if (readVersion == EnumCodec.TSetupAnalogIOFixtureV2PayloadVersion.kSetupAnalogIOFixtureV2PayloadVersion_0) {
            payload = new DmxFixtureConfig();
            _cgen_offset = Payload.deserialize(_cgen_src, _cgen_offset);
        }
        return _cgen_offset;
    }
    public int serialLength() {
        int length = 0;
        length += EnumCodec.SizeOfSetupAnalogIOFixtureV2PayloadVersion(Version);
        length += Payload.serialLength();
        return length;
    }
    public override string ToString() {
        string text = StringLookup.GetString(23614);
        text += StringLookup.GetString(22198);
        text += Version.ToString();
        text += StringLookup.GetString(23589);
        text += StringLookup.GetString(22183);
        text += Payload.ToString();
        text += StringLookup.GetString(24020);
        return text;
    }
}
