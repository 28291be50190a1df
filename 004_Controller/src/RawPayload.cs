  public class RawPayload : IRecordSerializer {
    public readonly byte[] Data;

    public RawPayload(byte[] data) {
      Data = data;
    }

    /// <summary>
    /// The record form of the raw bytes: written as they stand, and read back into Data (as many
    /// bytes as it holds).
    /// </summary>
    public int serialize(byte[] dest, int offset) {
      System.Buffer.BlockCopy(Data, 0, dest, offset, Data.Length);
      return offset + Data.Length;
    }

    public int serialLength() {
      return Data.Length;
    }

    public int deserialize(byte[] src, int offset) {
      System.Buffer.BlockCopy(src, offset, Data, 0, Data.Length);
      return offset + Data.Length;
    }

    /// <summary>
    /// Formats as lowercase hex pairs, e.g. [0a, ff].
    /// </summary>
    public override string ToString() {
      var text = "[";
      var separator = "";
      foreach (var b in Data) {
        text = text + separator + b.ToString("x2");
        separator = ", ";
      }
      text += "]";
      return text;
    }

    /// <summary>
    /// Size is a fixed constant and is not checked against the length of Data.
    /// </summary>
    public static readonly byte Size = 20;
  }
