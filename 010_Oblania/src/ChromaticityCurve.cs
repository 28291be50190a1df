/*
 * Holds a curve as 24 knot values and 21 coefficients, all ushorts, and maps it to a fixed byte
 * layout with all knots first, then all coefficients. WriteTo and ReadFrom thread an offset
 * through PrimitiveCodec calls and return the position after the curve, so it can sit inside a
 * larger buffer. GetSize gives the fixed length that ToBytes allocates, and ToString prints each
 * value as four hex digits.
 */
using System;

public class ChromaticityCurve
{
   #region Fields

   public const uint KnotCount = 24;
   public const uint CoefficientCount = 21;

   private ushort[] knots; // knots
   private ushort[] coefficients; // coefficients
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

   public ushort[] Coefficients
   {
      get
      {
         return coefficients;
      }
      set
      {
         coefficients = value;
      }
   }

   #endregion

   #region Constructors

   public ChromaticityCurve()
   {
      knots = new ushort[24];
      coefficients = new ushort[21];
   }

   /// <summary>
   /// Stores the arrays by reference with no length check; every method indexes 24 knots and 21
   /// coefficients, so shorter arrays throw.
   /// </summary>
   public ChromaticityCurve(ushort[] knots, ushort[] coefficients)
   {
      this.knots = knots; // knots
      this.coefficients = coefficients; // coefficients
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
      for (int i = 0; i < 24; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, Knots[i]); // knots
      for (int i = 0; i < 21; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, Coefficients[i]); // coefficients
      return offset;
   }

   public static ChromaticityCurve FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static ChromaticityCurve FromBytesAt(byte[] data, int offset)
   {
      ChromaticityCurve msg = new ChromaticityCurve();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      // Values are read into the existing arrays in place, so any array shared with a caller sees
      // the decoded values.
      for (int i = 0; i < 24; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out knots[i]); // knots
      for (int i = 0; i < 21; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out coefficients[i]); // coefficients
      return offset;
   }
   public int GetSize()
   {
      int len = 0;
      // 3*16*1 = 48 matches 24 knots at 2 bytes, and 3*14*1 = 42 matches 21 coefficients at 2
      // bytes, so the curve is 90 bytes.
      len += 3*16*1;  // knots
      len += 3*14*1;  // coefficients
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "knots: ";
      string brak = "[";
      for (int i = 0; i < 24; i++)
      {
         str += brak;
         // "x4" pads to four hex digits, so a knot of 255 prints as 0x00ff.
         str += "0x" + Knots[i].ToString("x4"); // knots
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "coefficients: ";
      brak = "[";
      for (int i = 0; i < 21; i++)
      {
         str += brak;
         str += "0x" + Coefficients[i].ToString("x4"); // coefficients
         brak = ", ";
      }
      str += "]";
      str += "}\n";
      return str;
   }

   #endregion

}
