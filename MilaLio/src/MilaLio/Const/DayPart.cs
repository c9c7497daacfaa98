namespace MilaLio.Const
{
    /// <summary>
    /// Half of a day taken by a half-day vacation.
    /// </summary>
    public enum DayPart
    {
        FirstHalf,
        SecondHalf,
        First = FirstHalf,
        Second = SecondHalf,
        Morning = FirstHalf,
        Afternoon = SecondHalf,
        Day = FirstHalf,
        Night = SecondHalf,
    }
}
