using System;
using Oblania.Controller.Response;

/// <summary>
/// Keeps a response only when it is of the expected type.
/// </summary>
public class TypedResponseHandler2 : GenericHandlerWithResponse
{
    /// <summary>
    /// The exact runtime type a response must have before it is stored; set once in the
    /// constructor.
    /// </summary>
    private Type type;
    /// <summary>
    /// Stays null until a matching response arrives, so every ResponseAsType getter returns null
    /// before then.
    /// </summary>
    private CommandBody value;

    /// <summary>
    /// Get the current value
    /// </summary>
    public CommandBody Response2 => value;

    /// <summary>
    /// Get the response as a CommonACPResponsePayload if it is that type
    /// </summary>
    public CommonACPResponsePayload ResponseAsType1
    {
        // Returns null when the stored response is of another type; the same holds for the getters
        // below.
        get { return this.value as CommonACPResponsePayload; }
    }

    public QueryFirmwareVersionClassicConsoleResponsePayload ResponseAsType2
    {
        get { return this.value as QueryFirmwareVersionClassicConsoleResponsePayload; }
    }

    public QueryFirmwareVersionResponsePayload ResponseAsType3
    {
        get { return this.value as QueryFirmwareVersionResponsePayload; }
    }

    public QueryScriptResponse ResponseAsType4
    {
        get { return this.value as QueryScriptResponse; }
    }

    public I2cReadReplyMessage ResponseAsType5
    {
        get { return this.value as I2cReadReplyMessage; }
    }

    public QueryTriggerSourceResponse ResponseAsType6
    {
        get { return this.value as QueryTriggerSourceResponse; }
    }

    public QueryI2cTriggerSourceResponse ResponseAsType7
    {
        get { return this.value as QueryI2cTriggerSourceResponse; }
    }

    public ExtendedResponsePayload ResponseAsType8
    {
        get { return this.value as ExtendedResponsePayload; }
    }

    /// <summary>
    /// Creates the object we are interested in
    /// </summary>
    /// <param name="type"> The class that contains the structure for this message</param>
    public TypedResponseHandler2(Type type)
    {
        this.type = type;
    }


    /// <summary>
    /// Handle ACP Packets
    /// </summary>
    /// <param name="header"> The header data parsed from the incoming message</param>
    /// <param name="response"> The incoming message converted to the correct format</param>
    internal override void HandleResponse(
        MessageHeader header, 
        CommonACPResponsePayload response
        )
    {
        // The match is on the exact runtime type, so a subclass of the requested type is ignored
        // and the handler keeps waiting.
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryFirmwareVersionClassicConsoleResponsePayload response
        )
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryFirmwareVersionResponsePayload response
        )
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryScriptResponse response)
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        I2cReadReplyMessage response)
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryTriggerSourceResponse response)
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        QueryI2cTriggerSourceResponse response)
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }

    internal override void HandleResponse(
        MessageHeader header,
        ExtendedResponsePayload response)
    {
        if (response.GetType() == this.type)
        {
            this.value = response;
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
    }
}

public class ValueResponseHandler3 : GenericHandlerWithResponse
{
    public QueryScriptListResponse Value { get; private set; }

    internal override void HandleResponse(
        MessageHeader header,
        QueryScriptListResponse response
        )
    {
        // Sets ResponseReceived directly and completes through SignalComplete rather than
        // MarkResponseReceived, so the first list response always succeeds without any check.
        this.ResponseReceived = true;
        this.Value = response;
        SignalComplete(GenericHandler.SuccessStatus);
    }
}

public class ByteSequenceCheckHandler : GenericHandlerWithResponse
{
    /// <summary>
    /// The bytes the received data is compared with.
    /// </summary>
    public readonly byte[] ExpectedBytes;
    private byte[] receivedBytes;

    /// <summary>
    /// Returns an array of bytes representing the received data.
    /// </summary>
    public byte[] ReceivedBytes
    {
        get { return receivedBytes; }
        private set { receivedBytes = value; }
    }

    /// <summary>
    /// Initialize with the bytes you'll be comparing the received data to.
    /// </summary>
    /// <param name="scriptBytes">A byte[] to compare the received data with.</param>
    public ByteSequenceCheckHandler(byte[] scriptBytes)
    {
        ExpectedBytes = scriptBytes;
    }

    /// <summary>
    /// After everything is received, see if the received bytes are the same as the expected ones.
    /// </summary>
    public bool IsMatch => System.Linq.Enumerable.SequenceEqual(ExpectedBytes, receivedBytes);

    internal override void HandleResponse(
        MessageHeader header,
        QueryScriptDataResponse response
        )
    {
        // Only the first length bytes are kept, so padding after them in data never takes part in
        // the comparison.
        receivedBytes = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(response.data, (int) response.length));

        //Validate the response is the same...
        if (System.Linq.Enumerable.SequenceEqual(ExpectedBytes, receivedBytes))
        {
            MarkResponseReceived(GenericHandler.SuccessStatus);
        }
        else
        {
            // A mismatch still completes the handler, but with ErrorStatus, so callers must check
            // the status and not just wait for completion.
            System.Console.WriteLine("ERROR: Sequences don't match! Got "+ System.String.Join(" ", receivedBytes) + "\n\nExpected "+System.String.Join(" ", ExpectedBytes));
            MarkResponseReceived(GenericHandler.ErrorStatus);
        }

        
    }
}

public class OpcodeResponseHandler : GenericHandlerWithResponse
{
    private ProtocolEnums.TPCALCommand opcodeExpected;
    private bool correctResponseReceived;
    private TPCALResponseHeader header;

    /// <summary>
    /// Get the header, make sure you have a response first
    /// </summary>
    public TPCALResponseHeader Response2 => header;

    public OpcodeResponseHandler(ProtocolEnums.TPCALCommand opcode)
    {
        opcodeExpected = opcode;
    }

    public void SetResponse(TPCALResponseHeader header)
    {
        this.header = header;
    }

    internal override void HandleResponse(
        MessageHeader header,
        TPCALResponseHeader response
        )
    {

        // A reply with the wrong opcode throws before the header is stored, so the handler is
        // never marked received for it.
        if (response.command != opcodeExpected)
        {
            throw new Microsoft.CSharp.RuntimeBinder.RuntimeBinderException(
                $"Expected opcode {opcodeExpected.ToString()}, received opcode {response.command.ToString()}");
        }

        this.header = response;
        MarkResponseReceived(GenericHandler.SuccessStatus);
        // This flag is set after MarkResponseReceived, so code woken by that call may still read
        // it as false.
        this.correctResponseReceived = true;
    }

    internal override void HandleResponse(
        MessageHeader data,
        Oblania.Generated.OblaniaStatusResponsePayload response
        )
    {
        //Dummy up a command
        header = new TPCALResponseHeader();

        // The device's status is passed on unchanged, so a failure status completes the handler as
        // a failure.
        MarkResponseReceived(response.status);
    }

}
