/// <summary>
/// Access check where state defaults to null and skipId to 0.
/// </summary>
public interface IAccessChecker
{
    bool CanAccess(
        DeviceAddress2 address,
        Criteria criteria,
        LampState state = null,
        ushort skipId = 0
    );
}
