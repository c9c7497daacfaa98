/*
 * Defines the advancedschedule entity, a named schedule with a start-week date keyed by
 * advancedscheduleid, whose constructor fills its eight collection properties with empty
 * ObservableCollections. UsedInRoles combines three of those collections, roleareas, roledevices
 * and rolenoareas, into one sequence of distinct roles.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Lantavex.Entity;
using System.Collections.Generic;

namespace JalnoTro
{
	[MetadataType(typeof(namedMetadataBase))]
	public class advancedschedule : BaseModel, IKeyEquatable<advancedschedule>
	{
		private Int32 _advancedscheduleid;
		private String _name;
		private DateTime _startweekdate;
		private ICollection<advancedscheduleweek> _advancedscheduleweeks;
		private ICollection<team> _teams;
		private ICollection<persondutyschedule> _persondutyschedules;
		private ICollection<rolearea> _roleareas;
		private ICollection<roledevice> _roledevices;
		private ICollection<rolenoarea> _rolenoareas;
		private ICollection<persondutytemplate> _persondutytemplates;
		private ICollection<roleterminalbutton> _roleterminalbuttons;
		
		public advancedschedule()
		{
			advancedscheduleweeks = new System.Collections.ObjectModel.ObservableCollection<advancedscheduleweek>();
			teams = new System.Collections.ObjectModel.ObservableCollection<team>();
			persondutyschedules = new System.Collections.ObjectModel.ObservableCollection<persondutyschedule>();
			roleareas = new System.Collections.ObjectModel.ObservableCollection<rolearea>();
			roledevices = new System.Collections.ObjectModel.ObservableCollection<roledevice>();
			rolenoareas = new System.Collections.ObjectModel.ObservableCollection<rolenoarea>();
			persondutytemplates = new System.Collections.ObjectModel.ObservableCollection<persondutytemplate>();
			roleterminalbuttons = new System.Collections.ObjectModel.ObservableCollection<roleterminalbutton>();
		}

		public Int32 advancedscheduleid
		{
			get { return _advancedscheduleid; }
			set { SetProperty(ref _advancedscheduleid, value, nameof(advancedscheduleid)); }
		}

		public String name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(name)); }
		}

		/// <summary>
		/// The value is stored as a full DateTime, and nothing here trims the time part or checks
		/// the day of the week.
		/// </summary>
		public DateTime startweekdate
		{
			get { return _startweekdate; }
			set { SetProperty(ref _startweekdate, value, nameof(startweekdate)); }
		}

		public virtual ICollection<advancedscheduleweek> advancedscheduleweeks
		{
			get { return _advancedscheduleweeks; }
			set { SetProperty(ref _advancedscheduleweeks, value, nameof(advancedscheduleweeks)); }
		}

		public virtual ICollection<team> teams
		{
			get { return _teams; }
			set { SetProperty(ref _teams, value, nameof(teams)); }
		}

		public virtual ICollection<persondutyschedule> persondutyschedules
		{
			get { return _persondutyschedules; }
			set { SetProperty(ref _persondutyschedules, value, nameof(persondutyschedules)); }
		}

		public virtual ICollection<rolearea> roleareas
		{
			get { return _roleareas; }
			set { SetProperty(ref _roleareas, value, nameof(roleareas)); }
		}

		public virtual ICollection<roledevice> roledevices
		{
			get { return _roledevices; }
			set { SetProperty(ref _roledevices, value, nameof(roledevices)); }
		}

		public virtual ICollection<rolenoarea> rolenoareas
		{
			get { return _rolenoareas; }
			set { SetProperty(ref _rolenoareas, value, nameof(rolenoareas)); }
		}

		public virtual ICollection<persondutytemplate> persondutytemplates
		{
			get { return _persondutytemplates; }
			set { SetProperty(ref _persondutytemplates, value, nameof(persondutytemplates)); }
		}

		public virtual ICollection<roleterminalbutton> roleterminalbuttons
		{
			get { return _roleterminalbuttons; }
			set { SetProperty(ref _roleterminalbuttons, value, nameof(roleterminalbuttons)); }
		}

		/// <summary>
		/// Key equality rests on advancedscheduleid alone, and other must not be null.
		/// </summary>
		public bool KeyEquals(advancedschedule other)
		{
			return this.advancedscheduleid == other.advancedscheduleid;
		}

		/// <summary>
		/// It captures this, so the current advancedscheduleid is read when the expression is
		/// evaluated.
		/// </summary>
		public System.Linq.Expressions.Expression<Func<advancedschedule, bool>> GetKeyComparer()
		{
			return (other) => this.advancedscheduleid == other.advancedscheduleid;
		}

        /// <summary>
        /// Builds a deferred LINQ query that takes roles from roleareas, then roledevices, then
        /// rolenoareas, and removes duplicates with Distinct using role's default equality. Each
        /// enumeration rereads the current collections. Example: a role linked by one rolearea and
        /// one roledevice appears once. A null collection throws ArgumentNullException when the
        /// property is read, and a null element throws when its role is read during enumeration.
        /// </summary>
        public IEnumerable<role> UsedInRoles
        {
            get
            {
                return roleareas.Select<rolearea, role>(ra => ra.role)
                                .Concat<role>(roledevices.Select<roledevice, role>(rd => rd.role))
                                .Concat<role>(rolenoareas.Select<rolenoarea, role>(rna => rna.role))
                                .Distinct<role>();
            }

        }
	}
}
