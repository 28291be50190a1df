/// <summary>
/// The T* reply records that handlers on ResponseHandler take and keep as
/// they come (GetFadeDataResponseHandler, GetFadeResponseHandler, ObjectResponse2, PayloadHandler,
/// OblaniaTSE2VersionResponsePacket, the Qos*ResponseHandlers, StartFpMqttStackWithParamsResponseHandler).
/// None of those handlers reads a field of theirs, so, like the records of
/// ResponsePayloads.cs, each carries its bytes as they stand. 010's OpcodePacket yields none of them.
/// </summary>
public class TCTemperature : OpaquePayload { }
public class TFade1D : OpaquePayload { }
public class TFadeData : OpaquePayload { }
public class TKETRAPacketQosBufferLevelResp : OpaquePayload { }
public class TKETRAPacketQosStatusResp : OpaquePayload { }
public class TKETRAPacketQosUdpSettingsResp : OpaquePayload { }
public class TResumeData : OpaquePayload { }
public class TSE2Version : OpaquePayload { }
public class TStartFpMqttStackWithParamsResponse : OpaquePayload { }

/// <summary>
/// ResponseHandler's overloads for those records: like those of ResponseHandler.N.cs, a record of
/// that kind is ignored unless a handler overrides its overload.
/// </summary>
public partial class ResponseHandler
{
    internal virtual void HandleResponse(ResponseHeader header, TCTemperature response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TFade1D response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TFadeData response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TKETRAPacketQosBufferLevelResp response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TKETRAPacketQosStatusResp response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TKETRAPacketQosUdpSettingsResp response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TResumeData response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TSE2Version response)
    {
    }

    internal virtual void HandleResponse(ResponseHeader header, TStartFpMqttStackWithParamsResponse response)
    {
    }
}
