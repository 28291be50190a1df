using System;
using System.Linq;

/// <summary>
/// The replies DeviceOperations reads (CommandResponse, AcMagnitudeResponse): nested here, they
/// are the ones its checks see, not 010's global records of those names.
/// DeviceController's GetGenericDiagnosticsInfo and GetSatelliteACMagnitude answer them.
/// </summary>
public partial class DeviceOperations
{
    /// <summary>
    /// A GetGenericDiagnosticInfo reply (010's GenericDiagnosticPayload: the kind, a length, the data).
    /// </summary>
    public class CommandResponse : DeviceResponse
    {
        /// <summary>The reply's data bytes (for fault-monitor data, the dimmer's fault code first).</summary>
        public GenericDiagnosticsData responseData
        {
            get
            {
                GenericDiagnosticPayload record = ReplyPacket != null ? ReplyPacket.Payload as GenericDiagnosticPayload : null;
                return record != null ? new GenericDiagnosticsData { informationType = record.Payload.Take(record.PayloadLength).ToArray() } : null;
            }
        }

        /// <summary>The value a generic query answers (its data's first four bytes, big-endian); none without them.</summary>
        public uint? ReturnedAddress
        {
            get
            {
                GenericDiagnosticPayload record = ReplyPacket != null ? ReplyPacket.Payload as GenericDiagnosticPayload : null;
                if (record == null || record.PayloadLength < 4)
                    return null;
                return (uint)(record.Payload[0] << 24 | record.Payload[1] << 16 | record.Payload[2] << 8 | record.Payload[3]);
            }
        }

        /// <summary>A lamp's line-sense data (kind 0, LsnsDetectData) read as fields: 010's LineSenseData.</summary>
        public LineSenseReport giaResponse
        {
            get
            {
                GenericDiagnosticPayload record = ReplyPacket != null ? ReplyPacket.Payload as GenericDiagnosticPayload : null;
                if (record == null)
                    return null;
                LineSenseData data = LineSenseData.FromBytes(record.Payload);
                return new LineSenseReport
                {
                    linearLineSense = data.RawValue,
                    lineSense = new LineSenseValues { thmstr = data.Thermistor, ctrlstr = data.Control, vmstr = data.Measured, hstr = data.Hysteresis },
                    linearBrownoutDetected = data.BrownoutDetected != 0
                };
            }
        }
    }

    public class GenericDiagnosticsData
    {
        public byte[] informationType;
    }

    /// <summary>The line-sense fields the lamp check reads (see CommandResponse.giaResponse).</summary>
    public class LineSenseReport
    {
        public ushort linearLineSense;
        public LineSenseValues lineSense;
        public bool linearBrownoutDetected;
    }

    public class LineSenseValues
    {
        public ushort thmstr;
        public byte ctrlstr;
        public ushort vmstr;
        public byte hstr;
    }

    /// <summary>
    /// A GetSatelliteACMagnitude reply: 010 decodes it as PowerStatusMessage, whose leading 32-bit
    /// value 010's AcMagnitudeResponse record (the same three fields) names the magnitude.
    /// </summary>
    public class AcMagnitudeResponse : DeviceResponse
    {
        public AcMagnitudeReading acMagnitudeStatus
        {
            get
            {
                PowerStatusMessage record = ReplyPacket != null ? ReplyPacket.Payload as PowerStatusMessage : null;
                return record != null ? new AcMagnitudeReading { acMagnitude = record.Timestamp, acMagStatus = record.AcMagnitude, brownoutStatus = record.Brownout } : null;
            }
        }
    }

    public class AcMagnitudeReading
    {
        public uint acMagnitude;
        public EnumCodec.AcMagnitudeStatus acMagStatus;
        public EnumCodec.BrownoutStatus brownoutStatus;
    }
}
