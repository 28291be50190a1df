using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// This is a 16-bit id followed by a Handle, 6 bytes in all. The id is written first, and
    /// ReadFrom must keep that same order.
    /// </summary>
    public class IdentifiedHandle 
    {
        private ushort _id;
        private Handle _hash;
        /// <summary>
        /// External ID
        /// </summary>
        public ushort Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <summary>
        /// Resource Identifier
        /// </summary>
        public Handle Hash
        {
            get { return _hash; }
            set { _hash = value; }
        }
        
        public IdentifiedHandle()
        {
            
            // The default constructor creates a Handle so that ReadFrom has an object to fill.
            // Without it, FromBytesAt would dereference null.
            _hash = new Handle();
        }
        
        /// <summary>
        /// Hash is stored as given and is not copied. A null Hash makes WriteTo, ReadFrom and
        /// GetSize throw.
        /// </summary>
        public IdentifiedHandle(ushort id, Handle hash)
        {
            _id = id;
            _hash = hash;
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
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, Id);
            offset = Hash.WriteTo(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>IdentifiedHandle</returns>
        public static IdentifiedHandle FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>IdentifiedHandle</returns>
        public static IdentifiedHandle FromBytesAt(byte[] data, int offset)
        {
            IdentifiedHandle packet = new IdentifiedHandle();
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
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _id);
            // ReadFrom fills the existing Hash object, so anything sharing that Handle instance
            // sees the new value.
            offset = Hash.ReadFrom(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            int size = 0;
            size += 2;
            // This is 2 for the id plus 4 for the Handle, which gives 6.
            size += Hash.GetSize();
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "id: ";
            str += "0x" + Id.ToString("x4");
            str += ", ";
            str += "hash: ";
            str += Hash.ToString();
            str += "}\n";
            return str;
        }
    }
}
