/*
 * A view-model base that copies its JobParam-tagged public properties to and from a Quartz
 * JobDataMap, using each attribute's ParameterName as the key. LoadFrom sets only the properties
 * whose key is present, while SaveTo writes every tagged property, nulls included. Both always
 * return true. ValidationErrors is empty unless a subclass overrides it.
 */
using Lantavex.Base;
using Quartz;
using Quartz.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MilaLio.Scheduling
{
    public abstract class AJobVMBase : VMBase, IPersistableModel
    {
        protected virtual IEnumerable<PropertyInfo> ParamProperties
        {
            get
            {
                return GetType().GetProperties().Where(pi => pi.GetCustomAttribute<JobParamAttribute>() != null);
            }
        }

        public Boolean LoadFrom(JobDataMap map)
        {
            foreach (var p in ParamProperties)
            {
                var paramattr = p.GetCustomAttribute<JobParamAttribute>();
                if (map.TryGetValue(paramattr.ParameterName, out Object value))
                    p.SetValue(this, value);
            }
            return true;
        }

        public Boolean SaveTo(JobDataMap map)
        {
            foreach (var p in ParamProperties)
            {
                var paramattr = p.GetCustomAttribute<JobParamAttribute>();
                map.Put(paramattr.ParameterName, p.GetValue(this));
            }
            return true;
        }

        public virtual IEnumerable<String> ValidationErrors { get; } = Enumerable.Empty<String>();
    }
}
