using System;
using System.Linq;

/// <summary>
/// Status-wrapped reply. The status and error record code always go on the wire, and the body
/// follows only on success.
/// </summary>
public class ModOperationResponse 
{
#region Member Variables 
    private MmeCodec.ModOpStatus status;
    private ushort errorRecordCode;
    private ModOperationMessage body = new ModOperationMessage();
    /// <summary>
    /// statusCode is never serialized, deserialized or printed. It exists only in memory.
    /// </summary>
    private int statusCode;
#endregion
#region Public Properties 

    public MmeCodec.ModOpStatus Status
    {
        get { return this.status; }
        set { this.status = value; }
    }

    public ushort ErrorRecordCode
    {
        get { return this.errorRecordCode; }
        set { this.errorRecordCode = value; }
    }

    public ModOperationMessage Body
    {
        get { return this.body; }
        set { this.body = value; }
    }

    public int StatusCode
    {
        get { return this.statusCode; }
        set { this.statusCode = value; }
    }
#endregion
#region Constructors 

    public ModOperationResponse()
    {
    }

    public ModOperationResponse(MmeCodec.ModOpStatus status, ushort errorRecordCode, ModOperationMessage body) : this()
    {
        this.status = status;
        this.errorRecordCode = errorRecordCode;
        this.body = body;
    }

    /// <summary>
    /// This overload leaves body at its default. If the status is Success, that default body is
    /// what gets encoded.
    /// </summary>
    public ModOperationResponse(MmeCodec.ModOpStatus status, ushort errorRecordCode, int statusCode) : this()
    {
        this.status = status;
        this.errorRecordCode = errorRecordCode;
        this.statusCode = statusCode;
    }
#endregion
#region Serialization/Deserialization 

    /// <summary>
    /// Serialize this instance into an array of bytes. 
    /// </summary>
    /// <returns>Byte array containing the serialized instance data.</returns>
    public byte[] Serialize()
    {
        byte[] buffer = new byte[this.GetSerializedSize()];
        this.SerializeTo(buffer, 0);
        return buffer;
    }

    /// <summary>
    /// Serialize this instance’s data into the provided byte array. 
    /// </summary>
    /// <param name="buffer">A reference to the array to serialize this instance’s data into. </param>
    /// <param name="offset">Byte position in the provided array to start writing this instance’s data at.</param>
    /// <returns>The position in the array after the written data.</returns> 
    public int SerializeTo(byte[] buffer, int offset)
    {
        offset = MmeCodec.WriteModOpStatus(buffer, offset, this.Status);
        offset = PrimitiveCodec.WriteUInt16LittleEndian(buffer, offset, this.ErrorRecordCode);

        // Any status other than Success ends the message after the error record code, so a failure
        // reply is just the status width plus 2 bytes.
        switch (this.Status)
        {
            case MmeCodec.ModOpStatus.kModOpStatus_Success:
                offset = this.Body.SerializeTo(buffer, offset);
                break;
        }

        return offset;
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModOperationResponse"/> from.</param>
    /// <returns>Instance of <see cref="ModOperationResponse"/> initialized with the given byte array.</returns>
    public static ModOperationResponse Deserialize(byte[] buffer)
    {
        return ModOperationResponse.DeserializeAt(buffer, 0);
    }

    /// <summary>
    /// Deserialize an instance from a given series of bytes. 
    /// </summary>
    /// <param name="buffer">Byte array to deserialize an instance of <see cref="ModOperationResponse"/> from.</param>
    /// <param name="index">Current index (zero-based) into the provided byte array being read.</param>
    /// <returns>Instance of <see cref="ModOperationResponse"/> initialized with the given byte array and at the specified index position.</returns>
    public static ModOperationResponse DeserializeAt(byte[] buffer, int index)
    {
        ModOperationResponse instance = new ModOperationResponse();
        instance.DeserializeFrom(buffer, index);
        return instance;
    }

    /// <summary>
    /// Deserialize the specified byte array into this instance. 
    /// </summary>
    /// <param name="buffer">Byte array to read from.</param>
    /// <param name="index">Index (zero-based) into the byte array to begin reading from.</param>
    /// <returns>The position in the array after the data read.</returns>
    public int DeserializeFrom(byte[] buffer, int index)
    {
        index = MmeCodec.ReadModOpStatus(buffer, index, out this.status);
        index = PrimitiveCodec.ReadUInt16LittleEndian(buffer, index, out this.errorRecordCode);

        // The body is decoded only on success. On failure, Body keeps its previous contents, so
        // callers should check Status before reading it.
        switch (this.Status)
        {
            case MmeCodec.ModOpStatus.kModOpStatus_Success:
                index = this.Body.DeserializeFrom(buffer, index);
                break;
        }

        return index;
    }

    /// <summary>
    /// Calculate the amount of bytes that would be produced by the serialization method (Serialize). 
    /// </summary>
    /// <returns>Number of bytes that would be written by the serialize method.</returns>
    public int GetSerializedSize()
    {
        int size = 0;
        size += MmeCodec.GetModOpStatusLength(this.Status);
        size += 2; // errorRecordCode

        // The same condition as the encode path. The body size counts only for Success, which
        // keeps the buffer exact.
        switch (this.Status)
        {
            case MmeCodec.ModOpStatus.kModOpStatus_Success:
                size += this.Body.GetSerializedSize();
                break;
        }

        return size;
    }
#endregion
#region Object Overrides 

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the current <see cref="ModOperationResponse"/>.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="ModOperationResponse"/>.</returns>
    public override string ToString()
    {
        string r = "{";
        r += "mstatus: "; r += this.Status.ToString(); r += ", ";
        r += "err_rec_code: "; r += "0x" + ErrorRecordCode.ToString("x4"); r += ", ";
        // The body is printed only on success, matching what is on the wire.
        switch (this.Status)
        {
            case MmeCodec.ModOpStatus.kModOpStatus_Success:
                r += "body: "; r += this.Body.ToString();
                break;
        }
        r += "}\n";
        return r;
    }
#endregion

}
