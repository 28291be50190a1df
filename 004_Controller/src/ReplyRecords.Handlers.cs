using System;

// The reply records whose fields the response handlers of FaceplateButtonHandler.cs ... callbacks.cs
// read, with the overloads their bases lacked. No file of the first commit declares their layout; each
// holds the fields its handlers read, typed as they read them, in 010's record form. A reply that
// carries a record 010 holds under another name carries that record (its layout matched field by
// field); a part whose own fields nobody reads carries its bytes as they stand (OpaquePayload).
/// <summary>
/// A faceplate storage read: the stored record (header kind and its chunk).
/// </summary>
public class FacePlateRead : IRecordSerializer
{
    private FaceplateStorageRecord _Header;

    public FaceplateStorageRecord Header { get { return _Header; } set { _Header = value; } }

    public FacePlateRead()
    {
        _Header = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _Header.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _Header.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _Header.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A faceplate storage reply: the stored record (header kind and its chunk).
/// </summary>
public class TFaceplateStorageResp : IRecordSerializer
{
    private FaceplateStorageRecord _chunk;

    public FaceplateStorageRecord chunk { get { return _chunk; } set { _chunk = value; } }

    public TFaceplateStorageResp()
    {
        _chunk = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _chunk.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _chunk.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _chunk.GetSize();
        return _cgen_length;
    }
}

/// <summary>
/// A faceplate storage header reply: the stored record (header kind and its chunk).
/// </summary>
public class mnpsnfkcfp : IRecordSerializer
{
    private FaceplateStorageRecord _rthamuvtbv;

    public FaceplateStorageRecord rthamuvtbv { get { return _rthamuvtbv; } set { _rthamuvtbv = value; } }

    public mnpsnfkcfp()
    {
        _rthamuvtbv = new FaceplateStorageRecord();
    }

    public int serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        _cgen_offset = _rthamuvtbv.Write(_cgen_dest, _cgen_offset);
        return _cgen_offset;
    }

    public int deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        _cgen_offset = _rthamuvtbv.Read(_cgen_src, _cgen_offset);
        return _cgen_offset;
    }

    public int serialLength()
    {
        int _cgen_length = 0;
        _cgen_length += _rthamuvtbv.GetSize();
        return _cgen_length;
    }
}

public partial class ResponseHandler
{
    internal virtual void HandleResponse(ResponseHeader header, TFaceplateStorageResp response)
    {
    }
}

namespace Oblania.Controller.Response
{
    public partial class GenericHandlerWithResponse
    {
        internal virtual void HandleResponse(MessageHeader header, FacePlateRead response)
        {
        }
    }
}

