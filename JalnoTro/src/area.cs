/*
 * Holds one area: its key, its zone as both an id and an object, its name and color, and
 * collections of related rows. Every setter goes through BaseModel.SetProperty, so a changed value
 * raises PropertyChanged with the property name. The constructor gives each of the twelve
 * collections an empty ObservableCollection, so a new area starts with none of them null. Identity
 * is areaid alone, offered both as an in-memory check and as an expression for queries. The nested
 * metadata class adds validation and a display label to zone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;
using Lantavex.Base;
using System.Linq.Expressions;
using System.Data.Entity;

namespace JalnoTro
{
    /// <summary>
    /// MetadataType makes DataAnnotations validation and display code read attributes from
    /// areaMetadata members with matching names, here the zone field.
    /// </summary>
    [MetadataType(typeof(areaMetadata))]
    public class area : BaseModel, IKeyEquatable<area>, IComparableByKey<area>
    {
        private int _areaid;
        private int _zoneid;
        private string _name;
        private int _color;
        private zone _zone;
        private ICollection<authentdevice> _authentdevicefromareas;
        private ICollection<authentdevice> _authentdevicetoareas;
        private ICollection<rolearea> _roleareas;
        private ICollection<personstate> _personstates;
        private ICollection<authentication> _authentications;
        private ICollection<worktimechange> _worktimechanges;
        private ICollection<terminal_buttons> _terminal_buttons;
        private ICollection<personsettingsarea> _personsettingsareas;
        private ICollection<effauthentication> _effauthentications;
        private ICollection<wiegandbutton> _wiegandbuttons;
        private ICollection<relocationrule> _relocationrules;
        private ICollection<relocationrule> _relocationrules1;

        public area()
        {
            // Assigned through the property setters; no handler can be attached yet, so the
            // PropertyChanged events raised here go unobserved. ObservableCollection also notifies
            // bound views when items are added or removed.
            authentdevicefromareas = new ObservableCollection<authentdevice>();
            authentdevicetoareas = new ObservableCollection<authentdevice>();
            roleareas = new ObservableCollection<rolearea>();
            personstates = new ObservableCollection<personstate>();
            authentications = new ObservableCollection<authentication>();
            worktimechanges = new ObservableCollection<worktimechange>();
            terminal_buttons = new ObservableCollection<terminal_buttons>();
            personsettingsareas = new ObservableCollection<personsettingsarea>();
            effauthentications = new ObservableCollection<effauthentication>();
            wiegandbuttons = new ObservableCollection<wiegandbutton>();
            relocationrules = new ObservableCollection<relocationrule>();
            relocationrules1 = new ObservableCollection<relocationrule>();
        }

        /// <summary>
        /// The key used by KeyEquals and GetKeyComparer. zoneid and zone below hold the same link
        /// as a number and as an object; setting one in this class does not change the other.
        /// </summary>
        public int areaid
        {
            get { return _areaid; }
            set { SetProperty(ref _areaid, value); }
        }
        public int zoneid
        {
            get { return _zoneid; }
            set { SetProperty(ref _zoneid, value); }
        }
        public string name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }
        public int color
        {
            get { return _color; }
            set { SetProperty(ref _color, value); }
        }

        /// <summary>
        /// Virtual, so Entity Framework proxies can override these navigation properties for lazy
        /// loading when that is enabled.
        /// </summary>
        public virtual zone zone
        {
            get { return _zone; }
            set { SetProperty(ref _zone, value); }
        }
        /// <summary>
        /// Replacing a whole collection raises PropertyChanged only if the new instance is a
        /// different object, because SetProperty compares collections by reference.
        /// </summary>
        public virtual ICollection<authentdevice> authentdevicefromareas
        {
            get { return _authentdevicefromareas; }
            set { SetProperty(ref _authentdevicefromareas, value); }
        }
        public virtual ICollection<authentdevice> authentdevicetoareas
        {
            get { return _authentdevicetoareas; }
            set { SetProperty(ref _authentdevicetoareas, value); }
        }
        public virtual ICollection<rolearea> roleareas
        {
            get { return _roleareas; }
            set { SetProperty(ref _roleareas, value); }
        }
        public virtual ICollection<personstate> personstates
        {
            get { return _personstates; }
            set { SetProperty(ref _personstates, value); }
        }
        public virtual ICollection<authentication> authentications
        {
            get { return _authentications; }
            set { SetProperty(ref _authentications, value); }
        }
        public virtual ICollection<worktimechange> worktimechanges
        {
            get { return _worktimechanges; }
            set { SetProperty(ref _worktimechanges, value); }
        }
        public virtual ICollection<terminal_buttons> terminal_buttons
        {
            get { return _terminal_buttons; }
            set { SetProperty(ref _terminal_buttons, value); }
        }
        public virtual ICollection<personsettingsarea> personsettingsareas
        {
            get { return _personsettingsareas; }
            set { SetProperty(ref _personsettingsareas, value); }
        }
        public virtual ICollection<effauthentication> effauthentications
        {
            get { return _effauthentications; }
            set { SetProperty(ref _effauthentications, value); }
        }
        public virtual ICollection<wiegandbutton> wiegandbuttons
        {
            get { return _wiegandbuttons; }
            set { SetProperty(ref _wiegandbuttons, value); }
        }
        public virtual ICollection<relocationrule> relocationrules
        {
            get { return _relocationrules; }
            set { SetProperty(ref _relocationrules, value); }
        }
        public virtual ICollection<relocationrule> relocationrules1
        {
            get { return _relocationrules1; }
            set { SetProperty(ref _relocationrules1, value); }
        }
        #region IComparableByKey<area> implementation

        /// <summary>
        /// other must not be null, because its areaid is read directly. Two areas with areaid 5 are
        /// key-equal even if their names differ.
        /// </summary>
        public bool KeyEquals(area other)
        {
            return this.areaid == other.areaid;
        }

        /// <summary>
        /// The lambda captures this, not a copy of areaid, so the value compared is this.areaid at
        /// the time the expression is evaluated or translated, not when it was built.
        /// </summary>
        public Expression<Func<area, bool>> GetKeyComparer()
        {
            return other => this.areaid == other.areaid;
        }
        #endregion
        #region Metadata
        /// <summary>
        /// Only carries attributes for the area properties; the private constructor keeps it from
        /// being created from outside.
        /// </summary>
        internal sealed class areaMetadata : namedMetadataBase
        {
            /// <summary>
            /// Required makes validation reject an area whose zone is null; Display supplies the
            /// label shown for the field.
            /// </summary>
            [Required]
            [Display(Name = "Zóna")]
            public zone zone;

            private areaMetadata()
            {
            }
        }
        #endregion
    }
}
