using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// A brightness record followed by the options, a 32-bit fade time and a 1-byte priority. The
    /// total size depends on the size reported for Brightness and for ApplyMode.
    /// </summary>
    public class MasterSettings 
    {
        private ShortData _brightness;
        private EnumCodec.SetMasterOptions _applyMode;
        private uint _fadeTimeMs;
        private byte _priority;
        /// <summary>
        /// Target Brightness
        /// </summary>
        public ShortData Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }
        
        /// <summary>
        /// Opptions bitmask - See Appendix A.
        /// </summary>
        public EnumCodec.SetMasterOptions ApplyMode
        {
            get { return _applyMode; }
            set { _applyMode = value; }
        }
        
        /// <summary>
        /// Number of milliseconds to change the brightness. If zero, use default which is 500 milliseconds. If nonzero, override the default fade rate.
        /// </summary>
        public uint FadeTimeMs
        {
            get { return _fadeTimeMs; }
            set { _fadeTimeMs = value; }
        }
        
        /// <summary>
        /// Priority
        /// </summary>
        public byte Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        
        public MasterSettings()
        {
            
            // Brightness must exist before ReadFrom runs, because it is filled in place.
            _brightness = new ShortData();
        }
        
        public MasterSettings(ShortData brightness, EnumCodec.SetMasterOptions applyMode, uint fadeTimeMs, byte priority)
        {
            _brightness = brightness;
            _applyMode = applyMode;
            _fadeTimeMs = fadeTimeMs;
            _priority = priority;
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
            // The field order here must match ReadFrom and GetSize exactly, or every field that
            // follows will shift.
            offset = Brightness.SerializeTo(buffer, offset);
            offset = EnumCodec.WriteSetMasterOptions(buffer, offset, ApplyMode);
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, FadeTimeMs);
            offset = PrimitiveCodec.WriteByte(buffer, offset, Priority);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>MasterSettings</returns>
        public static MasterSettings FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>MasterSettings</returns>
        public static MasterSettings FromBytesAt(byte[] data, int offset)
        {
            MasterSettings packet = new MasterSettings();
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
            // Each read starts at the offset returned by the read before it, so a size mismatch in
            // Brightness corrupts all the later fields.
            offset = Brightness.DeserializeFrom(buffer, offset);
            offset = EnumCodec.ReadSetMasterOptions(buffer, offset, out _applyMode);
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out _fadeTimeMs);
            offset = PrimitiveCodec.ReadByte(buffer, offset, out _priority);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            int size = 0;
            size += Brightness.GetSerializedLength();
            // The size of the options is asked of the codec for the current value rather than
            // assumed to be fixed.
            size += EnumCodec.SetMasterOptionsSize(ApplyMode);
            // This is the 4 bytes of FadeTimeMs, followed by 1 byte of Priority.
            size += 4;
            size += 1;
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "brightness: ";
            str += Brightness.ToString();
            str += ", ";
            // The label printed here is "applyMb", not the property name.
            str += "applyMb: ";
            str += _applyMode.ToString();
            str += ", ";
            str += "fadeTimeMs: ";
            str += "0x" + FadeTimeMs.ToString("x8");
            str += ", ";
            str += "priority: ";
            str += "0x" + Priority.ToString("x2");
            str += "}\n";
            return str;
        }
    }
}
