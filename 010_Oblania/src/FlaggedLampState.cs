/*
 * Stores a LampStateRecord3 followed by one extra byte whose top bit holds the low bit of Flag.
 * Writing and reading handle the nested record first and then that byte, and MatrixLength adds one
 * to the nested length to match.
 */
using System;
using System.Text;

public class FlaggedLampState : IMatrixSerializer
{
	private LampStateRecord3 lampState;
	private uint flag;
	public LampStateRecord3 LampState
	{
		get { 
			return lampState; 
		} 
		set { 
			lampState = value; 
		} 
	}
	public uint Flag
	{
		get { 
			return flag; 
		} 
		set { 
			flag = value; 
		} 
	}
	public FlaggedLampState ()
	{
		lampState = new  LampStateRecord3();
	}
	public FlaggedLampState (LampStateRecord3 state, uint stateFlag)
	{
		lampState = state;
		flag = stateFlag;
	}
	public  byte[]
	 ToBytes ()
	{
		 byte[] bytes = new  byte[MatrixLength ()];
		WriteMatrix (bytes, 0);
		return bytes;
	}
	public  int
	 WriteMatrix (byte[] buffer, int offset)
	{
		offset = LampState.WriteMatrix (buffer, offset);
		// The byte is zeroed before the bit is ORed in, so whatever the buffer held at this
		// position cannot survive in the lower seven bits or set the top bit.
		Array.Clear(buffer, offset, 1);
		uint bits = Flag;
		// Only bit 0 of Flag is kept, and it moves to bit 7: Flag 1 gives 0x80, Flag 2 gives 0x00
		// and Flag 3 gives 0x80.
		buffer[offset] |= (byte)((bits & 1u) << 7);
		offset++;
		return offset;
	}
	public static  FlaggedLampState FromBytes (byte[] data)
	{
		 return FromBytes (data, 0);
	}
	public static  FlaggedLampState FromBytes (byte[] data, int offset)
	{
		 FlaggedLampState result = new  FlaggedLampState();
		result.ReadMatrix (data, offset);
		return result;
	}
	public  int
	 ReadMatrix (byte[] buffer, int offset)
	{
		offset = LampState.ReadMatrix (buffer, offset);
		uint bits = 0u;
		// Bit 7 of the byte becomes bit 0 of Flag and the other seven bits are ignored, so 0x80
		// and 0xFF both read back as 1.
		bits = bits << 1 | (uint)(buffer[offset] >> 7 & 1);
		Flag = bits;
		offset++;
		return offset;
	}
	public  int
	 MatrixLength ()
	{
		int length = 0;
		length += LampState.MatrixLength ();
		length++;
		return length;
	}
	public override string 
	 ToString ()
	{
		string text = StringLookup.GetString (23614);
		text += StringLookup.GetString (92934);
		text += LampState.ToString ();
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (92941);
		text = text + StringLookup.GetString (23326) + Flag.ToString (StringLookup.GetString (23549));
		text += StringLookup.GetString (23589);
		text += StringLookup.GetString (24020);
		return text;
	}
}
