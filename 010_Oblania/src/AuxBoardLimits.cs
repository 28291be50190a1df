/// <summary>
/// Holds one shared constant, a maximum payload length of 60.
/// </summary>
public class AuxBoardLimits {
  public const int MaxPayloadLength = 60;
  public AuxBoardLimits() { }
}
