/*
 * Models a group of persons as an entity whose properties store their values through
 * BaseModel.SetProperty, with navigation collections to persons, roles and other linked rows.
 * Duplicate builds a copy inside another CsbehereDbContext and relies on the constructor having
 * already created empty collections to add roles to. KeyEquals and GetKeyComparer both compare
 * persongroupid alone: the first on objects in memory, the second as an expression for queries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Lantavex.Entity;

namespace JalnoTro
{

    /// <summary>
    /// Group of persons with a set of roles that can be copied into another context.
    /// </summary>
    public class persongroup : BaseModel, IDuplicatable<CsbehereDbContext, persongroup>, IKeyEquatable<persongroup>, Lantavex.Base.IComparableByKey<persongroup> {
    
        /// <summary>
        /// Creates a new group in targetctx with a prefixed name and the same roles. Persons and
        /// the other link collections are not copied.
        /// </summary>
        public persongroup Duplicate(CsbehereDbContext targetctx)
        {
            // The key is left at its default, and the name gets a prefix: a group named Admins
            // becomes "Kopie - Admins".
            var newobj = new persongroup() { name = "Kopie - " + name };
            // Each role is looked up again by roleid in targetctx, so the copy links to the target
            // context's role instances rather than to those of the source group.
            foreach (var r in roles)
                newobj.roles.Add(targetctx.roles.Find(r.roleid));
            // The copy is only added to the context; saving is left to the caller.
            targetctx.persongroups.Add(newobj);
            return newobj;
        }

        /// <summary>
        /// Every collection starts as an empty ObservableCollection, so callers such as Duplicate
        /// can Add at once without a null check.
        /// </summary>
        public persongroup() : base()
        {
            persons = new ObservableCollection<person>();
            roles = new ObservableCollection<role>();
            person_allroles = new ObservableCollection<person_allroles>();
            persongroupaliases = new ObservableCollection<persongroupalias>();
            globalpersongroups = new ObservableCollection<globalpersongroup>();
            personsettingspersongroups = new ObservableCollection<personsettingspersongroup>();
        }

        private int _persongroupid;
        public int persongroupid { get => _persongroupid; set => SetProperty(ref _persongroupid, value); }
        private string _name;
        public string name { get => _name; set => SetProperty(ref _name, value); }
        private ICollection<person> _persons;
        public virtual ICollection<person> persons { get => _persons; set => SetProperty(ref _persons, value); }
        private ICollection<role> _roles;
        public virtual ICollection<role> roles { get => _roles; set => SetProperty(ref _roles, value); }
        private ICollection<person_allroles> _person_allroles;
        public virtual ICollection<person_allroles> person_allroles { get => _person_allroles; set => SetProperty(ref _person_allroles, value); }
        private ICollection<persongroupalias> _persongroupaliases;
        public virtual ICollection<persongroupalias> persongroupaliases { get => _persongroupaliases; set => SetProperty(ref _persongroupaliases, value); }
        private ICollection<globalpersongroup> _globalpersongroups;
        public virtual ICollection<globalpersongroup> globalpersongroups { get => _globalpersongroups; set => SetProperty(ref _globalpersongroups, value); }
        private ICollection<personsettingspersongroup> _personsettingspersongroups;
        public virtual ICollection<personsettingspersongroup> personsettingspersongroups { get => _personsettingspersongroups; set => SetProperty(ref _personsettingspersongroups, value); }
        /// <summary>
        /// Equality by key only: other must not be null, and the name and collections are ignored.
        /// </summary>
        public bool KeyEquals(persongroup other) => persongroupid == other.persongroupid;
        /// <summary>
        /// The expression reads this group's persongroupid when it is evaluated, so it fits a
        /// query's Where clause to find the stored row with the same key.
        /// </summary>
        public System.Linq.Expressions.Expression<Func<persongroup, bool>> GetKeyComparer() => other => persongroupid == other.persongroupid;
    }

}
