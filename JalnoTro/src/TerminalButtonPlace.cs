namespace JalnoTro
{
    /// <summary>
    /// Zero is Reserved, so an unset place matches no button position.
    /// </summary>
    public enum TerminalButtonPlace:short
    {
        Reserved=0,
        Left=1,
        Right=2,
        Popup=3,
        // Names the admin client uses for the same values.
        Unspecified = Reserved,
    }
}
