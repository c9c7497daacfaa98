using System;
using Quartz;

namespace MilaLio.Scheduling
{
    /// <summary>
    /// A model whose values are kept in a job's JobDataMap.
    /// </summary>
    public interface IPersistableModel
    {
        Boolean LoadFrom(JobDataMap map);
        Boolean SaveTo(JobDataMap map);
    }
}
