/*
 * Encodes two single bytes followed by a block of exactly 16 data bytes, with no count field, so
 * every encoding is 18 bytes long. FixedBlockToBytes allocates serialLength bytes and serializes
 * into them. FixedBlockFromBytesAt relies on the parameterless constructor's 16-element array,
 * which deserialize overwrites completely. ToString prints both bytes and all 16 block bytes.
 */
using System;
using System.Text;

public class FixedBlockFrame : IRecordSerializer {
    /// <summary>
    /// Block length; the loops and serialLength use the literal 16, which has to stay equal to it.
    /// </summary>
    public const uint BlockDataSize = 16;

    private byte blockLead;   public byte BlockLead { get { return blockLead; } set { blockLead = value; } }
    private byte blockTrail;   public byte BlockTrail { get { return blockTrail; } set { blockTrail = value; } }
    private byte[] blockData;   public byte[] BlockData { get { return blockData; } set { blockData = value; } }
    //explicit parameterless constructor
    public FixedBlockFrame() {
        // The block must exist before deserialize, because deserialize writes into its elements
        // rather than replacing the array.
        blockData = new byte[16];
    }
    //full constructor
    public FixedBlockFrame(byte lead, byte trail, byte[] data) {
        blockLead = lead;
        blockTrail = trail;
        // Stores the caller's array without copying it; it needs at least 16 elements.
        blockData = data;
    }
    
   
    public byte[] FixedBlockToBytes()
    {
        byte[] rawBuffer = new byte[serialLength()];
        serialize(rawBuffer, 0);
        return rawBuffer;
    }
    

    //packatize for sending serial message over a transport
    public int serialize(byte[] _cgen_dest, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, BlockLead);
        // Always writes 16 block bytes, whatever the array's length, so the output length never
        // varies.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, BlockTrail); for (int i = 0; (i < 16); i++) _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, BlockData[i]);
        return _cgen_offset;
    }


    
    public static FixedBlockFrame FixedBlockFromBytes(byte[] buffer)
    {	
        return FixedBlockFromBytesAt(buffer, 0);
    }
    

    /// <summary>
    /// Drops the end offset from deserialize; call deserialize directly to continue parsing past
    /// this frame.
    /// </summary>
    public static FixedBlockFrame FixedBlockFromBytesAt(byte[] buffer, int offset){

        FixedBlockFrame _cgen_this = new FixedBlockFrame();
        _cgen_this.deserialize(buffer, offset);
        return _cgen_this;
    }

    //depackatize for receiving serial message over a transport
    public int deserialize(byte[] _cgen_src, int _cgen_offset) {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out blockLead);
        // All 16 elements are overwritten, so no earlier contents survive a read; the source needs
        // 18 bytes from the offset.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out blockTrail); for (int i = 0; (i < 16); i++) _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out blockData[i]);
        return _cgen_offset;
    }




    //serialized length
    public int serialLength() {
        int needed = 0;

        needed += 1;                                           // Byte
        needed += 1;                                           // Byte
        // Total is 1 + 1 + 16 = 18 for every frame.
        needed += 16;                                           // Byte block

        return needed;
    }




    public override string ToString() {
        string _cgen_out = "";
        _cgen_out += StringLookup.GetString(23614);
        _cgen_out += StringLookup.GetString(21445); _cgen_out += StringLookup.GetString(23326) + BlockLead.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        _cgen_out += StringLookup.GetString(21391); _cgen_out += StringLookup.GetString(23326) + BlockTrail.ToString(StringLookup.GetString(23495)); _cgen_out += StringLookup.GetString(23589);
        // The separator begins as one looked-up string and becomes another after the first
        // element, so the first block byte gets a different prefix.
        _cgen_out += StringLookup.GetString(22051); string _cgen_separator = StringLookup.GetString(23497); for (int i = 0; i < 16; i++) { _cgen_out += _cgen_separator; _cgen_out += StringLookup.GetString(23326) + BlockData[i].ToString(StringLookup.GetString(23495)); _cgen_separator = StringLookup.GetString(23589);}_cgen_out += StringLookup.GetString(23479);
        _cgen_out += StringLookup.GetString(24020);

        return _cgen_out;
    }
}
