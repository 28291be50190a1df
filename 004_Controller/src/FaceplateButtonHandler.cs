/*
 * Stores the faceplate storage record from a FacePlateRead reply and serves its button fields
 * through getters that read whichever of two chunk layouts the record holds. Only ButtonColorChunk
 * and BriefButtonConfigChunk records are accepted. Any other chunk is reported with error status
 * and leaves the earlier record in place. Each getter branches on headerChunk and returns a fixed
 * default when the chunk matches neither layout.
 */
using Oblania.Controller.Response;

  public class FaceplateButtonHandler : GenericHandlerWithResponse {
    /// <summary>
    /// Replaced only by accepted replies, so the getters always read the last record that had a
    /// known chunk type.
    /// </summary>
    private FaceplateStorageRecord _header = new FaceplateStorageRecord();

    internal override void HandleResponse(MessageHeader header, FacePlateRead response) {
        if (response.Header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk || response.Header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk) {
        _header = response.Header;
        MarkResponseReceived(GenericHandler.SuccessStatus);
      } else {
        // Rejected replies do not touch _header, so the getters keep answering from the previous
        // record.
        MarkResponseReceived(GenericHandler.ErrorStatus);
      }
    }

    /// <summary>
    /// Gives ButtonPress for colour records and buttonType for brief configs, or None when the
    /// chunk is neither.
    /// </summary>
    public ProtocolEnums.TKeypadButtonType GetButtonType()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ButtonColor.ButtonPress;
      }
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        return _header.BriefButtonConfig.buttonType;
      }
      return ProtocolEnums.TKeypadButtonType.None;
    }

    /// <summary>
    /// Gives LightState or state depending on the layout, and 0 for any other chunk.
    /// </summary>
    public byte GetButtonCode()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ButtonColor.LightState;
      }
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        return _header.BriefButtonConfig.state;
      }
      return 0;
    }

    /// <summary>
    /// Gives the capacitive sense map of whichever layout is stored, and 0 otherwise.
    /// </summary>
    public ushort GetButtonParam()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ButtonColor.iCapSenseMap;
      }
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        return _header.BriefButtonConfig.capSenseMap;
      }
      return 0;
    }

    /// <summary>
    /// Gives the button hold time from either layout (buttonHoldTime or buttonHoldTimeMS), and 0
    /// otherwise.
    /// </summary>
    public int GetLedIndex()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ButtonColor.buttonHoldTime;
      }
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        return _header.BriefButtonConfig.buttonHoldTimeMS;
      }
      return 0;
    }

    /// <summary>
    /// Colour records carry no lamp options, so they report ActiveAlways, as does an unknown chunk.
    /// </summary>
    public ProtocolEnums.SetLampStateOptions GetLampState()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return ProtocolEnums.SetLampStateOptions.ActiveAlways;
      }
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        // Only the low four bits hold the lamp option; for example 0x23 & 0x0F gives 3, which is
        // then cast to SetLampStateOptions.
        return (ProtocolEnums.SetLampStateOptions)(_header.BriefButtonConfig.settingsIndexActiveOptions & 0x0F);
      }
      return ProtocolEnums.SetLampStateOptions.ActiveAlways;
    }

    /// <summary>
    /// Non-colour records get a new one-element zero array rather than null.
    /// </summary>
    public ushort[] GetLedValues()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ButtonColor.arryLightState;
      }
      return new ushort[1];
    }

    /// <summary>
    /// Same fallback as GetLedValues: a one-element zero array unless the record is a colour chunk.
    /// </summary>
    public ushort[] GetRawValues()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ButtonColor.arryMqLightState;
      }
      return new ushort[1];
    }

    /// <summary>
    /// Only the brief layout has these multipliers; any other chunk gets a four-element zero array.
    /// </summary>
    public ushort[] GetStaticValues()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        return _header.BriefButtonConfig.pwmMultipliersForLighter_For_CCT;
      }
      return new ushort[4];
    }

    /// <summary>
    /// Both known layouts use the record's own ToString; any other chunk gives an empty string.
    /// </summary>
    public string GetDescription()
    {
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.ButtonColorChunk)
      {
        return _header.ToString();
      }
      if (_header.headerChunk == ProtocolEnums.TFaceplateStorageHeaderChunk.BriefButtonConfigChunk)
      {
        return _header.ToString();
      }
      return "";
    }

    public FaceplateButtonHandler() {
    }
  }
