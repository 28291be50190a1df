/// <summary>
/// Binary tree node with a leaf flag, a ushort value, and left and right child links.
/// </summary>
internal sealed class TreeNode
{
	internal bool IsLeaf;

	internal ushort Value;

	internal TreeNode Left;

	internal TreeNode Right;
}
