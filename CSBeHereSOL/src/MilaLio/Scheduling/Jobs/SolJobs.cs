/*
 * Declares the abstract job types for the SOL people download and the authentication export.
 */
namespace MilaLio.Scheduling.Jobs
{
    public abstract class SolDownloadPeopleJob : ATypedBase
    {
    }
    public abstract class SolExportAuthenticationsJob : ATypedBase
    {
    }
}
