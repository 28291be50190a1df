/*
 * Models a fixed-layout status record of scalar readings and three small arrays, and converts it
 * to and from bytes. WriteTo and ReadFrom walk the fields in one fixed order, and each
 * PrimitiveCodec call returns the offset after its field so the next call starts there. GetSize
 * adds the widths as literals to a fixed 43 bytes, which ToBytes allocates before writing from
 * index 0. ToString prints every field in hex, padded to match the width of its type.
 */
using System;

public class DriverStatus
{
   #region Fields

   /// <summary>
   /// These counts are the loop bounds in WriteTo, ReadFrom and ToString; GetSize adds them as
   /// literal numbers, so a change must be made there too.
   /// </summary>
   public const uint VfCount = 6;
   public const uint IdacCount = 10;
   public const uint GdacCount = 5;

   private ushort ptat; // ptat
   private byte vb; // vb
   /// <summary>
   /// Sized by VfCount in the default constructor; the other two arrays are sized by IdacCount and
   /// GdacCount in the same way.
   /// </summary>
   private ushort[] vf; // vf
   private byte[] idacCodes; // idac
   private byte[] gdacCodes; // gdac
   private byte pllLock; // pllLock
   private byte detectedTriacType; // detected_triac_type
   private uint cumulativeOnTime; // cumulative_on_time
   private ushort cumulativeWattHours; // cumulative_watt_hrs
   private ushort powerCycleCount; // power_cycle_count
   private ushort brightness; // brightness
   private byte i2cWorking; // i2cIsWorking
   #endregion

   #region Properties

   public ushort Ptat
   {
      get
      {
         return ptat;
      }
      set
      {
         ptat = value;
      }
   }

   public byte Vb
   {
      get
      {
         return vb;
      }
      set
      {
         vb = value;
      }
   }

   public ushort[] Vf
   {
      get
      {
         return vf;
      }
      set
      {
         vf = value;
      }
   }

   public byte[] IdacCodes
   {
      get
      {
         return idacCodes;
      }
      set
      {
         idacCodes = value;
      }
   }

   public byte[] GdacCodes
   {
      get
      {
         return gdacCodes;
      }
      set
      {
         gdacCodes = value;
      }
   }

   public byte PllLock
   {
      get
      {
         return pllLock;
      }
      set
      {
         pllLock = value;
      }
   }

   public byte DetectedTriacType
   {
      get
      {
         return detectedTriacType;
      }
      set
      {
         detectedTriacType = value;
      }
   }

   public uint CumulativeOnTime
   {
      get
      {
         return cumulativeOnTime;
      }
      set
      {
         cumulativeOnTime = value;
      }
   }

   public ushort CumulativeWattHours
   {
      get
      {
         return cumulativeWattHours;
      }
      set
      {
         cumulativeWattHours = value;
      }
   }

   public ushort PowerCycleCount
   {
      get
      {
         return powerCycleCount;
      }
      set
      {
         powerCycleCount = value;
      }
   }

   public ushort Brightness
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

   public byte I2cWorking
   {
      get
      {
         return i2cWorking;
      }
      set
      {
         i2cWorking = value;
      }
   }

   #endregion

   #region Constructors

   public DriverStatus()
   {
      // Allocating with the count constants gives ReadFrom arrays of the expected length to fill
      // in place; FromBytesAt relies on this.
      vf = new ushort[VfCount];
      idacCodes = new byte[IdacCount];
      gdacCodes = new byte[GdacCount];
   }

