using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// Two LampState blocks surround a 1-byte UseInit. The second state is always serialized,
    /// whatever the value of UseInit.
    /// </summary>
    public class LampStateTransition 
    {
        private LampState _lampState;
        private byte _useInit;
        private LampState _initLampState;
        private EnumCodec.SetLampStateOptions _lampOptions;
        private uint _transitionTimeMs;
        private EnumCodec.FadeType _fadeType;
        private MasterSettings _masterBrightness;
        /// <summary>
        /// This Priority is separate from the Priority inside MasterBrightness, and both go on the
        /// wire.
        /// </summary>
        private byte _priority;
        private uint _offsetMs;
        private ushort _compression;
        /// <summary>
        /// Starting lamp state
        /// </summary>
        public LampState LampState
        {
            get { return _lampState; }
            set { _lampState = value; }
        }
        
        /// <summary>
        /// Use lamp InitialLampState
        /// </summary>
        public byte UseInit
        {
            get { return _useInit; }
            set { _useInit = value; }
        }
        
        /// <summary>
        /// Initial lamp state
        /// </summary>
        public LampState InitLampState
        {
            get { return _initLampState; }
            set { _initLampState = value; }
        }
        
        /// <summary>
        /// Bitfield of flags
        /// </summary>
        public EnumCodec.SetLampStateOptions LampOptions
        {
            get { return _lampOptions; }
            set { _lampOptions = value; }
        }
        
        /// <summary>
        /// Milliseconds to transition from the previous state to this state
        /// </summary>
        public uint TransitionTimeMs
        {
            get { return _transitionTimeMs; }
            set { _transitionTimeMs = value; }
        }
        
        /// <summary>
        /// Fade type
        /// </summary>
        public EnumCodec.FadeType FadeType
        {
            get { return _fadeType; }
            set { _fadeType = value; }
        }
        
        /// <summary>
        /// Master brightness data
        /// </summary>
        public MasterSettings MasterBrightness
        {
            get { return _masterBrightness; }
            set { _masterBrightness = value; }
        }
        
        /// <summary>
        /// Priority
        /// </summary>
        public byte Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        
        /// <summary>
        /// Optional, offset in milliseconds; used to offset lamps from each other so they fade at different rates; when used, also set "LampOptions" flags in packet. Range: 0x0000 - 0xC1C0
        /// </summary>
        public uint OffsetMs
        {
            get { return _offsetMs; }
            set { _offsetMs = value; }
        }
        
        /// <summary>
        /// Compression, see Appendix A
        /// </summary>
        public ushort Compression
        {
            get { return _compression; }
            set { _compression = value; }
        }
        
        public LampStateTransition()
        {
            
            // LampState, InitLampState and MasterBrightness must all be non-null, because ReadFrom
            // reads into them in place.
            _lampState = new LampState();
            
            _initLampState = new LampState();
            
            _masterBrightness = new MasterSettings();
        }
        
        public LampStateTransition(LampState lampState, byte useInit, LampState initLampState, EnumCodec.SetLampStateOptions lampOptions, uint transitionTimeMs, EnumCodec.FadeType fadeType, MasterSettings masterBrightness, byte priority, uint offsetMs, ushort compression)
        {
            _lampState = lampState;
            _useInit = useInit;
            _initLampState = initLampState;
            _lampOptions = lampOptions;
            _transitionTimeMs = transitionTimeMs;
            _fadeType = fadeType;
            _masterBrightness = masterBrightness;
            _priority = priority;
            _offsetMs = offsetMs;
            _compression = compression;
        }
        
        /// <summary>
        /// Method to convert a composite class to a byte array
        /// </summary>
        /// <returns>Byte array</returns>
        public byte[] ToBytes()
        {
            byte[] bytes = new byte[GetSize()];
            WriteTo(bytes, 0);
            return bytes;    
        }
        
        /// <summary>
        /// Method to serialize a composite class
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int WriteTo(byte[] buffer, int offset)
        {
            // Writing uses LampState.Write, while reading and sizing use ReadFrom and GetSize. The
            // three must agree on length.
            offset = LampState.Write(buffer, offset);
            offset = PrimitiveCodec.WriteByte(buffer, offset, UseInit);
            // InitLampState is written even when UseInit is zero, so the layout never changes
            // length with that flag.
            offset = InitLampState.Write(buffer, offset);
            offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, LampOptions);
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, TransitionTimeMs);
            offset = EnumCodec.WriteFadeType(buffer, offset, FadeType);
            // MasterBrightness comes after the fade type and before the outer Priority. Reordering
            // these breaks compatibility with existing messages.
            offset = MasterBrightness.WriteTo(buffer, offset);
            offset = PrimitiveCodec.WriteByte(buffer, offset, Priority);
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, OffsetMs);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, Compression);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>LampStateTransition</returns>
        public static LampStateTransition FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>LampStateTransition</returns>
        public static LampStateTransition FromBytesAt(byte[] data, int offset)
        {
            LampStateTransition packet = new LampStateTransition();
            packet.ReadFrom(data, offset);
            return packet;
        }
        
        /// <summary>
        /// Deserialize a composite class 
        /// </summary>
        /// <param name="buffer">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Updated offset into byte array</returns>
        public int ReadFrom(byte[] buffer, int offset)
        {
            offset = LampState.ReadFrom(buffer, offset);
            offset = PrimitiveCodec.ReadByte(buffer, offset, out _useInit);
            offset = InitLampState.ReadFrom(buffer, offset);
            offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out _lampOptions);
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out _transitionTimeMs);
            offset = EnumCodec.ReadFadeType(buffer, offset, out _fadeType);
            offset = MasterBrightness.ReadFrom(buffer, offset);
            offset = PrimitiveCodec.ReadByte(buffer, offset, out _priority);
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out _offsetMs);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _compression);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            // The fixed parts come to 1 + 4 + 1 + 4 + 2, which is 12 bytes. The rest comes from
            // the nested objects and the two enum codecs.
            int size = 0;
            size += LampState.GetSize();
            size += 1;
            size += InitLampState.GetSize();
            size += EnumCodec.SizeOfSetLampStateOptions(LampOptions);
            size += 4;
            size += EnumCodec.GetFadeTypeSize(FadeType);
            size += MasterBrightness.GetSize();
            size += 1;
            size += 4;
            size += 2;
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "lamp_state: ";
            str += LampState.ToString();
            str += ", ";
            str += "use_init: ";
            str += "0x" + UseInit.ToString("x2");
            str += ", ";
            str += "init_lamp_state: ";
            str += InitLampState.ToString();
            str += ", ";
            str += "set_lamp_state_options: ";
            str += LampOptions.ToString();
            str += ", ";
            str += "transition_time_ms: ";
            str += "0x" + TransitionTimeMs.ToString("x8");
            str += ", ";
            str += "fade_type: ";
            str += FadeType.ToString();
            str += ", ";
            str += "master_brightness: ";
            str += MasterBrightness.ToString();
            str += ", ";
            str += "priority: ";
            str += "0x" + Priority.ToString("x2");
            str += ", ";
            str += "offset_ms: ";
            str += "0x" + OffsetMs.ToString("x8");
            str += ", ";
            str += "compression: ";
            str += "0x" + Compression.ToString("x4");
            str += "}\n";
            return str;
        }
    }
}
