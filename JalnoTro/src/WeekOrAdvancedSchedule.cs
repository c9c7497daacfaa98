/*
 * Holds either a week schedule or an advanced schedule behind one type. name reads the week
 * schedule first, then the advanced one, and otherwise gives an empty string. Equals compares both
 * wrapped objects, and the hash adds their hashes, counting zero for null.
 */
namespace JalnoTro
{
	public class WeekOrAdvancedSchedule
	{
		//weekschedule or advancedschedule
		public weekschedule week { get; set; }

		public advancedschedule advanced { get; set; }

		public string name
		{
			get
			{
				if (week != null) return week.name;
				if (advanced != null) return advanced.name;
				return "";
			}
		}

		public override bool Equals(object obj)
		{
			WeekOrAdvancedSchedule o2 = obj as WeekOrAdvancedSchedule;
			if (o2 == null) return false;
			if (this.week != o2.week) return false;// Same object (including both nulls)
			if (this.advanced != o2.advanced) return false;// Same object (including both nulls)
			return true;
		}

		public override int GetHashCode()
		{
			return (week == null ? 0 : week.GetHashCode()) + (advanced == null ? 0 : advanced.GetHashCode());
		}
	}
}
