/*
 * Weekday codes that count from Thursday as 0 through Wednesday as 6, rather than from Sunday.
 */
namespace MdsApi
{
    public enum WeeklyBarDay
    {
        Sunday = 3,
        Monday = 4,
        Tuesday = 5,
        Wednesday = 6,
        Thursday = 0,
        Friday = 1,
        Saturday = 2,
    }
}
