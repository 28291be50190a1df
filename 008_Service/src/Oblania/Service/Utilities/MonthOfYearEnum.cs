/*
 * Gives each month its own bit, with powers of two from 1 to 2048, so January plus December makes
 * 2049.
 */
namespace Oblania.Service.Utilities
{
    public enum MonthOfYearEnum
    {
        January = 1,
        February = 2,
        March = 4,
        April = 8,
        May = 16,
        June = 32,
        July = 64,
        August = 128,
        September = 256,
        October = 512,
        November = 1024,
        December = 2048,
    }
}
