/*
 * Abstract job that takes one string argument, implemented by BakalariDownloadPeopleJobImp.
 */
namespace MilaLio.Scheduling.Jobs
{
    public abstract class BakalariDownloadPeopleJob : ATypedBase<string>
    {
    }
}
