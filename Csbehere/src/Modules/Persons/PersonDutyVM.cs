using System.Collections.Generic;
using System.Collections.Specialized;
using JalnoTro;
using Lantavex.Base;

namespace Csbehere.Modules.Persons
{
	/// <summary>
	/// The duties (úvazky) of the person edited in PersonVM. Duties is the person's own collection,
	/// so added duties go to the context with the person; ItemChangedFlag tells whether it changed
	/// since the last save.
	/// </summary>
	public class PersonDutyVM : VMBase
	{
		public PersonDutyVM(person p)
		{
			Duties = p.personduties;
			if (Duties is INotifyCollectionChanged ncc)
				ncc.CollectionChanged += (s, e) => ItemChangedFlag = true;
		}

		public ICollection<personduty> Duties { get; }

		bool _itemChangedFlag;
		public bool ItemChangedFlag
		{
			get => _itemChangedFlag;
			set => SetProperty(ref _itemChangedFlag, value);
		}
	}
}
