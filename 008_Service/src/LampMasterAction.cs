/// <summary>
/// A master action sent with a lamp state (LightingService2): the master level, how the device
/// applies it, its keep-alive and flags; 010's MasterSetting, with
/// the level as a Brightness. The service layer wraps it as 010's NestedStatePayload (its
/// ActionWrapper), the record ControlSetMasterBrightness carries.
/// </summary>
public class LampMasterAction : MasterSetting
{
    public LampMasterAction(Brightness level, EnumCodec.SetMasterOptions options, uint keepAlive, byte flags)
        : base(new ShortId(level.Level), options, keepAlive, flags)
    {
    }
}
