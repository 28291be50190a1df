/*
 * Packs a cct and duv pair of ushorts with a white level and a brightness value into one record
 * that implements ITokenCodec. Serialize writes cct, duv, white level and brightness in that order
 * and ReadFrom reads the same order, each step returning the offset where the next field starts.
 * Deserialize and SerialLength forward to ReadFrom and GetSize, so the interface methods and the
 * class's own methods share one encoding.
 */
using System;

public class ColorTemperatureSettings : ITokenCodec
{
   #region Fields

   private ushort cct; // cct
   private ushort duv; // duv
   private ShortValue whiteLevel; // white_level
   private ShortData brightness; // brightness
   #endregion

   #region Properties

   public ushort Cct
   {
      get
      {
         return cct;
      }
      set
      {
         cct = value;
      }
   }

   public ushort Duv
   {
      get
      {
         return duv;
      }
      set
      {
         duv = value;
      }
   }

   public ShortValue WhiteLevel
   {
      get
      {
         return whiteLevel;
      }
      set
      {
         whiteLevel = value;
      }
   }

   public ShortData Brightness
   {
      get
      {
         return brightness;
      }
      set
      {
         brightness = value;
      }
   }

   #endregion

   #region Constructors

   public ColorTemperatureSettings()
   {
      // cct and duv stay 0; the nested objects are created here because ReadFrom decodes into them
      // instead of replacing them.
      whiteLevel = new ShortValue();
      brightness = new ShortData();
   }

   public ColorTemperatureSettings(ushort cct, ushort duv, ShortValue whiteLevel, ShortData brightness)
   {
      // Nested objects are kept by reference, so a null WhiteLevel or Brightness fails on the
      // first serialize, read or size call.
      this.cct = cct; // cct
      this.duv = duv; // duv
      this.whiteLevel = whiteLevel; // white_level
      this.brightness = brightness; // brightness
   }

   #endregion

   #region Byte serialization

   public byte[] ToBytes()
   {
      byte[] buffer = new byte[GetSize()];
      // The buffer is sized by GetSize first and then filled from index 0 by Serialize, so both
      // must agree on the field widths.
      Serialize(buffer, 0);
      return buffer;
   }

   public int Serialize(byte[] buffer, int offset)
   {
      // GetSize counts cct and duv as 2 bytes each, so the nested parts start 4 bytes after the
      // record start.
      offset = PrimitiveCodec.WriteUInt16(buffer, offset, Cct); // cct
      offset = PrimitiveCodec.WriteUInt16(buffer, offset, Duv); // duv
      offset = WhiteLevel.SerializeTo(buffer, offset); // white_level
      offset = Brightness.SerializeTo(buffer, offset); // brightness
      return offset;
   }

   public static ColorTemperatureSettings FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static ColorTemperatureSettings FromBytesAt(byte[] data, int offset)
   {
      ColorTemperatureSettings msg = new ColorTemperatureSettings();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      // The read order must mirror Serialize exactly, or every later field is taken from the wrong
      // offset.
      offset = PrimitiveCodec.ReadUInt16(buffer, offset, out cct); // cct
      offset = PrimitiveCodec.ReadUInt16(buffer, offset, out duv); // duv
      offset = WhiteLevel.DeserializeFrom(buffer, offset); // white_level
      offset = Brightness.DeserializeFrom(buffer, offset); // brightness
      return offset;
   }
   /// <summary>
   /// 4 fixed bytes for cct and duv, plus whatever the white level and brightness report for their
   /// own encoded length.
   /// </summary>
   // ITokenCodec's read and length: the same as ReadFrom and GetSize.
   public int Deserialize(byte[] buffer, int offset)
   {
      return ReadFrom(buffer, offset);
   }

   public int SerialLength()
   {
      return GetSize();
   }

   public int GetSize()
   {
      int len = 0;
      len += 2;  // cct
      len += 2;  // duv
      len += WhiteLevel.GetSerializedLength(); // white_level
      len += Brightness.GetSerializedLength(); // brightness
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "cct: ";
      // "x4" pads to four hex digits, so a cct of 2700 prints as 0x0a8c.
      str += "0x" + Cct.ToString("x4"); // cct
      str += ", ";
      str += "duv: ";
      str += "0x" + Duv.ToString("x4"); // duv
      str += ", ";
      str += "white_level: ";
      str += WhiteLevel.ToString(); // white_level
      str += ", ";
      str += "brightness: ";
      str += Brightness.ToString(); // brightness
      str += "}\n";
      return str;
   }

   #endregion

}
