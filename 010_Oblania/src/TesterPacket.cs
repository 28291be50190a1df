/*
 * Models one tester packet as an opcode followed by at most one body, and converts it to and from
 * bytes. The opcode drives everything: WriteField, ReadField, FieldLength and ToString each switch
 * on it and touch only the body field that opcode selects. Serialization is offset-chained: the
 * opcode is written or read first through N2Protocol, then the selected body's WriteCell or
 * ReadCell continues from the offset that step returned. FieldLength must add up the same pieces
 * WriteField writes, because ToBytes sizes its array from FieldLength before writing anything.
 */
using Oblania.Types;
public class TesterPacket : IFieldSerializer
{
    public N2Protocol.TN2TesterPacketOpcode Opcode { get { return opcode; } set { opcode=value; } }
    public ResponseStatusPacket StatusResponse { get { return statusResponse; } set { statusResponse=value; } }
    public BytePacket PowerDut { get { return powerDut; } set { powerDut=value; } }
    public HeaderBodyPacket StartTest { get { return startTest; } set { startTest=value; } }
    public StatusCountItemsPacket TestStatusQueryResponse { get { return testStatusQueryResponse; } set { testStatusQueryResponse=value; } }
    public UIntPacket Read24VdcResponse { get { return read24VdcResponse; } set { read24VdcResponse=value; } }
    public StatusTwoBytePacket ButtonAndSwitchTestQueryResponse { get { return buttonAndSwitchTestQueryResponse; } set { buttonAndSwitchTestQueryResponse=value; } }
    /// <summary>
    /// Backing field behind Opcode; ReadField fills it directly as an out argument, and the
    /// switches in every method read it to pick the body.
    /// </summary>
    private N2Protocol.TN2TesterPacketOpcode opcode;
    /// <summary>
    /// Body fields, one per opcode that carries data; at any time only the one matching the current
    /// opcode is read, written, measured or printed.
    /// </summary>
    private ResponseStatusPacket statusResponse;
    private BytePacket powerDut;
    private HeaderBodyPacket startTest;
    private StatusCountItemsPacket testStatusQueryResponse;
    private UIntPacket read24VdcResponse;
    private StatusTwoBytePacket buttonAndSwitchTestQueryResponse;

    /// <summary>
    /// Allocates every body so that ReadField can call ReadCell on whichever body the parsed opcode
    /// selects; opcode keeps the default value of its enum type until it is set or read.
    /// </summary>
    public TesterPacket() {
        statusResponse=new ResponseStatusPacket();
        powerDut=new BytePacket();
        startTest=new HeaderBodyPacket();
        testStatusQueryResponse=new StatusCountItemsPacket();
        read24VdcResponse=new UIntPacket();
        buttonAndSwitchTestQueryResponse=new StatusTwoBytePacket();
    }
    /// <summary>
    /// Each of these constructors stores the opcode and one body and leaves every other body field
    /// null, so the opcode passed should be one that selects the body passed: WriteField,
    /// FieldLength and ToString dereference only the body the opcode selects.
    /// </summary>
    public TesterPacket(
        N2Protocol.TN2TesterPacketOpcode packetOpcode,
        ResponseStatusPacket packet)
    {
        opcode = packetOpcode;
        statusResponse = packet;
    }
    public TesterPacket(
        N2Protocol.TN2TesterPacketOpcode packetOpcode,
        BytePacket packet)
    {
        opcode = packetOpcode;
        powerDut = packet;
    }
    public TesterPacket(
        N2Protocol.TN2TesterPacketOpcode packetOpcode,
        HeaderBodyPacket packet)
    {
        opcode = packetOpcode;
        startTest = packet;
    }
    public TesterPacket(
        N2Protocol.TN2TesterPacketOpcode packetOpcode,
        StatusCountItemsPacket packet)
    {
        opcode = packetOpcode;
        testStatusQueryResponse = packet;
    }
    public TesterPacket(
        N2Protocol.TN2TesterPacketOpcode packetOpcode,
        UIntPacket packet)
    {
        opcode = packetOpcode;
        read24VdcResponse = packet;
    }
    public TesterPacket(
        N2Protocol.TN2TesterPacketOpcode packetOpcode,
        StatusTwoBytePacket packet)
    {
        opcode = packetOpcode;
        buttonAndSwitchTestQueryResponse = packet;
    }
    /// <summary>
    /// Sizes the array from FieldLength and writes from offset 0, so the result holds exactly one
    /// packet; the end offset WriteField returns is dropped, and it equals the array length as long
    /// as FieldLength and WriteField agree.
    /// </summary>
    public byte[] ToBytes() {
        byte[] bytes=new byte[FieldLength()];
        WriteField(bytes,0);
        return bytes;
    }

