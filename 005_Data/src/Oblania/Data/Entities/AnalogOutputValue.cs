using com.oblania.API.Enumerations;
using com.oblania.API.Interfaces;
using com.oblania.API.Types;
using Newtonsoft.Json;
using System;

namespace Oblania.Data.Entities
{
    public class AnalogOutputValue : UpdatableItem, ISyncable
    {
        private const ushort MAXIMUM_INTENSITY = UInt16.MaxValue;
        private const ushort MINIMUM_INTENSITY = 0;
        private Enumerations.AnalogIOHardwareConfigurations _aioHardwareConfiguration;
        private uint _outputVoltagePercent;
        private Enumerations.ContactClosureStates _contactClosureState;
        private uint _fadeTimeSeconds;

        [JsonProperty("aio_hardware_configuration")]
        public virtual Enumerations.AnalogIOHardwareConfigurations AIOHardwareConfiguration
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
        public virtual Enumerations.ContactClosureStates ContactClosureState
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
        /// Copies all four output fields. The base-class state and identity are left alone.
        /// </summary>
        public void CopyFromTemplate(AnalogOutputValue template)
        {
            this.AIOHardwareConfiguration = template.AIOHardwareConfiguration;
            this.OutputVoltagePercent = template.OutputVoltagePercent;
            this.ContactClosureState = template.ContactClosureState;
            this.FadeTimeSeconds = template.FadeTimeSeconds;
        }

        /// <summary>
        /// The hardware mode is read from the passed configuration, not from this value's own
        /// AIOHardwareConfiguration, so the caller decides which fields apply.
        /// </summary>
        public API.Types.D2DInformation.LampState GetSceneLampState(Entities.AnalogIoConfiguration configuration)
        {
            API.Interfaces.ILampInformation.PowerState ps;

            // Digital Binary
            if(configuration.AIOHardwareConfiguration == Enumerations.AnalogIOHardwareConfigurations.DigitalBinary)
            {
                // In binary mode only the contact state counts; voltage is ignored and intensity
                // stays at zero.
                if (ContactClosureState == Enumerations.ContactClosureStates.Closure) ps = API.Interfaces.ILampInformation.PowerState.ON;
                else ps = API.Interfaces.ILampInformation.PowerState.OFF;

                return new API.Types.D2DInformation.LampState(new API.Types.ARGBWCTColor(MINIMUM_INTENSITY, MINIMUM_INTENSITY), new API.Types.ColorTxIntensityParameter(MINIMUM_INTENSITY), new API.Types.ColorTxSaturationParameter(MINIMUM_INTENSITY), new API.Types.PowerState(ps));

            }
            else
            {
                // Any non-zero percentage switches the lamp on, even one that scales down to a
                // very low intensity.
                API.Types.PowerState power = this.OutputVoltagePercent == 0 ? new API.Types.PowerState(API.Interfaces.ILampInformation.PowerState.OFF) :
                                                                        new API.Types.PowerState(API.Interfaces.ILampInformation.PowerState.ON);

                // Maps a percentage onto the full ushort range using uint arithmetic. The division
                // truncates, so 50 gives 50 * 65535 / 100 = 32767 and 100 gives 65535.
                ushort intensityScaled = (ushort)(OutputVoltagePercent * MAXIMUM_INTENSITY / 100u);

                return new API.Types.D2DInformation.LampState(new API.Types.ARGBWCTColor(MINIMUM_INTENSITY, MINIMUM_INTENSITY), new API.Types.ColorTxIntensityParameter(intensityScaled), new API.Types.ColorTxSaturationParameter(MINIMUM_INTENSITY), power);
            }
        }
    }
}
