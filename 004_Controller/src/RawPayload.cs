  public class RawPayload {
    public readonly byte[] Data;

    public RawPayload(byte[] data) {
      Data = data;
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