   /// <summary>
   /// Arrays are stored by reference without a length check; the loops index up to VfCount,
   /// IdacCount and GdacCount, so shorter arrays throw and longer ones have their extra entries
   /// ignored.
   /// </summary>
   public DriverStatus(ushort ptat, byte vb, ushort[] vf, byte[] idacCodes, byte[] gdacCodes, byte pllLock, byte detectedTriacType, uint cumulativeOnTime, ushort cumulativeWattHours, ushort powerCycleCount, ushort brightness, byte i2cWorking)
   {
      this.ptat = ptat; // ptat
      this.vb = vb; // vb
      this.vf = vf; // vf
      this.idacCodes = idacCodes; // idac
      this.gdacCodes = gdacCodes; // gdac
      this.pllLock = pllLock; // pllLock
      this.detectedTriacType = detectedTriacType; // detected_triac_type
      this.cumulativeOnTime = cumulativeOnTime; // cumulative_on_time
      this.cumulativeWattHours = cumulativeWattHours; // cumulative_watt_hrs
      this.powerCycleCount = powerCycleCount; // power_cycle_count
      this.brightness = brightness; // brightness
      this.i2cWorking = i2cWorking; // i2cIsWorking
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
      // This write order is the byte layout; ReadFrom must follow the same sequence, and inserting
      // or moving a field here shifts the position of every field after it.
      offset = PrimitiveCodec.WriteUInt16(buffer, offset, Ptat); // ptat
      offset = PrimitiveCodec.WriteByte(buffer, offset, Vb); // vb
      // vf entries are ushorts and take 2 bytes each, while the idac and gdac loops below write
      // single bytes.
      for (int i = 0; i < VfCount; i++) offset = PrimitiveCodec.WriteUInt16(buffer, offset, Vf[i]); // vf
      for (int i = 0; i < IdacCount; i++) offset = PrimitiveCodec.WriteByte(buffer, offset, IdacCodes[i]); // idac
      for (int i = 0; i < GdacCount; i++) offset = PrimitiveCodec.WriteByte(buffer, offset, GdacCodes[i]); // gdac
      offset = PrimitiveCodec.WriteByte(buffer, offset, PllLock); // pllLock
      offset = PrimitiveCodec.WriteByte(buffer, offset, DetectedTriacType); // detected_triac_type
      // The only 4-byte field; it starts 32 bytes into the record, after 2 + 1 + 12 + 10 + 5 + 1 +
      // 1 bytes of earlier fields.
      offset = PrimitiveCodec.WriteUInt32(buffer, offset, CumulativeOnTime); // cumulative_on_time
      offset = PrimitiveCodec.WriteUInt16(buffer, offset, CumulativeWattHours); // cumulative_watt_hrs
      offset = PrimitiveCodec.WriteUInt16(buffer, offset, PowerCycleCount); // power_cycle_count
      offset = PrimitiveCodec.WriteUInt16(buffer, offset, Brightness); // brightness
      offset = PrimitiveCodec.WriteByte(buffer, offset, I2cWorking); // i2cIsWorking
      return offset;
   }

