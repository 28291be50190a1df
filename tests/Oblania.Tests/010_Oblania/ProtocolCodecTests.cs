using System;
using Oblania.Generated;
using Xunit;

// The wire codecs of 010: a lamp-state request and a scene go out, a status reply comes back.
public class ProtocolCodecTests
{
    [Fact]
    public void LampStateRequestRoundTripsBigEndian()
    {
        var target = new CodecBlock();
        target.Header.Minimum = 0x1234;
        target.Header.Maximum = 0x5678;
        target.Payload.Id = 200;
        target.Footer.Count = 300;
        target.Checksum.State = EnumCodec.PowerState.kPowerStateType_PowerOn;
        var options = EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetBrightness
                      | EnumCodec.SetLampStateOptions.kSetLampStateOptions_SetOnOff;
        var request = new SetLampStateRequest(target, options, 1500u, EnumCodec.FadeType.kFadeType_Linear);

        byte[] bytes = request.ToBytes();
        Assert.Equal(request.serialLength(), bytes.Length);
        Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, new[] { bytes[0], bytes[1], bytes[2], bytes[3] });

        var decoded = SetLampStateRequest.FromBytes(bytes);
        Assert.Equal(0x5678, decoded.Target.Header.Maximum);
        Assert.Equal(200, decoded.Target.Payload.Id);
        Assert.Equal(300, decoded.Target.Footer.Count);
        Assert.Equal(EnumCodec.PowerState.kPowerStateType_PowerOn, decoded.Target.Checksum.State);
        Assert.Equal(options, decoded.Options);
        Assert.Equal(1500u, decoded.Duration);
        Assert.Equal(EnumCodec.FadeType.kFadeType_Linear, decoded.Fade);
        Assert.Equal(bytes, decoded.ToBytes());
    }

    [Fact]
    public void SceneRoundTrips()
    {
        var scene = new TripleLookup();
        for (int i = 0; i < scene.FirstLookup.Length; i++) scene.FirstLookup[i] = (ushort)(0x100 + i);
        scene.ThirdLookup[7] = 0xFFFE;

        byte[] bytes = new SceneMessage(scene).Serialize();
        var decoded = SceneMessage.Deserialize(bytes);

        Assert.Equal(scene.FirstLookup, decoded.Scene.FirstLookup);
        Assert.Equal(0xFFFE, decoded.Scene.ThirdLookup[7]);
        Assert.Equal(bytes, decoded.Serialize());
    }

    private static ResponseHeader StatusReply(ushort transaction)
    {
        var source = new ExtendedAddress(0x0102, 0x0304, EnumCodec.InterfaceType.kInterfaceType_ZigBee, 5, 6);
        var status = new OblaniaStatus(EnumCodec.OblaniaStatusCode.kStatus_NodeAlreadyProvisioned, 0x0A0B);
        return new ResponseHeader(transaction, source, EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState, status);
    }

    [Fact]
    public void StatusReplyRoundTrips()
    {
        byte[] bytes = StatusReply(0xBEEF).ToBytes();
        Assert.Equal(StatusReply(0xBEEF).serialLength(), bytes.Length);

        var reply = ResponseHeader.FromBytes(bytes);
        Assert.Equal(0xBEEF, reply.TransactionId);
        Assert.Equal(0x0304, reply.SourceAddr.LogicalAddress);
        Assert.Equal(EnumCodec.OpcodeType.kOpcodeType_ControlSetLampState, reply.Opcode);
        Assert.Equal(EnumCodec.OblaniaStatusCode.kStatus_NodeAlreadyProvisioned, reply.Status.oblaniaStatus);
        Assert.Equal(0x0A0B, reply.Status.innerStatus);
    }

    [Fact]
    public void BatchWhoseCountExceedsTheCapReadsOnlySixReplies()
    {
        var batch = new ResponseBatch();
        for (int i = 0; i < 6; i++) batch.Entries[i] = StatusReply((ushort)i);
        batch.EntryCount = 6;
        byte[] bytes = batch.ToBytes();
        bytes[0] = 200;

        var decoded = new ResponseBatch();
        int end = decoded.deserialize(bytes, 0);

        Assert.Equal(bytes.Length, end);
        Assert.Equal(5, decoded.Entries[5].TransactionId);
    }

    [Fact]
    public void ButtonChangeWhoseCountExceedsTheCapPrintsOnlyTheBytesItHolds()
    {
        var bytes = new byte[2 + 2048];
        bytes[0] = 0x0B; bytes[1] = 0xB8; // Count 3000

        var payload = ButtonChangePayload.FromBytes(bytes);

        Assert.Equal(3000, payload.Count);
        Assert.EndsWith(StringLookup.GetString(23479) + StringLookup.GetString(24020), payload.ToString());
    }

    [Fact]
    public void StoreContentPacketCarriesAtMostTwoHundredBytesAndKeepsTheLengthField()
    {
        var data = new byte[250];
        for (int i = 0; i < data.Length; i++) data[i] = (byte)i;
        var header = new TaggedPayload2(7, new UInt32Value2 { Value = 0x01020304 });
        var block = new Oblania.Types.DataBlock(header, EnumCodec.ContentType.kContentType_DmxShow, 3, 9, 250, data);
        byte[] bytes = new OpcodePacket(EnumCodec.OpcodeType.kOpcodeType_StoreContent, block).ToBytes();

        var packet = OpcodePacket.FromBytes(bytes);
        var decoded = packet.StoreContentPayload;

        // opcode, 6-byte tagged header, kind, three 16-bit values, then only 200 of the 250 data bytes
        Assert.Equal(EnumCodec.GetOpcodeLength(EnumCodec.OpcodeType.kOpcodeType_StoreContent) + 6
                     + EnumCodec.ContentTypeSize(block.Kind) + 6 + 200, bytes.Length);
        Assert.Equal(250, decoded.DataLength);
        Assert.Equal(EnumCodec.ContentType.kContentType_DmxShow, decoded.Kind);
        Assert.Equal(0x01020304u, decoded.Header.Payload.Value);
        Assert.Equal(199, decoded.Data[199]);
        Assert.Equal(bytes, packet.ToBytes());
    }

    [Fact]
    public void TruncatedReplyThrowsInsteadOfReadingPastTheEnd()
    {
        byte[] bytes = StatusReply(1).ToBytes();
        Array.Resize(ref bytes, bytes.Length - 1);

        Assert.Throws<IndexOutOfRangeException>(() => ResponseHeader.FromBytes(bytes));
    }

    [Fact]
    public void ReplyWithUnknownOpcodeKeepsIt()
    {
        byte[] bytes = StatusReply(1).ToBytes();
        int opcodeAt = 2 + new ExtendedAddress().SerialLength();
        bytes[opcodeAt] = 0x7F;
        bytes[opcodeAt + 1] = 0xFE;

        var reply = ResponseHeader.FromBytes(bytes);

        Assert.Equal(0x7FFE, (int)reply.Opcode);
        Assert.False(Enum.IsDefined(typeof(EnumCodec.OpcodeType), reply.Opcode));
        Assert.Equal(EnumCodec.OblaniaStatusCode.kStatus_NodeAlreadyProvisioned, reply.Status.oblaniaStatus);
    }
}

