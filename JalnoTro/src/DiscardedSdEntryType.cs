using Lantavex.Entity;

namespace JalnoTro {    

    /// <summary>
    /// Tells which relation the object reference in discardedsdentry points to; in both cases it is
    /// only one part of a composite key, so it cannot identify a row alone.
    /// </summary>
    public enum DiscardedSdEntryType : int {
        /// <summary>
        /// Jde o Authentication zaznam; Object reference v discardedsdentry je na vazbu
        /// authentications discardedsdentries, kde tvori pouze jednu cast klice
        /// </summary>
        Authentication = 0,

        /// <summary>
        /// Jde o DoorState zaznam; Object reference v discardedsdentry je na vazbu presenceauthorizations discardedsdoorstates, kde tvori pouze jednu cast klice
        /// </summary>
        DoorState = 1,
        Authorization = Authentication,
        Door = DoorState,
    }
}
