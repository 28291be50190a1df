/*
 * Holds 11 knots and two sets of 8 coefficients, x and y, as ushort arrays, and maps them to a
 * fixed 54-byte layout: knots, then x coefficients, then y coefficients. WriteTo and ReadFrom
 * thread a running offset through PrimitiveCodec and return the position after the curve.
 * WarmDimSettings encodes one of these as its first part, and ToString prints the three arrays in
 * hex.
 */
using System;

public class SplineCurve
{
   #region Fields

   public const uint KnotCount = 11;
   public const uint XCoeffCount = 8;
   public const uint YCoeffCount = 8;

   private ushort[] knots; // knots
   private ushort[] xCoeffs; // x_coeffs
   private ushort[] yCoeffs; // y_coeffs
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

   public ushort[] XCoeffs
   {
      get
      {
         return xCoeffs;
      }
      set
      {
         xCoeffs = value;
      }
   }

   public ushort[] YCoeffs
   {
      get
      {
         return yCoeffs;
      }
      set
      {
         yCoeffs = value;
      }
   }

   #endregion

   #region Constructors

   public SplineCurve()
   {
      // These lengths match the loop bounds in WriteTo, ReadFrom and ToString; the public count
      // constants are not used for them.
      knots = new ushort[11];
      xCoeffs = new ushort[8];
      yCoeffs = new ushort[8];
   }

   /// <summary>
   /// Arrays are kept by reference with no length check; fewer than 11, 8 or 8 entries makes the
   /// loops throw.
   /// </summary>
   public SplineCurve(ushort[] knots, ushort[] xCoeffs, ushort[] yCoeffs)
   {
      this.knots = knots; // knots
      this.xCoeffs = xCoeffs; // x_coeffs
      this.yCoeffs = yCoeffs; // y_coeffs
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
       // x coefficients follow the knots and y coefficients follow the x set; ReadFrom has to use
       // this same order.
       for (int i = 0; i < 11; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, Knots[i]); // knots
       for (int i = 0; i < 8; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, XCoeffs[i]); // x_coeffs
       for (int i = 0; i < 8; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, YCoeffs[i]); // y_coeffs
       return offset;
   }

   public static SplineCurve FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static SplineCurve FromBytesAt(byte[] data, int offset)
   {
      SplineCurve msg = new SplineCurve();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
       // Values are decoded into the existing arrays, so arrays shared with a caller are
       // overwritten in place.
       for (int i = 0; i < 11; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out knots[i]); // knots
       for (int i = 0; i < 8; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out xCoeffs[i]); // x_coeffs
       for (int i = 0; i < 8; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out yCoeffs[i]); // y_coeffs
       return offset;
   }
   public int GetSize()
   {
      int len = 0;
      // 2*11*1 = 22 bytes for the knots plus 8*2 = 16 for each coefficient set gives 54 bytes in
      // total.
      len += 2*11*1;  // knots
      len += 8*2;  // x_coeffs
      len += 8*2;  // y_coeffs
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "knots: ";
      // brak is "[" for the first element of each array and ", " after it, and it is reset before
      // each new array.
      string brak = "[";
      for (int i = 0; i < 11; i++)
      {
         str += brak;
         str += "0x" + Knots[i].ToString("x4"); // knots
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "x_coeffs: ";
      brak = "[";
      for (int i = 0; i < 8; i++)
      {
         str += brak;
         str += "0x" + XCoeffs[i].ToString("x4"); // x_coeffs
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "y_coeffs: ";
      brak = "[";
      for (int i = 0; i < 8; i++)
      {
         str += brak;
         str += "0x" + YCoeffs[i].ToString("x4"); // y_coeffs
         brak = ", ";
      }
      str += "]";
      str += "}\n";
      return str;
   }

   #endregion

}
