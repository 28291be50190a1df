using System;

/// <summary>
/// A lamp's line-sense reading, the data of a generic diagnostic of kind LsnsDetectData (008's
/// DeviceOperations reads it in its brownout check): the linear's raw line-sense value, then the
/// thermistor, control, measured-voltage and hysteresis values, then the brownout flag (nonzero when
/// the linear detected a brownout).
/// </summary>
public class LineSenseData : IRecordSerializer
{
   private UInt16 rawValue_;
   private UInt16 thermistor_;
   private byte control_;
   private UInt16 measured_;
   private byte hysteresis_;
   private byte brownoutDetected_;
   public UInt16 RawValue { get { return this.rawValue_; } set { this.rawValue_ = value; } }
   public UInt16 Thermistor { get { return this.thermistor_; } set { this.thermistor_ = value; } }
   public byte Control { get { return this.control_; } set { this.control_ = value; } }
   public UInt16 Measured { get { return this.measured_; } set { this.measured_ = value; } }
   public byte Hysteresis { get { return this.hysteresis_; } set { this.hysteresis_ = value; } }
   public byte BrownoutDetected { get { return this.brownoutDetected_; } set { this.brownoutDetected_ = value; } }
   public LineSenseData()
   {
   }
   public LineSenseData(UInt16 rawValue, UInt16 thermistor, byte control, UInt16 measured, byte hysteresis, byte brownoutDetected)
   {
      this.rawValue_ = rawValue;
      this.thermistor_ = thermistor;
      this.control_ = control;
      this.measured_ = measured;
      this.hysteresis_ = hysteresis;
      this.brownoutDetected_ = brownoutDetected;
   }
   public byte[] ToBytes()
   {
      byte[] dest = new byte[serialLength()];
      serialize(dest, 0);
      return dest;
   }

   public int serialize(byte[] _cgen_dest, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, RawValue);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Thermistor);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Control);
      _cgen_offset = BigEndianCodec.WriteUInt16(_cgen_dest, _cgen_offset, Measured);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, Hysteresis);
      _cgen_offset = BigEndianCodec.WriteByte(_cgen_dest, _cgen_offset, BrownoutDetected);
      return _cgen_offset;
   }
   public static LineSenseData FromBytes(byte[] src)
   {
      return FromBytes(src, 0);
   }
   public static LineSenseData FromBytes(byte[] src, int src_offset)
   {
      var item = new LineSenseData();
      item.deserialize(src, src_offset);
      return item;
   }

   public int deserialize(byte[] _cgen_src, int _cgen_offset)
   {
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out rawValue_);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out thermistor_);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out control_);
      _cgen_offset = BigEndianCodec.ReadUInt16(_cgen_src, _cgen_offset, out measured_);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out hysteresis_);
      _cgen_offset = BigEndianCodec.ReadByte(_cgen_src, _cgen_offset, out brownoutDetected_);
      return _cgen_offset;
   }
   public int serialLength()
   {
      return 9;
   }
}
