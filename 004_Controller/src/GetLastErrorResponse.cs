/*
 * Copies the fields of a DescriptorResponse into settable properties and reports SuccessStatus.
 * The flag becomes a bool, and the text bytes are decoded as UTF-8. Each property is backed by a
 * differently named field; for example, Index reads and writes _errorCode.
 */
using System.Text;

public class GetLastErrorResponse : ResponseHandler {

    private bool _returnInError;
    private string _messageInError;
    private ushort _errorCode;
    private uint _sourceId;
    private uint _channelId;

    public bool HasData {
        get { return _returnInError; }
        set { _returnInError = value; }
    }

    public string DescriptorText {
        get { return _messageInError; }
        set { _messageInError = value; }
    }

    public ushort Index {
        get { return _errorCode; }
        set { _errorCode = value; }
    }

    public uint Offset {
        get { return _sourceId; }
        set { _sourceId = value; }
    }

    public uint Length {
        get { return _channelId; }
        set { _channelId = value; }
    }

    internal override void HandleResponse(ResponseHeader data, DescriptorResponse response) {
        // Any nonzero Flag counts as true, so 1 and 255 both give HasData = true.
        HasData = (response.Flag != 0);
        // Only the first TextLength bytes are decoded, so for TextLength 5 bytes 0 through 4
        // become the string. If TextLength exceeds the TextBytes length, or is negative after the
        // int cast, Encoding.GetString throws before UpdateStatus runs.
        DescriptorText = Encoding.UTF8.GetString(response.TextBytes, 0, (int)response.TextLength);
        Index = response.Index;
        Offset = response.Offset;
        Length = response.Length;
        UpdateStatus(SuccessStatus);
    }
}
