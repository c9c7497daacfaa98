namespace JalnoTro
{
    /// <summary>
    /// Implicit numbering from zero; inserting a member shifts every stored value.
    /// </summary>
    public enum ReportingType : short
    {
        No,
        Days,
        Hours,
        WageByHours,
        FixedWage,
    }
}
