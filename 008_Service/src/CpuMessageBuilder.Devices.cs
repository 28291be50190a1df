using System.Collections.Generic;
using Oblania.Data.Entities;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The device settings DeviceActionPlanner publishes, one 010 request each, addressed at the whole
/// device: a lamp's emergency configuration (SetEmergencyMode), its power-up behaviour (ConfigStartup:
/// restore on, else off), its triac dimmer mode (SetTriacControl) and a hub's API authentication
/// (SetGenericDiagnosticInfo, EnableHubAuthentication with a one-byte on/off).
/// </summary>
public static partial class CpuMessageBuilder
{
    public static List<ActionItem> SetEmergencyMode(DeviceAddress device, bool emergencyLamp)
    {
        var config = emergencyLamp ? EnumCodec.TEmergencyCfg.kEmergencyCfg_broadcast : EnumCodec.TEmergencyCfg.kEmergencyCfg_off;
        return DeviceAction(device, Opcode.kOpcodeType_SetEmergencyMode, new EmergencyConfigRecord(config).ToBytes());
    }

    public static List<ActionItem> ConfigStartup(DeviceAddress device, bool restoreState)
    {
        var config = restoreState ? EnumCodec.TStartupConfig.kStartupConfig_on : EnumCodec.TStartupConfig.kStartupConfig_off;
        return DeviceAction(device, Opcode.kOpcodeType_ConfigStartup,
            new StartupRecord2(EnumCodec.TStartupCmd.kStartupCmd_set, config, 0, 0).ToBytes());
    }

    public static List<ActionItem> EnableHubAuthentication(DeviceAddress device, bool apiAuthEnabled)
    {
        var payload = new GenericDiagnosticPayload(EnumCodec.TGenericDiagnosticOpcode.kGenericDiagnosticOpcode_EnableHubAuthentication,
            1, new[] { apiAuthEnabled ? (byte)1 : (byte)0 });
        return DeviceAction(device, Opcode.kOpcodeType_SetGenericDiagnosticInfo, payload.ToBytes());
    }

    public static List<ActionItem> SetTriacControl(DeviceAddress device, TriacType triacSetting)
    {
        return TriacControl(new ChannelAddress(device, 0xffff, 0xffff), triacSetting);
    }

    /// <summary>
    /// A triac dimmer mode for one target (a lamp, or a satellite's lamp on its channel).
    /// </summary>
    public static List<ActionItem> TriacControl(ChannelAddress target, TriacType triacSetting)
    {
        return Action(target, Opcode.kOpcodeType_SetTriacControl, new Uint32Value((uint)triacSetting).ToBytes());
    }

    private static List<ActionItem> DeviceAction(DeviceAddress device, Opcode opcode, byte[] payload)
    {
        return Action(new ChannelAddress(device, 0xffff, 0xffff), opcode, payload);
    }

    private static List<ActionItem> Action(ControlTarget target, Opcode opcode, byte[] payload)
    {
        return new List<ActionItem>
        {
            new ActionItem
            {
                Targets = new HashSet<ControlTarget> { target },
                Commands = new List<CommandItem> { new CommandItem(MessageFactory.CreateCommandRequest(null, opcode, payload, 0)) }
            }
        };
    }
}
