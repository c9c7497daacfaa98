using System;
using System.Collections.Generic;
using System.Linq;
using Csbehere.Utils;
using JalnoTro;
using MilaLio.Utils;

namespace MilaLio.Data
{
    /// <summary>
    /// One presence of a person as shown: raw and rounded span, activity, area and pauses; or a
    /// block presence made from a vacation.
    /// </summary>
    public class PersonPresence
    {
        public authforpresence StartAuthentication { get; }
        public authforpresence EndAuthentication { get; }

        public activity Activity { get; set; }
        public area Area { get; set; }
        public Interval Interval { get; set; }
        public Interval RoundedInterval { get; set; }
        public bool IsOpen { get; set; }
        public roundedpresence Presence { get; set; }
        public IEnumerable<simplefromtoactivity> Pauses { get; set; } = Enumerable.Empty<simplefromtoactivity>();
        public vacation Vacation { get; set; }
        public PresenceType Type { get; }
        public bool IsHighlighted { get; set; }

        public string Note => Vacation != null ? Vacation.note : StartAuthentication?.note;
        public string DecoratedType => Activity?.name ?? Area?.name ?? string.Empty;

        /// <summary>
        /// The time rounding cut off at the start and at the end.
        /// </summary>
        public Interval StartRounding => new Interval(Interval.From, RoundedInterval.From);
        public Interval EndRounding => new Interval(RoundedInterval.To, Interval.To);

        public AuthState AuthorizationState =>
            Type == PresenceType.Vacation
                ? (Vacation != null && Vacation.presauth == null ? AuthState.Unconfirmed : AuthState.Authorized)
                : (GetWorkTimeChangesToAuthorize().Any() ? AuthState.notAuthorized : AuthState.Authorized);

        public PersonPresence(authforpresence startAuthentication, authforpresence endAuthentication)
        {
            StartAuthentication = startAuthentication;
            EndAuthentication = endAuthentication;
        }

        public PersonPresence(vacation vacation)
        {
            Vacation = vacation;
            Type = PresenceType.Vacation;
        }

        /// <summary>
        /// Work time changes behind this presence that nobody has authorized yet.
        /// </summary>
        public IEnumerable<worktimechange> GetWorkTimeChangesToAuthorize()
        {
            return (Presence?.allauthentications ?? new authforpresence[0]).SelectMany(a => a.WorktimeChangesWithoutAuthorization()).Distinct();
        }

        public bool IsPassPresenceAuthorizable()
        {
            return Type == PresenceType.Real && !IsOpen && AuthorizationState == AuthState.notAuthorized;
        }

        /// <summary>
        /// An authorized presence stays as it is; otherwise its own person, whoever made its
        /// changes, or a caller without a logged person may change it.
        /// </summary>
        public bool CanByEditedBy(int? loggedPersonId)
        {
            if (Presence == null || Presence.allauthentications.Any(a => a.authorizedby().Any()))
                return false;
            return loggedPersonId == null || loggedPersonId == Presence.personid
                || Presence.allauthentications.Any(a => a.createdwtc != null && a.createdwtc.madeby == loggedPersonId);
        }
    }
}
