/*
 * Three abstract bases give view-model items an untyped Tag slot, and add either a Source or a
 * Target UpdatableItem; each property is a plain field without change notification.
 */
using Oblania.Data;

public abstract class TaggedBase
{
    private object _tag;
    public object Tag
    {
        get { return _tag; }
        set { _tag = value; }
    }
}

public abstract class SourceItemBase : TaggedBase
{
    private UpdatableItem _source;
    public UpdatableItem Source
    {
        get { return _source; }
        set { _source = value; }
    }
}

public abstract class TargetItemBase : TaggedBase
{
    private UpdatableItem _target;
    public UpdatableItem Target
    {
        get { return _target; }
        set { _target = value; }
    }
}
