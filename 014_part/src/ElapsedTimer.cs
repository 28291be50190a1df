/*
 * Measures wall-clock seconds from a start time, by default the moment of construction; every
 * ElapsedSeconds read subtracts it from the current DateTime.Now.
 */
using System;

internal class ElapsedTimer
{
    private readonly DateTime start;

    public ElapsedTimer(DateTime start)
    {
        this.start = start;
    }

    public ElapsedTimer()
        : this(DateTime.Now)
    {
    }

    public double ElapsedSeconds
    {
        get
        {
            var now = DateTime.Now;

            return (now - start).TotalSeconds;
        }
    }
}
