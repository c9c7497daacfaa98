/*
 * Editor for the Wiegand buttons. It makes one row for each entry in the constant
 * WiegandActivitiesList and joins each row to its stored wiegandbutton record, if one exists.
 * Picker lists of activities and areas are loaded once. Each list ends with an entry whose item is
 * null, meaning "none". All rows share the view model's dbctx. A row creates its database record
 * only when a setter first needs it, so buttons that are never edited get no record.
 */
using Lantavex.Base;
using System.Collections.Generic;
using System.Linq;

using JalnoTro;

namespace Csbehere.Modules.WiegandButtons
{
    class WiegandButtonsVM : DBBasedVM
    {
        public override string TabTitle
        {
            get { return "Wiegand tlačítka"; }
        }

        public List<WiegandButtonInfo> Buttons { get; }
        public List<itemhelper<activity>> activities { get; }
        public List<itemhelper<area>> areas { get; }

        public WiegandButtonsVM()
        {
            // Only activities with passpresence set are offered, sorted by name, with the null
            // "none" entry appended last.
            activities = (
                from a in dbctx.activities.OrderBy(a => a.name).Where(a => a.passpresence).ToList()
                select new itemhelper<activity>(a, a.name)
            ).Concat(new itemhelper<activity>(null, "<bez aktivity>")).ToList();

            areas = (
                from a in dbctx.areas.OrderBy(a => a.name).ToList()
                select new itemhelper<area>(a, a.name)
            ).Concat(new itemhelper<area>(null, "<bez oblasti>")).ToList();

            // The lookups below use ?. on the result, so a button id without a stored record is
            // handled as null.
            var currentbuttons = dbctx.wiegandbuttons.ToDefaultingDictionary(wb => wb.wiegandid, wb => wb);

            Buttons = (
                from wa in Csbehere.commoncs.Constants.WiegandActivitiesList
                select new WiegandButtonInfo(
                    dbctx,
                    wa.Key,
                    wa.Value,
                    currentbuttons[wa.Key],
                    activities.SingleOrDefault(a => a.item == currentbuttons[wa.Key]?.activity) ?? new itemhelper<activity>(null, "<divna aktivita>"),
                    areas.SingleOrDefault(a => a.item == currentbuttons[wa.Key]?.area) ?? new itemhelper<area>(null, "<divna oblast>")
                )
            ).ToList();
        }

        /// <summary>
        /// Pairs a picker value with its display caption; a null item stands for the "none" choice.
        /// </summary>
        public class itemhelper<T>
        {
            public T item { get; }
            public string caption { get; }
            public itemhelper(T aitem, string acaption)
            {
                item = aitem;
                caption = acaption;
            }
        }

        public class WiegandButtonInfo
        {
            public CsbehereDbContext dbctx;

            itemhelper<activity> _activity;
            itemhelper<area> _area;

            public WiegandButtonInfo(CsbehereDbContext dbctx, int wiegandid1, string buttondescription1, wiegandbutton button1, itemhelper<activity> aactivity, itemhelper<area> aarea)
            {
                this.dbctx = dbctx;
                wiegandid = wiegandid1;
                buttondescription = buttondescription1;
                button = button1;
                _activity = aactivity;
                _area = aarea;
            }

            public int wiegandid { get; set; }
            public string buttondescription { get; set; }

            public wiegandbutton button { get; set; }

            /// <summary>
            /// Creates and adds a record only if none exists yet, so the setters that call it can
            /// then assign to button without a null check.
            /// </summary>
            void ValidateButton()
            {
                if (button == null)
                {
                    button = new wiegandbutton { wiegandid = wiegandid };
                    dbctx.wiegandbuttons.Add(button);
                }
            }

            public bool setactivity
            {
                get { return button?.setactivity ?? false; }
                // Setting true creates the record if needed. Setting false never creates one and
                // just clears the flag on an existing record.
                set
                {
                    if (value)
                    {
                        ValidateButton();
                        button.setactivity = true;
                    }
                    else
                    {
                        if (button != null)
                            button.setactivity = false;
                    }
                }
            }

            public itemhelper<activity> activity
            {
                get { return _activity; }
                // A real item creates the record and assigns to it. A null item clears the
                // record's activity only if a record already exists. _activity is always updated,
                // so the picker keeps showing the choice even when no record exists.
                set
                {
                    if (value?.item != null)
                    {
                        ValidateButton();
                        button.activity = value.item;
                    }
                    else if (button != null)
                    {
                        // In this branch value?.item is always null, so the stored activity is
                        // cleared.
                        button.activity = value?.item;
                    }
                    _activity = value;
                }
            }

            public bool setarea
            {
                get { return button?.setarea ?? false; }
                // Same rule as setactivity: only true can create the record.
                set
                {
                    if (value)
                    {
                        ValidateButton();
                        button.setarea = true;
                    }
                    else
                    {
                        if (button != null)
                            button.setarea = false;
                    }
                }
            }

            public itemhelper<area> area
            {
                get { return _area; }
                // Same rules as the activity setter, applied to the area.
                set
                {
                    if (value?.item != null)
                    {
                        ValidateButton();
                        button.area = value.item;
                    }
                    else if (button != null)
                    {
                        button.area = value?.item;
                    }
                    _area = value;
                }
            }
        }
    }
}
