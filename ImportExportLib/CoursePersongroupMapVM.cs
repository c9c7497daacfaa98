/*
 * Lets the user map each course name to a person group and stores the choices as person group
 * aliases. The constructor loads all groups and aliases into one database context. It then builds
 * a pick list headed by an empty entry and pairs each course with the group its alias already
 * names, or with that empty entry. Users can add groups by name, or let AddAll create one per
 * unassigned course, and MappingValid reports whether any course is left on the empty entry. Save
 * writes new groups and aliases through the same context in a single SaveChanges call.
 */
using JalnoTro;
using Lantavex.UI.Generic;
using Lantavex.Base;
using System.Linq;
using System.Collections.ObjectModel;
using System;
using System.Data.Entity;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ImportExportLib
{
    public class CoursePersongroupMapVM : VMBase {
        private string _addedPGName;
        public string AddedPGName {
            get {
                return _addedPGName;
            }
            set {
                SetProperty(ref _addedPGName, value);
            }
        }
        private RelayCommand<object> _addPersongroupCommand;
        public RelayCommand<object> AddPersongroupCommand {
            get {
                return _addPersongroupCommand ?? (_addPersongroupCommand = new RelayCommand<object>(
                    (o) => {
                        // The name match is exact and case-sensitive, so a name already in the
                        // list adds nothing, but the input is cleared either way.
                        if (!Persongroups.Any(pg => pg.Persongroup?.name == AddedPGName))
                            Persongroups.Add(new PersongroupEnvelope {
                                Persongroup = new JalnoTro.persongroup { name = AddedPGName }
                            }
                            );
                        AddedPGName = null;
                        RaisePropertyChanged(nameof(Persongroups));
                    },
                    (o) => {
                        return !String.IsNullOrWhiteSpace(AddedPGName);
                    }
                    ));
            }
        }
        private RelayCommand<object> _addAllCommand;
        public RelayCommand<object> AddAllCommand {
            get {
                return _addAllCommand ?? (_addAllCommand = new RelayCommand<object>(
                    (o) => {
                        AddAll();
                    }
                    ));
            }
        }
        /// <summary>
        /// While true, row changes raise no MappingValid notification, so AddAll raises one at the
        /// end instead of one per course.
        /// </summary>
        bool suppressMappingValid;
        private void AddAll() {
            suppressMappingValid = true;
            // Example: unassigned courses "Bio" and "Chem" with a listed group "Bio" give "Bio"
            // that group and give "Chem" a new, unsaved group appended to the list.
            foreach (var m in Mapping.Where(mp => mp.Persongroup?.Persongroup == null)) {
                // SingleOrDefault throws if more than one listed group has this name.
                var pg = Persongroups.SingleOrDefault(p => p.Persongroup?.name == m.CourseName);
                if (pg == null) {
                    pg = new PersongroupEnvelope { Persongroup = new JalnoTro.persongroup { name = m.CourseName } };
                    Persongroups.Add(pg);
                }
                m.Persongroup = pg;
            };
            suppressMappingValid = false;
            RaisePropertyChanged(nameof(MappingValid));
        }

        /// <summary>
        /// Lets the pick list hold an empty entry with a null Persongroup, whose Label shows
        /// placeholder text.
        /// </summary>
        public class PersongroupEnvelope {
            public string Label {
                get {
                    return Persongroup?.name ?? "<nevyplněno>";
                }
            }
            public JalnoTro.persongroup Persongroup {
                get; set;
            }
        }

        /// <summary>
        /// One row: a course name and the list entry chosen for it; PersongroupId is null while the
        /// row points at the empty entry.
        /// </summary>
        public class CoursenameAndPersongroup : VMBase {
            public string CourseName {
                get; set;
            }
            public int? PersongroupId {
                get {
                    return Persongroup?.Persongroup?.persongroupid;
                }
            }
            private PersongroupEnvelope _persongroup;
            public PersongroupEnvelope Persongroup {
                get {
                    return _persongroup;
                }
                set {
                    SetProperty(ref _persongroup, value);
                }
            }
        }


        /// <summary>
        /// One context lives as long as the view model; the groups in the list are its tracked
        /// entities, which Save relies on.
        /// </summary>
        private CsbehereDbContext ctx;
        public ObservableCollection<PersongroupEnvelope> Persongroups { get; private set; }
        public ObservableCollection<CoursenameAndPersongroup> Mapping { get; private set; }

        public CoursePersongroupMapVM(ISet<string> courses) {
            ctx = new CsbehereDbContext();
            // Loading fills Local, which the pick list and Save read without issuing further
            // queries.
            ctx.persongroups.Load();
            ctx.persongroupaliases.Load();
            Persongroups = new ObservableCollection<PersongroupEnvelope>(new PersongroupEnvelope[] { new PersongroupEnvelope() }.Concat(
                ctx.persongroups.Local.OrderBy(pg => pg.name)
                .Select(pg => new PersongroupEnvelope { Persongroup = pg })));

            // Left join: a course without an alias gets a null group, and a course matched by
            // several aliases yields several rows.
            var x = from c in courses
                    join a in ctx.persongroupaliases on c equals a.alias into aa
                    from a in aa.DefaultIfEmpty()
                    orderby c
                    select new {
                        course = c,
                        persongroup = a?.persongroup
                    };
            // Rows are tied to the list entry holding the same group instance, which works because
            // both come from this context; a null group lands on the empty entry.
            var q = from da in x
                    select new CoursenameAndPersongroup {
                        CourseName = da.course,
                        Persongroup = Persongroups.Single(pg => pg.Persongroup == da.persongroup)
                    };
            Mapping = new ObservableCollection<CoursenameAndPersongroup>(q);
            // Without these subscriptions, picking a group in a row would not refresh
            // MappingValid.
            foreach (var itm in Mapping)
                itm.PropertyChanged += Item_PropertyChanged;
        }

        /// <summary>
        /// True only when no row is on the empty entry; an empty course set gives true.
        /// </summary>
        public bool MappingValid {
            get {
                return !Mapping.Any(m => m.Persongroup.Persongroup == null);
            }
        }

        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (suppressMappingValid)
                return;
            if (e.PropertyName == nameof(CoursenameAndPersongroup.Persongroup)) {
                RaisePropertyChanged(nameof(MappingValid));
            }
        }

        /// <summary>
        /// Rows left on the empty entry are skipped, so their aliases are neither created nor
        /// changed.
        /// </summary>
        public void Save() {
            foreach (var m in Mapping) {
                var persongroup = m.Persongroup.Persongroup;
                if (persongroup == null) continue;
                // New groups have id 0; the Contains check adds a group shared by several courses
                // only once.
                if (persongroup.persongroupid == 0 && !ctx.persongroups.Local.Contains(persongroup))
                    ctx.persongroups.Local.Add(persongroup);
                // Reuses the course's existing alias or creates one, then points it at the chosen
                // group.
                var pal = ctx.persongroupaliases.Local.SingleOrDefault(pa => pa.alias == m.CourseName);
                if (pal == null) {
                    pal = new persongroupalias { alias = m.CourseName };
                    ctx.persongroupaliases.Local.Add(pal);
                }
                pal.persongroup = persongroup;
            }
            ctx.SaveChanges();
        }
    }
}
