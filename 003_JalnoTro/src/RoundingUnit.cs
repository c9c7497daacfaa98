namespace JalnoTro
{
    /// <summary>
    /// Implicit numbering from zero, so reordering changes stored values.
    /// </summary>
    public enum RoundingUnit : short
    {
        noRounding,
        m1,
        m5,
        m15,
        m30,
        m60,
    }
}
