public partial class EnumCodec{

		/// <summary>
		/// Returns 2 for every opcode type, without reading the argument.
		/// </summary>
		public static int GetOpcodeSize( EnumCodec.OpcodeType value){
			return 2;		
		}
	}
