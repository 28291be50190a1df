/*
 * Produces random midnight dates from the fixed start date up to the day before today; the day
 * span is fixed when the factory is created.
 */
using System;

namespace Oblania.Data.Faker
{
    public class DateTimeFactory
    {
        DateTime start;
        int range;
        Random rand;

        public DateTimeFactory()
        {
            start = new DateTime(1942, 1, 1);
            range = (System.DateTime.Today - start).Days;
            rand = new Random();
        }

        public DateTime Random()
        {
            return start.AddDays(rand.Next(range));
        }
    }
}
