/*
 * Encodes four 16-bit values in a fixed 8-byte layout, Loops, Scenes, StartScene and Channel, and
 * decodes them in that order. No nested objects are involved, so every instance has the same
 * length. The default constructor leaves all four values at 0. ToBytes and FromBytes run Serialize
 * and Deserialize from offset zero.
 */
using System;

public class SceneSequence : ICounterCodec
{
    private UInt16 loops;
    private UInt16 scenes;
    private UInt16 startScene;
    private UInt16 channel;

    public UInt16 Loops
    {
        get { return this.loops; }
        set { this.loops = value; }
    }

    public UInt16 Scenes
    {
        get { return this.scenes; }
        set { this.scenes = value; }
    }

    public UInt16 StartScene
    {
        get { return this.startScene; }
        set { this.startScene = value; }
    }

    public UInt16 Channel
    {
        get { return this.channel; }
        set { this.channel = value; }
    }


    /// <summary>
    /// There is nothing to create here: FromBytes relies on Deserialize overwriting all four
    /// fields.
    /// </summary>
    public SceneSequence()
    {
    }

    public SceneSequence(UInt16 loops, UInt16 scenes, UInt16 startScene, UInt16 channel)
    {
        this.loops = loops;
        this.scenes = scenes;
        this.startScene = startScene;
        this.channel = channel;
    }

    public byte[] ToBytes()
    {
        byte[] buffer = new byte[this.SerialLength()];
        this.Serialize(buffer, 0);
        return buffer;
    }

    public Int32 Serialize(byte[] buffer, Int32 offset)
    {
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Loops);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Scenes);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.StartScene);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, this.Channel);
        return offset;
    }

    public static SceneSequence FromBytes(byte[] data)
    {
        return SceneSequence.FromBytes(data, 0);
    }

    public static SceneSequence FromBytes(byte[] data, Int32 offset)
    {
        SceneSequence result = new SceneSequence();
        result.Deserialize(data, offset);
        return result;
    }

    public Int32 Deserialize(byte[] buffer, Int32 offset)
    {
        // Each read advances the offset by 2, so starting at offset 10 the fields occupy 10, 12,
        // 14 and 16, and 18 is returned.
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out loops);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out scenes);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out startScene);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out channel);
        return offset;
    }

    public Int32 SerialLength()
    {
        Int32 size = (Int32)0;
        size += 2; /* Loops */
        size += 2; /* Scenes */
        size += 2; /* StartScene */
        size += 2; /* Channel */
        // This is always 8, since no field here changes width with its value.
        return size;
    }


    public override String ToString()
    {
        String text = "{";
        text += "loops: ";
        // A Loops of 3 prints as 0x0003.
        text += "0x" + this.Loops.ToString("x4");
        text += ", ";
        text += "scenes: ";
        text += "0x" + this.Scenes.ToString("x4");
        text += ", ";
        text += "startScene: ";
        text += "0x" + this.StartScene.ToString("x4");
        text += ", ";
        text += "channel: ";
        text += "0x" + this.Channel.ToString("x4");
        text += "}\n";
        return text;
    }
}
