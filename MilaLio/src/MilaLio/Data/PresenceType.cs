namespace MilaLio.Data
{
    /// <summary>
    /// Where a shown presence comes from: passages, or a block presence such as a vacation.
    /// </summary>
    public enum PresenceType
    {
        Real,
        Vacation,
    }
}
