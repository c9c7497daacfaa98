/*
 * Class attribute holding a job's display name and a Type; at most one per class, and it is not
 * inherited.
 */
using System;

namespace MilaLio.Scheduling
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class JobMetadataAttribute : Attribute
    {
        public String DisplayName { get; set; }

        public Type JobType { get; set; }

    }
}
