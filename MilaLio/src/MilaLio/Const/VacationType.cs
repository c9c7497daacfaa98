namespace MilaLio.Const
{
    /// <summary>
    /// Extent of a vacation being edited.
    /// </summary>
    public enum VacationType
    {
        FullDay,
        DayPart,
        ManyDays,
        SingleDay = FullDay,
        HalfDay = DayPart,
        MoreDays = ManyDays,
    }
}
