/*
 * Holds a curve as 12 knot values and 9 brightness codes, all ushorts, and converts it to and from
 * a flat byte layout with all knots first, then all codes. WriteTo and ReadFrom pass a running
 * offset through PrimitiveCodec calls and return the offset just past the curve, so the curve can
 * be packed inside a larger record such as WarmDimSettings. ToBytes sizes its buffer from GetSize
 * before writing, and ToString renders both arrays in hex.
 */
using System;

public class BrightnessCurve
{
   #region Fields

   public const uint KnotCount = 12;
   public const uint BrightnessCount = 9;

   private ushort[] knots; // knots
   private ushort[] brightnessCodes; // brightness
   #endregion

   #region Properties

   public ushort[] Knots
   {
      get
      {
         return knots;
      }
      set
      {
         knots = value;
      }
   }

   public ushort[] BrightnessCodes
   {
      get
      {
         return brightnessCodes;
      }
      set
      {
         brightnessCodes = value;
      }
   }

   #endregion

   #region Constructors

   public BrightnessCurve()
   {
      knots = new ushort[12];
      brightnessCodes = new ushort[9];
   }

   /// <summary>
   /// Keeps the given arrays by reference without checking their length; WriteTo, ReadFrom and
   /// ToString index 12 and 9 entries, so shorter arrays throw and extra entries are ignored.
   /// </summary>
   public BrightnessCurve(ushort[] knots, ushort[] brightnessCodes)
   {
      this.knots = knots; // knots
      this.brightnessCodes = brightnessCodes; // brightness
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
      for (int i = 0; i < 12; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, Knots[i]); // knots
      for (int i = 0; i < 9; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, BrightnessCodes[i]); // brightness
      return offset;
   }

   public static BrightnessCurve FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static BrightnessCurve FromBytesAt(byte[] data, int offset)
   {
      // The default constructor supplies arrays of the right length, which ReadFrom then fills in
      // place.
      BrightnessCurve msg = new BrightnessCurve();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      // Decoding writes into the existing arrays, so an array a caller passed in through the
      // constructor or a setter is overwritten rather than replaced.
      for (int i = 0; i < 12; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out knots[i]); // knots
      for (int i = 0; i < 9; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out brightnessCodes[i]); // brightness
      return offset;
   }
   public int GetSize()
   {
      int len = 0;
      // 3*8*1 is 24 bytes, the same as 12 knots at 2 bytes each; adding 2*9 = 18 for the codes
      // gives 42 bytes for the whole curve.
      len += 3*8*1;  // knots
      len += 2*9;  // brightness
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "knots: ";
      // brak starts as "[" and becomes ", " after the first element, so the list opens with a
      // bracket and each later element gets a separator.
      string brak = "[";
      for (int i = 0; i < 12; i++)
      {
         str += brak;
         str += "0x" + Knots[i].ToString("x4"); // knots
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "brightness: ";
      brak = "[";
      for (int i = 0; i < 9; i++)
      {
         str += brak;
         str += "0x" + BrightnessCodes[i].ToString("x4"); // brightness
         brak = ", ";
      }
      str += "]";
      str += "}\n";
      return str;
   }

   #endregion

}
