using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// The layout is a command encoded by the enum codec followed by a signed 32-bit Data value.
    /// </summary>
    public class KeypadMessage2 
    {
        private EnumCodec.TKeypadCommand _command;
        private int _data;
        /// <summary>
        /// LEAP Keypad common definitions -- see LEAP Go Socket API 2.0 document
        /// </summary>
        public EnumCodec.TKeypadCommand Command
        {
            get { return _command; }
            set { _command = value; }
        }
        
        /// <summary>
        /// Data associated with cmd
        /// </summary>
        public int Data
        {
            get { return _data; }
            set { _data = value; }
        }
        
        public KeypadMessage2()
        {
        }
        
        public KeypadMessage2(EnumCodec.TKeypadCommand command, int data)
        {
            _command = command;
            _data = data;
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
            offset = EnumCodec.WriteKeypadCommand(buffer, offset, Command);
            // Data is written as a signed value, and ReadFrom reads it back as signed, so negative
            // values round-trip.
            offset = PrimitiveCodec.WriteInt32(buffer, offset, Data);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>KeypadMessage2</returns>
        public static KeypadMessage2 FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>KeypadMessage2</returns>
        public static KeypadMessage2 FromBytesAt(byte[] data, int offset)
        {
            KeypadMessage2 packet = new KeypadMessage2();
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
            offset = EnumCodec.ReadKeypadCommand(buffer, offset, out _command);
            offset = PrimitiveCodec.ReadInt32(buffer, offset, out _data);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            int size = 0;
            // The width of the command comes from the codec for the value, so the offset of Data
            // depends on it.
            size += EnumCodec.KeypadCommandSize(Command);
            size += 4;
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            str += "cmd: ";
            str += Command.ToString();
            str += ", ";
            str += "data: ";
            // Data is printed in decimal, unlike most other fields, which are printed in hex.
            str += Data.ToString();
            str += "}\n";
            return str;
        }
    }
}
