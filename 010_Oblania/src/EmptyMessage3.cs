/// <summary>
/// Carries no fields and has only a parameterless constructor.
/// </summary>
public class EmptyMessage3
{
    public EmptyMessage3() { }
}
