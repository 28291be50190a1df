/// <summary>
/// Represents any parameterless method that returns a bool.
/// </summary>
public delegate bool ReadinessCheck();
