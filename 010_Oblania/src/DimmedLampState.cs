/*
 * Wraps a LampStateSettings block and follows it with a 16-bit DimId, encoding and decoding both
 * in that order. The nested object handles its own bytes through its Serialize and Deserialize.
 * The length is the nested SerialLength plus 2, which ToBytes uses to size its buffer.
 */
using System;

public class DimmedLampState : ICounterCodec
{
    private LampStateSettings scene;
    private UInt16 dimId;

    public LampStateSettings Scene
    {
        get { return this.scene; }
        set { this.scene = value; }
    }

    public UInt16 DimId
    {
        get { return this.dimId; }
        set { this.dimId = value; }
    }


    /// <summary>
    /// The default Scene gives FromBytes an object to deserialize into; DimId stays 0 until it is
    /// read or set.
    /// </summary>
    public DimmedLampState()
    {
        this.scene = new LampStateSettings();
    }

    public DimmedLampState(LampStateSettings scene, UInt16 dimId)
    {
        this.scene = scene;
        this.dimId = dimId;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    public Int32 Serialize(byte[] buffer, Int32 offset)
    {
        offset = this.Scene.Serialize(buffer, offset);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.DimId);
        return offset;
    }

    public static DimmedLampState FromBytes(byte[] data)
    {
        return DimmedLampState.FromBytes(data, 0);
    }

    public static DimmedLampState FromBytes(byte[] data, Int32 offset)
    {
        DimmedLampState result = new DimmedLampState();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        offset = Scene.Deserialize(buffer, offset);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out dimId);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += Scene.SerialLength();
        // LampStateSettings adds 9 bytes after its LightSettings, so the total here is that
        // LightSettings length plus 11.
        size += 2; /* DimId */
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "scene: ";
        // LampStateSettings.ToString ends in a newline, so ", dimId:" begins on a new line of the
        // output.
        text += Scene.ToString();
        text += ", ";
        text += "dimId: ";
        text += "0x" + this.DimId.ToString("x4");
        text += "}\n";
        return text;
    }
}
