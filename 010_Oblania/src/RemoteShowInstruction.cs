/*
 * Bundles a list of four show words with an initial fade, a show action, a master brightness, an
 * apply selection, a duration and lamp-state options, and encodes them in that order. Serialize,
 * Deserialize and SerialLength list the seven fields in the same order. Each step takes the
 * running offset and returns it advanced, so moving any one field shifts the byte position of
 * every field after it. The enum fields are written and sized through EnumCodec helpers, so their
 * widths come from there rather than from this class.
 */
using System;
using System.Linq;

public class RemoteShowInstruction : ICounterCodec
{
    public FixedWordList Shows {
        get { return shows; }
        set { this.shows = value; }
    }

    private FixedWordList shows;
    public ushort InitFadeMs {
        get { return initFadeMs; }
        set { this.initFadeMs = value; }
    }

    private ushort initFadeMs;
    public EnumCodec.EShowAction Action {
        get { return action; }
        set { this.action = value; }
    }

    private EnumCodec.EShowAction action;
    public ushort MasterBrightness {
        get { return masterBrightness; }
        set { this.masterBrightness = value; }
    }

    private ushort masterBrightness;
    public EnumCodec.EOptionSelect Apply {
        get { return apply; }
        set { this.apply = value; }
    }

    private EnumCodec.EOptionSelect apply;
    public uint DurationMs {
        get { return durationMs; }
        set { this.durationMs = value; }
    }

    private uint durationMs;
    public EnumCodec.SetLampStateOptions Options {
        get { return options; }
        set { this.options = value; }
    }

    private EnumCodec.SetLampStateOptions options;

    //Default constructor
    public RemoteShowInstruction(){
        // Only the show list needs creating, since the other fields are value types. Deserialize
        // reads into Shows in place, so a null list would throw.
        shows = new FixedWordList();
    }

    //Constructor with field initialization
    public RemoteShowInstruction(FixedWordList shows, ushort initFadeMs, EnumCodec.EShowAction action, ushort masterBrightness, EnumCodec.EOptionSelect apply, uint durationMs, EnumCodec.SetLampStateOptions options) {
        // The show list is stored by reference, so later edits made through the caller's reference
        // also change what this instruction serializes.
        this.shows = shows;
        this.initFadeMs = initFadeMs;
        this.action = action;
        this.masterBrightness = masterBrightness;
        this.apply = apply;
        this.durationMs = durationMs;
        this.options = options;
    }

    public byte[] Serialize(){
        byte[] msg = new byte[SerialLength()];
        Serialize(msg, 0);
        return msg;
    }

    /* serialize the structure to buffer */
    public int Serialize(byte[] buffer, int offset){
        offset = Shows.Serialize(buffer, offset);
        // initFadeMs and masterBrightness are 16-bit fields, so each takes two bytes, one before
        // and one after the action.
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, (ushort)InitFadeMs);
        offset = EnumCodec.WriteShowAction(buffer, offset, Action);
        offset = PrimitiveCodec.WriteUInt16(buffer, offset, (ushort)MasterBrightness);
        offset = EnumCodec.WriteOptionSelect(buffer, offset, Apply);
        offset = PrimitiveCodec.WriteUInt32(buffer, offset, (uint)DurationMs);
        offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, Options);
        return offset;
    }

    public static RemoteShowInstruction Deserialize(byte[] buffer){
        return DeserializeAt(buffer, 0);
    }

    public static RemoteShowInstruction DeserializeAt(byte[] buffer, int offset){
        RemoteShowInstruction result = new RemoteShowInstruction();
        result.Deserialize(buffer, offset);
        return result;
    }

    /* deserialize the structure from buffer */
    public int Deserialize(byte[] buffer, int offset){
        // Reading mirrors the write order exactly: the list first, then the two 16-bit fields
        // interleaved with the enums, then the duration and the options.
        offset = Shows.Deserialize(buffer, offset);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this.initFadeMs);
        offset = EnumCodec.ReadShowAction(buffer, offset, out this.action);
        offset = PrimitiveCodec.ReadUInt16(buffer, offset, out this.masterBrightness);
        offset = EnumCodec.ReadOptionSelect(buffer, offset, out this.apply);
        offset = PrimitiveCodec.ReadUInt32(buffer, offset, out this.durationMs);
        offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out this.options);
        return offset;
    }

    public int SerialLength(){
        int size = 0;
        // The fixed part is 24 bytes: the show list (16 by FixedWordList's count), 2 + 2 for the
        // 16-bit fields and 4 for the duration. To that are added whatever the three enum size
        // helpers report for the current values.
        size += Shows.SerialLength();
        size += 2;
        size += EnumCodec.SizeOfShowAction(Action);
        size += 2;
        size += EnumCodec.SizeOfOptionSelect(Apply);
        size += 4;
        size += EnumCodec.SizeOfSetLampStateOptions(Options);
        return size;
    }

    public override string ToString() {
        string result = "{";

        result += "shows: ";
        // Shows prints through its own ToString, which ends with a line break, so the remaining
        // fields continue on a new line.
        result += Shows;
        result += ", ";
        result += "initFadeMs: ";
        // x4 gives four hex digits, e.g. an initial fade of 500 prints as 0x01f4.
        result += "0x" + InitFadeMs.ToString("x4");
        result += ", ";
        result += "action: ";
        result += Action;
        result += ", ";
        result += "masterBrightness: ";
        result += "0x" + MasterBrightness.ToString("x4");
        result += ", ";
        result += "apply: ";
        result += Apply;
        result += ", ";
        result += "durationMs: ";
        result += "0x" + DurationMs.ToString("x8");
        result += ", ";
        result += "options: ";
        // Enum fields are appended by name rather than as hex.
        result += Options;

        result += "}\n";

        return result;
    }
}
