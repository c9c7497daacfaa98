/*
 * Abstract job with a parameterless DoJob; it reads nothing from the job data map.
 */
using Quartz;

namespace MilaLio.Scheduling.Jobs
{
    public abstract class UploadOfflineDataJob : ATypedBase
    {
    }
}
