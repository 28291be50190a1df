using System;
using Oblania.Types;
using Opcode = EnumCodec.OpcodeType;

/// <summary>
/// The lighting screen's calls through a controller (007's LightingViewModel): content stored on
/// the devices played by its id, and a group's devices switched on or off.
/// </summary>
public partial class DeviceController
{
    /// <summary>
    /// Plays the content (a scene or a dimming curve) stored under the id on the target's devices: PlayContent with
    /// 010's record as ControlEnvelope reads it (a LampCommand: the id and its hash, the hash flag, the master
    /// setting, the lamp options, the compression of the content's fade, 65535 as stored).
    /// </summary>
    public SatelliteResponse PlayContent(TargetAddress target, ushort contentId, Handle hash, uint useHash, ushort compression,
        MasterSettings master, EnumCodec.SetLampStateOptions options)
    {
        var command = new LampCommand(new IdentifiedHandle(contentId, hash ?? new Handle()), useHash, master ?? new MasterSettings(), options, 0u, compression);
        return Request<SatelliteResponse>(target, Opcode.kOpcodeType_PlayContent, new RecordBytes(new CommandMessage(command).ToBytes()));
    }

    /// <summary>
    /// The colour director's power off for a group's devices: SetGroupDevicesActive with 0 (010's ByteValue3).
    /// </summary>
    public SatelliteResponse PowerOffGroupDevices(TargetAddress target)
    {
        return Request<SatelliteResponse>(target, Opcode.kOpcodeType_SetGroupDevicesActive, new ByteValue3(0));
    }

    /// <summary>
    /// The colour director's power on for a group's devices: SetGroupDevicesActive with 1 (010's ByteValue3).
    /// </summary>
    public SatelliteResponse PowerOnGroupDevices(TargetAddress target)
    {
        return Request<SatelliteResponse>(target, Opcode.kOpcodeType_SetGroupDevicesActive, new ByteValue3(1));
    }
}
