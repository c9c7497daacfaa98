/*
 * Item view model for one freedayblock. The constructor loads all categories into the inherited
 * context, so Cathegories can read them from the local cache and CreateNewItem can preselect one.
 * NullableFrom and NullableTo stand in front of the entity's non-nullable dates, so an empty date
 * field can exist until Validate rejects it.
 */
using Lantavex.UI.Desktop;
using System;
using System.Data.Entity;
using System.Linq;
using JalnoTro;
using System.Collections.Generic;
using System.Windows;

namespace Csbehere.Modules.FreeDayBlocks
{
    public class FreeDayBlockVM : ItemVMBase<freedayblock>
    {
        public FreeDayBlockVM()
        {
            // Load fills freeblockcats.Local, which Cathegories returns; without it that list
            // would start empty.
            dbctx.freeblockcats.Load();
        }

        private DateTime? _nullablefrom;
        public DateTime? NullableFrom
        {
            get { return _nullablefrom; }
            set { _nullablefrom = value; CurrentItem.fromdate = value.Value; }
        }
        private DateTime? _nullableto;
        public DateTime? NullableTo
        {
            get { return _nullableto; }
            set { _nullableto = value; CurrentItem.todate = value.Value; }
        }

        protected override freedayblock CreateNewItem()
        {
            var fdb = base.CreateNewItem();
            var cats = this.Cathegories;
            // A category is preselected only when exactly one is loaded; with none or several, the
            // new block's category stays unset for the user to choose.
            if (cats.Count() == 1)
            {
                fdb.freeblockcat = cats.Single();
            }
            return fdb;
        }

        protected override void DoSetCurrentItem(freedayblock currentItem)
        {
            base.DoSetCurrentItem(currentItem);
            // The backing fields are written directly, so loading an item copies its dates without
            // running the setters that write back into CurrentItem.
            this._nullablefrom = currentItem.fromdate;
            this._nullableto = currentItem.todate;
        }

        public override string TabTitle
        {
            get
            {
                return string.Format("{0}: {1}", Application.Current.FindResource("Label_freedayblock"), CurrentItem.name);
            }
        }
        public IEnumerable<freeblockcat> Cathegories
        {
            get
            {
                return this.dbctx.freeblockcats.Local;
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: base rules, From present, To present,
        /// then the range. A to-date one day before the from-date fails, while equal dates pass.
        /// </summary>
        protected override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }
            if (!this.NullableFrom.HasValue)
            {
                MessageBox.Show("Pole Od je povinné.");
                return false;
            }
            if (!this.NullableTo.HasValue)
            {
                MessageBox.Show("Pole Do je povinné.");
                return false;
            }
            if (this.CurrentItem.todate < this.CurrentItem.fromdate)
            {
                MessageBox.Show("\"Datum do\" (" + this.CurrentItem.todate.ToShortDateString() + ") nesmí ležet před \"Datum od\" (" + this.CurrentItem.fromdate.ToShortDateString() + ").");
                return false;
            }
            return true;
        }
    }
}
