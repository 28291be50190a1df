/* using statements */
using System;

/* type definitions */

public class BitVectorLimits
{
  public enum BitVectorLimit : int
  {
    NoZeros  = -1,
    Words     = 32,
    /// <summary>
    /// MaxBits = 32 × 32 = 1024.
    /// </summary>
    MaxBits  = Words * 32,
  }
  
  // Static Routines for BitVectorLimits::BitVectorLimit
  public static int ReadLimit( byte[] buf , int offset , out BitVectorLimit val ) {
    UInt32 vc;
    // Bytes are combined most significant first, so 00 00 04 00 gives 0x400 = 1024, which is
    // MaxBits. A value with no member is still cast through.
    vc  = (UInt32)((((uint)buf[offset++] << 8 | (uint)buf[offset++]) << 8 | (uint)buf[offset++] ) << 8 | (uint)buf[offset++])  ;
    val = (BitVectorLimit)vc;
    return offset;
  }
  public static int WriteLimit( byte[] buf , int offset , BitVectorLimit val ) {
    // NoZeros (-1) becomes 0xFFFFFFFF and is written as FF FF FF FF.
    UInt32 vc; vc = (UInt32)val;
    buf[offset++] = (byte)((vc >> 24) & 0xFF);
    buf[offset++] = (byte)((vc >> 16) & 0xFF);
    buf[offset++] = (byte)((vc >>  8) & 0xFF);
    buf[offset++] = (byte)((vc)       & 0xFF);
    return offset;
  }
  public static int GetLimitSize( BitVectorLimit val ) {
    return 4;
  }
  public static string LimitName ( BitVectorLimit val ) {
    switch (val) {
      case  BitVectorLimit.NoZeros : return "BV_NO_ZEROS";
      case  BitVectorLimit.Words : return "BV_WORDS";
      case  BitVectorLimit.MaxBits : return "BV_MAX_BITS";
      // Values without a member, such as 5, get "unknown".
      default :
        return "unknown";
    }
  }
};
