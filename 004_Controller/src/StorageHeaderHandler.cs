/*
 * Accepts a faceplate storage reply only when its header is global-latching or
 * momentary-combination; it stores that record and reports success. Any other header cancels and
 * keeps the previously stored record. The getters read button fields from whichever layout the
 * stored header selects: AsButtonV1 for global-latching and AsButton for momentary-combination.
 * Otherwise they return zeros or a default. The constructor stores a new record, so getters can be
 * called before any reply.
 */
using static Oblania.Types.GeneratedRecords;

/// <summary>
/// Handles faceplate storage header responses
/// </summary>
public class StorageHeaderHandler : ResponseHandler
{
    public StorageHeaderHandler()
    {
        faceplateChunk = new FaceplateStorageRecord();
    }

    internal override void HandleResponse(ResponseHeader header, FaceplateStorageHeaderReply response)
    {
        if (response.Record.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING
            ||
            response.Record.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
        {
            faceplateChunk = response.Record;
            UpdateStatus(DeviceReplyHandler.SuccessStatus);
        }
        else
        {
            // The stored record is left unchanged, so getters keep reporting the last accepted
            // reply.
            UpdateStatus(DeviceReplyHandler.CancelledStatus);
        }
    }

    FaceplateStorageRecord faceplateChunk;
    /// <summary>
    /// Its fallback of 0 converts implicitly to the enum, giving the enum's zero value.
    /// </summary>
    public ProtocolEnums.TKeypadButtonType GetKeyType()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.AsButtonV1.ButtonType;
        else if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return faceplateChunk.AsButton.ButtonType;
        else
            return 0;
    }
    public byte GetKeyCode()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.AsButtonV1.ButtonNumber;
        else if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return faceplateChunk.AsButton.ButtonNumber;
        else
            return 0;
    }
    /// <summary>
    /// Returns the selected layout's ButtonId field.
    /// </summary>
    public ushort GetKeyFlags()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.AsButtonV1.ButtonId;
        else if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return faceplateChunk.AsButton.ButtonId;
        else
            return 0;
    }
    /// <summary>
    /// The layout's Brightness is widened to int; 0 is returned for any other header.
    /// </summary>
    public int GetKeyValue()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.AsButtonV1.Brightness;
        else if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return faceplateChunk.AsButton.Brightness;
        else
            return 0;
    }
    /// <summary>
    /// Unlike the other getters, every case other than momentary-combination returns
    /// ALL_CHANNELS_ON. A momentary-combination record keeps only the low four bits, so 0x1B
    /// becomes 0x0B.
    /// </summary>
    public ProtocolEnums.SetLampStateOptions GetLampState()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return ProtocolEnums.SetLampStateOptions.ALL_CHANNELS_ON;
        else if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return (ProtocolEnums.SetLampStateOptions)(faceplateChunk.AsButton.OffOptionsInverse & 0xf); // Filtering out background toggle bit
        else
            return ProtocolEnums.SetLampStateOptions.ALL_CHANNELS_ON;
    }
    /// <summary>
    /// Only the global-latching layout supplies Sync; otherwise each call returns a new one-element
    /// array holding 0.
    /// </summary>
    public ushort[] GetLedValues()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.AsButtonV1.Sync;
        else
            return new ushort[1];
    }
    /// <summary>
    /// As with GetLedValues, only the global-latching layout supplies Exclusive; otherwise the
    /// result is a new one-element array of 0.
    /// </summary>
    public ushort[] GetLedPatterns()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.AsButtonV1.Exclusive;
        else
            return new ushort[1];
    }
    /// <summary>
    /// Here only the momentary-combination layout supplies values; any other header gets a new
    /// array of four zeros.
    /// </summary>
    public ushort[] GetLedBrightness()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return faceplateChunk.AsButton.MasterGroup;
        else
            return new ushort[4];
    }
    /// <summary>
    /// Both accepted layouts describe themselves through the record's own ToString, and any other
    /// header gives an empty string.
    /// </summary>
    public string GetDescription()
    {
        if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_GLOBAL_LATCHING)
            return faceplateChunk.ToString();
        else if (faceplateChunk.Header == ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_HEADER_MOMENTARY_COMBINATION)
            return faceplateChunk.ToString();
        else
            return "";
    }
}
