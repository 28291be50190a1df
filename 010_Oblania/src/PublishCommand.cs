/*
 * Pairs a set of publish options with a data payload and encodes them as the options value
 * followed by the payload's own encoding. Each method returns the offset just past its bytes, so
 * the command can sit inside a larger buffer, as MessageBundle does with its list of messages.
 */
using System;

public class PublishCommand : SerializableBase
{
    #region Fields
    private EnumCodec.EPublishCmdOptions _options;
    private DataPayload2 _message;
    #endregion

    #region Properties

    public EnumCodec.EPublishCmdOptions Options {
        get { return _options; }
        set { _options = value; }
    }

    public DataPayload2 Message {
        get { return _message; }
        set { _message = value; }
    }
    #endregion

    public PublishCommand()
    {
        // The payload object is created up front because deserialize reads into the existing
        // Message rather than replacing it.
        _message = new DataPayload2();
    }
    // all-args constructor
    public PublishCommand(EnumCodec.EPublishCmdOptions options, DataPayload2 message)
    {
        this._options = options;
        this._message = message;
    }

    public byte[] ToBytes()
    {
        byte[] ___dest = new byte[serialLength()];
        this.serialize(___dest, 0);
        return ___dest;
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {

        _cgen_offset = EnumCodec.WriteEPublishCmdOptions(_cgen_dest, _cgen_offset, this.Options);
        _cgen_offset = this.Message.Serialize(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public static PublishCommand FromBytes(byte[] _cgen_src)
    {
        return PublishCommand.FromBytesAt(_cgen_src, 0);
    }

    public static PublishCommand FromBytesAt(byte[] _cgen_src, int _cgen_offset)
    {
        PublishCommand result = new PublishCommand();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = EnumCodec.ReadEPublishCmdOptions(_cgen_src, _cgen_offset, out _options);
        // The payload starts right where the options value ended, so its offset depends on the
        // options codec returning the true end position.
        _cgen_offset = this.Message.Deserialize(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int ___length = 0;
        // Both sizes are computed from the current field values, matching the two writes in
        // serialize one for one.
        ___length += EnumCodec.EPublishCmdOptionsSize(this.Options);
        ___length += this.Message.SerialLength();

        return ___length;
    }

    override public string ToString()
    {
        String ___result = "{";
        ___result += "options: ";
        ___result += this.Options.ToString();
        ___result += ", ";
        ___result += "message: ";
        ___result += this.Message.ToString();
        ___result += "}\n";
        return ___result;
    }
}
/* EOF */
