/*
 * Edits one holiday. A new holiday starts on today's date. If exactly one activity is flagged for
 * holidays, that activity is preset. Validation rejects dates before 1 January 1753 and any date
 * already used by another holiday.
 */
using Lantavex.UI.Desktop;
using JalnoTro;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Csbehere.Modules.Holidays
{
    public partial class HolidayV : UserControlBase
    {
        public HolidayV()
        {
            InitializeComponent();
        }
    }

    internal class HolidayVM : ItemVMBase<holiday>
    {
        /// <summary>
        /// The list is queried again on every read; it is not cached.
        /// </summary>
        public List<activity> activities => dbctx.activities.Where(a=>a.holidays1 == true).ToList();

        public override string TabTitle => "Svátek: " + CurrentItem.name;

        protected override holiday CreateNewItem()
        {
            var newitem = base.CreateNewItem();
            newitem.dt = System.DateTime.Today;
            var atvs = activities;
            // With zero or several matching activities, the activity is left unset for the user to
            // choose.
            if (atvs.Count == 1) newitem.activity = atvs.Single();
            return newitem;
        }

        protected override bool Validate()
        {
            if (!base.Validate()) return false;

            // This check runs before any database query, so out-of-range dates never reach the
            // duplicate lookup.
            if (CurrentItem.dt < new System.DateTime(1753, 1, 1))
            {
                MessageBox.Show($"Datum {CurrentItem.dt.ToShortDateString()} nelze zapsat do databáze");
                return false;
            }

            holiday h;
            // A new holiday has no stored id yet, so any holiday on that date conflicts. An
            // existing one excludes its own id, so saving it again with an unchanged date passes.
            if (dbctx.Entry(CurrentItem).State == System.Data.Entity.EntityState.Added)
            {
                // SingleOrDefault throws if two or more stored holidays already share the date.
                h = dbctx.holidays.Where(x => x.dt == CurrentItem.dt).SingleOrDefault();
            }
            else
            {
                h = dbctx.holidays.Where(x => x.dt == CurrentItem.dt && x.holidayid != CurrentItem.holidayid).SingleOrDefault();
            }
            if (h != null)
            {
                MessageBox.Show($"K datu {h.dt.ToShortDateString()} je již v databázi zadán svátek {h.name}!");
                return false;
            }
            return true;
        }
    }
}
