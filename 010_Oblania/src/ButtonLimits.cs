/// <summary>
/// Exposes one constant, SlotCount, equal to 60, and nothing else.
/// </summary>
public class ButtonLimits {
public const int SlotCount = 60;
public ButtonLimits() {
}
}
