/// <summary>
/// Three link priorities, ordered from Low (0) up to High (2).
/// </summary>
public enum LinkPriority
{
    Low = 0,
    Normal = 1,
    High = 2,
}
