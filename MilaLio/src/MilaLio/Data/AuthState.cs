namespace MilaLio.Data
{
    /// <summary>
    /// Whether a presence or vacation still waits for authorization.
    /// </summary>
    public enum AuthState
    {
        Authorized,
        notAuthorized,
        Unconfirmed = notAuthorized,
    }
}
