using System.Windows;
using JalnoTro;

namespace Csbehere
{
    /// <summary>
    /// What the whole client reads about the session: who is logged in, and whether it restarts.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The person who logged in; null for the super user (empty login).
        /// </summary>
        public static person LoggedPerson { get; set; }

        public static int? LoggedPersonId => LoggedPerson?.personid;

        /// <summary>
        /// Set while the server restores the database: the client closes and starts again.
        /// </summary>
        public static bool RestartAfterBadDBState { get; set; }
    }
}
