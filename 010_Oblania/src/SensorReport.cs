using System;
using TReadCursor = System.Int32;
using TWriteCursor = System.Int32;

// Begin type imports
// End type imports
public class SensorReport : IFrameCodec
{

    /* Begin record members */
    private ButtonsState buttons;
    /// <summary>
    /// Buttons, switches and temperature are written in that order, one after another, with no tags
    /// between them.
    /// </summary>
    public ButtonsState Buttons { get { return buttons; } set { buttons = value; }}

    /// <summary>
    /// Kept between buttons and temperature, and the order here must match Deserialize.
    /// </summary>
    private SwitchesState switches;
    public SwitchesState Switches { get { return switches; } set { switches = value; }}

    private Temperature temperature;
    public Temperature Temperature { get { return temperature; } set { temperature = value; }}
    /* End record members */

    public SensorReport()
    {
    // Begin constructor
    buttons = new ButtonsState();
    // The default constructor creates each part so Deserialize can fill them in place.
    switches = new SwitchesState();
    temperature = new Temperature();
    // End constructor
    }

    /// <summary>
    /// Parts are stored as given; any null part fails in Serialize, SerialLength or ToString.
    /// </summary>
    public SensorReport(ButtonsState initialButtons, SwitchesState initialSwitches, Temperature initialTemperature) :
    base()
    {
    // Begin constructor
    buttons = initialButtons;
    switches = initialSwitches;
    temperature = initialTemperature;
    // End constructor
    }


    /// <summary>
    /// This function can be used to serialize SensorReport into
    /// a byte array.
    /// </summary>
    public byte[] ToBytes()
    {
        // With the fixed-width parts this is 1 + 1 + 4 = 6 bytes.
        byte[] cgen_result = new byte[SerialLength()];
        Serialize(cgen_result, 0);
        return cgen_result;
    }

    /*
     * This function can be used to write SensorReport
     * data into the specified array.
     */
    public int Serialize(byte[] _cgen_dest, int _cgen_offset)
    {
        // Begin serialization
        _cgen_offset = Buttons.Serialize(_cgen_dest, _cgen_offset);
        // Each call returns the next free offset, which the next field starts from.
        _cgen_offset = Switches.Serialize(_cgen_dest, _cgen_offset);
        _cgen_offset = Temperature.Serialize(_cgen_dest, _cgen_offset);
        // End serialization
        return _cgen_offset;
    }

    /// <summary>
    /// This function can be used to deserialize SensorReport object.
    /// </summary>
    public static SensorReport FromBytes(byte[] bytes)
    {
        // Reads from the start of the array; six bytes are needed.
        return FromBytesAt(bytes, 0);
    }

    /// <summary>
    /// This function can be used to deserialize SensorReport object
    /// starting at the given offset.
    /// It is also used by FromBytes(byte[] bytes).
    /// </summary>
    public static SensorReport FromBytesAt(byte[] bytes, int offset)
    {
        // Construction creates all three parts before they are filled.
        SensorReport o = new SensorReport();
        o.Deserialize(bytes, offset);
        return o;
    }

    /*
     * This function can be used to read SensorReport
     * data from the specified array.
     */
    public int Deserialize(byte[] _cgen_src, int _cgen_offset)
    {
        // Begin deserialization
        _cgen_offset = Buttons.Deserialize(_cgen_src, _cgen_offset);
        // Reading follows the same order as writing, so a reordering on one side alone breaks
        // decoding.
        _cgen_offset = Switches.Deserialize(_cgen_src, _cgen_offset);
        _cgen_offset = Temperature.Deserialize(_cgen_src, _cgen_offset);
        // End deserialization
        return _cgen_offset;
    }

    /*
     * This function can be used to compute the length of a
     * serialized SensorReport object.  This can be
     * used by callers of Serialize(array,offset) to verify the remaining
     * space in the array.
     */
    public int SerialLength()
    {
        int length = 0;
        // Begin length computation
        length += Buttons.SerialLength();
        // Each part reports its own length, so a change in one part's width is picked up here.
        length += Switches.SerialLength();
        length += Temperature.SerialLength();
        // End length computation
        return length;
    }

    public override string ToString()
    {
        string str = "{";
        // Begin ToString
        str += "buttons: ";
        str += Buttons.ToString();
        str += ", ";
        str += "switches: ";
        str += Switches.ToString();
        str += ", ";
        str += "temperature: ";
        // Each nested part prints its own braces and newline.
        str += Temperature.ToString();
        // End ToString
        str += "}\n";
        return str;
    }
}
