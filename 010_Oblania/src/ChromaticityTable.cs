/*
 * Holds six Coordinates entries and encodes them back to back, leaving each entry's bytes to
 * Coordinates' own SerializeTo, DeserializeFrom and GetSerializedLength. The total size is the sum
 * the entries report rather than a constant, and ToString lists the entries' own text inside
 * brackets.
 */
using System;

public class ChromaticityTable
{
   #region Fields

   public const uint ChromaticityCount = 6;

   private Coordinates[] chromaticities; // dim_chroms
   #endregion

   #region Properties

   public Coordinates[] Chromaticities
   {
      get
      {
         return chromaticities;
      }
      set
      {
         chromaticities = value;
      }
   }

   #endregion

   #region Constructors

   public ChromaticityTable()
   {
      // Every slot gets a new Coordinates so that ReadFrom, reached through FromBytesAt, has
      // objects to decode into; an array of nulls would fail there.
      chromaticities = new Coordinates[6];
      for (int i=0; i<Chromaticities.Length; i++)
      {
         Chromaticities[i] = new Coordinates();
      }
   }

   public ChromaticityTable(Coordinates[] chromaticities)
   {
      // The array is kept as given; all methods visit indices 0 to 5, so it needs at least six
      // non-null entries.
      this.chromaticities = chromaticities; // dim_chroms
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
      for (int i = 0; i < 6; i++) offset = Chromaticities[i].SerializeTo(buffer, offset); // dim_chroms
      return offset;
   }

   public static ChromaticityTable FromBytes(byte[] data)
   {
      return FromBytesAt(data, 0);
   }

   public static ChromaticityTable FromBytesAt(byte[] data, int offset)
   {
      ChromaticityTable msg = new ChromaticityTable();
      msg.ReadFrom(data, offset);
      return msg;
   }
   public int ReadFrom(byte[] buffer, int offset)
   {
      // Each entry returns the offset after its own bytes, which becomes the start of the next
      // entry.
      for (int i = 0; i < 6; i++) offset = Chromaticities[i].DeserializeFrom(buffer, offset); // dim_chroms
      return offset;
   }
   public int GetSize()
   {
      int len = 0;
      // Asking each entry for its length keeps this total in step with whatever Coordinates
      // writes.
      for (int i = 0; i < 6; i++) len += Chromaticities[i].GetSerializedLength(); // dim_chroms
      return len;
   }

   #endregion

   #region ToString

   public override string ToString()
   {
      string str = "{";
      str += "dim_chroms: ";
      string brak = "[";
      for (int i = 0; i < 6; i++)
      {
         str += brak;
         str += Chromaticities[i].ToString(); // dim_chroms
         brak = ", ";
      }
      str += "]";
      str += "}\n";
      return str;
   }

   #endregion

}
