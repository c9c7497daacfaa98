namespace MilaLio.Modules
{
    /// <summary>
    /// Where an edited presence boundary takes its time from: its own authentication, the current
    /// time, or a time the user enters.
    /// </summary>
    public enum ValueType
    {
        Original,
        Current,
        Other,
    }
}
