/// <summary>
/// A time trigger as the trigger runner stores it (StoreTimeTrigger): its index, its schedule (a
/// CronGroupEntry: the trigger group, the date and time masks, the sunrise/sunset offset and zenith
/// and the override steps it observes), the first and last date it runs, the group it recalls the
/// scene on, the scene, its flags and the building-code button flags.
/// </summary>
public class StoredTimeTrigger : IRecordSerializer
{
    public const byte FlagEnabled = 1;
    public const byte FlagMasterBrightnessOverride = 2;
    public const byte FlagPhotosensorControlled = 4;
    public const byte FlagKeypadBuildingCode = 8;
    public const byte FlagFirmwareBuildingCode = 16;

    private ushort index;
    private CronGroupEntry schedule;
    private CalendarDate firstDate;
    private CalendarDate lastDate;
    private ushort targetAddress;
    private ushort sceneId;
    private byte flags;
    private uint buttonFlags;

    public ushort Index { get { return index; } set { index = value; } }
    public CronGroupEntry Schedule { get { return schedule; } set { schedule = value; } }
    public CalendarDate FirstDate { get { return firstDate; } set { firstDate = value; } }
    public CalendarDate LastDate { get { return lastDate; } set { lastDate = value; } }
    public ushort TargetAddress { get { return targetAddress; } set { targetAddress = value; } }
    public ushort SceneId { get { return sceneId; } set { sceneId = value; } }
    public byte Flags { get { return flags; } set { flags = value; } }
    public uint ButtonFlags { get { return buttonFlags; } set { buttonFlags = value; } }

    public StoredTimeTrigger()
    {
        schedule = new CronGroupEntry();
        firstDate = new CalendarDate();
        lastDate = new CalendarDate();
    }

    public StoredTimeTrigger(ushort index, CronGroupEntry schedule, CalendarDate firstDate, CalendarDate lastDate, ushort targetAddress, ushort sceneId, byte flags, uint buttonFlags)
    {
        this.index = index;
        this.schedule = schedule;
        this.firstDate = firstDate;
        this.lastDate = lastDate;
        this.targetAddress = targetAddress;
        this.sceneId = sceneId;
        this.flags = flags;
        this.buttonFlags = buttonFlags;
    }

    public byte[] ToBytes()
    {
        byte[] _cgen_dest = new byte[serialLength()];
        serialize(_cgen_dest, 0);
        return _cgen_dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Index);
        _cgen_offset = Schedule.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = FirstDate.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = LastDate.WriteTo(_cgen_dest, _cgen_offset);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, TargetAddress);
        _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, SceneId);
        _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Flags);
        _cgen_offset = BigEndianCodec.WriteUInt32(_cgen_dest, _cgen_offset, ButtonFlags);
        return _cgen_offset;
    }

    public static StoredTimeTrigger FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src, 0);
    }

    public static StoredTimeTrigger FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        StoredTimeTrigger rval = new StoredTimeTrigger();
        rval.deserialize(_cgen_src, _cgen_offset);
        return rval;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out index);
        _cgen_offset = Schedule.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = FirstDate.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = LastDate.ReadFrom(_cgen_src, _cgen_offset);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out targetAddress);
        _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out sceneId);
        _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out flags);
        _cgen_offset = BigEndianCodec.ReadUInt32(_cgen_src, _cgen_offset, out buttonFlags);
        return _cgen_offset;
    }

    public int serialLength()
    {
        return 2 + Schedule.GetSerializedSize() + FirstDate.GetSerializedSize() + LastDate.GetSerializedSize() + 2 + 2 + 1 + 4;
    }
}
