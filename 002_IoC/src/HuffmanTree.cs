/*
 * A growable list of ints plus two field-only node holders: IntList doubles its array when full,
 * while TreeNode and NodePair just carry values and links.
 */
using System;

internal class IntList
{
    private int[] m_lengths;
    private int _numLengths;
    public int Count { get { return _numLengths; } }
    public int this[int index] { get { return m_lengths[index]; } }

    public IntList()
    {
        m_lengths = new int[16];
    }

    /// <summary>
    /// Returns the slot index used; capacity starts at 16 and doubles (16, 32, 64), so the doubling
    /// never starts from zero.
    /// </summary>
    public int Add(int bLen)
    {
        if (_numLengths == m_lengths.Length)
        {
            var tmp = new int[_numLengths * 2];
            Array.Copy(m_lengths, 0, tmp, 0, _numLengths);
            m_lengths = tmp;
        }
        m_lengths[_numLengths] = bLen;
        return _numLengths++;
    }

    /// <summary>
    /// Copies only the first Count entries, leaving spare capacity out.
    /// </summary>
    public int[] ToArray()
    {
        var results = new int[_numLengths];
        Array.Copy(m_lengths, 0, results, 0, _numLengths);
        return results;
    }
}

internal sealed class TreeNode
{
    internal bool IsMarked;
    internal ushort Code;
    internal TreeNode Left;
    internal TreeNode Right;
}

internal sealed class NodePair
{
    internal TreeNode First;
    internal TreeNode Second;
}
