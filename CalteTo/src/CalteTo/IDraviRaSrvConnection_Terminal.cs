namespace CalteTo
{
    /// <summary>
    /// The terminal's connection to csbeheresrv: log in (SetupDbContext) and pass a terminal button.
    /// </summary>
    public interface IDraviRaSrvConnection_Terminal : ICSBehereSrvConnectionBase
    {
        bool TryPassTerminalButton(int terminalbuttonid, int personkeyid, out int authenticationid);
    }
}
