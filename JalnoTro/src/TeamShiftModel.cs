namespace JalnoTro
{
    /// <summary>
    /// Zero is Reserved; None is an explicit choice stored as one.
    /// </summary>
    public enum TeamShiftModel: short
    {
        Reserved = 0,
        None =1,
        Simple=2,
        Advanced=3,
        // Names the admin client uses for the same values: no model chosen yet, schedules by the
        // persons' own weeks, one schedule for the whole team.
        No_model = Reserved,
        By_week = None,
        For_all = Simple,
    }

}
