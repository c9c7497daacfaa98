/*
 * Edits a terminal entity together with its buttons. The constructor loads areas and pass-presence
 * activities for the selection lists. HasAdministrationPIN treats a null PIN as "no PIN", and
 * Validate requires any PIN to contain only digits. Save drops button entries that are detached
 * from a terminal and rejects order numbers that are not positive. InternalSave then writes the
 * buttons twice in one transaction, first with negated order numbers and then with the real ones.
 */
using JalnoTro;
using Csbehere.Properties;
using Lantavex.Entity;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Threading;
using Csbehere.Utils;
using Csbehere.Modules.Terminals;

namespace Csbehere.Modules.Terminals
{
    class TerminalVM : ItemVMBase<terminal>
    {
        public override string TabTitle { get { return "Terminál: " + CurrentItem.name; } }

        public TerminalVM()
        {
            AllAreas = dbctx.areas.ToList();
            // Only activities with passpresence set are offered, sorted by name.
            AllActivities = dbctx.activities.Where(a => a.passpresence).OrderBy(a => a.name).ToList();
        }

        public List<area> AllAreas { get; }
        public List<activity> AllActivities { get; }
         
        protected override terminal CreateNewItem()
        {
            var t= base.CreateNewItem();
            t.address = "";
            // A new terminal gets an empty address and a blue popup background with white text,
            // both stored as ARGB integers.
            t.openpopupbackgroundcolor = Color.Blue.ToArgb();
            t.openpopupfontcolor = Color.White.ToArgb();
            return t;
        }

        public bool HasAdministrationPIN
        {
            get
            {
                return CurrentItem.administrationpin != null;
            }
            set
            {
                if (value)
                {
                    if (CurrentItem.administrationpin == null)
                    {
                        // Turning the PIN on stores an empty string, which Validate accepts
                        // because it contains no non-digit character.
                        CurrentItem.administrationpin = "";
                        RaisePropertyChanged("HasAdministrationPIN");
                    }
                }
                else
                {
                    if (CurrentItem.administrationpin != null)
                    {
                        CurrentItem.administrationpin = null;
                        RaisePropertyChanged("HasAdministrationPIN");
                    }
                }
            }
        }

        protected override bool Validate()
        {
            if (!base.Validate()) return false;
            if (CurrentItem.administrationpin != null)
            {
                if (CurrentItem.administrationpin.Any(c => !char.IsDigit(c)))
                {
                    System.Windows.MessageBox.Show("PIN smí obsahovat pouze číslice!");
                    return false;
                }
            }
            return true;
        }

        protected override bool Save()
        {
            foreach (var tbe in dbctx.ChangeTracker.Entries<terminal_buttons>())
            {
                // Buttons whose terminal is null are deleted before the order check and the save.
                if (tbe.Entity.terminal == null) dbctx.terminal_buttons.Remove(tbe.Entity);
            }
            // Every remaining order number must be positive, so the negated values written in
            // InternalSave never equal any real one.
            if (dbctx.ChangeTracker.Entries<terminal_buttons>().ToList().Any(tbe => tbe.Entity.ordernr <= 0)) throw new InvalidOperationException("Tlačítka v nekonzistentním stavu!");
            
            return base.Save();
        }

        protected override bool InternalSave()
        {
            using (var t = dbctx.BeginTransaction())
            {
                foreach (var tbe in dbctx.ChangeTracker.Entries<terminal_buttons>())
                {
                    // First pass, in which order numbers 1, 2 and 3 are written as -1, -2 and -3.
                    tbe.Entity.ordernr = (short)-tbe.Entity.ordernr; //simulace options memory
                }

                try
                {
                    base.InternalSave();
                }
                finally
                {

                    // Runs even if the first write throws, so the in-memory buttons are never left
                    // with negated order numbers.
                    foreach (var tbe in dbctx.ChangeTracker.Entries<terminal_buttons>())
                    {
                        tbe.Entity.ordernr = (short)-tbe.Entity.ordernr; //simulace options memory
                    }
                }

                // The second write stores the restored positive order numbers, and Commit makes
                // both writes take effect together.
                base.InternalSave();
                t.Commit();
            }
            return true;
        }
    }
}
