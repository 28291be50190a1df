/// <summary>
/// An override step as the trigger runner stores it (StoreOverrideStep): its id, which a stored
/// trigger names among the steps it observes, and its date (a CronDate).
/// </summary>
public class StoredOverrideStep : IRecordSerializer
{
    private byte id;
    private CronDate date;

    public byte Id { get { return id; } set { id = value; } }
    public CronDate Date { get { return date; } set { date = value; } }

    public StoredOverrideStep()
    {
        date = new CronDate();
    }

    public StoredOverrideStep(byte id, CronDate date)
    {
        this.id = id;
        this.date = date;
    }

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Id);
        _cgen_offset = Date.WriteTo(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static StoredOverrideStep FromBytes(byte[] _cgen_src)
    {
        StoredOverrideStep rval = new StoredOverrideStep();
        rval.deserialize(_cgen_src, 0);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out id);
        _cgen_offset = Date.ReadFrom(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 1 + Date.GetSerializedSize();
    }
}
