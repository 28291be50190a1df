/// <summary>
/// Binary tree node with two children, a ushort value and an end flag.
/// </summary>
internal sealed class TreeNode
{
    internal bool IsEnd;

    internal ushort Value;

    internal TreeNode Left;

    internal TreeNode Right;
}
