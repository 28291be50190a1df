/*
 * Holds one analog I/O output setting (hardware mode, output voltage percent, contact closure
 * state and fade time), serialized to JSON with snake_case names, and turns it into LightSettings
 * for a scene. CopyFromTemplate copies all four values from another instance. GetSceneLampState
 * picks between digital on/off and scaled intensity using the configuration passed in, not this
 * object's own hardware mode.
 */
using Newtonsoft.Json;
using System;

namespace Oblania.Data.Entities
{
    public class AnalogOutputValue : UpdatableItem, ISyncable
    {
        private const ushort MAXIMUM_INTENSITY = UInt16.MaxValue;
        private const ushort MINIMUM_INTENSITY = 0;
        private eAioHardwareConfiguration _aioHardwareConfiguration;
        private uint _outputVoltagePercent;
        private ContactClosureStates _contactClosureState;
        private uint _fadeTimeSeconds;

        [JsonProperty("aio_hardware_configuration")]
        public virtual eAioHardwareConfiguration AIOHardwareConfiguration
        {
            get
            {
                return this._aioHardwareConfiguration;
            }

            set
            {
                this._aioHardwareConfiguration = value;
            }
        }

        [JsonProperty("output_voltage_percent")]
        public virtual uint OutputVoltagePercent
        {
            get
            {
                return this._outputVoltagePercent;
            }

            set
            {
                this._outputVoltagePercent = value;
            }
        }


        [JsonProperty("contact_closure_state")]
        public virtual ContactClosureStates ContactClosureState
        {
            get
            {
                return this._contactClosureState;
            }

            set
            {
                this._contactClosureState = value;
            }
        }

        [JsonProperty("fade_time_seconds")]
        public uint FadeTimeSeconds
        {
            get
            {
                return this._fadeTimeSeconds;
            }

            set
            {
                this._fadeTimeSeconds = value;
            }
        }

        /// <summary>
        /// Assigns through the properties, so overrides of the three virtual setters run; a null
        /// template throws NullReferenceException.
        /// </summary>
        public void CopyFromTemplate(AnalogOutputValue template)
        {
            this.AIOHardwareConfiguration = template.AIOHardwareConfiguration;
            this.OutputVoltagePercent = template.OutputVoltagePercent;
            this.ContactClosureState = template.ContactClosureState;
            this.FadeTimeSeconds = template.FadeTimeSeconds;
        }

        /// <summary>
        /// The branch comes from configuration's hardware mode, and a null configuration throws.
        /// Both colour coordinates and the final ShortValue are always zero; only the ShortData
        /// intensity and the power state vary.
        /// </summary>
        public LightSettings GetSceneLampState(Entities.AnalogIoConfiguration configuration)
        {
            EnumCodec.PowerState ps;

            // Digital Binary
            if(configuration.AIOHardwareConfiguration == eAioHardwareConfiguration.DigitalBinary)
            {
                // Digital mode reports only on or off: Closure means on, any other state means
                // off, and intensity stays zero.
                if (ContactClosureState == ContactClosureStates.Closure) ps = EnumCodec.PowerState.kPowerStateType_PowerOn;
                else ps = EnumCodec.PowerState.kPowerStateType_PowerOff;

                return new LightSettings(new Coordinates(MINIMUM_INTENSITY, MINIMUM_INTENSITY), new ShortData(MINIMUM_INTENSITY), new ShortValue(MINIMUM_INTENSITY), new PowerStateRecord(ps));

            }
            else
            {
                // Any nonzero percent counts as powered on, even if the scaled intensity rounds
                // down.
                PowerStateRecord power = this.OutputVoltagePercent == 0 ? new PowerStateRecord(EnumCodec.PowerState.kPowerStateType_PowerOff) :
                                                                        new PowerStateRecord(EnumCodec.PowerState.kPowerStateType_PowerOn);

                // Integer math truncates: 50 gives 50 * 65535 / 100 = 32767, and 100 gives 65535.
                // Percentages above 100 are not clamped, so the ushort cast keeps the low 16 bits:
                // 200 gives 131070, stored as 65534.
                ushort intensityScaled = (ushort)(OutputVoltagePercent * MAXIMUM_INTENSITY / 100u);

                return new LightSettings(new Coordinates(MINIMUM_INTENSITY, MINIMUM_INTENSITY), new ShortData(intensityScaled), new ShortValue(MINIMUM_INTENSITY), power);
            }
        }
    }
}
