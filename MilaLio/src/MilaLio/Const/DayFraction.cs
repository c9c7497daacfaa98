namespace MilaLio.Const
{
    /// <summary>
    /// Part of a day: either half or the whole day.
    /// </summary>
    public enum DayFraction
    {
        FirstHalf,
        SecondHalf,
        Whole,
        First = FirstHalf,
        Second = SecondHalf,
        Complete = Whole,
    }
}
