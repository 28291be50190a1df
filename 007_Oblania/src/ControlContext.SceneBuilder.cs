/// <summary>What the scene builder asks of the shared lighting beside the editors' members.</summary>
public partial interface ControlContext
{
    /// <summary>No group selected (the scene builder's activation).</summary>
    void ClearSelection();
}
