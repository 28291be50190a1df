using System;

/// <summary>
/// The N4 hub's definitions as the hub SDK names them. The status codes are the ones 010's
/// MessageCodec reads off the wire, so N4Definitions.N4StatusCode is MessageCodec.N4StatusCode.
/// </summary>
public class N4Definitions : MessageCodec
{
    /// <summary>
    /// The display style a container node carries (IContainerNode.Style).
    /// </summary>
    public class StyleInfo
    {
    }
}

/// <summary>
/// Device models as the cloud reports them (device_family_type). The numbers are the hub's
/// family codes (EnumCodec.DeviceFamilyType).
/// </summary>
public class DeviceModels
{
    public enum DeviceFamilyType
    {
        OblaniaStandAlone = 0,
        ResiHwqs = 1,
        CommQuantum = 2,
        Unknown = 255
    }
}
