/*
 * Gives each day its own bit, so Monday plus Friday makes 34.
 */
namespace Oblania.Service.Utilities
{
    public enum DayOfWeekEnum
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
    }
}
