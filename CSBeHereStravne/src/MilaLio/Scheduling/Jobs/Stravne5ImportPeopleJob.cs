

/*
 * Abstract scheduled job type for the Stravne5 people import.
 */
namespace MilaLio.Scheduling.Jobs
{
	public abstract class Stravne5ImportPeopleJob : ATypedBase
	{
	}
}
