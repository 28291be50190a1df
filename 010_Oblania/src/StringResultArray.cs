using System;
using System.Linq;


/// Fixed-size array of result strings.
public class StringResultArray : SerializableBase
{

    /// Number of entries held in the array.
    public const uint ElementCount = 18u;

    /// Result strings. The size of this array is ElementCount.
    private Oblania.Types.Measurement[] _entries;
    /// Result strings. The size of this array is ElementCount.
    public Oblania.Types.Measurement[] Entries
    {
        get
        {
            return _entries;
        }
        set
        {
            _entries = value;
        }
    }

    /// StringResultArray constructor allocates the dynamic array members.
    public StringResultArray()
    {
        // Every entry is created up front so that deserialize can fill existing objects in place;
        // an empty slot would fail on the first read.
        _entries = new Oblania.Types.Measurement[18];
        // initialize all objects in Entries.
        for (Int32 i1 = 0; i1 < Entries.Length; i1++)
        {
            Entries[i1] = new Oblania.Types.Measurement();
        }
    }

   ///Construct from the variables contained in the class.
    public StringResultArray(Oblania.Types.Measurement[] values)
    {
        // The array is kept as given, not copied, and its length is not checked; serialize,
        // deserialize and serialLength always walk ElementCount entries, so a shorter array fails
        // and extra entries are ignored.
        this._entries = values;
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
        // Entries are written in index order, each starting where the previous one ended, so
        // deserialize must read them in the same order.
        for(uint i1 = 0;i1<ElementCount; i1++)
        {
            _cgen_offset = Entries[i1].serialize(_cgen_dest, _cgen_offset);
        }
        return _cgen_offset;
    }
    
   /// allocator and deserializer
   public static StringResultArray FromBytes(byte[] _cgen_src)
    {
        return FromBytesAt(_cgen_src,0);
    }
    /// deserializer
    public static StringResultArray FromBytesAt(byte []_cgen_src, int  _cgen_offset)
    {
        StringResultArray result = new StringResultArray();
        result.deserialize(_cgen_src, _cgen_offset);
        return result;
    }
    
    /// deserialize a byte array into this object.
    public int deserialize(byte []_cgen_src, int _cgen_offset)
    {
        for (Int32 i1 = 0; i1 < ElementCount; i1++)
        {
            // Reads into the entries already held by this instance, so it overwrites the objects
            // created by the constructor rather than replacing them.
            _cgen_offset = Entries[i1].deserialize(_cgen_src, _cgen_offset);
        }

        return _cgen_offset;
    }

    /// The size, in bytes, of this object when serialized.
    public int serialLength()
    {
        var _cgen_result = 0;
        
        for (Int32 i1 = 0; i1 < ElementCount; i1++)
        {
            // The total is the sum of the entries' own lengths, so it follows whatever each entry
            // reports at call time.
            _cgen_result += Entries[i1].serialLength();    
        }
        return _cgen_result;
    }       

    public override string ToString()
    {
        string _cgen_result = "{";
        
        _cgen_result += "string_results: ";
        string _cgen_sep = "[";
        for(Int32 i1=0; i1<ElementCount; i1++)
        {
            _cgen_result += _cgen_sep + this.Entries[i1].ToString();
            _cgen_sep = ", ";
        }
        _cgen_result += "]";                                                
        _cgen_result += "}\n";                          
        return _cgen_result;
    }
}
