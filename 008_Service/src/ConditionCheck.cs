/// <summary>
/// Parameterless predicate: any method with no arguments that returns a bool fits it.
/// </summary>
public delegate bool ConditionCheck();