    /// <summary>
    /// Returns the offset just past the packet, so the result is offset plus FieldLength() and
    /// callers can keep writing further fields from there.
    /// </summary>
    public int WriteField(byte[] buffer,int offset) {
        offset=N2Protocol.WriteTesterOpcode(buffer,offset,Opcode);
        switch (Opcode)
        {
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
            offset=StatusResponse.WriteCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
            offset=PowerDut.WriteCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
            offset=StartTest.WriteCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
            offset=TestStatusQueryResponse.WriteCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
            offset=Read24VdcResponse.WriteCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
            offset=ButtonAndSwitchTestQueryResponse.WriteCell(buffer,offset);
            break;
        // These four opcodes carry no body, so only the opcode is written; an opcode with no case
        // at all also writes nothing after the opcode.
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
            break;
        }
        return offset;
    }

    /// <summary>
    /// Parses a packet that starts at the first byte of the buffer.
    /// </summary>
    public static TesterPacket Parse(byte[] buffer) {
        return ParseAt(buffer,0);
    }
    /// <summary>
    /// Builds a packet with all bodies allocated and fills it from the given offset; the end offset
    /// ReadField returns is dropped, so a caller that needs the consumed byte count must call
    /// ReadField itself.
    /// </summary>
    public static TesterPacket ParseAt(byte[] buffer,int offset) {
        TesterPacket packet=new TesterPacket();
        packet.ReadField(buffer,offset);
        return packet;
    }

    /// <summary>
    /// Reads the opcode into its field first, because the switch below depends on it; the selected
    /// body then reads from the offset after the opcode. Bodies for other opcodes keep whatever
    /// they held before the call.
    /// </summary>
    public int ReadField(byte[] buffer,int offset) {
        offset=N2Protocol.ReadTesterOpcode(buffer,offset,out opcode);
        switch (Opcode)
        {
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
            offset=StatusResponse.ReadCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
            offset=PowerDut.ReadCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
            offset=StartTest.ReadCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
            offset=TestStatusQueryResponse.ReadCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
            offset=Read24VdcResponse.ReadCell(buffer,offset);
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
            offset=ButtonAndSwitchTestQueryResponse.ReadCell(buffer,offset);
            break;
        // Bodiless opcodes consume only the opcode bytes, so the returned offset points just past
        // the opcode.
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
            break;
        }
        return offset;
    }

    /// <summary>
    /// Must mirror WriteField case by case; a body written there but not counted here would make
    /// ToBytes allocate an array too small for WriteField.
    /// </summary>
    public int FieldLength() {
        int length=0;
        length+=N2Protocol.GetTesterOpcodeSize(Opcode);
        switch (Opcode)
        {
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
            length+=StatusResponse.CellLength();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
            length+=PowerDut.CellLength();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
            length+=StartTest.CellLength();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
            length+=TestStatusQueryResponse.CellLength();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
            length+=Read24VdcResponse.CellLength();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
            length+=ButtonAndSwitchTestQueryResponse.CellLength();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
            break;
        }
        return length;
    }

    /// <summary>
    /// Concatenates looked-up strings around the opcode and, for opcodes with a body, a label plus
    /// that body's own ToString; bodiless opcodes print only the opcode part and the closing
    /// string. Enum ToString gives the member name, or the number if the value has no name.
    /// </summary>
    public override string ToString() {
        var text=StringLookup.GetString(23614);
        text+= StringLookup.GetString(23612);
        text+= ((object)Opcode).ToString();
        text+= StringLookup.GetString(23589);
        switch (Opcode)
        {
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_statusResponse:
            text+= StringLookup.GetString(83444);
            text+= StatusResponse.ToString();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_powerDUT:
            text+= StringLookup.GetString(83429);
            text+= PowerDut.ToString();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_startTest:
            text+= StringLookup.GetString(83432);
            text+= StartTest.ToString();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQueryResponse:
            text+= StringLookup.GetString(83420);
            text+= TestStatusQueryResponse.ToString();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDCResponse:
            text+= StringLookup.GetString(83378);
            text+= Read24VdcResponse.ToString();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_buttonAndSwitchTestQueryResponse:
            text+= StringLookup.GetString(83218);
            text+= ButtonAndSwitchTestQueryResponse.ToString();
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_testStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearToken:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_clearTokenStatusQuery:
            break;
        case N2Protocol.TN2TesterPacketOpcode.kN2TesterPacketOpcode_read24VDC:
            break;
        }
        text+= StringLookup.GetString(24020);
        return text;
    }
}
