/*
 * Combines a SplineCurve, a BrightnessCurve, a white level and a brightness value into one record.
 * WriteTo and ReadFrom call each part in that order and pass the running offset along, so the two
 * curves take a fixed 54 + 42 = 96 bytes before the white level starts. GetSize sums the sizes the
 * parts report, and ToString nests each part's text, which carries its own trailing newline.
 */
using System;

public class WarmDimSettings
{
   #region Fields

   private SplineCurve dimToWarm; // dim_to_warm
   private BrightnessCurve dimCurve; // dim_curve
   private ShortValue whiteLevel; // white_level
   private ShortData brightness; // brightness
   #endregion

   #region Properties

   public SplineCurve DimToWarm
   {
      get
      {
         return dimToWarm;
      }
      set
      {
         dimToWarm = value;
      }
   }

   public BrightnessCurve DimCurve
   {
      get
      {
         return dimCurve;
      }
      set
      {
         dimCurve = value;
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

   public WarmDimSettings()
   {
      // Each part is created so that ReadFrom, through FromBytesAt, has objects to decode into;
      // the curves' constructors also allocate their arrays.
      dimToWarm = new SplineCurve();
      dimCurve = new BrightnessCurve();
      whiteLevel = new ShortValue();
      brightness = new ShortData();
   }

   public WarmDimSettings(SplineCurve dimToWarm, BrightnessCurve dimCurve, ShortValue whiteLevel, ShortData brightness)
   {
      // Parts are kept by reference; null parts fail on the first write, read or size call.
      this.dimToWarm = dimToWarm; // dim_to_warm
      this.dimCurve = dimCurve; // dim_curve
      this.whiteLevel = whiteLevel; // white_level
      this.brightness = brightness; // brightness
   }

   #endregion

   #region Byte serialization

   public byte[] ToBytes()
   {
      byte[] buffer = new byte[GetSize()];
      WriteTo(buffer, 0);
      return buffer;
   }

   public int WriteTo(byte[] buffer, int offset)
   {
      // The curves use WriteTo while the scalar wrappers use SerializeTo; each call returns the
      // offset where the next part begins.
      offset = DimToWarm.WriteTo(buffer, offset); // dim_to_warm
      offset = DimCurve.WriteTo(buffer, offset); // dim_curve
      offset = WhiteLevel.SerializeTo(buffer, offset); // white_level
      offset = Brightness.SerializeTo(buffer, offset); // brightness
      return offset;
   }

   public static WarmDimSettings FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static WarmDimSettings FromBytesAt(byte[] data, int offset)
   {
      WarmDimSettings msg = new WarmDimSettings();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      // Reads must follow the same part order as WriteTo, or the white level and brightness are
      // decoded from bytes inside the curves.
      offset = DimToWarm.ReadFrom(buffer, offset); // dim_to_warm
      offset = DimCurve.ReadFrom(buffer, offset); // dim_curve
      offset = WhiteLevel.DeserializeFrom(buffer, offset); // white_level
      offset = Brightness.DeserializeFrom(buffer, offset); // brightness
      return offset;
   }
   public int GetSize()
   {
      int len = 0;
      // The curve sizes are fixed at 54 and 42 bytes, so only the last two parts can change the
      // total.
      len += DimToWarm.GetSize(); // dim_to_warm
      len += DimCurve.GetSize(); // dim_curve
      len += WhiteLevel.GetSerializedLength(); // white_level
      len += Brightness.GetSerializedLength(); // brightness
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "dim_to_warm: ";
      str += DimToWarm.ToString(); // dim_to_warm
      str += ", ";
      str += "dim_curve: ";
      str += DimCurve.ToString(); // dim_curve
      str += ", ";
      str += "white_level: ";
      str += WhiteLevel.ToString(); // white_level
      str += ", ";
      str += "brightness: ";
      str += Brightness.ToString(); // brightness
      // Each nested part's ToString also ends with a newline, so the combined text spans several
      // lines.
      str += "}\n";
      return str;
   }

   #endregion

}
