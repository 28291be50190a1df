/*
 * Holds a timestamp and two single-byte settings and converts them to and from a flat byte layout:
 * the timestamp's own encoding, then one byte for each setting. serialize and deserialize each
 * take a starting offset and return the offset just past the bytes they handled, so a caller can
 * chain this record with others in one buffer. ToBytes sizes its buffer with serialLength, so the
 * two must stay in step whenever a field is added or resized.
 */
using System;

public class AckTimedSettings : SerializableBase
{
    #region Fields
    private TimeStamp _startTime;
    private byte _ackOnComplete;
    private byte _storeErrorsInNonvolatile;
    #endregion

    #region Properties

    public TimeStamp startTime {
        get { return _startTime; }
        set { _startTime = value; }
    }

    public byte ackOnComplete {
        get { return _ackOnComplete; }
        set { _ackOnComplete = value; }
    }

    public byte storeErrorsInNonvolatile {
        get { return _storeErrorsInNonvolatile; }
        set { _storeErrorsInNonvolatile = value; }
    }
    #endregion

    public AckTimedSettings()
    {
        // The default instance creates a TimeStamp because deserialize reads into the existing
        // startTime object rather than replacing it.
        _startTime = new TimeStamp();
    }
    // all-args constructor
    public AckTimedSettings(TimeStamp startTime, byte ackOnComplete, byte storeErrorsInNonvolatile)
    {
        this._startTime = startTime;
        this._ackOnComplete = ackOnComplete;
        this._storeErrorsInNonvolatile = storeErrorsInNonvolatile;
    }

    public byte[] ToBytes()
    {
        byte[] ___dest = new byte[serialLength()];
        this.serialize(___dest, 0);
        return ___dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        // The timestamp's own writer returns its end offset, so the two setting bytes land
        // directly after however many bytes it used.
        _cgen_offset = this.startTime.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.ackOnComplete);
        _cgen_offset = PrimitiveCodec.WriteByte(_cgen_dest, _cgen_offset, this.storeErrorsInNonvolatile);
        return _cgen_offset;
    }

    public static AckTimedSettings FromBytes(byte[] _cgen_src)
    {
        return AckTimedSettings.FromBytesAt(_cgen_src, 0);
    }

    public static AckTimedSettings FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        AckTimedSettings result = new AckTimedSettings();
        // The end offset from deserialize is dropped here; a caller that needs to know where the
        // next record starts should call deserialize on an instance instead.
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = this.startTime.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _ackOnComplete);
        _cgen_offset = PrimitiveCodec.ReadByte(_cgen_src, _cgen_offset, out _storeErrorsInNonvolatile);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ___length = 0;
        // The timestamp reports its own size, so the total is that size plus 2; for example, a
        // 6-byte timestamp gives 8.
        ___length += this.startTime.GetSerializedSize();
        // uint8_t ackOnComplete
        ___length += 1;
        // uint8_t storeErrorsInNonvolatile
        ___length += 1;

        return ___length;
    }

    override public string ToString()
    {
        String ___result = "{";
        ___result += "startTime: ";
        ___result += this.startTime.ToString();
        ___result += ", ";
        ___result += "ackOnComplete: ";
        ___result += "0x" + this.ackOnComplete.ToString("x2");
        ___result += ", ";
        ___result += "storeErrorsInNonvolatile: ";
        ___result += "0x" + this.storeErrorsInNonvolatile.ToString("x2");
        ___result += "}\n";
        return ___result;
    }
}
/* EOF */
