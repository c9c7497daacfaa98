/*
 * Models one named settings list of a person as an entity: a key pssetnr, the owner personid with
 * its person navigation, the name, and eight collections of linked items (areas, devices,
 * controllers, persons, groups, teams, terminals and zones). The constructor makes every
 * collection an empty ObservableCollection, so items can be added to a fresh set. Properties write
 * through BaseModel.SetProperty, and KeyEquals and GetKeyComparer compare pssetnr alone.
 */
namespace JalnoTro
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Lantavex.Entity;
    using Lantavex.Base;

    /// <summary>
    /// One named settings list of a person (pssetname), such as the people, teams or devices that
    /// person watches. The items hang on it through pssetnr.
    /// </summary>
    public class personsettingsset : BaseModel, IKeyEquatable<personsettingsset>, IComparableByKey<personsettingsset>
    {
        /// <summary>
        /// All eight collections are created here, so a set built with new has no null collection
        /// until a caller replaces one through its setter.
        /// </summary>
        public personsettingsset()
        {
            personsettingsareas = new ObservableCollection<personsettingsarea>();
            personsettingsauthentdevices = new ObservableCollection<personsettingsauthentdevice>();
            personsettingscontrollers = new ObservableCollection<personsettingscontroller>();
            personsettingspersons = new ObservableCollection<personsettingsperson>();
            personsettingspersongroups = new ObservableCollection<personsettingspersongroup>();
            personsettingsteams = new ObservableCollection<personsettingsteam>();
            personsettingsterminals = new ObservableCollection<personsettingsterminal>();
            personsettingszones = new ObservableCollection<personsettingszone>();
        }

        /// <summary>
        /// The key of the set. Equality and the key comparer use it alone, so two sets with the
        /// same pssetnr count as equal even when their personid values differ.
        /// </summary>
        public int pssetnr
        {
            get { return _pssetnr; }
            set { SetProperty(ref _pssetnr, value, "pssetnr"); }
        }

        /// <summary>
        /// Held next to the person navigation. The two setters are independent, so setting one
        /// leaves the other as it was.
        /// </summary>
        public int personid
        {
            get { return _personid; }
            set { SetProperty(ref _personid, value, "personid"); }
        }

        /// <summary>
        /// Free text; the class stores whatever it is given, including null.
        /// </summary>
        public string pssetname
        {
            get { return _pssetname; }
            set { SetProperty(ref _pssetname, value, "pssetname"); }
        }

        public virtual person person
        {
            get { return _person; }
            set { SetProperty(ref _person, value, "person"); }
        }

        public virtual ICollection<personsettingsarea> personsettingsareas
        {
            get { return _personsettingsareas; }
            set { SetProperty(ref _personsettingsareas, value, "personsettingsareas"); }
        }

        /// <summary>
        /// Each setter replaces the whole collection object, so code still holding the old one no
        /// longer sees changes made through the property.
        /// </summary>
        public virtual ICollection<personsettingsauthentdevice> personsettingsauthentdevices
        {
            get { return _personsettingsauthentdevices; }
            set { SetProperty(ref _personsettingsauthentdevices, value, "personsettingsauthentdevices"); }
        }

        public virtual ICollection<personsettingscontroller> personsettingscontrollers
        {
            get { return _personsettingscontrollers; }
            set { SetProperty(ref _personsettingscontrollers, value, "personsettingscontrollers"); }
        }

        public virtual ICollection<personsettingsperson> personsettingspersons
        {
            get { return _personsettingspersons; }
            set { SetProperty(ref _personsettingspersons, value, "personsettingspersons"); }
        }

        public virtual ICollection<personsettingspersongroup> personsettingspersongroups
        {
            get { return _personsettingspersongroups; }
            set { SetProperty(ref _personsettingspersongroups, value, "personsettingspersongroups"); }
        }

        public virtual ICollection<personsettingsteam> personsettingsteams
        {
            get { return _personsettingsteams; }
            set { SetProperty(ref _personsettingsteams, value, "personsettingsteams"); }
        }

        public virtual ICollection<personsettingsterminal> personsettingsterminals
        {
            get { return _personsettingsterminals; }
            set { SetProperty(ref _personsettingsterminals, value, "personsettingsterminals"); }
        }

        public virtual ICollection<personsettingszone> personsettingszones
        {
            get { return _personsettingszones; }
            set { SetProperty(ref _personsettingszones, value, "personsettingszones"); }
        }

        /// <summary>
        /// Backing fields, written only through the property setters.
        /// </summary>
        private int _pssetnr;
        private int _personid;
        private string _pssetname;
        private person _person;
        private ICollection<personsettingsarea> _personsettingsareas;
        private ICollection<personsettingsauthentdevice> _personsettingsauthentdevices;
        private ICollection<personsettingscontroller> _personsettingscontrollers;
        private ICollection<personsettingsperson> _personsettingspersons;
        private ICollection<personsettingspersongroup> _personsettingspersongroups;
        private ICollection<personsettingsteam> _personsettingsteams;
        private ICollection<personsettingsterminal> _personsettingsterminals;
        private ICollection<personsettingszone> _personsettingszones;

        public bool KeyEquals(personsettingsset other)
        {
            // Only pssetnr decides; other must not be null.
            return this.pssetnr == other.pssetnr;
        }

        public System.Linq.Expressions.Expression<Func<personsettingsset, bool>> GetKeyComparer()
        {
            // The expression captures this set and reads its pssetnr when evaluated, fitting a
            // query's Where clause to find the stored row with the same key.
            return other => this.pssetnr == other.pssetnr;
        }
    }
}
