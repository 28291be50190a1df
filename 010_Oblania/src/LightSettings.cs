/*
 * Combines a chromaticity, a brightness, a white level and a power state into one record that
 * implements ITokenCodec. Each part encodes itself: Serialize and ReadFrom pass the running offset
 * from part to part in the same order, and GetSize sums the parts' own lengths. The power part is
 * driven through PowerStateRecord's WriteTo, ReadFrom and GetSize, while the other three use
 * SerializeTo, DeserializeFrom and GetSerializedLength. Deserialize and SerialLength forward to
 * ReadFrom and GetSize.
 */
using System;

public class LightSettings : ITokenCodec
{
   #region Fields

   private Coordinates chromaticity; // chromaticity
   private ShortData brightness; // brightness
   private ShortValue whiteLevel; // white_level
   private PowerStateRecord power; // power
   #endregion

   #region Properties

   public Coordinates Chromaticity
   {
      get
      {
         return chromaticity;
      }
      set
      {
         chromaticity = value;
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

   public PowerStateRecord Power
   {
      get
      {
         return power;
      }
      set
      {
         power = value;
      }
   }

   #endregion

   #region Constructors

   public LightSettings()
   {
      // Every part is created here so ReadFrom has objects to decode into; FromBytesAt depends on
      // this.
      chromaticity = new Coordinates();
      brightness = new ShortData();
      whiteLevel = new ShortValue();
      power = new PowerStateRecord();
   }

   public LightSettings(Coordinates chromaticity, ShortData brightness, ShortValue whiteLevel, PowerStateRecord power)
   {
      // Parts are kept by reference, so one part object shared between two records changes in both
      // when either is decoded.
      this.chromaticity = chromaticity; // chromaticity
      this.brightness = brightness; // brightness
      this.whiteLevel = whiteLevel; // white_level
      this.power = power; // power
   }

   #endregion

   #region Byte serialization

   public byte[] ToBytes()
   {
      byte[] buffer = new byte[GetSize()];
      // GetSize is computed from the current part values before Serialize fills the buffer from
      // index 0.
      Serialize(buffer, 0);
      return buffer;
   }

   public int Serialize(byte[] buffer, int offset)
   {
      // Each part returns the offset after its own bytes, so the part that follows starts exactly
      // where the previous one ended.
      offset = Chromaticity.SerializeTo(buffer, offset); // chromaticity
      offset = Brightness.SerializeTo(buffer, offset); // brightness
      offset = WhiteLevel.SerializeTo(buffer, offset); // white_level
      offset = Power.WriteTo(buffer, offset); // power
      return offset;
   }

   public static LightSettings FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static LightSettings FromBytesAt(byte[] data, int offset)
   {
      LightSettings msg = new LightSettings();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      offset = Chromaticity.DeserializeFrom(buffer, offset); // chromaticity
      offset = Brightness.DeserializeFrom(buffer, offset); // brightness
      offset = WhiteLevel.DeserializeFrom(buffer, offset); // white_level
      // Power is read last, mirroring its position in Serialize.
      offset = Power.ReadFrom(buffer, offset); // power
      return offset;
   }
   /// <summary>
   /// The total is the sum of the nested sizes, so it changes whenever any part's encoding changes.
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
      len += Chromaticity.GetSerializedLength(); // chromaticity
      len += Brightness.GetSerializedLength(); // brightness
      len += WhiteLevel.GetSerializedLength(); // white_level
      // The power part's size comes from EnumCodec for its current state, so the total is
      // recomputed from current values on every call.
      len += Power.GetSize(); // power
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "chromaticity: ";
      str += Chromaticity.ToString(); // chromaticity
      str += ", ";
      str += "brightness: ";
      str += Brightness.ToString(); // brightness
      str += ", ";
      str += "white_level: ";
      str += WhiteLevel.ToString(); // white_level
      str += ", ";
      str += "power: ";
      // Each nested ToString adds its own trailing newline, so this text breaks lines inside the
      // braces.
      str += Power.ToString(); // power
      str += "}\n";
      return str;
   }

   #endregion

}
