using JalnoTro;
using MilaLio.Data;
using MilaLio.Modules;
using System;
using System.Collections.Generic;

namespace Csbehere.Modules.MonthOverview
{
    /// <summary>
    /// The admin client's presence edit dialog: the shared edit logic with the choices as lists.
    /// </summary>
    public class EditPresenceDialogVM : EditPresenceDialogAbs
    {
        /// <summary>The presence being edited; null when a new one is inserted.</summary>
        public PersonPresence PersonPresence { get; }

        public IEnumerable<area> Areas => _areas;
        public IEnumerable<activity> Activities => _activities;
        public IEnumerable<personduty> PersonDuties => _personduties;
        public IEnumerable<MilaLio.Modules.ValueType> ValueTypes { get; } = (MilaLio.Modules.ValueType[])Enum.GetValues(typeof(MilaLio.Modules.ValueType));

        public EditPresenceDialogVM(PersonPresence personPresence, bool fillEnd)
            : base(App.LoggedPersonId, personPresence, fillEnd)
        {
            PersonPresence = personPresence;
        }

        public EditPresenceDialogVM(int personId, DateTime beginning, bool fillBegining)
            : base(App.LoggedPersonId.GetValueOrDefault(), personId, beginning, fillBegining)
        {
        }
    }
}
