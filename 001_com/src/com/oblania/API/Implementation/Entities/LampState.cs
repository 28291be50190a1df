/*
 * Serializable lamp state in which every value is nullable, so null stays distinct from zero and,
 * under default serializer settings, is written as null. It implements both ILampColorGradient and
 * ILampState, and colorGradient may hold another ILampColorGradient.
 */
namespace com.oblania.API.Implementation.Entities
{
    using Interfaces.SpectrumAPI;
    using Newtonsoft.Json;

    [JsonObject]
    public class LampState : ILampColorGradient, ILampState
    {
        /// <summary>
        /// The backing fields stay null until set, and the properties below read and write them
        /// with no checks, so any value in the type's range is accepted.
        /// </summary>
        private double? _brightnessLevel;
        private bool? _powerOn;
        private double? _deltauv;
        private double? _xChromaticity;
        private double? _yChromaticity;
        private ushort? _vibrantLevel;
        private uint? _colorTemperature;
        /// <summary>
        /// Declared as an interface, so reading a non-null value from JSON needs a converter or
        /// type-name handling that names the concrete class.
        /// </summary>
        private ILampColorGradient _colorGradient;

        public double? brightnessLevel
        {
            get { return _brightnessLevel; }
            set { _brightnessLevel = value; }
        }

        public bool? powerOn
        {
            get { return _powerOn; }
            set { _powerOn = value; }
        }

        public double? deltauv
        {
            get { return _deltauv; }
            set { _deltauv = value; }
        }

        public double? xChromaticity
        {
            get { return _xChromaticity; }
            set { _xChromaticity = value; }
        }

        public double? yChromaticity
        {
            get { return _yChromaticity; }
            set { _yChromaticity = value; }
        }

        public ushort? vibrantLevel
        {
            get { return _vibrantLevel; }
            set { _vibrantLevel = value; }
        }

        public uint? colorTemperature
        {
            get { return _colorTemperature; }
            set { _colorTemperature = value; }
        }

        public ILampColorGradient colorGradient
        {
            get { return _colorGradient; }
            set { _colorGradient = value; }
        }
    }
}
