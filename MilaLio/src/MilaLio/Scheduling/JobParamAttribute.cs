/*
 * Marks a property as a job parameter stored under ParameterName; one per property.
 */
using System;

namespace MilaLio.Scheduling
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class JobParamAttribute : Attribute
    {
        public String ParameterName { get; set; }
    }
}
