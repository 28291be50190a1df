/*
 * Wraps a single power state value and encodes it through EnumCodec, which writes the value, reads
 * it back and reports its size; the record adds no bytes of its own. WriteTo and ReadFrom return
 * the offset after the value, so the record can sit inside larger records such as LightSettings.
 */
using System;

public class PowerStateRecord
{
   #region Fields

   private EnumCodec.PowerState state; // state
   #endregion

   #region Properties

   public EnumCodec.PowerState State
   {
      get
      {
         return state;
      }
      set
      {
         state = value;
      }
   }

   #endregion

   #region Constructors

   /// <summary>
   /// State keeps the default value of its type until it is set or read from bytes.
   /// </summary>
   public PowerStateRecord()
   {
   }

   public PowerStateRecord(EnumCodec.PowerState state)
   {
      this.state = state; // state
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
      offset = EnumCodec.WritePowerState(buffer, offset, State); // state
      return offset;
   }

   public static PowerStateRecord FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static PowerStateRecord FromBytesAt(byte[] data, int offset)
   {
      PowerStateRecord msg = new PowerStateRecord();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      // The decoded value goes straight into the backing field through the out parameter.
      offset = EnumCodec.ReadPowerState(buffer, offset, out state); // state
      return offset;
   }
   public int GetSize()
   {
      int len = 0;
      // The size is requested for the current State, so it is computed when the method is called;
      // ToBytes calls it first to size its buffer.
      len += EnumCodec.GetPowerStateSize(State);
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "state: ";
      // Prints the state through its own ToString rather than in hex as the other records do.
      str += State.ToString();
      str += "}\n";
      return str;
   }

   #endregion

}
