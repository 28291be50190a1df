/*
 * Returns random dates, picked by day, from 1 January 1942 up to the day before the provider was
 * created.
 */
using System;

public class RandomDateProvider
{
    private DateTime start;
    private int range;
    private Random random;

    public RandomDateProvider()
    {
        start = new DateTime(1942, 1, 1);
        range = (DateTime.Today - start).Days;
        random = new Random();
    }

    public DateTime RandomDate()
    {
        return start.AddDays(random.Next(range));
    }
}
