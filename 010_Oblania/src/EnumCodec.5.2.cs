public partial class EnumCodec{
		public static int ReadOpcode( byte[] buffer, int offset, out EnumCodec.OpcodeType value){
			uint a=0;
			// Shifting in each byte builds a big-endian value: bytes 0x01, 0x2C give 0x012C.
			a = (a << 8) | buffer[offset++];
			a = (a << 8) | buffer[offset++];
			value = (EnumCodec.OpcodeType) a;
			return offset;
		}
		 
		public static int WriteOpcode(byte[] buffer, int offset, EnumCodec.OpcodeType value){
			uint a=(uint)value;
			// Upper byte first; bits above 16 in the enum value are dropped.
			buffer[offset++] = (byte) (a>>8&0xff);
			buffer[offset++] = (byte) (a&0xff);
			return offset;
		}

		public static int GetOpcodeSize( EnumCodec.OpcodeType value){
			return 2;		
		}
	}
