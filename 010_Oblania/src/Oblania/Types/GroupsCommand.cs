using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// The layout is 16 enable bytes, then 16 disable bytes, then MasterSettings. The constants
    /// state the counts, but the loops use the literal 16.
    /// </summary>
    public class GroupsCommand 
    {
        public const uint EnableGroupCount = 16u;
        
        public const uint DisableGroupCount = 16u;
        
        private byte[] _enableGroups;
        private byte[] _disableGroups;
        private MasterSettings _masterBrightness;
        /// <summary>
        /// Bitmask of groups to enable -- see Appendix A
        /// </summary>
        public byte[] EnableGroups
        {
            get { return _enableGroups; }
            set { _enableGroups = value; }
        }
        
        /// <summary>
        /// Bitmask of groups to disable -- see Appendix A
        /// </summary>
        public byte[] DisableGroups
        {
            get { return _disableGroups; }
            set { _disableGroups = value; }
        }
        
        /// <summary>
        /// Master brightness packet
        /// </summary>
        public MasterSettings MasterBrightness
        {
            get { return _masterBrightness; }
            set { _masterBrightness = value; }
        }
        
        public GroupsCommand()
        {
            
            // The arrays are preallocated at 16 because ReadFrom writes into them by index and
            // never allocates.
            _enableGroups = new byte[16];
            
            _disableGroups = new byte[16];
            
            _masterBrightness = new MasterSettings();
        }
        
        /// <summary>
        /// The arrays are stored as given and not copied. Arrays shorter than 16 make WriteTo,
        /// ReadFrom and ToString throw, and any bytes beyond 16 are ignored.
        /// </summary>
        public GroupsCommand(byte[] enableGroups, byte[] disableGroups, MasterSettings masterBrightness)
        {
            _enableGroups = enableGroups;
            _disableGroups = disableGroups;
            _masterBrightness = masterBrightness;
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
            // Exactly 16 bytes are written from each array, whatever the array's length.
            for (int i = 0; i < 16; i++)
            {
                offset = PrimitiveCodec.WriteByte(buffer, offset, EnableGroups[i]);
            }
            for (int j = 0; j < 16; j++)
            {
                offset = PrimitiveCodec.WriteByte(buffer, offset, DisableGroups[j]);
            }
            offset = MasterBrightness.WriteTo(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>GroupsCommand</returns>
        public static GroupsCommand FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>GroupsCommand</returns>
        public static GroupsCommand FromBytesAt(byte[] data, int offset)
        {
            GroupsCommand packet = new GroupsCommand();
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
            for (int i = 0; i < 16; i++)
            {
                // Writing through the out parameter into an array element updates the existing
                // array, so the caller's array passed to the constructor is overwritten.
                offset = PrimitiveCodec.ReadByte(buffer, offset, out _enableGroups[i]);
            }
            for (int j = 0; j < 16; j++)
            {
                offset = PrimitiveCodec.ReadByte(buffer, offset, out _disableGroups[j]);
            }
            offset = MasterBrightness.ReadFrom(buffer, offset);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            int size = 0;
            // This is 16 enable bytes plus 16 disable bytes, which gives 32, before
            // MasterSettings.
            size += 16;
            size += 16;
            size += MasterBrightness.GetSize();
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "enableGroups: ";
            string sep = "[";
            int i;
            for (i = 0; i < 16; i++)
            {
                str += sep;
                str += "0x" + EnableGroups[i].ToString("x2");
                sep = ", ";
            }
            str += "]";
            str += ", ";
            str += "disableGroups: ";
            sep = "[";
            for (int j = 0; j < 16; j++)
            {
                str += sep;
                str += "0x" + DisableGroups[j].ToString("x2");
                sep = ", ";
            }
            str += "]";
            str += ", ";
            str += "masterBrightness: ";
            str += MasterBrightness.ToString();
            str += "}\n";
            return str;
        }
    }
}
