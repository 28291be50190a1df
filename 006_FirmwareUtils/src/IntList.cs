using System;

internal class IntList
{
    /// <summary>
    /// The dynamic array which can grow to accomodate new elements.
    /// </summary>
    int[] _entries;

    /// <summary>
    /// Number of valid elements in the list.
    /// </summary>
    int _count;

    public int Count
    {
        get { return _count; }
    }

    public int this[int index]
    {
        // Indexes the backing array directly, so an index at or above Count but below capacity
        // returns a stale or zero value instead of throwing.
        get { return _entries[index]; }
    }

    public IntList()
    {
        _entries = new int[16];
    }

    /// <summary>
    /// Adds a numeric value to the list.
    /// If new buffer space is necessary, it doubles the capacity.
    /// </summary>
    /// <returns>Zero-based index of the element within the list.</returns>
    public int Add(int value)
    {
        if (_count == _entries.Length)
        {
            // Capacity starts at 16 and is never zero, so doubling always makes room: 16, 32, 64
            // and so on.
            var temp = new int[_count * 2];
            Array.Copy(_entries, 0, temp, 0, _count);
            _entries = temp;
        }

        _entries[_count] = value;

        // Returns the index before incrementing, so the first value added gets 0.
        return _count++;
    }

    public int[] ToArray()
    {
        var ret = new int[_count];
        Array.Copy(_entries, 0, ret, 0, _count);
        return ret;
    }
}
