/*
 * Wraps a RangeSegment as a dictionary key: equality compares the sequences from vblfgduhcx, and
 * the hash mixes iovbxtrqmd and iovbxtrqme.
 */
using System;
using System.Linq;

/// <summary>
/// this type is used as a map tuple/composite key.
/// </summary>
internal class AddressKey
{
    public RangeSegment Address;

    public AddressKey(RangeSegment address)
    {
        Address = address;
    }

    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (AddressKey) obj;
        return other.Address.vblfgduhcx().SequenceEqual(Address.vblfgduhcx());
    }

    public override int GetHashCode()
    {
        // Shift binds tighter than OR, so fields 2 and 1 give 2 | 8 = 10.
        return (int)Address.iovbxtrqmd | Address.iovbxtrqme << 3;
    }
}
