/// <summary>
/// Holds a single integer constant, MaxLength, set to 60.
/// </summary>
public class BufferLimitConstants {
    public const int MaxLength = 60;

    #region Constructors

    public BufferLimitConstants() {
    }
    #endregion

}
