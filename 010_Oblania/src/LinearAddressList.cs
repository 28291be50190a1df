using Oblania.Generated;

/// <summary>
/// The EUI-64s of the linears on a satellite's channels, in channel order: a count, then that many addresses.
/// The reply to GetProviderLongAddresses.
/// </summary>
public class LinearAddressList : IRecordSerializer
{
    /// <summary>The most linears a satellite runs.</summary>
    public const uint MaxAddresses = 40u;

    private byte count;
    private OblaniaEUI64[] addresses;

    public byte Count
    {
        get { return count; }
        set { count = value; }
    }

    public OblaniaEUI64[] Addresses
    {
        get { return addresses; }
        set { addresses = value; }
    }

    /// <summary>
    /// Every slot is allocated, so deserialize reads into them.
    /// </summary>
    public LinearAddressList()
    {
        addresses = new OblaniaEUI64[MaxAddresses];
        for (int i = 0; i < addresses.Length; i++)
            addresses[i] = new OblaniaEUI64();
    }

    public LinearAddressList(byte count, OblaniaEUI64[] addresses)
    {
        this.count = count;
        this.addresses = addresses;
    }

    public byte[] ToBytes()
    {
        byte[] bytes = new byte[serialLength()];
        serialize(bytes, 0);
        return bytes;
    }

    /// <summary>
    /// The count goes first; only that many addresses follow (at most MaxAddresses).
    /// </summary>
    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Count);
        for (int i = 0; i < Entries; i++)
            _cgen_offset = Addresses[i].serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static LinearAddressList FromBytes(byte[] data)
    {
        LinearAddressList record = new LinearAddressList();
        record.deserialize(data, 0);
        return record;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out count);
        for (int i = 0; i < Entries; i++)
            _cgen_offset = Addresses[i].deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 1 + Entries * (int)OblaniaEUI64.VALUE_MAX_ELEMS;
    }

    private int Entries
    {
        get { return System.Math.Min(System.Math.Min((int)count, (int)MaxAddresses), addresses.Length); }
    }
}
