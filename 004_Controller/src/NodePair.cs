/// <summary>
/// Holds two tree node references together as First and Second.
/// </summary>
internal sealed class NodePair
{
    internal TreeNode First;

    internal TreeNode Second;
}
