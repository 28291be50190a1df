/// <summary>
/// Classifies an item group's state; Unknown is the zero default.
/// </summary>
public enum GroupKind {
    Unknown = 0,
    Pending = 1,
    Active = 2,
    Archived = 3,
}
