/*
 * Lets the user map each external team name to a team and persists the choices as team aliases.
 * The constructor receives a default team and loads teams and aliases into one context, then
 * builds a pick list whose first entry is empty and pairs every external name with its aliased
 * team or that empty entry. New teams, added by name or by AddAll for unmapped names, copy their
 * scheduling ids from the default team and are shared by name through EnsureTeamExists.
 * MappingValid tracks whether any row is still unmapped, and Save writes everything in one
 * SaveChanges call.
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
    public class ExternalTeamMapVM : VMBase {
        private string _addedTeamName;
        public string AddedTeamName {
            get {
                return _addedTeamName;
            }
            set {
                SetProperty(ref _addedTeamName, value);
            }
        }
        private RelayCommand<object> _addTeamCommand;
        /// <summary>
        /// Returns the single listed team with this exact name or appends a new one; the returned
        /// envelope is shared, so several rows given one name point at one team. DefaultTeam must
        /// be non-null whenever a team is created.
        /// </summary>
        private TeamEnvelope EnsureTeamExists(string teamname) {
            var current = Teams.SingleOrDefault(p => p.Team?.name == teamname);
            if (current == null) {
                current = new TeamEnvelope {
                    Team = new JalnoTro.team {
                        name = teamname,
                        worktimeroundingid = DefaultTeam.worktimeroundingid,
                        teamshiftmodelid = DefaultTeam.teamshiftmodelid,
                        weekscheduleid = DefaultTeam.weekscheduleid,
                        advancedscheduleid = DefaultTeam.advancedscheduleid
                    }
                };
                Teams.Add(current);
            }
            return current;
        }
        public RelayCommand<object> AddTeamCommand {
            get {
                return _addTeamCommand ?? (_addTeamCommand = new RelayCommand<object>(
                    (o) => {
                        EnsureTeamExists(AddedTeamName);
                        AddedTeamName = null;
                        RaisePropertyChanged(nameof(Teams));
                    },
                    (o) => {
                        return !String.IsNullOrWhiteSpace(AddedTeamName);
                    }
                    ));
            }
        }
        private RelayCommand _addAllCommand;
        public RelayCommand AddAllCommand {
            get {
                return _addAllCommand ?? (_addAllCommand = new RelayCommand(AddAll));
            }
        }

        /// <summary>
        /// Set during AddAll so row changes raise no MappingValid notification until the loop ends.
        /// </summary>
        bool suppressMappingValid;
        public void AddAll() {
            // The finally resets the flag even if EnsureTeamExists throws; MappingValid is then
            // not raised because the exception propagates.
            try {
                suppressMappingValid = true;
                // Example: unmapped "North" and "South" with a listed "North" reuse that team for
                // one row and create "South" for the other.
                foreach (var m in Mapping.Where(mp => mp.Team?.Team == null)) {
                    var t = EnsureTeamExists(m.ExternalTeam);
                    m.Team = t;
                };
            }
            finally {
                suppressMappingValid = false;
            }
            RaisePropertyChanged(nameof(MappingValid));
        }

        /// <summary>
        /// The entry with a null Team is the list's empty choice and shows placeholder text.
        /// </summary>
        public class TeamEnvelope {
            public string Label {
                get {
                    return Team == null ? "<nevyplněno>" : Team.name;
                }
            }
            public JalnoTro.team Team {
                get; set;
            }
        }

        /// <summary>
        /// One mapping row; setting Team raises the change the parent listens to.
        /// </summary>
        public class ExternalTeamAndTeam : VMBase {
            public string ExternalTeam {
                get; set;
            }
            private TeamEnvelope _team;
            public TeamEnvelope Team {
                get {
                    return _team;
                }
                set {
                    SetProperty(ref _team, value);
                }
            }
        }



        /// <summary>
        /// The listed teams are tracked by this context, so Save can add new ones to its Local set
        /// and insert them.
        /// </summary>
        private CsbehereDbContext ctx;
        private JalnoTro.team DefaultTeam;
        public ObservableCollection<TeamEnvelope> Teams { get; private set; }
        public ObservableCollection<ExternalTeamAndTeam> Mapping { get; private set; }

        public ExternalTeamMapVM(ISet<string> extteams, JalnoTro.team defaultteam) {
            DefaultTeam = defaultteam;
            ctx = new CsbehereDbContext();
            ctx.teams.Load();
            ctx.teamaliases.Load();
            // The empty entry comes first, then loaded teams ordered by name.
            Teams = new ObservableCollection<TeamEnvelope>(new TeamEnvelope[] { new TeamEnvelope() }.Concat(
                ctx.teams.Local.OrderBy(t => t.name)
                .Select(t => new TeamEnvelope { Team = t })));

            // Left join on alias text: an unknown external name gets a null team, and several
            // matching aliases yield several rows.
            var x = from c in extteams
                    join a in ctx.teamaliases on c equals a.teamalias1 into aa
                    from a in aa.DefaultIfEmpty()
                    orderby c
                    select new {
                        extteam = c,
                        team = a?.team
                    };
            // A null team matches the empty entry; otherwise the row gets the entry holding the
            // same tracked instance.
            var q = from da in x
                    select new ExternalTeamAndTeam {
                        ExternalTeam = da.extteam,
                        Team = Teams.Single(t => t.Team == da.team)
                    };
            Mapping = new ObservableCollection<ExternalTeamAndTeam>(q);
            foreach (var itm in Mapping)
                itm.PropertyChanged += Item_PropertyChanged;
        }

        /// <summary>
        /// True only when every row has a real team; an empty set of names gives true.
        /// </summary>
        public bool MappingValid {
            get {
                return !Mapping.Any(m => m.Team.Team == null);
            }
        }

        private void Item_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (suppressMappingValid)
                return;
            if (e.PropertyName == nameof(ExternalTeamAndTeam.Team)) {
                RaisePropertyChanged(nameof(MappingValid));
            }
        }

        /// <summary>
        /// Unmapped rows are skipped. A new team with id 0 is added to Local once, however many
        /// rows share it.
        /// </summary>
        public void Save() {
            foreach (var m in Mapping) {
                var team = m.Team.Team;
                if (team == null) continue;
                if (team.teamid == 0 && !ctx.teams.Local.Contains(team))
                    ctx.teams.Local.Add(team);
                // Reuses the alias with this exact text or creates one, then points it at the
                // selected team.
                var tal = ctx.teamaliases.Local.SingleOrDefault(pa => pa.teamalias1 == m.ExternalTeam);
                if (tal == null) {
                    tal = new teamalias { teamalias1 = m.ExternalTeam };
                    ctx.teamaliases.Local.Add(tal);
                }
                tal.team = team;
            }
            ctx.SaveChanges();
        }
    }
}
