/*
 * Backs a filter bar where team and person-group choices narrow a cached list of visible persons,
 * from which one person is selected. Changing either filter clears the cache and raises the
 * Persons change notification, so the next read queries again with both filters applied.
 */
using JalnoTro;
using Csbehere.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Csbehere.SpecificControls
{
    internal class UserSelectBarVM : Lantavex.Base.VMBase
    {
        public IEnumerable<object> Teams { get {
                using (CsbehereDbContext ctx = new CsbehereDbContext()) {
                    // Each read opens a new context and queries again. A leading entry with a null
                    // team means no team filter. The items are anonymous objects, so bindings must
                    // use the teamname and team property names.
                    var all = new[] { new { teamname = Labels.Vsichni, team = (team)null } };
                    return all.Concat(ctx.teams.OrderBy(t => t.name).Select(t => new { teamname = t.name, team = t }).ToList());
                }
            } }

        public team SelectedTeam {
            get => _selectedTeam;
            // Only a real change, where SetProperty returns true, drops the cache, so reselecting
            // the same team does not requery.
            set { if (SetProperty(ref _selectedTeam, value, nameof(SelectedTeam))) { _persons = null; RaisePropertyChanged(nameof(Persons)); } }
        }
        public IEnumerable<object> PersonGroups { get {
                using (CsbehereDbContext ctx = new CsbehereDbContext()) {
                    // This has the same shape as Teams, with a null persongroup entry first
                    // meaning no group filter.
                    var all = new[] { new { pgname = Labels.Vsechny, persongroup = (persongroup)null } };
                    return all.Concat(ctx.persongroups.OrderBy(t => t.name).Select(t => new { pgname = t.name, persongroup = t }).ToList());
                }
            } }

        public persongroup SelectedPersonGroup
        {
            get => _selectedPersonGroup;
            set { if (SetProperty(ref _selectedPersonGroup, value, nameof(SelectedPersonGroup))) { _persons = null; RaisePropertyChanged(nameof(Persons)); } }
        }
        public IEnumerable<person> Persons { get {
                // A null value means the list is not loaded yet or was invalidated by a filter
                // change, while an empty list is a valid cached result.
                if (_persons == null) {
                    if (CsbehereDbContext.GlobalConnectionString == "") // kvuli designeru
                        _persons = new person[0];
                    else {
                        using (CsbehereDbContext ctx = new CsbehereDbContext()) {
                            var basePersons = ctx.GetVisiblePersons(App.LoggedPersonId);
                            // A null selection leaves the query unfiltered, and when both filters
                            // are set they combine.
                            if (SelectedTeam != null)
                                basePersons = basePersons.Where(p => p.teamid == SelectedTeam.teamid);
                            if (SelectedPersonGroup != null)
                                basePersons = basePersons.Where(p => p.persongroupid == SelectedPersonGroup.persongroupid);
                            // ToList runs the query inside the using block, so the cached list no
                            // longer needs the context once it is disposed.
                            _persons = basePersons.Where(p => p.personduties.Any()).OrderBy(p => p.lastname).ThenBy(p => p.firstname).ToList(); // jen ti, co mjou nejakou smenu
                        }
                    }
                }
                return _persons;
            } }

        public person SelectedPerson
        {
            get => _selectedPerson;
            set => SetProperty(ref _selectedPerson, value, nameof(SelectedPerson));
        }

        private team _selectedTeam;
        private persongroup _selectedPersonGroup;
        private person _selectedPerson;
        
        private IEnumerable<person> _persons;
    }
}
