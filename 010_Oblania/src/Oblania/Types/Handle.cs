using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// Wraps one 32-bit value and serializes it as exactly 4 bytes. Every composite that embeds a
    /// Handle depends on that fixed width.
    /// </summary>
    public class Handle 
    {
        private uint _value;
        public uint Value
        {
            get { return _value; }
            set { _value = value; }
        }
        
        public Handle()
        {
        }
        
        public Handle(uint value)
        {
            
            _value = value;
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
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, Value);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>Handle</returns>
        public static Handle FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>Handle</returns>
        public static Handle FromBytesAt(byte[] data, int offset)
        {
            Handle packet = new Handle();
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
            // Reads straight into the backing field, so a Handle that is reused is overwritten in
            // place.
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out _value);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            // The size is fixed at 4 whatever the value holds, so ToBytes always allocates 4
            // bytes.
            int size = 0;
            size += 4;
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "value: ";
            // The value is padded to 8 hex digits, so 1 prints as 0x00000001.
            str += "0x" + Value.ToString("x8");
            str += "}\n";
            return str;
        }
    }
}
