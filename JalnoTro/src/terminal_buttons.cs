/*
 * Terminal button entity: placement, order, caption, colors, type, URL and an optional daily
 * highlight window, linked to one terminal, an optional area and several per-button collections.
 * HighlightNow compares the local time of day with that window and handles windows that cross
 * midnight. The constructor creates the empty collections, which terminal.Duplicate relies on when
 * it adds activity rows to a fresh button. Identity is terminalbuttonid alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Lantavex.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using Lantavex.Base;

namespace JalnoTro
{
    public class terminal_buttons : BaseModel, IKeyEquatable<terminal_buttons>, IComparableByKey<terminal_buttons>
    {
        /// <summary>
        /// Backing fields; each is assigned only in its setter through SetProperty, which gets the
        /// property name as a string.
        /// </summary>
        private int _terminalbuttonid;
        private int _terminalid;
        private TerminalButtonPlace _place;
        private short _ordernr;
        private string _caption;
        /// <summary>
        /// Times of day bounding the highlight window; HighlightNow treats the window as absent
        /// unless both are set.
        /// </summary>
        private TimeSpan? _highlightbegin;
        private TimeSpan? _highlightend;
        /// <summary>
        /// Optional area key next to the area object below; terminal.Duplicate copies area but
        /// never sets this.
        /// </summary>
        private int? _areaid;
        private int _backgroundcolor;
        private int _fontcolor;
        private int _highlightbordercolor;
        private ButtonType _buttontype;
        private string _url;
        private area _area;
        private ICollection<authentication> _authentications;
        private terminal _terminal;
        private ICollection<terminalbuttonactivity> _terminalbuttonactivities;
        private ICollection<personstate> _personstates;
        private ICollection<effauthentication> _effauthentications;
        private ICollection<terminalbuttonprevactivity> _terminalbuttonprevactivities;
        private ICollection<roleterminalbutton> _roleterminalbuttons;

        /// <summary>
        /// Returns true when the current time falls in [highlightbegin, highlightend), begin
        /// inclusive and end exclusive. Example: 08:00 to 16:00 gives true at 12:00 and false at
        /// 16:00.
        /// </summary>
        public bool HighlightNow()
        {
            // DateTime.Now is local time, so the result depends on the machine's time zone and can
            // change between two calls.
            var now = DateTime.Now.TimeOfDay;
            // If either bound is null the button is never highlighted.
            if (highlightbegin.HasValue && highlightend.HasValue)
            {
                // When end is not after begin the window wraps midnight: 22:00 to 06:00 gives true
                // at 23:30 and 05:00, false at 12:00. Equal bounds land here too and make every
                // time match.
                if (highlightend > highlightbegin)
                    return now >= highlightbegin && now < highlightend;
                else
                    return now < highlightend || now >= highlightbegin;
            }
            else
                return false;
        }

        /// <summary>
        /// Collections start empty so terminal.Duplicate can add activity rows right after the
        /// object initializer.
        /// </summary>
        public terminal_buttons()
        {
            authentications = new ObservableCollection<authentication>();
            terminalbuttonactivities = new ObservableCollection<terminalbuttonactivity>();
            personstates = new ObservableCollection<personstate>();
            effauthentications = new ObservableCollection<effauthentication>();
            terminalbuttonprevactivities = new ObservableCollection<terminalbuttonprevactivity>();
            roleterminalbuttons = new ObservableCollection<roleterminalbutton>();
        }

        /// <summary>
        /// Primary key; KeyEquals and GetKeyComparer compare only this value.
        /// </summary>
        public int terminalbuttonid
        {
            get { return _terminalbuttonid; }
            set { SetProperty(ref _terminalbuttonid, value, "terminalbuttonid"); }
        }

        /// <summary>
        /// terminal.Duplicate leaves this at 0 and links a copied button through the
        /// terminal_buttons collection instead.
        /// </summary>
        public int terminalid
        {
            get { return _terminalid; }
            set { SetProperty(ref _terminalid, value, "terminalid"); }
        }

        public TerminalButtonPlace place
        {
            get { return _place; }
            set { SetProperty(ref _place, value, "place"); }
        }

        public short ordernr
        {
            get { return _ordernr; }
            set { SetProperty(ref _ordernr, value, "ordernr"); }
        }

        public string caption
        {
            get { return _caption; }
            set { SetProperty(ref _caption, value, "caption"); }
        }

        public TimeSpan? highlightbegin
        {
            get { return _highlightbegin; }
            set { SetProperty(ref _highlightbegin, value, "highlightbegin"); }
        }

        public TimeSpan? highlightend
        {
            get { return _highlightend; }
            set { SetProperty(ref _highlightend, value, "highlightend"); }
        }

        public int? areaid
        {
            get { return _areaid; }
            set { SetProperty(ref _areaid, value, "areaid"); }
        }

        public int backgroundcolor
        {
            get { return _backgroundcolor; }
            set { SetProperty(ref _backgroundcolor, value, "backgroundcolor"); }
        }

        public int fontcolor
        {
            get { return _fontcolor; }
            set { SetProperty(ref _fontcolor, value, "fontcolor"); }
        }

        public int highlightbordercolor
        {
            get { return _highlightbordercolor; }
            set { SetProperty(ref _highlightbordercolor, value, "highlightbordercolor"); }
        }

        public ButtonType buttontype
        {
            get { return _buttontype; }
            set { SetProperty(ref _buttontype, value, "buttontype"); }
        }

        /// <summary>
        /// Copied as is by terminal.Duplicate together with buttontype.
        /// </summary>
        public string url
        {
            get { return _url; }
            set { SetProperty(ref _url, value, "url"); }
        }

        public virtual area area
        {
            get { return _area; }
            set { SetProperty(ref _area, value, "area"); }
        }

        public virtual ICollection<authentication> authentications
        {
            get { return _authentications; }
            set { SetProperty(ref _authentications, value, "authentications"); }
        }

        public virtual terminal terminal
        {
            get { return _terminal; }
            set { SetProperty(ref _terminal, value, "terminal"); }
        }

        public virtual ICollection<terminalbuttonactivity> terminalbuttonactivities
        {
            get { return _terminalbuttonactivities; }
            set { SetProperty(ref _terminalbuttonactivities, value, "terminalbuttonactivities"); }
        }

        public virtual ICollection<personstate> personstates
        {
            get { return _personstates; }
            set { SetProperty(ref _personstates, value, "personstates"); }
        }

        public virtual ICollection<effauthentication> effauthentications
        {
            get { return _effauthentications; }
            set { SetProperty(ref _effauthentications, value, "effauthentications"); }
        }

        public virtual ICollection<terminalbuttonprevactivity> terminalbuttonprevactivities
        {
            get { return _terminalbuttonprevactivities; }
            set { SetProperty(ref _terminalbuttonprevactivities, value, "terminalbuttonprevactivities"); }
        }

        public virtual ICollection<roleterminalbutton> roleterminalbuttons
        {
            get { return _roleterminalbuttons; }
            set { SetProperty(ref _roleterminalbuttons, value, "roleterminalbuttons"); }
        }

        #region IKeyEquitable_Generated
        /// <summary>
        /// Porovnani dvou tabulkovych objektu cyp na rovnost primarnich klicu 
        /// </summary>
        /// <param name="other">cyp s kterym chci provest porovnani</param>
        public bool KeyEquals(terminal_buttons other)
        {
            // A null other throws; two unsaved buttons with terminalbuttonid 0 compare equal.
            return this.terminalbuttonid == other.terminalbuttonid;
        }

        public Expression<Func<terminal_buttons, bool>> GetKeyComparer()
        {
            // The lambda captures this instance, so terminalbuttonid is read when the expression
            // runs or is translated.
            return other => this.terminalbuttonid == other.terminalbuttonid;
        }
        #endregion
    }
}
