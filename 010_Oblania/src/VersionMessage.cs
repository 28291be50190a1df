/*
 * Wraps a DeviceInfo3 and hands encoding to it. serialize uses WriteTo, deserialize uses ReadFrom
 * and serialLength uses GetSerializedSize, so the byte layout belongs to that object alone.
 */
using System;

public class VersionMessage : SerializableBase
{
    private DeviceInfo3 version;
    public DeviceInfo3 Version { get { return version; } set { version = value; } }
    /// <summary>
    /// Creates the DeviceInfo3 up front because deserialize reads into the existing Version instead
    /// of making one, and FromBytesAt starts from this constructor.
    /// </summary>
    public VersionMessage()
    {
        this.version = new DeviceInfo3();
    }
    public VersionMessage(DeviceInfo3 version)
    {
        this.version = version;
    }
    public byte[] ToByteArray()
    {
        byte[] buffer = new byte[this.serialLength()]; this.serialize(buffer, 0); return buffer;
    }
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = this.Version.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }
    public static VersionMessage FromBytes(byte[] bytes)
    {
        return FromBytesAt(bytes, 0);
    }
    public static VersionMessage FromBytesAt(byte[] bytes, int offset)
    {
        var result = new VersionMessage(); result.deserialize(bytes, offset); return result;
    }
    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.Version.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }
    public int serialLength()
    {
        var result = 0;
        result += this.Version.GetSerializedSize();
        return result;
    }
    public override string ToString()
    {
        var result = "{";
        result += "version: ";
        result += this.Version.ToString();
        result += "}\n";
        return result;
    }
}
