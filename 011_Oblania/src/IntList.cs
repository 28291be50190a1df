/*
 * Appends ints to an array that starts at 16 slots and doubles when full, giving amortised
 * constant-time adds.
 */
using System;

internal class IntList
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

	public int this[int index]
	{
		get
		{
			return this.items[index];
		}
	}

	public IntList()
	{
		this.items = new int[16];
	}

	public int Add(int value)
	{
		if (this.count == this.items.Length)
		{
			int[] array = new int[this.count * 2];
			Array.Copy(this.items, 0, array, 0, this.count);
			this.items = array;
		}
		this.items[this.count] = value;
		// Returns the slot just filled, for example 0 for the first value, then advances count.
		return this.count++;
	}

	public int[] ToArray()
	{
		int[] array = new int[this.count];
		Array.Copy(this.items, 0, array, 0, this.count);
		return array;
	}
}