// EnumCodec is one class over many files: for every nested enum, each writer, reader and size
// function that takes it must agree on the width, or every later field of a message shifts.
public class EnumCodecWidthTests
{
    [Fact]
    public void EveryEnumsWritersReadersAndSizesAgree()
    {
        var statics = typeof(EnumCodec).GetMethods(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
        var faults = new System.Collections.Generic.List<string>();
        int checkedEnums = 0;
        foreach (Type e in typeof(EnumCodec).GetNestedTypes())
        {
            if (!e.IsEnum || Enum.GetValues(e).Length == 0) continue;
            object value = Enum.GetValues(e).GetValue(Enum.GetValues(e).Length - 1);
            var writers = Array.FindAll(statics, m => Params(m, typeof(byte[]), typeof(int), e));
            var readers = Array.FindAll(statics, m => Params(m, typeof(byte[]), typeof(int), e.MakeByRefType()));
            var sizes = Array.FindAll(statics, m => m.ReturnType == typeof(int) && Params(m, e));
            if (writers.Length == 0) continue;
            checkedEnums++;
            foreach (var w in writers)
            {
                var buffer = new byte[16];
                int written = (int)w.Invoke(null, new[] { buffer, 4, value }) - 4;
                foreach (var s in sizes)
                    if ((int)s.Invoke(null, new[] { value }) != written) faults.Add(w.Name + " vs " + s.Name);
                foreach (var r in readers)
                {
                    var args = new object[] { buffer, 4, null };
                    int read = (int)r.Invoke(null, args) - 4;
                    if (read != written || !value.Equals(args[2])) faults.Add(w.Name + " vs " + r.Name);
                }
            }
        }
        Assert.True(checkedEnums > 100);
        Assert.Empty(faults);
    }

    private static bool Params(System.Reflection.MethodInfo m, params Type[] types)
    {
        var ps = m.GetParameters();
        if (ps.Length != types.Length) return false;
        for (int i = 0; i < ps.Length; i++) if (ps[i].ParameterType != types[i]) return false;
        return true;
    }
}
