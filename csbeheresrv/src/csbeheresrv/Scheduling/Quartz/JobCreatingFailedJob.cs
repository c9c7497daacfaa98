/*
 * A job that holds a creation error and, when run, rethrows it as an inner exception.
 */
using MilaLio.Scheduling;
using System;

namespace csbeheresrv.Scheduling.Quartz
{
	class JobCreatingFailedJob : ATypedBase
	{
		private readonly Exception e;

		public JobCreatingFailedJob(Exception ae)
		{
			e = ae;
		}

		public override (bool success, string message) DoJob()
		{
			throw new ApplicationException("Job creation failed", this.e);
		}
	}
}
