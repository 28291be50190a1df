using System;

#pragma warning disable 1591

namespace Oblania.Types
{
    /// <summary>
    /// The layout is Target, a 32-bit UseHash, MasterSettings, the options, a 32-bit OffsetMs and a
    /// 16-bit Compression, in that order for writing, reading and sizing.
    /// </summary>
    public class LampCommand 
    {
        private IdentifiedHandle _target;
        private uint _useHash;
        private MasterSettings _masterBrightness;
        private EnumCodec.SetLampStateOptions _lampOptionsInverse;
        private uint _offsetMs;
        private ushort _compression;
        /// <summary>
        /// Group ID, Use LEAP Address ID or Hash -- see UseHash field
        /// </summary>
        public IdentifiedHandle Target
        {
            get { return _target; }
            set { _target = value; }
        }
        
        /// <summary>
        /// 1=Hash field is used, otherwise LEAP Address
        /// </summary>
        public uint UseHash
        {
            get { return _useHash; }
            set { _useHash = value; }
        }
        
        /// <summary>
        /// Target Lamp Brightness
        /// </summary>
        public MasterSettings MasterBrightness
        {
            get { return _masterBrightness; }
            set { _masterBrightness = value; }
        }
        
        /// <summary>
        /// This value is written and read like any other set of options. The code applies no
        /// inversion to it.
        /// </summary>
        public EnumCodec.SetLampStateOptions LampOptionsInverse
        {
            get { return _lampOptionsInverse; }
            set { _lampOptionsInverse = value; }
        }
        
        /// <summary>
        /// Optional, offset in milliseconds; used to offset lamps from each other so they fade at different rates; when used, also set "LampOptions" flags in packet. Range: 0x0000 - 0xC1C0
        /// </summary>
        public uint OffsetMs
        {
            // The setter does not check the documented range, and any 32-bit value is serialized.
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
        
        public LampCommand()
        {
            
            // The nested objects are created up front because ReadFrom fills them in place rather
            // than replacing them.
            _target = new IdentifiedHandle();
            
            _masterBrightness = new MasterSettings();
        }
        
        /// <summary>
        /// The nested objects are stored by reference. Sharing one MasterSettings between commands
        /// means a later ReadFrom on either command changes both.
        /// </summary>
        public LampCommand(IdentifiedHandle target, uint useHash, MasterSettings masterBrightness, EnumCodec.SetLampStateOptions lampOptionsInverse, uint offsetMs, ushort compression)
        {
            _target = target;
            _useHash = useHash;
            _masterBrightness = masterBrightness;
            _lampOptionsInverse = lampOptionsInverse;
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
            offset = Target.WriteTo(buffer, offset);
            // UseHash is always written as 4 bytes, even though only the value 1 is documented as
            // meaningful.
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, UseHash);
            offset = MasterBrightness.WriteTo(buffer, offset);
            offset = EnumCodec.WriteSetLampStateOptions(buffer, offset, LampOptionsInverse);
            offset = PrimitiveCodec.WriteUInt32(buffer, offset, OffsetMs);
            offset = PrimitiveCodec.WriteUInt16(buffer, offset, Compression);
            return offset;
        }
        
        /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <returns>LampCommand</returns>
        public static LampCommand FromBytes(byte[] data)
        {
             return FromBytesAt(data, 0);
        }
        
                /// <summary>
        /// Method to convert a byte array to a composite class 
        /// </summary>
        /// <param name="data">Byte array</param>
        /// <param name="offset">Offset into byte array</param>
        /// <returns>LampCommand</returns>
        public static LampCommand FromBytesAt(byte[] data, int offset)
        {
            LampCommand packet = new LampCommand();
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
            offset = Target.ReadFrom(buffer, offset);
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out _useHash);
            // The size of the nested MasterSettings decides where the options start, so its layout
            // must stay in step with this class.
            offset = MasterBrightness.ReadFrom(buffer, offset);
            offset = EnumCodec.ReadSetLampStateOptions(buffer, offset, out _lampOptionsInverse);
            offset = PrimitiveCodec.ReadUInt32(buffer, offset, out _offsetMs);
            offset = PrimitiveCodec.ReadUInt16(buffer, offset, out _compression);
            return offset;
        }
        
        /// <summary>
        /// Size of serialization in bytes
        /// </summary>
        public int GetSize()
        {
            int size = 0;
            // The total size here is 6 + 4 + MasterSettings + options + 4 + 2.
            size += Target.GetSize();
            size += 4;
            size += MasterBrightness.GetSize();
            size += EnumCodec.SizeOfSetLampStateOptions(LampOptionsInverse);
            size += 4;
            size += 2;
            return size;
        }
        
        public override string ToString()
        {
            string str = "{";
            // The label printed here is "handle", not "target".
            str += "handle: ";
            str += Target.ToString();
            str += ", ";
            str += "useHash: ";
            str += "0x" + UseHash.ToString("x8");
            str += ", ";
            str += "masterBrightness: ";
            str += MasterBrightness.ToString();
            str += ", ";
            str += "lampOptionsInverse: ";
            str += LampOptionsInverse.ToString();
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
