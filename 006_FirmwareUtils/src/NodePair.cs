/// <summary>
/// Plain holder for two tree node references, with no logic of its own.
/// </summary>
internal sealed class NodePair
{
    internal TreeNode First;
    internal TreeNode Second;
}
