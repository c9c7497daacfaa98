/*
 * Abstract job that receives one string argument through the job data map.
 */
using System;
using Quartz;

namespace MilaLio.Scheduling.Jobs
{
    public abstract class RelocationRuleJob : ATypedBase<String>
    {
    }
}
