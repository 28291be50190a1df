using static EnumCodec;

namespace Oblania.Data.Entities
{
    /// <summary>The fixture type, bit size and options of a DMX set-lamp-state message.</summary>
    public class DmxParameters
    {
        public DmxParameters(DmxFixtureType fixtureType, DmxBitSize bitSize, DmxOptions options)
        {
            FixtureType = fixtureType;
            BitSize = bitSize;
            Options = options;
        }

        public DmxFixtureType FixtureType { get; private set; }
        public DmxBitSize BitSize { get; private set; }
        public DmxOptions Options { get; private set; }
    }

    /// <summary>The channel values of a DMX set-lamp-state message.</summary>
    public class DmxOutputValues
    {
        public ushort hue;
        public ushort saturation;
        public ushort brightness;
        public ushort warm;
        public ushort cool;
        public ushort intensity;
        public ushort cct;
        public ushort duv;
        public ushort transition_time;
        public ushort x_coord;
        public ushort y_coord;
        public ushort vibrancy;
    }

    /// <summary>
    /// The DMX set-lamp-state message that DMXOutputValues.GetGeneratedDMXScene builds: parameters,
    /// output values, the profile's transition time and the option bit field.
    /// </summary>
    public class SetLampStateRequest
    {
        public SetLampStateRequest(DmxParameters dmxParams, DmxOutputValues dmxOutputVals, uint transitionTimeMs, byte bitField)
        {
            DmxParams = dmxParams;
            DmxOutputVals = dmxOutputVals;
            TransitionTimeMs = transitionTimeMs;
            BitField = bitField;
        }

        public DmxParameters DmxParams { get; private set; }
        public DmxOutputValues DmxOutputVals { get; private set; }
        public uint TransitionTimeMs { get; private set; }
        public byte BitField { get; private set; }

        /// <summary>
        /// The message as 010's DmxSceneData (a scene step's DMX state): the fixture configuration,
        /// the channel values, the transition time and the option bit field.
        /// </summary>
        public static implicit operator DmxSceneData(SetLampStateRequest request)
        {
            if (request == null)
            {
                return null;
            }
            DmxOutputValues v = request.DmxOutputVals;
            return new DmxSceneData(new DmxFixtureConfig(request.DmxParams.FixtureType, request.DmxParams.BitSize, request.DmxParams.Options),
                new ColorValues(v.hue, v.saturation, v.brightness, v.warm, v.cool, v.intensity, v.cct, v.duv, v.transition_time, v.x_coord, v.y_coord, v.vibrancy),
                request.TransitionTimeMs, request.BitField);
        }
    }
}