   public static DriverStatus FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static DriverStatus FromBytesAt(byte[] data, int offset)
   {
      // The default constructor leaves every scalar at 0 and allocates the arrays, so only the
      // bytes that ReadFrom consumes determine the result.
      DriverStatus msg = new DriverStatus();
      msg.ReadFrom(data, offset);
      return msg;
   }
   /// <summary>
   /// Arrays are filled in place, so an array shared through the constructor or a setter is
   /// overwritten; scalars go straight into the backing fields through out parameters.
   /// </summary>
   public int ReadFrom(byte[] buffer, int offset)
   {
      offset = PrimitiveCodec.ReadUInt16(buffer, offset, out ptat); // ptat
      offset = PrimitiveCodec.ReadByte(buffer, offset, out vb); // vb
      for (int i = 0; i < VfCount; i++) offset = PrimitiveCodec.ReadUInt16(buffer, offset, out vf[i]); // vf
      for (int i = 0; i < IdacCount; i++) offset = PrimitiveCodec.ReadByte(buffer, offset, out idacCodes[i]); // idac
      for (int i = 0; i < GdacCount; i++) offset = PrimitiveCodec.ReadByte(buffer, offset, out gdacCodes[i]); // gdac
      offset = PrimitiveCodec.ReadByte(buffer, offset, out pllLock); // pllLock
      offset = PrimitiveCodec.ReadByte(buffer, offset, out detectedTriacType); // detected_triac_type
      offset = PrimitiveCodec.ReadUInt32(buffer, offset, out cumulativeOnTime); // cumulative_on_time
      offset = PrimitiveCodec.ReadUInt16(buffer, offset, out cumulativeWattHours); // cumulative_watt_hrs
      offset = PrimitiveCodec.ReadUInt16(buffer, offset, out powerCycleCount); // power_cycle_count
      offset = PrimitiveCodec.ReadUInt16(buffer, offset, out brightness); // brightness
      offset = PrimitiveCodec.ReadByte(buffer, offset, out i2cWorking); // i2cIsWorking
      return offset;
   }
   public int GetSize()
   {
      // The literals add up to 2 + 1 + 12 + 10 + 5 + 1 + 1 + 4 + 2 + 2 + 2 + 1 = 43 bytes; they
      // are not derived from the count constants or from WriteTo.
      int len = 0;
      len += 2;  // ptat
      len += 1;  // vb
      // 6 vf entries at 2 bytes each give 12; if VfCount changes, this product has to change with
      // it.
      len += 6*2;  // vf
      len += 10*1;  // idac
      len += 5*1;  // gdac
      len += 1;  // pllLock
      len += 1;  // detected_triac_type
      len += 4;  // cumulative_on_time
      len += 2;  // cumulative_watt_hrs
      len += 2;  // power_cycle_count
      len += 2;  // brightness
      len += 1;  // i2cIsWorking
      return len;
   }

   #endregion

   #region ToString

   /// <summary>
   /// Hex widths follow the field types: "x2" for bytes, "x4" for ushorts and "x8" for the uint, so
   /// a power cycle count of 5 prints as 0x0005.
   /// </summary>
   public override string ToString()
   {
      string str = "{";
      str += "ptat: ";
      str += "0x" + Ptat.ToString("x4"); // ptat
      str += ", ";
      str += "vb: ";
      str += "0x" + Vb.ToString("x2"); // vb
      str += ", ";
      str += "vf: ";
      // brak is "[" before the first element and ", " after it, and it is reset before each array,
      // so every list opens with one bracket and separates later elements.
      string brak = "[";
      for (int i = 0; i < VfCount; i++)
      {
         str += brak;
         str += "0x" + Vf[i].ToString("x4"); // vf
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "idac: ";
      brak = "[";
      for (int i = 0; i < IdacCount; i++)
      {
         str += brak;
         str += "0x" + IdacCodes[i].ToString("x2"); // idac
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "gdac: ";
      brak = "[";
      for (int i = 0; i < GdacCount; i++)
      {
         str += brak;
         str += "0x" + GdacCodes[i].ToString("x2"); // gdac
         brak = ", ";
      }
      str += "]";
      str += ", ";
      str += "pllLock: ";
      str += "0x" + PllLock.ToString("x2"); // pllLock
      str += ", ";
      str += "detected_triac_type: ";
      str += "0x" + DetectedTriacType.ToString("x2"); // detected_triac_type
      str += ", ";
      str += "cumulative_on_time: ";
      // A cumulative on time of 3600 prints as 0x00000e10.
      str += "0x" + CumulativeOnTime.ToString("x8"); // cumulative_on_time
      str += ", ";
      str += "cumulative_watt_hrs: ";
      str += "0x" + CumulativeWattHours.ToString("x4"); // cumulative_watt_hrs
      str += ", ";
      str += "power_cycle_count: ";
      str += "0x" + PowerCycleCount.ToString("x4"); // power_cycle_count
      str += ", ";
      str += "brightness: ";
      str += "0x" + Brightness.ToString("x4"); // brightness
      str += ", ";
      str += "i2cIsWorking: ";
      str += "0x" + I2cWorking.ToString("x2"); // i2cIsWorking
      // The text ends with a newline inside the closing brace, so a parent record that embeds this
      // text gets a line break there.
      str += "}\n";
      return str;
   }

   #endregion

}
