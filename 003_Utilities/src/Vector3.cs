/// <summary>
/// Holds three doubles X, Y and Z as settable properties; the parameterless constructor leaves them
/// at zero.
/// </summary>
public class Vector3
{
    private double x;
    public double X {
        set { x = value; }
        get { return x; }
    }

    private double y;
    public double Y {
        set { y = value; }
        get { return y; }
    }

    private double z;
    public double Z {
        set { z = value; }
        get { return z; }
    }

    public Vector3()
    {
    }

    public Vector3(double inputX,
                    double inputY,
                    double inputZ)
    {
        X = inputX;
        Y = inputY;
        Z = inputZ;
    }
}
