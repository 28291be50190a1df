/// <summary>
/// Holds a weight and a chromaticity location built from an x and y pair, plus links to two other
/// nodes, Begin and End, which default to null. Every member is a plain get/set property with no
/// checks or derived values.
/// </summary>
public class PathNode
{
    private double weight;
    public double Weight {
        get { return weight; }
        set { weight = value; }
    }

    private ChromaticityPoint location;
    /// <summary>
    /// Location
    /// </summary>
    public ChromaticityPoint Location {
        get { return location; }
        set { location = value; }
    }

    private PathNode begin;
    public PathNode Begin {
        get { return begin; }
        set { begin = value; }
    }

    private PathNode end;
    public PathNode End {
        get { return end; }
        set { end = value; }
    }

    public PathNode(double inputWeight, double inputX, double inputY, PathNode inputBegin = null, PathNode inputEnd = null)
    {
        Weight = inputWeight;
        Location = new ChromaticityPoint(inputX, inputY);
        Begin = inputBegin;
        End = inputEnd;
    }
}
