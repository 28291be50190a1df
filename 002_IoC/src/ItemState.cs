/// <summary>
/// States are numbered from 1, so a default ItemState of 0 matches no member.
/// </summary>
public enum ItemState {
    Draft = 1,
    Active = 2,
    Archived = 3
}
