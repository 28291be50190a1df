using System;
using System.Linq;
using Oblania;
using Oblania.Generated;

/// <summary>
/// Fixed-capacity table of configuration blocks: a one-byte count, a header, then only the first
/// count blocks are put on the wire.
/// </summary>
public class BlockTable : SerializableBase
{
/**
 * size of CONFIG blocks array
 */
public const uint MaxBlockCount = 250;

/**
 * number of CONFIG block in the array immediately
 */
private byte blockCount;

/**
 * information about this response's read/write conditions (among other things)
 */
private AckTimedSettings header;

/**
 * CONFIG blocks immediately read from a Distributed Controller's EEPROM
 */
private MessageBundle[] blocks;

public byte BlockCount
{
  get
  {
    return this.blockCount;
  }

  set
  {
    this.blockCount = value;
  }
}
public AckTimedSettings Header
{
  get
  {
    return this.header;
  }

  set
  {
    this.header = value;
  }
}
public MessageBundle[] Blocks
{
  get
  {
    return this.blocks;
  }

  set
  {
    this.blocks = value;
  }
}

public BlockTable()
{
  this.header = new AckTimedSettings();
  // The default constructor fills all 250 slots up front so deserialize can read into existing
  // blocks without allocating; the literal must stay equal to MaxBlockCount.
  this.blocks = new MessageBundle[(250)];
    for (int i = 0; i < Blocks.Length; i++)
    {
        Blocks[i] = new MessageBundle();
    }
}

/// <summary>
/// The array is kept as given; serialize and serialLength index it up to blockCount, so it must
/// hold at least that many non-null entries, capped at 250.
/// </summary>
public BlockTable(byte blockCount, AckTimedSettings header, MessageBundle[] blocks)
{
    this.blockCount = blockCount;
    this.header = header;
    this.blocks = blocks;
}

public byte[] ToBytes()
{
  byte[] buffer = new byte[serialLength()];
  serialize(buffer, 0);
  return buffer;
}

/**
 * Write the struct data to a byte buffer
 *
 * _cgen_dest is a byte buffer large enough to serialize this struct/union into
 * _cgen_offset is the index into _cgen_dest where this struct/union should be serialized
 * returns the new offset, which is equal to the value of _cgen_offset + serialLength()
 */
public int serialize(byte[] _cgen_dest, int _cgen_offset)
{
    // Wire order is count, header, blocks; deserialize reads in the same order, so reordering here
    // breaks round trips.
    _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.BlockCount);
    _cgen_offset = this.Header.serialize(_cgen_dest, _cgen_offset);
  // A count above 250 is written as is, but only 250 blocks follow it, so a reader would expect
  // more blocks than are present.
  for (int i = 0; i < this.BlockCount && i < 250; i++)
  {
      _cgen_offset = this.Blocks[i].serialize(_cgen_dest, _cgen_offset);
  }
  return _cgen_offset;
}

public static BlockTable FromBytes(byte[] data)
{
    return FromBytesAt(data, 0);
}

/**
 * Deserialize a byte buffer into a new struct/union
 * returns the new value
 */
public static BlockTable FromBytesAt(byte[] data, int offset)
{
    BlockTable result = new BlockTable();
    result.deserialize(data, offset);
    return result;
}

/**
 * Fill in the values of a struct/union from a byte buffer
 *
 * _cgen_src is a byte buffer containing serialized data that can be deserialized into a struct/union
 * _cgen_offset is the index into _cgen_src where this struct/union should be deserialized from
 * returns the new offset which is equal to the value of _cgen_offset + serialLength()
 */

public int deserialize(byte[] _cgen_src, int _cgen_offset)
{
    _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out this.blockCount);
    _cgen_offset = this.header.deserialize(_cgen_src, _cgen_offset);
  // Blocks beyond the count keep whatever they held before, so reusing an instance can leave stale
  // entries past the new count.
  for (int i = 0; i < this.BlockCount && i < 250; i++)
  {
      _cgen_offset = this.Blocks[i].deserialize(_cgen_src, _cgen_offset);
  }
  return _cgen_offset;
}

/**
 * the number of bytes required to represent this struct when serialized
 */
public int serialLength()
{
    int length = 0;
    length += 1;
    length += this.header.serialLength();
  // Counts only the blocks that serialize writes; for example count 3 sums the header length, one
  // byte, and three block lengths.
  for (int i = 0; i < this.BlockCount && i < 250; i++)
  {
      length += this.blocks[i].serialLength();
  }
  return length;
}

public override String ToString()
{
    String text = "{";
    text += "block_count: ";
    text += "0x" + this.BlockCount.ToString("x2");
    text += ", ";
    text += "header: ";
    text += this.Header.ToString();
    text += ", ";
    text += "blocks: ";

    String separator = "[";
    // Unlike the codec loops this has no 250 cap, so a larger count indexes past a 250-slot array
    // and throws.
    for (int i = 0; i < this.BlockCount; i++)
    {
        text += separator;
        text += this.blocks[i].ToString();
        separator = ", ";
    }
    text += "]";
    text += "}\n";
    return text;
}
}
