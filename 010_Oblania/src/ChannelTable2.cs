/*
 * Encodes a table made of a header message, a FixtureProfile2 trailer, a count byte and up to 12
 * route numbers and 12 slot records. Fields go out and come back in one fixed order: header,
 * trailer, count, all routes, then all slots, so routes and slots are not interleaved. Every loop,
 * and the size formula, stop at the smaller of Count and 12, so a Count above 12 never indexes
 * past 12 entries. The default constructor allocates all nested objects so that deserialize can
 * fill them in place.
 */
using System;
using System.Linq;
using System.Text;

public class ChannelTable2 : IRecordSerializer
{
    /// <summary>
    /// Both equal the literal 12 that the constructor uses to size the arrays and that every loop
    /// and the size formula use as a cap.
    /// </summary>
    public const uint SlotLimit = 12;
    public const uint RouteLimit = 12;
    private AddressedMessage header;
    private FixtureProfile2 trailer;
    private byte count;
    private ushort[] routes;
    private TwoByteRecord[] slots;

    public AddressedMessage Header
    {
        get { return header; }
        set { header = value; }
    }

    public FixtureProfile2 Trailer
    {
        get { return trailer; }
        set { trailer = value; }
    }

    public byte Count
    {
        get { return count; }
        set { count = value; }
    }

    public ushort[] Routes
    {
        get { return routes; }
        set { routes = value; }
    }

    public TwoByteRecord[] Slots
    {
        get { return slots; }
        set { slots = value; }
    }

	public ChannelTable2()
	{
        header = new AddressedMessage();
        trailer = new FixtureProfile2();
        routes = new ushort[12];
        slots = new TwoByteRecord[12];
	        // Each slot is created up front because deserialize calls ReadFrom on existing
	        // elements instead of creating new ones.
	        for (int _cgen_i = 0; _cgen_i < Slots.Length; _cgen_i++)
	        {
	            Slots[_cgen_i] = new TwoByteRecord();
	        }
	}

	public ChannelTable2(AddressedMessage header, FixtureProfile2 trailer, byte count, ushort[] routes, TwoByteRecord[] slots)
	{
		this.header = header;
		this.trailer = trailer;
		// The arrays are stored as given. serialize reads min(Count, 12) entries from each, so a
		// shorter array or a null slot element raises an exception there.
		this.count = count;
		this.routes = routes;
		this.slots = slots;
	}

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // The header and trailer come first and each returns its end offset, so the count byte
        // lands right after however many bytes they use.
        _cgen_offset = Header.serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = Trailer.WriteTo(_cgen_dest, _cgen_offset);
        // Count is written unchanged even above 12. A value of 15 is stored as 15, yet only 12
        // routes and 12 slots follow it.
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Routes[_cgen_i]);
	        }
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            _cgen_offset = Slots[_cgen_i].WriteTo(_cgen_dest, _cgen_offset);
	        }
        return _cgen_offset;
    }

    public static ChannelTable2 FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static ChannelTable2 FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        ChannelTable2 rval = new ChannelTable2();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = Header.deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = Trailer.ReadFrom(_cgen_src, _cgen_offset);
        // The count just read bounds both loops. Entries past it keep whatever the arrays held
        // before, which after FromBytesAt means zero routes and freshly created slot records.
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out routes[_cgen_i]);
	        }
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            _cgen_offset = Slots[_cgen_i].ReadFrom(_cgen_src, _cgen_offset);
	        }
        return _cgen_offset;
    }

	public int serialLength()
	{
		int rval = 0;
        rval += Header.serialLength();
        rval += Trailer.GetSize();
		rval += 1;
        // Each route counts as 2 bytes. For example, Count 15 is capped to 12, giving 24 bytes of
        // routes, while the slot bytes are summed from each record's own GetSize.
        rval += (int)System.Math.Min((uint)Count, 12u) * 2;
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            rval += Slots[_cgen_i].GetSize();
	        }
		return rval;
	}

	public override string ToString()
	{
		string retval;
		retval = StringLookup.GetString(23614);
		retval += StringLookup.GetString(18978);
        retval += Header.ToString();
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(21790);
        retval += Trailer.ToString();
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(21158);
		retval = retval + StringLookup.GetString(23326) + Count.ToString(StringLookup.GetString(23495));
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(21796);

		// The first list item is preceded by entry 23497 and each later item by entry 23589, the
		// entry also placed between fields. Entry 23479 is appended after the last item.
		string _cgen_comma = StringLookup.GetString(23497);
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            retval += _cgen_comma;
	            retval = retval + StringLookup.GetString(23326) + Routes[_cgen_i].ToString(StringLookup.GetString(23325));
	            _cgen_comma = StringLookup.GetString(23589);
	        }
		retval += StringLookup.GetString(23479);
        retval += StringLookup.GetString(23589);
		retval += StringLookup.GetString(21761);

		_cgen_comma = StringLookup.GetString(23497);
	        for (int _cgen_i = 0; _cgen_i < Count && _cgen_i < 12; _cgen_i++)
	        {
	            retval += _cgen_comma;
	            retval += Slots[_cgen_i].ToString();
	            _cgen_comma = StringLookup.GetString(23589);
	        }
		retval += StringLookup.GetString(23479);
        retval += StringLookup.GetString(24020);
		return retval;
	}
}
