namespace csbeheresrv
{
    /// <summary>
    /// Kind of a serviceevent row (stored as a short): Core marks the service's own start and stop.
    /// </summary>
    enum ServiceeventType : short
    {
        Core = 0,
    }
}
