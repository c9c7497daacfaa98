/*
 * A Quartz job factory that instantiates, for a job type, the single concrete class among that
 * type and its subclasses. It searches the executing assembly and the DLLs in the base directory,
 * and caches each resolved constructor by type. Any creation failure yields a
 * JobCreatingFailedJob, so the error surfaces when the job runs. Properties are then set from
 * merged data maps.
 */
using MilaLio.Scheduling;
using Lantavex.Base;
using global::Quartz;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace csbeheresrv.Scheduling.Quartz
{
	class DerivedJobFactory : global::Quartz.Simpl.PropertySettingJobFactory
	{
		HashSet<Assembly> AssembliesToSearch;
		public override IJob NewJob(global::Quartz.Spi.TriggerFiredBundle bundle, IScheduler scheduler)
		{
			//Find derived class first
			IJob job;
			var type = bundle.JobDetail.JobType;
			try
			{
				if (type == null)
				{
					throw new ArgumentNullException("type", "Cannot instantiate null");
				}

				ConstructorInfo constructor;

				if (!_jobContructorCache.TryGetValue(type, out constructor))
				{
					constructor = ResolveContructor(type) ?? throw new ArgumentException("Cannot instantiate type which has no empty constructor", type.Name);
					_jobContructorCache[type] = constructor;
				}

				job = (IJob)constructor.Invoke(Array.Empty<object>());
			}
			catch (Exception e)
			{
				job = new JobCreatingFailedJob(e);
			}
			var jobObjectMap = new JobDataMap();

			// Later PutAll calls overwrite earlier keys, so trigger data beats job detail data,
			// which in turn beats scheduler context.
			jobObjectMap.PutAll(scheduler.Context);
			jobObjectMap.PutAll(bundle.JobDetail.JobDataMap);
			jobObjectMap.PutAll(bundle.Trigger.JobDataMap);

			SetObjectProperties(job, jobObjectMap);
			return job;
		}

		private ConstructorInfo ResolveContructor(Type jobType)
		{
			// Built once, on the first resolve; every managed DLL in the base directory is loaded.
			if (AssembliesToSearch == null) {
				var assemblies = new HashSet<Assembly>();
				assemblies.Add(Assembly.GetExecutingAssembly());
				foreach(var file in Directory.EnumerateFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll")) {
					try {
						assemblies.Add(Assembly.LoadFrom(file));
					} catch (BadImageFormatException) {
						// Native or non-.NET DLLs hold no job types.
					}
				}
				AssembliesToSearch = assemblies;
			}
			// An abstract job type with one implementation resolves to that implementation.
			var ts = (
				from asm in AssembliesToSearch
				from t
				in asm.GetTypes()
				where t.IsSubclassOf(jobType)
				select t)
				.Concat(jobType)
				.Where(t=>!t.IsAbstract)
				.ToList()
			;

			switch(ts.Count) {
				case 0: throw new Exception($"Cannot find handler class for job type {jobType.Name}");
				// GetConstructor gives null without a public parameterless constructor, and NewJob
				// turns that null into an ArgumentException.
				case 1: return ts.Single().GetConstructor(Type.EmptyTypes);
				default: throw new ApplicationException($"type {jobType} found more times: {string.Join(", ", ts)}");
			}
		}
		readonly private Dictionary<Type, ConstructorInfo> _jobContructorCache = new Dictionary<Type, ConstructorInfo>();
	}
}
