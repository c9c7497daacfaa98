

/*
 * Abstract scheduled job type for the Stravne people import.
 */
namespace MilaLio.Scheduling.Jobs
{
	public abstract class StravneImportPeopleJob : ATypedBase
	{
	}
}
