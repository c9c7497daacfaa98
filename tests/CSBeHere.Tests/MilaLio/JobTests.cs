/*
 * Checks that a job parameter saved by a view model reaches the job through a Quartz JobDataMap
 * and is read by its DoJob parameter name, and that a backup file name expands a bracketed date
 * pattern.
 */
using System;
using Quartz;
using Quartz.Impl;
using Quartz.Spi;
using MilaLio.Scheduling;
using MilaLio.Scheduling.Jobs;
using Xunit;

namespace CSBeHere.Tests.MilaLio
{
    public class JobTests
    {
        class HistoryJob : DeleteJobHistoryJob
        {
            /// <summary>
            /// Echoes its argument, so the test sees which value the job was handed.
            /// </summary>
            public override (bool, string) DoJob(string daycount) => (true, daycount);
            /// <summary>
            /// Exposes the protected CallJob, which reads the data map and calls DoJob.
            /// </summary>
            public (bool, string) Run(IJobExecutionContext context) => CallJob(context);
        }

        class HistoryVM : AJobVMBase
        {
            /// <summary>
            /// The key "daycount" matches the name of DoJob's parameter; the property name plays no
            /// part.
            /// </summary>
            [JobParam(ParameterName = "daycount")]
            public string Days { get; set; }
        }

        // The admin's view model saves under the parameter name; the job reads it by the name of
        // its DoJob parameter.
        [Fact]
        public void JobReadsWhatItsViewModelSaved()
        {
            var map = new JobDataMap();
            new HistoryVM { Days = "30" }.SaveTo(map);
            var loaded = new HistoryVM();
            loaded.LoadFrom(map);

            var job = new HistoryJob();
            var detail = JobBuilder.Create<HistoryJob>().WithIdentity("1").UsingJobData(map).Build();
            var trigger = (IOperableTrigger)TriggerBuilder.Create().WithIdentity("2").StartNow().Build();
            // The context is built directly, with no scheduler, from the detail carrying the saved
            // map, a trigger and the job instance.
            var context = new JobExecutionContextImpl(null, new TriggerFiredBundle(detail, trigger, null, false, DateTimeOffset.UtcNow, null, null, null), job);

            Assert.Equal("30", loaded.Days);
            Assert.Equal((true, "30"), job.Run(context));
        }

        [Fact]
        public void BackupFileNameTakesDatePlaceholders()
        {
            // The bracketed pattern is replaced by the formatted date; the text around it stays.
            Assert.Equal("db_20240101_x", BackupDbJob.ReplaceControlSequences("db_[yyyyMMdd]_x", new DateTime(2024, 1, 1)));
        }
    }
}
