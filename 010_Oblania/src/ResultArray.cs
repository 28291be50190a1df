using System;
using System.Linq;

/// Fixed-size array of result sets.
public class ResultArray : SerializableBase
{
    /// Number of result sets held in the array.
    public const uint ElementCount = 4u;

    /// An array of result sets. The size of this array is ElementCount.
    private StringResultArray[] _results;
    /// An array of result sets. The size of this array is ElementCount.
    public StringResultArray[] Results
    {
        get
        {
            return _results;
        }
        set
        {
            _results = value;
        }
    }

    /// ResultArray constructor allocates the dynamic array members.
    public ResultArray()
    {
        // Every result set is created up front so that deserialize can fill existing objects in
        // place.
        _results = new StringResultArray[4];
        // initialize all objects in Results.
        for (Int32 i1 = 0; i1 < Results.Length; i1++)
        {
            Results[i1] = new StringResultArray();
        }
    }

   ///Construct from the variables contained in the class.
    public ResultArray(StringResultArray[] values)
    {
        // The array is kept as given, not copied, and its length is not checked; every other
        // method assumes at least ElementCount entries.
        this._results = values;
    }
    
    /// toData returns the data buffer that represents the current state of this instance.
    public byte[] ToBytes()
    {
        byte [] buffer = new byte[serialLength()];
        this.serialize(buffer, 0);  
        return buffer;
    }
    
   ///Serialize the class into the given buffer at the given offset.
    public int serialize(byte [] _cgen_dest, int _cgen_offset)
    {
        for(uint i1 = 0;i1<ElementCount; i1++)
        {
            // Each result set writes all of its entries before the next set begins, so the layout
            // is 4 sets of 18 entries in order.
            _cgen_offset = Results[i1].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static ResultArray FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static ResultArray FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        ResultArray result = new ResultArray();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        for (Int32 i1 = 0; i1 < ElementCount; i1++)
        {
            // Reads into the result sets already held here, each continuing from the offset the
            // previous one returned.
            _cgen_offset = Results[i1].deserialize(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        for (Int32 i1 = 0; i1 < ElementCount; i1++)
        {
            // Summed over all 4 sets, each of which sums its 18 entries, so the total is 72 entry
            // lengths.
            _cgen_result += Results[i1].serialLength();    
        }
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "results: ";
        string _cgen_sep = "[";
        for(Int32 i1=0; i1<ElementCount; i1++)
        {
            _cgen_result += _cgen_sep + this.Results[i1].ToString();
            _cgen_sep = ", ";
        }
        _cgen_result += "]";                                                
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}
