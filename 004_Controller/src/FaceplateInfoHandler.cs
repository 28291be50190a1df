/*
 * Receives a faceplate storage response and keeps its chunk only when the storage type is a file
 * name or an MQTT topic. Any other type cancels the request and leaves the earlier record in
 * place. Every getter then branches on the stored type and reads the matching sub-record,
 * fileStorage or mqttStorage, so the getters reflect whichever chunk was last accepted. When
 * neither type matches, each getter returns its own fallback value.
 */
using System.Text;
using System.Diagnostics.Contracts;
using Oblania.Generated;

public class FaceplateInfoHandler : ResponseHandler
{
    /// <summary>
    /// Starts as a new record so the getters can read its type before any response arrives; each
    /// accepted chunk replaces it whole.
    /// </summary>
    private FaceplateStorageRecord faceplateStorage;
    
    public FaceplateInfoHandler() : base()
    {
        faceplateStorage = new FaceplateStorageRecord();
    }

    internal override void HandleResponse(ResponseHeader header, TFaceplateStorageResp response)
    {
        // Only these two storage kinds have sub-records that the getters know how to read.
        if ((response.chunk.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME) ||
            (response.chunk.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC))
        {
            this.faceplateStorage = response.chunk;
            
            this.UpdateStatus(SuccessStatus);
        }
        else
        {
            // An unknown storage type cancels the request rather than failing, and
            // faceplateStorage keeps its previous value.
            this.UpdateStatus(CancelledStatus);
        }
    }

    /// <summary>
    /// Gets the file name or MQTT topic of the currently loaded faceplate.
    /// If there is no faceplate, this will contain an empty string
    /// </summary>
    /// <returns>The loaded faceplate's file name or topic.</returns>
    public string GetFaceplateFileName()
    {
        if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME) { 
            // Decodes the whole byte array with Encoding.Default as it stands, so any padding
            // bytes in it stay in the returned string.
            return Encoding.Default.GetString(this.faceplateStorage.fileStorage.fileName);
        }
        else if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return Encoding.Default.GetString(this.faceplateStorage.mqttStorage.mqttTopic);
        }
        return "";
    }
    
    /// <summary>
    /// Returns the kind byte from whichever sub-record matches the stored type, or 0 when neither
    /// does.
    /// </summary>
    public byte GetFaceplateByte()
    {
        if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.fileStorage.kind;
        }
        else if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return faceplateStorage.mqttStorage.kind;
        }
        return 0;
    }
    
    /// <summary>
    /// Returns the matching sub-record's version array, or a new array of four zeros when the type
    /// is neither known kind.
    /// </summary>
    public ushort[] GetFaceplateWords()
    {
        if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.fileStorage.version;
        }
        else if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return faceplateStorage.mqttStorage.version;
        }
        return new ushort[4];
    }

    /// <summary>
    /// File-name storage answers from its allowList byte, MQTT storage from the MESH bit in
    /// faceplateOptions.
    /// </summary>
    public bool IsOptionOneSet()
    {
        if (faceplateStorage.faceplateStorageType ==
             ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.fileStorage.allowList > 0;
        }

        // Any type other than MQTT that reaches this point yields true, so an unrecognised storage
        // type reports the option as set; for MQTT the MESH bit must be set.
        return (faceplateStorage.faceplateStorageType !=
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC) ||
            (((int)faceplateStorage.mqttStorage.faceplateOptions & (int)ProtocolEnums.TFaceplateOptions.FACEPLATE_OPTION_MESH) > 0);
    }

    /// <summary>
    /// Has the same shape as IsOptionOneSet, reading allowArl for file storage and the BRIDGE bit
    /// for MQTT.
    /// </summary>
    public bool IsOptionTwoSet()
    {
        if (faceplateStorage.faceplateStorageType ==
            ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.fileStorage.allowArl > 0;
        }

        // As in IsOptionOneSet, any non-MQTT type that gets here yields true.
        return (faceplateStorage.faceplateStorageType !=
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC) ||
            (((int)faceplateStorage.mqttStorage.faceplateOptions & (int)ProtocolEnums.TFaceplateOptions.FACEPLATE_OPTION_BRIDGE) > 0);
    }

    /// <summary>
    /// Unlike the two option checks above, an unrecognised storage type yields false here.
    /// </summary>
    public bool GetIsAllowFaceplateIr()
    {
        if (faceplateStorage.faceplateStorageType ==
            ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.fileStorage.allowIr > 0;
        }
        else if (faceplateStorage.faceplateStorageType ==
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return ((int)faceplateStorage.mqttStorage.faceplateOptions & (int)ProtocolEnums.TFaceplateOptions.FACEPLATE_OPTION_IR) > 0;
        }

        return false;
    }

    public bool GetIsAllowFaceplateData()
    {
        if (faceplateStorage.faceplateStorageType ==
            ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.fileStorage.allowData > 0;
        }
        else if (faceplateStorage.faceplateStorageType ==
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return ((int)faceplateStorage.mqttStorage.faceplateOptions & (int)ProtocolEnums.TFaceplateOptions.FACEPLATE_OPTION_DATA) > 0;
        }

        return false;
    }

    /// <summary>
    /// Only the MQTT case reads the OVERRIDE_KEY bit; file-name storage and every other type return
    /// true.
    /// </summary>
    public bool GetIsOverrideProvidedKey()
    {
        return (faceplateStorage.faceplateStorageType !=
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC) ||
            (((int)faceplateStorage.mqttStorage.faceplateOptions &
               (int)ProtocolEnums.TFaceplateOptions.
                   FACEPLATE_OPTION_OVERRIDE_KEY) > 0);
    }

    /// <summary>
    /// Has the opposite default to GetIsOverrideProvidedKey: true only for MQTT storage with the
    /// OVERRIDE_IP bit set, and false for everything else.
    /// </summary>
    public bool IsOptionSixSet()
    {
        return (faceplateStorage.faceplateStorageType ==
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC) &&
            (((int)faceplateStorage.mqttStorage.faceplateOptions &
               (int)ProtocolEnums.TFaceplateOptions.
                   FACEPLATE_OPTION_OVERRIDE_IP) > 0);
    }

    /// <summary>
    /// Returns the faceplate options configured for this lighter. Note that if the lighter is not
    /// storing the faceplate at an MQTT address it will always return FACEPLATE_OPTION_NONE
    /// (Only MQTT faceplates can be configured with options)
    /// </summary>
    /// <returns>The faceplate options.</returns>
    public ProtocolEnums.TFaceplateOptions GetFaceplateOptions()
    {
        if (faceplateStorage.faceplateStorageType ==
            ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return faceplateStorage.mqttStorage.faceplateOptions;
        }

        return ProtocolEnums.TFaceplateOptions.FACEPLATE_OPTION_NONE;
    }
    
    /// <summary>
    /// Returns a string representation of the faceplate storage
    /// </summary>
    /// <returns>The storage string.</returns>
    public string GetHeaderText()
    {
        // Both known types give the same result, the record's own ToString; any other type gives
        // an empty string.
        if (faceplateStorage.faceplateStorageType ==
            ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_FILE_NAME)
        {
            return faceplateStorage.ToString();
        }
        else if (faceplateStorage.faceplateStorageType ==
                 ProtocolEnums.TFaceplateStorageHeaderChunk.FACEPLATE_STORAGE_MQTT_TOPIC)
        {
            return faceplateStorage.ToString();
        }

        return "";
    }
}
