/// <summary>
/// 007's names for building and merging publish units (DeviceSet is CommandPublisher).
/// </summary>
internal static partial class DeviceSetFactory
{
    public static void Merge(this DeviceSet set, DeviceSet other)
    {
        set.MergeFrom(other);
    }
}
