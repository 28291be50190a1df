// The peripheral-state and calibration-stage replies are 010's records that OpcodePacket yields for
// GetLinearPeripheralStateResponse (PeripheralReport: the peripheral State) and GetLinearCalStageResponse
// (CalStageReport: the calibration Stage), the fields PeripheralStateHandler and CalibrationHandler read.
global using PeripheralStateResponse = PeripheralReport;
global using CalibrationResponse = CalStageReport;

/// <summary>
/// The reply payloads that ResponseHandler's typed HandleResponse overloads (ResponseHandler.cs and
/// ResponseHandler.<payload>.cs) take. Nothing reads a field of theirs, so, like 010's OpaquePayload records, each
/// carries its bytes as they stand. ResponseHandler picks the overload by the payload's runtime type.
/// </summary>
public class BlockData : OpaquePayload { }
public class BlockData2 : OpaquePayload { }
public class CalibrationData : OpaquePayload { }
public class ColorPrimaries : OpaquePayload { }
public class ConfigData : OpaquePayload { }
public class ConfigurationData : OpaquePayload { }
public class ContextData : OpaquePayload { }
public class ContextInfo : OpaquePayload { }
public class CounterData : OpaquePayload { }
public class DataBlockResponse : OpaquePayload { }
public class DefaultFieldPayload : OpaquePayload { }
public class DefaultMessageContent : OpaquePayload { }
public class DescriptorData2 : OpaquePayload { }
public class DescriptorResponseData : OpaquePayload { }
public class DescriptorValue : OpaquePayload { }
public class DetailData : OpaquePayload { }
public class DetailResponse2 : OpaquePayload { }
public class DetailsPayload : OpaquePayload { }
public class DeviceInfoData : OpaquePayload { }
public partial class DeviceInfoResponse : OpaquePayload { }
public class EntryData : OpaquePayload { }
public class ErrorData : OpaquePayload { }
public class ErrorData2 : OpaquePayload { }
public class FaceplateState : OpaquePayload { }
public class FragmentResponse2 : OpaquePayload { }
public class GuidResponse : OpaquePayload { }
public class KeyChallenge : OpaquePayload { }
public class LimitsData : OpaquePayload { }
public class LinkLayer : OpaquePayload { }
public class MetadataData : OpaquePayload { }
public class ModeData : OpaquePayload { }
public class ModeData2 : OpaquePayload { }
public class ModelData : OpaquePayload { }
public class NotifyResponse : OpaquePayload { }
public class OptionData : OpaquePayload { }
public class OptionsData : OpaquePayload { }
public class PayloadData : OpaquePayload { }
public class PayloadResponse2 : OpaquePayload { }
public class ProfileData2 : OpaquePayload { }
public class RangeData : OpaquePayload { }
public class RawData : OpaquePayload { }
public class ReadingPayload : OpaquePayload { }
public class RecordData : OpaquePayload { }
public class RecordData2 : OpaquePayload { }
public class RecordPayload : OpaquePayload { }
public class ResponsePacket : OpaquePayload { }
public class ResponsePayload : OpaquePayload { }
public class ResultData : OpaquePayload { }
public class ResultPayload : OpaquePayload { }
public class SampleData : OpaquePayload { }
public class ScheduleData : OpaquePayload { }
public class SecurePayload : OpaquePayload { }
public class ShortIdResponse : OpaquePayload { }
public class ShortResponse2 : OpaquePayload { }
public class SignatureData : OpaquePayload { }
public class StatusData : OpaquePayload { }
public class StatusData2 : OpaquePayload { }
public class StatusReport2 : OpaquePayload { }
public class SummaryData : OpaquePayload { }
public class TargetReply : OpaquePayload { }
public class TargetResponse : OpaquePayload { }
public partial class TextResponse : OpaquePayload
{
    public TextResponse() { }
    public TextResponse(byte[] bytes) { Data = bytes; }
    public byte[] Bytes { get { return Data; } set { Data = value; } }
}
public class ThresholdData : OpaquePayload { }
public class ValueResponse : OpaquePayload { }
public class WrappedDeviceResponse : OpaquePayload { }
public class WrappedTargetResponse : OpaquePayload { }
public class mnpsnfkbuz : OpaquePayload { }
public class mnpsnfkbvj : OpaquePayload { }
public class mnpsnfkbvk : OpaquePayload { }
public class FaceplateReply : OpaquePayload { }
public class mnpsnfkbwx : OpaquePayload { }
public class mnpsnfkbwz : OpaquePayload { }
public class mnpsnfkbxb : OpaquePayload { }
public class mnpsnfkbxi : OpaquePayload { }
public class mnpsnfkbxm : OpaquePayload { }
public class mnpsnfkbxo : OpaquePayload { }
public class mnpsnfkbxq : OpaquePayload { }
public class mnpsnfkbxs : OpaquePayload { }
public class mnpsnfkbxu : OpaquePayload { }
public class mnpsnfkbxw : OpaquePayload { }
public class mnpsnfkbxx : OpaquePayload { }
public class mnpsnfkbxy : OpaquePayload { }
public class mnpsnfkbxz : OpaquePayload { }
public class mnpsnfkbya : OpaquePayload { }
public class mnpsnfkbyk : OpaquePayload { }
public class mnpsnfkbyn : OpaquePayload { }
public class mnpsnfkbyo : OpaquePayload { }
public class mnpsnfkbyp : OpaquePayload { }
public class mnpsnfkbyq : OpaquePayload { }
public class mnpsnfkbyu : OpaquePayload { }
public class mnpsnfkbza : OpaquePayload { }
public class mnpsnfkbzi : OpaquePayload { }
public class mnpsnfkbzn : OpaquePayload { }
public class ProfileReply : OpaquePayload { }
public class ProductVersionReply : OpaquePayload { }
public class mnpsnfkcaw : OpaquePayload { }
public class DetailsReply : OpaquePayload { }
public class ProductDetailsReply : OpaquePayload { }
public class mnpsnfkcca : OpaquePayload { }
public class mnpsnfkccb : OpaquePayload { }
public class mnpsnfkccc : OpaquePayload { }
public class mnpsnfkccd : OpaquePayload { }
public class mnpsnfkcce : OpaquePayload { }
public class mnpsnfkccl : OpaquePayload { }
public class mnpsnfkccn : OpaquePayload { }
public class mnpsnfkccp : OpaquePayload { }
public class mnpsnfkccq : OpaquePayload { }
public class mnpsnfkccy : OpaquePayload { }
public class mnpsnfkcen : OpaquePayload { }
public class mnpsnfkceu : OpaquePayload { }
public class mnpsnfkcfl : OpaquePayload { }
public class mnpsnfkcfn : OpaquePayload { }
public class mnpsnfkcfq : OpaquePayload { }
public class mnpsnfkcfs : OpaquePayload { }
public class mnpsnfkcft : OpaquePayload { }
public class mnpsnfkchb : OpaquePayload { }
public class mnpsnfkchh : OpaquePayload { }
public class InfoReply : OpaquePayload { }
public class ParameterReply : OpaquePayload { }
public class mnpsnfkchp : OpaquePayload { }
public class mnpsnfkchq : OpaquePayload { }
public class mnpsnfkchr : OpaquePayload { }
public class mnpsnfkchu : OpaquePayload { }
public class SettingsReply : OpaquePayload { }
public class DeviceStatusPayload : OpaquePayload { }
public class ConfigReply : OpaquePayload { }
public class mnpsnfkcim : OpaquePayload { }
public class mnpsnfkcin : OpaquePayload { }
public class mnpsnfkciv : OpaquePayload { }
public class mnpsnfkcja : OpaquePayload { }
public class mnpsnfkckb : OpaquePayload { }
public class mnpsnfkckn : OpaquePayload { }
public class mnpsnfkcvi : OpaquePayload { }
public class mnpsnfkcvj : OpaquePayload { }
public class mnpsnfkcvm : OpaquePayload { }
public class mnpsnfkcvr : OpaquePayload { }
public class mnpsnfkcvu : OpaquePayload { }
public class mnpsnfkcvz : OpaquePayload { }
public class mnpsnfkcwb : OpaquePayload { }
public class mnpsnfkcwc : OpaquePayload { }
public class mnpsnfkcwe : OpaquePayload { }
public class mnpsnfkcwi : OpaquePayload { }
public class mnpsnfkcwj : OpaquePayload { }
public class mnpsnfkcwk : OpaquePayload { }
public class mnpsnfkcwm : OpaquePayload { }
public class mnpsnfkcwo : OpaquePayload { }
public class mnpsnfkcwq : OpaquePayload { }
public class mnpsnfkcwr : OpaquePayload { }
public class mnpsnfkcwt : OpaquePayload { }
public class mnpsnfkcwv : OpaquePayload { }
public class mnpsnfkcwy : OpaquePayload { }
public class mnpsnfkcxe : OpaquePayload { }
public class mnpsnfkcxj : OpaquePayload { }
public class mnpsnfkcxk : OpaquePayload { }
public class mnpsnfkcxl : OpaquePayload { }
public class TargetSizeReply : OpaquePayload { }
public class mnpsnfkcxz : OpaquePayload { }
public class mnpsnfkczj : OpaquePayload { }
public class mnpsnfkczn : OpaquePayload { }
