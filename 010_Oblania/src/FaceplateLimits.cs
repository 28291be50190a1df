/// <summary>
/// Exposes one constant, SlotCount, equal to 60, and nothing else.
/// </summary>
public class FaceplateLimits {
public const int SlotCount = 60;
public FaceplateLimits() {
}
}
