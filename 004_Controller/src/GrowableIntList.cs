/// <summary>
/// Stores ints in insertion order in an array that starts with 16 slots and doubles when full.
/// Callers read values by index or copy the filled part out.
/// </summary>
internal class GrowableIntList
{
    private int[] items;

    private int count;

    public int Count
    {
        get
        {
            return this.count;
        }
    }

    [System.Runtime.CompilerServices.IndexerName("Item")]
    public int this[int index]
    {
        get
        {
            return this.items[index];
        }
    }

    public GrowableIntList()
    {
        this.items = new int[16];
    }

    public int Add(int value)
    {
        if (this.count == this.items.Length)
        {
            // Capacity doubles, from 16 to 32 to 64, and the old values are copied over before the
            // new one is stored.
            int[] array = new int[this.count * 2];
            System.Array.Copy(this.items, 0, array, 0, this.count);
            this.items = array;
        }
        this.items[this.count] = value;
        // Returns the slot the value went into, then advances the count, so the first Add returns
        // 0.
        return this.count++;
    }

    public int[] ToArray()
    {
        int[] array = new int[this.count];
        System.Array.Copy(this.items, 0, array, 0, this.count);
        return array;
    }
}
