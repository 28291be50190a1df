/// <summary>
/// Builds OperationsBase instances. The DeviceOperations helpers differ only in dispatch mode and
/// auto-open flag, and always pass null as the third argument. The counted helpers wrap a count,
/// which is zero by default.
/// </summary>
public class OperationFactory
{
    public static OperationsBase CreateBatch(DeviceOperations.DispatchMode mode, bool autoOpen = true)
    {
        return new DeviceOperations(mode, autoOpen, null);
    }

    public static OperationsBase CreateDefault()
    {
        return new DeviceOperations(DeviceOperations.DispatchMode.Default, true, null);
    }

    public static OperationsBase CreateStandard(bool autoOpen)
    {
        return new DeviceOperations(DeviceOperations.DispatchMode.Default, autoOpen, null);
    }

    public static OperationsBase CreateCountedDefault()
    {
        return new CountedOperations(0);
    }

    public static OperationsBase CreateCounted(int count)
    {
        return new CountedOperations(count);
    }
}
