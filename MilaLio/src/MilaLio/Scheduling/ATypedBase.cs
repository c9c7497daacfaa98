/*
 * Lets jobs implement a typed DoJob with zero to three arguments. Each generic variant binds DoJob
 * to a delegate and reads its declared parameter names by reflection. It then fetches each name
 * from the merged job data map and casts the value to the matching type argument.
 */
using System;
using Quartz;
using JalnoTro;


namespace MilaLio.Scheduling
{
    public abstract class ATypedBase : AJobBase
    {
        public abstract (Boolean success, String message) DoJob();
        protected override (Boolean, String) CallJob(IJobExecutionContext context) => DoJob();
    }
    public abstract class ATypedBase<T> : AJobBase
    {
        public abstract (Boolean success, String message) DoJob(T item1);
        
        protected override (Boolean, String) CallJob(IJobExecutionContext context)
        {
            // The delegate binds to the overriding DoJob, so its parameter names, not item1, are
            // the data map keys.
            Func<T, (Boolean, String)> fCall = DoJob;
            var paramSpec = fCall.Method.GetParameters();

            return DoJob((T)context.MergedJobDataMap.Get(paramSpec[0].Name));
        }
    }
    public abstract class ATypedBase<T1, T2> : AJobBase
    {
        public abstract (Boolean success, String message) DoJob(T1 item1, T2 item2);

        protected override (Boolean, String) CallJob(IJobExecutionContext context)
        {
            Func<T1, T2, (Boolean, String)> fCall = DoJob;
            var paramSpec = fCall.Method.GetParameters();

            return DoJob((T1)context.MergedJobDataMap.Get(paramSpec[0].Name), (T2)context.MergedJobDataMap.Get(paramSpec[1].Name));
        }
    }
    public abstract class ATypedBase<T1, T2, T3> : AJobBase
    {
        public abstract (Boolean success, String message) DoJob(T1 item1, T2 item2, T3 item3);

        protected override (Boolean, String) CallJob(IJobExecutionContext context)
        {
            Func<T1, T2, T3, (Boolean, String)> fCall = DoJob;
            var paramSpec = fCall.Method.GetParameters();

            return DoJob((T1)context.MergedJobDataMap.Get(paramSpec[0].Name), (T2)context.MergedJobDataMap.Get(paramSpec[1].Name), (T3)context.MergedJobDataMap.Get(paramSpec[2].Name));
        }
    }
}
