/*
 * Carries one remote-show record: a 16-byte FourWords token followed by slot, action, parameter,
 * option, timestamp and lamp state, encoded as a section that other messages embed. WriteSection
 * and ReadSection visit the fields in one fixed order, and each call hands its returned offset to
 * the next. The two methods must therefore stay in step with each other and with SectionLength.
 * ToBytes first asks SectionLength for the size and then writes into a buffer of exactly that
 * length.
 */
using System;

public class RemoteShow : ISectionSerializer
{
	private FourWords token;
	private ushort slot;
	private EnumCodec.EShowAction action;
	private ushort parameter;
	private EnumCodec.EOptionSelect option;
	private uint timestamp;
	private EnumCodec.SetLampStateOptions lampState;
	public FourWords Token { get { return token; } set { token = value; }}
	public ushort Slot { get { return slot; } set { slot = value; }}
	public EnumCodec.EShowAction Action { get { return action; } set { action = value; }}
	public ushort Parameter { get { return parameter; } set { parameter = value; }}
	public EnumCodec.EOptionSelect Option { get { return option; } set { option = value; }}
	public uint Timestamp { get { return timestamp; } set { timestamp = value; }}
	public EnumCodec.SetLampStateOptions LampState { get { return lampState; } set { lampState = value; }}
	public RemoteShow ()
	{
		// The token is created up front so that ReadSection can fill its words in place through
		// Token.ReadFrom.
		token = new FourWords ();
	}

	public RemoteShow (FourWords initialToken, ushort initialSlot, EnumCodec.EShowAction initialAction, ushort initialParameter, EnumCodec.EOptionSelect initialOption, uint initialTimestamp, EnumCodec.SetLampStateOptions initialLampState)
	{
		token = initialToken;
		slot = initialSlot;
		action = initialAction;
		parameter = initialParameter;
		option = initialOption;
		timestamp = initialTimestamp;
		lampState = initialLampState;
	}


	public byte[] ToBytes()
	{

		// The buffer size comes from the current field values, because SectionLength asks
		// EnumCodec for each enum's size by value.
		byte[] setTemp = new byte[SectionLength ()];


		WriteSection(setTemp, 0);


		return setTemp;
	}

	public int WriteSection (byte[] buffer, int offset)
	{
		offset = Token.WriteTo (buffer, offset);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Slot);
		offset = EnumCodec.WriteEShowAction (buffer, offset, Action);
		offset = BigEndianCodec.WriteUInt16 (buffer, offset, Parameter);
		offset = EnumCodec.WriteEOptionSelect (buffer, offset, Option);
		offset = BigEndianCodec.WriteUInt32 (buffer, offset, Timestamp);
		offset = EnumCodec.WriteLampStateOptions (buffer, offset, LampState);
		return offset;
	}


	public static RemoteShow FromBytes (byte[] data)
	{
		return FromBytesAt (data, 0);
	}

	public static RemoteShow FromBytesAt (byte[] data, int offset)
	{
		// FromBytesAt drops the end offset that ReadSection returns; callers that parse further
		// fields call ReadSection themselves.
		var setTemp = new RemoteShow ();
		setTemp.ReadSection (data, offset);
		return setTemp;
	}

	public int ReadSection (byte[] buffer, int offset)
	{
		offset = Token.ReadFrom (buffer, offset);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out slot);
		// Enums are decoded by EnumCodec rather than BigEndianCodec, and the offset it returns
		// decides where Parameter starts.
		offset = EnumCodec.ReadEShowAction (buffer, offset, out action);
		offset = BigEndianCodec.ReadUInt16 (buffer, offset, out parameter);
		offset = EnumCodec.ReadEOptionSelect (buffer, offset, out option);
		offset = BigEndianCodec.ReadUInt32 (buffer, offset, out timestamp);
		offset = EnumCodec.ReadLampStateOptions (buffer, offset, out lampState);
		return offset;
	}






	/// <summary>
	/// Worked total: 16 for the token, 2 for Slot, 2 for Parameter and 4 for Timestamp give 24
	/// bytes. The three EnumCodec sizes for Action, Option and LampState are added to that.
	/// </summary>
	public int SectionLength()
	{
		int ret = 0;
		ret += Token.GetSize(); // Token
		ret += 2; // BigEndianCodec.WriteUInt16 // Slot
		ret += EnumCodec.GetEShowActionSize(Action); // Action
		ret += 2; // BigEndianCodec.WriteUInt16 // Parameter
		ret += EnumCodec.GetEOptionSelectSize(Option); // Option
		ret += 4; // BigEndianCodec.WriteUInt32 // Timestamp
		ret += EnumCodec.GetLampStateOptionsLength(LampState); // LampState
		return ret;
	}





	public override string ToString()
	{
		string sbSummary = "";

		sbSummary += "{";
		string cSep = "";

		sbSummary += cSep;
		sbSummary += "\"" + "Token" + "\"" + ":" + Token.ToString ();
		cSep = ",";

		sbSummary += cSep;
		sbSummary = sbSummary + "\"" + "Slot" + "\"" + ":" + Slot.ToString ("#");
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "Action" + "\"" + ":" + "\"" + Action;
		cSep = ",";

		sbSummary += cSep;
		sbSummary = sbSummary + "\"" + "Parameter" + "\"" + ":" + Parameter.ToString ("#");
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "Option" + "\"" + ":" + "\"" + Option;
		cSep = ",";

		sbSummary += cSep;
		sbSummary = sbSummary + "\"" + "Timestamp" + "\"" + ":" + Timestamp.ToString ("X#");
		cSep = ",";

		sbSummary += cSep;
		sbSummary += "\"" + "LampState" + "\"" + ":" + "\"" + LampState;

		sbSummary += "}";


		return sbSummary;
	}

};
