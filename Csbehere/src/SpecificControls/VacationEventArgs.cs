using JalnoTro;
using System;

namespace Csbehere.SpecificControls
{
    /// <summary>
    /// Argumenty přidané události vytvořené při updatu dovolené. Obsahují referenci na uloženou dovolenou.
    /// </summary>
    public class VacationEventArgs: EventArgs
    {
        /// <summary>
        /// Získá uloženou dovolenou
        /// </summary>
        public vacation Vacation { get; private set; }
        /// <summary>
        /// Vytvoří instanci
        /// </summary>
        /// <param name="vacation">Uložená dovolená</param>
        public VacationEventArgs(vacation vacation)
        {
            // Set only here, so the saved vacation stays the same for every handler of the event.
            this.Vacation = vacation;
        }
    }
}
