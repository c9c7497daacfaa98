/*
 * Abstract job with one string parameter read from the job data map.
 */
using Quartz;
using System;

namespace MilaLio.Scheduling.Jobs
{
    public abstract class DeleteJobHistoryJob : ATypedBase<String>
    {
    }
}
