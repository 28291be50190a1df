/*
 * Carries an index with start, end and step values as settable properties; the parameterless
 * constructor leaves all four at zero. Nothing relates the values, so start may exceed end and
 * step may be zero.
 */
using System;


public class SampleRange
{
    private int index;
    public int Index {
        set { index = value; }
        get { return index; }
    }

    private double start;
    public double Start {
        set { start = value; }
        get { return start; }
    }

    private double end;
    public double End {
        set { end = value; }
        get { return end; }
    }

    private double step;
    public double Step {
        set { step = value; }
        get { return step; }
    }

    public SampleRange()
    {
    }

    public SampleRange(
        int inputIndex,
        double inputStart,
        double inputEnd,
        double inputStep)
    {
        Index = inputIndex;
        Start = inputStart;
        End = inputEnd;
        Step = inputStep;
    }
}
