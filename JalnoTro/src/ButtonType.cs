/*
 * Kinds of button; the later names alias the two stored values 1 and 2.
 */
namespace JalnoTro {
    /// <summary>
    /// Values start at 1.
    /// </summary>
    public enum ButtonType : short {
        Access = 1,
        UrlForPerson = 2,
        Passthrough = Access, Weblink = UrlForPerson,
        OpenUrlForUser = UrlForPerson,
        Activity = Access
    }
}
